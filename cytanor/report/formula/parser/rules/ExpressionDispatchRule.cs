/*
 * Picks the parse rule for the token at position num by that token's type and returns that rule's
 * result unchanged. Types it does not list yield null instead of an error. Type 423 is handled
 * here: the token after it decides whether a two-token ReturnStatement slot is built or an error
 * is thrown.
 */
using IKVM.Attributes;
using cytanor.report.formula;
using cytanor.report.formula.ast;
using cytanor.report.formula.parser;
using cytanor.report.i18n;
using java.lang;

namespace cytanor.report.formula.parser.rules
{
	[SourceFile("SourceFile")]
	public class ExpressionDispatchRule : ParseRule
	{
		public static void InitializeStatics()
		{
		}

		[LineNumberTable(27)]
		public ExpressionDispatchRule()
		{
		}

		/// <summary>
		/// Each delegated rule gets the same num and resolver, so it starts reading at this token
		/// itself.
		/// </summary>
		[ThrowsAttribute(new string[] { "cytanor.report.formula.FormulaException" })]
		[LineNumberTable(new byte[]
		{
			159, 134, 130, 115, 232, 69, 255, 160, 91, 69,
			176, 144, 144, 144, 176, 144, 144, 159, 33, 159,
			7, 159, 7, 110, 159, 7, 117, 191, 20, 191,
			65, 144
		})]
		public override EvaluableSlot Parse(int num, IdentifierResolver resolver)
		{
			// The list is read by index, so num must be a valid position or get throws.
			Token token = (Token)resolver.GetTokens().get(num);
			switch (token.getType())
			{
				case 301:
					return ParserRules.ConstantRule.Parse(num, resolver);
				case 715:
					return ParserRules.ConstantRule.Parse(num, resolver);
				case 720:
					return ParserRules.StringRule.Parse(num, resolver);
				case 400:
					return ParserRules.NumberRule.Parse(num, resolver);
				case 410:
					return ParserRules.PostfixRule.Parse(num, resolver);
				case 420:
					return ParserRules.ParenthesisRule.Parse(num, resolver);
				case 422:
				case 430:
					return ParserRules.RangeRule.Parse(num, resolver);
				// What follows type 423 decides the outcome, so the next token must exist.
				case 423:
					switch (((Token)resolver.GetTokens().get(num + 1)).getType())
					{
						case 420:
						case 422:
							// The slot spans two tokens and takes the 423 token's position; the
							// flag is false here and true in the 350 case.
							return new EvaluableSlot(2, new ReturnStatement(((Token)resolver.GetTokens().get(num)).getPosition(), false));
						case 350:
							// Accepted only when the environment's GetFormulaText() is non-null; otherwise it
							// is an error naming the token after 423.
							if (resolver.GetEnvironment().GetFormulaText() != null)
							{
								return new EvaluableSlot(2, new ReturnStatement(((Token)resolver.GetTokens().get(num)).getPosition(), true));
							}

							Token token2 = (Token)resolver.GetTokens().get(num + 1);
							throw FormulaException.create(ReportErrorCode.fjq, token2.getPosition(), token2.GetText(), cytanor.lib.i18n.Msg.getMsg("FormulaDefault"));
						default:
							// The expected-token text adds "/ function" only when GetFormulaText() is
							// non-null, matching the case above.
							throw FormulaParserException.create(ReportErrorCode.fif, true, (Token)resolver.GetTokens().get(num + 1), "for / do" + ((resolver.GetEnvironment().GetFormulaText() == null) ? "" : " / function"));
					}
				case 600:
				case 601:
				case 602:
				case 603:
					return ParserRules.BooleanRule.Parse(num, resolver);
				case 730:
					return ParserRules.EmptyRule.Parse(num, resolver);
				// Null is no match, and no error is raised here.
				default:
					return null;
			}
		}

		/// <summary>
		/// Calling ParseRule.EnsureInitialized runs ParseRule's static constructor, so
		/// OperatorCodes is filled before this rule is used.
		/// </summary>
		[HideFromJava]
		static ExpressionDispatchRule() => ParseRule.EnsureInitialized();
	}
}
