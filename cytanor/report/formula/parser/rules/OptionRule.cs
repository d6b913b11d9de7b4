/*
 * Parses a three-token option statement: a type 730 token, an option token of type 432 or 352, and
 * a type 261 number. The number is parsed with ParseNumber and evaluated at once. The value is
 * stored with the option token in an OptionStatement, whose span runs from the first token to the
 * number.
 */
#region

using cytanor.report.formula;
using cytanor.report.formula.ast;
using cytanor.report.formula.parser;
using cytanor.report.i18n;
using java.lang;
using java.util;

#endregion

namespace cytanor.report.formula.parser.rules
{
	public class OptionRule : ParseRule
	{
		public static void InitOptionHook()
		{
		}

		public OptionRule()
		{
		}

		public override EvaluableSlot Parse(int index, IdentifierResolver resolver)
		{
			List tokens = resolver.GetTokens();
			// The post-increments move index past each token read, so the three reads take index,
			// index + 1 and index + 2.
			Token token = (Token)tokens.get(index++);
			if (token.getType() == 730)
			{
				Token optionToken = (Token)tokens.get(index++);
				if (optionToken.getType() != 432 && optionToken.getType() != 352)
				{
					throw FormulaParserException.create(ReportErrorCode.TokenExpected, true, optionToken, new object[] { "loop / recursion" });
				}
				Token valueToken = (Token)tokens.get(index++);
				if (valueToken.getType() != 261)
				{
					throw FormulaParserException.create(ReportErrorCode.TokenExpected, true, optionToken, new object[] { "number" });
				}
				object value;
				try
				{
					value = ((ConstantNode)ParseNumber(valueToken).GetEvaluable()).Evaluate(null);
				}
				catch (ReportException)
				{
					// A failing evaluation is reported as InvalidOptionValue, with the text OPTION
					// followed by the option token's text, plus the value's text.
					throw FormulaException.create(ReportErrorCode.InvalidOptionValue, valueToken.getPosition(), new object[]
					{
						new StringBuilder().append("OPTION ").append(optionToken.GetText()).toString(),
						valueToken.GetText()
					});
				}
				SourceSpan position = new SourceSpan(token, valueToken);
				return new EvaluableSlot(3, new OptionStatement(optionToken, value, position));
			}
			return null;
		}

		static OptionRule()
		{
			ParseRule.EnsureInitialized();
		}
	}
}
