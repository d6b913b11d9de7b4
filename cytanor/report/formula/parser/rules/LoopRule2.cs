/*
 * Parses two loop forms into a LoopExpression, chosen by the first token. Type 422 is followed by
 * a body, a 430 token and a condition, and builds LoopKind.DoLoop with form 2. Type 430 is
 * followed by a condition, a 422 token and a body, and builds LoopKind.WhileLoop with form 0.
 * RuleRegistry.ArrayRule parses both the body and the condition, and the condition's slot is
 * returned after Update rewrites it to cover every consumed token and hold the loop. Each loop
 * built is passed to the resolver profile's VisitOperator, and any other first token returns null.
 */
namespace cytanor.report.formula.parser.rules
{
    using global::cytanor.report;
    using global::cytanor.report.formula;
    using global::cytanor.report.formula.ast;
    using global::cytanor.report.i18n;
    using global::java.lang;
    using global::java.util;
    
    
    public class LoopRule2 : global::cytanor.report.formula.parser.rules.ParseRule
    {
        
        public static void InitStaticFields() {
        }
        
        public LoopRule2() {
        }

        /// <summary>
        /// Each branch checks the separating token right after the first sub-expression and throws
        /// fif naming the expected word, "while" or "do", when that token is missing; a
        /// sub-expression that fails to parse throws fib at its first token.
        /// </summary>
        public override global::cytanor.report.formula.parser.EvaluableSlot Parse(int i, global::cytanor.report.formula.parser.IdentifierResolver resolver) {
            global::java.util.List tokens = resolver.GetTokens();
            int pos = i;
            global::cytanor.report.formula.parser.Token token = ((global::cytanor.report.formula.parser.Token)(tokens.@get(pos)));
            int type = token.getType();
            if ((type == 422)) {
                pos = (pos + 1);
                // The body starts immediately after the 422 token.
                global::cytanor.report.formula.parser.EvaluableSlot bodySlot = global::cytanor.report.formula.parser.rules.RuleRegistry.ArrayRule.Parse(pos, resolver);
                if ((bodySlot == null)) {
                    throw (global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fib, true, ((global::cytanor.report.formula.parser.Token)(tokens.@get(pos))), new object[0]));
                }
                // GetIndex is the number of tokens the sub-rule consumed, so pos plus that count is
                // the first token after the body.
                int conditionPos = (pos + bodySlot.GetIndex());
                if ((((global::cytanor.report.formula.parser.Token)(tokens.@get(conditionPos))).getType() != 430)) {
                    throw ((global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fif, true, ((global::cytanor.report.formula.parser.Token)(tokens.@get(conditionPos))), new object[] {
                                    "while"})));
                }
                // Steps past the 430 token so the condition parse starts on the token after it.
                conditionPos = (conditionPos + 1);
                global::cytanor.report.formula.parser.EvaluableSlot conditionSlot = global::cytanor.report.formula.parser.rules.RuleRegistry.ArrayRule.Parse(conditionPos, resolver);
                if ((conditionSlot == null)) {
                    throw (global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fib, true, ((global::cytanor.report.formula.parser.Token)(tokens.@get(conditionPos))), new object[0]));
                }
                // Worked example: 422 at i, a two-token body, 430 at i+3 and a one-token condition
                // at i+4; bodySlot.GetIndex() is 2, conditionPos is i+3 and then i+4, end is i+5,
                // and the result covers 5 tokens.
                int end = (conditionPos + conditionSlot.GetIndex());
                // The loop's first position comes from the 422 token alone; the span set below
                // replaces it with one covering every consumed token.
                global::cytanor.report.formula.ast.LoopExpression loop = new global::cytanor.report.formula.ast.LoopExpression(global::cytanor.report.formula.ast.LoopExpression.LoopKind.DoLoop, token.getPosition());
                // In this branch VisitOperator receives the loop right after construction, before
                // its form, condition, body and span are assigned; the 430 branch calls it last.
                resolver.GetProfile().VisitOperator(loop);
                loop.SetLoopForm(2);
                loop.SetCondition(conditionSlot.GetEvaluable());
                loop.SetBody(bodySlot.GetEvaluable());
                global::cytanor.report.formula.SourceSpan.InitializeStatics();
                // The span runs from the opening keyword to the last token consumed, end - 1,
                // because end already points past the condition.
                loop.setPosition(new global::cytanor.report.formula.SourceSpan(((global::cytanor.report.formula.parser.Token)(tokens.@get(i))), ((global::cytanor.report.formula.parser.Token)(tokens.@get((end - 1))))));
                // The condition's slot is reused as the result, rewritten to cover all end - i
                // tokens and to hold the loop node.
                conditionSlot.Update((end - i), loop);
                return conditionSlot;
            }
            // Mirrors the first branch with the parts swapped: the condition follows the 430
            // token, and the body follows the 422 token.
            if ((type == 430)) {
                pos = (pos + 1);
                global::cytanor.report.formula.parser.EvaluableSlot conditionSlot = global::cytanor.report.formula.parser.rules.RuleRegistry.ArrayRule.Parse(pos, resolver);
                if ((conditionSlot == null)) {
                    throw (global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fib, true, ((global::cytanor.report.formula.parser.Token)(tokens.@get(pos))), new object[0]));
                }
                // bodyPos lands on the first token after the condition, which must be the 422
                // token.
                int bodyPos = (pos + conditionSlot.GetIndex());
                if ((((global::cytanor.report.formula.parser.Token)(tokens.@get(bodyPos))).getType() != 422)) {
                    throw ((global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fif, true, ((global::cytanor.report.formula.parser.Token)(tokens.@get(bodyPos))), new object[] {
                                    "do"})));
                }
                bodyPos = (bodyPos + 1);
                global::cytanor.report.formula.parser.EvaluableSlot bodySlot = global::cytanor.report.formula.parser.rules.RuleRegistry.ArrayRule.Parse(bodyPos, resolver);
                if ((bodySlot == null)) {
                    throw (global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fib, true, ((global::cytanor.report.formula.parser.Token)(tokens.@get(bodyPos))), new object[0]));
                }
                // end is the first token after the body, so end - i counts the 430 token, the
                // condition, the 422 token and the body.
                int end = (bodyPos + bodySlot.GetIndex());
                global::cytanor.report.formula.ast.LoopExpression loop = new global::cytanor.report.formula.ast.LoopExpression(global::cytanor.report.formula.ast.LoopExpression.LoopKind.WhileLoop, token.getPosition());
                loop.SetLoopForm(0);
                loop.SetCondition(conditionSlot.GetEvaluable());
                loop.SetBody(bodySlot.GetEvaluable());
                // In this branch the slot is updated before the span is set, and VisitOperator
                // runs only once the loop is fully built.
                conditionSlot.Update((end - i), loop);
                global::cytanor.report.formula.SourceSpan.InitializeStatics();
                loop.setPosition(new global::cytanor.report.formula.SourceSpan(((global::cytanor.report.formula.parser.Token)(tokens.@get(i))), ((global::cytanor.report.formula.parser.Token)(tokens.@get((end - 1))))));
                resolver.GetProfile().VisitOperator(loop);
                return conditionSlot;
            }
            return null;
        }
        
        /// <summary>
        /// Calls ParseRule.EnsureInitialized before the class is first used.
        /// </summary>
        static LoopRule2() {
            global::cytanor.report.formula.parser.rules.ParseRule.EnsureInitialized();
        }
    }
}
