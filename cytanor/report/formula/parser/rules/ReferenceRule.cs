namespace cytanor.report.formula.parser.rules
{
    using global::cytanor.report;
    using global::cytanor.report.formula;
    using global::cytanor.report.formula.ast;
    using global::cytanor.report.i18n;
    using global::java.lang;
    using global::java.util;
    
    
    /// <summary>
    /// Parses an optional scope keyword (600-602), a type keyword (610-616), flags 621 and 620, and
    /// an identifier, then a plain reference, an assignment with 708, or an indexed read or
    /// assignment with 91.
    /// </summary>
    public class ReferenceRule : global::cytanor.report.formula.parser.rules.ParseRule
    {
        
        public static void InitStaticFields() {
        }
        
        public ReferenceRule() {
        }

        public override global::cytanor.report.formula.parser.EvaluableSlot Parse(int i, global::cytanor.report.formula.parser.IdentifierResolver resolver) {
            global::java.util.List @as = resolver.GetTokens();
            int at = i;
            global::cytanor.report.formula.parser.Token au = ((global::cytanor.report.formula.parser.Token)(@as.@get(at)));
            int av = au.getType();
            global::cytanor.report.formula.parser.Token aw = null;
            global::cytanor.report.formula.parser.Token ax = null;
            int ay = 0;
            int az = 0;
            switch (av) {
                case 600:
                case 601:
                case 602:
                    aw = au;
                    at = (at + 1);
                    au = ((global::cytanor.report.formula.parser.Token)(@as.@get(at)));
                    av = au.getType();
                    break;
            }
            switch (av) {
                case 610:
                case 611:
                case 612:
                case 613:
                case 614:
                case 615:
                case 616:
                    ax = au;
                    at = (at + 1);
                    au = ((global::cytanor.report.formula.parser.Token)(@as.@get(at)));
                    break;
            }
            // Without a type keyword the rule does not apply; a scope keyword alone is reported
            // below.
            if ((ax != null)) {
                if ((aw == null)) {
                    // Without a scope keyword a placeholder token is made, so aw.getType() below
                    // is the placeholder's type 0.
                    aw = new global::cytanor.report.formula.parser.Token(resolver.GetNestingLevel(), 0, 0, "", 0, 0);
                }
                if ((au.getType() == 621)) {
                    ay = 1;
                    at = (at + 1);
                    au = ((global::cytanor.report.formula.parser.Token)(@as.@get(at)));
                }
                if ((au.getType() == 620)) {
                    az = 1;
                    at = (at + 1);
                    au = ((global::cytanor.report.formula.parser.Token)(@as.@get(at)));
                }
                // 621 is accepted either before or after 620, but only once.
                if (((au.getType() == 621) && (ay == 0))) {
                    ay = 1;
                    at = (at + 1);
                    au = ((global::cytanor.report.formula.parser.Token)(@as.@get(at)));
                }
                global::cytanor.report.formula.parser.Token ba;
                global::cytanor.report.formula.parser.Token bc;
                global::cytanor.report.formula.ast.IAstNode2 bb;
                if ((au.getType() == 301)) {
                    ba = au;
                    at = (at + 1);
                    bc = ((global::cytanor.report.formula.parser.Token)(@as.@get(at)));
                    bb = resolver.CreateReference(aw.getType(), ax.getType(), (ay != 0), null, (az != 0), ba, false, false);
                }
                else {
                    throw ((global::System.Exception)(global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fig, true, au, new object[0])));
                }
                if ((bc.getType() == 708)) {
                    at = (at + 1);
                    global::cytanor.report.formula.parser.EvaluableSlot bd = global::cytanor.report.formula.parser.rules.RuleRegistry.ArrayRule.Parse(at, resolver);
                    if ((bd == null)) {
                        throw ((global::System.Exception)(global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fib, true, bc, new object[0])));
                    }
                    global::cytanor.report.formula.SourceSpan.InitializeStatics();
                    // at - 2 is the identifier, since at was advanced past both it and the 708
                    // token.
                    global::cytanor.report.formula.SourceSpan be = new global::cytanor.report.formula.SourceSpan(((global::cytanor.report.formula.parser.Token)(@as.@get((at - 2)))), ((global::cytanor.report.formula.parser.Token)(@as.@get(((at + bd.GetIndex()) - 1)))));
                    int bf = (at + bd.GetIndex());
                    global::cytanor.report.formula.ast.FormulaAssignment bg = new global::cytanor.report.formula.ast.FormulaAssignment(bb, bd.GetEvaluable(), be);
                    bd.Update((bf - i), bg);
                    return bd;
                }
                else {
                    if ((bc.getType() == 91)) {
                        // bh is the identifier, which starts the span of an indexed assignment.
                        int bh = (at - 1);
                        global::cytanor.report.formula.parser.EvaluableSlot bi = global::cytanor.report.formula.parser.rules.RuleRegistry.IndexRule.Parse(at, resolver);
                        if ((bi == null)) {
                            throw ((global::System.Exception)(global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fih, true, bc, new object[0])));
                        }
                        int bj = (at + bi.GetIndex());
                        global::cytanor.report.formula.ast.BinaryOperation bk;
                        // With no 708 after the index, the node is an indexed read built as binary
                        // operation 134 on the index and the reference.
                        if ((((global::cytanor.report.formula.parser.Token)(@as.@get(bj))).getType() != 708)) {
                            global::cytanor.report.formula.ast.BinaryOperation.InitializeStatics();
                            global::cytanor.report.formula.SourceSpan.InitializeStatics();
                            bk = new global::cytanor.report.formula.ast.BinaryOperation(134, bi.GetEvaluable(), ((Evaluable)(bb)), new global::cytanor.report.formula.SourceSpan(((global::cytanor.report.formula.parser.Token)(@as.@get(i))), ((global::cytanor.report.formula.parser.Token)(@as.@get((bj - 1))))));
                            bi.Update((bj - i), bk);
                            return bi;
                        }
                        bj = (bj + 1);
                        global::cytanor.report.formula.parser.EvaluableSlot bl = global::cytanor.report.formula.parser.rules.RuleRegistry.ArrayRule.Parse(bj, resolver);
                        if ((bl == null)) {
                            throw ((global::System.Exception)(global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fib, true, bc, new object[0])));
                        }
                        int bm = (bj + bl.GetIndex());
                        global::cytanor.report.formula.SourceSpan.InitializeStatics();
                        global::cytanor.report.formula.ast.FormulaAssignment bn = new global::cytanor.report.formula.ast.FormulaAssignment(bb, bl.GetEvaluable(), bi.GetEvaluable(), new global::cytanor.report.formula.SourceSpan(((global::cytanor.report.formula.parser.Token)(@as.@get(bh))), ((global::cytanor.report.formula.parser.Token)(@as.@get((bm - 1))))));
                        bl.Update((bm - i), bn);
                        return bl;
                    }
                    // A bare reference consumes everything from i up to, but not including, the
                    // token after the identifier.
                    return new global::cytanor.report.formula.parser.EvaluableSlot((at - i), bb);
                }
            }
            else {
                if ((aw != null)) {
                    throw ((global::System.Exception)(global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fij, true, au, new object[0])));
                }
            }
            return null;
        }
        
        static ReferenceRule() {
            global::cytanor.report.formula.parser.rules.ParseRule.EnsureInitialized();
        }
    }
}
