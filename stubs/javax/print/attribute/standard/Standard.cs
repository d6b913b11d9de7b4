// Stand-in for javax.print.attribute.standard: media names and sizes, printable area, orientation, page ranges, job name, copies.
using global::System.Collections.Generic;

namespace javax.print.attribute.standard
{
    public abstract partial class Media : EnumSyntax, DocAttribute, PrintRequestAttribute, PrintJobAttribute
    {
        protected Media(int value) : base(value) { }
        public java.lang.Class getCategory() => java.lang.Class.forType(typeof(Media));
        public string getName() => "media";
        public override bool equals(object o) => o is Media m && m.GetType() == GetType() && m.getValue() == getValue();
    }

    public partial class MediaSizeName : Media
    {
        private static readonly string[] names = { "iso-a0", "iso-a1", "iso-a2", "iso-a3", "iso-a4", "iso-a5", "iso-a6", "iso-a7", "iso-a8", "iso-a9", "iso-a10",
            "iso-b0", "iso-b1", "iso-b2", "iso-b3", "iso-b4", "iso-b5", "iso-b6", "iso-b7", "iso-b8", "iso-b9", "iso-b10",
            "jis-b0", "jis-b1", "jis-b2", "jis-b3", "jis-b4", "jis-b5", "jis-b6", "jis-b7", "jis-b8", "jis-b9", "jis-b10",
            "iso-c0", "iso-c1", "iso-c2", "iso-c3", "iso-c4", "iso-c5", "iso-c6", "na-letter", "na-legal", "executive", "ledger", "tabloid", "invoice", "folio", "quarto",
            "japanese-postcard", "oufuko-postcard", "a", "b", "c", "d", "e", "iso-designated-long", "italian-envelope", "monarch-envelope", "personal-envelope",
            "na-number-9-envelope", "na-number-10-envelope", "na-number-11-envelope", "na-number-12-envelope", "na-number-14-envelope", "na-6x9-envelope", "na-7x9-envelope",
            "na-9x11-envelope", "na-9x12-envelope", "na-10x13-envelope", "na-10x14-envelope", "na-10x15-envelope", "na-5x7", "na-8x10" };
        private static readonly List<MediaSizeName> table = new();
        private static MediaSizeName M(int v) { var m = new MediaSizeName(v); while (table.Count <= v) table.Add(null); table[v] = m; return m; }
        public static readonly MediaSizeName ISO_A0 = M(0), ISO_A1 = M(1), ISO_A2 = M(2), ISO_A3 = M(3), ISO_A4 = M(4), ISO_A5 = M(5), ISO_A6 = M(6), ISO_A7 = M(7), ISO_A8 = M(8), ISO_A9 = M(9), ISO_A10 = M(10),
            ISO_B0 = M(11), ISO_B1 = M(12), ISO_B2 = M(13), ISO_B3 = M(14), ISO_B4 = M(15), ISO_B5 = M(16), ISO_B6 = M(17), ISO_B7 = M(18), ISO_B8 = M(19), ISO_B9 = M(20), ISO_B10 = M(21),
            JIS_B0 = M(22), JIS_B1 = M(23), JIS_B2 = M(24), JIS_B3 = M(25), JIS_B4 = M(26), JIS_B5 = M(27), JIS_B6 = M(28), JIS_B7 = M(29), JIS_B8 = M(30), JIS_B9 = M(31), JIS_B10 = M(32),
            ISO_C0 = M(33), ISO_C1 = M(34), ISO_C2 = M(35), ISO_C3 = M(36), ISO_C4 = M(37), ISO_C5 = M(38), ISO_C6 = M(39), NA_LETTER = M(40), NA_LEGAL = M(41), EXECUTIVE = M(42),
            LEDGER = M(43), TABLOID = M(44), INVOICE = M(45), FOLIO = M(46), QUARTO = M(47), JAPANESE_POSTCARD = M(48), JAPANESE_DOUBLE_POSTCARD = M(49), A = M(50), B = M(51),
            C = M(52), D = M(53), E = M(54), ISO_DESIGNATED_LONG = M(55), ITALY_ENVELOPE = M(56), MONARCH_ENVELOPE = M(57), PERSONAL_ENVELOPE = M(58), NA_NUMBER_9_ENVELOPE = M(59),
            NA_NUMBER_10_ENVELOPE = M(60), NA_NUMBER_11_ENVELOPE = M(61), NA_NUMBER_12_ENVELOPE = M(62), NA_NUMBER_14_ENVELOPE = M(63), NA_6X9_ENVELOPE = M(64), NA_7X9_ENVELOPE = M(65),
            NA_9X11_ENVELOPE = M(66), NA_9X12_ENVELOPE = M(67), NA_10X13_ENVELOPE = M(68), NA_10X14_ENVELOPE = M(69), NA_10X15_ENVELOPE = M(70), NA_5X7 = M(71), NA_8X10 = M(72);
        protected MediaSizeName(int value) : base(value) { }
        protected MediaSizeName(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(0) { }
        protected override string[] getStringTable() => (string[])names.Clone();
        protected override EnumSyntax[] getEnumValueTable() => table.ToArray();
    }

    public partial class MediaSize : Size2DSyntax, Attribute
    {
        private static readonly List<MediaSize> sizes = new();
        private readonly MediaSizeName mediaName;
        public MediaSize(float x, float y, int units) : base(x, y, units) { if (x > y) throw new java.lang.IllegalArgumentException("X dimension > Y dimension"); lock (sizes) sizes.Add(this); }
        public MediaSize(int x, int y, int units) : base(x, y, units) { if (x > y) throw new java.lang.IllegalArgumentException("X dimension > Y dimension"); lock (sizes) sizes.Add(this); }
        /// <summary>
        /// Unlike Java's MediaSize, which gives a name only to the first size built with it and
        /// leaves later sizes with the same name unnamed, this stub always keeps the name. Two
        /// sizes can therefore carry one name; getMediaSizeForName still returns the first one in
        /// list order.
        /// </summary>
        public MediaSize(float x, float y, int units, MediaSizeName media) : this(x, y, units) { mediaName = media; }
        public MediaSize(int x, int y, int units, MediaSizeName media) : this(x, y, units) { mediaName = media; }
        protected MediaSize(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(0, 0, 1) { }
        public virtual MediaSizeName getMediaSizeName() => mediaName;
        public static MediaSize getMediaSizeForName(MediaSizeName media)
        {
            Init();
            lock (sizes) foreach (var s in sizes) if (s.mediaName != null && s.mediaName.equals(media)) return s;
            return null;
        }
        public static MediaSizeName findMedia(float x, float y, int units)
        {
            if (x <= 0.0f || y <= 0.0f || units < 1) throw new java.lang.IllegalArgumentException("args must be +ve values");
            Init();
            MediaSize match = null; double best = double.MaxValue;
            lock (sizes)
                foreach (var s in sizes)
                {
                    if (s.mediaName == null) continue;
                    float[] d = s.getSize(units);
                    if (x == d[0] && y == d[1]) return s.mediaName;
                    double dx = x - d[0], dy = y - d[1], t = dx * dx + dy * dy;
                    if (t < best) { best = t; match = s; }
                }
            return match?.mediaName;
        }
        public java.lang.Class getCategory() => java.lang.Class.forType(typeof(MediaSize));
        public string getName() => "media-size";
        public override bool equals(object o) => o is MediaSize && base.equals(o);
        private static bool inited;
        private static void Init()
        {
            if (inited) return;
            inited = true;
            // This stub touches only the ISO, NA and Other tables before a lookup. Java's
            // MediaSize also loads its JIS and Engineering sizes at that point. Here JIS.B4 and
            // JIS.B5 are in the list only once JIS has been used elsewhere.
            ISO.Init(); NA.Init(); Other.Init();
        }
        public sealed partial class ISO
        {
            /// <summary>
            /// These tables hold fewer sizes than Java's: no ISO B7 to B10 or C0 to C2, only a few
            /// North American envelopes, and no Engineering class. For names Java would match,
            /// getMediaSizeForName here gives null and findMedia gives the nearest listed name
            /// instead.
            /// </summary>
            public static readonly MediaSize A0 = new(841, 1189, MM, MediaSizeName.ISO_A0), A1 = new(594, 841, MM, MediaSizeName.ISO_A1), A2 = new(420, 594, MM, MediaSizeName.ISO_A2),
                A3 = new(297, 420, MM, MediaSizeName.ISO_A3), A4 = new(210, 297, MM, MediaSizeName.ISO_A4), A5 = new(148, 210, MM, MediaSizeName.ISO_A5), A6 = new(105, 148, MM, MediaSizeName.ISO_A6),
                A7 = new(74, 105, MM, MediaSizeName.ISO_A7), A8 = new(52, 74, MM, MediaSizeName.ISO_A8), A9 = new(37, 52, MM, MediaSizeName.ISO_A9), A10 = new(26, 37, MM, MediaSizeName.ISO_A10),
                B0 = new(1000, 1414, MM, MediaSizeName.ISO_B0), B1 = new(707, 1000, MM, MediaSizeName.ISO_B1), B2 = new(500, 707, MM, MediaSizeName.ISO_B2), B3 = new(353, 500, MM, MediaSizeName.ISO_B3),
                B4 = new(250, 353, MM, MediaSizeName.ISO_B4), B5 = new(176, 250, MM, MediaSizeName.ISO_B5), B6 = new(125, 176, MM, MediaSizeName.ISO_B6), C3 = new(324, 458, MM, MediaSizeName.ISO_C3),
                C4 = new(229, 324, MM, MediaSizeName.ISO_C4), C5 = new(162, 229, MM, MediaSizeName.ISO_C5), C6 = new(114, 162, MM, MediaSizeName.ISO_C6), DESIGNATED_LONG = new(110, 220, MM, MediaSizeName.ISO_DESIGNATED_LONG);
            internal static void Init() { }
        }
        public sealed partial class JIS
        {
            public static readonly MediaSize B4 = new(257, 364, MM, MediaSizeName.JIS_B4), B5 = new(182, 257, MM, MediaSizeName.JIS_B5);
        }
        public sealed partial class NA
        {
            public static readonly MediaSize LETTER = new(8.5f, 11.0f, INCH, MediaSizeName.NA_LETTER), LEGAL = new(8.5f, 14.0f, INCH, MediaSizeName.NA_LEGAL),
                NA_5X7 = new(5, 7, INCH, MediaSizeName.NA_5X7), NA_8X10 = new(8, 10, INCH, MediaSizeName.NA_8X10),
                NA_NUMBER_10_ENVELOPE = new(4.125f, 9.5f, INCH, MediaSizeName.NA_NUMBER_10_ENVELOPE);
            internal static void Init() { }
        }
        public sealed partial class Other
        {
            public static readonly MediaSize EXECUTIVE = new(7.25f, 10.5f, INCH, MediaSizeName.EXECUTIVE), LEDGER = new(11.0f, 17.0f, INCH, MediaSizeName.LEDGER),
                TABLOID = new(11.0f, 17.0f, INCH, MediaSizeName.TABLOID), INVOICE = new(5.5f, 8.5f, INCH, MediaSizeName.INVOICE), FOLIO = new(8.5f, 13.0f, INCH, MediaSizeName.FOLIO),
                QUARTO = new(8.5f, 10.83f, INCH, MediaSizeName.QUARTO), MONARCH_ENVELOPE = new(3.87f, 7.5f, INCH, MediaSizeName.MONARCH_ENVELOPE);
            internal static void Init() { }
        }
    }

    public sealed partial class MediaPrintableArea : java.lang.Object, DocAttribute, PrintRequestAttribute, PrintJobAttribute
    {
        public const int INCH = Size2DSyntax.INCH, MM = Size2DSyntax.MM;
        private readonly int x, y, w, h;
        public MediaPrintableArea(float x, float y, float w, float h, int units)
        {
            if (x < 0.0 || y < 0.0 || w <= 0.0 || h <= 0.0 || units < 1) throw new java.lang.IllegalArgumentException("0 or negative value argument");
            this.x = (int)(x * units + 0.5f); this.y = (int)(y * units + 0.5f); this.w = (int)(w * units + 0.5f); this.h = (int)(h * units + 0.5f);
        }
        public MediaPrintableArea(int x, int y, int w, int h, int units)
        {
            if (x < 0 || y < 0 || w <= 0 || h <= 0 || units < 1) throw new java.lang.IllegalArgumentException("0 or negative value argument");
            this.x = x * units; this.y = y * units; this.w = w * units; this.h = h * units;
        }
        private static float C(int v, int units) { if (units < 1) throw new java.lang.IllegalArgumentException("units is < 1"); return (float)v / units; }
        public float[] getPrintableArea(int units) => new[] { getX(units), getY(units), getWidth(units), getHeight(units) };
        public float getX(int units) => C(x, units);
        public float getY(int units) => C(y, units);
        public float getWidth(int units) => C(w, units);
        public float getHeight(int units) => C(h, units);
        public java.lang.Class getCategory() => java.lang.Class.forType(typeof(MediaPrintableArea));
        public string getName() => "media-printable-area";
        public override bool equals(object o) => o is MediaPrintableArea m && m.x == x && m.y == y && m.w == w && m.h == h;
        public override int hashCode() => (x & 0xFF) | ((y & 0xFF) << 8) | ((w & 0xFF) << 16) | ((h & 0xFF) << 24);
        /// <summary>
        /// Floats are joined with C# formatting, so whole values print without a trailing .0,
        /// unlike Java. For example, new MediaPrintableArea(0, 0, 210, 297, MM).toString() gives
        /// (0,0)-&gt;(210,297)mm here, where Java prints (0.0,0.0)-&gt;(210.0,297.0)mm.
        /// </summary>
        public string toString(int units, string unitsName) => "(" + getX(units) + "," + getY(units) + ")->(" + getWidth(units) + "," + getHeight(units) + ")" + (unitsName == null ? "" : unitsName);
        public override string toString() => toString(MM, "mm");
    }

    public sealed partial class OrientationRequested : EnumSyntax, DocAttribute, PrintRequestAttribute, PrintJobAttribute
    {
        public static readonly OrientationRequested PORTRAIT = new(3), LANDSCAPE = new(4), REVERSE_LANDSCAPE = new(5), REVERSE_PORTRAIT = new(6);
        private OrientationRequested(int value) : base(value) { }
        protected override string[] getStringTable() => new[] { "portrait", "landscape", "reverse-landscape", "reverse-portrait" };
        protected override EnumSyntax[] getEnumValueTable() => new EnumSyntax[] { PORTRAIT, LANDSCAPE, REVERSE_LANDSCAPE, REVERSE_PORTRAIT };
        protected override int getOffset() => 3;
        public java.lang.Class getCategory() => java.lang.Class.forType(typeof(OrientationRequested));
        public string getName() => "orientation-requested";
    }

    public sealed partial class PageRanges : SetOfIntegerSyntax, DocAttribute, PrintRequestAttribute, PrintJobAttribute
    {
        public PageRanges(int[][] members) : base(members) { Check(); }
        public PageRanges(string members) : base(members) { Check(); }
        public PageRanges(int member) : base(member) { if (member < 1) throw new java.lang.IllegalArgumentException("Page value < 1 specified"); }
        public PageRanges(int lowerBound, int upperBound) : base(lowerBound, upperBound)
        {
            if (lowerBound > upperBound) throw new java.lang.IllegalArgumentException("Null range specified");
            if (lowerBound < 1) throw new java.lang.IllegalArgumentException("Page value < 1 specified");
        }
        private void Check()
        {
            var m = getMembers();
            if (m.Length == 0) throw new java.lang.IllegalArgumentException("members is zero-length");
            if (m[0][0] < 1) throw new java.lang.IllegalArgumentException("Page value < 1 specified");
        }
        public java.lang.Class getCategory() => java.lang.Class.forType(typeof(PageRanges));
        public string getName() => "page-ranges";
        public override bool equals(object o) => o is PageRanges && base.equals(o);
    }

    public sealed partial class JobName : TextSyntax, PrintRequestAttribute, PrintJobAttribute
    {
        public JobName(string jobName, java.util.Locale locale) : base(jobName, locale) { }
        public java.lang.Class getCategory() => java.lang.Class.forType(typeof(JobName));
        public string getName() => "job-name";
        public override bool equals(object o) => o is JobName && base.equals(o);
    }

    public sealed partial class Copies : IntegerSyntax, PrintRequestAttribute, PrintJobAttribute
    {
        public Copies(int value) : base(value, 1, int.MaxValue) { }
        public java.lang.Class getCategory() => java.lang.Class.forType(typeof(Copies));
        public string getName() => "copies";
        public override bool equals(object o) => o is Copies && base.equals(o);
    }
}

namespace javax.print.attribute.standard
{
    public sealed partial class NumberUp : IntegerSyntax, DocAttribute, PrintRequestAttribute, PrintJobAttribute
    {
        public NumberUp(int value) : base(value, 1, int.MaxValue) { }
        public java.lang.Class getCategory() => java.lang.Class.forType(typeof(NumberUp));
        public string getName() => "number-up";
        public override bool equals(object o) => o is NumberUp && base.equals(o);
    }

    public sealed partial class PrinterResolution : java.lang.Object, DocAttribute, PrintRequestAttribute, PrintJobAttribute
    {
        public const int DPI = 100, DPCM = 254;
        private readonly int crossFeed, feed;
        public PrinterResolution(int crossFeedResolution, int feedResolution, int units)
        {
            if (crossFeedResolution < 1) throw new java.lang.IllegalArgumentException("crossFeedResolution is < 1");
            if (feedResolution < 1) throw new java.lang.IllegalArgumentException("feedResolution is < 1");
            if (units < 1) throw new java.lang.IllegalArgumentException("units is < 1");
            crossFeed = crossFeedResolution * units; feed = feedResolution * units;
        }
        private static int C(int v, int units) { if (units < 1) throw new java.lang.IllegalArgumentException("units is < 1"); return (v + units / 2) / units; }
        public int[] getResolution(int units) => new[] { C(crossFeed, units), C(feed, units) };
        public int getCrossFeedResolution(int units) => C(crossFeed, units);
        public int getFeedResolution(int units) => C(feed, units);
        public bool lessThanOrEquals(PrinterResolution other) => crossFeed <= other.crossFeed && feed <= other.feed;
        public java.lang.Class getCategory() => java.lang.Class.forType(typeof(PrinterResolution));
        public string getName() => "printer-resolution";
        public override bool equals(object o) => o is PrinterResolution r && r.crossFeed == crossFeed && r.feed == feed;
        public override int hashCode() => ((crossFeed & 0xFFFF) | ((feed & 0xFFFF) << 16));
        public override string toString() => crossFeed + "x" + feed + " dphi";
    }
}
