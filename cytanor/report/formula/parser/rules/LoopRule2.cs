namespace cytanor.report.formula.parser.rules
{
    using global::cytanor.report;
    using global::cytanor.report.formula;
    using global::cytanor.report.formula.ast;
    using global::cytanor.report.i18n;
    using global::java.lang;
    using global::java.util;
    
    
    /// <summary>
    /// Parses the two loop shapes that pair a do keyword with a while keyword, in either order, and
    /// returns null when the first token starts neither.
    /// </summary>
    public class LoopRule2 : global::cytanor.report.formula.parser.rules.ParseRule
    {
        
        public static void InitStaticFields() {
        }
        
        public LoopRule2() {
        }

        public override global::cytanor.report.formula.parser.EvaluableSlot Parse(int i, global::cytanor.report.formula.parser.IdentifierResolver resolver) {
            global::java.util.List @as = resolver.GetTokens();
            int at = i;
            global::cytanor.report.formula.parser.Token au = ((global::cytanor.report.formula.parser.Token)(@as.@get(at)));
            int av = au.getType();
            // Token 422 opens a do-first loop: body, then 430, then the condition.
            if ((av == 422)) {
                at = (at + 1);
                global::cytanor.report.formula.parser.EvaluableSlot aw = global::cytanor.report.formula.parser.rules.RuleRegistry.ArrayRule.Parse(at, resolver);
                if ((aw == null)) {
                    // A missing body is reported at the token where the body should have started.
                    throw ((global::System.Exception)(global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fib, true, ((global::cytanor.report.formula.parser.Token)(@as.@get(at))), new object[0])));
                }
                // GetIndex is the number of tokens the sub-rule consumed, so at plus that count is
                // the first token after the body.
                int ax = (at + aw.GetIndex());
                if ((((global::cytanor.report.formula.parser.Token)(@as.@get(ax))).getType() != 430)) {
                    throw ((global::System.Exception)(global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fif, true, ((global::cytanor.report.formula.parser.Token)(@as.@get(ax))), new object[] {
                                    "while"})));
                }
                ax = (ax + 1);
                global::cytanor.report.formula.parser.EvaluableSlot ay = global::cytanor.report.formula.parser.rules.RuleRegistry.ArrayRule.Parse(ax, resolver);
                if ((ay == null)) {
                    throw ((global::System.Exception)(global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fib, true, ((global::cytanor.report.formula.parser.Token)(@as.@get(ax))), new object[0])));
                }
                int az = (ax + ay.GetIndex());
                // The node is registered with the profile before its parts are set, unlike the
                // while-first branch, which registers it last.
                global::cytanor.report.formula.ast.LoopExpression ba = new global::cytanor.report.formula.ast.LoopExpression(global::cytanor.report.formula.ast.LoopExpression.LoopKind.DoLoop, au.getPosition());
                resolver.GetProfile().VisitOperator(ba);
                // Form 2 marks the body-then-condition order; the while-first branch uses form 0.
                ba.SetLoopForm(2);
                ba.SetCondition(ay.GetEvaluable());
                ba.SetBody(aw.GetEvaluable());
                global::cytanor.report.formula.SourceSpan.InitializeStatics();
                // The span runs from the opening keyword to the last token consumed, az - 1,
                // because az already points past the condition.
                ba.setPosition(new global::cytanor.report.formula.SourceSpan(((global::cytanor.report.formula.parser.Token)(@as.@get(i))), ((global::cytanor.report.formula.parser.Token)(@as.@get((az - 1))))));
                // The condition's slot is reused as the result, rewritten to cover all az - i
                // tokens and to hold the loop node.
                ay.Update((az - i), ba);
                return ay;
            }
            // Token 430 opens a while-first loop: condition, then 422, then the body.
            if ((av == 430)) {
                at = (at + 1);
                global::cytanor.report.formula.parser.EvaluableSlot bb = global::cytanor.report.formula.parser.rules.RuleRegistry.ArrayRule.Parse(at, resolver);
                if ((bb == null)) {
                    throw ((global::System.Exception)(global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fib, true, ((global::cytanor.report.formula.parser.Token)(@as.@get(at))), new object[0])));
                }
                int bc = (at + bb.GetIndex());
                if ((((global::cytanor.report.formula.parser.Token)(@as.@get(bc))).getType() != 422)) {
                    throw ((global::System.Exception)(global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fif, true, ((global::cytanor.report.formula.parser.Token)(@as.@get(bc))), new object[] {
                                    "do"})));
                }
                bc = (bc + 1);
                global::cytanor.report.formula.parser.EvaluableSlot bd = global::cytanor.report.formula.parser.rules.RuleRegistry.ArrayRule.Parse(bc, resolver);
                if ((bd == null)) {
                    throw ((global::System.Exception)(global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fib, true, ((global::cytanor.report.formula.parser.Token)(@as.@get(bc))), new object[0])));
                }
                int be = (bc + bd.GetIndex());
                global::cytanor.report.formula.ast.LoopExpression bf = new global::cytanor.report.formula.ast.LoopExpression(global::cytanor.report.formula.ast.LoopExpression.LoopKind.WhileLoop, au.getPosition());
                bf.SetLoopForm(0);
                bf.SetCondition(bb.GetEvaluable());
                bf.SetBody(bd.GetEvaluable());
                // Here the slot is updated before the span is set; both branches still return a
                // slot covering the whole loop.
                bb.Update((be - i), bf);
                global::cytanor.report.formula.SourceSpan.InitializeStatics();
                bf.setPosition(new global::cytanor.report.formula.SourceSpan(((global::cytanor.report.formula.parser.Token)(@as.@get(i))), ((global::cytanor.report.formula.parser.Token)(@as.@get((be - 1))))));
                resolver.GetProfile().VisitOperator(bf);
                return bb;
            }
            return null;
        }
        
        static LoopRule2() {
            global::cytanor.report.formula.parser.rules.ParseRule.EnsureInitialized();
        }
    }
}
