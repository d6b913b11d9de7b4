/*
 * Recognizes a for loop in the token list and turns it into a LoopExpression node. Parse reads
 * tokens in a fixed order and hands the start, end, step and body to the shared AdditiveRule,
 * AssignmentRule and ListRule parsers, each of which reports through GetIndex how many tokens it
 * consumed. Positions are chained by adding those counts, so every check looks at the token right
 * after the previous piece. A missing or wrong token throws a FormulaParserException naming that
 * token, while a first token other than 420 returns null instead. On success the body's slot is
 * reused to carry the loop and the total token count back to the caller.
 */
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

        /// <summary>
        /// i is the index of the candidate first token. The returned slot's index is the number of
        /// tokens the whole loop took, counted from i.
        /// </summary>
        public override global::cytanor.report.formula.parser.EvaluableSlot Parse(int i, global::cytanor.report.formula.parser.IdentifierResolver resolver) {
            global::java.util.List tokens = resolver.GetTokens();
            int pos = i;
            // The post-increments leave pos one past each token read, so pos always points at the
            // next unread token.
            global::cytanor.report.formula.parser.Token token = ((global::cytanor.report.formula.parser.Token)(tokens.@get((pos++))));
            if ((token.getType() == 420)) {
                global::cytanor.report.formula.parser.Token counterToken = ((global::cytanor.report.formula.parser.Token)(tokens.@get((pos++))));
                // Only a token of type 301 is accepted as the counter. It is resolved once here
                // and compared later with any name that follows 424.
                if ((counterToken.getType() != 301)) {
                    throw (global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fig, true, counterToken, new object[0]));
                }
                global::cytanor.report.formula.ast.IAstNode2 counter = resolver.ResolveIdentifier(counterToken, false);
                global::cytanor.report.formula.parser.Token equalsToken = ((global::cytanor.report.formula.parser.Token)(tokens.@get((pos++))));
                if ((equalsToken.getType() != 61)) {
                    throw ((global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fia, false, equalsToken, new object[] {
                                    "="})));
                }
                // The start uses the additive rule and the end and step the assignment rule, which
                // decides where each expression stops.
                global::cytanor.report.formula.parser.EvaluableSlot startSlot = global::cytanor.report.formula.parser.rules.ParserRules.AdditiveRule.Parse(pos, resolver);
                // A null slot means no expression could start at pos, so the error points at the
                // token found there.
                if ((startSlot == null)) {
                    throw (global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fii, true, ((global::cytanor.report.formula.parser.Token)(tokens.@get(pos))), new object[0]));
                }
                // GetIndex is the number of tokens the start consumed. With pos 3 and a one-token
                // start, toPos is 4 and must hold the 500 token, after which toPos moves to 5.
                int toPos = (pos + startSlot.GetIndex());
                global::cytanor.report.formula.parser.Token toToken = ((global::cytanor.report.formula.parser.Token)(tokens.@get((toPos++))));
                if ((toToken.getType() != 500)) {
                    throw ((global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fif, true, toToken, new object[] {
                                    "to"})));
                }
                global::cytanor.report.formula.parser.EvaluableSlot endSlot = global::cytanor.report.formula.parser.rules.ParserRules.AssignmentRule.Parse(toPos, resolver);
                if ((endSlot == null)) {
                    throw (global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fii, true, ((global::cytanor.report.formula.parser.Token)(tokens.@get(toPos))), new object[0]));
                }
                int stepPos = (toPos + endSlot.GetIndex());
                // The step token is only peeked, not consumed, so when it is not 421 stepPos still
                // points at the first token after the end expression.
                global::cytanor.report.formula.parser.Token stepToken = ((global::cytanor.report.formula.parser.Token)(tokens.@get(stepPos)));
                global::cytanor.report.formula.parser.EvaluableSlot stepSlot = null;
                if ((stepToken.getType() == 421)) {
                    stepPos = (stepPos + 1);
                    stepSlot = global::cytanor.report.formula.parser.rules.ParserRules.AssignmentRule.Parse(stepPos, resolver);
                    if ((stepSlot == null)) {
                        throw (global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fii, true, ((global::cytanor.report.formula.parser.Token)(tokens.@get(stepPos))), new object[0]));
                    }
                    // After a step, stepPos moves past it. Without one it stays where the end
                    // expression stopped, and FindExpressionEnd starts from either position.
                    stepPos = (stepPos + stepSlot.GetIndex());
                }
                // The body begins where FindExpressionEnd says, not directly at stepPos.
                int bodyStart = this.FindExpressionEnd(stepPos, resolver);
                global::cytanor.report.formula.parser.EvaluableSlot bodySlot = global::cytanor.report.formula.parser.rules.ParserRules.ListRule.Parse(bodyStart, resolver);
                if ((bodySlot == null)) {
                    // An unparseable body is reported at stepToken, the token after the end
                    // expression, rather than at bodyStart.
                    throw (global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fib, true, stepToken, new object[0]));
                }
                // The token right after the body must be 424. end is post-incremented, so on
                // success it already points past 424.
                int end = (bodyStart + bodySlot.GetIndex());
                if ((((global::cytanor.report.formula.parser.Token)(tokens.@get((end++)))).getType() != 424)) {
                    // end is moved back so the error names the token that should have been 424.
                    end = (end - 1);
                    throw ((global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fif, true, ((global::cytanor.report.formula.parser.Token)(tokens.@get(end))), new object[] {
                                    "next"})));
                }
                global::cytanor.report.formula.parser.Token nameToken = ((global::cytanor.report.formula.parser.Token)(tokens.@get(end)));
                global::cytanor.report.formula.ast.IAstNode2 nextCounter;
                // The trailing name is optional. When the next token is not 301 it is left
                // unconsumed and end stays just past 424.
                if ((nameToken.getType() == 301)) {
                    nextCounter = resolver.ResolveIdentifier(nameToken, false);
                    // A name after 424 must resolve to the same node as the counter, or to an
                    // equal SymbolNode.
                    if ((((counter) != (nextCounter)) 
                                && (!((((counter) is global::cytanor.report.formula.SymbolNode) 
                                && ((nextCounter) is global::cytanor.report.formula.SymbolNode)) 
                                && counter.Equals(nextCounter))))) {
                        throw ((global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fip, false, nameToken, new object[] {
                                        nameToken.GetText()})));
                    }
                    // Worked through: if 424 sits at index b, end is b + 1 after the check above,
                    // and a matching name moves it to b + 2.
                    end = (end + 1);
                }
                global::cytanor.report.formula.parser.Token forToken = ((global::cytanor.report.formula.parser.Token)(tokens.@get(i)));
                global::cytanor.report.formula.ast.LoopExpression loop = new global::cytanor.report.formula.ast.LoopExpression(global::cytanor.report.formula.ast.LoopExpression.LoopKind.ForLoop, forToken.getPosition());
                // The profile sees the loop before any children are attached to it.
                resolver.GetProfile().VisitOperator(loop);
                loop.SetCounter(counter);
                loop.SetStart(startSlot.GetEvaluable());
                loop.SetEnd(endSlot.GetEvaluable());
                // ListRule can succeed with a null evaluable, which is why the body is checked
                // separately from the slot itself.
                if ((bodySlot.GetEvaluable() != null)) {
                    loop.SetBody(bodySlot.GetEvaluable());
                }
                else {
                    global::cytanor.report.formula.ast.ConstantNode.InitializeStatics();
                    // An empty body gets constant 2400 at the for keyword's position.
                    loop.SetBody(new global::cytanor.report.formula.ast.ConstantNode(2400, forToken.getPosition()));
                }
                loop.SetCounter(counter);
                if ((stepSlot != null)) {
                    loop.SetStep(stepSlot.GetEvaluable());
                }
                else {
                    global::cytanor.report.formula.ast.ConstantNode.InitializeStatics();
                    // Without 421 the step defaults to the integer 1 tagged with kind 6.
                    loop.SetStep(new global::cytanor.report.formula.ast.ConstantNode(((new global::java.lang.Integer(1))), 6, forToken.getPosition()));
                }
                global::cytanor.report.formula.SourceSpan.InitializeStatics();
                // end points past 424, or past the trailing name when present, so end - 1 ends the
                // span.
                loop.setPosition(new global::cytanor.report.formula.SourceSpan(((global::cytanor.report.formula.parser.Token)(tokens.@get(i))), ((global::cytanor.report.formula.parser.Token)(tokens.@get((end - 1))))));
                // Update stores the consumed count, end - i, and the loop in the body's slot,
                // which is returned instead of a new slot. With i 0 and end 12, the caller skips
                // twelve tokens.
                bodySlot.Update((end - i), loop);
                return bodySlot;
            }
            // Null tells the caller this rule does not apply, so another rule can try the same
            // position.
            return null;
        }
        
        /// <summary>
        /// Runs ParseRule.EnsureInitialized once, before this type is first used and so before any
        /// Parse call.
        /// </summary>
        static ForLoopRule() {
            global::cytanor.report.formula.parser.rules.ParseRule.EnsureInitialized();
        }
    }
}
