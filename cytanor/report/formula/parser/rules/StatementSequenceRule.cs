namespace cytanor.report.formula.parser.rules
{
    using global::cytanor.report;
    using global::cytanor.report.formula;
    using global::cytanor.report.formula.ast;
    using global::cytanor.report.i18n;
    using global::java.lang;
    using global::java.util;
    
    
    /// <summary>
    /// Parses a whole formula: leading separators, optional declarations, then separator-delimited
    /// statements, and requires token 1000 at the end.
    /// </summary>
    public class StatementSequenceRule : global::cytanor.report.formula.parser.rules.ParseRule
    {
        
        public static void InitStaticFields() {
        }
        
        public StatementSequenceRule() {
        }

        public override global::cytanor.report.formula.parser.EvaluableSlot Parse(int i, global::cytanor.report.formula.parser.IdentifierResolver resolver) {
            global::java.util.List @as = resolver.GetTokens();
            int at = i;
            // Any number of leading 59 separators are skipped, including none.
            while ((((global::cytanor.report.formula.parser.Token)(@as.@get(at))).getType() == 59)) {
                at = (at + 1);
            }
            // A formula with nothing but separators yields a single constant 2500 that consumed
            // zero tokens.
            if ((((global::cytanor.report.formula.parser.Token)(@as.@get(at))).getType() == 1000)) {
                global::cytanor.report.formula.ast.ConstantNode.InitializeStatics();
                return new global::cytanor.report.formula.parser.EvaluableSlot(0, new global::cytanor.report.formula.ast.ConstantNode(2500, ((global::cytanor.report.formula.parser.Token)(@as.@get(at))).getPosition()));
            }
            global::cytanor.report.formula.ast.VariableDeclarations au = null;
            // Token 350 starts declarations; the choice rule's slot must hold a
            // VariableDeclarations node or the cast throws.
            if ((((global::cytanor.report.formula.parser.Token)(@as.@get(at))).getType() == 350)) {
                global::cytanor.report.formula.parser.EvaluableSlot av = global::cytanor.report.formula.parser.rules.RuleRegistry.ChoiceRule.Parse(at, resolver);
                au = ((global::cytanor.report.formula.ast.VariableDeclarations)(av.GetEvaluable()));
                at = (at + av.GetIndex());
            }
            global::cytanor.report.formula.parser.EvaluableSlot aw = global::cytanor.report.formula.parser.rules.RuleRegistry.ArrayRule.Parse(at, resolver);
            if ((aw != null)) {
                at = (at + aw.GetIndex());
                global::cytanor.report.formula.ast.EvaluableSequence ax = null;
                // A separator followed by 1000 or another 59 is simply skipped, so trailing and
                // repeated separators are allowed.
                while (true) {
                    if ((((global::cytanor.report.formula.parser.Token)(@as.@get(at))).getType() != 59)) {
                        break;
                    }
                    at = (at + 1);
                    if (((((global::cytanor.report.formula.parser.Token)(@as.@get(at))).getType() != 1000) 
                                && (((global::cytanor.report.formula.parser.Token)(@as.@get(at))).getType() != 59))) {
                        global::cytanor.report.formula.parser.EvaluableSlot ay = global::cytanor.report.formula.parser.rules.RuleRegistry.ArrayRule.Parse(at, resolver);
                        if ((ay == null)) {
                            // A statement that fails to parse ends the loop, leaving at on it so
                            // the end-of-input check below reports it.
                            break;
                        }
                        // The sequence is created lazily so a single statement without
                        // declarations stays unwrapped.
                        if ((ax == null)) {
                            ax = new global::cytanor.report.formula.ast.EvaluableSequence();
                            if ((au != null)) {
                                ax.Add(au);
                            }
                            ax.Add(aw.GetEvaluable());
                        }
                        ax.Add(ay.GetEvaluable());
                        at = (at + ay.GetIndex());
                    }
                }
                // Declarations with one statement still need a sequence so the declarations are
                // kept.
                if (((au != null) && (ax == null))) {
                    ax = new global::cytanor.report.formula.ast.EvaluableSequence();
                    ax.Add(au);
                    ax.Add(aw.GetEvaluable());
                }
                if ((ax != null)) {
                    aw.Update((at - i), ax);
                }
            }
            else {
                if ((au != null)) {
                    // Declarations with no statement after them are an error.
                    throw ((global::System.Exception)(global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fib, true, ((global::cytanor.report.formula.parser.Token)(@as.@get(at))), new object[0])));
                }
            }
            global::cytanor.report.formula.parser.Token az = ((global::cytanor.report.formula.parser.Token)(@as.@get(at)));
            if ((az.getType() != 1000)) {
                global::cytanor.report.formula.parser.FormulaParserException ba = global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fim, true, az, new object[0]);
                global::cytanor.report.formula.SourceSpan.InitializeStatics();
                // The error span runs from the unexpected token to the last token in the list.
                throw ((global::System.Exception)(global::cytanor.report.formula.FormulaComparer.WrapAsFormulaException(((global::cytanor.report.ReportException)(ba)), new global::cytanor.report.formula.SourceSpan(az, ((global::cytanor.report.formula.parser.Token)(@as.@get((@as.size() - 1))))))));
            }
            return aw;
        }
        
        static StatementSequenceRule() {
            global::cytanor.report.formula.parser.rules.ParseRule.EnsureInitialized();
        }
    }
}
