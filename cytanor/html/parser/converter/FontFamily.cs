/*
 * Resolves a CSS font-family list to one font family installed on this machine. During type
 * initialization it reads the installed family names, lowercased, from the local graphics
 * environment and fills fixed candidate lists for the generic names serif, sans-serif and
 * monospace. The attribute-set parseCssValue and the string constructor walk the list the same
 * way: split on commas, trim, strip matching quotes, then take the first installed entry. If none
 * is installed, they use the first generic name that resolves, and otherwise the first non-empty
 * entry. setFamily then checks whether the chosen font draws its glyphs only in the U+F000 range,
 * and isSymbolic reports the result.
 */
using cytanor.html.css;
using cytanor.html.utils;
using IKVM.Attributes;
using IKVM.Runtime;
#pragma warning disable CS1717 // Assignment made to same variable
using MethodImpl = System.Runtime.CompilerServices.MethodImplAttribute;
using MethodImplOptions = System.Runtime.CompilerServices.MethodImplOptions;
using System;
using java.awt;
namespace cytanor.html.parser.converter
{
	public class FontFamily : HtmlAttribute
	{
		/// <summary>
		/// Holds lowercase names. It stays empty if reading the fonts fails, and getSymbolicFont
		/// then accepts the first candidate it iterates to.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[Signature("Ljava/util/HashSet<Ljava/lang/String;>;")]
		private static java.util.HashSet AVAILABLE_FONT_FAMILIY_NAMES_;
		/// <summary>
		/// Candidate lists for the generic names. HashSet iteration order is unspecified, so when
		/// several candidates are installed, the order they were added does not decide which one
		/// wins.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[Signature("Ljava/util/HashSet<Ljava/lang/String;>;")]
		private static java.util.HashSet SERIF_FONTS_;
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[Signature("Ljava/util/HashSet<Ljava/lang/String;>;")]
		private static java.util.HashSet SANS_SERIF_FONTS_;
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[Signature("Ljava/util/HashSet<Ljava/lang/String;>;")]
		private static java.util.HashSet MONOSPACE_FONTS_;
		private String family;
		private bool symbolic;
		/// <summary>
		/// 61440 equals 0xF000, the same value translateSymbolic ORs into each character.
		/// </summary>
		private const int START_OF_SYMBOLIC_CHAR_INTERVAL = 61440;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void staticInit()
		{
		}
		[LineNumberTable(204)]
		public virtual String getFamily()
		{
			return this.family;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
	  {
		159, 76, 130, 105, 104, 116, 131, 111,
		131, 131
	  })]
		public override bool equals(Object obj)
		{
			// Compares the resolved family name case-sensitively, plus the important flag. The
			// original list text is ignored.
			if (obj is FontFamily)
			{
				FontFamily fontFamily = (FontFamily)obj;
				if (!java.lang.String.instancehelper_equals(fontFamily.getFamily(), this.getFamily()))
					return false;
				if (fontFamily.isImportant() != this.isImportant())
					return false;
				return true;
			}
			return false;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
	  {
		159, 89, 65, 68, 99, 110, 109, 131,
		109, 107, 107, 106, 198, 107, 119, 117,
		180, 116, 104, 106, 105, 105, 106, 163,
		100, 170, 100, 228, 37, 234, 96, 100,
		104, 105, 105, 105, 106, 131
	  })]
		protected internal override bool parseCssValue(javax.swing.text.MutableAttributeSet attrs, CSS.Attribute attr, String value, bool important)
		{
			int flag = important ? 1 : 0;
			String symbolic = null;
			String first = null;
			// "inherit" is stored as the shared value directly, and the list is not parsed.
			if (java.lang.String.instancehelper_equalsIgnoreCase("inherit", value))
			{
				attrs.addAttribute((Object)attr, (Object)AttributeValue.INHERIT);
				return true;
			}
			// For example, "'Foo Bar', serif" splits into "'Foo Bar'" and " serif"; trimming then
			// removes the leading space.
			String[] strArray = java.lang.String.instancehelper_split(value, ",");
			for (int index = 0; index < strArray.Length; ++index)
			{
				String str = java.lang.String.instancehelper_trim(strArray[index]);
				// Empty entries, such as the one between ",," or a trailing comma, are skipped.
				if (java.lang.String.instancehelper_length(str) != 0)
				{
					int num = (int)java.lang.String.instancehelper_charAt(str, 0);
					// 39 and 34 are the single and double quote characters. The first and last
					// characters must be the same quote, and length > 2 keeps at least one
					// character after stripping, so "\"Arial\"" becomes "Arial".
					if (java.lang.String.instancehelper_length(str) > 2 && (num == 39 || num == 34) && num == (int)java.lang.String.instancehelper_charAt(str, java.lang.String.instancehelper_length(str) - 1))
						str = java.lang.String.instancehelper_substring(str, 1, java.lang.String.instancehelper_length(str) - 1);
					// The lookup is lowercase, but the family keeps the case it was written in.
					// The first installed entry ends the search at once.
					if (FontFamily.AVAILABLE_FONT_FAMILIY_NAMES_.contains(java.lang.String.instancehelper_toLowerCase(str)))
					{
						FontFamily fontFamily = new FontFamily();
						fontFamily.setFamily(str);
						fontFamily.setString(value);
						fontFamily.setImportant(flag != 0);
						attrs.addAttribute(attr, fontFamily);
						return true;
					}
					// The first generic mapping found is the fallback; the first non-empty entry
					// is kept for a list without one.
					if (symbolic == null)
						symbolic = this.getSymbolicFont(str);
					if (first == null)
						first = str;
				}
			}
			// Trace for "Foo, serif" when Foo is not installed but georgia is: symbolic is
			// "georgia" and first is "Foo", so the result is "georgia". If no generic name
			// resolves, the result is "Foo".
			if (symbolic == null)
				symbolic = first;
			// This is null only when every entry was empty, as with "" or " , ". Nothing is added,
			// and false is returned.
			if (symbolic != null)
			{
				FontFamily fontFamily = new FontFamily();
				fontFamily.setFamily(symbolic);
				// The stored string keeps the whole original list, while the family holds only the
				// chosen name.
				fontFamily.setString(value);
				fontFamily.setImportant(flag != 0);
				attrs.addAttribute(attr, fontFamily);
				return true;
			}
			return false;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 123, 66, 105 })]
		internal FontFamily()
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 101, 162, 168, 159, 35, 136, 106, 110, 104, 110, 168 })]
		private void setFamily(String fontName)
		{
			this.family = fontName;
			// These are plain ASCII letters and digits, used to check whether the font covers
			// ordinary text.
			char[] chArray = new char[11]
			{
		'a',
		'b',
		'c',
		'd',
		'e',
		'f',
		'1',
		'2',
		'3',
		'4',
		'5'
			};
			this.symbolic = false;
			// Size 1 is enough here, since only glyph coverage is tested.
			Font font = new Font(fontName, Font.PLAIN, 1);
			// canDisplayUpTo returns -1 when every character can be shown. A font that cannot show
			// the ASCII sample but can show the same characters moved to U+F000+ is marked
			// symbolic; for example, 'a' (0x61) is tested as 0xF061.
			if (font.canDisplayUpTo(chArray, 0, chArray.Length) != -1)
			{
				// This modifies chArray in place, so the second check tests the shifted
				// characters.
				FontFamily.translateSymbolic(chArray);
				if (font.canDisplayUpTo(chArray, 0, chArray.Length) == -1)
					this.symbolic = true;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 110, 162, 100, 131, 104, 110, 127, 1, 122, 131, 99, 131, 110, 127, 2, 123, 132, 99, 131, 110, 127, 5, 123, 132, 99, 131 })]
		private String getSymbolicFont(String name)
		{
			// Returns null for a name that is not one of the three generic names, or when none of
			// its candidates is installed.
			if (name == null)
				return null;
			String lowerCase = java.lang.String.instancehelper_toLowerCase(name);
			if (java.lang.String.instancehelper_equals("serif", lowerCase))
			{
				java.util.Iterator iterator = FontFamily.SERIF_FONTS_.iterator();
				while (iterator.hasNext())
				{
					String str = (String)iterator.next();
					// When the installed-name set is empty, the first candidate from iteration is
					// accepted without checking it.
					if (FontFamily.AVAILABLE_FONT_FAMILIY_NAMES_.size() == 0 || FontFamily.AVAILABLE_FONT_FAMILIY_NAMES_.contains(str))
						return str;
				}
				return null;
			}
			if (java.lang.String.instancehelper_equals("sans-serif", lowerCase))
			{
				java.util.Iterator iterator = FontFamily.SANS_SERIF_FONTS_.iterator();
				while (iterator.hasNext())
				{
					String str = (String)iterator.next();
					if (FontFamily.AVAILABLE_FONT_FAMILIY_NAMES_.size() == 0 || FontFamily.AVAILABLE_FONT_FAMILIY_NAMES_.contains(str))
						return str;
				}
				return null;
			}
			if (!java.lang.String.instancehelper_equals("monospace", lowerCase))
				return null;
			java.util.Iterator iterator1 = FontFamily.MONOSPACE_FONTS_.iterator();
			while (iterator1.hasNext())
			{
				String str = (String)iterator1.next();
				if (FontFamily.AVAILABLE_FONT_FAMILIY_NAMES_.size() == 0 || FontFamily.AVAILABLE_FONT_FAMILIY_NAMES_.contains(str))
					return str;
			}
			return null;
		}
		[LineNumberTable(new byte[] { 159, 95, 98, 100, 131, 104, 46, 167 })]
		public static char[] translateSymbolic(char[] input)
		{
			// ORs 0xF000 into each character in place and returns the same array. For example, '1'
			// (0x31) becomes 0xF031. A null input returns null.
			if (input == null)
				return (char[])null;
			for (int index = 0; index < input.Length; ++index)
				input[index] |= '\uF000';
			return input;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 69, 65, 67, 103, 112 })]
		protected internal override AttributeValue parseCssValue(String valueStr, bool important)
		{
			int flag = important ? 1 : 0;
			// Parses into a temporary set and returns what was stored there. That is a FontFamily,
			// INHERIT, or null when nothing resolved.
			javax.swing.text.SimpleAttributeSet simpleAttributeSet = new javax.swing.text.SimpleAttributeSet();
			this.parseCssValue((javax.swing.text.MutableAttributeSet)simpleAttributeSet, CSS.Attribute.FONT_FAMILY, valueStr, flag != 0);
			return (AttributeValue)simpleAttributeSet.getAttribute(CSS.Attribute.FONT_FAMILY);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 122, 162, 105, 104, 136, 99, 109, 107, 107, 106, 198, 107, 119, 117, 180, 116, 107, 162, 100, 170, 100, 228, 41, 234, 92, 100, 106, 162 })]
		public FontFamily(String family)
		{
			// The family and string start as the whole list. If every entry is empty, setFamily is
			// never called, so the family stays the whole string and symbolic stays false.
			this.family = family;
			this.setString(family);
			String symbolic = null;
			String first = null;
			String[] strArray = java.lang.String.instancehelper_split(family, ",");
			for (int index = 0; index < strArray.Length; ++index)
			{
				String str = java.lang.String.instancehelper_trim(strArray[index]);
				if (java.lang.String.instancehelper_length(str) != 0)
				{
					int num = (int)java.lang.String.instancehelper_charAt(str, 0);
					if (java.lang.String.instancehelper_length(str) > 2 && (num == 39 || num == 34) && num == (int)java.lang.String.instancehelper_charAt(str, java.lang.String.instancehelper_length(str) - 1))
						str = java.lang.String.instancehelper_substring(str, 1, java.lang.String.instancehelper_length(str) - 1);
					if (FontFamily.AVAILABLE_FONT_FAMILIY_NAMES_.contains(java.lang.String.instancehelper_toLowerCase(str)))
					{
						// The family is replaced with the resolved name, while the string keeps
						// the full list.
						this.setFamily(str);
						return;
					}
					else
					{
						if (symbolic == null)
							symbolic = this.getSymbolicFont(str);
						if (first == null)
							first = str;
					}
				}
			}
			if (symbolic == null)
				symbolic = first;
			if (symbolic == null)
				return;
			this.setFamily(symbolic);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(284)]
		internal override AttributeValue parseHtmlValue(SolrivikHtmlDocument doc, String value)
		{
			// HTML values use the same list parsing and are never marked important.
			return this.parseCssValue(value, false);
		}
		[LineNumberTable(302)]
		public virtual bool isSymbolic()
		{
			return this.symbolic;
		}
		[LineNumberTable(new byte[] { 159, 135, 71, 107, 107, 107, 171, 108, 113, 51, 249, 70, 227, 61, 99, 107, 136, 113, 113, 113, 113, 145, 113, 113, 113, 113, 113, 113, 113, 145, 113, 113, 113, 113, 113, 113 })]
		static FontFamily()
		{
			HtmlAttribute.staticInit();
			FontFamily.AVAILABLE_FONT_FAMILIY_NAMES_ = new java.util.HashSet();
			FontFamily.SERIF_FONTS_ = new java.util.HashSet();
			FontFamily.SANS_SERIF_FONTS_ = new java.util.HashSet();
			FontFamily.MONOSPACE_FONTS_ = new java.util.HashSet();
			// If reading the fonts fails, the error is logged and the set stays empty; type
			// initialization still continues.
			try
			{
				foreach (String availableFontFamilyName in GraphicsEnvironment.getLocalGraphicsEnvironment().getAvailableFontFamilyNames())
					FontFamily.AVAILABLE_FONT_FAMILIY_NAMES_.add(java.lang.String.instancehelper_toLowerCase(availableFontFamilyName));
			}
			catch (System.Exception ex)
			{
				Exception exception = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				Logger.error("Failed to read the available fonts.");
				Logger.error(exception);
			}
			// Candidates are lowercase so they can be matched against the lowercased installed
			// names.
			FontFamily.SERIF_FONTS_.add("times");
			FontFamily.SERIF_FONTS_.add("times new roman");
			FontFamily.SERIF_FONTS_.add("ms serif");
			FontFamily.SERIF_FONTS_.add("georgia");
			FontFamily.SERIF_FONTS_.add("vera serif");
			FontFamily.SANS_SERIF_FONTS_.add("arial");
			FontFamily.SANS_SERIF_FONTS_.add("verdana");
			FontFamily.SANS_SERIF_FONTS_.add("helvetica");
			FontFamily.SANS_SERIF_FONTS_.add("calibri");
			FontFamily.SANS_SERIF_FONTS_.add("gothic");
			FontFamily.SANS_SERIF_FONTS_.add("urw gothic l");
			FontFamily.SANS_SERIF_FONTS_.add("lucida sans");
			FontFamily.SANS_SERIF_FONTS_.add("dejavu sans");
			FontFamily.MONOSPACE_FONTS_.add("courier");
			FontFamily.MONOSPACE_FONTS_.add("courier new");
			FontFamily.MONOSPACE_FONTS_.add("fixed");
			FontFamily.MONOSPACE_FONTS_.add("arial monospaced");
			FontFamily.MONOSPACE_FONTS_.add("fixedsys");
			FontFamily.MONOSPACE_FONTS_.add("lucide console");
		}
	}
}
