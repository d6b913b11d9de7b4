/*
 * Collects variable declarations into an ordered list of entries, each pairing an identifier with
 * an optional initial expression. Declare checks the form of each declaration against a flag and
 * rejects repeated names. The node itself does nothing at run time: it yields
 * ConstantNode.NoValue, has type 0 and emits empty SQL. A buffer size, 16384 by default, is stored
 * alongside for callers to read and change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
namespace cytanor.report.formula.ast
{
	using ReportException = cytanor.report.ReportException;
	using ReportErrorCode = cytanor.report.i18n.ReportErrorCode;
	using SqlSyntax = cytanor.report.database.sql.SqlSyntax;
	using FormulaException = cytanor.report.formula.FormulaException;
	using Formula = cytanor.report.formula.IFormulaRuntimeContext;
	using Position = cytanor.report.formula.SourceSpan;
	
	
	
	[System.Serializable]
	public class VariableDeclarations:AstNode
	{
		/// <summary>
		/// Returns the live list of DeclarationEntry objects in declaration order.
		/// </summary>
		public virtual java.util.List GetDeclarations()
		{
			return declarations;
		}
		public virtual int GetBufferSize()
		{
			return bufferSize;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public VariableDeclarations(Position l):base(l)
		{
			declarations = new java.util.ArrayList();
			bufferSize = 16384;
		}
		/// <summary>
		/// The flag says whether an initializer is required: with false only a bare identifier is
		/// accepted, with true only an assignment, whose target and source become the entry;
		/// anything else fails with error fgv.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void  Declare(Evaluable e, bool b)
		{
			Evaluable evaluable = null;
			IAstNode2 identifier;
			if (e is IAstNode2)
			{
				identifier = (IAstNode2) e;
				if (b)
					throw FormulaException.create(ReportErrorCode.ffj, identifier.getPosition(), new object[]{identifier.getName()});
			}
			else if (e is FormulaAssignment)
			{
				FormulaAssignment assignment = (FormulaAssignment) e;
				identifier = assignment.GetTarget();
				if (!b)
					throw FormulaException.create(ReportErrorCode.ffi, assignment.getPosition(), new object[]{identifier.getName()});
				evaluable = assignment.GetSource();
			}
			else
				throw FormulaException.create(ReportErrorCode.fgv, ((IAstNode) e).getPosition(), new object[0]);

			// Names are compared with Equals against every earlier entry, so declaring x twice
			// throws fik; the scan is linear in the number of declarations.
			java.util.Iterator iterator = declarations.iterator();
			while (iterator.hasNext())
			{
				object obj = iterator.next();
				DeclarationEntry entry = (DeclarationEntry) obj;
				if (entry.GetIdentifier().getName().Equals(identifier.getName()))
					throw FormulaException.create(ReportErrorCode.fik, ((IAstNode) e).getPosition(), new object[]{identifier.getName()});
			}

			// A bare identifier is stored with a null expression.
			DeclarationEntry declaration = new DeclarationEntry(identifier, evaluable);
			declarations.add(declaration);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override object Evaluate(Formula formula)
		{
			// Declarations produce no value, so an enclosing EvaluableSequence keeps its previous
			// result.
			return ConstantNode.NoValue;
		}
		public override int getValueType(Formula formula)
		{
			return 0;
		}
		public override void  checkContext(Formula formula, int formulaType)
		{
		}
		public override int getEvaluateTime(Formula formula)
		{
			return 0;
		}
		internal override Evaluable CreateEvaluable(Formula l)
		{
			return this;
		}
		internal override AstNode Reduce()
		{
			return this;
		}
		public override System.String toSql(Formula formula, SqlSyntax syntax, bool isPlaceholder, bool isTopLevel)
		{
			return "";
		}
		public override void  setReferencing(Formula formula)
		{
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override IAstNode[] GetChildren()
		{
			java.util.ArrayList arrayList = new java.util.ArrayList();
			this.CollectNodes(declarations.toArray(), arrayList);
			if (arrayList.size() > 0)
			{
				return (IAstNode[]) arrayList.toArray(new IAstNode[arrayList.size()]);
			}
			else
				return null;
		}
		/// <summary>
		/// Stores the value as given, with no range check.
		/// </summary>
		public virtual void  SetBufferSize(int i)
		{
			bufferSize = i;
		}
		protected internal java.util.List declarations;
		protected internal int bufferSize;
		protected VariableDeclarations(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context)
		{
		}
		/// <summary>
		/// One declared name and its initializer, which is null when none was given; both are fixed
		/// at construction.
		/// </summary>
		[Serializable]
		public class DeclarationEntry:java.lang.Object
		{
			public virtual IAstNode2 GetIdentifier()
			{
				return identifier;
			}
			public virtual Evaluable GetExpression()
			{
				return expression;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal DeclarationEntry(IAstNode2 l, Evaluable e)
			{
				identifier = l;
				expression = e;
			}
			protected internal IAstNode2 identifier;
			protected internal Evaluable expression;
		}
	}
}
