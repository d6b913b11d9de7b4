/*
 * Parses a typed reference at token index i: an optional scope token 600 to 602, a required type
 * token 610 to 616, the 621 and 620 flags, and identifier 301, which the resolver turns into a
 * reference node. The token after the identifier picks the result. 708 wraps the value parsed by
 * ArrayRule in an assignment. 91 parses an index with IndexRule and gives an indexed read, or an
 * indexed assignment when 708 follows the index. Anything else returns the bare reference. Every
 * returned slot counts tokens from i, so the caller skips the whole construct.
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
            global::java.util.List tokens = resolver.GetTokens();
            int pos = i;
            global::cytanor.report.formula.parser.Token token = ((global::cytanor.report.formula.parser.Token)(tokens.@get(pos)));
            // type is refreshed only after a scope token; after the type token, the checks below
            // read token.getType() directly.
            int type = token.getType();
            global::cytanor.report.formula.parser.Token scopeToken = null;
            global::cytanor.report.formula.parser.Token typeToken = null;
            int isArray = 0;
            int isRange = 0;
            // Scope 603, which IdentifierCallRule accepts, matches no case here or in the type
            // switch, so a leading 603 token makes this rule return null.
            switch (type) {
                case 600:
                case 601:
                case 602:
                    scopeToken = token;
                    pos = (pos + 1);
                    token = ((global::cytanor.report.formula.parser.Token)(tokens.@get(pos)));
                    type = token.getType();
                    break;
            }
            switch (type) {
                case 610:
                case 611:
                case 612:
                case 613:
                case 614:
                case 615:
                case 616:
                    typeToken = token;
                    pos = (pos + 1);
                    token = ((global::cytanor.report.formula.parser.Token)(tokens.@get(pos)));
                    break;
            }
            // Without a type keyword the rule does not apply; a scope keyword alone is reported
            // below.
            if ((typeToken != null)) {
                if ((scopeToken == null)) {
                    // Without a scope keyword a placeholder token is made, so scopeToken.getType() below
                    // is the placeholder's type 0.
                    scopeToken = new global::cytanor.report.formula.parser.Token(resolver.GetNestingLevel(), 0, 0, "", 0, 0);
                }
                // With tokens 621 620, both flags are set here and the second 621 check is
                // skipped. With 620 621, the range flag is taken first and the array flag by the
                // second check.
                if ((token.getType() == 621)) {
                    isArray = 1;
                    pos = (pos + 1);
                    token = ((global::cytanor.report.formula.parser.Token)(tokens.@get(pos)));
                }
                if ((token.getType() == 620)) {
                    isRange = 1;
                    pos = (pos + 1);
                    token = ((global::cytanor.report.formula.parser.Token)(tokens.@get(pos)));
                }
                // 621 is accepted either before or after 620, but only once.
                if (((token.getType() == 621) && (isArray == 0))) {
                    isArray = 1;
                    pos = (pos + 1);
                    token = ((global::cytanor.report.formula.parser.Token)(tokens.@get(pos)));
                }
                global::cytanor.report.formula.parser.Token identifier;
                global::cytanor.report.formula.parser.Token next;
                global::cytanor.report.formula.ast.IAstNode2 reference;
                // Anything but an identifier after the type and flags throws fig, so once a type
                // token is seen this rule never returns null.
                if ((token.getType() == 301)) {
                    identifier = token;
                    pos = (pos + 1);
                    next = ((global::cytanor.report.formula.parser.Token)(tokens.@get(pos)));
                    // The reference is built before the following token is examined, so the same
                    // node serves the bare, assigned and indexed forms.
                    reference = resolver.CreateReference(scopeToken.getType(), typeToken.getType(), (isArray != 0), null, (isRange != 0), identifier, false, false);
                }
                else {
                    throw (global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fig, true, token, new object[0]));
                }
                // For tokens scope, type, x, 708, v with v one token long: pos reaches i + 3 at
                // 708, then i + 4. The span runs from x at i + 2 to v at i + 4, and end - i is 5.
                if ((next.getType() == 708)) {
                    pos = (pos + 1);
                    global::cytanor.report.formula.parser.EvaluableSlot valueSlot = global::cytanor.report.formula.parser.rules.RuleRegistry.ArrayRule.Parse(pos, resolver);
                    if ((valueSlot == null)) {
                        throw (global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fib, true, next, new object[0]));
                    }
                    global::cytanor.report.formula.SourceSpan.InitializeStatics();
                    // pos - 2 is the identifier, since pos was advanced past both it and the 708
                    // token.
                    global::cytanor.report.formula.SourceSpan span = new global::cytanor.report.formula.SourceSpan(((global::cytanor.report.formula.parser.Token)(tokens.@get((pos - 2)))), ((global::cytanor.report.formula.parser.Token)(tokens.@get(((pos + valueSlot.GetIndex()) - 1)))));
                    int end = (pos + valueSlot.GetIndex());
                    global::cytanor.report.formula.ast.FormulaAssignment assignment = new global::cytanor.report.formula.ast.FormulaAssignment(reference, valueSlot.GetEvaluable(), span);
                    // The value slot is reused: Update replaces its token count and node with the
                    // assignment's.
                    valueSlot.Update((end - i), assignment);
                    return valueSlot;
                }
                else {
                    if ((next.getType() == 91)) {
                        // identifierPos is the identifier, which starts the span of an indexed assignment.
                        int identifierPos = (pos - 1);
                        // IndexRule starts at the 91 token itself, so indexEnd is the first token
                        // after the whole index.
                        global::cytanor.report.formula.parser.EvaluableSlot indexSlot = global::cytanor.report.formula.parser.rules.RuleRegistry.IndexRule.Parse(pos, resolver);
                        if ((indexSlot == null)) {
                            throw (global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fih, true, next, new object[0]));
                        }
                        int indexEnd = (pos + indexSlot.GetIndex());
                        global::cytanor.report.formula.ast.BinaryOperation indexRead;
                        // With no 708 after the index, the node is an indexed read built as binary
                        // operation 134 on the index and the reference.
                        if ((((global::cytanor.report.formula.parser.Token)(tokens.@get(indexEnd))).getType() != 708)) {
                            global::cytanor.report.formula.ast.BinaryOperation.InitializeStatics();
                            global::cytanor.report.formula.SourceSpan.InitializeStatics();
                            // The read's span starts at token i, the scope or type token, while
                            // the indexed assignment's span below starts at the identifier.
                            indexRead = new global::cytanor.report.formula.ast.BinaryOperation(134, indexSlot.GetEvaluable(), (reference), new global::cytanor.report.formula.SourceSpan(((global::cytanor.report.formula.parser.Token)(tokens.@get(i))), ((global::cytanor.report.formula.parser.Token)(tokens.@get((indexEnd - 1))))));
                            indexSlot.Update((indexEnd - i), indexRead);
                            return indexSlot;
                        }
                        // Steps over the 708 so ArrayRule starts at the value.
                        indexEnd = (indexEnd + 1);
                        global::cytanor.report.formula.parser.EvaluableSlot valueSlot = global::cytanor.report.formula.parser.rules.RuleRegistry.ArrayRule.Parse(indexEnd, resolver);
                        if ((valueSlot == null)) {
                            // Both errors in this branch point at the 91 token, not at the token
                            // where parsing failed.
                            throw (global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fib, true, next, new object[0]));
                        }
                        int end = (indexEnd + valueSlot.GetIndex());
                        global::cytanor.report.formula.SourceSpan.InitializeStatics();
                        // This FormulaAssignment overload also receives the index node, alongside
                        // the reference and the value.
                        global::cytanor.report.formula.ast.FormulaAssignment assignment = new global::cytanor.report.formula.ast.FormulaAssignment(reference, valueSlot.GetEvaluable(), indexSlot.GetEvaluable(), new global::cytanor.report.formula.SourceSpan(((global::cytanor.report.formula.parser.Token)(tokens.@get(identifierPos))), ((global::cytanor.report.formula.parser.Token)(tokens.@get((end - 1))))));
                        valueSlot.Update((end - i), assignment);
                        return valueSlot;
                    }
                    // A bare reference consumes everything from i up to, but not including, the
                    // token after the identifier.
                    return new global::cytanor.report.formula.parser.EvaluableSlot((pos - i), reference);
                }
            }
            else {
                if ((scopeToken != null)) {
                    // A scope token with no type token after it is an error, reported at the token
                    // that follows the scope.
                    throw (global::cytanor.report.formula.parser.FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fij, true, token, new object[0]));
                }
            }
            // Reached only when neither a scope nor a type token leads.
            return null;
        }
        
        static ReferenceRule() {
            // Runs ParseRule.EnsureInitialized before the first use of this class.
            global::cytanor.report.formula.parser.rules.ParseRule.EnsureInitialized();
        }
    }
}
