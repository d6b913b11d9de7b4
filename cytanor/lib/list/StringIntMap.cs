namespace cytanor.lib.list
{
    /// <summary>
    /// Map from strings to int values without boxing; like CharIntMap, a missing key gives
    /// NULL_VAL.
    /// </summary>
    public class StringIntMap : java.lang.Object
    {
        public const int NULL_VAL = -1;

        private readonly System.Collections.Generic.Dictionary<string, int> map = new System.Collections.Generic.Dictionary<string, int>();

        public StringIntMap()
        {
        }

        /// <summary>
        /// Returns the value of the key, or NULL_VAL when the key is not in the map.
        /// </summary>
        public virtual int get(string key)
        {
            return (key != null && map.TryGetValue(key, out int value)) ? value : NULL_VAL;
        }

        /// <summary>
        /// Sets the value of the key and returns the previous value, or NULL_VAL.
        /// </summary>
        public virtual int put(string key, int value)
        {
            int old = get(key);
            map[key] = value;
            return old;
        }
    }
}
