/*
 * Holds the support types for formula handling: a name-keyed map of variable nodes, source
 * positions, SQL translation results, and formula errors. VariableMap can copy every variable's
 * type and value into a linked chain of VariableState nodes and later write them back, so a set of
 * variable values can be saved and restored. SourceSpan records where a piece of formula text
 * starts and ends, by row and column and by character index. FormulaException keeps a SourceSpan
 * and the name of the failing formula or function, and uses both to build its message.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using cytanor.report;
using IKVM.Attributes;
using ikvm.@internal;
using java.io;
using java.lang;
using java.util;

namespace cytanor.report.formula
{
	[System.Serializable]
	[SourceFile("SourceFile")]
	[Signature("Ljava/util/HashMap<Ljava/lang/String;Lcom/solrivik/report/formula/ast/VariableNode;>;")]
	public class VariableMap : HashMap
	{
		[LineNumberTable(15)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public VariableMap()
		{
		}

		/// <summary>
		/// Copies each variable's name, type and value into successive nodes starting at the given
		/// head. Existing nodes are reused and new ones are appended only when the chain runs out.
		/// For example, two variables saved into a four-node chain fill nodes one and two, and node
		/// three becomes the nameless end node.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 134, 162, 127, 5, 109, 110, 114, 144, 157, 105, 140, 137, 102, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SaveValues(VariableState node)
		{
			Iterator iterator = values().iterator();
			while (iterator.hasNext())
			{
				global::cytanor.report.formula.ast.VariableNode variable = (global::cytanor.report.formula.ast.VariableNode)iterator.next();
				node.setName(variable.getName());
				node.setValueType(variable.getValueType(null));
				// Non-array values and null arrays are stored as they are; a non-null array is
				// cloned instead.
				if (!variable.IsArray() || variable.GetNodeValue(null) == null)
				{
					node.setValue(variable.GetNodeValue(null));
				}
				else
				{
					// Cloning the object array gives the saved state its own element slots, so
					// later writes into the live array's slots do not change the saved copy.
					node.setValue(((object[])variable.GetNodeValue(null)).Clone());
				}
				// Always leaves a node after the one just written, so the loop and the end marker
				// below have a node to use.
				if (node.GetNext() == null)
				{
					node.SetNext(new VariableState());
				}
				node = node.GetNext();
			}
			// Cuts the chain after the last written node, so nodes left from an earlier, longer
			// save are dropped; the tail node's name is cleared to mark the end of the chain.
			node.setName(null);
			node.SetNext(null);
		}

		[LineNumberTable(new byte[] { 159, 128, 162, 105, 115, 110, 110, 105, 99 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void ApplyValues(VariableState node)
		{
			// Stops at the first node whose name is null, so the chain must end with a node that
			// has no name; SaveValues clears the name of the trailing node for this.
			while (node.getName() != null)
			{
				// Each name in the chain must still be a key in this map; a missing name gives a
				// null variable and the next call fails.
				global::cytanor.report.formula.ast.VariableNode variable = (global::cytanor.report.formula.ast.VariableNode)get(node.getName());
				// The type is restored before the value, in the same order SaveValues read them.
				// With an empty map, SaveValues leaves a nameless head, and this loop does
				// nothing.
				variable.SetNodeType(node.getValueType(), null);
				variable.SetNodeValue(node.getValue(), null);
				node = node.GetNext();
			}
		}

		/// <summary>
		/// Evaluates the variables that belong to the given scope, passing the runtime context
		/// through. Evaluation can throw ReportException, which stops the pass partway through the
		/// map.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 124, 130, 127, 2, 116, 168, 99 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		internal virtual void ResolveScope(IFormulaRuntimeContext context, int scope)
		{
			Iterator iterator = values().iterator();
			while (iterator.hasNext())
			{
				global::cytanor.report.formula.ast.VariableNode variable = (global::cytanor.report.formula.ast.VariableNode)iterator.next();
				// Variables whose value type in this context is -1 are skipped, as are variables
				// from other scopes.
				if (variable.getScope() == scope && variable.getValueType(context) != -1)
				{
					variable.Evaluate2(context);
				}
			}
		}

		[LineNumberTable(25)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object AddVariable(global::cytanor.report.formula.ast.VariableNode variable)
		{
			// A second variable with an existing name replaces the first; the call returns the
			// replaced node, or null if the name was new.
			return put(variable.getName(), variable);
		}

		[HideFromJava]
		protected VariableMap(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
	/// <summary>
	/// A single node in the singly linked chain that VariableMap saves into and restores from; a
	/// node with a null name marks the end of the chain.
	/// </summary>
	[Implements(new string[] { "java.io.Serializable" })]
	[System.Serializable]
	[SourceFile("SourceFile")]
	internal class VariableState : Object, Serializable.__Interface, ISerializable
	{
		private string name;

		private int valueType;

		private object value;

		// Next node in the chain, or null at the end; SaveValues sets it to null on the trailing
		// node.
		private VariableState next;

		[LineNumberTable(5)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal VariableState()
		{
		}

		[LineNumberTable(new byte[] { 159, 127, 98, 104 })]
		internal virtual void SetNext(VariableState next)
		{
			this.next = next;
		}

		[LineNumberTable(26)]
		internal virtual string getName()
		{
			return name;
		}

		[LineNumberTable(54)]
		internal virtual object getValue()
		{
			return value;
		}

		[LineNumberTable(40)]
		internal virtual int getValueType()
		{
			return valueType;
		}

		[LineNumberTable(new byte[] { 159, 138, 162, 104 })]
		internal virtual void setName(string name)
		{
			this.name = name;
		}

		[LineNumberTable(new byte[] { 159, 131, 162, 104 })]
		internal virtual void setValue(object value)
		{
			this.value = value;
		}

		[LineNumberTable(new byte[] { 159, 134, 98, 104 })]
		internal virtual void setValueType(int valueType)
		{
			this.valueType = valueType;
		}

		[LineNumberTable(68)]
		internal virtual VariableState GetNext()
		{
			return next;
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Serialization goes through the IKVM helper, which writes the Java-serializable
			// fields. The matching constructor below reads them back.
			Serialization.writeObject(this, info);
		}

		[HideFromJava]
		protected VariableState(SerializationInfo info, StreamingContext context)
		{
			Serialization.readObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}
	}
	/// <summary>
	/// Rows and columns are zero-based, and fields that are never set keep -1. toString adds one to
	/// each when showing them.
	/// </summary>
	[Implements(new string[] { "java.io.Serializable" })]
	[System.Serializable]
	[SourceFile("SourceFile")]
	public class SourceSpan : Object, Serializable.__Interface, ISerializable
	{
		// Shared zero-position span built by the static constructor, with line, column, length and
		// start index all 0 and end index -1.
		internal static SourceSpan EmptyInstance;

		public static SourceSpan Empty
		{
			[HideFromJava]
			get
			{
				return EmptyInstance;
			}
		}

		private int line;

		private int column;

		private int endLine;

		private int endColumn;

		private int startIndex;

		private int endIndex;

		private int length;

		[LineNumberTable(166)]
		public virtual int getLength()
		{
			return length;
		}

		[LineNumberTable(94)]
		public virtual int getLine()
		{
			return line;
		}

		[LineNumberTable(130)]
		public virtual int getStartIndex()
		{
			return startIndex;
		}

		// The arguments are line, column, length and start index, and the span stays on one line.
		// For example (2, 5, -3, 40) gives endLine 2, endColumn 8 from 5 + |−3|, length -3, and
		// endIndex left at -1.
		[LineNumberTable(new byte[] { 159, 132, 162, 233, 36, 104, 104, 104, 104, 104, 104, 232, 87, 104, 104, 104, 111, 104, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SourceSpan(int i1, int i2, int i3, int i4)
		{
			line = 0;
			column = 0;
			endLine = -1;
			endColumn = -1;
			startIndex = -1;
			endIndex = -1;
			length = -1;
			line = i1;
			endLine = i1;
			column = i2;
			endColumn = i2 + Math.abs(i3);
			length = i3;
			startIndex = i4;
		}

		[LineNumberTable(103)]
		public virtual int getColumn()
		{
			return column;
		}

		[LineNumberTable(121)]
		public virtual int getEndColumn()
		{
			return endColumn;
		}

		[LineNumberTable(112)]
		public virtual int EndLine()
		{
			return endLine;
		}

		// Spans from the start of t1 to the end of t2. For example, t1 at index 10 and t2 at index
		// 20 with length 4 give endIndex 24 and length 14.
		[LineNumberTable(new byte[] { 159, 128, 130, 233, 21, 104, 104, 104, 104, 104, 104, 232, 102, 109, 109, 109, 116, 109, 116, 116 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SourceSpan(global::cytanor.report.formula.parser.Token t1, global::cytanor.report.formula.parser.Token t2)
		{
			line = 0;
			column = 0;
			endLine = -1;
			endColumn = -1;
			startIndex = -1;
			endIndex = -1;
			length = -1;
			line = t1.getRow();
			column = t1.GetRowColumn();
			endLine = t2.getRow();
			endColumn = t2.GetRowColumn() + t2.getLength();
			startIndex = t1.GetIndex();
			endIndex = t2.GetIndex() + t2.getLength();
			length = endIndex - startIndex;
		}

		[LineNumberTable(new byte[] { 159, 108, 162, 104 })]
		public virtual void SetStartIndex(int i)
		{
			startIndex = i;
		}

		[LineNumberTable(new byte[] { 159, 103, 98, 104 })]
		public virtual void SetEndIndex(int i)
		{
			endIndex = i;
		}

		[LineNumberTable(new byte[] { 159, 99, 162, 104 })]
		public virtual void SetLength(int i)
		{
			length = i;
		}

		[LineNumberTable(73)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			return new StringBuilder().append("(@").append(line + 1).append(",")
				.append(column + 1)
				.append(")")
				.toString();
		}

		[LineNumberTable(new byte[] { 159, 122, 98, 127, 0, 109, 109, 109 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object clone()
		{
			// The constructor arguments only seed the copy. Its length and endColumn take the
			// wrong values here, and the assignments below overwrite them, so all seven fields
			// match the source.
			SourceSpan obj = new SourceSpan(line, column, endLine, endColumn);
			obj.endLine = endLine;
			obj.endColumn = endColumn;
			obj.SetStartIndex(startIndex);
			obj.SetEndIndex(endIndex);
			obj.SetLength(length);
			return obj;
		}

		[LineNumberTable(13)]
		static SourceSpan()
		{
			EmptyInstance = new SourceSpan(0, 0, 0, 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeStatics()
		{
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Serialization.writeObject(this, info);
		}

		[HideFromJava]
		protected SourceSpan(SerializationInfo info, StreamingContext context)
		{
			Serialization.readObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}
	}
	/// <summary>
	/// Collects the SQL text produced for a formula and the exceptions raised for the parts that
	/// could not be expressed in SQL, together with the formula tree the result was made from.
	/// </summary>
	[SourceFile("SourceFile")]
	public class ToSQLResult : Object
	{
		[Signature("Ljava/util/List<Lcom/solrivik/report/ReportException;>;")]
		private List partExceptions;

		private string sqlResult;

		private Evaluable origAST;

		[LineNumberTable(35)]
		[Signature("()Ljava/util/List<Lcom/solrivik/report/ReportException;>;")]
		public virtual List getPartExceptions()
		{
			return partExceptions;
		}

		[LineNumberTable(55)]
		public virtual string getSqlResult()
		{
			return sqlResult;
		}

		[LineNumberTable(79)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasNonDBPart()
		{
			// True once addPartExceptions has been called at least once, because the list is
			// created lazily on the first add.
			return partExceptions != null && partExceptions.size() > 0;
		}

		[LineNumberTable(71)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasDBpart()
		{
			// An SQL result that is null or empty counts as having no database part.
			return sqlResult != null && global::java.lang.String.instancehelper_length(sqlResult) > 0;
		}

		[LineNumberTable(new byte[] { 159, 136, 130, 105, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ToSQLResult(global::cytanor.report.database.sql.SqlSyntax dbReference, Evaluable origAST)
		{
			// Only the formula tree is kept. The SQL result and the exception list both start as
			// null.
			this.origAST = origAST;
		}

		[LineNumberTable(new byte[] { 159, 132, 162, 105, 140, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addPartExceptions(ReportException e)
		{
			if (partExceptions == null)
			{
				partExceptions = new ArrayList();
			}
			partExceptions.add(e);
		}

		[LineNumberTable(new byte[] { 159, 127, 162, 104 })]
		public virtual void setSqlResult(string sqlResult)
		{
			this.sqlResult = sqlResult;
		}

		[LineNumberTable(87)]
		public virtual Evaluable getOrigAST()
		{
			return origAST;
		}

		[LineNumberTable(96)]
		public override string toString()
		{
			// Returns the raw SQL text, which is null until setSqlResult is called.
			return sqlResult;
		}
	}
	/// <summary>
	/// The position getters below return -1 when no position is set.
	/// </summary>
	[System.Serializable]
	[SourceFile("SourceFile")]
	public class FormulaException : ReportException
	{
		private SourceSpan position;

		private string formulaName;

		/// <summary>
		/// 0 when the source was a FormulaField and 1 for any other IFormulaData. getMessage uses
		/// it to choose between the "InFormula" and "InFunction" message keys.
		/// </summary>
		private int formulaKind;

		[LineNumberTable(new byte[] { 159, 98, 98, 108, 109, 147 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setFormulaField(IFormulaData formulaField)
		{
			// A null field or a field with a null name is ignored, so an earlier name and kind
			// stay in place. A non-null name replaces an earlier one, unlike setFormulaName.
			if (formulaField != null && formulaField.getName() != null)
			{
				formulaName = formulaField.getName();
				formulaKind = ((!(formulaField is FormulaField)) ? 1 : 0);
			}
		}

		[LineNumberTable(new byte[] { 159, 92, 66, 103, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setPosition(SourceSpan position)
		{
			// The hook runs before the new position is stored, so an override can still read the
			// old one. The constructors and create set the field directly and do not call the
			// hook.
			OnPositionChanging();
			this.position = position;
		}

		[LineNumberTable(new byte[] { 159, 129, 162, 117, 105, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FormulaException(ReportException e, SourceSpan position)
			: base(global::java.lang.Throwable.instancehelper_getMessage(e), e.getErrorCode())
		{
			// Takes over the wrapped exception's message and error code and records it as the
			// cause.
			base.initCause(e);
			this.position = position;
		}

		[LineNumberTable(new byte[] { 159, 119, 130, 105, 143 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getColumn()
		{
			if (position != null)
			{
				return position.getColumn();
			}
			return -1;
		}

		[LineNumberTable(new byte[] { 159, 108, 162, 105, 143 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getLength()
		{
			if (position != null)
			{
				return position.getLength();
			}
			return -1;
		}

		[LineNumberTable(new byte[] { 159, 122, 162, 105, 143 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getRow()
		{
			if (position != null)
			{
				return position.getLine();
			}
			return -1;
		}

		[LineNumberTable(new byte[] { 159, 110, 66, 105, 143 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getStartIndex()
		{
			if (position != null)
			{
				return position.getStartIndex();
			}
			return -1;
		}

		[LineNumberTable(new byte[] { 159, 125, 66, 104, 136, 137, 105, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static FormulaException create(global::cytanor.report.i18n.ReportErrorCode idAsString, SourceSpan position, params object[] msgParameter)
		{
			// The error code's enum name is the message key, and its number becomes the
			// exception's error code.
			string errorName = idAsString.name();
			int errorCodeNumber = idAsString.getErrorCodeNumber();
			string msg = global::cytanor.report.i18n.Msg.getMsg(errorName, msgParameter);
			FormulaException formulaException = new FormulaException(msg, errorCodeNumber);
			formulaException.position = position;
			return formulaException;
		}

		[LineNumberTable(new byte[] { 159, 131, 66, 107, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FormulaException(string msg, int messageId, SourceSpan position)
			: base(msg, messageId)
		{
			this.position = position;
		}

		[LineNumberTable(new byte[] { 159, 134, 98, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal FormulaException(string msg, int messageId)
			: base(msg, messageId)
		{
		}

		[LineNumberTable(218)]
		protected internal virtual void OnPositionChanging()
		{
		}

		[LineNumberTable(new byte[] { 159, 116, 98, 105, 143 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getEndRow()
		{
			if (position != null)
			{
				return position.EndLine();
			}
			return -1;
		}

		[LineNumberTable(new byte[] { 159, 113, 98, 105, 143 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getEndColumn()
		{
			if (position != null)
			{
				return position.getEndColumn();
			}
			return -1;
		}

		[LineNumberTable(new byte[]
		{
			159, 105, 130, 108, 103, 127, 26, 105, 109, 159,
			35, 138
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string getMessage()
		{
			// Without a formula name, the base message is returned unchanged. With one, the
			// message is wrapped with that name and, if there is a position, followed by the
			// one-based line and column.
			if (formulaName != null)
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.append(global::cytanor.report.i18n.Msg.getMsg((formulaKind == 0) ? "InFormula" : "InFunction", new object[]
				{
					base.getMessage(),
					formulaName
				}));
				if (position != null)
				{
					stringBuilder.append(", ");
					stringBuilder.append(global::cytanor.report.i18n.Msg.getMsg("FormulaError.Position", new object[]
					{
						Integer.valueOf(position.getLine() + 1),
						Integer.valueOf(position.getColumn() + 1)
					}));
				}
				return stringBuilder.toString();
			}
			return base.getMessage();
		}

		[LineNumberTable(new byte[] { 159, 101, 162, 100, 143 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setFormulaField(IFormulaRuntimeContext formula)
		{
			if (formula != null)
			{
				setFormulaField(formula.GetFormulaField());
			}
		}

		[LineNumberTable(new byte[] { 159, 95, 98, 105, 136 })]
		public virtual void setFormulaName(string name)
		{
			// The first name set wins, and later calls do not replace it.
			if (formulaName == null)
			{
				formulaName = name;
			}
		}

		[LineNumberTable(226)]
		public virtual string getCausingFormulaName()
		{
			return formulaName;
		}

		[LineNumberTable(209)]
		public virtual SourceSpan getPosition()
		{
			return position;
		}

		[HideFromJava]
		protected FormulaException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
