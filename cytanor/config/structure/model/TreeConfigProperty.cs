/*
 * Describes a config entry whose value is a tree of TreeConfigPropertyNode objects. The root node
 * is passed to ConfigProperty as the entry's value. The type string is prefixed with "Tree", and
 * the class adds no fields or methods of its own.
 */
namespace cytanor.config.structure.model
{
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    [global::cytanor.annotations.JsonData(new object[]
    {
        (byte) 64,
        "Lcom/solrivik/annotations/JsonData;"
    })]
    public class TreeConfigProperty : global::cytanor.config.structure.model.ConfigProperty
    {
        // The root node becomes the base value, so it is read back through ConfigProperty. A type
        // of "Check" is stored as "TreeCheck", and the placeholder is always null.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 136, 66, 127, 13
        })]
        public TreeConfigProperty(int sortid,
            [global::IKVM.Attributes.DynamicAnnotation(new object[]
            {
                (byte) 64,
                "Ljavax/annotation/Nonnull;"
            })]
            string key,
            [global::IKVM.Attributes.DynamicAnnotation(new object[]
            {
                (byte) 64,
                "Ljavax/annotation/Nonnull;"
            })]
            string type,
            string label,
            string tooltip,
            [global::IKVM.Attributes.DynamicAnnotation(new object[]
            {
                (byte) 64,
                "Ljavax/annotation/Nonnull;"
            })]
            global::cytanor.config.structure.model.TreeConfigPropertyNode root)
            : base(sortid, key,
                new global::java.lang.StringBuilder().append("Tree").append(type).toString(), label, root,
                tooltip, null)
        {
        }
    }
}
