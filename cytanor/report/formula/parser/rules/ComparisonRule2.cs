/*
 * Parses one comparison level on top of AdditiveRule, in three forms chosen by the first token: a
 * prefix operator of type 504–507 applied to one additive operand, a type-713 token followed by
 * one of 60, 62, 710 or 711 and an operand parsed by AssignmentRule, or a plain additive operand
 * optionally followed by one operator of type 500–503 and a second operand. Both prefix forms
 * build a BinaryOperation with a null left operand. Every returned slot counts all tokens consumed
 * from i.
 */
using cytanor.report.formula.ast;
using cytanor.report.i18n;
using java.util;

namespace cytanor.report.formula.parser.rules
{
	public class ComparisonRule2 : ParseRule
	{
		public static void EnsureInitialized5()
		{
		}
		public ComparisonRule2()
		{
		}
		public override EvaluableSlot Parse(int i, IdentifierResolver resolver)
		{
		    var list = resolver.GetTokens();
            var token = (Token)list.get(i);
            var type = token.getType();
            switch (type)
            {
                case 504:
                case 505:
                case 506:
                case 507:
                    {
                        // The operand starts at i + 1, so its last token sits at i + GetIndex(),
                        // which closes the span, and the prefix token adds one to the count.
                        EvaluableSlot i2 = ParserRules.AdditiveRule.Parse(i + 1, resolver);
                        if (i2 == null)
                        {
                            throw FormulaParserException.create(ReportErrorCode.fgv, true, (Token)list.get(i + 1), new object[0]);
                        }
                        var span = new global::cytanor.report.formula.SourceSpan((Token)list.get(i), (Token)list.get(i + i2.GetIndex()));
                        Evaluable expression = new BinaryOperation(ParseRule.OperatorCodes[type], null, i2.GetEvaluable(), span);
                        i2.Update(i2.GetIndex() + 1, expression);
                        return i2;
                    }

                case 713:
                    {
                        // Only the four types named in the error message may follow 713; anything
                        // else raises fia before any operand is parsed.
                        Token token2 = (Token)resolver.GetTokens().get(i + 1);
                        switch (token2.getType())
                        {
                            case 60:
                            case 62:
                            case 710:
                            case 711:
                                break;

                            default:
                                throw FormulaParserException.create(ReportErrorCode.fia, false, token2, new object[] { "<, >, <=, >=" });
                        }
                        // This operand is parsed by AssignmentRule, not AdditiveRule, after
                        // skipping both 713 and the operator token, hence the count of 2 plus the
                        // operand length.
                        EvaluableSlot i3 = ParserRules.AssignmentRule.Parse(i + 2, resolver);
                        if (i3 == null)
                        {
                            throw FormulaParserException.create(ReportErrorCode.fgv, true, (Token)resolver.GetTokens().get(i + 2), new object[0]);
                        }
                        Evaluable expression2 = null;
                        // Each accepted operator maps to a fixed code here rather than through
                        // OperatorCodes, and the node takes the operator token's own position.
                        switch (token2.getType())
                        {
                            case 60:
                                expression2 = new BinaryOperation(177, null, i3.GetEvaluable(), token2.getPosition());
                                break;

                            case 62:
                                expression2 = new BinaryOperation(175, null, i3.GetEvaluable(), token2.getPosition());
                                break;

                            case 710:
                                expression2 = new BinaryOperation(176, null, i3.GetEvaluable(), token2.getPosition());
                                break;

                            case 711:
                                expression2 = new BinaryOperation(174, null, i3.GetEvaluable(), token2.getPosition());
                                break;
                        }
                        i3.Update(2 + i3.GetIndex(), expression2);
                        return i3;
                    }

                default:
                    {
                        EvaluableSlot i2 = ParserRules.AdditiveRule.Parse(i, resolver);
                        if (i2 == null)
                        {
                            // Null means no operand starts at i, so the caller may try other
                            // rules.
                            return null;
                        }
                        int position = i + i2.GetIndex();
                        Token token3 = (Token)list.get(position);
                        int operatorType = token3.getType();
                        // Only one operator of type 500–503 is consumed; a comparison token after
                        // the right operand is left to the caller, so comparisons do not chain
                        // here.
                        switch (operatorType)
                        {
                            case 500:
                            case 501:
                            case 502:
                            case 503:
                                position++;
                                break;

                            default:
                                return i2;
                        }
                        EvaluableSlot i4 = ParserRules.AdditiveRule.Parse(position, resolver);
                        if (i4 == null)
                        {
                            throw FormulaParserException.create(ReportErrorCode.fgv, true, (Token)list.get(position), new object[0]);
                        }
                        int end = position + i4.GetIndex();
                        // Example: for a, op, b at i with one-token operands, position becomes
                        // i+2, end is i+3, the span covers i to i+2 and the count is 3.
                        Evaluable expression = new BinaryOperation(ParseRule.OperatorCodes[operatorType], i2.GetEvaluable(), i4.GetEvaluable(), new global::cytanor.report.formula.SourceSpan((Token)list.get(i), (Token)list.get(end - 1)));
                        i4.Update(end - i, expression);
                        return i4;
                    }
            }
		}
	}
}
