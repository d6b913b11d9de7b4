namespace cytanor.report.formula.parser.rules
{
    using global::cytanor.report;
    using global::cytanor.report.formula;
    using global::cytanor.report.formula.ast;
    using global::cytanor.report.i18n;
    using global::java.lang;
    using global::java.util;
    
    
    /// <summary>
    /// Parses token 720, optionally followed by 721, then an identifier, a bracketed expression,
    /// and builds an assignment node; returns null when the first token is not 720.
    /// </summary>
    public class IndexAccessRule : global::cytanor.report.formula.parser.rules.ParseRule
    {
        
        public static void InitStaticFields() {
        }
        
        public IndexAccessRule() {
        }

        public override global::cytanor.report.formula.parser.EvaluableSlot Parse(int i, global::cytanor.report.formula.parser.IdentifierResolver resolver) {
            global::java.util.List @as = resolver.GetTokens();
            if ((((global::cytanor.report.formula.parser.Token)(@as.@get(i))).getType() == 720)) {
                int at = (i + 1);
                int au = 0;
                global::cytanor.report.formula.parser.Token av = ((global::cytanor.report.formula.parser.Token)(@as.@get(at)));
                // Token 721 is optional, and its presence is passed to the assignment node as a
                // flag.
                if ((av.getType() == 721)) {
                    at = (at + 1);
                    av = ((global::cytanor.report.formula.parser.Token)(@as.@get(at)));
                    au = 1;
                }
                if ((av.getType() == 301)) {
                    // The identifier is resolved before the bracket check, so resolution happens
                    // even when the bracket is missing and an error follows.
                    global::cytanor.report.formula.ast.IAstNode2 aw = resolver.ResolveIdentifier(av, false);
                    at = (at + 1);
                    global::cytanor.report.formula.parser.Token ax = ((global::cytanor.report.formula.parser.Token)(@as.@get(at)));
                    if ((ax.getType() != 91)) {
                        // The expected-token message names the bracket through the listener's text
                        // for token 91.
                        throw ((global::System.Exception)(global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fia, false, ax, new object[] {
                                        resolver.GetListener().GetTokenName(91)})));
                    }
                    at = (at + 1);
                    global::cytanor.report.formula.parser.EvaluableSlot ay = global::cytanor.report.formula.parser.rules.RuleRegistry.ArrayRule.Parse(at, resolver);
                    if ((ay == null)) {
                        // The error points at the opening bracket, not at the token where the
                        // expression failed.
                        throw ((global::System.Exception)(global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fib, true, ax, new object[0])));
                    }
                    int az = (at + ay.GetIndex());
                    global::cytanor.report.formula.parser.Token ba = ((global::cytanor.report.formula.parser.Token)(@as.@get(az)));
                    if ((ba.getType() != 93)) {
                        throw ((global::System.Exception)(global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fia, false, ba, new object[] {
                                        resolver.GetListener().GetTokenName(93)})));
                    }
                    // az now points past the closing bracket 93, so az - 1 is that bracket and
                    // ends the span.
                    az = (az + 1);
                    global::cytanor.report.formula.SourceSpan.InitializeStatics();
                    global::cytanor.report.formula.ast.FormulaAssignment bb = new global::cytanor.report.formula.ast.FormulaAssignment(aw, ay.GetEvaluable(), (au != 0), new global::cytanor.report.formula.SourceSpan(((global::cytanor.report.formula.parser.Token)(@as.@get(i))), ((global::cytanor.report.formula.parser.Token)(@as.@get((az - 1))))));
                    ay.Update((az - i), bb);
                    return ay;
                }
                // Token 720 commits to this rule, so any token other than an identifier after it
                // is an error rather than null.
                throw ((global::System.Exception)(global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fig, true, av, new object[0])));
            }
            return null;
        }
        
        static IndexAccessRule() {
            global::cytanor.report.formula.parser.rules.ParseRule.EnsureInitialized();
        }
    }
}
