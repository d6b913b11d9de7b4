/*
 * Parses a left-associative chain of operands joined by any of a configured set of operator token
 * types. The operand rule parses each side. Every matched operator folds the tree built so far
 * into a new BinaryOperation, which becomes the left side of the next one.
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
	public class BinaryOperatorRule : ParseRule
	{
		/// <summary>
		/// Token types accepted as operators. The operator code comes from ParseRule.OperatorCodes
		/// indexed by the token type, not from this array.
		/// </summary>
		private int[] operatorTypes;

		private ParseRule operandRule;

		public static void InitBinaryOperatorHook()
		{
		}

		public BinaryOperatorRule(ParseRule operandRule, int[] operatorTypes)
		{
			this.operatorTypes = operatorTypes;
			this.operandRule = operandRule;
		}

		public override EvaluableSlot Parse(int index, IdentifierResolver resolver)
		{
			List tokens = resolver.GetTokens();
			int position = index;
			EvaluableSlot slot = operandRule.Parse(index, resolver);
			if (slot != null)
			{
				Evaluable result = slot.GetEvaluable();
				position += slot.GetIndex();
				bool matched = true;
				int operatorCode = 0;
				while (matched)
				{
					Token operatorToken = (Token)tokens.get(position);
					int type = operatorToken.getType();
					matched = false;
					foreach (int operatorType in operatorTypes)
					{
						if (operatorType == type)
						{
							matched = true;
							operatorCode = ParseRule.OperatorCodes[type];
						}
					}
					if (matched)
					{
						position++;
						EvaluableSlot operand = operandRule.Parse(position, resolver);
						if (operand == null)
						{
							throw FormulaParserException.create(ReportErrorCode.UnexpectedToken, true, (Token)tokens.get(position), new object[0]);
						}
						position += operand.GetIndex();
						SourceSpan.InitializeStatics();
						// The span runs from the first operand's first token to the last consumed
						// token, so for a op b op c it covers all five tokens and the tree nests
						// as ((a op b) op c).
						SourceSpan span = new SourceSpan((Token)tokens.get(index), (Token)tokens.get(position - 1));
						BinaryOperation.InitializeStatics();
						result = new BinaryOperation(operatorCode, result, operand.GetEvaluable(), span);
					}
				}
				// This is a reference comparison: when no operator followed, the operand's own
				// slot is returned unchanged with its own length.
				if (result != slot.GetEvaluable())
				{
					slot = new EvaluableSlot(position - index, result);
				}
			}
			return slot;
		}

		static BinaryOperatorRule()
		{
			ParseRule.EnsureInitialized();
		}
	}
}
