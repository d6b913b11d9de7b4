/*
 * Parses a whole formula body. Leading tokens of type 59 are skipped, and input that then reaches
 * a 1000 token becomes a ConstantNode with value 2500. An optional block starting at a 350 token
 * is parsed by RuleRegistry.ChoiceRule, and statements separated by 59 tokens are parsed by
 * RuleRegistry.ArrayRule. A single statement with no declarations is returned in its own slot
 * unchanged; otherwise the first statement's slot is updated to hold an EvaluableSequence of the
 * declarations followed by the statements in order. Parsing must finish on a 1000 token, or a
 * wrapped fim error is thrown.
 */
namespace cytanor.report.formula.parser.rules
{
    using global::cytanor.report;
    using global::cytanor.report.formula;
    using global::cytanor.report.formula.ast;
    using global::cytanor.report.i18n;
    using global::java.lang;
    using global::java.util;
    
    
    public class StatementSequenceRule : global::cytanor.report.formula.parser.rules.ParseRule
    {
        
        public static void InitStaticFields() {
        }
        
        public StatementSequenceRule() {
        }

        public override global::cytanor.report.formula.parser.EvaluableSlot Parse(int i, global::cytanor.report.formula.parser.IdentifierResolver resolver) {
            global::java.util.List tokens = resolver.GetTokens();
            int pos = i;
            while ((((global::cytanor.report.formula.parser.Token)(tokens.@get(pos))).getType() == 59)) {
                pos = (pos + 1);
            }
            // Here the returned slot has count 0, not the number of 59 tokens skipped before the
            // 1000 token.
            if ((((global::cytanor.report.formula.parser.Token)(tokens.@get(pos))).getType() == 1000)) {
                global::cytanor.report.formula.ast.ConstantNode.InitializeStatics();
                return new global::cytanor.report.formula.parser.EvaluableSlot(0, new global::cytanor.report.formula.ast.ConstantNode(2500, ((global::cytanor.report.formula.parser.Token)(tokens.@get(pos))).getPosition()));
            }
            global::cytanor.report.formula.ast.VariableDeclarations declarations = null;
            if ((((global::cytanor.report.formula.parser.Token)(tokens.@get(pos))).getType() == 350)) {
                // The declaration slot's evaluable is cast to VariableDeclarations, and its count
                // moves pos past the block.
                global::cytanor.report.formula.parser.EvaluableSlot declarationSlot = global::cytanor.report.formula.parser.rules.RuleRegistry.ChoiceRule.Parse(pos, resolver);
                declarations = ((global::cytanor.report.formula.ast.VariableDeclarations)(declarationSlot.GetEvaluable()));
                pos = (pos + declarationSlot.GetIndex());
            }
            global::cytanor.report.formula.parser.EvaluableSlot slot = global::cytanor.report.formula.parser.rules.RuleRegistry.ArrayRule.Parse(pos, resolver);
            if ((slot != null)) {
                pos = (pos + slot.GetIndex());
                global::cytanor.report.formula.ast.EvaluableSequence sequence = null;
                while (true) {
                    // Each pass needs a 59 token first; any other token ends the statement list.
                    if ((((global::cytanor.report.formula.parser.Token)(tokens.@get(pos))).getType() != 59)) {
                        break;
                    }
                    pos = (pos + 1);
                    // Repeated 59 tokens, and a 59 just before 1000, are consumed without adding a
                    // statement.
                    if (((((global::cytanor.report.formula.parser.Token)(tokens.@get(pos))).getType() != 1000) 
                                && (((global::cytanor.report.formula.parser.Token)(tokens.@get(pos))).getType() != 59))) {
                        global::cytanor.report.formula.parser.EvaluableSlot nextSlot = global::cytanor.report.formula.parser.rules.RuleRegistry.ArrayRule.Parse(pos, resolver);
                        if ((nextSlot == null)) {
                            // A statement that fails to parse ends the loop, leaving pos on it so
                            // the end-of-input check below reports it.
                            break;
                        }
                        // The sequence is created only when a second statement appears, so it
                        // holds the declarations, if any, then the first statement, ahead of every
                        // later one.
                        if ((sequence == null)) {
                            sequence = new global::cytanor.report.formula.ast.EvaluableSequence();
                            if ((declarations != null)) {
                                sequence.Add(declarations);
                            }
                            sequence.Add(slot.GetEvaluable());
                        }
                        sequence.Add(nextSlot.GetEvaluable());
                        pos = (pos + nextSlot.GetIndex());
                    }
                }
                // A single statement with declarations still needs a sequence so that the
                // declarations are kept.
                if (((declarations != null) && (sequence == null))) {
                    sequence = new global::cytanor.report.formula.ast.EvaluableSequence();
                    sequence.Add(declarations);
                    sequence.Add(slot.GetEvaluable());
                }
                if ((sequence != null)) {
                    // The count pos - i also includes the 59 tokens skipped at the start.
                    slot.Update((pos - i), sequence);
                }
            }
            else {
                // Declarations with no statement after them are an fib error at the token where
                // the statement was expected.
                if ((declarations != null)) {
                    throw (global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fib, true, ((global::cytanor.report.formula.parser.Token)(tokens.@get(pos))), new object[0]));
                }
            }
            global::cytanor.report.formula.parser.Token token = ((global::cytanor.report.formula.parser.Token)(tokens.@get(pos)));
            // When ArrayRule returned null with no declarations, pos is still on the first token
            // that is not 59, and a 1000 there already returned above, so this check throws and a
            // null slot never reaches the return.
            if ((token.getType() != 1000)) {
                global::cytanor.report.formula.parser.FormulaParserException error = global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fim, true, token, new object[0]);
                global::cytanor.report.formula.SourceSpan.InitializeStatics();
                // The wrapped error's span runs from the offending token to the last token in the
                // list.
                throw (global::cytanor.report.formula.FormulaComparer.WrapAsFormulaException((error), new global::cytanor.report.formula.SourceSpan(token, ((global::cytanor.report.formula.parser.Token)(tokens.@get((tokens.size() - 1)))))));
            }
            return slot;
        }
        
        /// <summary>
        /// Calls ParseRule.EnsureInitialized before the class is first used.
        /// </summary>
        static StatementSequenceRule() {
            global::cytanor.report.formula.parser.rules.ParseRule.EnsureInitialized();
        }
    }
}
