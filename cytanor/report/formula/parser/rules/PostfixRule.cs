/*
 * Parses one operand chosen by its first token's type, then any index suffixes after it. The
 * switch hands each listed type to a RuleRegistry rule and sends every other type to NotRule.
 * Index suffixes are folded into BinaryOperation nodes with code 134, with the index first and the
 * value so far second. A null operand throws ExpressionExpected at the first token.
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
	public class PostfixRule : ParseRule
	{
		public static void InitPostfixHook()
		{
		}

		public PostfixRule()
		{
		}

		public override EvaluableSlot Parse(int index, IdentifierResolver resolver)
		{
			Token token = (Token)resolver.GetTokens().get(index);
			EvaluableSlot slot;
			switch (token.getType())
			{
			case 40:
				slot = RuleRegistry.IdentifierRule.Parse(index, resolver);
				break;
			case 400:
				slot = RuleRegistry.StringRule.Parse(index, resolver);
				break;
			case 410:
				slot = RuleRegistry.ConditionRule.Parse(index, resolver);
				break;
			case 420:
				slot = RuleRegistry.NumberRule.Parse(index, resolver);
				break;
			case 422:
			case 430:
				slot = RuleRegistry.BooleanRule.Parse(index, resolver);
				break;
			case 720:
				slot = RuleRegistry.UnaryMinusRule.Parse(index, resolver);
				break;
			case 730:
				slot = RuleRegistry.ListRule.Parse(index, resolver);
				break;
			default:
				slot = RuleRegistry.NotRule.Parse(index, resolver);
				break;
			}
			if (slot != null)
			{
				int position = index + slot.GetIndex();
				// When the token after the operand is not type 91, the index loop is skipped and the
				// slot is returned as parsed.
				if (((Token)resolver.GetTokens().get(position)).getType() == 91)
				{
					Evaluable result = slot.GetEvaluable();
					EvaluableSlot next;
					while ((next = RuleRegistry.IndexRule.Parse(position, resolver)) != null)
					{
						position += next.GetIndex();
						SourceSpan.InitializeStatics();
						// Each span starts at the operand's first token and ends at the last token
						// of the latest suffix, so outer operations cover wider spans.
						SourceSpan span = new SourceSpan((Token)resolver.GetTokens().get(index), (Token)resolver.GetTokens().get(position - 1));
						BinaryOperation.InitializeStatics();
						int operatorCode = 134;
						Evaluable indexValue = next.GetEvaluable();
						result = new BinaryOperation(operatorCode, indexValue, result, span);
					}
					// The slot is updated in place with the total length of the operand plus all
					// suffixes.
					slot.Update(position - index, result);
				}
				return slot;
			}
			throw FormulaParserException.create(ReportErrorCode.ExpressionExpected, true, token, new object[0]);
		}

		static PostfixRule()
		{
			ParseRule.EnsureInitialized();
		}
	}
}
