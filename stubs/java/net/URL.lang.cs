// Stand-in piece (lang group) for java.net.URL until the io group's lands: file URLs for resources and code sources.
namespace java.net
{
    public sealed partial class URL : java.lang.Object
    {
        private readonly string langSpec;
        public URL(string spec) { langSpec = spec; }
        public string toExternalForm() => langSpec;
        public override string toString() => langSpec;
        public java.io.InputStream openStream() => java.io.InputStream.__fromStream(global::System.IO.File.OpenRead(new global::System.Uri(langSpec).LocalPath));
    }
}
