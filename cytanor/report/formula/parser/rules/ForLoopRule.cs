namespace cytanor.report.formula.parser.rules
{
    using global::cytanor.report;
    using global::cytanor.report.formula;
    using global::cytanor.report.formula.ast;
    using global::cytanor.report.i18n;
    using global::java.lang;
    using global::java.util;
    
    
    /// <summary>
    /// Parses a for loop: 420, counter identifier, =, start, 500, end, optional 421 step, body,
    /// 424, optional counter name.
    /// </summary>
    public class ForLoopRule : global::cytanor.report.formula.parser.rules.ParseRule
    {
        
        public static void InitStaticFields() {
        }
        
        public ForLoopRule() {
        }

        public override global::cytanor.report.formula.parser.EvaluableSlot Parse(int i, global::cytanor.report.formula.parser.IdentifierResolver resolver) {
            global::java.util.List @as = resolver.GetTokens();
            int at = i;
            // The post-increments leave at one past each token read, so at always points at the
            // next unread token.
            global::cytanor.report.formula.parser.Token au = ((global::cytanor.report.formula.parser.Token)(@as.@get((at++))));
            if ((au.getType() == 420)) {
                global::cytanor.report.formula.parser.Token av = ((global::cytanor.report.formula.parser.Token)(@as.@get((at++))));
                if ((av.getType() != 301)) {
                    throw ((global::System.Exception)(global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fig, true, av, new object[0])));
                }
                global::cytanor.report.formula.ast.IAstNode2 aw = resolver.ResolveIdentifier(av, false);
                global::cytanor.report.formula.parser.Token ax = ((global::cytanor.report.formula.parser.Token)(@as.@get((at++))));
                if ((ax.getType() != 61)) {
                    throw ((global::System.Exception)(global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fia, false, ax, new object[] {
                                    "="})));
                }
                // The start uses the additive rule and the end and step the assignment rule, which
                // decides where each expression stops.
                global::cytanor.report.formula.parser.EvaluableSlot ay = global::cytanor.report.formula.parser.rules.ParserRules.AdditiveRule.Parse(at, resolver);
                if ((ay == null)) {
                    throw ((global::System.Exception)(global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fii, true, ((global::cytanor.report.formula.parser.Token)(@as.@get(at))), new object[0])));
                }
                int az = (at + ay.GetIndex());
                global::cytanor.report.formula.parser.Token ba = ((global::cytanor.report.formula.parser.Token)(@as.@get((az++))));
                if ((ba.getType() != 500)) {
                    throw ((global::System.Exception)(global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fif, true, ba, new object[] {
                                    "to"})));
                }
                global::cytanor.report.formula.parser.EvaluableSlot bb = global::cytanor.report.formula.parser.rules.ParserRules.AssignmentRule.Parse(az, resolver);
                if ((bb == null)) {
                    throw ((global::System.Exception)(global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fii, true, ((global::cytanor.report.formula.parser.Token)(@as.@get(az))), new object[0])));
                }
                int bc = (az + bb.GetIndex());
                global::cytanor.report.formula.parser.Token bd = ((global::cytanor.report.formula.parser.Token)(@as.@get(bc)));
                global::cytanor.report.formula.parser.EvaluableSlot be = null;
                if ((bd.getType() == 421)) {
                    bc = (bc + 1);
                    be = global::cytanor.report.formula.parser.rules.ParserRules.AssignmentRule.Parse(bc, resolver);
                    if ((be == null)) {
                        throw ((global::System.Exception)(global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fii, true, ((global::cytanor.report.formula.parser.Token)(@as.@get(bc))), new object[0])));
                    }
                    bc = (bc + be.GetIndex());
                }
                // The body begins where FindExpressionEnd says, not directly at bc.
                int bf = this.FindExpressionEnd(bc, resolver);
                global::cytanor.report.formula.parser.EvaluableSlot bg = global::cytanor.report.formula.parser.rules.ParserRules.ListRule.Parse(bf, resolver);
                if ((bg == null)) {
                    throw ((global::System.Exception)(global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fib, true, bd, new object[0])));
                }
                int bh = (bf + bg.GetIndex());
                if ((((global::cytanor.report.formula.parser.Token)(@as.@get((bh++)))).getType() != 424)) {
                    // bh is moved back so the error names the token that should have been 424.
                    bh = (bh - 1);
                    throw ((global::System.Exception)(global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fif, true, ((global::cytanor.report.formula.parser.Token)(@as.@get(bh))), new object[] {
                                    "next"})));
                }
                global::cytanor.report.formula.parser.Token bi = ((global::cytanor.report.formula.parser.Token)(@as.@get(bh)));
                global::cytanor.report.formula.ast.IAstNode2 bj;
                if ((bi.getType() == 301)) {
                    bj = resolver.ResolveIdentifier(bi, false);
                    // A name after 424 must resolve to the same node as the counter, or to an
                    // equal SymbolNode.
                    if (((((object)(aw)) != ((object)(bj))) 
                                && (!(((((object)(aw)) is global::cytanor.report.formula.SymbolNode) 
                                && (((object)(bj)) is global::cytanor.report.formula.SymbolNode)) 
                                && ((object)(aw)).Equals(bj))))) {
                        throw ((global::System.Exception)(global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fip, false, bi, new object[] {
                                        bi.GetText()})));
                    }
                    bh = (bh + 1);
                }
                global::cytanor.report.formula.parser.Token bk = ((global::cytanor.report.formula.parser.Token)(@as.@get(i)));
                global::cytanor.report.formula.ast.LoopExpression bl = new global::cytanor.report.formula.ast.LoopExpression(global::cytanor.report.formula.ast.LoopExpression.LoopKind.ForLoop, bk.getPosition());
                resolver.GetProfile().VisitOperator(bl);
                bl.SetCounter(aw);
                bl.SetStart(ay.GetEvaluable());
                bl.SetEnd(bb.GetEvaluable());
                if ((bg.GetEvaluable() != null)) {
                    bl.SetBody(bg.GetEvaluable());
                }
                else {
                    global::cytanor.report.formula.ast.ConstantNode.InitializeStatics();
                    // An empty body gets constant 2400 at the for keyword's position.
                    bl.SetBody(new global::cytanor.report.formula.ast.ConstantNode(2400, bk.getPosition()));
                }
                bl.SetCounter(aw);
                if ((be != null)) {
                    bl.SetStep(be.GetEvaluable());
                }
                else {
                    global::cytanor.report.formula.ast.ConstantNode.InitializeStatics();
                    // Without 421 the step defaults to the integer 1 tagged with kind 6.
                    bl.SetStep(new global::cytanor.report.formula.ast.ConstantNode(((object)(new global::java.lang.Integer(1))), 6, bk.getPosition()));
                }
                global::cytanor.report.formula.SourceSpan.InitializeStatics();
                // bh points past 424, or past the trailing name when present, so bh - 1 ends the
                // span.
                bl.setPosition(new global::cytanor.report.formula.SourceSpan(((global::cytanor.report.formula.parser.Token)(@as.@get(i))), ((global::cytanor.report.formula.parser.Token)(@as.@get((bh - 1))))));
                bg.Update((bh - i), bl);
                return bg;
            }
            return null;
        }
        
        static ForLoopRule() {
            global::cytanor.report.formula.parser.rules.ParseRule.EnsureInitialized();
        }
    }
}
