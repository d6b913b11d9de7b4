/*
 * Holds a view's header values (kind, level, code, name, title) and its size and offset, which two
 * setters fill and plain getters read back. One shared instance is created when the type is first
 * used and is exposed through Instance. A caller that changes that instance through the setters
 * changes what every other reader of Instance sees. Until a setter runs, the numeric fields read
 * as zero and the strings as null.
 */
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;
namespace cytanor.viewer
{
    [SourceFile("SourceFile")]
    public class ViewState : java.lang.Object
    {
        internal static ViewState DefaultInstance;

        private byte kind;

        private byte level;

        private int code;

        private string name;

        private string title;

        private float width;

        private float height;

        private int offsetX;

        private int offsetY;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void Initialize()
        {
        }

        [LineNumberTable(new byte[] { 159, 132, 98, 137 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ViewState()
        {
        }

        [LineNumberTable(new byte[] { 159, 129, 129, 71, 104, 104, 104, 105, 105 })]
        public virtual void SetHeader(byte kind, byte level, int code, string name, string title)
        {
            // The sbyte cast here and the byte cast below cancel out, so the stored value equals
            // the argument: 200 becomes -56 here and 200 again when stored.
            int kindValue = (sbyte)kind;
            int levelValue = (sbyte)level;
            this.kind = (byte)kindValue;
            this.level = (byte)levelValue;
            // The strings are stored as given, including null, with no check.
            this.code = code;
            this.name = name;
            this.title = title;
        }

        [LineNumberTable(new byte[] { 159, 125, 130, 105, 105, 104, 105 })]
        public virtual void SetBounds(float width, float height, int offsetX, int offsetY)
        {
            // The bounds are independent of the header, so either setter may run first or alone.
            this.width = width;
            this.height = height;
            this.offsetX = offsetX;
            this.offsetY = offsetY;
        }

        [LineNumberTable(80)]
        public virtual byte GetKind()
        {
            return kind;
        }

        [LineNumberTable(91)]
        public virtual byte GetLevel()
        {
            return level;
        }

        [LineNumberTable(98)]
        public virtual int GetCode()
        {
            return code;
        }

        [LineNumberTable(105)]
        public virtual string GetName()
        {
            return name;
        }

        [LineNumberTable(112)]
        public virtual string GetTitle()
        {
            return title;
        }

        [LineNumberTable(122)]
        public override string toString()
        {
            // The text is null until SetHeader has run, and after that it is the title that
            // SetHeader was last given.
            return title;
        }

        [LineNumberTable(130)]
        public virtual float GetWidth()
        {
            return width;
        }

        [LineNumberTable(137)]
        public virtual float GetHeight()
        {
            return height;
        }

        [LineNumberTable(144)]
        public virtual int GetOffsetX()
        {
            return offsetX;
        }

        [LineNumberTable(151)]
        public virtual int GetOffsetY()
        {
            return offsetY;
        }

        [LineNumberTable(16)]
        static ViewState()
        {
            // This runs once, before the type is first used, so Instance returns this object
            // unless DefaultInstance is later reassigned.
            DefaultInstance = new ViewState();
        }

        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static ViewState Instance
        {
            [HideFromJava]
            get
            {
                return DefaultInstance;
            }
        }
    }
}
