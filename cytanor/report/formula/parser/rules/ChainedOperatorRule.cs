/*
 * Parses a type 263 token as a constant from its text, then folds any following index suffixes
 * onto it. Each suffix parsed by RuleRegistry.IndexRule becomes a BinaryOperation with code 134,
 * whose first operand is the index and whose second is the value built so far. Any other starting
 * token yields null.
 */
#region

using cytanor.report.formula;
using cytanor.report.formula.ast;
using cytanor.report.formula.parser;
using java.lang;
using java.util;

#endregion

namespace cytanor.report.formula.parser.rules
{
	public class ChainedOperatorRule : ParseRule
	{
		public static void InitChainedOperatorHook()
		{
		}

		public ChainedOperatorRule()
		{
		}

		public override EvaluableSlot Parse(int index, IdentifierResolver resolver)
		{
			List tokens = resolver.GetTokens();
			Token token = (Token)tokens.get(index);
			if (token.getType() == 263)
			{
				int length = 1;
				ConstantNode.InitializeStatics();
				EvaluableSlot slot = new EvaluableSlot(length, new ConstantNode(token.GetText(), 11, token.getPosition()));
				int position = index + 1;
				EvaluableSlot next;
				while ((next = RuleRegistry.IndexRule.Parse(position, resolver)) != null)
				{
					position += next.GetIndex();
					BinaryOperation.InitializeStatics();
					int operatorCode = 134;
					Evaluable indexValue = next.GetEvaluable();
					Evaluable target = slot.GetEvaluable();
					SourceSpan.InitializeStatics();
					Evaluable operation = new BinaryOperation(operatorCode, indexValue, target, new SourceSpan((Token)tokens.get(index), (Token)tokens.get(position - 1)));
					// Update reuses the same slot, setting its length to cover every token from
					// index through the last suffix.
					slot.Update(position - index, operation);
				}
				return slot;
			}
			return null;
		}

		static ChainedOperatorRule()
		{
			ParseRule.EnsureInitialized();
		}
	}
}
