// Stand-in for java.awt.color.ColorSpace, ICC_ColorSpace, ICC_Profile and CMMException: sRGB, linear RGB, gray, CIEXYZ and a plain CMYK.
namespace java.awt.color
{
    public abstract partial class ColorSpace : java.lang.Object, java.io.Serializable.__Interface
    {
        public const int TYPE_XYZ = 0, TYPE_Lab = 1, TYPE_Luv = 2, TYPE_YCbCr = 3, TYPE_Yxy = 4, TYPE_RGB = 5, TYPE_GRAY = 6, TYPE_HSV = 7, TYPE_HLS = 8, TYPE_CMYK = 9, TYPE_CMY = 11;
        public const int CS_sRGB = 1000, CS_LINEAR_RGB = 1004, CS_CIEXYZ = 1001, CS_PYCC = 1002, CS_GRAY = 1003;
        private readonly int type, numComponents;
        private static readonly global::System.Collections.Generic.Dictionary<int, ColorSpace> instances = new();
        protected ColorSpace(int type, int numcomponents) { this.type = type; numComponents = numcomponents; }
        public static ColorSpace getInstance(int colorspace)
        {
            lock (instances)
            {
                if (instances.TryGetValue(colorspace, out var cs)) return cs;
                cs = colorspace switch
                {
                    CS_sRGB => new ICC_ColorSpace(ICC_Profile.getInstance(CS_sRGB)),
                    CS_LINEAR_RGB => new ICC_ColorSpace(ICC_Profile.getInstance(CS_LINEAR_RGB)),
                    CS_CIEXYZ => new ICC_ColorSpace(ICC_Profile.getInstance(CS_CIEXYZ)),
                    CS_GRAY => new ICC_ColorSpace(ICC_Profile.getInstance(CS_GRAY)),
                    CS_PYCC => new ICC_ColorSpace(ICC_Profile.getInstance(CS_PYCC)),
                    _ => throw new java.lang.IllegalArgumentException("Unknown color space")
                };
                instances[colorspace] = cs;
                return cs;
            }
        }
        public virtual bool isCS_sRGB() => this == getInstance(CS_sRGB);
        public abstract float[] toRGB(float[] colorvalue);
        public abstract float[] fromRGB(float[] rgbvalue);
        public abstract float[] toCIEXYZ(float[] colorvalue);
        public abstract float[] fromCIEXYZ(float[] colorvalue);
        public virtual int getType() => type;
        public virtual int getNumComponents() => numComponents;
        /// <summary>
        /// A bad index throws IndexOutOfRangeException for RGB, CMYK and XYZ, and gray names any
        /// index; Java throws IllegalArgumentException and also names Lab and other components.
        /// </summary>
        public virtual string getName(int idx) => type switch
        {
            TYPE_RGB => new[] { "Red", "Green", "Blue" }[idx], TYPE_GRAY => "Gray", TYPE_CMYK => new[] { "Cyan", "Magenta", "Yellow", "Black" }[idx],
            TYPE_XYZ => new[] { "X", "Y", "Z" }[idx], _ => "Unnamed color component(" + idx + ")"
        };
        public virtual float getMinValue(int component) => 0.0f;
        /// <summary>
        /// Always 1; Java's ICC_ColorSpace gives about 1.99997 as the maximum for CIEXYZ
        /// components.
        /// </summary>
        public virtual float getMaxValue(int component) => 1.0f;

        internal static float ToLinear(float c) => c <= 0.04045f ? c / 12.92f : (float)global::System.Math.Pow((c + 0.055) / 1.055, 2.4);
        internal static float FromLinear(float c) => c <= 0.0031308f ? c * 12.92f : (float)(1.055 * global::System.Math.Pow(c, 1 / 2.4) - 0.055);
    }

    public partial class ICC_ColorSpace : ColorSpace
    {
        private readonly ICC_Profile profile;
        public ICC_ColorSpace(ICC_Profile profile) : base(profile.getColorSpaceType(), profile.getNumComponents()) { this.profile = profile; }
        public virtual ICC_Profile getProfile() => profile;
        private static float Clamp(float v) => v < 0 ? 0 : v > 1 ? 1 : v;
        public override float[] toRGB(float[] c)
        {
            switch (profile.kind)
            {
                case ColorSpace.CS_sRGB: return new[] { c[0], c[1], c[2] };
                case ColorSpace.CS_LINEAR_RGB: return new[] { FromLinear(c[0]), FromLinear(c[1]), FromLinear(c[2]) };
                case ColorSpace.CS_GRAY: { float g = FromLinear(c[0]); return new[] { g, g, g }; }
                case ColorSpace.CS_CIEXYZ: return FromXYZ(c);
                // Plain formula without profile data, e.g. C 0.2, M 0, Y 0, K 0.5 gives R 0.4, G
                // 0.5, B 0.5; Java converts CMYK through the profile.
                case ICC_Profile.CMYK: return new[] { (1 - c[0]) * (1 - c[3]), (1 - c[1]) * (1 - c[3]), (1 - c[2]) * (1 - c[3]) };
                // PYCC and other kinds pass as clamped RGB, with a missing component repeating the
                // first; Java converts PYCC through its profile.
                default: return new[] { Clamp(c[0]), Clamp(c.Length > 1 ? c[1] : c[0]), Clamp(c.Length > 2 ? c[2] : c[0]) };
            }
        }
        public override float[] fromRGB(float[] rgb)
        {
            switch (profile.kind)
            {
                case ColorSpace.CS_sRGB: return new[] { rgb[0], rgb[1], rgb[2] };
                case ColorSpace.CS_LINEAR_RGB: return new[] { ToLinear(rgb[0]), ToLinear(rgb[1]), ToLinear(rgb[2]) };
                case ColorSpace.CS_GRAY: return new[] { 0.2125f * ToLinear(rgb[0]) + 0.7154f * ToLinear(rgb[1]) + 0.0721f * ToLinear(rgb[2]) };
                case ColorSpace.CS_CIEXYZ: return ToXYZ(rgb);
                case ICC_Profile.CMYK:
                    {
                        float k = 1 - global::System.Math.Max(rgb[0], global::System.Math.Max(rgb[1], rgb[2]));
                        if (k >= 1) return new[] { 0f, 0f, 0f, 1f };
                        return new[] { (1 - rgb[0] - k) / (1 - k), (1 - rgb[1] - k) / (1 - k), (1 - rgb[2] - k) / (1 - k), k };
                    }
                default: return new[] { rgb[0], rgb[1], rgb[2] };
            }
        }
        private static float[] ToXYZ(float[] rgb)
        {
            float r = ToLinear(rgb[0]), g = ToLinear(rgb[1]), b = ToLinear(rgb[2]);
            return new[] { 0.4360747f * r + 0.3850649f * g + 0.1430804f * b, 0.2225045f * r + 0.7168786f * g + 0.0606169f * b, 0.0139322f * r + 0.0971045f * g + 0.7141733f * b };
        }
        private static float[] FromXYZ(float[] x)
        {
            float r = 3.1338561f * x[0] - 1.6168667f * x[1] - 0.4906146f * x[2], g = -0.9787684f * x[0] + 1.9161415f * x[1] + 0.0334540f * x[2], b = 0.0719453f * x[0] - 0.2289914f * x[1] + 1.4052427f * x[2];
            return new[] { Clamp(FromLinear(Clamp(r))), Clamp(FromLinear(Clamp(g))), Clamp(FromLinear(Clamp(b))) };
        }
        public override float[] toCIEXYZ(float[] c) => ToXYZ(toRGB(c));
        public override float[] fromCIEXYZ(float[] c) => fromRGB(FromXYZ(c));
    }

    public partial class ICC_Profile : java.lang.Object, java.io.Serializable.__Interface
    {
        internal const int CMYK = -9;
        public const int CLASS_INPUT = 0, CLASS_DISPLAY = 1, CLASS_OUTPUT = 2, CLASS_DEVICELINK = 3, CLASS_COLORSPACECONVERSION = 4, CLASS_ABSTRACT = 5, CLASS_NAMEDCOLOR = 6;
        internal readonly int kind;
        private readonly byte[] data;
        private ICC_Profile(int kind, byte[] data) { this.kind = kind; this.data = data; }
        public static ICC_Profile getInstance(int cspace) => cspace switch
        {
            ColorSpace.CS_sRGB or ColorSpace.CS_LINEAR_RGB or ColorSpace.CS_CIEXYZ or ColorSpace.CS_GRAY or ColorSpace.CS_PYCC => new ICC_Profile(cspace, null),
            _ => throw new java.lang.IllegalArgumentException("Unknown color space")
        };
        public static ICC_Profile getInstance(byte[] data)
        {
            if (data == null || data.Length < 128 || data[36] != 'a' || data[37] != 'c' || data[38] != 's' || data[39] != 'p') throw new java.lang.IllegalArgumentException("Invalid ICC Profile Data");
            string cs = global::System.Text.Encoding.ASCII.GetString(data, 16, 4);
            // Colour spaces other than these four count as sRGB; Java keeps the type named in the
            // profile header.
            int kind = cs switch { "RGB " => ColorSpace.CS_sRGB, "GRAY" => ColorSpace.CS_GRAY, "CMYK" => CMYK, "XYZ " => ColorSpace.CS_CIEXYZ, _ => ColorSpace.CS_sRGB };
            return new ICC_Profile(kind, (byte[])data.Clone());
        }
        public static ICC_Profile getInstance(java.io.InputStream s)
        {
            var ms = new global::System.IO.MemoryStream();
            for (int b; (b = s.read()) >= 0;) ms.WriteByte((byte)b);
            return getInstance(ms.ToArray());
        }
        public virtual int getColorSpaceType() => kind switch { ColorSpace.CS_GRAY => ColorSpace.TYPE_GRAY, CMYK => ColorSpace.TYPE_CMYK, ColorSpace.CS_CIEXYZ => ColorSpace.TYPE_XYZ, ColorSpace.CS_PYCC => ColorSpace.TYPE_YCbCr, _ => ColorSpace.TYPE_RGB };
        public virtual int getNumComponents() => kind switch { ColorSpace.CS_GRAY => 1, CMYK => 4, _ => 3 };
        /// <summary>
        /// Class and PCS come from the kind, not from the header bytes Java reads, so a loaded
        /// profile with a Lab PCS still reports XYZ.
        /// </summary>
        public virtual int getProfileClass() => kind == CMYK ? CLASS_OUTPUT : kind == ColorSpace.CS_sRGB || kind == ColorSpace.CS_GRAY ? CLASS_DISPLAY : CLASS_COLORSPACECONVERSION;
        public virtual int getPCSType() => ColorSpace.TYPE_XYZ;
        public virtual byte[] getData()
        {
            var d = data ?? BuiltIn(kind);
            // Java returns data for each built-in profile; here CIEXYZ, PYCC, or any profile when
            // SkiaSharp support is off or fails, throws.
            if (d == null) throw new java.lang.UnsupportedOperationException("built-in profile data is not available");
            return (byte[])d.Clone();
        }
        private static readonly global::System.Collections.Generic.Dictionary<int, byte[]> builtIn = new();
        // The profile SkiaSharp writes for the colour space (taken from the ICC_PROFILE segment of a 1x1 JPEG it encodes).
        private static byte[] BuiltIn(int kind)
        {
            lock (builtIn)
            {
                if (builtIn.TryGetValue(kind, out var cached)) return cached;
                byte[] result = null;
                try
                {
                    if (java.awt.FontSupport.Available)
                    {
                        var cs = kind == ColorSpace.CS_sRGB ? SkiaSharp.SKColorSpace.CreateSrgb() : kind == ColorSpace.CS_LINEAR_RGB ? SkiaSharp.SKColorSpace.CreateSrgbLinear() : null;
                        var ct = SkiaSharp.SKColorType.Rgba8888;
                        if (kind == ColorSpace.CS_GRAY) { cs = SkiaSharp.SKColorSpace.CreateSrgb(); ct = SkiaSharp.SKColorType.Gray8; }
                        if (cs != null)
                        {
                            using var bmp = new SkiaSharp.SKBitmap(new SkiaSharp.SKImageInfo(1, 1, ct, SkiaSharp.SKAlphaType.Opaque, cs));
                            using var enc = bmp.Encode(SkiaSharp.SKEncodedImageFormat.Jpeg, 90);
                            var b = enc.ToArray(); var ms = new global::System.IO.MemoryStream();
                            for (int i = 2; i + 4 < b.Length && b[i] == 0xFF;)
                            {
                                int marker = b[i + 1], len = (b[i + 2] << 8) | b[i + 3];
                                if (marker == 0xDA) break;
                                if (marker == 0xE2 && len > 16 && global::System.Text.Encoding.ASCII.GetString(b, i + 4, 11) == "ICC_PROFILE") ms.Write(b, i + 4 + 14, len - 2 - 14);
                                i += 2 + len;
                            }
                            result = ms.Length > 128 ? ms.ToArray() : null;
                            if (result != null && kind == ColorSpace.CS_GRAY && global::System.Text.Encoding.ASCII.GetString(result, 16, 4) != "GRAY") result = null;
                        }
                    }
                }
                catch (global::System.Exception) { result = null; }
                builtIn[kind] = result;
                return result;
            }
        }
        /// <summary>
        /// Built-in profiles report a fixed 2.0 here instead of the version Java reads from their
        /// header.
        /// </summary>
        public virtual int getMajorVersion() => data == null ? 2 : data[8];
        public virtual int getMinorVersion() => data == null ? 0 : data[9];
    }

    public partial class CMMException : java.lang.RuntimeException
    {
        public CMMException(string s) : base(s) { }
    }
}
