/*
 * Maps font family names onto three generic categories (SERIF, SANSSERIF, MONOSPACED), ranks
 * family names by fixed priority codes and builds AWT fonts from a family name, style bits and a
 * scaled size. ClassifyFamily does the matching; ResolveFamily and GetFamilyCode turn its result
 * into a name or a numeric code. A single static locator is shared by the process: GetLocator
 * creates the default one on first use, and SetLocator replaces it. Locators only forward Release
 * and Refresh to FontManager while they are the current one.
 */
using System;
using java.awt;
using java.awt.font;
using java.awt.image;
using java.lang;
using java.util;

namespace cytanor.font
{
	public class FontMapper : java.lang.Object
	{
		/// <summary>
		/// Shared by every caller; null until GetLocator or SetLocator assigns it.
		/// </summary>
		private static FontMapper.FontLocator locator;

		public static string ResolveFamily(string str)
		{
			string text = FontMapper.ClassifyFamily(str);
			if (text == null)
			{
				text = "SANSSERIF";
			}
			return text;
		}

		public static FontMapper.FontLocator GetLocator()
		{
			if (FontMapper.locator == null)
			{
				FontMapper.locator = new FontMapper.DefaultFontLocator();
			}
			return FontMapper.locator;
		}

		/// <summary>
		/// Passing null makes the next GetLocator call create a fresh default locator.
		/// </summary>
		public static void SetLocator(FontMapper.FontLocator fontLocator)
		{
			FontMapper.locator = fontLocator;
		}

		/// <summary>
		/// For example, "Courier New" lowercases to contain "courier", is classified MONOSPACED and
		/// gives 2; any SANSSERIF result gives 1.
		/// </summary>
		public static int GetFamilyCode(string str)
		{
			string text = FontMapper.ClassifyFamily(str);
			switch (text)
			{
			case "SERIF":
				return 0;
			case "MONOSPACED":
				return 2;
			default:
				return 1;
			}
		}

		public static byte[] getBytes(string @string)
		{
			byte[] array = new byte[@string.Length];
			int num = array.Length;
			for (int i = 0; i < num; i++)
			{
				array[i] = (byte)@string[i];
			}
			return array;
		}

		public static bool IsPrivateUse(char ch)
		{
			int code = ch;
			// 0xE000 to 0xF8FF is the Basic Multilingual Plane Private Use Area.
			if (code >= 0xE000 && code <= 0xF8FF)
			{
				return true;
			}
			if (code >= 0xF0000 && code <= 0x10FFFF)
			{
				return true;
			}
			if (code >= 0x8140 && code < 0x8DFF)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Throws on null input. Rules are tried in order and the first match wins, so "Microsoft
		/// Sans Serif" hits the sans check before the plain "serif" substring check. Most rules
		/// match a substring, but david, helvetica, verdana, dialog and dialoginput must equal the
		/// whole lowercased name. Any unmatched name falls through to SANSSERIF.
		/// </summary>
		public static string ClassifyFamily(string str)
		{
			string text = str.ToLower();
			if (text.IndexOf("sansserif") != -1 || text.IndexOf("sans serif") != -1)
			{
				return "SANSSERIF";
			}
			if (text.IndexOf("serif") != -1)
			{
				return "SERIF";
			}
			if (text.IndexOf("monospaced") != -1)
			{
				return "MONOSPACED";
			}
			if (text.IndexOf("browallia") != -1)
			{
				return "SANSSERIF";
			}
			if (text.IndexOf("cordia") != -1)
			{
				return "MONOSPACED";
			}
			if (text.IndexOf("angsana") != -1)
			{
				return "SERIF";
			}
			if (text.IndexOf("gulim") != -1)
			{
				return "SANSSERIF";
			}
			if (text.IndexOf("batang") != -1)
			{
				return "SERIF";
			}
			if (text.IndexOf("gothic") != -1)
			{
				return "SANSSERIF";
			}
			if (text.IndexOf("mincho") != -1)
			{
				return "SERIF";
			}
			if (text == "david")
			{
				return "SERIF";
			}
			if (text.IndexOf("simsun") != -1)
			{
				return "SERIF";
			}
			if (text.IndexOf("mingliu") != -1)
			{
				return "SERIF";
			}
			if (text.IndexOf("arial") != -1)
			{
				return "SANSSERIF";
			}
			if (text.IndexOf("times") != -1)
			{
				return "SERIF";
			}
			if (text.IndexOf("courier") != -1)
			{
				return "MONOSPACED";
			}
			if (text == "helvetica")
			{
				return "SANSSERIF";
			}
			if (text == "verdana")
			{
				return "SANSSERIF";
			}
			if (text == "dialog")
			{
				return "SANSSERIF";
			}
			if (text == "dialoginput")
			{
				return "MONOSPACED";
			}
			if (text.IndexOf("comic") != -1)
			{
				return "SANSSERIF";
			}
			return "SANSSERIF";
		}

		public static bool IsFontUsable(global::java.awt.Font font)
		{
			// Tests an 18 point copy so the caller's font is left as it is. The method returns
			// false as soon as a character of "Test" cannot be displayed; otherwise the result
			// comes from the string width measured on a 1x1 TYPE_INT_RGB image.
			global::java.awt.Font font2 = font.deriveFont(18.0f);
			string text = "Test";
			int num = text.Length;
			for (int i = 0; i < num; i++)
			{
				if (!font2.canDisplay(text[i]))
				{
					return false;
				}
			}
			BufferedImage bufferedImage = new BufferedImage(1, 1, 1);
			Graphics2D graphics2D = bufferedImage.createGraphics();
			graphics2D.setFont(font2);
			int num2 = graphics2D.getFontMetrics().stringWidth(text);
			return num2 <= 0;
		}

		/// <summary>
		/// Returns 1, 2 or 5 for the listed families and 10 for any other name. The "Arial Unicode"
		/// check is a case-sensitive prefix test, so "Arial Unicode MS" gives 5 but "arial unicode
		/// ms" gives 10; the exact "Arial" check comes first and does not match either one.
		/// </summary>
		public static int GetFontPriority(string str)
		{
			if (str.Equals("Arial", StringComparison.OrdinalIgnoreCase))
			{
				return 1;
			}
			if (str.Equals("Calibri", StringComparison.OrdinalIgnoreCase))
			{
				return 2;
			}
			if (str.Equals("Times New Roman", StringComparison.OrdinalIgnoreCase))
			{
				return 1;
			}
			if (str.Equals("Courier New", StringComparison.OrdinalIgnoreCase))
			{
				return 1;
			}
			if (str.StartsWith("Arial Unicode", StringComparison.Ordinal))
			{
				return 5;
			}
			if (str.Equals("Browallia", StringComparison.OrdinalIgnoreCase))
			{
				return 5;
			}
			if (str.Equals("Cordia", StringComparison.OrdinalIgnoreCase))
			{
				return 5;
			}
			if (str.Equals("Angsana New", StringComparison.OrdinalIgnoreCase))
			{
				return 5;
			}
			if (str.Equals("Gulim", StringComparison.OrdinalIgnoreCase))
			{
				return 5;
			}
			if (str.Equals("Batang", StringComparison.OrdinalIgnoreCase))
			{
				return 5;
			}
			if (str.Equals("MS Gothic", StringComparison.OrdinalIgnoreCase))
			{
				return 5;
			}
			if (str.Equals("Mincho", StringComparison.OrdinalIgnoreCase))
			{
				return 5;
			}
			if (str.Equals("Simsun", StringComparison.OrdinalIgnoreCase))
			{
				return 5;
			}
			if (str.Equals("Mingliu", StringComparison.OrdinalIgnoreCase))
			{
				return 5;
			}
			if (str.Equals("Verdana", StringComparison.OrdinalIgnoreCase))
			{
				return 5;
			}
			return 10;
		}

		public static global::java.awt.Font CreateFont(string text, int num, int num2)
		{
			// Only the two low bits count: bit 0 adds bold and bit 1 adds oblique, so 7 becomes 3
			// and gives both.
			int num3 = num & 3;
			Hashtable hashtable = new Hashtable();
			// The size is num2 divided by 15, so 150 gives a 10.0 point font.
			hashtable.put(TextAttribute.SIZE, new Float(num2 / 15.0));
			hashtable.put(TextAttribute.FAMILY, text);
			if ((num3 & 1) > 0)
			{
				hashtable.put(TextAttribute.WEIGHT, TextAttribute.WEIGHT_BOLD);
			}
			if ((num3 & 2) > 0)
			{
				hashtable.put(TextAttribute.POSTURE, TextAttribute.POSTURE_OBLIQUE);
			}
			return new global::java.awt.Font(hashtable);
		}

		public abstract class FontLocator : java.lang.Object
		{
			public abstract string getFontPath();

			public abstract bool IsAvailable();

			/// <summary>
			/// Does nothing unless this instance is the current locator; GetLocator may create the
			/// default locator while checking.
			/// </summary>
			public virtual void Release(object obj)
			{
				if (FontMapper.GetLocator() == this)
				{
					FontManager.NotifyChangeListeners(obj);
				}
			}

			public virtual void Refresh(object obj)
			{
				if (FontMapper.GetLocator() == this)
				{
					FontManager instance = FontManager.getInstance();
					if (instance.getAvailableFonts() != null)
					{
						instance.stateChanged(null);
					}
				}
			}
		}

		/// <summary>
		/// Has an empty font path and always reports itself available.
		/// </summary>
		internal sealed class DefaultFontLocator : FontMapper.FontLocator
		{
			internal DefaultFontLocator()
				: base()
			{
			}

			public override string getFontPath()
			{
				return "";
			}

			public override bool IsAvailable()
			{
				return true;
			}
		}
	}
}
