/*
 * Defines an eight-constant enum type of drawing shape kinds with ordinals 0 to 7. The static
 * constructor builds each constant with its lookup name and then the array behind values().
 * valueOf resolves a constant by that lookup name. Each constant is reachable both through an
 * internal static field and through a public read-only property that returns the same instance.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;

namespace cytanor.report.renderer.xlsx
{
    [System.Serializable]
    [NonNestedOuterClass("cytanor.report.renderer.xlsx.ad")]
    [InnerClass("cytanor.report.renderer.xlsx.ad$a", Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
    [Signature("Ljava/lang/Enum<Lcom/solrivik/report/renderer/xlsx/ad$a;>;")]
    [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
    public sealed class ShapeType : Enum
    {
        /// <summary>
        /// These eight names are declared in the same order as the ordinals 0 to 7 given to the
        /// constants below.
        /// </summary>
        [System.Serializable]
        [HideFromJava]
        public enum __Enum
        {
            DefaultType,
            LineType,
            RectType,
            FrameType,
            RoundRectType,
            EllipseType,
            ImageType,
            TextType
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ShapeType DefaultShape;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ShapeType LineShape;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ShapeType RectShape;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ShapeType FrameShape;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ShapeType RoundRectShape;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ShapeType EllipseShape;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ShapeType ImageShape;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ShapeType TextShape;

        /// <summary>
        /// Holds the constants in ordinal order; each position equals that constant's ordinal.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
        private static ShapeType[] allShapes;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void Initialize()
        {
        }

        [LineNumberTable(26)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("()V")]
        private ShapeType(string name, int ordinal)
            : base(name, ordinal)
        {
            System.GC.KeepAlive(this);
        }

        [LineNumberTable(26)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ShapeType[] values()
        {
            // A clone is returned, so callers that change the returned array cannot alter the
            // stored one.
            return (ShapeType[])allShapes.Clone();
        }

        [LineNumberTable(26)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ShapeType valueOf(string name)
        {
            // The lookup compares against the name strings passed in the static constructor. So
            // "rect" returns RectShape, while "RectType" or "Rect" match nothing and make the
            // lookup throw.
            return (ShapeType)Enum.valueOf(ClassLiteral<ShapeType>.Value, name);
        }

        [LineNumberTable(new byte[] {
            159, 136, 162, 127, 66,
            31, 2
        })]
        static ShapeType()
        {
            // The string is the name that valueOf matches and the number is the ordinal; both must
            // stay unique across the eight constants.
            DefaultShape = new ShapeType("defaultType", 0);
            LineShape = new ShapeType("line", 1);
            RectShape = new ShapeType("rect", 2);
            FrameShape = new ShapeType("frame", 3);
            RoundRectShape = new ShapeType("roundRect", 4);
            EllipseShape = new ShapeType("ellipse", 5);
            ImageShape = new ShapeType("image", 6);
            TextShape = new ShapeType("text", 7);
            // The array is built last because every constant must exist first; built earlier, it
            // would hold nulls.
            allShapes = new ShapeType[8] { DefaultShape, LineShape, RectShape, FrameShape, RoundRectShape, EllipseShape, ImageShape, TextShape };
        }

        /// <summary>
        /// Each public property returns the instance held in its matching internal field, so
        /// comparing by reference works through either access path.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ShapeType DefaultType
        {
            [HideFromJava]
            get
            {
                return DefaultShape;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ShapeType LineType
        {
            [HideFromJava]
            get
            {
                return LineShape;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ShapeType RectType
        {
            [HideFromJava]
            get
            {
                return RectShape;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ShapeType FrameType
        {
            [HideFromJava]
            get
            {
                return FrameShape;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ShapeType RoundRectType
        {
            [HideFromJava]
            get
            {
                return RoundRectShape;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ShapeType EllipseType
        {
            [HideFromJava]
            get
            {
                return EllipseShape;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ShapeType ImageType
        {
            [HideFromJava]
            get
            {
                return ImageShape;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ShapeType TextType
        {
            [HideFromJava]
            get
            {
                return TextShape;
            }
        }
    }
}
