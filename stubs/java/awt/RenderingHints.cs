// Stand-in for java.awt.RenderingHints: the hint keys and values, and a map of them.
using global::System.Collections.Generic;

namespace java.awt
{
    public partial class RenderingHints : java.lang.Object, java.util.Map, java.lang.Cloneable.__Interface
    {
        public abstract partial class Key : java.lang.Object
        {
            private readonly int privatekey;
            /// <summary>
            /// No check for a second key of the same class and number; java.awt.RenderingHints.Key
            /// throws IllegalArgumentException for such a duplicate.
            /// </summary>
            protected Key(int privatekey) { this.privatekey = privatekey; }
            public abstract bool isCompatibleValue(object val);
            protected int intKey() => privatekey;
            public sealed override int hashCode() => base.hashCode();
            public sealed override bool equals(object o) => ReferenceEquals(this, o);
        }

        internal sealed class HintKey : Key
        {
            private readonly string desc;
            internal HintKey(int k, string desc) : base(k) { this.desc = desc; }
            public override bool isCompatibleValue(object val) => val is HintValue v && v.key == this;
            public override string toString() => desc;
        }
        internal sealed class HintValue : java.lang.Object
        {
            internal readonly Key key; private readonly string desc;
            internal HintValue(Key key, string desc) { this.key = key; this.desc = desc; }
            public override string toString() => desc;
        }

        public static readonly Key KEY_ANTIALIASING = new HintKey(0, "Global antialiasing enable key");
        public static readonly object VALUE_ANTIALIAS_ON = new HintValue(KEY_ANTIALIASING, "Antialiased rendering mode"), VALUE_ANTIALIAS_OFF = new HintValue(KEY_ANTIALIASING, "Nonantialiased rendering mode"), VALUE_ANTIALIAS_DEFAULT = new HintValue(KEY_ANTIALIASING, "Default antialiasing rendering mode");
        public static readonly Key KEY_RENDERING = new HintKey(1, "Global rendering quality key");
        public static readonly object VALUE_RENDER_SPEED = new HintValue(KEY_RENDERING, "Fastest rendering methods"), VALUE_RENDER_QUALITY = new HintValue(KEY_RENDERING, "Highest quality rendering methods"), VALUE_RENDER_DEFAULT = new HintValue(KEY_RENDERING, "Default rendering methods");
        public static readonly Key KEY_DITHERING = new HintKey(2, "Dithering quality key");
        public static readonly object VALUE_DITHER_DISABLE = new HintValue(KEY_DITHERING, "Nondithered rendering mode"), VALUE_DITHER_ENABLE = new HintValue(KEY_DITHERING, "Dithered rendering mode"), VALUE_DITHER_DEFAULT = new HintValue(KEY_DITHERING, "Default dithering mode");
        public static readonly Key KEY_TEXT_ANTIALIASING = new HintKey(3, "Text-specific antialiasing enable key");
        public static readonly object VALUE_TEXT_ANTIALIAS_ON = new HintValue(KEY_TEXT_ANTIALIASING, "Antialiased text mode"), VALUE_TEXT_ANTIALIAS_OFF = new HintValue(KEY_TEXT_ANTIALIASING, "Nonantialiased text mode"), VALUE_TEXT_ANTIALIAS_DEFAULT = new HintValue(KEY_TEXT_ANTIALIASING, "Default antialiasing text mode"),
            VALUE_TEXT_ANTIALIAS_GASP = new HintValue(KEY_TEXT_ANTIALIASING, "gasp antialiasing text mode"), VALUE_TEXT_ANTIALIAS_LCD_HRGB = new HintValue(KEY_TEXT_ANTIALIASING, "LCD HRGB antialiasing text mode"), VALUE_TEXT_ANTIALIAS_LCD_HBGR = new HintValue(KEY_TEXT_ANTIALIASING, "LCD HBGR antialiasing text mode"),
            VALUE_TEXT_ANTIALIAS_LCD_VRGB = new HintValue(KEY_TEXT_ANTIALIASING, "LCD VRGB antialiasing text mode"), VALUE_TEXT_ANTIALIAS_LCD_VBGR = new HintValue(KEY_TEXT_ANTIALIASING, "LCD VBGR antialiasing text mode");
        /// <summary>
        /// No value is accepted for this key here, since no HintValue names it; Java's key takes
        /// Integer contrasts from 100 to 250.
        /// </summary>
        public static readonly Key KEY_TEXT_LCD_CONTRAST = new HintKey(4, "Text-specific LCD contrast key");
        public static readonly Key KEY_FRACTIONALMETRICS = new HintKey(5, "Fractional metrics enable key");
        public static readonly object VALUE_FRACTIONALMETRICS_OFF = new HintValue(KEY_FRACTIONALMETRICS, "Integer text metrics mode"), VALUE_FRACTIONALMETRICS_ON = new HintValue(KEY_FRACTIONALMETRICS, "Fractional text metrics mode"), VALUE_FRACTIONALMETRICS_DEFAULT = new HintValue(KEY_FRACTIONALMETRICS, "Default fractional text metrics mode");
        public static readonly Key KEY_INTERPOLATION = new HintKey(6, "Image interpolation method key");
        public static readonly object VALUE_INTERPOLATION_NEAREST_NEIGHBOR = new HintValue(KEY_INTERPOLATION, "Nearest Neighbor image interpolation mode"), VALUE_INTERPOLATION_BILINEAR = new HintValue(KEY_INTERPOLATION, "Bilinear image interpolation mode"), VALUE_INTERPOLATION_BICUBIC = new HintValue(KEY_INTERPOLATION, "Bicubic image interpolation mode");
        public static readonly Key KEY_ALPHA_INTERPOLATION = new HintKey(7, "Alpha blending interpolation method key");
        public static readonly object VALUE_ALPHA_INTERPOLATION_SPEED = new HintValue(KEY_ALPHA_INTERPOLATION, "Fastest alpha blending methods"), VALUE_ALPHA_INTERPOLATION_QUALITY = new HintValue(KEY_ALPHA_INTERPOLATION, "Highest quality alpha blending methods"), VALUE_ALPHA_INTERPOLATION_DEFAULT = new HintValue(KEY_ALPHA_INTERPOLATION, "Default alpha blending methods");
        public static readonly Key KEY_COLOR_RENDERING = new HintKey(8, "Color rendering quality key");
        public static readonly object VALUE_COLOR_RENDER_SPEED = new HintValue(KEY_COLOR_RENDERING, "Fastest color rendering mode"), VALUE_COLOR_RENDER_QUALITY = new HintValue(KEY_COLOR_RENDERING, "Highest quality color rendering mode"), VALUE_COLOR_RENDER_DEFAULT = new HintValue(KEY_COLOR_RENDERING, "Default color rendering mode");
        public static readonly Key KEY_STROKE_CONTROL = new HintKey(9, "Stroke normalization control key");
        public static readonly object VALUE_STROKE_DEFAULT = new HintValue(KEY_STROKE_CONTROL, "Default stroke normalization"), VALUE_STROKE_NORMALIZE = new HintValue(KEY_STROKE_CONTROL, "Normalize strokes for consistent rendering"), VALUE_STROKE_PURE = new HintValue(KEY_STROKE_CONTROL, "Pure stroke conversion for accurate paths");
        public static readonly Key KEY_RESOLUTION_VARIANT = new HintKey(10, "Global image resolution variant key");
        public static readonly object VALUE_RESOLUTION_VARIANT_DEFAULT = new HintValue(KEY_RESOLUTION_VARIANT, "Choose image resolutions based on a default heuristic");

        private Dictionary<object, object> hintmap = new Dictionary<object, object>();

        /// <summary>
        /// Only entries of another RenderingHints are copied; any other Map, which Java copies, is
        /// ignored.
        /// </summary>
        public RenderingHints(java.util.Map init) { if (init is RenderingHints rh) foreach (var kv in rh.hintmap) hintmap[kv.Key] = kv.Value; }
        public RenderingHints(Key key, object value) { if (key != null) put(key, value); }

        public virtual int size() => hintmap.Count;
        public virtual bool isEmpty() => hintmap.Count == 0;
        public virtual bool containsKey(object key) => hintmap.ContainsKey((Key)key);
        public virtual bool containsValue(object value) => hintmap.ContainsValue(value);
        /// <summary>
        /// A null key makes the Dictionary throw ArgumentNullException, where Java's get returns
        /// null and containsKey returns false.
        /// </summary>
        public virtual object get(object key) => hintmap.TryGetValue((Key)key, out var v) ? v : null;
        public virtual object put(object key, object value)
        {
            if (!((Key)key).isCompatibleValue(value)) throw new java.lang.IllegalArgumentException(value + " incompatible with " + key);
            var old = get(key); hintmap[key] = value; return old;
        }
        public virtual void add(RenderingHints hints) { foreach (var kv in hints.hintmap) hintmap[kv.Key] = kv.Value; }
        public virtual void clear() => hintmap.Clear();
        public virtual object remove(object key) { var old = get(key); hintmap.Remove(key); return old; }
        public virtual void putAll(java.util.Map m)
        {
            for (java.util.Iterator it = m.entrySet().iterator(); it.hasNext();)
            {
                var e = (java.util.Map.Entry)it.next();
                put(e.getKey(), e.getValue());
            }
        }
        /// <summary>
        /// keySet, values and entrySet return copies, so later changes do not show in them and
        /// removals through them do not reach the hints, unlike Java's keySet and values, which are
        /// live views.
        /// </summary>
        public virtual java.util.Set keySet() => snapshot().keySet();
        public virtual java.util.Collection values() => snapshot().values();
        public virtual java.util.Set entrySet() => snapshot().entrySet();
        private java.util.HashMap snapshot()
        {
            var m = new java.util.HashMap();
            foreach (var kv in hintmap) m.put(kv.Key, kv.Value);
            return m;
        }
        internal IEnumerable<KeyValuePair<object, object>> Entries => hintmap;
        public override object clone() { var r = (RenderingHints)MemberwiseClone(); r.hintmap = new Dictionary<object, object>(hintmap); return r; }
        /// <summary>
        /// Only another RenderingHints can be equal; Java also equals any Map holding the same
        /// entries.
        /// </summary>
        public override bool equals(object o) => o is RenderingHints r && r.hintmap.Count == hintmap.Count && global::System.Linq.Enumerable.All(hintmap, kv => r.hintmap.TryGetValue(kv.Key, out var v) && Equals(v, kv.Value));
        public override int hashCode() { int h = 0; foreach (var kv in hintmap) h += kv.Key.GetHashCode() ^ (kv.Value?.GetHashCode() ?? 0); return h; }
        /// <summary>
        /// Java returns just the map's text, {key=value, ...}, without this class name and hash
        /// prefix.
        /// </summary>
        public override string toString() => getClass().getName() + "@" + java.lang.Integer.toHexString(hashCode()) + " hints={" + string.Join(", ", global::System.Linq.Enumerable.Select(hintmap, kv => kv.Key + "=" + kv.Value)) + "}";
    }
}
