/*
 * Parses either a prefix operator applied to one operand or one infix operator between two
 * operands into a BinaryOperation. Operands are parsed with RuleRegistry.SumRule, and
 * ParseRule.OperatorCodes, indexed by the operator token's type, supplies the operation code. The
 * returned slot is the last operand's slot, updated so its index counts every consumed token and
 * its evaluable is the new operation.
 */
using IKVM.Attributes;
using java.util;




using cytanor.report.formula.ast;
using cytanor.report.formula.parser;
using cytanor.report.i18n;

namespace cytanor.report.formula.parser.rules
{
	[JavaFlags(32)]
	public class OperatorRule : ParseRule
	{
		static OperatorRule()
		{
			ParseRule.EnsureInitialized();
		}

		public static void InitOperator()
		{
		}

		[LineNumberTable(25)]
		public OperatorRule()
		{
		}

		/// <summary>
		/// Token types 504 to 507 are prefix forms with a null left operand; any other first token
		/// is tried as the left side of an optional infix operator of type 500 to 503.
		/// </summary>
		[Throws(new string[] { "cytanor.report.formula.FormulaException" })]
		[LineNumberTable(new byte[]
		{
			159, 134, 66, 104, 110, 136, 255, 3, 70, 112,
			132, 159, 37, 113, 131, 255, 7, 70, 111, 104,
			108, 112, 106, 255, 1, 70, 103, 163, 132, 112,
			136, 159, 47, 118, 132, 191, 8
		})]
		public override EvaluableSlot Parse(int i, IdentifierResolver resolver)
		{
			List tokens = resolver.GetTokens();
			Token token = (Token)tokens.get(i);
			int type = token.getType();
			switch (type)
			{
			case 504:
			case 505:
			case 506:
			case 507:
			{
				// The operand starts after the operator token; the span ends at its last token,
				// tokens[i + operand.GetIndex()], and the count grows by one to include the
				// operator.
				EvaluableSlot operand = RuleRegistry.SumRule.Parse(i + 1, resolver);
				if (operand != null)
				{
					BinaryOperation.InitializeStatics();
					Evaluable expr = operand.GetEvaluable();
					SourceSpan.InitializeStatics();
					BinaryOperation operation = new BinaryOperation(ParseRule.OperatorCodes[type], null, expr, new SourceSpan((Token)tokens.get(i), (Token)tokens.get(i + operand.GetIndex())));
					operand.Update(operand.GetIndex() + 1, operation);
					return operand;
				}
				throw FormulaParserException.create(ReportErrorCode.fib, true, (Token)tokens.get(i + 1), new object[0]);
			}
			default:
			{
				EvaluableSlot left = RuleRegistry.SumRule.Parse(i, resolver);
				if (left != null)
				{
					int pos = i + left.GetIndex();
					Token operatorToken = (Token)tokens.get(pos);
					int operatorType = operatorToken.getType();
					// Without an infix operator the left slot is returned unchanged, so a plain
					// operand passes through. Only one operator is consumed, since the right side
					// is a SumRule operand and any further 500–503 token is left for the caller.
					if (operatorType < 500 || operatorType > 503)
					{
						return left;
					}
					pos++;
					EvaluableSlot right = RuleRegistry.SumRule.Parse(pos, resolver);
					if (right != null)
					{
						BinaryOperation.InitializeStatics();
						Evaluable leftExpr = left.GetEvaluable();
						Evaluable rightExpr = right.GetEvaluable();
						SourceSpan.InitializeStatics();
						BinaryOperation operation = new BinaryOperation(ParseRule.OperatorCodes[operatorType], leftExpr, rightExpr, new SourceSpan((Token)tokens.get(i), (Token)tokens.get(right.GetIndex() + pos)));
						// Example: for a one-token left operand, operator, one-token right
						// operand, pos is i + 2 after the operator and the slot reports 1 + 2 = 3
						// tokens.
						right.Update(right.GetIndex() + pos - i, operation);
						return right;
					}
					throw FormulaParserException.create(ReportErrorCode.fib, true, (Token)tokens.get(pos + 1), new object[0]);
				}
				// Null means no operand starts at i, so other rules may try.
				return null;
			}
			}
		}
	}
}
