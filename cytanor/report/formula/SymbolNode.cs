using cytanor.report.database.sql;
using cytanor.report.formula.ast;

namespace cytanor.report.formula
{
	/// <summary>
	/// A variable reference in a cached formula tree. The tree may be shared by several formula
	/// runs, so the node keeps only the variable's name, type and scope and finds the variable in
	/// the running context's scope each time (scope 0: the formula's local variables, 1: global,
	/// 2: the shared scope), declaring it there if it is not yet present.
	/// </summary>
	[System.Serializable]
	public class SymbolNode : AstNode, IAstNode2
	{
		private readonly int valueType;

		private readonly string name;

		private readonly int scope;

		public SymbolNode(int valueType, string name, int scope) : base(null)
		{
			this.valueType = valueType;
			this.name = name;
			this.scope = scope;
		}

		protected SymbolNode(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		public virtual int getScope()
		{
			return scope;
		}

		private static VariableMap GetScope(IFormulaRuntimeContext context, int scope)
		{
			if (scope != 0 && context is FormulaEngine)
			{
				cytanor.report.formula.IVariableScopes scopes = ((FormulaEngine)context).GetSettings();
				if (scopes != null)
				{
					return scope == 1 ? scopes.GetGlobalVariables() : scopes.GetLocalScope();
				}
			}
			return context.getLocalVariables();
		}

		/// <summary>The variable this symbol stands for in the given context.</summary>
		protected internal virtual VariableNode GetVariable(IFormulaRuntimeContext context)
		{
			VariableMap variables = GetScope(context, scope);
			VariableNode variable = (VariableNode)variables.get(name);
			if (variable == null)
			{
				variable = new VariableNode(valueType, name, (valueType & 256) != 0, scope);
				variable.Evaluate2(context);
				variables.AddVariable(variable);
			}
			return variable;
		}

		public virtual void Evaluate2(IFormulaRuntimeContext context)
		{
			GetVariable(context).Evaluate2(context);
		}

		public virtual string getName()
		{
			return name;
		}

		public virtual object GetNodeValue(IFormulaRuntimeContext context)
		{
			return GetVariable(context).GetNodeValue(context);
		}

		public virtual void SetNodeValue(object value, IFormulaRuntimeContext context)
		{
			GetVariable(context).SetNodeValue(value, context);
		}

		public virtual void SetNodeType(int type, IFormulaRuntimeContext context)
		{
			GetVariable(context).SetNodeType(type, context);
		}

		public virtual void SetNodeEvaluable(Evaluable evaluable, IFormulaRuntimeContext context)
		{
			GetVariable(context).SetNodeEvaluable(evaluable, context);
		}

		public virtual Evaluable GetChildNode(IFormulaRuntimeContext context)
		{
			return GetVariable(context).GetChildNode(context);
		}

		public virtual void Reset(IFormulaRuntimeContext context)
		{
			GetVariable(context).Reset(context);
		}

		public override object Evaluate(IFormulaRuntimeContext context)
		{
			return GetVariable(context).Evaluate(context);
		}

		public override int getValueType(IFormulaRuntimeContext context)
		{
			if (context == null)
			{
				return valueType;
			}
			return GetVariable(context).getValueType(context);
		}

		public override void checkContext(IFormulaRuntimeContext context, int evaluateTime)
		{
		}

		public override int getEvaluateTime(IFormulaRuntimeContext context)
		{
			return scope == 2 ? 2 : 0;
		}

		public override string toSql(IFormulaRuntimeContext context, SqlSyntax syntax, bool isPlaceholder, bool isTopLevel)
		{
			return GetVariable(context).toSql(context, syntax, isPlaceholder, isTopLevel);
		}

		public override void setReferencing(IFormulaRuntimeContext context)
		{
		}

		public override IAstNode[] GetChildren()
		{
			return null;
		}

		internal override Evaluable CreateEvaluable(IFormulaRuntimeContext context)
		{
			return this;
		}

		internal override AstNode Reduce()
		{
			return this;
		}

		/// <summary>Symbols are equal when they name the same variable of the same scope and type.</summary>
		public override bool equals(object obj)
		{
			if (!(obj is SymbolNode))
			{
				return false;
			}
			SymbolNode other = (SymbolNode)obj;
			return scope == other.scope && valueType == other.valueType && java.lang.String.instancehelper_equals(name, other.name);
		}

		public override int hashCode()
		{
			return java.lang.String.instancehelper_hashCode(name) * (scope + 1);
		}

		public override string toString()
		{
			return name;
		}
	}
}
