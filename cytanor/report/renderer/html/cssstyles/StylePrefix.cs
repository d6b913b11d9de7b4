/*
 * Defines the fixed set of short prefixes from which the style registries build CSS class names,
 * as a Java-style enum with nine constants created in the static constructor. Each constant stores
 * its prefix text, and BuildName appends a number to it, so a registry turns its running count
 * into a name such as "pp3". values and valueOf give the usual enum lookup over the same nine
 * constants, while the nested __Enum and the static properties expose them to .NET code. All nine
 * prefixes are distinct letter-only strings, so for non-negative numbers two different prefixes
 * never produce the same class name.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.html;
using java.lang;

namespace cytanor.report.renderer.html.cssstyles
{
    [Serializable]
    [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	[SourceFile("SourceFile")]
	[Signature("Ljava/lang/Enum<Lcom/solrivik/report/renderer/html/cssstyles/j;>;")]
	public sealed class StylePrefix : global::java.lang.Enum
    {
        /// <summary>
        /// Each constant is assigned once in the static constructor and listed in allValues in
        /// declaration order.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static StylePrefix AdornmentStylePrefix;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static StylePrefix CellAdornmentStylePrefix;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static StylePrefix PositionStylePrefix;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static StylePrefix ElemSizeStylePrefix;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static StylePrefix ParagraphStylePrefix;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static StylePrefix FontContextStylePrefix;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static StylePrefix MainSectionStylePrefix;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static StylePrefix HeightStylePrefix;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static StylePrefix GlyphPropPrefix;

		/// <summary>
		/// The letters placed before the number in every name BuildName produces.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string prefix;

		/// <summary>
		/// Backing array for values(). Its order matches the ordinal each constant received.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static StylePrefix[] allValues;

		/// <summary>
		/// Has no body, but calling it still runs the static constructor first, so every constant
		/// exists before use.
		/// </summary>
		[SpecialName]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void EnsureLoaded()
		{
		}

		/// <summary>
		/// str1 and i are the enum name and ordinal passed to the base Enum, and str2 is the CSS
		/// prefix.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			136,
			98,
			107,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;)V")]
		private StylePrefix(string str1, int i, string str2)
            : base(str1, i)
        {
            StylePrefix obj = this;
            this.prefix = str2;
			GC.KeepAlive(this);
        }

		[LineNumberTable(35)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string BuildName(int i)
        {
			// Plain concatenation with no separator: prefix "sec" and 12 give "sec12". A negative
			// number would keep its minus sign.
			return new global::java.lang.StringBuilder().append(prefix).append(i).toString();
        }

		[LineNumberTable(8)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StylePrefix[] values()
        {
			// Returns a copy so callers cannot reorder or replace entries in the shared array.
			return (StylePrefix[])StylePrefix.allValues.Clone();
        }

		[LineNumberTable(8)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StylePrefix valueOf(string name)
        {
			// Matches the name passed to the constructor, such as "PARAGRAPH_STYLE_PREFIX", not
			// the field name. An unknown name makes java.lang.Enum.valueOf throw.
			return (StylePrefix)global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<StylePrefix>.Value, name);
        }

		/// <summary>
		/// Members mirror the constants in the same order, so each member's numeric value equals
		/// the matching constant's ordinal.
		/// </summary>
		[Serializable]
		[HideFromJava]
		public enum __Enum
		{
			Adornment,
            CellAdornment,
            Position,
            ElemSize,
            Paragraph,
            FontContext,
            MainSection,
            Height,
			GlyphProp
		}

		/// <summary>
		/// These properties return the same objects as the static fields, under names without the
		/// Prefix suffix.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static StylePrefix AdornmentStyle
        {
			[HideFromJava]
			get { return AdornmentStylePrefix; }
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static StylePrefix CellAdornmentStyle
        {
			[HideFromJava]
			get { return CellAdornmentStylePrefix; }
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static StylePrefix PositionStyle
        {
			[HideFromJava]
			get { return PositionStylePrefix; }
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static StylePrefix ElemSizeStyle
        {
			[HideFromJava]
			get { return ElemSizeStylePrefix; }
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static StylePrefix ParagraphStyle
        {
			[HideFromJava]
			get { return ParagraphStylePrefix; }
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static StylePrefix FontContextStyle
        {
			[HideFromJava]
			get { return FontContextStylePrefix; }
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static StylePrefix MainSectionStyle
        {
			[HideFromJava]
			get { return MainSectionStylePrefix; }
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static StylePrefix HeightStyle
        {
			[HideFromJava]
			get { return HeightStylePrefix; }
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static StylePrefix GlyphPropStyle
        {
			[HideFromJava]
			get { return GlyphPropPrefix; }
		}

		[LineNumberTable(new byte[]
		{
			159,
			140,
			98,
			118,
			118,
			118,
			118,
			118,
			118,
			118,
			118,
			246,
			55
		})]
		static StylePrefix()
        {
			// Ordinals 0 to 8 follow declaration order. The Position constant's enum name ends in
			// _NEW, and valueOf needs that exact text.
			StylePrefix.AdornmentStylePrefix = new StylePrefix("ADORNMENT_STYLE_PREFIX", 0, "as");
			StylePrefix.CellAdornmentStylePrefix = new StylePrefix("CELL_ADORNMENT_STYLE_PREFIX", 1, "cas");
			StylePrefix.PositionStylePrefix = new StylePrefix("POSITION_STYLE_PREFIX_NEW", 2, "po");
			StylePrefix.ElemSizeStylePrefix = new StylePrefix("ELEM_SIZE_STYLE_PREFIX", 3, "sz");
			StylePrefix.ParagraphStylePrefix = new StylePrefix("PARAGRAPH_STYLE_PREFIX", 4, "pp");
			StylePrefix.FontContextStylePrefix = new StylePrefix("FONT_CONTEXT_STYLE_PREFIX", 5, "fc");
			StylePrefix.MainSectionStylePrefix = new StylePrefix("MAIN_SECTION_STYLE_PREFIX", 6, "sec");
			StylePrefix.HeightStylePrefix = new StylePrefix("HEIGHT_STYLE_PREFIX", 7, "hs");
			StylePrefix.GlyphPropPrefix = new StylePrefix("GLYPH_PROP_PREFIX", 8, "bl");
			// Built after all nine fields are set, so no slot holds null.
			StylePrefix.allValues = new StylePrefix[9]
			{
				AdornmentStylePrefix,
				CellAdornmentStylePrefix,
				PositionStylePrefix,
				ElemSizeStylePrefix,
				ParagraphStylePrefix,
				FontContextStylePrefix,
				MainSectionStylePrefix,
				HeightStylePrefix,
				GlyphPropPrefix
			};
		}
	}
}
