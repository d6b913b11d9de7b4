/*
 * Parses a name token of type 301, 613, 614, 615 or 621, with an optional argument list, into
 * either a function node built by the resolver's function factory or a resolved identifier. When
 * the name resolves to a function, further type-40 groups after the call are parsed by IndexRule
 * and wrapped around the result as operator-134 BinaryOperations; for a plain identifier at most
 * one argument is allowed and becomes the left operand of such an operation. Other token types
 * return null.
 */
using System;
using cytanor.report.formula.ast;
using FunctionReference = cytanor.report.formula.parser.FormulaNodeBuilder.FunctionReference;
using cytanor.report.i18n;
using java.util;

namespace cytanor.report.formula.parser.rules
{
	public class FunctionCallRule3 : ParseRule
	{
		public static void EnsureInitialized4()
		{
		}
		public FunctionCallRule3()
		{
		}
		public override EvaluableSlot Parse(int i, IdentifierResolver resolver)
		{
		    var tokens = resolver.GetTokens();
		    int index = i;
		    // index keeps the name token's position while i moves ahead; the consumed count
		    // returned is i - index.
		    i++;
		    var token = (Token)tokens.get(index);
		    int type = token.getType();
		    switch (type)
		    {
		        case 301:
		        case 613:
		        case 614:
		        case 615:
		        case 621:
		            {
		                Evaluable[] evaluableArray = null;
		                Token token2 = token;
		                FunctionReference functionRef = null;
		                // A name equal to the environment's GetFormulaText() value, ignoring case, is never
		                // looked up as a function, so it falls through to identifier resolution.
		                if (!string.Equals(token2.GetText(), resolver.GetEnvironment().GetFormulaText(), StringComparison.OrdinalIgnoreCase))
		                {
		                    functionRef = resolver.GetFunctionFactory().ResolveReference(token2.GetText());
		                }
		                ArrayList list = null;
		                Token token3 = (Token)tokens.get(i);
		                Token token4;
		                EvaluableSlot i2;
		                // A type-40 token starts the argument list; each argument is a full
		                // AssignmentRule parse followed by a type-44 or type-41 token, and the
		                // loop stops once type 41 is read.
		                if (token3.getType() == 40)
		                {
		                    i++;
		                    token4 = (Token)tokens.get(i);
		                    list = new ArrayList();
		                    while (true)
		                    {
		                        if (token4.getType() == 41)
		                        {
		                            break;
		                        }
		                        i2 = ParserRules.AssignmentRule.Parse(i, resolver);
		                        if (i2 == null)
		                        {
		                            throw FormulaParserException.create(ReportErrorCode.fia, false, token4, new object[] { ")" });
		                        }
		                        list.add(i2.GetEvaluable());
		                        i += i2.GetIndex();
		                        token4 = (Token)tokens.get(i++);
		                        if ((token4.getType() != 44) && (token4.getType() != 41))
		                        {
		                            throw FormulaParserException.create(ReportErrorCode.fia, false, token4, new object[] { ",", ")" });
		                        }
		                    }
		                    // With arguments, the closing 41 was consumed by the i++ in the
		                    // separator read; an empty list breaks with i still on it, so it is
		                    // skipped here, leaving i one past the closing token either way.
		                    // Example: f(a, b) with one-token arguments ends with i at index + 6.
		                    if (list.size() == 0)
		                    {
		                        i++;
		                    }
		                    Evaluable[] selfArray = new Evaluable[list.size()];
		                    evaluableArray = (Evaluable[])list.toArray(selfArray);
		                }
		                object obj2 = null;
		                if (functionRef != null)
		                {
		                    token4 = (Token)tokens.get(index);
		                    try
		                    {
		                        // evaluableArray stays null when no parentheses followed the name,
		                        // which differs from the empty array passed for f().
		                        obj2 = resolver.GetFunctionFactory().CreateFunctionNode(functionRef, evaluableArray, token4);
		                        if ((obj2 as Evaluable) != null && obj2 is IAstNode)
		                        {
		                            ((IAstNode)obj2).setPosition(new global::cytanor.report.formula.SourceSpan((Token)tokens.get(index), (Token)tokens.get(i - 1)));
		                        }
		                    }
		                    catch (ReportException exception)
		                    {
		                        // Errors from node creation are rethrown as parser errors at the
		                        // name token, keeping the original message and error code.
		                        throw FormulaParserException.create(exception.getMessage(), false, token4, exception.getErrorCode());
		                    }
		                }
		                else
		                {
		                    try
		                    {
		                        obj2 = resolver.ResolveIdentifier(token2, false);
		                    }
		                    catch (ReportException)
		                    {
		                        throw FormulaParserException.create(ReportErrorCode.fil, false, (Token)tokens.get(index), new object[] { ((Token)tokens.get(index)).GetText() });
		                    }
		                    if (list != null)
		                    {
		                        // Parentheses after a non-function name must hold exactly one
		                        // argument; zero or several raise fih, wrapped with a span from
		                        // index + 2 to i - 2.
		                        if (list.size() == 1)
		                        {
		                            resolver.GetProfile().Validate((Evaluable)obj2);
		                            obj2 = new BinaryOperation(134, (Evaluable)(list.get(0)), (Evaluable)(obj2), new global::cytanor.report.formula.SourceSpan(token, (Token)tokens.get(i)));
		                        }
		                        else
		                        {
		                            FormulaParserException cause = FormulaParserException.create(ReportErrorCode.fih, true, (Token)tokens.get(index + 2), new object[0]);
		                            throw FormulaComparer.WrapAsFormulaException(cause, new global::cytanor.report.formula.SourceSpan((Token)tokens.get(index + 2), (Token)tokens.get(i - 2)));
		                        }
		                    }
		                    int num4 = i - index;
		                    return new EvaluableSlot(num4, (obj2 as Evaluable));
		                }
		                token3 = (Token)tokens.get(i);
		                // Each trailing type-40 group that IndexRule accepts is wrapped as an
		                // operator-134 operation with the index as left operand and the current
		                // node as right, validated by the profile before wrapping; the final node
		                // is validated once more before returning.
		                while (token3.getType() == 40)
		                {
		                    i2 = ParserRules.IndexRule.Parse(i, resolver);
		                    if (i2 != null)
		                    {
		                        i += i2.GetIndex();
		                        resolver.GetProfile().Validate(obj2 as Evaluable);
		                        obj2 = new BinaryOperation(134, i2.GetEvaluable(), (obj2 as Evaluable), new global::cytanor.report.formula.SourceSpan(token, (Token)tokens.get(i - 1)));
		                    }
		                    token3 = (Token)tokens.get(i);
		                }
		                resolver.GetProfile().Validate(obj2 as Evaluable);
		                int num5 = i - index;
		                return new EvaluableSlot(num5, (obj2 as Evaluable));
		            }
		    }
			return null;
		}
	}
}
