/*
 * Checks one formula syntax node against an IParserProfile and throws a FormulaException when the
 * profile does not permit that kind of node. Validate picks a visit method by the node's runtime
 * type. Each visit method asks the shared profile one yes/no question. On a no, it builds the
 * error from the profile's unsupported-error message for that symbol kind, the node's position, a
 * descriptive label and the profile name.
 */
using System.Runtime.CompilerServices;
using cytanor.report.formula.ast;
using cytanor.report.i18n;
using IKVM.Attributes;
using java.lang;

namespace cytanor.report.formula.parser.profiles
{
	[SourceFile("SourceFile")]
	public class ProfileChecker : Object
	{
		/// <summary>
		/// Assigned once in the constructor and read by every check, both for the permission test
		/// and for the error text.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private IParserProfile profile;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 118, 66, 100, 110, 146, 110, 146, 114, 103,
			127, 13, 105, 105, 105, 105, 105, 105, 135, 159,
			27
		})]
		[Throws(new string[] { "cytanor.report.formula.FormulaException" })]
		public virtual void VisitFieldReference(FieldNode node)
		{
			// Keeps 14 when the value is neither a Field nor a string. A string value gets its
			// kind from ReportRendererBase.GetFieldKind instead of from a Field object.
			var num = 14;
			if (node.GetValue() is Field)
				num = ((Field)node.GetValue()).getType();
			if (node.GetValue() is string)
				num = ReportRendererBase.GetFieldKind((string)node.GetValue());
			if (!profile.SupportsLookup(num))
			{
				// Default label for any kind the nested switches do not list. For example, kind 14
				// stays "DATABASE FIELD", while kind 12 misses the first two switches and becomes
				// "GROUP FIELD" in the third.
				string msgParam = "DATABASE FIELD";
				switch (num)
				{
					case 13:
						msgParam = "FORMULA FIELD";
						break;
					default:
						switch (num)
						{
							case 11:
								msgParam = "SUMMARY FIELD";
								break;
							case 10:
								msgParam = "SPECIAL FIELD";
								break;
							default:
								switch (num)
								{
									case 12:
										msgParam = "GROUP FIELD";
										break;
									case 16:
										msgParam = "PROMPT FIELD";
										break;
									case 15:
										msgParam = "SORT FIELD";
										break;
									case 17:
										msgParam = "SQL FIELD";
										break;
								}
								break;
						}

						break;
				}

				// Only reached when SupportsLookup rejected the kind; it always throws, using the
				// FieldRef symbol kind whatever label was chosen.
				throw FormulaException.create(profile.GetUnsupportedError(IParserProfile.SymbolKind.FieldRef), node.getPosition(),
					msgParam, profile.GetProfileName());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.formula.FormulaException" })]
		[LineNumberTable(new byte[] { 159, 124, 130, 110, 159, 42 })]
		public virtual void VisitUserFunction(UserDefinedFunction2 node)
		{
			// Rejects the node only when AllowsAssignment returns false; otherwise the method
			// returns with no effect.
			if (!profile.AllowsAssignment())
				throw FormulaException.create(profile.GetUnsupportedError(IParserProfile.SymbolKind.UdfCall), node.getPosition(),
					Msg.getMsg("UserDefinedFunction"), profile.GetProfileName());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.formula.FormulaException" })]
		[LineNumberTable(new byte[] { 159, 121, 98, 110, 159, 42 })]
		public virtual void VisitUserDefinedType(UserFunctionCall node)
		{
			// Rejects the node when AllowsLoops returns false, reporting the UserFunctionCall
			// symbol kind.
			if (!profile.AllowsLoops())
				throw FormulaException.create(profile.GetUnsupportedError(IParserProfile.SymbolKind.UserFunctionCall), node.getPosition(),
					Msg.getMsg("UserDefined"), profile.GetProfileName());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.formula.FormulaException" })]
		[LineNumberTable(new byte[] { 159, 127, 162, 110, 159, 32 })]
		public virtual void VisitOperator(LoopExpression node)
		{
			// Rejects the node when UsesPrefixOperators returns false; the label comes from the
			// node's own DescribeForm text.
			if (!profile.UsesPrefixOperators())
				throw FormulaException.create(profile.GetUnsupportedError(IParserProfile.SymbolKind.Loop), node.getPosition(),
					node.DescribeForm(), profile.GetProfileName());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.formula.FormulaException" })]
		[LineNumberTable(new byte[] { 159, 129, 66, 116, 159, 42 })]
		public virtual void VisitVariable(VariableNode node)
		{
			// The answer depends on the node's scope, so one profile can accept some variables and
			// reject others.
			if (!profile.SupportsVariable(node.getScope()))
				throw FormulaException.create(profile.GetUnsupportedError(IParserProfile.SymbolKind.Variable), node.getPosition(),
					Msg.getMsg("Variables"), profile.GetProfileName());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{ 159, 136, 162, 105, 104 })]
		public ProfileChecker(IParserProfile profile)
		{
			// Not checked for null; a null profile fails with a NullReferenceException at the
			// first visit call.
			this.profile = profile;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.formula.FormulaException" })]
		[LineNumberTable(new byte[]
		{
			159, 111, 66, 105, 106, 130, 105, 111, 130, 105,
			111, 130, 105, 111, 130, 105, 111, 130, 105, 111,
			130
		})]
		public virtual void Validate(Evaluable evaluable)
		{
			// Examines only the node passed in and calls at most one visit method. Types not
			// listed here return without error.
			if (evaluable is FormulaFunctions)
			{
				VisitIdentifier(evaluable);
			}
			else if (evaluable is VariableNode)
			{
				VisitVariable((VariableNode)evaluable);
			}
			else if (evaluable is FieldNode)
			{
				VisitFieldReference((FieldNode)evaluable);
			}
			else if (evaluable is UserDefinedFunction2)
			{
				VisitUserFunction((UserDefinedFunction2)evaluable);
			}
			else if (evaluable is UserFunctionCall)
			{
				VisitUserDefinedType((UserFunctionCall)evaluable);
			}
			else if (evaluable is LoopExpression)
			{
				VisitOperator((LoopExpression)evaluable);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.formula.FormulaException" })]
		[LineNumberTable(new byte[] { 159, 133, 98, 105, 130, 104, 116, 159, 32 })]
		public virtual void VisitIdentifier(Evaluable evaluable)
		{
			// Returns quietly for non-function nodes, so it can be called with any Evaluable.
			if (!(evaluable is FormulaFunctions))
				return;
			var function = (FormulaFunctions)evaluable;
			// Support is decided by the numeric function code, but the error message shows the
			// function's name.
			if (!profile.SupportsFunction(function.GetFunctionCode()))
				throw FormulaException.create(profile.GetUnsupportedError(IParserProfile.SymbolKind.Function), function.getPosition(), function.getName(), profile.GetProfileName());
		}
	}
}
