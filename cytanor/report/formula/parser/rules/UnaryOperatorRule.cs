/*
 * Parses one optional prefix operator before an operand read by the wrapped rule. When the token
 * at start matches operatorType, the operand is wrapped in a BinaryOperation with a null left side
 * and a code taken from ParseRule.OperatorCodes, indexed by the token type. Otherwise the same
 * position goes unchanged to the operand rule.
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
	public class UnaryOperatorRule : ParseRule
	{
		private int operatorType;

		private ParseRule operandRule;

		public UnaryOperatorRule(ParseRule operandRule, int operatorType)
		{
			this.operatorType = operatorType;
			this.operandRule = operandRule;
		}

		public override EvaluableSlot Parse(int start, IdentifierResolver resolver)
		{
			List list = resolver.GetTokens();
			Token token = (Token)list.get(start);
			if (token.getType() == operatorType)
			{
				EvaluableSlot operand = operandRule.Parse(start + 1, resolver);
				if (operand == null)
				{
					// A prefix token with no operand after it is reported at the token following
					// the prefix.
					throw FormulaParserException.create(ReportErrorCode.fgv, true, (Token)list.get(start + 1), new object[0]);
				}
				int code = ParseRule.OperatorCodes[operatorType];
				Evaluable item = operand.GetEvaluable();
				BinaryOperation evaluable = new BinaryOperation(code, null, item, new SourceSpan(token, (Token)list.get(start + operand.GetIndex())));
				// The count includes the prefix token: an operand of 2 tokens gives 3, and the
				// span above runs from the prefix to token start + 2.
				return new EvaluableSlot(operand.GetIndex() + 1, evaluable);
			}
			EvaluableSlot slot = operandRule.Parse(start, resolver);
			if (slot != null)
			{
				return slot;
			}
			return null;
		}
	}
}
