// Stand-in for java.math.RoundingMode and java.math.MathContext.
using java.lang;

namespace java.math
{
    public sealed partial class RoundingMode : Enum
    {
        public enum __Enum { UP, DOWN, CEILING, FLOOR, HALF_UP, HALF_DOWN, HALF_EVEN, UNNECESSARY }

        public static readonly RoundingMode UP = new RoundingMode("UP", 0), DOWN = new RoundingMode("DOWN", 1),
            CEILING = new RoundingMode("CEILING", 2), FLOOR = new RoundingMode("FLOOR", 3), HALF_UP = new RoundingMode("HALF_UP", 4),
            HALF_DOWN = new RoundingMode("HALF_DOWN", 5), HALF_EVEN = new RoundingMode("HALF_EVEN", 6), UNNECESSARY = new RoundingMode("UNNECESSARY", 7);
        private static readonly RoundingMode[] all = { UP, DOWN, CEILING, FLOOR, HALF_UP, HALF_DOWN, HALF_EVEN, UNNECESSARY };

        private RoundingMode(string name, int ordinal) : base(name, ordinal) { }

        public static RoundingMode[] values() => (RoundingMode[])all.Clone();
        public static RoundingMode valueOf(string name) => (RoundingMode)valueOf(ikvm.@internal.ClassLiteral<RoundingMode>.Value, name);
        public static RoundingMode valueOf(int rm)
        {
            if (rm < 0 || rm >= all.Length) throw new IllegalArgumentException("argument out of range");
            return all[rm];
        }
    }

    public sealed partial class MathContext : Object, java.io.Serializable.__Interface
    {
        public static readonly MathContext UNLIMITED = new MathContext(0, RoundingMode.HALF_UP);
        public static readonly MathContext DECIMAL32 = new MathContext(7, RoundingMode.HALF_EVEN);
        public static readonly MathContext DECIMAL64 = new MathContext(16, RoundingMode.HALF_EVEN);
        public static readonly MathContext DECIMAL128 = new MathContext(34, RoundingMode.HALF_EVEN);
        private readonly int precision;
        private readonly RoundingMode mode;

        public MathContext(int setPrecision) : this(setPrecision, RoundingMode.HALF_UP) { }
        public MathContext(int setPrecision, RoundingMode setRoundingMode)
        {
            if (setPrecision < 0) throw new IllegalArgumentException("Digits < 0");
            if (setRoundingMode == null) throw new NullPointerException("null RoundingMode");
            precision = setPrecision;
            mode = setRoundingMode;
        }

        public int getPrecision() => precision;
        public RoundingMode getRoundingMode() => mode;
        public override bool equals(object o) => o is MathContext m && m.precision == precision && m.mode == mode;
        public override int hashCode() => mode.hashCode() + (precision << 2);
        public override string toString() => "precision=" + precision + " roundingMode=" + mode.name();
    }
}
