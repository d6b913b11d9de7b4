/*
 * Pairs each of a fixed set of 71 CSS properties with a temporary-style entry that records whether
 * its value may be inherited and which finder reads it. It offers lookups to that entry from a
 * property name or from a standard CSS.Attribute. Loading the outer class runs its static
 * constructor, whose call to Attribute.values() first runs the nested enum's initializer. That
 * initializer forces AttributeFinder to load, builds the constants in ordinal order, and has each
 * constant ask GenericFinder for its finder. Only after all constants exist is the shared map
 * filled, so both getAttribute overloads see a complete table, and after that the map is only
 * read.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.html.finder;
using ikvm.@internal;
using java.io;
using java.lang;
using java.security;
using java.util;

namespace cytanor.html.css
{
	/// <summary>
	/// Maps each standard CSS.Attribute to the one TemporaryStyle.Attribute wrapping it, so callers
	/// holding either a property name or a standard attribute can reach the temporary-style entry
	/// with its inherit flag and finder.
	/// </summary>
	public class TemporaryStyle : java.lang.Object
	{
		/// <summary>
		/// Runs before the first use of any static member of TemporaryStyle, so a caller's first
		/// getAttribute already finds the table filled. If building a constant or fetching a finder
		/// throws here, the type fails to initialise, and later uses of it throw as well.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 138, 130, 139, 116, 51, 167 })]
		static TemporaryStyle()
		{
			// The map is filled once, when the class is first touched, from every enum constant;
			// getAttribute reads it without locking, which holds only because nothing writes to it
			// after this initializer.
			ATTRIBUTE_MAP = new Hashtable();
			// Reading Attribute.values() triggers the nested enum's static initializer when it has
			// not run yet, so every constant and its finder exist before the loop starts. The
			// array is a fresh clone, so the loop cannot disturb allValues.
			var arr = Attribute.values();
			// The length is read once, which is enough because the array is a private clone that
			// nothing else can change; the loop visits all 71 constants in ordinal order.
			int num = arr.Length;
			for (int i = 0; i < num; i++)
			{
				// For example, at i = 24 att is COLOR, and the map gains the pair
				// CSS.Attribute.COLOR to TemporaryStyle.Attribute.COLOR. Hashtable.put rejects a
				// null key or value, so every constant must wrap a non-null standard attribute or
				// this loop throws during class initialisation.
				var att = arr[i];
				// Keys are the wrapped standard attributes, so if two constants ever wrapped the
				// same CSS.Attribute, the later one in declaration order would silently replace
				// the earlier one in the map.
				ATTRIBUTE_MAP.put(att.getOrigAttrib(), att);
			}
		}

		/// <summary>
		/// Lookup table from standard attribute to temporary attribute; a standard attribute with
		/// no temporary counterpart has no key here, so lookups for it return null.
		/// </summary>
		[Signature("Ljava/util/Hashtable<Lcom/solrivik/html/css/CSS$Attribute;Lcom/solrivik/html/css/TemporaryStyle$Attribute;>;")]
		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
		private static Hashtable ATTRIBUTE_MAP;

		/// <summary>
		/// Carries no state: every field and method of the outer class is static, so an instance
		/// adds nothing to what the static lookups give.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(16)]
		public TemporaryStyle()
		{
		}

		/// <summary>
		/// Resolves a property name through CSS.getAttribute and then through the map. The result
		/// is null whenever the name has no temporary counterpart in the map, so callers must check
		/// for null.
		/// </summary>
		[LineNumberTable(31)]
		[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
		public static Attribute getAttribute(string name)
		{
			// Hashtable.get throws on a null key, so if CSS.getAttribute yields null for an
			// unknown name this line throws instead of returning null.
			return (Attribute)ATTRIBUTE_MAP.get(CSS.getAttribute(name));
		}

		/// <summary>
		/// Returns the temporary attribute wrapping the given standard attribute, or null when none
		/// wraps it; a null argument makes Hashtable.get throw.
		/// </summary>
		[LineNumberTable(40)]
		[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
		public static Attribute getAttribute(CSS.Attribute origAttribute)
		{
			// For example, passing CSS.Attribute.FONT_SIZE returns
			// TemporaryStyle.Attribute.FONT_SIZE, whose isInheritAllowed gives false. The cast
			// cannot fail for a found entry because the static constructor stores only Attribute
			// values; a miss returns null, and the cast passes the null through.
			return (Attribute)ATTRIBUTE_MAP.get(origAttribute);
		}

		/// <summary>
		/// Enum of the properties that may be set as a temporary style. Each constant pairs a
		/// standard CSS.Attribute with whether its value may be inherited and with the finder that
		/// reads it.
		/// </summary>
		[Serializable]
		[Signature("Ljava/lang/Enum<Lcom/solrivik/html/css/TemporaryStyle$Attribute;>;")]
		[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Super | IKVM.Attributes.Modifiers.Enum)]
		[InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public sealed class Attribute : java.lang.Enum
		{
			/// <summary>
			/// Constants are built in declaration order and each ordinal must equal its position in
			/// allValues and in __Enum; adding, removing or reordering a constant means updating
			/// all three together.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				159, 128, 66, 151, 151, 151, 151, 151, 247, 70,
				151, 151, 151, 248, 70, 152, 152, 216, 152, 152,
				152, 152, 216, 152, 152, 216, 152, 152, 152, 152,
				152, 152, 216, 152, 152, 152, 152, 152, 152, 152,
				152, 152, 152, 152, 152, 216, 152, 152, 152, 152,
				152, 152, 152, 152, 152, 216, 152, 152, 152, 152,
				152, 152, 152, 152, 152, 152, 152, 152, 152, 152,
				152, 152, 152, 152, 152, 248, 159, 88
			})]
			static Attribute()
			{
				// The finders are made by AttributeFinder's static initialiser; .NET runs an
				// interface's initialiser only when one of its fields is read, so it is run here
				// before the constructors below look the finders up.
				RuntimeHelpers.RunClassConstructor(typeof(AttributeFinder).TypeHandle);
				// The six background properties take ordinals 0 to 5, and none of them is
				// inheritable. Each constant's name string is also what name() and valueOf use, so
				// it must be spelled exactly as the property is declared.
				BACKGROUND_ATTACHMENT = new Attribute("BACKGROUND_ATTACHMENT", 0, CSS.Attribute.BACKGROUND_ATTACHMENT, allowInherit: false);
				BACKGROUND_COLOR = new Attribute("BACKGROUND_COLOR", 1, CSS.Attribute.BACKGROUND_COLOR, allowInherit: false);
				BACKGROUND_IMAGE = new Attribute("BACKGROUND_IMAGE", 2, CSS.Attribute.BACKGROUND_IMAGE, allowInherit: false);
				BACKGROUND_POSITION = new Attribute("BACKGROUND_POSITION", 3, CSS.Attribute.BACKGROUND_POSITION, allowInherit: false);
				BACKGROUND_REPEAT = new Attribute("BACKGROUND_REPEAT", 4, CSS.Attribute.BACKGROUND_REPEAT, allowInherit: false);
				BACKGROUND_SIZE = new Attribute("BACKGROUND_SIZE", 5, CSS.Attribute.BACKGROUND_SIZE, allowInherit: false);
				// Each border side gets separate color, style and width constants. Ordinals 6 to
				// 20 run through the bottom, collapse, left, right, spacing, style and top
				// entries, all with inheritance off.
				BORDER_BOTTOM_COLOR = new Attribute("BORDER_BOTTOM_COLOR", 6, CSS.Attribute.BORDER_BOTTOM_COLOR, allowInherit: false);
				BORDER_BOTTOM_STYLE = new Attribute("BORDER_BOTTOM_STYLE", 7, CSS.Attribute.BORDER_BOTTOM_STYLE, allowInherit: false);
				BORDER_BOTTOM_WIDTH = new Attribute("BORDER_BOTTOM_WIDTH", 8, CSS.Attribute.BORDER_BOTTOM_WIDTH, allowInherit: false);
				BORDER_COLLAPSE = new Attribute("BORDER_COLLAPSE", 9, CSS.Attribute.BORDER_COLLAPSE, allowInherit: false);
				BORDER_LEFT_COLOR = new Attribute("BORDER_LEFT_COLOR", 10, CSS.Attribute.BORDER_LEFT_COLOR, allowInherit: false);
				BORDER_LEFT_STYLE = new Attribute("BORDER_LEFT_STYLE", 11, CSS.Attribute.BORDER_LEFT_STYLE, allowInherit: false);
				BORDER_LEFT_WIDTH = new Attribute("BORDER_LEFT_WIDTH", 12, CSS.Attribute.BORDER_LEFT_WIDTH, allowInherit: false);
				BORDER_RIGHT_COLOR = new Attribute("BORDER_RIGHT_COLOR", 13, CSS.Attribute.BORDER_RIGHT_COLOR, allowInherit: false);
				BORDER_RIGHT_STYLE = new Attribute("BORDER_RIGHT_STYLE", 14, CSS.Attribute.BORDER_RIGHT_STYLE, allowInherit: false);
				BORDER_RIGHT_WIDTH = new Attribute("BORDER_RIGHT_WIDTH", 15, CSS.Attribute.BORDER_RIGHT_WIDTH, allowInherit: false);
				// BORDER_SPACING and BORDER_STYLE, at 16 and 17, sit between the right-side and
				// top-side entries rather than beside the other border groups.
				BORDER_SPACING = new Attribute("BORDER_SPACING", 16, CSS.Attribute.BORDER_SPACING, allowInherit: false);
				BORDER_STYLE = new Attribute("BORDER_STYLE", 17, CSS.Attribute.BORDER_STYLE, allowInherit: false);
				BORDER_TOP_COLOR = new Attribute("BORDER_TOP_COLOR", 18, CSS.Attribute.BORDER_TOP_COLOR, allowInherit: false);
				BORDER_TOP_STYLE = new Attribute("BORDER_TOP_STYLE", 19, CSS.Attribute.BORDER_TOP_STYLE, allowInherit: false);
				BORDER_TOP_WIDTH = new Attribute("BORDER_TOP_WIDTH", 20, CSS.Attribute.BORDER_TOP_WIDTH, allowInherit: false);
				// BOTTOM, CLEAR and CONTENT take ordinals 21 to 23. CONTENT sits before COLOR, so
				// the sequence is not alphabetical; sorting these lines would break the match
				// between declaration order and the explicit ordinals.
				BOTTOM = new Attribute("BOTTOM", 21, CSS.Attribute.BOTTOM, allowInherit: false);
				CLEAR = new Attribute("CLEAR", 22, CSS.Attribute.CLEAR, allowInherit: false);
				CONTENT = new Attribute("CONTENT", 23, CSS.Attribute.CONTENT, allowInherit: false);
				// COLOR is one of the few constants marked inheritable; the flag is set per
				// constant here and read back through isInheritAllowed.
				COLOR = new Attribute("COLOR", 24, CSS.Attribute.COLOR, allowInherit: true);
				// DISPLAY, ordinal 25, comes before DIRECTION; ordinals follow this declaration
				// order, not the alphabet.
				DISPLAY = new Attribute("DISPLAY", 25, CSS.Attribute.DISPLAY, allowInherit: false);
				// DIRECTION, ordinal 26, is inheritable, like COLOR two entries before it.
				DIRECTION = new Attribute("DIRECTION", 26, CSS.Attribute.DIRECTION, allowInherit: true);
				FLOAT = new Attribute("FLOAT", 27, CSS.Attribute.FLOAT, allowInherit: false);
				// FONT_FAMILY, ordinal 28, opens the font group; of its five members only
				// FONT_SIZE has inheritance off.
				FONT_FAMILY = new Attribute("FONT_FAMILY", 28, CSS.Attribute.FONT_FAMILY, allowInherit: true);
				// FONT_SIZE is not inheritable even though the other font properties next to it
				// are, so keep this flag when grouping or reordering the font entries.
				FONT_SIZE = new Attribute("FONT_SIZE", 29, CSS.Attribute.FONT_SIZE, allowInherit: false);
				// FONT_STYLE, FONT_VARIANT and FONT_WEIGHT, ordinals 30 to 32, are all
				// inheritable.
				FONT_STYLE = new Attribute("FONT_STYLE", 30, CSS.Attribute.FONT_STYLE, allowInherit: true);
				FONT_VARIANT = new Attribute("FONT_VARIANT", 31, CSS.Attribute.FONT_VARIANT, allowInherit: true);
				FONT_WEIGHT = new Attribute("FONT_WEIGHT", 32, CSS.Attribute.FONT_WEIGHT, allowInherit: true);
				// HEIGHT, LEFT and LETTER_SPACING, ordinals 33 to 35, have inheritance off.
				HEIGHT = new Attribute("HEIGHT", 33, CSS.Attribute.HEIGHT, allowInherit: false);
				LEFT = new Attribute("LEFT", 34, CSS.Attribute.LEFT, allowInherit: false);
				LETTER_SPACING = new Attribute("LETTER_SPACING", 35, CSS.Attribute.LETTER_SPACING, allowInherit: false);
				// LINE_HEIGHT, ordinal 36, is inheritable.
				LINE_HEIGHT = new Attribute("LINE_HEIGHT", 36, CSS.Attribute.LINE_HEIGHT, allowInherit: true);
				// LIST_STYLE and its three longhand constants, ordinals 37 to 40, are all
				// inheritable, so the same inherit rule holds whichever of the four is looked up.
				LIST_STYLE = new Attribute("LIST_STYLE", 37, CSS.Attribute.LIST_STYLE, allowInherit: true);
				LIST_STYLE_IMAGE = new Attribute("LIST_STYLE_IMAGE", 38, CSS.Attribute.LIST_STYLE_IMAGE, allowInherit: true);
				LIST_STYLE_POSITION = new Attribute("LIST_STYLE_POSITION", 39, CSS.Attribute.LIST_STYLE_POSITION, allowInherit: true);
				LIST_STYLE_TYPE = new Attribute("LIST_STYLE_TYPE", 40, CSS.Attribute.LIST_STYLE_TYPE, allowInherit: true);
				// The four margins take ordinals 41 to 44, and none is inheritable.
				MARGIN_BOTTOM = new Attribute("MARGIN_BOTTOM", 41, CSS.Attribute.MARGIN_BOTTOM, allowInherit: false);
				MARGIN_LEFT = new Attribute("MARGIN_LEFT", 42, CSS.Attribute.MARGIN_LEFT, allowInherit: false);
				MARGIN_RIGHT = new Attribute("MARGIN_RIGHT", 43, CSS.Attribute.MARGIN_RIGHT, allowInherit: false);
				MARGIN_TOP = new Attribute("MARGIN_TOP", 44, CSS.Attribute.MARGIN_TOP, allowInherit: false);
				// MIN_HEIGHT and MIN_WIDTH take 45 and 46, and MAX_HEIGHT and MAX_WIDTH take 47
				// and 48. The MIN pair comes first, and all four have inheritance off.
				MIN_HEIGHT = new Attribute("MIN_HEIGHT", 45, CSS.Attribute.MIN_HEIGHT, allowInherit: false);
				MIN_WIDTH = new Attribute("MIN_WIDTH", 46, CSS.Attribute.MIN_WIDTH, allowInherit: false);
				MAX_HEIGHT = new Attribute("MAX_HEIGHT", 47, CSS.Attribute.MAX_HEIGHT, allowInherit: false);
				MAX_WIDTH = new Attribute("MAX_WIDTH", 48, CSS.Attribute.MAX_WIDTH, allowInherit: false);
				// OUTLINE, ordinal 49, is inheritable, while OVERFLOW beside it is not.
				OUTLINE = new Attribute("OUTLINE", 49, CSS.Attribute.OUTLINE, allowInherit: true);
				OVERFLOW = new Attribute("OVERFLOW", 50, CSS.Attribute.OVERFLOW, allowInherit: false);
				// The four paddings take ordinals 51 to 54 with inheritance off, as do POSITION
				// and RIGHT at 55 and 56.
				PADDING_BOTTOM = new Attribute("PADDING_BOTTOM", 51, CSS.Attribute.PADDING_BOTTOM, allowInherit: false);
				PADDING_LEFT = new Attribute("PADDING_LEFT", 52, CSS.Attribute.PADDING_LEFT, allowInherit: false);
				PADDING_RIGHT = new Attribute("PADDING_RIGHT", 53, CSS.Attribute.PADDING_RIGHT, allowInherit: false);
				PADDING_TOP = new Attribute("PADDING_TOP", 54, CSS.Attribute.PADDING_TOP, allowInherit: false);
				POSITION = new Attribute("POSITION", 55, CSS.Attribute.POSITION, allowInherit: false);
				RIGHT = new Attribute("RIGHT", 56, CSS.Attribute.RIGHT, allowInherit: false);
				// Among the text constants at 57 to 60, TEXT_ALIGN, TEXT_INDENT and TEXT_TRANSFORM
				// are inheritable, while TEXT_DECORATION is not.
				TEXT_ALIGN = new Attribute("TEXT_ALIGN", 57, CSS.Attribute.TEXT_ALIGN, allowInherit: true);
				TEXT_DECORATION = new Attribute("TEXT_DECORATION", 58, CSS.Attribute.TEXT_DECORATION, allowInherit: false);
				TEXT_INDENT = new Attribute("TEXT_INDENT", 59, CSS.Attribute.TEXT_INDENT, allowInherit: true);
				TEXT_TRANSFORM = new Attribute("TEXT_TRANSFORM", 60, CSS.Attribute.TEXT_TRANSFORM, allowInherit: true);
				// TOP through VISIBILITY, ordinals 61 to 65, all have inheritance off.
				TOP = new Attribute("TOP", 61, CSS.Attribute.TOP, allowInherit: false);
				// TRANSFORM and TRANSFORM_ORIGIN, at 62 and 63, take the same false flag as the
				// positioning entries around them.
				TRANSFORM = new Attribute("TRANSFORM", 62, CSS.Attribute.TRANSFORM, allowInherit: false);
				TRANSFORM_ORIGIN = new Attribute("TRANSFORM_ORIGIN", 63, CSS.Attribute.TRANSFORM_ORIGIN, allowInherit: false);
				VERTICAL_ALIGN = new Attribute("VERTICAL_ALIGN", 64, CSS.Attribute.VERTICAL_ALIGN, allowInherit: false);
				VISIBILITY = new Attribute("VISIBILITY", 65, CSS.Attribute.VISIBILITY, allowInherit: false);
				// WORD_SPACING and WHITE_SPACE, ordinals 66 and 67, are the last inheritable
				// constants; in all, 17 of the 71 constants pass true.
				WORD_SPACING = new Attribute("WORD_SPACING", 66, CSS.Attribute.WORD_SPACING, allowInherit: true);
				WHITE_SPACE = new Attribute("WHITE_SPACE", 67, CSS.Attribute.WHITE_SPACE, allowInherit: true);
				// WIDTH at 68 is followed by UNICODEBIDI and ZINDEX, which sit after it rather
				// than in alphabetical place.
				WIDTH = new Attribute("WIDTH", 68, CSS.Attribute.WIDTH, allowInherit: false);
				UNICODEBIDI = new Attribute("UNICODEBIDI", 69, CSS.Attribute.UNICODEBIDI, allowInherit: false);
				// ZINDEX takes the last ordinal, 70, so allValues and every array returned by
				// values() hold 71 entries.
				ZINDEX = new Attribute("ZINDEX", 70, CSS.Attribute.ZINDEX, allowInherit: false);
				// Backing array for values(); it must list every constant exactly once, in ordinal
				// order, because values() hands out copies of it as the full enumeration.
				allValues = new Attribute[]
				{
					BACKGROUND_ATTACHMENT, BACKGROUND_COLOR, BACKGROUND_IMAGE, BACKGROUND_POSITION, BACKGROUND_REPEAT, BACKGROUND_SIZE, BORDER_BOTTOM_COLOR, BORDER_BOTTOM_STYLE, BORDER_BOTTOM_WIDTH, BORDER_COLLAPSE,
					BORDER_LEFT_COLOR, BORDER_LEFT_STYLE, BORDER_LEFT_WIDTH, BORDER_RIGHT_COLOR, BORDER_RIGHT_STYLE, BORDER_RIGHT_WIDTH, BORDER_SPACING, BORDER_STYLE, BORDER_TOP_COLOR, BORDER_TOP_STYLE,
					BORDER_TOP_WIDTH, BOTTOM, CLEAR, CONTENT, COLOR, DISPLAY, DIRECTION, FLOAT, FONT_FAMILY, FONT_SIZE,
					FONT_STYLE, FONT_VARIANT, FONT_WEIGHT, HEIGHT, LEFT, LETTER_SPACING, LINE_HEIGHT, LIST_STYLE, LIST_STYLE_IMAGE, LIST_STYLE_POSITION,
					LIST_STYLE_TYPE, MARGIN_BOTTOM, MARGIN_LEFT, MARGIN_RIGHT, MARGIN_TOP, MIN_HEIGHT, MIN_WIDTH, MAX_HEIGHT, MAX_WIDTH, OUTLINE,
					OVERFLOW, PADDING_BOTTOM, PADDING_LEFT, PADDING_RIGHT, PADDING_TOP, POSITION, RIGHT, TEXT_ALIGN, TEXT_DECORATION, TEXT_INDENT,
					TEXT_TRANSFORM, TOP, TRANSFORM, TRANSFORM_ORIGIN, VERTICAL_ALIGN, VISIBILITY, WORD_SPACING, WHITE_SPACE, WIDTH, UNICODEBIDI,
					ZINDEX
				};
			}

			/// <summary>
			/// The name and ordinal go to java.lang.Enum; the other arguments fix the standard
			/// attribute, the inherit flag and the finder for the life of the constant.
			/// </summary>
			[Signature("(Lcom/solrivik/html/css/CSS$Attribute;Z)V")]
			[LineNumberTable(new byte[]
			{
				159, 86, 161, 68, 107, 104, 200, 103, 104, 104
			})]
			private Attribute(string str, int i, CSS.Attribute origAttrib, bool allowInherit) : base(str, i)
			{
				// The local copy adds nothing; the flag reaches the field unchanged.
				bool flag = allowInherit;
				// The parameter shares the field's name, so this. is needed to store it. No
				// argument checks are made: whatever is passed is stored as is and also handed to
				// GenericFinder.getFinder.
				this.origAttrib = origAttrib;
				this.allowInherit = flag;
				// The finder is fetched once per constant while the enum's static initializer
				// runs (after AttributeFinder's) and cached here rather than looked up on each read.
				this.finder = GenericFinder.getFinder(origAttrib);
			}

			/// <summary>
			/// The clone is shallow: callers get a new array but the same constant objects. For
			/// example, values()[24] is the very COLOR instance, and values().Length is 71.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(48)]
			public static Attribute[] values()
			{
				// Returns a clone so that callers who change the returned array cannot alter
				// allValues or what later calls see.
				return (Attribute[])allValues.Clone();
			}

			/// <summary>
			/// ClassLiteral&lt;Attribute&gt;.Value supplies the Java class object that Enum.valueOf
			/// searches. Matching is exact and case-sensitive, so "font_size" fails where
			/// "FONT_SIZE" succeeds, and a null name throws too.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(48)]
			public static Attribute valueOf(string name)
			{
				// Uses Java enum lookup by constant name, such as "FONT_SIZE", not by the CSS
				// property name; an unknown name throws instead of returning null.
				return (Attribute)java.lang.Enum.valueOf(ClassLiteral<Attribute>.Value, name);
			}

			/// <summary>
			/// Tells whether a value of this property may be inherited, as fixed for the constant
			/// in the static initializer.
			/// </summary>
			[LineNumberTable(244)]
			public bool isInheritAllowed()
			{
				// For example, COLOR gives true and FONT_SIZE gives false; the value is read
				// straight from the field with no lookup.
				return this.allowInherit;
			}

			/// <summary>
			/// Returns the standard attribute this constant wraps; it is also this constant's key
			/// in ATTRIBUTE_MAP.
			/// </summary>
			[LineNumberTable(252)]
			public CSS.Attribute getOrigAttrib()
			{
				// As long as each constant wraps a different standard attribute,
				// TemporaryStyle.getAttribute(x.getOrigAttrib()) returns x itself for every
				// constant x.
				return this.origAttrib;
			}

			/// <summary>
			/// Returns the finder cached at construction; every call on the same constant gives the
			/// same instance.
			/// </summary>
			[LineNumberTable(260)]
			[Signature("()Lcom/solrivik/html/finder/AttributeFinder<+Lcom/solrivik/html/parser/converter/AttributeValue;>;")]
			public AttributeFinder getFinder()
			{
				// Returns the stored reference itself, so any state held by the finder is shared
				// by every caller of this constant.
				return this.finder;
			}

			/// <summary>
			/// Prefixes the wrapped attribute's text with "TEMP: " so a temporary attribute can be
			/// told apart from the standard one in logs.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(269)]
			public override string toString()
			{
				// Overrides only Enum's toString; name() still yields the bare constant name. Code
				// that feeds toString output back into valueOf therefore gets an exception rather
				// than a match.
				StringBuilder sb = new StringBuilder();
				// For COLOR the result is "TEMP: " followed by whatever
				// CSS.Attribute.COLOR.toString returns; the text after the prefix depends entirely
				// on that method.
				sb.append("TEMP: ").append(this.origAttrib.toString());
				return sb.toString();
			}

			/// <summary>
			/// Each constant is a get-only static auto-property. C# allows assigning such a
			/// property only inside the static constructor, so the constants cannot be replaced
			/// after initialisation. Until its assignment runs, a property reads as null.
			/// </summary>
			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute BACKGROUND_ATTACHMENT
			{
				// The getter is marked to be kept out of the Java view of the type, so Java-side
				// code does not see it as a method.
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute BACKGROUND_COLOR
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute BACKGROUND_IMAGE
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute BACKGROUND_POSITION
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute BACKGROUND_REPEAT
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute BACKGROUND_SIZE
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute BORDER_BOTTOM_COLOR
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute BORDER_BOTTOM_STYLE
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute BORDER_BOTTOM_WIDTH
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute BORDER_COLLAPSE
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute BORDER_LEFT_COLOR
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute BORDER_LEFT_STYLE
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute BORDER_LEFT_WIDTH
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute BORDER_RIGHT_COLOR
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute BORDER_RIGHT_STYLE
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute BORDER_RIGHT_WIDTH
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute BORDER_SPACING
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute BORDER_STYLE
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute BORDER_TOP_COLOR
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute BORDER_TOP_STYLE
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute BORDER_TOP_WIDTH
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute BOTTOM
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute CLEAR
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute CONTENT
			{
				[HideFromJava]
				get;
			}

			/// <summary>
			/// COLOR, ordinal 24, is the first constant in declaration order whose inherit flag is
			/// true.
			/// </summary>
			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute COLOR
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute DISPLAY
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute DIRECTION
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute FLOAT
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute FONT_FAMILY
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute FONT_SIZE
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute FONT_STYLE
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute FONT_VARIANT
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute FONT_WEIGHT
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute HEIGHT
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute LEFT
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute LETTER_SPACING
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute LINE_HEIGHT
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute LIST_STYLE
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute LIST_STYLE_IMAGE
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute LIST_STYLE_POSITION
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute LIST_STYLE_TYPE
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute MARGIN_BOTTOM
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute MARGIN_LEFT
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute MARGIN_RIGHT
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute MARGIN_TOP
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute MIN_HEIGHT
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute MIN_WIDTH
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute MAX_HEIGHT
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute MAX_WIDTH
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute OUTLINE
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute OVERFLOW
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute PADDING_BOTTOM
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute PADDING_LEFT
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute PADDING_RIGHT
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute PADDING_TOP
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute POSITION
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute RIGHT
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute TEXT_ALIGN
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute TEXT_DECORATION
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute TEXT_INDENT
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute TEXT_TRANSFORM
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute TOP
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute TRANSFORM
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute TRANSFORM_ORIGIN
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute VERTICAL_ALIGN
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute VISIBILITY
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute WORD_SPACING
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute WHITE_SPACE
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute WIDTH
			{
				[HideFromJava]
				get;
			}

			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute UNICODEBIDI
			{
				[HideFromJava]
				get;
			}

			/// <summary>
			/// ZINDEX is the last constant property and matches the final entry of allValues and of
			/// __Enum.
			/// </summary>
			[Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
			public static Attribute ZINDEX
			{
				[HideFromJava]
				get;
			}

			/// <summary>
			/// The wrapped standard attribute. It supplies the map key, the argument to the
			/// GenericFinder lookup and the text after the prefix in toString.
			/// </summary>
			[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
			private CSS.Attribute origAttrib;

			/// <summary>
			/// Set only in the constructor and never changed afterwards, although it carries no
			/// final modifier like the fields beside it.
			/// </summary>
			private bool allowInherit;

			/// <summary>
			/// The finder handed out by getFinder; it is whatever GenericFinder.getFinder returned
			/// for origAttrib during construction.
			/// </summary>
			[Signature("Lcom/solrivik/html/finder/AttributeFinder<+Lcom/solrivik/html/parser/converter/AttributeValue;>;")]
			[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
			private AttributeFinder finder;

			/// <summary>
			/// Holds the constants in ordinal order; values() exposes only clones of it.
			/// </summary>
			[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
			private static Attribute[] allValues;

			/// <summary>
			/// .NET enum view of the same constants; its member order must match the Java ordinals
			/// set in the static initializer.
			/// </summary>
			[Serializable]
			[HideFromJava]
			public enum __Enum
			{
				/// <summary>
				/// Members take implicit values from 0 upward, so BACKGROUND_ATTACHMENT is 0,
				/// matching the ordinal passed to its Java constant; inserting a member shifts
				/// every later value by one.
				/// </summary>
				BACKGROUND_ATTACHMENT,
				BACKGROUND_COLOR,
				BACKGROUND_IMAGE,
				BACKGROUND_POSITION,
				BACKGROUND_REPEAT,
				BACKGROUND_SIZE,
				BORDER_BOTTOM_COLOR,
				BORDER_BOTTOM_STYLE,
				BORDER_BOTTOM_WIDTH,
				BORDER_COLLAPSE,
				BORDER_LEFT_COLOR,
				BORDER_LEFT_STYLE,
				BORDER_LEFT_WIDTH,
				BORDER_RIGHT_COLOR,
				BORDER_RIGHT_STYLE,
				BORDER_RIGHT_WIDTH,
				BORDER_SPACING,
				BORDER_STYLE,
				BORDER_TOP_COLOR,
				BORDER_TOP_STYLE,
				BORDER_TOP_WIDTH,
				BOTTOM,
				CLEAR,
				CONTENT,
				/// <summary>
				/// COLOR is 24 here, as it is in the static initializer.
				/// </summary>
				COLOR,
				DISPLAY,
				DIRECTION,
				FLOAT,
				FONT_FAMILY,
				/// <summary>
				/// FONT_SIZE is 29, the same as its Java ordinal.
				/// </summary>
				FONT_SIZE,
				FONT_STYLE,
				FONT_VARIANT,
				FONT_WEIGHT,
				HEIGHT,
				LEFT,
				LETTER_SPACING,
				LINE_HEIGHT,
				LIST_STYLE,
				LIST_STYLE_IMAGE,
				LIST_STYLE_POSITION,
				LIST_STYLE_TYPE,
				MARGIN_BOTTOM,
				MARGIN_LEFT,
				MARGIN_RIGHT,
				MARGIN_TOP,
				MIN_HEIGHT,
				MIN_WIDTH,
				MAX_HEIGHT,
				MAX_WIDTH,
				OUTLINE,
				OVERFLOW,
				PADDING_BOTTOM,
				PADDING_LEFT,
				PADDING_RIGHT,
				PADDING_TOP,
				POSITION,
				RIGHT,
				TEXT_ALIGN,
				TEXT_DECORATION,
				TEXT_INDENT,
				TEXT_TRANSFORM,
				TOP,
				TRANSFORM,
				TRANSFORM_ORIGIN,
				VERTICAL_ALIGN,
				VISIBILITY,
				WORD_SPACING,
				WHITE_SPACE,
				/// <summary>
				/// WIDTH, UNICODEBIDI and ZINDEX keep the same trailing order as in allValues.
				/// </summary>
				WIDTH,
				UNICODEBIDI,
				/// <summary>
				/// ZINDEX is 70, the highest value, so casting an ordinal above 70 to __Enum gives
				/// a value with no named member.
				/// </summary>
				ZINDEX
			}
		}
	}
}
