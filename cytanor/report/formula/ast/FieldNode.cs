/*
 * Represents a reference to a report field inside a parsed formula tree. The `reference` field
 * holds either the raw name string or the resolved Field. Most entry points (getValueType,
 * Evaluate, getEvaluateTime, toSql, CreateEvaluable) first call ResolveField while the reference
 * is still a string, which replaces it with the Field when the runtime context finds one. A
 * per-node, per-thread inValueType flag is raised during getValueType and optimize, so re-entering
 * either on the same thread while it is set raises error fhh. CreateEvaluable inlines referenced
 * formula fields, caching the optimized tree in `resolved` and folding it to a ConstantNode when
 * possible, while toSql renders the resolved field as a SQL fragment chosen by field type.
 */
using System;

using cytanor.report;
using cytanor.report.database.sql;
using cytanor.report.formula;
using cytanor.report.i18n;

using ikvm.@internal;

namespace cytanor.report.formula.ast {
    /// <summary>
    /// Leaf node of the formula AST; Reduce produces copies that share the reference and nth
    /// expression but get their own guard flag and no cached `resolved` tree.
    /// </summary>
    [Serializable]
    public class FieldNode : AstNode, java.io.Serializable.__Interface {
        /// <summary>
        /// Holds the raw field name string as parsed, or the Field it names once ResolveField or
        /// setReferencing succeeds; GetValue returns it, and nearly every method branches on which
        /// of the two it holds.
        /// </summary>
        private object reference;
        private string name;
        private string group;
        private bool nullAsEmpty;
        /// <summary>
        /// The two-argument constructor sets this to -1, which makes ResolveField look the field up
        /// by trimmed name; any other value makes it build the field through CreateField instead.
        /// </summary>
        private int nth;
        /// <summary>
        /// Optional expression that ResolveField evaluates to get the integer passed to
        /// CreateField; a non-Number result or a ReportException leaves that integer at 0.
        /// </summary>
        private Evaluable nthEvaluable;
        /// <summary>
        /// Passed through to CreateField in ResolveField; the two-argument constructor sets it to
        /// -1.
        /// </summary>
        private int ordinal;
        /// <summary>
        /// Cached result of the last successful getValueType; Reduce copies it to the new node.
        /// </summary>
        private int valueType;
        /// <summary>
        /// Per-thread guard holding TRUE while getValueType or optimize runs on this node. On
        /// threads other than the constructing one, get() starts at null, which also counts as
        /// unset because only TRUE is tested.
        /// </summary>
        private java.lang.ThreadLocal inValueType;
        /// <summary>
        /// Cache for CreateEvaluable: the optimized tree of the referenced formula field, or this
        /// node itself once CreateEvaluable decided it cannot be folded. Later calls return it
        /// directly without recomputing.
        /// </summary>
        private Evaluable resolved;

        public virtual object GetValue() {
            return reference;
        }

        /// <summary>
        /// Resolves a string reference, then reports the Field's value type. Self-reference is
        /// caught two ways: by the thread-local guard, and by comparing the field with the formula
        /// currently being checked. Formula fields are validated first when in a summary context or
        /// when their value type is still -1.
        /// </summary>
        public override int getValueType(IFormulaRuntimeContext formula) {
            if (GetValue() is string) {
                this.ResolveField(formula);
            }
            // A second entry on the same thread before the finally block resets the flag means the
            // field's type depends on itself.
            if (inValueType.@get() == java.lang.Boolean.TRUE) {
                throw FormulaException.create(ReportErrorCode.fhh, getPosition(), null);
            }
            inValueType.@set(java.lang.Boolean.TRUE);
            try {
                // Still a string here means ResolveField found nothing, so error fgd is raised.
                if (!(GetValue() is Field)) {
                    throw FormulaException.create(ReportErrorCode.fgd, getPosition(), new object[0]);
                }
                // Type 12 answers 11 without consulting the field's own value type.
                if (((Field)GetValue()).getType() == 12) {
                    return 11;
                }
                // Type-13 fields are cast to FormulaField, and any formula type other than 0 is
                // rejected with fgx.
                if (((Field)GetValue()).getType() == 13 && ((FormulaField)GetValue()).getFormulaType() != 0) {
                    throw FormulaException.create(ReportErrorCode.fgx, getPosition(), new object[0]);
                }
                if (GetValue() is FormulaField) {
                    // The formula refers directly to the formula field being processed, so the
                    // error carries that field.
                    if (GetValue() == formula.GetFormulaField()) {
                        FormulaException recursion = FormulaException.create(ReportErrorCode.fhh, getPosition(), null);
                        recursion.setFormulaField(formula.GetFormulaField());
                        throw recursion;
                    }
                    FormulaField formulaField = (FormulaField)GetValue();
                    if (formula.IsSummaryContext() || formulaField.getValueType() == -1) {
                        Validity validity = formulaField.validate();
                        // Only validation errors that carry an Exception are rethrown; other
                        // invalid states fall through to reading the value type.
                        if (validity.hasState(new Validity.States[] { Validity.States.ErrorState, Validity.States.DependingErrorState }) && validity.getErrorData() is Exception) {
                            Exception error = (Exception)validity.getErrorData();
                            if (error is FormulaException) {
                                FormulaException formulaError = (FormulaException)error;
                                // Rewrapped so the reported position points at this reference and
                                // the message names the formula field that failed.
                                FormulaException wrapped = new FormulaException(formulaError.getMessage(), formulaError.getErrorCode(), getPosition());
                                wrapped.setFormulaName(formulaField.getName());
                                throw wrapped;
                            }
                            if (error is ReportException) {
                                throw (ReportException)error;
                            }
                            // Exceptions that are neither formula nor report exceptions are
                            // wrapped so callers only see report exceptions.
                            throw ReportExceptionFactory.createReportExceptionWithCause(error);
                        }
                    }
                }
                valueType = ((Field)GetValue()).getValueType();
                return valueType;
            } finally {
                // Reset even when an error is thrown, so a failed check does not make every later
                // call on this thread report fhh.
                inValueType.@set(java.lang.Boolean.FALSE);
            }
        }

        /// <summary>
        /// Reads the field's value through the context. The value returned by GetEvaluated(true) is
        /// saved and handed back to SetCurrentValue in finally, so evaluating this reference leaves
        /// the context's current value as it was for the caller, even on error.
        /// </summary>
        public override object Evaluate(IFormulaRuntimeContext formula) {
            object previous = formula.GetEvaluated(true);
            try {
                if (GetValue() is Field) {
                    try {
                        object result = formula.GetFieldValue(true, (Field)GetValue());
                        // With nullAsEmpty set, a null field value and a failed evaluation both
                        // yield ConstantNode.NoValue instead of null or an exception.
                        if (nullAsEmpty && result == null) {
                            result = ConstantNode.NoValue;
                        }
                        return result;
                    } catch (ReportException ex) {
                        if (ex is FormulaException) {
                            Field field = (Field)GetValue();
                            if (field.getType() == 13) {
                                FormulaException formulaError = (FormulaException)ex;
                                formulaError.setFormulaName(field.getName());
                                formulaError.setPosition(getPosition());
                            }
                        }
                        if (nullAsEmpty) {
                            return ConstantNode.NoValue;
                        }
                        throw;
                    }
                }
                // After a successful resolve the reference is a Field, so the recursive call takes
                // the Field branch and recurses at most once.
                if (GetValue() is string) {
                    if (this.ResolveField(formula)) {
                        return Evaluate(formula);
                    }
                    if (BaseUtils.isWarning()) {
                        BaseUtils.warning("Field: " + GetValue() + " not found.");
                    }
                    // An unresolvable name yields null even when nullAsEmpty is set, unlike the
                    // Field branch.
                    return null;
                }
                // Reached when the reference is null.
                return null;
            } finally {
                formula.SetCurrentValue(previous);
            }
        }

        public virtual int GetNth() {
            return nth;
        }

        /// <summary>
        /// Full constructor, used when the nth, group and ordinal parts of the reference are known;
        /// the guard is initialised to FALSE on the constructing thread.
        /// </summary>
        public FieldNode(object reference, string name, string group, int nth, SourceSpan position, Evaluable nthEvaluable, int ordinal) : base(position) {
            nullAsEmpty = false;
            this.inValueType = new java.lang.ThreadLocal();
            this.reference = reference;
            this.name = name;
            this.nth = nth;
            this.group = group;
            this.nthEvaluable = nthEvaluable;
            this.ordinal = ordinal;
            this.inValueType.@set(java.lang.Boolean.FALSE);
        }

        /// <summary>
        /// Walks every FieldNode in the formula's tree, resolving string references as a side
        /// effect. It returns PromptsUnset at the first prompt field without a value. Otherwise it
        /// returns PromptsSet if any prompt field was seen, or None if there were no prompt fields.
        /// Example: prompts A (set) then B (unset) gives PromptsUnset at B, while A alone gives
        /// PromptsSet.
        /// </summary>
        private static PromptState GetPromptState(FormulaField ff, IFormulaRuntimeContext context) {
            PromptState state = PromptState.None;
            NodeIterator iterator = new NodeIterator(ff.getFormulaTree(), ClassLiteral<FieldNode>.Value, true);
            while (iterator.hasNext()) {
                FieldNode node = (FieldNode)iterator.NextNode();
                object unresolved = node.GetValue();
                if (unresolved is string) {
                    node.ResolveField(context);
                }
                object value = node.GetValue();
                if (value is PromptField) {
                    if (!((PromptField)value).isValueSet()) {
                        return PromptState.PromptsUnset;
                    }
                    state = PromptState.PromptsSet;
                }
            }
            return state;
        }

        /// <summary>
        /// Reports whether the formula's tree names any variable outside the formula's own local
        /// variables. Names found in those locals are skipped; any other name found among the
        /// global, local-scope or shared variables of the context's settings returns true
        /// immediately.
        /// </summary>
        private static bool UsesVariables(FormulaField ff, IFormulaRuntimeContext context) {
            NodeIterator iterator = new NodeIterator(ff.getFormulaTree(), ClassLiteral<IAstNode2>.Value, true);
            IVariableScopes scopes = context.GetSettings();
            while (iterator.hasNext()) {
                IAstNode2 node = (IAstNode2)iterator.NextNode();
                if (ff.getLocalVariables().@get(node.getName()) != null) {
                    continue;
                }
                VariableNode global = (VariableNode)scopes.GetGlobalVariables().@get(node.getName());
                if (global != null) {
                    return true;
                }
                VariableNode local = (VariableNode)scopes.GetLocalScope().@get(node.getName());
                if (local != null) {
                    return true;
                }
                VariableNode shared = (VariableNode)scopes.GetSharedVariables().@get(node.getName());
                if (shared != null) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Maps the field type to an evaluation-time code. Type 13 delegates to the formula field.
        /// A summary (type 11) returns 0 only when both its summarized fields are prompt fields and
        /// 2 otherwise. Unknown types raise fgs. An unresolvable name returns 2, and a resolved one
        /// is re-dispatched through the Field branch.
        /// </summary>
        public override int getEvaluateTime(IFormulaRuntimeContext formula) {
            if (GetValue() is Field) {
                Field field = (Field)GetValue();
                try {
                    switch (field.getType()) {
                        case 13:
                            return ((FormulaField)field).getEvaluateTime();
                        case 14:
                            return 1;
                        case 12:
                            return 2;
                        case 16:
                            return 0;
                        case 11:
                            if (field is SummaryField) {
                                Field first = ((SummaryField)field).getField();
                                Field second = ((SummaryField)field).getField2nd();
                                if (first != null && first is PromptField && second != null && second is PromptField) {
                                    return 0;
                                }
                            }
                            // In a constant context, a summary over a formula field whose own
                            // evaluate time is 2 is rejected with fhf by
                            // CheckNotEvaluatedWhilePrinting.
                            if (formula.IsConstant()) {
                                this.CheckNotEvaluatedWhilePrinting(field.getField());
                            }
                            return 2;
                        case 17:
                            return 1;
                        default:
                            throw FormulaException.create(ReportErrorCode.fgs, getPosition(), new object[] {
                                "field",
                                field.getName()
                            });
                    }
                } catch (ReportException ex) {
                    // Errors from a referenced formula field are tagged with its name and this
                    // position so they point at the reference, then rethrown.
                    if (ex is FormulaException && field.getType() == 13) {
                        FormulaException formulaError = (FormulaException)ex;
                        formulaError.setFormulaName(field.getName());
                        formulaError.setPosition(getPosition());
                    }
                    throw;
                }
            }
            if (GetValue() is string) {
                if (!this.ResolveField(formula)) {
                    return 2;
                }
                return this.getEvaluateTime(formula);
            }
            return 0;
        }

        /// <summary>
        /// Replaces the string reference with the Field found by the context and returns whether
        /// one was found; on false the string stays in place. Both branches cast the reference to
        /// string, and the callers in this class only invoke it while it still is one. With nth
        /// set, the field is built by CreateField using the evaluated nth value. Otherwise the
        /// trimmed name (for example "  Sales " becomes "Sales") is looked up with GetField.
        /// </summary>
        internal virtual bool ResolveField(IFormulaRuntimeContext context) {
            Field field;
            if (this.GetNth() != -1) {
                int nthValue = 0;
                try {
                    if (this.GetNthEvaluable() != null) {
                        object result = this.GetNthEvaluable().Evaluate(context);
                        if (result is java.lang.Number) {
                            nthValue = ((java.lang.Number)result).intValue();
                        }
                    }
                } catch (ReportException ex) {
                    // A failure to evaluate nth is only logged; CreateField still runs with
                    // nthValue 0.
                    if (BaseUtils.isWarning()) {
                        BaseUtils.warning("Failed to determine 'nth' for " + this + " : " + ex.getMessage());
                    }
                }
                field = context.CreateField(true, this.GetNth(), (string)this.GetValue(), this.name, this.group, this.ordinal, nthValue);
            } else {
                try {
                    field = context.GetField(true, java.lang.String.instancehelper_trim((string)this.GetValue()), false);
                } catch (ReportException ex) {
                    // Lookup failures are rethrown as FormulaException carrying this node's
                    // position.
                    throw new FormulaException(ex, this.getPosition());
                }
            }
            if (field != null) {
                this.reference = field;
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when the formula's tree contains at least one DefaultValueNode; CreateEvaluable
        /// refuses to fold such formulas to a constant.
        /// </summary>
        private static bool HasDefaultValueNodes(FormulaField ff) {
            NodeIterator iterator = new NodeIterator(ff.getFormulaTree(), ClassLiteral<DefaultValueNode>.Value, true);
            return iterator.hasNext();
        }

        /// <summary>
        /// Copies the node for optimize. The copy keeps nullAsEmpty and valueType but not
        /// `resolved`, so it recomputes its own inlining. The constructor's ThreadLocal is replaced
        /// by a new one that reads null on this thread, which, like FALSE, counts as unset.
        /// </summary>
        internal override AstNode Reduce() {
            FieldNode copy = new FieldNode(this.reference, this.name, this.group, this.nth, this.getPosition(), this.nthEvaluable, this.ordinal);
            copy.nullAsEmpty = this.nullAsEmpty;
            copy.inValueType = new java.lang.ThreadLocal();
            copy.valueType = this.valueType;
            return copy;
        }

        public virtual Evaluable GetNthEvaluable() {
            return nthEvaluable;
        }

        /// <summary>
        /// Throws fhf naming the formula when the object is a FormulaField whose evaluate time is
        /// 2; null and any other object pass.
        /// </summary>
        private void CheckNotEvaluatedWhilePrinting(object obj) {
            if (obj != null && obj is FormulaField) {
                FormulaField formulaField = (FormulaField)obj;
                if (formulaField.getEvaluateTime() == 2) {
                    throw FormulaException.create(ReportErrorCode.fhf, getPosition(), new object[] {
                        formulaField.getName()
                    });
                }
            }
        }

        /// <summary>
        /// Short constructor for a plain name or Field reference. nth -1 selects name lookup in
        /// ResolveField, and `name` stays null.
        /// </summary>
        public FieldNode(object reference, SourceSpan position) : base(position) {
            nullAsEmpty = false;
            this.inValueType = new java.lang.ThreadLocal();
            this.reference = reference;
            this.group = null;
            this.nth = -1;
            this.nthEvaluable = null;
            this.ordinal = -1;
            this.inValueType.@set(java.lang.Boolean.FALSE);
        }

        /// <summary>
        /// Only the nth expression is checked; the field reference itself places no demands on the
        /// context.
        /// </summary>
        public override void checkContext(IFormulaRuntimeContext formula, int formulaType) {
            if (this.nthEvaluable != null) {
                this.nthEvaluable.checkContext(formula, formulaType);
            }
        }

        /// <summary>
        /// Builds a debug label. An unresolved "Sales" with name "x" and group "g" gives "field
        /// Sales, field x, field g", a resolved field gives "field " plus its name, and a null
        /// reference gives just "field ".
        /// </summary>
        public override string toString() {
            string label = "field ";
            if (this.GetValue() == null) {
                return label;
            }
            if (this.GetValue() is string) {
                label += this.GetValue();
                if (this.name != null) {
                    label = label + ", field " + this.name;
                }
                if (this.group != null) {
                    label = label + ", field " + this.group;
                }
            } else {
                if (this.GetValue() is Field) {
                    label += ((Field)this.GetValue()).getName();
                }
            }
            if (this.nthEvaluable != null) {
                label = label + ", " + java.lang.Object.instancehelper_toString(this.nthEvaluable);
            }
            return label;
        }

        /// <summary>
        /// Renders the referenced field as SQL. asBoolean is set when the field's value type is 8
        /// and this is the top-level expression, so the column is wrapped with convertToBoolean.
        /// Any field type not handled below, and summaries with a second field, reach the exception
        /// at the end.
        /// </summary>
        public override string toSql(IFormulaRuntimeContext formula, SqlSyntax syntax, bool isPlaceholder, bool isTopLevel) {
            if (this.GetValue() is string && !this.ResolveField(formula)) {
                throw FormulaBuiltins.CreateFormulaException(this.getPosition());
            }
            Field field = (Field)this.GetValue();
            bool asBoolean = false;
            if (field.getValueType() == 8 && isTopLevel) {
                asBoolean = true;
            }
            switch (field.getType()) {
                case 14:
                    // Fields rejected by the context's field filter cannot appear in the SQL, so
                    // they raise a formula exception instead.
                    if (!formula.GetFieldFilter().accepts(field)) {
                        throw FormulaBuiltins.CreateFormulaException(this.getPosition());
                    }
                    if (asBoolean) {
                        return syntax.convertToBoolean(syntax.convertIdentifier(null, ((DatabaseField)field).getName()), false);
                    }
                    return syntax.convertIdentifier(null, ((DatabaseField)field).getName());
                case 17:
                    if (!formula.GetFieldFilter().accepts(field)) {
                        throw FormulaBuiltins.CreateFormulaException(this.getPosition());
                    }
                    if (asBoolean) {
                        // Raw SQL expressions are parenthesised so their operators cannot bind
                        // with the surrounding SQL.
                        return "(" + syntax.convertToBoolean(((SQLField)field).getSQLExpression(), false) + ")";
                    }
                    return "(" + ((SQLField)field).getSQLExpression() + ")";
                case 13: {
                    try {
                        // A null result becomes an empty string. A result with a part that could
                        // not be expressed in SQL throws the first stored part exception.
                        ToSQLResult result = ((FormulaField)field).toSql(syntax, formula.GetFieldFilter(), false);
                        if (result == null) {
                            return "";
                        }
                        if (result.hasNonDBPart()) {
                            throw (ReportException)result.getPartExceptions().@get(0);
                        }
                        return "(" + result.getSqlResult() + ")";
                    } catch (FormulaException ex) {
                        ex.setFormulaName(((FormulaField)field).getName());
                        ex.setPosition(this.getPosition());
                        throw;
                    }
                }
                case 16: {
                    // In placeholder mode the prompt is rendered as its placeholder name instead
                    // of an inlined literal value.
                    if (isPlaceholder) {
                        return field.getPlaceholderName();
                    }
                    try {
                        return ConstantNode.toSqlValue(((PromptField)field).getPromptValue(), formula, syntax);
                    } catch (FormulaException ex) {
                        ex.setPosition(this.getPosition());
                        throw;
                    }
                }
                // Only single-field, ungrouped summaries translate; a grouped one raises ffc.
                // Operation codes 0, 1, 6, 4 and 5 map to SUM, AVG, COUNT, MAX and MIN. Any other
                // code leaves the function empty, giving just " (expr)". Example: operation 0 over
                // a database field yields "SUM (" plus that field's identifier and ")".
                case 11: {
                    if (!formula.GetFieldFilter().accepts(field)) {
                        throw FormulaBuiltins.CreateFormulaException(this.getPosition());
                    }
                    SummaryField summary = (SummaryField)field;
                    if (summary.getField2nd() == null) {
                        if (summary.getGroup() != null) {
                            throw FormulaException.create(ReportErrorCode.ffc, this.getPosition(), new object[] {
                                summary.getName()
                            });
                        }
                        string function = "";
                        switch (summary.getSummaryOperation()) {
                            case 0:
                                function = "SUM";
                                break;
                            case 1:
                                function = "AVG";
                                break;
                            case 6:
                                function = "COUNT";
                                break;
                            case 4:
                                function = "MAX";
                                break;
                            case 5:
                                function = "MIN";
                                break;
                        }
                        // The summarized field is rendered through a temporary FieldNode with
                        // isTopLevel false, so no boolean conversion is applied inside the
                        // aggregate.
                        return function + " (" + new FieldNode(summary.getField(), this.getPosition()).toSql(formula, syntax, isPlaceholder, false) + ")";
                    }
                    break;
                }
            }
            throw FormulaBuiltins.CreateFormulaException(this.getPosition());
        }

        /// <summary>
        /// Guards against recursion with the same flag as getValueType, then builds the evaluable
        /// from a Reduce copy so this node's cached state is not changed. Errors are tagged with
        /// this position and, when the reference is formula data, with that formula.
        /// </summary>
        public override Evaluable optimize(IFormulaRuntimeContext formula) {
            try {
                if (this.inValueType.@get() == java.lang.Boolean.TRUE) {
                    throw FormulaException.create(ReportErrorCode.fhh, this.getPosition(), null);
                }
                this.inValueType.@set(java.lang.Boolean.TRUE);
                return this.Reduce().CreateEvaluable(formula);
            } catch (FormulaException ex) {
                ex.setPosition(this.getPosition());
                if (this.GetValue() is IFormulaData) {
                    ex.setFormulaField((IFormulaData)this.GetValue());
                }
                throw;
            } finally {
                this.inValueType.@set(java.lang.Boolean.FALSE);
            }
        }

        /// <summary>
        /// Produces the evaluable used in place of this reference. Unresolved names, non-formula
        /// fields and unset prompts return this node. Prompts with values become constants or their
        /// optimized formula AST. For formula fields, the field's tree is optimized once and cached
        /// in `resolved`. The tree is then folded to a ConstantNode when its evaluate time is 0 and
        /// nothing in it can change the value.
        /// </summary>
        internal override Evaluable CreateEvaluable(IFormulaRuntimeContext context) {
            try {
                if (this.GetValue() is string && !this.ResolveField(context)) {
                    return this;
                }
                Field field = (Field)this.GetValue();
                if (field == null) {
                    return this;
                }
                int type = field.getType();
                if (type == 16) {
                    PromptField prompt = (PromptField)field;
                    // In a compiled context the prompt stays a live reference, so its value is
                    // read at evaluation time.
                    if (context.IsCompiled()) {
                        return this;
                    }
                    if (context.IsConstant() && !prompt.isValueSet()) {
                        // A constant context with no prompt value substitutes a DefaultValueNode
                        // of the prompt's value type.
                        return new DefaultValueNode(field.getValueType());
                    }
                    if (prompt.isValueSet()) {
                        if (prompt.getFormulaAst() == null) {
                            return new ConstantNode(prompt.getPromptValue(), prompt.getValueType(), this.getPosition());
                        }
                        if (prompt.getFormulaAst() is RangeExpression) {
                            RangeExpression range = (RangeExpression)prompt.getFormulaAst();
                            return new ConstantNode(range, range.getValueType(context), range.getPosition());
                        }
                        return prompt.getFormulaAst().optimize(context);
                    }
                    return this;
                }
                if (type != 13) {
                    return this;
                }
                if (this.resolved != null) {
                    return this.resolved;
                }
                FormulaField formulaField = (FormulaField)field;
                if (formulaField.getFormulaTree() == null) {
                    // Asks the context to build the formula's tree when it has none yet; if the
                    // tree is still null afterwards, this node is returned.
                    context.CreateFieldReference(formulaField);
                }
                Evaluable tree = formulaField.getFormulaTree();
                VariableNode localVariable = null;
                // For syntax 1002 the formula's local variable named "formula" is handed to a
                // ScopedExpression tree below.
                if (formulaField.getSyntax() == 1002 && formulaField.getLocalVariables() != null) {
                    localVariable = (VariableNode)formulaField.getLocalVariables().@get("formula");
                }
                if (tree == null) {
                    return this;
                }
                // Optimization runs at most once per formula field: the optimized tree is stored
                // back and the field is marked, so other references reuse it.
                if (!formulaField.isOptimized() && context.isOptimizeAllowed(formulaField)) {
                    try {
                        tree = tree.optimize(context);
                    } catch (FormulaException ex) {
                        ex.setFormulaField(formulaField);
                        throw;
                    }
                    formulaField.setFormulaTree(tree);
                    formulaField.setOptimized();
                }
                this.resolved = tree;
                if (this.resolved is ScopedExpression) {
                    ((ScopedExpression)this.resolved).SetLocalVariable(localVariable);
                }
                int compileTime = FormulaEngine2.GetEvaluateTime(this.resolved);
                int evaluateTime;
                try {
                    evaluateTime = this.resolved.getEvaluateTime(context);
                } catch (FormulaException ex) {
                    ex.setFormulaName(formulaField.getName());
                    ex.setPosition(this.getPosition());
                    throw;
                }
                int time;
                // A compile time of -1 keeps only the extremes: evaluate time 0 gives 0, anything
                // else gives 2. Otherwise the later of the two wins; for example, compile 1 and
                // evaluate 0 gives 1.
                if (compileTime == -1) {
                    if (evaluateTime == 0) {
                        time = 0;
                    } else {
                        time = 2;
                    }
                } else {
                    time = Math.Max(compileTime, evaluateTime);
                }
                if (time == 0) {
                    PromptState promptState = GetPromptState(formulaField, context);
                    bool usesVariables = UsesVariables(formulaField, context);
                    bool hasDefaults = HasDefaultValueNodes(formulaField);
                    // Folding requires no prompts, or all prompts set outside a compiled context,
                    // plus no external variables and no DefaultValueNodes. Otherwise the tree is
                    // kept, wrapped with this node's position.
                    if ((promptState == PromptState.None || (promptState == PromptState.PromptsSet && !context.IsCompiled())) && !usesVariables && !hasDefaults) {
                        return new ConstantNode(context.GetFieldValue(true, formulaField), this.getValueType(context), this.getPosition());
                    }
                    return new PositionedFormula(this.resolved, this.getPosition());
                }
                // Non-zero times keep this node as the evaluable and cache that decision for later
                // calls.
                this.resolved = this;
                return this;
            } finally {
                // When called through optimize this clears the Reduce copy's guard; optimize
                // clears the original node's guard in its own finally.
                this.inValueType.@set(java.lang.Boolean.FALSE);
            }
        }

        public virtual int GetOrdinal() {
            return ordinal;
        }

        /// <summary>
        /// Registers the formula currently being processed as a holder of the referenced field. A
        /// string name is looked up untrimmed, and a name that is not found returns silently
        /// without error. A successful lookup replaces the reference just as ResolveField does.
        /// </summary>
        public override void setReferencing(IFormulaRuntimeContext formula) {
            if (this.GetValue() == null) {
                return;
            }
            Field field;
            if (this.GetValue() is Field) {
                field = (Field)this.GetValue();
            } else {
                try {
                    field = formula.GetField(false, (string)this.GetValue(), !formula.IsDeterminate());
                } catch (ReportException ex) {
                    throw new FormulaException(ex, this.getPosition());
                }
                if (field == null) {
                    return;
                }
                this.reference = field;
            }
            if (formula.GetFormulaField() != null) {
                field.addReferenceHolder(formula.GetFormulaField());
            }
        }

        public virtual string GetName() {
            return name;
        }

        public virtual string getGroup() {
            return group;
        }

        /// <summary>
        /// One-way switch; nothing in this class clears it, and Reduce copies it.
        /// </summary>
        public virtual void SetNullAsEmpty() {
            nullAsEmpty = true;
        }

        /// <summary>
        /// Leaf node: the nth expression is not exposed as a child.
        /// </summary>
        public override IAstNode[] GetChildren() {
            return null;
        }

        /// <summary>
        /// Takes effect only through ResolveField, that is, while the reference is still an
        /// unresolved string.
        /// </summary>
        public virtual void SetOrdinal(int ordinal) {
            this.ordinal = ordinal;
        }

        /// <summary>
        /// Java-style enum returned by GetPromptState. Its constants are declared in the order
        /// None, PromptsSet, PromptsUnset, and valueOf matches the lower-camel names given in the
        /// static constructor.
        /// </summary>
        [Serializable]
        internal sealed class PromptState : java.lang.Enum {
            public static PromptState None;
            public static PromptState PromptsSet;
            public static PromptState PromptsUnset;
            private static PromptState[] all;

            private PromptState(string name, int ordinal) : base(name, ordinal) {
            }

            public static PromptState[] values() {
                // Returns a copy so callers cannot reorder or replace entries in the shared array.
                return (PromptState[])all.Clone();
            }

            public static PromptState valueOf(string name) {
                return (PromptState)java.lang.Enum.valueOf(ClassLiteral<PromptState>.Value, name);
            }

            static PromptState() {
                None = new PromptState("none", 0);
                PromptsSet = new PromptState("promptsSet", 1);
                PromptsUnset = new PromptState("promptsUnset", 2);
                all = new PromptState[] {
                    None,
                    PromptsSet,
                    PromptsUnset
                };
            }
        }
    }
}
