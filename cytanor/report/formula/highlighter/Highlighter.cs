/*
 * Turns formula text into a list of Descriptor entries (index, length, row, category) for syntax
 * coloring. An instance takes a parser context and variable scopes from an Engine. The public
 * getHighlights overloads gather the text, syntax and local variables from a string, field or user
 * function, and all of them call the private GetHighlights. That method tokenizes the text and
 * classifies each token by its numeric type. Identifiers are looked up in order: function
 * references, then local variables, then global and local-scope variables.
 */
namespace cytanor.report.formula.highlighter
{
    using global::cytanor.report.formula.parser;
    using global::cytanor.report.formula.userfunctions;

    public class Highlighter : java.lang.Object
    {
        /// <summary>
        /// Resolves identifier names to functions and constants.
        /// </summary>
        private FormulaNodeBuilder parserContext;
        /// <summary>
        /// Stays null when there is no engine, which turns off global-variable lookup.
        /// </summary>
        private IVariableScopes variableScopes;

        public static Highlighter getHighlighter(Engine e)
        {
            return new Highlighter(e);
        }

        public virtual java.util.List getHighlights(string formula, int syntax, VariableMap localVars, bool useGlobalVars)
        {
            int flag = (useGlobalVars ? 1 : 0);
            // Passes useGlobalVars through unchanged and uses "formula" as the name that marks a
            // return variable.
            return this.GetHighlights(formula, syntax, null, localVars, (flag != 0 ? 1 : 0) != 0, "formula");
        }

        public virtual java.util.List getHighlights(IFormulaData field, object defaultValue)
        {
            return this.GetHighlights(field.getFormula(), field.getSyntax(), defaultValue, field.getLocalVariables(), true, "formula");
        }

        private Highlighter(Engine engine)
        {
            if (engine != null)
            {
                FormulaEngine2 formulaEngine = ReportRuntimeSupport.GetFormulaContext(engine);
                this.parserContext = formulaEngine.GetParserContext();
                this.variableScopes = formulaEngine.GetLocalVariableStore();
            }
            else
            {
                // Without an engine a bare builder is used, and variableScopes stays null.
                this.parserContext = new FormulaNodeBuilder(null);
            }
        }

        private java.util.List GetHighlights(string formula, int syntax, object defaultValue, VariableMap localVars, bool useGlobalVars, string namespaceName)
        {
            // True only when global variables are requested and scopes exist, which guards the
            // variableScopes calls further down.
            int flag = (useGlobalVars && this.variableScopes != null ? 1 : 0);
            java.util.ArrayList arrayList = new java.util.ArrayList();
            FormulaTokenizer tokenizer = FormulaTokenizer.CreateTokenizer(syntax, true);
            java.util.List list;
            // If parsing throws, the method uses the tokens the tokenizer already holds, so a
            // partly invalid formula still gets highlights.
            try
            {
                list = tokenizer.Tokenize(formula);
            }
            catch (FormulaParserException)
            {
                list = tokenizer.GetTokens();
            }

            java.util.Iterator iterator = list.iterator();
            while (iterator.hasNext())
            {
                Token token = (Token)iterator.next();
                // A type 1000 token ends the scan, and only the descriptors collected so far are
                // returned.
                if (token.getType() == 1000)
                {
                    return arrayList;
                }
                // Under syntax 1002, type 59 tokens get no descriptor.
                if (token.getType() == 59 && syntax == 1002)
                {
                    continue;
                }
                Descriptor.TYPE tYPE = Descriptor.TYPE.ReservedWordValue;
                int @type = token.getType();
                // Types below 255, plus 708, 710 and 711, are operators. For example, type 40
                // becomes OperatorValue, while 261 falls through to NumberValue.
                if (@type < 255 || @type == 708 || @type == 710 || @type == 711)
                {
                    tYPE = Descriptor.TYPE.OperatorValue;
                }
                else if (@type == 2000)
                {
                    tYPE = Descriptor.TYPE.CommentValue;
                }
                else if (@type == 261)
                {
                    tYPE = Descriptor.TYPE.NumberValue;
                }
                else if (@type == 263)
                {
                    tYPE = Descriptor.TYPE.StringValue;
                }
                else if (@type == 264)
                {
                    tYPE = Descriptor.TYPE.DateTimeValue;
                }
                else if (@type == 300)
                {
                    tYPE = Descriptor.TYPE.FieldReferenceValue;
                }
                else if (@type == 301)
                {
                    // Lowercasing makes every lookup case-insensitive, so "Sum" and "SUM" both
                    // resolve as "sum".
                    string text = token.GetText().ToLower();
                    // Under syntax 1002, a name equal to namespaceName is a return variable. That
                    // name is "formula", or the lowercased function name when highlighting a user
                    // function.
                    if (syntax == 1002 && string.Equals(text, namespaceName))
                    {
                        tYPE = Descriptor.TYPE.ReturnVariableValue;
                    }
                    else
                    {
                        FormulaNodeBuilder.FunctionReference reference = this.parserContext.ResolveReference(text);
                        if (reference != null)
                        {
                            FormulaNodeBuilder.FunctionKind kind = reference.GetKind();
                            if (kind == FormulaNodeBuilder.FunctionKind.BuiltIn)
                            {
                                // Built-in references with a symbol of 2000 or more count as
                                // constants rather than functions.
                                if (reference.GetSymbol() >= 2000)
                                {
                                    tYPE = Descriptor.TYPE.ConstantValue;
                                }
                                else
                                {
                                    tYPE = Descriptor.TYPE.FunctionValue;
                                }
                            }
                            else if (kind == FormulaNodeBuilder.FunctionKind.UserFunction)
                            {
                                tYPE = Descriptor.TYPE.UserFunctionValue;
                            }
                            else if (kind == FormulaNodeBuilder.FunctionKind.UserJavaFunction)
                            {
                                tYPE = Descriptor.TYPE.UserJavaFunctionValue;
                            }
                            else if (kind == FormulaNodeBuilder.FunctionKind.UserConstant)
                            {
                                tYPE = Descriptor.TYPE.ConstantValue;
                            }
                        }
                        else if (localVars != null && localVars.get(text) != null)
                        {
                            tYPE = Descriptor.TYPE.VariableValue;
                        }
                        else if (flag != 0 && this.variableScopes.GetGlobalVariables().get(text) != null)
                        {
                            tYPE = Descriptor.TYPE.VariableValue;
                        }
                        else if (flag != 0 && this.variableScopes.GetLocalScope().get(text) != null)
                        {
                            tYPE = Descriptor.TYPE.VariableValue;
                        }
                        else
                        {
                            tYPE = Descriptor.TYPE.UnknownValue;
                        }
                    }
                }
                else
                {
                    // Any token type not matched above is treated as a reserved word.
                    tYPE = Descriptor.TYPE.ReservedWordValue;
                }
                // The category is attached to the token's index, length and row for the caller to
                // color.
                arrayList.add(new Descriptor(token.GetIndex(), token.getLength(), token.getRow(), tYPE));
            }

            return arrayList;
        }

        /// <summary>
        /// Highlights currentFormula instead of the field's stored formula, while still using the
        /// field's syntax and local variables.
        /// </summary>
        public virtual java.util.List getHighlights(IFormulaData field, string currentFormula, object defaultValue)
        {
            return this.GetHighlights(currentFormula, field.getSyntax(), defaultValue, field.getLocalVariables(), true, "formula");
        }

        /// <summary>
        /// Only FormulaUserFunction supplies local variables, and global variables are off. The
        /// lowercased function name is passed as namespaceName, so under syntax 1002 the function's
        /// own name is highlighted as its return variable.
        /// </summary>
        public virtual java.util.List getHighlights(UserFunction function)
        {
            VariableMap localVars = null;
            if (function is FormulaUserFunction)
            {
                localVars = ((FormulaUserFunction)function).getLocalVariables();
            }
            return this.GetHighlights(function.getFormula(), function.getSyntax(), null, localVars, false, function.getName().ToLower());
        }
    }
}
