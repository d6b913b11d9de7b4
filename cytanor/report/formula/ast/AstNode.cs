/*
 * Abstract base for every node of a report formula syntax tree. It holds the node's source span
 * and leaves evaluation, value typing, context checks, SQL translation and child listing to
 * subclasses. optimize first calls Reduce to get a simplified node, then has that node build the
 * Evaluable. The CollectNodes helpers let subclasses gather child nodes into a list. Serialization
 * hands the whole object to IKVM's Java-style serialization.
 */
using System;
using System.Runtime.Serialization;
using IKVM.Attributes;
using cytanor.report.formula;

namespace cytanor.report.formula.ast {

    [Serializable]
    [SourceFile("SourceFile")]
    [Implements(new String[]{"cytanor.report.formula.ast.e","java.io.Serializable"})]
    public abstract class AstNode : java.lang.Object, IAstNode, Evaluable, java.io.Serializable.__Interface, ISerializable {
        // Span in the formula source that this node came from. It stays null when the
        // parameterless constructor is used and setPosition is never called.
        private SourceSpan position;
        [IKVM.Attributes.LineNumberTable(37)]
        public virtual SourceSpan getPosition() => position;

        [IKVM.Attributes.LineNumberTable(new byte[]{159, 131, 98, 104})]
        public virtual void setPosition(SourceSpan position) => this.position = position;
        
        [IKVM.Attributes.HideFromJava()]
        public abstract int getValueType(cytanor.report.formula.IFormulaRuntimeContext p0);
        
        [IKVM.Attributes.HideFromJava()]
        public abstract Object Evaluate(cytanor.report.formula.IFormulaRuntimeContext p0);
        
        [IKVM.Attributes.HideFromJava()]
        public abstract void checkContext(cytanor.report.formula.IFormulaRuntimeContext p0, int p1);
        
        [IKVM.Attributes.HideFromJava()]
        public abstract int getEvaluateTime(cytanor.report.formula.IFormulaRuntimeContext p0);
        
        [IKVM.Attributes.HideFromJava()]
        public abstract String toSql(cytanor.report.formula.IFormulaRuntimeContext p0, cytanor.report.database.sql.SqlSyntax p1, bool p2, bool p3);
        
        [IKVM.Attributes.HideFromJava()]
        public abstract void setReferencing(cytanor.report.formula.IFormulaRuntimeContext p0);
        
        [IKVM.Attributes.HideFromJava()]
        public abstract IAstNode[] GetChildren();

        [IKVM.Attributes.LineNumberTable(new byte[]{159, 129, 130, 105, 142})]
        [IKVM.Attributes.Signature("(Ljava/lang/Object;Ljava/util/List<Lcom/solrivik/report/formula/ast/e;>;)V")]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual void CollectNodes(Object value, java.util.List nodes) {
            // Only IAstNode values are added, so null and non-node values are skipped. An instance
            // already in the list is added again.
            if (value is IAstNode) {
                nodes.add((IAstNode)value);
            }
        }
        
        [IKVM.Attributes.LineNumberTable(new byte[]{159, 126, 98, 100, 130, 112, 41, 167})]
        [IKVM.Attributes.Signature("([Ljava/lang/Object;Ljava/util/List<Lcom/solrivik/report/formula/ast/e;>;)V")]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual void CollectNodes(Object[] values, java.util.List nodes) {
            // A null array leaves the list unchanged instead of throwing.
            if (values == null) {
                return;
            }
            Object[] items = values;
            // Each element goes through the single-value overload, so {node, "x", null} adds only
            // node. Because that overload is virtual, a subclass override also applies here.
            foreach (Object value in items) {
                CollectNodes(value, nodes);
            }
        }

        [IKVM.Attributes.ModifiersAttribute(Modifiers.Abstract)]
        [IKVM.Attributes.Throws(new String[]{"cytanor.report.ReportException"})]
        internal abstract Evaluable CreateEvaluable(cytanor.report.formula.IFormulaRuntimeContext context);

        // CreateEvaluable is called on the node Reduce returns, not on this node, so the reduced
        // form decides the Evaluable. Either step may throw ReportException.
        [IKVM.Attributes.LineNumberTable(78)]
        [IKVM.Attributes.Throws(new String[]{"cytanor.report.ReportException"})]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Evaluable optimize(cytanor.report.formula.IFormulaRuntimeContext formula) => Reduce().CreateEvaluable(formula);
        
        // Returns the node that takes this one's place when an Evaluable is built.
        [IKVM.Attributes.ModifiersAttribute(Modifiers.Abstract)]
        internal abstract AstNode Reduce();

        // Writes the object's fields into info through IKVM's serialization.
        [IKVM.Attributes.HideFromJava()]
        [System.Security.SecurityCritical()]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context) => ikvm.@internal.Serialization.writeObject(this, info);

        // The explicit interface member forwards to the protected virtual method, so subclass
        // overrides are honoured.
        [IKVM.Attributes.HideFromJava()]
        void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) { GetObjectData(info,context); }

        // Deserialization constructor that restores the fields written by GetObjectData.
        [IKVM.Attributes.HideFromJava()]
        protected AstNode(SerializationInfo info, StreamingContext context) => ikvm.@internal.Serialization.readObject(this, info);

        [IKVM.Attributes.LineNumberTable(new byte[]{159, 137, 98, 105})]
        public AstNode(){}

        [IKVM.Attributes.LineNumberTable(new byte[]{159, 135, 66, 105, 104})]
        public AstNode(SourceSpan position) {
            this.position = position;
        }
    }
}
