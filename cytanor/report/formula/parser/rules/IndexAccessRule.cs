/*
 * Parses a construct that starts with a token of type 720, optionally followed by 721, then a
 * token of type 301 and an expression enclosed by the openBracket and closeBracket tokens, and
 * builds a FormulaAssignment from it. The 301 token is resolved through the resolver into the
 * assignment target, and RuleRegistry.ArrayRule parses the enclosed expression. The slot that rule
 * returns is reused as the result, updated to cover everything from the 720 token through
 * closeBracket. Malformed input after a leading 720 throws FormulaParserException, while any other
 * leading token yields null.
 */
namespace cytanor.report.formula.parser.rules
{
    using global::cytanor.report;
    using global::cytanor.report.formula;
    using global::cytanor.report.formula.ast;
    using global::cytanor.report.i18n;
    using global::java.lang;
    using global::java.util;
    
    
    public class IndexAccessRule : global::cytanor.report.formula.parser.rules.ParseRule
    {
        
        public static void InitStaticFields() {
        }
        
        public IndexAccessRule() {
        }

        /// <summary>
        /// Returns null without consuming anything unless the token at i has type 720. Worked
        /// example without 721: 720 at i, 301 at i+1, openBracket at i+2, a three-token expression
        /// at i+3..i+5 and closeBracket at i+6; slot.GetIndex() is 3, end becomes i+6 and then i+7,
        /// and the returned slot covers 7 tokens.
        /// </summary>
        public override global::cytanor.report.formula.parser.EvaluableSlot Parse(int i, global::cytanor.report.formula.parser.IdentifierResolver resolver) {
            global::java.util.List tokens = resolver.GetTokens();
            if ((((global::cytanor.report.formula.parser.Token)(tokens.@get(i))).getType() == 720)) {
                int pos = (i + 1);
                // preserve records whether the optional 721 token was present; it becomes the
                // boolean third argument of FormulaAssignment, and its presence shifts every later
                // position by one.
                int preserve = 0;
                global::cytanor.report.formula.parser.Token token = ((global::cytanor.report.formula.parser.Token)(tokens.@get(pos)));
                if ((token.getType() == 721)) {
                    pos = (pos + 1);
                    token = ((global::cytanor.report.formula.parser.Token)(tokens.@get(pos)));
                    preserve = 1;
                }
                if ((token.getType() == 301)) {
                    // The target is resolved, with false as the second argument, before
                    // openBracket is checked, so resolution runs even when that check then throws.
                    global::cytanor.report.formula.ast.IAstNode2 target = resolver.ResolveIdentifier(token, false);
                    pos = (pos + 1);
                    global::cytanor.report.formula.parser.Token openBracket = ((global::cytanor.report.formula.parser.Token)(tokens.@get(pos)));
                    if ((openBracket.getType() != 91)) {
                        // The fia errors carry the expected token's name from the listener, while
                        // the fib and fig errors pass no arguments.
                        throw ((global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fia, false, openBracket, new object[] {
                                        resolver.GetListener().GetTokenName(91)})));
                    }
                    pos = (pos + 1);
                    // The expression starts right after openBracket; a null slot means nothing
                    // could be parsed there, and it is reported as fib at openBracket.
                    global::cytanor.report.formula.parser.EvaluableSlot slot = global::cytanor.report.formula.parser.rules.RuleRegistry.ArrayRule.Parse(pos, resolver);
                    if ((slot == null)) {
                        throw (global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fib, true, openBracket, new object[0]));
                    }
                    // GetIndex is the number of tokens the expression consumed, so end lands on
                    // the token that must be closeBracket.
                    int end = (pos + slot.GetIndex());
                    global::cytanor.report.formula.parser.Token closeBracket = ((global::cytanor.report.formula.parser.Token)(tokens.@get(end)));
                    if ((closeBracket.getType() != 93)) {
                        throw ((global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fia, false, closeBracket, new object[] {
                                        resolver.GetListener().GetTokenName(93)})));
                    }
                    // end now points past the closing bracket 93, so end - 1 is that bracket and
                    // ends the span.
                    end = (end + 1);
                    global::cytanor.report.formula.SourceSpan.InitializeStatics();
                    global::cytanor.report.formula.ast.FormulaAssignment assignment = new global::cytanor.report.formula.ast.FormulaAssignment(target, slot.GetEvaluable(), (preserve != 0), new global::cytanor.report.formula.SourceSpan(((global::cytanor.report.formula.parser.Token)(tokens.@get(i))), ((global::cytanor.report.formula.parser.Token)(tokens.@get((end - 1))))));
                    // The expression's slot is reused: its count becomes end - i, the whole span
                    // from the 720 token, and its evaluable is replaced by the assignment.
                    slot.Update((end - i), assignment);
                    return slot;
                }
                // Reached when the token after 720, or after 721 when present, is not of type 301.
                throw (global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fig, true, token, new object[0]));
            }
            return null;
        }
        
        /// <summary>
        /// Calls ParseRule.EnsureInitialized before the class is first used.
        /// </summary>
        static IndexAccessRule() {
            global::cytanor.report.formula.parser.rules.ParseRule.EnsureInitialized();
        }
    }
}
