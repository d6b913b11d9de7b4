/*
 * Chooses fallback TrueType fonts and glyph layouts for code points that a given font cannot draw.
 * GetLayout asks FindFallbackFont for a replacement font. That method asks the private
 * FindFontFamily for the best family covering the code point's Unicode block, which filters the
 * family list, sorts it with FontFamilyComparer and returns the first candidate whose loaded font
 * has the glyph. Loaded fonts are shared through fontCache, keyed by
 * FontNameNormalizer.NormalizeFontName of name and style, and GetFont, the fallback search and the
 * comparator all read that map. SortCriterionMap turns each SortCriterion into the case number the
 * comparator switches on.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.font.cache;
using cytanor.font.layout;
using cytanor.font.unicode;
using cytanor.logging;
using ikvm.@internal;
using ikvm.lang;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;
using java.util.function;
using Serializable = java.io.Serializable;

namespace cytanor.font.truetype
{
	/// <summary>
	/// layoutCache is marked NonSerialized, so the ISerializable members below leave it out of the
	/// serialized form.
	/// </summary>
	[Implements(new string[] {"java.io.Serializable"})]
	[System.Serializable]
	[SourceFile("SourceFile")]
	public class FontResolver : Object, Serializable.__Interface, ISerializable
	{
		[LineNumberTable(new byte[] { 159, 131, 162, 105, 104, 104, 104, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FontResolver(LayoutCache layoutCache, Map fontCache, IFontResource fontSource, FontResolver.OutputMode outputMode)
		{
			this.layoutCache = layoutCache;
			this.fontCache = fontCache;
			this.fontSource = fontSource;
			this.outputMode = outputMode;
		}

		[LineNumberTable(356)]
		[DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nullable;" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual FontFamily FindFontFamily(IUnicodeRange range, string fontType, int style, int codePoint)
		{
			return this.FindFontFamily(range, fontType, null, style, codePoint);
		}

		[LineNumberTable(new byte[] { 159, 85, 98, 105, 115, 100, 113, 100, 175 })]
		[DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nullable;" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TrueTypeFont GetFont(string name, int style)
		{
			// The key depends on both name and style, and it is built the same way in
			// FindFallbackFont, FindFontFamily and the comparator, so all of them read and write
			// the same entries.
			string key = FontNameNormalizer.NormalizeFontName(name, style);
			TrueTypeFont font = (TrueTypeFont) fontCache.get(key);
			if (font == null)
			{
				font = FontLoader.LoadFont(name, style, fontSource, true, this);
				// Only a successful load is cached, so a name that fails to load is tried again by
				// LoadFont on every call.
				if (font != null)
				{
					fontCache.put(key, font);
				}
			}
			return font;
		}

		[LineNumberTable(new byte[] { 159, 126, 66, 99, 139, 100, 123, 100, 113, 174 })]
		[DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nullable;" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual GlyphLayout GetLayout(int codePoint, TrueTypeFont font, int style, int option)
		{
			// Stays null when no fallback family has the glyph, and that null is what the caller
			// receives.
			GlyphLayout layout = null;
			TrueTypeFont fallback = this.FindFallbackFont(codePoint, font, style);
			if (fallback != null)
			{
				// The layout key is the fallback font's name with style and option and does not
				// include the code point, so one GlyphLayout serves every code point that resolves
				// to that font, style and option.
				layout = (GlyphLayout) layoutCache.Get(fallback.GetFontName(), style, option);
				if (layout == null)
				{
					layout = new GlyphLayout(fallback, fallback.GetFontName(), style, option);
					// Storing the new layout lets the next call with the same fallback font, style
					// and option skip construction.
					layoutCache.Put(layout);
				}
			}
			return layout;
		}

		[LineNumberTable(341)]
		public virtual IFontResource GetFontSource()
		{
			return fontSource;
		}

		[LineNumberTable(new byte[]
		{
			159, 66, 162, 99, 104, 100, 109, 191, 21, 136,
			114, 204, 104, 147, 100, 111, 116, 100, 150, 176
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TrueTypeFont FindFallbackFont(int codePoint, TrueTypeFont font, int style)
		{
			TrueTypeFont result = null;
			// font must be non-null here. A null type is only logged at debug level and is still
			// passed on to the family search.
			string fontType = font.getFontType();
			if (fontType == null && LogManager.getApplicationLogger().isDebug())
			{
				LogManager.getApplicationLogger().debug(new StringBuilder().append("-------Font type for ").append(font.GetFontName()).append(" is not found").toString());
			}
			UnicodeBlock block = UnicodeBlock.ForCodePoint(codePoint);
			// The current font's own name is passed as excludedName, so the search can only return
			// a different family.
			FontFamily family = this.FindFontFamily(block, fontType, font.GetFontName(), style, codePoint);
			// Code points above 65535 lie outside the Basic Multilingual Plane. If their own block
			// finds no family, the search is retried with UnicodeBlock.NonPlane0 as the range.
			if (family == null && codePoint > 65535)
			{
				UnicodeBlock supplementaryBlock = UnicodeBlock.NonPlane0;
				family = this.FindFontFamily(supplementaryBlock, fontType, font.GetFontName(), style, codePoint);
			}
			if (family != null)
			{
				// Because codePoint is non-negative in the usual case, FindFontFamily has already
				// put this family's font under the same key, so this lookup normally hits the
				// cache.
				string key = FontNameNormalizer.NormalizeFontName(family.getName(), style);
				result = (TrueTypeFont) fontCache.get(key);
				if (result == null)
				{
					result = FontLoader.LoadFont(family.getName(), style, fontSource, true, this);
					fontCache.put(key, result);
				}
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			159, 79, 66, 167, 113, 142, 105, 105, 195, 114,
			105, 163, 104, 109, 105, 227, 47, 234, 85, 118,
			137, 113, 144, 105, 113, 117, 101, 153, 108, 131,
			145, 228, 50, 236, 80
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nullable;" })]
		private FontFamily FindFontFamily(IUnicodeRange range, string fontType, string excludedName, int style, int codePoint)
		{
			// The list is pruned in place. Walking from the end means remove(index) only shifts
			// elements that have already been checked.
			List families = FontManager.GetFontFamilies();
			int index;
			for (index = families.size() - 1; index >= 0; index += -1)
			{
				FontFamily family = (FontFamily) families.get(index);
				// A family is dropped if it is symbolic, if its name equals excludedName exactly,
				// or if its block list is null or does not contain range.
				if (family.isSymbolicFont())
				{
					families.remove(index);
				}
				else if (excludedName != null && String.instancehelper_equals(excludedName, family.getName()))
				{
					families.remove(index);
				}
				else
				{
					List blocks = family.getUnicodeCharBlocks();
					if (blocks == null || !blocks.contains(range))
					{
						families.remove(index);
					}
				}
			}
			// values() yields the criteria in declaration order, so ties are settled by: non-Type1
			// before Type1, matching font type, lower rank, matching style, already cached, and
			// finally name.
			Comparator comparator = FontResolver.CreateComparator(fontType, style, fontCache, FontResolver.SortCriterion.values());
			families.sort(comparator);
			for (int position = 0; position < families.size(); position++)
			{
				FontFamily candidate = (FontFamily) families.get(position);
				// A negative codePoint turns off the glyph test, so the first sorted candidate
				// wins without any font being loaded.
				if (codePoint >= 0)
				{
					string key = FontNameNormalizer.NormalizeFontName(candidate.getName(), style);
					TrueTypeFont font = (TrueTypeFont) fontCache.get(key);
					// On a cache miss the font is loaded, but it is cached only once it proves to
					// have the glyph, so a rejected candidate is loaded again on a later search.
					if (font == null)
					{
						font = FontLoader.LoadFont(candidate.getName(), style, fontSource, true, this);
					}
					if (font == null || !font.HasGlyph(codePoint))
					{
						continue;
					}
					fontCache.put(key, font);
				}
				return candidate;
			}
			return null;
		}

		[LineNumberTable(104)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;ILjava/util/Map;[Lcom/solrivik/font/truetype/FontResolver$SortCriterion;)Ljava/util/Comparator<Lcom/solrivik/font/FontFamily;>;")]
		private static Comparator CreateComparator(string fontType, int style, Map fontCache, params FontResolver.SortCriterion[] criteria)
		{
			// The trailing null only selects the non-private constructor overload.
			return new FontResolver.FontFamilyComparer(fontType, style, fontCache, criteria, null);
		}

		[LineNumberTable(83)]
		public virtual Map GetFontCache()
		{
			return fontCache;
		}

		[LineNumberTable(91)]
		public virtual LayoutCache GetLayoutStore()
		{
			return layoutCache;
		}

		[LineNumberTable(364)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool UsesJavaOutputMode()
		{
			// A reference comparison works because each mode is a single static instance created
			// in OutputMode's static constructor.
			return outputMode == FontResolver.OutputMode.JavaMode;
		}

		[HideFromJava]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[System.Security.SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The runtime's Serialization helper writes the fields. The explicit interface method
			// below routes ISerializable calls here, so a subclass can override this one.
			Serialization.writeObject(this, info);
		}

		[HideFromJava]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[HideFromJava]
		protected FontResolver(SerializationInfo info, StreamingContext context)
		{
			// Deserialization constructor paired with GetObjectData; it does no field setup of its
			// own beyond readObject.
			Serialization.readObject(this, info);
		}

		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		[Signature("Ljava/lang/Object;Ljava/util/Comparator<Lcom/solrivik/font/FontFamily;>;")]
		internal class FontFamilyComparer : Object, Comparator
		{
			[LineNumberTable(new byte[]
			{
				159, 106, 162, 105, 104, 104, 105, 104
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private FontFamilyComparer(string fontType, int style, Map fontCache, FontResolver.SortCriterion[] criteria)
			{
				fontFamilyClass = fontType;
				fontStyle = style;
				this.criteria = criteria;
				this.fontCache = fontCache;
			}

			[LineNumberTable(new byte[]
			{
				159, 103, 130, 120, 159, 14, 112, 104, 196, 114,
				105, 131, 227, 70, 116, 112, 116, 112, 101, 104,
				131, 101, 227, 69, 111, 111, 131, 111, 227, 69,
				111, 111, 131, 111, 227, 16, 234, 117
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual int CompareFontFamilies(FontFamily first, FontFamily second)
			{
				// Each criterion is translated through SortCriterionMap.CriterionOrder. An entry
				// of 0 matches no case, so that criterion is passed over.
				FontResolver.SortCriterion[] order = criteria;
				int count = order.Length;
				for (int index = 0; index < count; index++)
				{
					FontResolver.SortCriterion criterion = order[index];
					switch (FontResolver.SortCriterionMap.CriterionOrder[criterion.ordinal()])
					{
						case 1:
						{
							// Lower rank sorts first. Example: ranks 2 and 5 give 2 - 5 = -3, so
							// the rank-2 family comes before the rank-5 one.
							int rankDifference = first.getFontRank() - second.getFontRank();
							if (rankDifference != 0)
							{
								return rankDifference;
							}
							break;
						}
						case 2:
						{
							// When exactly one of the two is Type1, the family that is not Type1
							// sorts first.
							if (first.isType1() != second.isType1())
							{
								if (!first.isType1())
								{
									return -1;
								}
								return 1;
							}
							break;
						}
						case 3:
						{
							// A family whose font is already in fontCache for the requested style
							// sorts before one that would still need loading; if both or neither
							// are cached, the next criterion decides.
							string firstKey = FontNameNormalizer.NormalizeFontName(first.getName(), fontStyle);
							object firstCached = fontCache.get(firstKey);
							string secondKey = FontNameNormalizer.NormalizeFontName(second.getName(), fontStyle);
							object secondCached = fontCache.get(secondKey);
							if (firstCached != null)
							{
								if (secondCached != null)
								{
									break;
								}
								return -1;
							}
							if (secondCached != null)
							{
								return 1;
							}
							break;
						}
						case 4:
						{
							// A family whose own style equals the requested style sorts first; if
							// both or neither match, the next criterion decides.
							if (first.getStyle() == fontStyle)
							{
								if (second.getStyle() == fontStyle)
								{
									break;
								}
								return -1;
							}
							if (second.getStyle() == fontStyle)
							{
								return 1;
							}
							break;
						}
						case 5:
						{
							// A family whose font type matches the requested type sorts first; if
							// both or neither match, the next criterion decides.
							if (first.getFontType() == (object) fontFamilyClass)
							{
								if (second.getFontType() == (object) fontFamilyClass)
								{
									break;
								}
								return -1;
							}
							if (second.getFontType() == (object) fontFamilyClass)
							{
								return 1;
							}
							break;
						}
					}
				}
				// Final tie-break by String.compareTo on the family names.
				return String.instancehelper_compareTo(first.getName(), second.getName());
			}

			[LineNumberTable(131)]
			[Modifiers(Modifiers.Public | Modifiers.Synthetic)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual int compare(object first, object second)
			{
				// Entry point used by List.sort. Both arguments are cast, so the list must hold
				// only FontFamily objects.
				return this.CompareFontFamilies((FontFamily) first, (FontFamily) second);
			}

			[Modifiers(Modifiers.Synthetic)]
			[LineNumberTable(131)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal FontFamilyComparer(string fontType, int style, Map fontCache, FontResolver.SortCriterion[] criteria, FontResolver.SortCriterionMap unused)
				: this(fontType, style, fontCache, criteria)
			{
			}

			[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
			public virtual Comparator thenComparing(Comparator other)
			{
				// Default Comparator methods are forwarded to shared helpers, so chaining and
				// reversing behave as for any java.util.Comparator.
				return Comparator.__DefaultMethods.thenComparing(this, other);
			}

			[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
			public virtual Comparator reversed()
			{
				return Comparator.__DefaultMethods.reversed(this);
			}

			[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
			public virtual Comparator thenComparing(Function keyExtractor, Comparator keyComparator)
			{
				return Comparator.__DefaultMethods.thenComparing(this, keyExtractor, keyComparator);
			}

			[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
			public virtual Comparator thenComparing(Function keyExtractor)
			{
				return Comparator.__DefaultMethods.thenComparing(this, keyExtractor);
			}

			[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
			public virtual Comparator thenComparingInt(ToIntFunction keyExtractor)
			{
				return Comparator.__DefaultMethods.thenComparingInt(this, keyExtractor);
			}

			[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
			public virtual Comparator thenComparingLong(ToLongFunction keyExtractor)
			{
				return Comparator.__DefaultMethods.thenComparingLong(this, keyExtractor);
			}

			[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
			public virtual Comparator thenComparingDouble(ToDoubleFunction keyExtractor)
			{
				return Comparator.__DefaultMethods.thenComparingDouble(this, keyExtractor);
			}

			bool Comparator.equals(object other)
			{
				return Object.instancehelper_equals(this, other);
			}

			/// <summary>
			/// The criteria in the order they are applied. CreateComparator receives a fresh copy
			/// from SortCriterion.values().
			/// </summary>
			private FontResolver.SortCriterion[] criteria;

			/// <summary>
			/// The font type the caller asked for, compared in the type criterion.
			/// </summary>
			private string fontFamilyClass;

			/// <summary>
			/// The requested style, used both for cache keys and for the style criterion.
			/// </summary>
			private int fontStyle;

			/// <summary>
			/// The resolver's own font cache, which the comparator only reads.
			/// </summary>
			private Map fontCache;
		}

		[Modifiers(Modifiers.Enum | Modifiers.Final | Modifiers.Super)]
		[System.Serializable]
		[InnerClass(null, Modifiers.Enum | Modifiers.Final | Modifiers.Static | Modifiers.Private)]
		[Signature("Ljava/lang/Enum<Lcom/solrivik/font/truetype/FontResolver$SortCriterion;>;")]
		internal sealed class SortCriterion : Enum
		{
			[Modifiers(Modifiers.Enum | Modifiers.Public | Modifiers.Static | Modifiers.Final)]
			public static FontResolver.SortCriterion SortByLayoutType;

			[Modifiers(Modifiers.Enum | Modifiers.Public | Modifiers.Static | Modifiers.Final)]
			public static FontResolver.SortCriterion SortByFontFamilyType;

			[Modifiers(Modifiers.Enum | Modifiers.Public | Modifiers.Static | Modifiers.Final)]
			public static FontResolver.SortCriterion SortByRank;

			[Modifiers(Modifiers.Enum | Modifiers.Public | Modifiers.Static | Modifiers.Final)]
			public static FontResolver.SortCriterion SortByStyle;

			[Modifiers(Modifiers.Enum | Modifiers.Public | Modifiers.Static | Modifiers.Final)]
			public static FontResolver.SortCriterion SortByUsedOrNotYetUsed;

			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			private static FontResolver.SortCriterion[] allValues;

			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public static void ClassInit()
			{
			}

			[LineNumberTable(110)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static FontResolver.SortCriterion[] values()
			{
				// Returns a copy, so a caller that changes the array cannot alter the shared
				// order.
				return (FontResolver.SortCriterion[]) allValues.Clone();
			}

			[Signature("()V")]
			[LineNumberTable(110)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private SortCriterion(string name, int ordinal)
				: base(name, ordinal)
			{
				System.GC.KeepAlive(this);
			}

			[LineNumberTable(110)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static FontResolver.SortCriterion valueOf(string name)
			{
				// Looks a constant up by its upper-case name, such as SORT_BY_RANK, not by the
				// field name.
				return (FontResolver.SortCriterion) Enum.valueOf(ClassLiteral<FontResolver.SortCriterion>.Value, name);
			}

			[LineNumberTable(new byte[]
			{
				159, 114, 98, 177, 177, 177, 177, 241, 49
			})]
			static SortCriterion()
			{
				SortByLayoutType = new FontResolver.SortCriterion("SORT_BY_LAYOUT_TYPE", 0);
				SortByFontFamilyType = new FontResolver.SortCriterion("SORT_BY_FONTFAMILY_TYPE", 1);
				SortByRank = new FontResolver.SortCriterion("SORT_BY_RANK", 2);
				SortByStyle = new FontResolver.SortCriterion("SORT_BY_STYLE", 3);
				SortByUsedOrNotYetUsed = new FontResolver.SortCriterion("SORT_BY_USED_OR_NOT_YET_USED", 4);
				// allValues keeps the ordinal order 0 to 4, which values() copies.
				allValues = new FontResolver.SortCriterion[] { SortByLayoutType, SortByFontFamilyType, SortByRank, SortByStyle, SortByUsedOrNotYetUsed };
			}
		}

		[Modifiers(Modifiers.Enum | Modifiers.Final | Modifiers.Super | Modifiers.Public)]
		[System.Serializable]
		[InnerClass(null, Modifiers.Enum | Modifiers.Final | Modifiers.Static | Modifiers.Public)]
		[Signature("Ljava/lang/Enum<Lcom/solrivik/font/truetype/FontResolver$OutputMode;>;")]
		public sealed class OutputMode : Enum
		{
			[HideFromJava]
			[System.Serializable]
			public enum __Enum
			{
				/// <summary>
				/// These numbers equal the ordinals given to the three constants in the static
				/// constructor.
				/// </summary>
				Java = 0,
				Pdf = 1,
				Ps = 2
			}

			[Modifiers(Modifiers.Enum | Modifiers.Public | Modifiers.Static | Modifiers.Final)]
			internal static FontResolver.OutputMode JavaMode;

			[Modifiers(Modifiers.Enum | Modifiers.Public | Modifiers.Static | Modifiers.Final)]
			internal static FontResolver.OutputMode PdfMode;

			[Modifiers(Modifiers.Enum | Modifiers.Public | Modifiers.Static | Modifiers.Final)]
			internal static FontResolver.OutputMode PsMode;

			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			private static FontResolver.OutputMode[] allValues;

			[Modifiers(Modifiers.Enum | Modifiers.Public | Modifiers.Static | Modifiers.Final)]
			public static FontResolver.OutputMode Java
			{
				[HideFromJava]
				get
				{
					return JavaMode;
				}
			}

			[Modifiers(Modifiers.Enum | Modifiers.Public | Modifiers.Static | Modifiers.Final)]
			public static FontResolver.OutputMode Pdf
			{
				[HideFromJava]
				get
				{
					return PdfMode;
				}
			}

			[Modifiers(Modifiers.Enum | Modifiers.Public | Modifiers.Static | Modifiers.Final)]
			public static FontResolver.OutputMode Ps
			{
				[HideFromJava]
				get
				{
					return PsMode;
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public static void ClassInit()
			{
			}

			[LineNumberTable(36)]
			[Signature("()V")]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private OutputMode(string name, int ordinal)
				: base(name, ordinal)
			{
				System.GC.KeepAlive(this);
			}

			[LineNumberTable(36)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static FontResolver.OutputMode[] values()
			{
				return (FontResolver.OutputMode[]) allValues.Clone();
			}

			[LineNumberTable(36)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static FontResolver.OutputMode valueOf(string name)
			{
				return (FontResolver.OutputMode) Enum.valueOf(ClassLiteral<FontResolver.OutputMode>.Value, name);
			}

			[LineNumberTable(new byte[]
			{
				159, 133, 98, 63, 18
			})]
			static OutputMode()
			{
				// JAVA, PDF and PS are the names valueOf accepts.
				JavaMode = new FontResolver.OutputMode("JAVA", 0);
				PdfMode = new FontResolver.OutputMode("PDF", 1);
				PsMode = new FontResolver.OutputMode("PS", 2);
				allValues = new FontResolver.OutputMode[] { JavaMode, PdfMode, PsMode };
			}
		}

		[EnclosingMethod(null, null, null)]
		[SpecialName]
		[InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Super)]
		internal class SortCriterionMap : Object
		{
			[Modifiers(Modifiers.Synthetic | Modifiers.Static | Modifiers.Final)]
			internal static int[] CriterionOrder;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public static void ClassInit()
			{
			}

			[LineNumberTable(159)]
			static SortCriterionMap()
			{
				// Sized from values(), so every ordinal has a slot. Any slot not set below stays
				// 0, which matches no case.
				CriterionOrder = new int[FontResolver.SortCriterion.values().Length];
				try
				{
					// Each assignment has its own try, so a NoSuchFieldError for one constant
					// leaves only that slot at 0; any other exception is rethrown.
					CriterionOrder[FontResolver.SortCriterion.SortByRank.ordinal()] = 1;
				}
				catch (System.Exception ex)
				{
					if (ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					// Layout type maps to case 2, the Type1 test.
					CriterionOrder[FontResolver.SortCriterion.SortByLayoutType.ordinal()] = 2;
				}
				catch (System.Exception ex)
				{
					if (ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					// Used-or-not-yet-used maps to case 3, the cached-first test.
					CriterionOrder[FontResolver.SortCriterion.SortByUsedOrNotYetUsed.ordinal()] = 3;
				}
				catch (System.Exception ex)
				{
					if (ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					// Style maps to case 4, the matching-style test.
					CriterionOrder[FontResolver.SortCriterion.SortByStyle.ordinal()] = 4;
				}
				catch (System.Exception ex)
				{
					if (ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					// Font family type maps to case 5, the matching-type test.
					CriterionOrder[FontResolver.SortCriterion.SortByFontFamilyType.ordinal()] = 5;
				}
				catch (System.Exception ex)
				{
					if (ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
			}

			[HideFromJava]
			internal SortCriterionMap()
			{
			}
		}

		// Marked NonSerialized, so it is left out of the serialized state.
		[System.NonSerialized]
		private LayoutCache layoutCache;

		// Maps normalized name-and-style keys to loaded TrueTypeFont objects. It is also handed to
		// FontFamilyComparer for the cached-first criterion.
		private Map fontCache;

		// Passed to every FontLoader.LoadFont call made by this resolver.
		private IFontResource fontSource;

		private OutputMode outputMode;
	}
}
