/*
 * A formula-defined user function that keeps its source text, parsed tree, syntax code,
 * description and parameter list, and caches the outcome of its last verification. Changing the
 * formula text, tree or syntax clears the cached value type and stored error, so the next verify()
 * rebuilds an expression through the registry's compile context. The tree's leading variable
 * declarations become the function's parameter descriptors, and validate() turns verify's outcome
 * into a Validity. The class also tracks references in both directions, fills itself from XML
 * elements and text as a node parser, and serializes through the Serialization helpers.
 */
using ikvm.@internal;
using java.lang;
using java.util;
using System.Runtime.Serialization;
using cytanor.report;
using cytanor.report.formula;
using cytanor.report.formula.ast;
using cytanor.report.formula.parser;
using cytanor.report.i18n;
using cytanor.report.parser;
using org.w3c.dom;
using org.xml.sax;
namespace cytanor.report.formula.userfunctions
{
    /// <summary>
    /// A valueType of -1 marks the function as unverified; verify() skips recompiling only when a
    /// tree exists and valueType is not -1.
    /// </summary>
    [System.Serializable]
    public class FormulaUserFunction : java.lang.Object, ReferenceHolder, ReferencedObject, UserFunction, Validatable, IFormulaData, java.io.Serializable.__Interface, NodeParser, ISerializable
    {
        /// <summary>
        /// Hands the writing of this object's state to Serialization.writeObject. The explicit
        /// ISerializable implementation below routes to this virtual method, so a subclass can
        /// override it.
        /// </summary>
        [System.Security.SecurityCritical]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Serialization.writeObject(this, info);
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            GetObjectData(info, context);
        }

        /// <summary>
        /// None of the defaults assigned by the public constructors are set here: valueType -1, the
        /// empty parameter list, buffer size 16384 and the two trackers. The fields hold only what
        /// Serialization.readObject fills in.
        /// </summary>
        protected FormulaUserFunction(SerializationInfo info, StreamingContext context)
        {
            Serialization.readObject(this, info);
        }

        /// <summary>
        /// One parameter of the function: its name, a value type code and an optional default
        /// expression. Instances are built by setFormulaTree from declaration entries.
        /// </summary>
        [System.Serializable]
        public class ParameterDescriptor : java.lang.Object, UserFunction.ParameterDescription, java.io.Serializable.__Interface, ISerializable
        {
            private string name;

            public virtual string getName()
            {
                return name;
            }

            private int valueType;
            private Evaluable defaultExpression;

            public ParameterDescriptor(string str, int i, Evaluable e)
            {
                this.name = str;
                this.valueType = i;
                this.defaultExpression = e;
            }

            public virtual int getValueType()
            {
                return valueType;
            }

            /// <summary>
            /// A parameter counts as optional exactly when it has a default expression. For
            /// example, with declarations a and b where only b has an initializer, a is required
            /// and b is optional.
            /// </summary>
            public virtual bool isOptional()
            {
                return defaultExpression != null;
            }

            public virtual Evaluable GetDefaultExpression()
            {
                return defaultExpression;
            }

            [System.Security.SecurityCritical]
            protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                Serialization.writeObject(this, info);
            }

            void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
            {
                GetObjectData(info, context);
            }

            protected ParameterDescriptor(SerializationInfo info, StreamingContext context)
            {
                Serialization.readObject(this, info);
            }
        }

        private string name;

        private string formula;

        private string description;

        [System.NonSerialized]
        private Evaluable formulaTree;

        /// <summary>
        /// Holds the result of CountReferences(true) from the last successful verify, and -1
        /// otherwise.
        /// </summary>
        private int valueType;

        private int syntax;

        /// <summary>
        /// Cleared when the formula text changes or verify() starts; only setOptimized() sets it.
        /// </summary>
        private bool optimized;

        private UserFunctionRegistry registry;

        /// <summary>
        /// Rebuilt from scratch by every setFormulaTree call. duplicate() gives the copy a new list
        /// that holds the same descriptor objects.
        /// </summary>
        private List parameterDescriptions;

        private VariableMap localVariables;

        /// <summary>
        /// Starts at 16384 and changes only when setFormulaTree finds a declaration block. A null
        /// tree leaves the previous value in place.
        /// </summary>
        private int bufferSize;

        private cytanor.report.ReferenceTracker referencedObjects;

        private cytanor.report.ReferencedObjectTracker referenceHolders;

        /// <summary>
        /// Re-entrancy guard for setReferences, so a nested call made while references are being
        /// updated returns at once.
        /// </summary>
        private bool settingReferences;

        /// <summary>
        /// The last ReportException or RuntimeException from verify(). It is rethrown without
        /// recompiling until the formula, syntax or tree is changed.
        /// </summary>
        [System.NonSerialized]
        private java.lang.Exception verifyError;

        /// <summary>
        /// Leaves name, formula and syntax at null, null and 0, to be filled later through setters
        /// or through parseElement and parseText.
        /// </summary>
        public FormulaUserFunction(UserFunctionRegistry d)
        {
            this.valueType = -1;
            this.parameterDescriptions = new ArrayList();
            this.bufferSize = 16384;
            this.referencedObjects = new cytanor.report.ReferenceTracker(this);
            this.referenceHolders = new cytanor.report.ReferencedObjectTracker(this);
            this.verifyError = null;
            this.registry = d;
        }

        public virtual void setValueType(int valueType)
        {
            this.valueType = valueType;
        }

        public virtual string getName()
        {
            return name;
        }

        public virtual List getParameterDescriptions()
        {
            return parameterDescriptions;
        }

        /// <summary>
        /// Sends the new name to the registry's reference tracker through SetLocaleName before
        /// storing it; duplicate() and rename() make the same call. A null registry fails at that
        /// call.
        /// </summary>
        public FormulaUserFunction(UserFunctionRegistry d, string str, int i)
        {
            this.valueType = -1;
            this.parameterDescriptions = new ArrayList();
            this.bufferSize = 16384;
            this.referencedObjects = new cytanor.report.ReferenceTracker(this);
            this.referenceHolders = new cytanor.report.ReferencedObjectTracker(this);
            this.verifyError = null;
            d.GetReferenceTracker().SetLocaleName(str);
            this.registry = d;
            this.name = str;
            this.syntax = i;
        }

        /// <summary>
        /// setFormulaTree(null) also resets the value type, the stored error and the parameter
        /// list, so after this the function counts as unverified.
        /// </summary>
        public virtual void resetReferences()
        {
            setFormulaTree(null);
            referencedObjects.resetReferences();
        }

        /// <summary>
        /// Any tree change drops the cached verification state first. Parameters are then derived
        /// only when the tree is a ScopedExpression whose operand is an EvaluableSequence.
        /// </summary>
        public virtual void setFormulaTree(Evaluable tree)
        {
            formulaTree = tree;
            valueType = -1;
            verifyError = null;
            parameterDescriptions.clear();
            if (tree is ScopedExpression)
            {
                Evaluable operand = ((ScopedExpression)tree).GetOperand();
                if (operand is EvaluableSequence)
                {
                    // Only the first item of the sequence is examined for a declaration block.
                    Evaluable e = ((EvaluableSequence)operand).GetItems()[0];
                    if (e is VariableDeclarations)
                    {
                        List declarations = ((VariableDeclarations)e).GetDeclarations();
                        Iterator enumerator = declarations.iterator();
                        while (enumerator.hasNext())
                        {
                            VariableDeclarations.DeclarationEntry entry = (VariableDeclarations.DeclarationEntry)enumerator.next();
                            IAstNode2 identifier = entry.GetIdentifier();
                            // Each parameter takes the identifier's name, the identifier's value
                            // type from getValueType(null), and the entry's expression as its
                            // default.
                            parameterDescriptions.add(new ParameterDescriptor(entry.GetIdentifier().getName(), identifier.getValueType(null), entry.GetExpression()));
                        }
                        bufferSize = ((VariableDeclarations)e).GetBufferSize();
                    }
                }
            }
        }

        /// <summary>
        /// Builds an expression for this function through the compile context and, when the result
        /// is a FormulaEngine, lets it update the references. Any System.Exception is discarded,
        /// and the finally block clears the guard so later calls can run again.
        /// </summary>
        public virtual void setReferences()
        {
            if (settingReferences)
            {
                return;
            }
            try
            {
                settingReferences = true;
                IFormulaCompileContext tracker = registry.GetReferenceTracker();
                IFormulaExpression expression = tracker.CreateFormula(this, null, null);
                if (expression is FormulaEngine)
                {
                    ((FormulaEngine)expression).UpdateReferences();
                }
            }
            catch (System.Exception)
            {
            }
            finally
            {
                settingReferences = false;
            }
        }

        /// <summary>
        /// Only a real change of syntax invalidates the cached tree, value type and error; setting
        /// the same value keeps them. Unlike setFormula, this does not clear the optimized flag.
        /// </summary>
        public virtual void setSyntax(int syntax)
        {
            if (syntax != this.syntax)
            {
                formulaTree = null;
                valueType = -1;
                verifyError = null;
            }
            this.syntax = syntax;
        }

        public virtual void verify()
        {
            // A stored failure is rethrown first, so repeated calls fail with the same exception
            // object until something invalidates it.
            if (verifyError != null)
            {
                if (verifyError is ReportException)
                {
                    throw (ReportException)verifyError;
                }
                if (verifyError is RuntimeException)
                {
                    throw (RuntimeException)verifyError;
                }
            }
            // Fast path: a tree together with a known value type means the last verification
            // succeeded.
            if (formulaTree != null && valueType != -1)
            {
                return;
            }
            try
            {
                // Clears the tree, the parameters and the referenced objects before compiling, so
                // nothing left over from an earlier formula survives.
                resetReferences();
                optimized = false;
                IFormulaCompileContext tracker = registry.GetReferenceTracker();
                if (tracker == null)
                {
                    throw new IllegalStateException("Cannot verify a user defined function wihtout a formula executor.");
                }
                // The compile steps run in a fixed order: create the expression, name it, Prepare,
                // getEvaluateTime, and then CountReferences(true), whose result becomes valueType.
                IFormulaExpression expression = tracker.CreateFormula(this, null, null);
                expression.SetFormulaName("ProfileUserFunction");
                expression.Prepare();
                expression.getEvaluateTime();
                valueType = expression.CountReferences(true);
                // With syntax 1002 the tree must contain at least one SymbolNode. Otherwise a
                // report exception carrying the function's name is raised and cached like any
                // other failure.
                if (syntax == 1002)
                {
                    NodeIterator iterator = new NodeIterator(formulaTree, ClassLiteral<SymbolNode>.Value);
                    if (!iterator.hasNext())
                    {
                        throw ReportExceptionFactory.createReportException(ReportErrorCode.fjm, new object[] { getName() });
                    }
                }
                // References are refreshed only after the compile has succeeded.
                setReferences();
            }
            catch (ReportException ex)
            {
                // On failure the function goes back to the unverified state and keeps the
                // exception, so later calls rethrow it at the top of verify().
                valueType = -1;
                formulaTree = null;
                verifyError = ex;
                throw;
            }
            catch (RuntimeException ex)
            {
                valueType = -1;
                formulaTree = null;
                verifyError = ex;
                throw;
            }
        }

        /// <summary>
        /// Setting the same text, or null when the text is already null, is a no-op and keeps the
        /// cached verification. Any other value invalidates it. The parameter list is left until
        /// the next setFormulaTree.
        /// </summary>
        public virtual void setFormula(string formula)
        {
            if (formula != null)
            {
                if (String.instancehelper_equals(formula, this.formula))
                {
                    return;
                }
            }
            else if (this.formula == null)
            {
                return;
            }
            this.formula = formula;
            optimized = false;
            formulaTree = null;
            valueType = -1;
            verifyError = null;
        }

        public virtual int getValueType()
        {
            return valueType;
        }

        public virtual string getFormula()
        {
            return formula;
        }

        public virtual string getDescription()
        {
            return description;
        }

        public virtual void setDescription(string description)
        {
            this.description = description;
        }

        public virtual Evaluable getFormulaTree()
        {
            return formulaTree;
        }

        public virtual int getSyntax()
        {
            return syntax;
        }

        public virtual bool isOptimized()
        {
            return optimized;
        }

        public virtual void setOptimized()
        {
            optimized = true;
        }

        /// <summary>
        /// Created on first access. After clearLocalVariables() the next call returns a fresh,
        /// empty map.
        /// </summary>
        public virtual VariableMap getLocalVariables()
        {
            if (localVariables == null)
            {
                localVariables = new VariableMap();
            }
            return localVariables;
        }

        public virtual void clearLocalVariables()
        {
            localVariables = null;
        }

        /// <summary>
        /// Gets a new function from registry.CreateFunction and copies the state into it. The tree
        /// is shared rather than rebuilt, and local variables go into a new map holding the same
        /// VariableNode objects. valueType is copied but verifyError is not, and neither reference
        /// tracker is copied.
        /// </summary>
        public virtual UserFunction duplicate(string name)
        {
            registry.GetReferenceTracker().SetLocaleName(name);
            FormulaUserFunction copy = registry.CreateFunction(name, syntax);
            copy.description = description;
            copy.formulaTree = formulaTree;
            copy.formula = formula;
            if (localVariables != null)
            {
                copy.localVariables = new VariableMap();
                Iterator enumerator = localVariables.values().iterator();
                while (enumerator.hasNext())
                {
                    cytanor.report.formula.ast.VariableNode variable = (cytanor.report.formula.ast.VariableNode)enumerator.next();
                    copy.localVariables.AddVariable(variable);
                }
            }
            copy.name = name;
            copy.optimized = optimized;
            copy.parameterDescriptions = new ArrayList(parameterDescriptions);
            copy.registry = registry;
            copy.valueType = valueType;
            return copy;
        }

        public virtual void remove()
        {
            registry.RemoveFunction(this);
        }

        public virtual void rename(string newName)
        {
            registry.GetReferenceTracker().SetLocaleName(newName);
            // The registry is told of the rename while the name field still holds the old name;
            // the field is updated afterwards.
            registry.TrackReference(name, newName, this);
            name = newName;
        }

        public virtual int GetBufferSize()
        {
            return bufferSize;
        }

        /// <summary>
        /// Every tag needs a 'value' attribute; without one, an error is logged and nothing else
        /// happens. The tag name is looked up as a UserFunctionTag, and an unknown name makes
        /// valueOf throw IllegalArgumentException, which logs an error. No child parser is ever
        /// returned.
        /// </summary>
        public virtual NodeParser parseElement(XMLTag group, string tag, Attributes atts, Map parserMap)
        {
            try
            {
                string value = atts.getValue("value");
                if (value == null)
                {
                    BaseUtils.error(new StringBuilder().append("No attribute 'value' for <").append(tag).append(">").toString());
                    return null;
                }
                UserFunctionTag userFunctionTag = UserFunctionTag.valueOf(tag);
                switch (UserFunctionTagSwitchMap.switchMap[userFunctionTag.ordinal()])
                {
                    // The ShortName tag is accepted but its value is ignored.
                    case 1:
                        break;
                    case 2:
                        name = value;
                        break;
                    case 3:
                        // Syntax is first reset to 1001, which an empty value keeps. A numeric
                        // value sets it directly, so "1002" gives 1002. A non-numeric value logs a
                        // warning and is read with Boolean.valueOf: "true" gives 1002, while "yes"
                        // stays at 1001.
                        setSyntax(1001);
                        if (String.instancehelper_length(value) > 0)
                        {
                            try
                            {
                                setSyntax(Integer.parseInt(value));
                            }
                            catch (NumberFormatException ex)
                            {
                                BaseUtils.warning(ex);
                                bool flag = Boolean.valueOf(value).booleanValue();
                                if (flag)
                                {
                                    setSyntax(1002);
                                }
                            }
                        }
                        break;
                    case 4:
                        description = value;
                        break;
                }
            }
            catch (IllegalArgumentException)
            {
                BaseUtils.error(new StringBuilder().append("Unknown Tag for <Userfunction>: <").append(tag).append(">").toString());
                return null;
            }
            return null;
        }

        public virtual void parseText(string text, Map parserMap)
        {
            // Assigns the text directly, so unlike setFormula it does not clear a cached tree or
            // value type.
            formula = text;
        }

        public virtual void parseEndElement(XMLTag group, string tag, Map parserMap)
        {
        }

        /// <summary>
        /// Returns false, so this parser works with element and text callbacks; parseDOM and
        /// parseEndElement do nothing.
        /// </summary>
        public virtual bool isDOMParser()
        {
            return false;
        }

        public virtual void parseDOM(Node node, Map parserMap)
        {
        }

        /// <summary>
        /// The four holder methods below forward to referenceHolders, which tracks the objects that
        /// refer to this function.
        /// </summary>
        public virtual void addReferenceHolder(ReferenceHolder holder)
        {
            referenceHolders.addReferenceHolder(holder);
        }

        public virtual void removeReferenceHolder(ReferenceHolder holder)
        {
            referenceHolders.removeReferenceHolder(holder);
        }

        public virtual int getReferenceHolderCount()
        {
            return referenceHolders.getReferenceHolderCount();
        }

        public virtual ReferenceHolder[] getReferenceHolders()
        {
            return referenceHolders.getReferenceHolders();
        }

        public virtual int getRealReferenceCount()
        {
            return referenceHolders.getRealReferenceCount();
        }

        /// <summary>
        /// The referenced-object methods forward to referencedObjects, which resetReferences()
        /// clears before each recompile.
        /// </summary>
        public virtual void addReferencedObject(ReferencedObject reference)
        {
            referencedObjects.addReferencedObject(reference);
        }

        public virtual void removeReferencedObject(ReferencedObject reference)
        {
            referencedObjects.removeReferencedObject(reference);
        }

        public virtual int getReferencedObjectCount()
        {
            return referencedObjects.getReferencedObjectCount();
        }

        public virtual ReferencedObject[] getReferencedObjects()
        {
            return referencedObjects.getReferencedObjects();
        }

        public virtual int getRealReferencedObjectCount()
        {
            return referencedObjects.getRealReferencedObjectCount();
        }

        /// <summary>
        /// Maps verify's outcome to a state. A parser error without a token becomes
        /// DependingErrorState, and one with a token becomes ErrorState. Any other ReportException
        /// becomes ErrorState, and RuntimeExceptions are not caught here.
        /// </summary>
        public virtual Validity validate()
        {
            try
            {
                verify();
                return new Validity(Validity.States.ValidState, null);
            }
            catch (FormulaParserException ex)
            {
                FormulaParserException ex2 = ex;
                if (ex2.getToken() == null)
                {
                    return new Validity(Validity.States.DependingErrorState, ex2);
                }
                return new Validity(Validity.States.ErrorState, ex2);
            }
            catch (ReportException ex3)
            {
                ReportException ex4 = ex3;
                return new Validity(Validity.States.ErrorState, ex4);
            }
        }

        /// <summary>
        /// Enum-style type with four fixed instances. Their names are the tag names that
        /// parseElement passes to valueOf, and their ordinals run from 0 to 3 in declaration order.
        /// </summary>
        [System.Serializable]
        public sealed class UserFunctionTag : java.lang.Enum
        {
            internal static UserFunctionTag DescriptionTag;
            internal static UserFunctionTag NameTag;
            internal static UserFunctionTag BasicSyntaxTag;
            internal static UserFunctionTag ShortNameTag;
            private static UserFunctionTag[] allValues;

            public static UserFunctionTag valueOf(string name)
            {
                return (UserFunctionTag)java.lang.Enum.valueOf(ClassLiteral<UserFunctionTag>.Value, name);
            }

            private UserFunctionTag(string str, int i) : base(str, i)
            {
                System.GC.KeepAlive(this);
            }

            public static UserFunctionTag[] values()
            {
                // Returns a copy, so a caller that changes the array does not alter allValues.
                return (UserFunctionTag[])allValues.Clone();
            }

            static UserFunctionTag()
            {
                DescriptionTag = new UserFunctionTag("Description", 0);
                NameTag = new UserFunctionTag("Name", 1);
                BasicSyntaxTag = new UserFunctionTag("BasicSyntax", 2);
                ShortNameTag = new UserFunctionTag("ShortName", 3);
                allValues = new UserFunctionTag[]
                {
                    DescriptionTag,
                    NameTag,
                    BasicSyntaxTag,
                    ShortNameTag
                };
            }

            public static UserFunctionTag DescriptionItem
            {
                get { return DescriptionTag; }
            }

            public static UserFunctionTag NameItem
            {
                get { return NameTag; }
            }

            public static UserFunctionTag BasicSyntaxItem
            {
                get { return BasicSyntaxTag; }
            }

            public static UserFunctionTag ShortNameItem
            {
                get { return ShortNameTag; }
            }

            [System.Serializable]
            public enum __Enum
            {
                Description,
                Name,
                BasicSyntax,
                ShortName
            }
        }

        /// <summary>
        /// Maps each tag's ordinal to the case number used in parseElement's switch: ShortName 1,
        /// Name 2, BasicSyntax 3 and Description 4.
        /// </summary>
        internal sealed class UserFunctionTagSwitchMap : java.lang.Object
        {
            internal static int[] switchMap;

            static UserFunctionTagSwitchMap()
            {
                // The array is sized from values(), so an ordinal with no assignment keeps 0,
                // which matches no case in parseElement.
                switchMap = new int[UserFunctionTag.values().Length];
                try
                {
                    switchMap[UserFunctionTag.ShortNameTag.ordinal()] = 1;
                }
                catch (NoSuchFieldError)
                {
                }
                try
                {
                    switchMap[UserFunctionTag.NameTag.ordinal()] = 2;
                }
                catch (NoSuchFieldError)
                {
                }
                try
                {
                    switchMap[UserFunctionTag.BasicSyntaxTag.ordinal()] = 3;
                }
                catch (NoSuchFieldError)
                {
                }
                try
                {
                    switchMap[UserFunctionTag.DescriptionTag.ordinal()] = 4;
                }
                catch (NoSuchFieldError)
                {
                }
            }
        }
    }
}
