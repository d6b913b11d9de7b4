/*
 * Describes a config entry whose value is picked from a fixed list of options. The stored type
 * string is always "Select" followed by the caller's type. Both the options list and the rest of
 * the entry are fixed at construction.
 */
namespace cytanor.config.structure.model
{
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    [global::cytanor.annotations.JsonData(new object[]
    {
        (byte) 64,
        "Lcom/solrivik/annotations/JsonData;"
    })]
    public class SelectConfigProperty : global::cytanor.config.structure.model.ConfigProperty
    {
        // List of LocalizedKey options, kept as the caller's own list object, so later changes to
        // that list show through getOptions.
        [global::IKVM.Attributes.Signature("Ljava/util/List<Lcom/solrivik/config/structure/model/LocalizedKey;>;")]
        private global::java.util.List options;

        // Builds the base type by prefixing "Select", so a type of "Box" is stored as "SelectBox".
        // The base placeholder is always null, since this constructor takes no placeholder.
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature(
            "(ILjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/Object;Ljava/lang/String;Ljava/util/List<Lcom/solrivik/config/structure/model/LocalizedKey;>;)V")]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 135, 98, 127, 13, 105
        })]
        public SelectConfigProperty(int sortid,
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
            object value,
            string tooltip,
            [global::IKVM.Attributes.DynamicAnnotation(new object[]
            {
                (byte) 64,
                "Ljavax/annotation/Nonnull;"
            })]
            global::java.util.List options)
            : base(sortid, key,
                new global::java.lang.StringBuilder().append("Select").append(type).toString(), label, value,
                tooltip, null)
        {
            this.options = options;
        }

        // Returns the same list object that was stored, not a copy.
        [global::IKVM.Attributes.Signature("()Ljava/util/List<Lcom/solrivik/config/structure/model/LocalizedKey;>;")]
        [global::IKVM.Attributes.LineNumberTable(39)]
        public virtual global::java.util.List getOptions()
        {
            return options;
        }
    }
}
