/*
 * Parses a comparison prefix: a token of type 713, one of four operator tokens, then an operand
 * read by RuleRegistry.ArrayRule. The result is the slot ArrayRule returned, widened to count the
 * two leading tokens and holding a BinaryOperation whose left operand is null.
 */
using cytanor.report;
using cytanor.report.formula;
using cytanor.report.formula.ast;
using cytanor.report.formula.parser;
using cytanor.report.i18n;
using java.lang;
using java.util;

namespace cytanor.report.formula.parser.rules
{
	public class ComparisonRule : ParseRule
	{
		public ComparisonRule()
		{
		}

		public override EvaluableSlot Parse(int start, IdentifierResolver resolver)
		{
			List list = resolver.GetTokens();
			if (((Token)list.get(start)).getType() == 713)
			{
				Token token = (Token)list.get(start + 1);
				int type = token.getType();
				// Any other token after 713 is an error, and the message lists the four accepted
				// operator spellings.
				if (type != 60 && type != 62 && type != 710 && type != 711)
				{
					throw FormulaParserException.create(ReportErrorCode.fia, false, token, new object[]
					{
						"<",
						">",
						"<=",
						">="
					});
				}
				EvaluableSlot slot = RuleRegistry.ArrayRule.Parse(start + 2, resolver);
				if (slot != null)
				{
					BinaryOperation operation = null;
					int type2 = token.getType();
					// Each accepted token type selects its own operation code: 60 gives 177, 62
					// gives 175, 710 gives 176 and 711 gives 174.
					if (type2 == 60)
					{
						operation = new BinaryOperation(177, null, slot.GetEvaluable(), token.getPosition());
					}
					else if (type2 == 62)
					{
						operation = new BinaryOperation(175, null, slot.GetEvaluable(), token.getPosition());
					}
					else if (type2 == 710)
					{
						operation = new BinaryOperation(176, null, slot.GetEvaluable(), token.getPosition());
					}
					else if (type2 == 711)
					{
						operation = new BinaryOperation(174, null, slot.GetEvaluable(), token.getPosition());
					}
					// Adds the 713 and operator tokens to the count. If ArrayRule consumed 3
					// tokens, the slot now reports 5, so the span below ends at token start + 4.
					slot.Update(2 + slot.GetIndex(), operation);
					if (slot.GetEvaluable() != null && slot.GetEvaluable() is IAstNode)
					{
						IAstNode node = (IAstNode)slot.GetEvaluable();
						node.setPosition(new SourceSpan((Token)list.get(start), (Token)list.get(start + slot.GetIndex() - 1)));
					}
					return slot;
				}
				// An operator with no parsable operand is reported at the token right after the
				// operator.
				throw FormulaParserException.create(ReportErrorCode.fib, true, (Token)list.get(start + 2), new object[0]);
			}
			return null;
		}
	}
}
