/*
 * Holds a message and a progress value that are fixed in the constructor, plus an optional list of
 * link strings set later through setHrefs. getHrefs returns null until setHrefs has been called.
 */
namespace cytanor.plugin.veto
{
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class VetoStatus : global::java.lang.Object
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 137, 162, 105, 104, 104
        })]
        public VetoStatus(string message, int progress) : base()
        {
            this.message = message;
            // Stored exactly as given, with no range check.
            this.progress = progress;
        }

        [global::IKVM.Attributes.LineNumberTable(41)]
        public virtual string getMessage()
        {
            return this.message;
        }

        [global::IKVM.Attributes.LineNumberTable(49)]
        public virtual int getProgress()
        {
            return this.progress;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("(Ljava/util/List<Ljava/lang/String;>;)V")]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 134, 98, 104
        })]
        public virtual void setHrefs(global::java.util.List hrefs)
        {
            // The caller's list reference is kept rather than copied, so later changes to that
            // list show through getHrefs.
            this.hrefs = hrefs;
        }

        [global::IKVM.Attributes.Signature("()Ljava/util/List<Ljava/lang/String;>;")]
        [global::IKVM.Attributes.LineNumberTable(57)]
        public virtual global::java.util.List getHrefs()
        {
            return this.hrefs;
        }

        private int progress;

        private string message;

        [global::IKVM.Attributes.Signature("Ljava/util/List<Ljava/lang/String;>;")]
        private global::java.util.List hrefs;
    }
}
