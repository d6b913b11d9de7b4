/*
 * Describes a config entry for choosing a file, or a folder when isDirectory is set, with a
 * default path, a base path and a filter array added to what ConfigProperty holds. The constructor
 * sets these once and the getters only return them.
 */
namespace cytanor.config.structure.model
{
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    [global::cytanor.annotations.JsonData(new object[]
    {
        (byte) 64,
        "Lcom/solrivik/annotations/JsonData;"
    })]
    public class FileConfigProperty : global::cytanor.config.structure.model.ConfigProperty
    {
        private string defaultPath;

        private string basePath;

        // Kept as given. getFilter returns this same array, so changes made through it show in the
        // property; null is allowed.
        private string[] filter;

        // A file property, or with isDirectory a folder property.
        public FileConfigProperty(int sortid, string key, bool isDirectory, string label, object value, string tooltip, string placeholder, string[] filter, string defaultPath, string basePath)
            : base(sortid, key, isDirectory ? DIRECTORY : FILE, label, value, tooltip, placeholder)
        {
            // The base constructor has already run with FILE or DIRECTORY chosen from isDirectory,
            // before these fields are set.
            this.filter = filter;
            this.defaultPath = defaultPath;
            this.basePath = basePath;
        }
        [global::IKVM.Attributes.LineNumberTable(44)]
        public virtual string getBasePath()
        {
            return basePath;
        }

        [global::IKVM.Attributes.LineNumberTable(52)]
        public virtual string getDefaultPath()
        {
            return defaultPath;
        }

        [global::IKVM.Attributes.LineNumberTable(60)]
        public virtual string[] getFilter()
        {
            return filter;
        }
    }
}
