// Stand-in for java.util.Properties: the minimum java.sql needs until the util group's Properties lands.
namespace java.util
{
    public partial class Properties : Hashtable
    {
        public Properties() { }
        public virtual string getProperty(string key) => get(key) as string;
        public virtual object setProperty(string key, string value) => put(key, value);
    }
}
