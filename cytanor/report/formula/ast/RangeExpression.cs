using System;
using System.Runtime.Serialization;
using cytanor.report.formula;

namespace cytanor.report.formula.ast
{
	/// <summary>
	/// RangeExpression is a class for access to a range.
	/// </summary>
	[Serializable]
	public class RangeExpression : FormulaRange, IAstNode, Evaluable
	{
		private SourceSpan _pos;

		public virtual SourceSpan getPosition()
		{
			return _pos;
		}

		public virtual void setPosition(SourceSpan position)
		{
			_pos = position;
		}

		public virtual IAstNode[] GetChildren()
		{
			java.util.ArrayList children = new java.util.ArrayList();
			if (getFrom() is IAstNode)
			{
				((java.util.List) children).add(getFrom());
			}

			if (getTo() is IAstNode)
			{
				((java.util.List) children).add(getTo());
			}

			if (children.size() > 0)
			{
				// convert to array of the node type
				return (IAstNode[]) children.toArray(new IAstNode[children.size()]);
			}

			return null;
		}

		/// <exception cref="cytanor.report.ReportException">if an formularelated error occurs (e.g. bad running totals)</exception>
		public override string toSql(IFormulaRuntimeContext formula, cytanor.report.database.sql.SqlSyntax syntax, bool isPlaceholder,
			bool isTopLevel)
		{
			//toSql trows the correct exceptions, if it's possible.
			try
			{
				return base.toSql(formula, syntax, isPlaceholder, isTopLevel);
			}
			catch (FormulaException fe)
			{
				fe.setPosition(getPosition());
				throw;
			}
		}

		public RangeExpression(object from, object to, bool includeFrom, bool includeTo, SourceSpan position)
			: base(from, to, includeFrom, includeTo)
		{
			_pos = position;
		}

		public RangeExpression(object from, object to, string intervalType, bool includeFrom, bool includeTo, SourceSpan position)
			: base(from, to, intervalType, includeFrom, includeTo)
		{
			_pos = position;
		}

		protected RangeExpression(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
