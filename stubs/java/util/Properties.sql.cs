// Stand-in for java.util.Properties: the minimum java.sql needs until the util group's Properties lands.
namespace java.util
{
    public partial class Properties : java.lang.Object
    {
        private readonly global::System.Collections.Generic.Dictionary<string, string> sqlValues = new global::System.Collections.Generic.Dictionary<string, string>();
        public Properties() { }
        public virtual string getProperty(string key) => sqlValues.TryGetValue(key, out var v) ? v : null;
        public virtual object setProperty(string key, string value) { sqlValues.TryGetValue(key, out var old); sqlValues[key] = value; return old; }
    }
}
