/*
 * Parses a type 400 token, a condition, a type 401 token and a value, with an optional type 402
 * branch, into a ConditionalNode of kind If. The condition and values are parsed by
 * RuleRegistry.ArrayRule, except that a branch starting with another type 400 token goes to
 * RuleRegistry.StringRule. Once the first token matches, any missing part throws instead of
 * returning null.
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
	public class IfRule2 : ParseRule
	{
		public static void InitIfHook()
		{
		}

		public IfRule2()
		{
		}

		public override EvaluableSlot Parse(int index, IdentifierResolver resolver)
		{
			List tokens = resolver.GetTokens();
			Token token = (Token)tokens.get(index);
			if (token.getType() != 400)
			{
				return null;
			}
			int conditionStart = index + 1;
			EvaluableSlot condition = RuleRegistry.ArrayRule.Parse(conditionStart, resolver);
			if (condition == null)
			{
				throw FormulaParserException.create(ReportErrorCode.ExpressionExpected, true, (Token)tokens.get(conditionStart), new object[0]);
			}
			int position = conditionStart + condition.GetIndex();
			Token thenToken = (Token)tokens.get(position);
			if (thenToken.getType() != 401)
			{
				throw FormulaParserException.create(ReportErrorCode.KeywordExpected, true, thenToken, new object[] { "then" });
			}
			position++;
			EvaluableSlot trueValue = RuleRegistry.ArrayRule.Parse(position, resolver);
			if (trueValue == null)
			{
				throw FormulaParserException.create(ReportErrorCode.ExpressionExpected, true, (Token)tokens.get(position), new object[0]);
			}
			int end = position + trueValue.GetIndex();
			Token elseToken = (Token)tokens.get(end);
			// A type 59 token directly before the type 402 token is skipped, but only when the
			// true value did not parse to an EvaluableSequence.
			if (elseToken.getType() == 59 && ((Token)tokens.get(end + 1)).getType() == 402 && !(trueValue.GetEvaluable() is EvaluableSequence))
			{
				end++;
				elseToken = (Token)tokens.get(end);
			}
			if (elseToken.getType() == 402)
			{
				end++;
				// Only this lookahead checks bounds and null before reading the token type.
				EvaluableSlot falseValue = ((end < tokens.size() && tokens.get(end) != null && ((Token)tokens.get(end)).getType() == 400) ? RuleRegistry.StringRule.Parse(end, resolver) : RuleRegistry.ArrayRule.Parse(end, resolver));
				if (falseValue == null)
				{
					throw FormulaParserException.create(ReportErrorCode.ExpressionExpected, true, (Token)tokens.get(end), new object[0]);
				}
				int elseEnd = end + falseValue.GetIndex();
				ConditionalNode node = new ConditionalNode(ConditionalNode.ConditionalKind.If);
				node.SetCondition(condition.GetEvaluable());
				node.SetTrueValue(trueValue.GetEvaluable());
				node.SetFalseValue(falseValue.GetEvaluable());
				SourceSpan.InitializeStatics();
				node.setPosition(new SourceSpan((Token)tokens.get(index), (Token)tokens.get(elseEnd - 1)));
				// The condition slot is reused to carry the whole node. For the six tokens 400, c,
				// 401, t, 402, f starting at 0, elseEnd is 6, the span covers tokens 0 to 5, and
				// the length is 6.
				condition.Update(elseEnd - index, node);
				return condition;
			}
			ConditionalNode ifNode = new ConditionalNode(ConditionalNode.ConditionalKind.If);
			ifNode.SetCondition(condition.GetEvaluable());
			ifNode.SetTrueValue(trueValue.GetEvaluable());
			SourceSpan.InitializeStatics();
			ifNode.setPosition(new SourceSpan((Token)tokens.get(index), (Token)tokens.get(end - 1)));
			// Without a type 402 branch, the node has no false value and the length stops at end.
			condition.Update(end - index, ifNode);
			return condition;
		}

		static IfRule2()
		{
			ParseRule.EnsureInitialized();
		}
	}
}
