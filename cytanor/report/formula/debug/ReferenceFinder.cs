/*
 * Finds which report variables a formula field uses, and which formula fields use a variable. Both
 * lookups read the variable store from the formula evaluator bound to one engine, across three
 * maps: global variables, the local scope and shared variables. getVariables goes from a field to
 * VariableReference values tagged with a SCOPE. getReferences goes from a variable name and an
 * optional scope back to fields. VariableReference equality is what removes duplicates from these
 * results.
 */
using System;

using cytanor.report;
using cytanor.report.formula.ast;

namespace cytanor.report.formula.debug {
    public class ReferenceFinder : global::java.lang.Object {

        /// <summary>
        /// Fetched once in the constructor, but each lookup asks it for the variable store again,
        /// so every query sees the store as it is at call time.
        /// </summary>
        private FormulaEngine2 formulaEngine;
        /// <summary>
        /// Kept only for the identity check in getReferences that drops fields belonging to another
        /// engine.
        /// </summary>
        private Engine engine;

        public ReferenceFinder(Engine e)
        {
            engine = e;
            formulaEngine = ReportBase.GetFormulaEvaluatorFor(e);
        }

        /// <summary>
        /// Tests each variable in the three maps for membership of the field. Entries from the
        /// local-scope map are tagged SharedScope, and entries from the shared-variables map are
        /// tagged StoreScope. The HashSet merges references with equal scope, name and value type.
        /// The list order follows the set, not the order of the scans, and is empty when no
        /// variable uses the field.
        /// </summary>
        public virtual global::java.util.List getVariables(FormulaField field)
        {
            IVariableScopes scopes = formulaEngine.GetLocalVariableStore();
            global::java.util.HashSet references = new global::java.util.HashSet();

            global::java.util.Iterator globals = scopes.GetGlobalVariables().values().iterator();
            while (globals.hasNext())
            {
                VariableNode variable = (VariableNode)globals.next();
                if (variable.GetFormulaFields().contains(field))
                {
                    ((global::java.util.Set)references).add(new VariableReference(SCOPE.GlobalScope, variable));
                }
            }

            global::java.util.Iterator shared = scopes.GetLocalScope().values().iterator();
            while (shared.hasNext())
            {
                VariableNode variable = (VariableNode)shared.next();
                if (variable.GetFormulaFields().contains(field))
                {
                    ((global::java.util.Set)references).add(new VariableReference(SCOPE.SharedScope, variable));
                }
            }

            global::java.util.Iterator stored = scopes.GetSharedVariables().values().iterator();
            while (stored.hasNext())
            {
                VariableNode variable = (VariableNode)stored.next();
                if (variable.GetFormulaFields().contains(field))
                {
                    ((global::java.util.Set)references).add(new VariableReference(SCOPE.StoreScope, variable));
                }
            }

            return new global::java.util.ArrayList(references);
        }

        /// <summary>
        /// A null scope searches all three maps. LocalScope matches none of the branches and yields
        /// an empty set. Global matches are added without the engine filter, while shared and store
        /// matches keep only fields whose engine is this finder's engine.
        /// </summary>
        public virtual global::java.util.Set getReferences(string variable, SCOPE scope)
        {
            IVariableScopes scopes = formulaEngine.GetLocalVariableStore();
            global::java.util.HashSet result = new global::java.util.HashSet();

            if (scope == SCOPE.GlobalScope || scope == null)
            {
                VariableNode globalVariable = (VariableNode)scopes.GetGlobalVariables().get(variable);
                if (globalVariable != null)
                {
                    ((global::java.util.Set)result).addAll(globalVariable.GetFormulaFields());
                }
            }

            if (scope == SCOPE.SharedScope || scope == null)
            {
                VariableNode sharedVariable = (VariableNode)scopes.GetLocalScope().get(variable);
                if (sharedVariable != null)
                {
                    global::java.util.Iterator fields = sharedVariable.GetFormulaFields().iterator();
                    while (fields.hasNext())
                    {
                        FormulaField formula = (FormulaField)fields.next();
                        // Reference comparison, not equals: a field counts only if its engine is
                        // this exact instance.
                        if (cytanor.report.util.EngineUtils.getEngineForField(formula) == engine)
                        {
                            ((global::java.util.Set)result).add(formula);
                        }
                    }
                }
            }

            if (scope == SCOPE.StoreScope || scope == null)
            {
                VariableNode storedVariable = (VariableNode)scopes.GetSharedVariables().get(variable);
                if (storedVariable != null)
                {
                    global::java.util.Iterator fields = storedVariable.GetFormulaFields().iterator();
                    while (fields.hasNext())
                    {
                        FormulaField formula = (FormulaField)fields.next();
                        if (cytanor.report.util.EngineUtils.getEngineForField(formula) == engine)
                        {
                            ((global::java.util.Set)result).add(formula);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Immutable snapshot of a variable: its scope, name and value type are copied when it is
        /// built.
        /// </summary>
        public class VariableReference : global::java.lang.Object {

            private SCOPE scope;
            private int valueType;
            private string name;

            internal VariableReference(SCOPE scope, VariableNode variable)
            {
                this.scope = scope;
                // The value type is read once with a null argument; later changes to the variable
                // are not reflected.
                valueType = variable.getValueType(null);
                name = variable.getName();
            }

            public virtual SCOPE getScope()
            {
                return scope;
            }

            public virtual int getValueType()
            {
                return valueType;
            }

            public virtual string getName()
            {
                return name;
            }

            public override string toString()
            {
                // Renders, for example, a variable x with value type 3 as "x#3". The scope is left
                // out.
                return new global::java.lang.StringBuilder().append(name).append("#").append(valueType).toString();
            }

            public override bool equals(object obj)
            {
                // A null argument also fails this type test, so equals(null) returns false.
                if (!(obj is VariableReference))
                {
                    return false;
                }
                VariableReference other = (VariableReference)obj;
                return scope == other.scope
                    && valueType == other.valueType
                    && global::java.lang.String.instancehelper_equals(name, other.name);
            }

            public override int hashCode()
            {
                // Multiplies the name hash by the ordinal plus one, e.g. SharedScope (ordinal 2)
                // triples it. Equal references share name and scope, so they hash alike. Value
                // type is not hashed, so references differing only in type collide but stay
                // unequal.
                return global::java.lang.String.instancehelper_hashCode(name) * (scope.ordinal() + 1);
            }
        }

        /// <summary>
        /// Enum-style class with four fixed instances, created in the static constructor.
        /// </summary>
        [Serializable]
        public sealed class SCOPE : global::java.lang.Enum {

            internal static SCOPE LocalScope;
            internal static SCOPE GlobalScope;
            internal static SCOPE SharedScope;
            internal static SCOPE StoreScope;
            private static SCOPE[] allScopes;

            private SCOPE(string name, int ordinal) : base(name, ordinal)
            {
            }

            public static SCOPE[] values()
            {
                // Returns a copy, so callers cannot reorder or replace the shared array.
                return (SCOPE[])allScopes.Clone();
            }

            public static SCOPE valueOf(string name)
            {
                // Matches the lowercase names given in the static constructor: "shared" finds
                // SharedScope, while "SharedScope" does not match.
                return (SCOPE)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<SCOPE>.Value, name);
            }

            static SCOPE()
            {
                // These ordinals feed VariableReference.hashCode, so renumbering them changes
                // every reference hash.
                LocalScope = new SCOPE("local", 0);
                GlobalScope = new SCOPE("global", 1);
                SharedScope = new SCOPE("shared", 2);
                StoreScope = new SCOPE("store", 3);
                allScopes = new SCOPE[] { LocalScope, GlobalScope, SharedScope, StoreScope };
            }

            /// <summary>
            /// Lowercase accessors return the same instances as the internal fields, so comparisons
            /// with == still hold.
            /// </summary>
            public static SCOPE local
            {
                get { return LocalScope; }
            }

            public static SCOPE @global
            {
                get { return GlobalScope; }
            }

            public static SCOPE shared
            {
                get { return SharedScope; }
            }

            public static SCOPE store
            {
                get { return StoreScope; }
            }
        }
    }
}
