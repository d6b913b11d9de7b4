/*
 * Extends the token reader so that token 120 is followed by a boolean flag: a false flag stops
 * loading with a ViewerException saying the report was removed from the server cache, and
 * otherwise the token goes on to the base loader.
 */
namespace cytanor.viewer
{
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class CachedReportLoader : TokenReader
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(8)]
        public CachedReportLoader()
            : base()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 140, 162, 102, 104, 100, 177
        })]
        protected internal override bool load(int token)
        {
            if (token == 120)
            {

                // The flag is read only for token 120.
                int i = (readBoolean() ? 1 : 0);
                if (i == 0)
                {
                    string text = "The report has been removed from the server cache. This message should not be visible.";
                    throw new ViewerException(text);
                }
            }
            // Reached for every token except 120 with a false flag, which throws instead.
            return base.load(token);
        }
    }
}
