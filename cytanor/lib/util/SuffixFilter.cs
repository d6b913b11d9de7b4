namespace cytanor.lib.util
{
    /// <summary>
    /// File filter that accepts directories and the files whose name ends with one of the given
    /// suffixes, compared without regard to case; the description names the filter for display.
    /// </summary>
    public class SuffixFilter : global::java.lang.Object, global::java.io.FileFilter
    {
        private readonly string[] suffixes;

        private readonly string description;

        public SuffixFilter(string[] suffixes, string description)
        {
            this.suffixes = new string[suffixes == null ? 0 : suffixes.Length];
            for (int i = 0; i < this.suffixes.Length; i++)
            {
                this.suffixes[i] = suffixes[i].ToLowerInvariant();
            }
            this.description = description;
        }

        public virtual bool accept(global::java.io.File file)
        {
            if (file.isDirectory())
            {
                return true;
            }
            string name = file.getName().ToLowerInvariant();
            foreach (string suffix in suffixes)
            {
                if (name.EndsWith(suffix, System.StringComparison.Ordinal))
                {
                    return true;
                }
            }
            return false;
        }

        public virtual string getDescription()
        {
            return description;
        }
    }
}
