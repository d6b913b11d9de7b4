/*
 * Represents a text style in a parent chain where each attribute is either set on this instance or
 * inherited from the nearest ancestor that sets it. Getters check the local field and otherwise
 * recurse into the parent; the root style, built with no parent, sets every attribute so lookups
 * end there. Boolean attributes use a three-state byte where 0 means inherit, 1 off and 2 on,
 * while color uses a negative value, font name null, and size and weight 0 or less to mean
 * inherit. FindByKey walks the chain by key and unlinks a matching style from it.
 */
namespace cytanor.report.layout
{
    using global::ikvm.runtime;
    using global::java.lang;

    [global::IKVM.Attributes.SourceFile("SourceFile")]
    internal sealed class TextStyle : Object
    {
        [global::IKVM.Attributes.Modifiers((global::IKVM.Attributes.Modifiers)18)]
        private short key;
        /// <summary>
        /// Null only for the root style. Every inheriting getter dereferences it when the local
        /// value is unset, so reaching the root with an unset value, which only a setter storing
        /// such a value on the root can cause, throws.
        /// </summary>
        private TextStyle parent;
        private string fontName;
        private int color;
        private short fontSize;
        private byte bold;
        private byte italic;
        private byte underline;
        private byte strikeout;
        private byte outlined;
        private byte weight;

        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 99, 97, 67, 106, 200, 105, 115 })]
        internal TextStyle FindByKey(short s)
        {
            // Unlinks the first style on the chain whose key matches: a matching node returns its
            // parent, and the caller above stores that as its new parent. Example: for child A,
            // parent B and root C with B's key, A relinks to C and A is returned; if A itself
            // matches, C is returned. Without a match every parent link is reassigned to itself
            // and the chain is unchanged, and only the nearest match is removed since recursion
            // stops there.
            int searchKey = s;
            if (this.key == searchKey)
                return this.parent;
            if (this.parent != null)
                this.parent = this.parent.FindByKey((short)searchKey);
            return this;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 127, 98, 106, 104 })]
        internal int getColor()
        {
            // Any negative color means unset; the constructor starts at -1 so a style with a
            // parent inherits until setColor stores a value of 0 or more.
            if (this.color >= 0)
                return this.color;
            return this.parent.getColor();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 131, 162, 105, 104 })]
        internal string getFontName()
        {
            if (this.fontName != null)
                return this.fontName;
            return this.parent.getFontName();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 129, 130, 106, 104 })]
        internal int getFontSize()
        {
            if (this.fontSize > 0)
                return this.fontSize;
            return this.parent.getFontSize();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 125, 66, 107, 108 })]
        internal bool isBold()
        {
            // The byte is read as signed: 1 gives false and 2 gives true, while 0, the default for
            // a style with a parent, falls through to the parent. The other flag getters follow
            // the same scheme.
            if ((sbyte)this.bold > 0)
                return (sbyte)this.bold == 2;
            return this.parent.isBold();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 124, 162, 107, 108 })]
        internal bool isItalic()
        {
            if ((sbyte)this.italic > 0)
                return (sbyte)this.italic == 2;
            return this.parent.isItalic();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 119, 98, 107, 108 })]
        internal bool isStrikeout()
        {
            if ((sbyte)this.strikeout > 0)
                return (sbyte)this.strikeout == 2;
            return this.parent.isStrikeout();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 121, 130, 107, 108 })]
        internal bool isUnderline()
        {
            if ((sbyte)this.underline > 0)
                return (sbyte)this.underline == 2;
            return this.parent.isUnderline();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 117, 66, 107, 108 })]
        internal bool IsOutlined()
        {
            if ((sbyte)this.outlined > 0)
                return (sbyte)this.outlined == 2;
            return this.parent.IsOutlined();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 116, 162, 107, 105 })]
        internal int GetWeight()
        {
            // Read as signed, so a stored byte of 128 or more is negative and counts as unset just
            // like 0; positive weights are returned as stored.
            if ((sbyte)this.weight > 0)
                return (sbyte)this.weight;
            return this.parent.GetWeight();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
    {
      159,
      135,
      97,
      67,
      233,
      54,
      232,
      75,
      104,
      104,
      100,
      108,
      104,
      108,
      104,
      104,
      104,
      104,
      104,
      136
    })]
        internal TextStyle(TextStyle parentStyle, short styleKey)
        {
            int num = styleKey;
            // Set before the parent check so a child style starts with an unset color; every other
            // child field keeps its default null or 0, which means inherit.
            this.color = -1;
            this.parent = parentStyle;
            this.key = (short)num;
            if (parentStyle != null)
                return;
            // Root defaults: every boolean flag starts at 1, meaning off, and weight at 1, so
            // every inherited lookup finds a value here.
            this.fontName = "SansSerif";
            this.color = 0;
            this.fontSize = 240;
            this.bold = 1;
            this.italic = 1;
            this.underline = 1;
            this.strikeout = 1;
            this.outlined = 1;
            this.weight = 1;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(82)]
        internal int GetStyleFlags()
        {
            // Packs the four text flags into bits, bold 1, italic 2, underline 4 and strikeout 8,
            // so bold plus underline gives 5. Outlined and weight are not included.
            return (this.isBold() ? 1 : 0) + (this.isItalic() ? 2 : 0) + (this.isUnderline() ? 4 : 0) + (this.isStrikeout() ? 8 : 0);
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 114, 130, 104 })]
        internal void setFontName(string value)
        {
            this.fontName = value;
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 113, 162, 104 })]
        internal void setColor(int color)
        {
            this.color = color;
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 111, 66, 105 })]
        internal void setFontSize(int value)
        {
            // The cast to short keeps only the low 16 bits, so a value above 32767 wraps negative
            // and then counts as unset in getFontSize.
            this.fontSize = (short)value;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
    {
      159,
      110,
      97,
      67,
      100,
      106,
      104
    })]
        internal void setBold(bool value)
        {
            // Stores 2 or 1 rather than 0, so once a setter runs the style no longer inherits that
            // flag; none of the setters restores 0.
            if (value)
                this.bold = 2;
            else
                this.bold = 1;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
    {
      159,
      108,
      65,
      67,
      100,
      106,
      104
    })]
        internal void setItalic(bool value)
        {
            if (value)
                this.italic = 2;
            else
                this.italic = 1;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
    {
      159,
      107,
      161,
      67,
      100,
      106,
      104
    })]
        internal void setUnderline(bool value)
        {
            if (value)
                this.underline = 2;
            else
                this.underline = 1;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
    {
      159,
      105,
      129,
      67,
      100,
      106,
      104
    })]
        internal void setStrikeout(bool value)
        {
            if (value)
                this.strikeout = 2;
            else
                this.strikeout = 1;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
    {
      159,
      103,
      97,
      67,
      100,
      106,
      104
    })]
        internal void SetOutlined(bool b)
        {
            if (b)
                this.outlined = 2;
            else
                this.outlined = 1;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 101, 66, 105 })]
        internal void SetWeight(int i)
        {
            // Keeps the low 8 bits: SetWeight(300) stores 44, while SetWeight(200) stores a byte
            // that reads as -56 and is treated as unset by GetWeight, as is 0.
            this.weight = (byte)(sbyte)i;
        }
    }
}
