/*
 * Parses a primary operand from its first token. Types 260 and 261 are read directly as literals,
 * and type 264 becomes a call built through the function factory. Any other type is tried against
 * four rules in turn. Type 1000 yields null, and a token that no rule accepts throws
 * UnexpectedToken.
 */
#region

using cytanor.report.formula;
using cytanor.report.formula.ast;
using cytanor.report.formula.parser;
using cytanor.report.i18n;
using java.lang;

#endregion

namespace cytanor.report.formula.parser.rules
{
	public class PrimaryRule : ParseRule
	{
		/// <summary>
		/// Shared by every type 264 parse; the static constructor assigns it after
		/// EnsureInitialized.
		/// </summary>
		private static FormulaNodeBuilder.FunctionReference functionReference;

		public static void InitPrimaryHook()
		{
		}

		public PrimaryRule()
		{
		}

		public override EvaluableSlot Parse(int index, IdentifierResolver resolver)
		{
			Token token = (Token)resolver.GetTokens().get(index);
			switch (token.getType())
			{
			case 260:
			{
				int length = 1;
				ConstantNode.InitializeStatics();
				return new EvaluableSlot(length, new ConstantNode(Boolean.valueOf(token.GetText()), 8, token.getPosition()));
			}
			case 261:
				return ParseNumber(token);
			case 264:
				try
				{
					ConstantNode.InitializeStatics();
					// The token text becomes the call's single argument. The profile then
					// validates the built node, and any ReportException is rethrown as a parser
					// error carrying its message and error code.
					Evaluable function = resolver.GetFunctionFactory().CreateFunctionNode(functionReference, new Evaluable[]
					{
						new ConstantNode(token.GetText(), 11, token.getPosition())
					}, token);
					resolver.GetProfile().Validate(function);
					return new EvaluableSlot(1, function);
				}
				catch (ReportException ex)
				{
					throw FormulaParserException.create(ex.getMessage(), false, token, ex.getErrorCode());
				}
			case 1000:
				return null;
			default:
			{
				// The order matters: NegateRule, NotRule, CastRule and FieldAccessRule are tried
				// in turn, and the first non-null slot wins.
				EvaluableSlot negation = ParserRules.NegateRule.Parse(index, resolver);
				if (negation != null)
				{
					return negation;
				}
				EvaluableSlot not = ParserRules.NotRule.Parse(index, resolver);
				if (not != null)
				{
					return not;
				}
				EvaluableSlot cast = ParserRules.CastRule.Parse(index, resolver);
				if (cast != null)
				{
					return cast;
				}
				EvaluableSlot fieldAccess = ParserRules.FieldAccessRule.Parse(index, resolver);
				if (fieldAccess != null)
				{
					return fieldAccess;
				}
				throw FormulaParserException.create(ReportErrorCode.UnexpectedToken, true, token, new object[0]);
			}
			}
		}

		static PrimaryRule()
		{
			ParseRule.EnsureInitialized();
			functionReference = new FormulaNodeBuilder.FunctionReference(1105);
		}
	}
}
