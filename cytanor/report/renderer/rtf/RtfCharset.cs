/*
 * Defines a fixed set of 22 RTF character-set constants built on java.lang.Enum, each pairing a
 * constant name and ordinal with an integer code page and a human-readable display name. The
 * static constructor creates every constant and stores them in ordinal order in allValues. It then
 * walks a copy of that array to index each constant by its display name in charsetsByName. Callers
 * reach the constants through the public static properties or the internal fields, list them with
 * values(), look them up by constant name with valueOf, and read the stored number with
 * GetCodePage. The nested __Enum mirrors the same ordinals as a plain .NET enum.
 */
using System;

namespace cytanor.report.renderer.rtf
{
	[global::System.Serializable]
	public sealed class RtfCharset : global::java.lang.Enum
	{
		/// <summary>
		/// Each constant field is written only by the static constructor. That constructor runs
		/// before any static member of the class is first used, so readers do not see these fields
		/// unset.
		/// </summary>
		internal static cytanor.report.renderer.rtf.RtfCharset Ansi;
		
		internal static cytanor.report.renderer.rtf.RtfCharset Default;
		
		internal static cytanor.report.renderer.rtf.RtfCharset Symbol;
		
		internal static cytanor.report.renderer.rtf.RtfCharset Invalid;
		
		internal static cytanor.report.renderer.rtf.RtfCharset Mac;
		
		internal static cytanor.report.renderer.rtf.RtfCharset ShiftJis;
		
		internal static cytanor.report.renderer.rtf.RtfCharset Hangul;
		
		internal static cytanor.report.renderer.rtf.RtfCharset Johab;
		
		internal static cytanor.report.renderer.rtf.RtfCharset Gb2312;
		
		internal static cytanor.report.renderer.rtf.RtfCharset Big5;
		
		internal static cytanor.report.renderer.rtf.RtfCharset Greek;
		
		internal static cytanor.report.renderer.rtf.RtfCharset Turkish;
		
		internal static cytanor.report.renderer.rtf.RtfCharset Vietnamese;
		
		internal static cytanor.report.renderer.rtf.RtfCharset Hebrew;
		
		internal static cytanor.report.renderer.rtf.RtfCharset Arabic;
		
		internal static cytanor.report.renderer.rtf.RtfCharset ArabicTraditional;
		
		internal static cytanor.report.renderer.rtf.RtfCharset ArabicUser;
		
		internal static cytanor.report.renderer.rtf.RtfCharset HebrewUser;
		
		internal static cytanor.report.renderer.rtf.RtfCharset Baltic;
		
		internal static cytanor.report.renderer.rtf.RtfCharset Russian;
		
		internal static cytanor.report.renderer.rtf.RtfCharset Thai;
		
		internal static cytanor.report.renderer.rtf.RtfCharset EasternEuropean;
		
		/// <summary>
		/// Keys are display names such as "Shift Jis" and "Eastern European", not the constant
		/// names that valueOf expects. The map is filled once in the static constructor.
		/// </summary>
		private static global::java.util.HashMap charsetsByName;
		
		/// <summary>
		/// Several constants share -1 here (Default, Symbol, Invalid, Mac, Thai and others), so
		/// this value alone does not identify a charset.
		/// </summary>
		private int codePage;
		
		private string displayName;
		
		/// <summary>
		/// Holds the constants in ordinal order, so the element at index i has ordinal i. values()
		/// hands out copies, so this array itself is not exposed to callers.
		/// </summary>
		private static cytanor.report.renderer.rtf.RtfCharset[] allValues;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void InitializeStatics()
		{
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private RtfCharset(string name, int ordinal, int codePage, string displayName) : base(name, ordinal)
		{
			this.codePage = codePage;
			this.displayName = displayName;
			global::System.GC.KeepAlive(this);
		}
		
		/// <summary>
		/// Returns the human-readable label, which is also this constant's key in charsetsByName.
		/// </summary>
		internal string GetDisplayName()
		{
			return this.displayName;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::cytanor.report.renderer.rtf.RtfCharset[] values()
		{
			return (global::cytanor.report.renderer.rtf.RtfCharset[]) global::cytanor.report.renderer.rtf.RtfCharset.allValues.Clone();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::cytanor.report.renderer.rtf.RtfCharset valueOf(string name)
		{
			return (global::cytanor.report.renderer.rtf.RtfCharset) (object) global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::cytanor.report.renderer.rtf.RtfCharset>.Value, name);
		}
		
		/// <summary>
		/// This is a static method taking the charset, so a null argument fails here with a
		/// NullReferenceException. For example, GetCodePage(Greek) returns 3 and GetCodePage(Thai)
		/// returns -1.
		/// </summary>
		internal static int GetCodePage(global::cytanor.report.renderer.rtf.RtfCharset charset)
		{
			return charset.codePage;
		}

		/// <summary>
		/// Order matters here: every constant must exist before allValues is built, and allValues
		/// must be set before the values() call below, because that call clones it.
		/// </summary>
		static RtfCharset()
		{
			
			// The second argument is the ordinal and must keep counting from 0 to 21 in the same
			// order as allValues and __Enum. The third argument is the code page and the fourth is
			// the display name.
			global::cytanor.report.renderer.rtf.RtfCharset.Ansi = new global::cytanor.report.renderer.rtf.RtfCharset("ANSI", 0, 0, "ANSI");
			global::cytanor.report.renderer.rtf.RtfCharset.Default = new global::cytanor.report.renderer.rtf.RtfCharset("DEFAULT", 1, -1, "Default");
			global::cytanor.report.renderer.rtf.RtfCharset.Symbol = new global::cytanor.report.renderer.rtf.RtfCharset("SYMBOL", 2, -1, "Symbol");
			global::cytanor.report.renderer.rtf.RtfCharset.Invalid = new global::cytanor.report.renderer.rtf.RtfCharset("INVALID", 3, -1, "Invalid");
			global::cytanor.report.renderer.rtf.RtfCharset.Mac = new global::cytanor.report.renderer.rtf.RtfCharset("MAC", 4, -1, "Mac");
			global::cytanor.report.renderer.rtf.RtfCharset.ShiftJis = new global::cytanor.report.renderer.rtf.RtfCharset("SHIFT_JIS", 5, 8, "Shift Jis");
			global::cytanor.report.renderer.rtf.RtfCharset.Hangul = new global::cytanor.report.renderer.rtf.RtfCharset("HANGUL", 6, -1, "Hangul");
			global::cytanor.report.renderer.rtf.RtfCharset.Johab = new global::cytanor.report.renderer.rtf.RtfCharset("JOHAB", 7, -1, "Johab");
			global::cytanor.report.renderer.rtf.RtfCharset.Gb2312 = new global::cytanor.report.renderer.rtf.RtfCharset("GB2312", 8, 9, "GB2312");
			global::cytanor.report.renderer.rtf.RtfCharset.Big5 = new global::cytanor.report.renderer.rtf.RtfCharset("BIG5", 9, 10, "Big5");
			global::cytanor.report.renderer.rtf.RtfCharset.Greek = new global::cytanor.report.renderer.rtf.RtfCharset("GREEK", 10, 3, "Greek");
			global::cytanor.report.renderer.rtf.RtfCharset.Turkish = new global::cytanor.report.renderer.rtf.RtfCharset("TURKISH", 11, 4, "Turkish");
			global::cytanor.report.renderer.rtf.RtfCharset.Vietnamese = new global::cytanor.report.renderer.rtf.RtfCharset("VIETNAMESE", 12, -1, "Vietnamese");
			global::cytanor.report.renderer.rtf.RtfCharset.Hebrew = new global::cytanor.report.renderer.rtf.RtfCharset("HEBREW", 13, 5, "Hebrew");
			global::cytanor.report.renderer.rtf.RtfCharset.Arabic = new global::cytanor.report.renderer.rtf.RtfCharset("ARABIC", 14, 6, "Arabic");
			global::cytanor.report.renderer.rtf.RtfCharset.ArabicTraditional = new global::cytanor.report.renderer.rtf.RtfCharset("ARABIC_TRAD", 15, -1, "Arabic Traditional");
			global::cytanor.report.renderer.rtf.RtfCharset.ArabicUser = new global::cytanor.report.renderer.rtf.RtfCharset("ARABIC_USER", 16, -1, "Arabic user");
			global::cytanor.report.renderer.rtf.RtfCharset.HebrewUser = new global::cytanor.report.renderer.rtf.RtfCharset("HEBREW_USER", 17, -1, "Hebrew user");
			global::cytanor.report.renderer.rtf.RtfCharset.Baltic = new global::cytanor.report.renderer.rtf.RtfCharset("BALTIC", 18, 7, "Baltic");
			global::cytanor.report.renderer.rtf.RtfCharset.Russian = new global::cytanor.report.renderer.rtf.RtfCharset("RUSSIAN", 19, 2, "Russian");
			global::cytanor.report.renderer.rtf.RtfCharset.Thai = new global::cytanor.report.renderer.rtf.RtfCharset("THAI", 20, -1, "Thai");
			global::cytanor.report.renderer.rtf.RtfCharset.EasternEuropean = new global::cytanor.report.renderer.rtf.RtfCharset("EASTERN_EUROP", 21, 1, "Eastern European");
			// This array's order must match the ordinals above. A new constant must be added here
			// too, or values() and charsetsByName will leave it out.
			global::cytanor.report.renderer.rtf.RtfCharset.allValues = new global::cytanor.report.renderer.rtf.RtfCharset[] { global::cytanor.report.renderer.rtf.RtfCharset.Ansi, global::cytanor.report.renderer.rtf.RtfCharset.Default, global::cytanor.report.renderer.rtf.RtfCharset.Symbol, global::cytanor.report.renderer.rtf.RtfCharset.Invalid, global::cytanor.report.renderer.rtf.RtfCharset.Mac, global::cytanor.report.renderer.rtf.RtfCharset.ShiftJis, global::cytanor.report.renderer.rtf.RtfCharset.Hangul, global::cytanor.report.renderer.rtf.RtfCharset.Johab, global::cytanor.report.renderer.rtf.RtfCharset.Gb2312, global::cytanor.report.renderer.rtf.RtfCharset.Big5, global::cytanor.report.renderer.rtf.RtfCharset.Greek, global::cytanor.report.renderer.rtf.RtfCharset.Turkish, global::cytanor.report.renderer.rtf.RtfCharset.Vietnamese, global::cytanor.report.renderer.rtf.RtfCharset.Hebrew, global::cytanor.report.renderer.rtf.RtfCharset.Arabic, global::cytanor.report.renderer.rtf.RtfCharset.ArabicTraditional, global::cytanor.report.renderer.rtf.RtfCharset.ArabicUser, global::cytanor.report.renderer.rtf.RtfCharset.HebrewUser, global::cytanor.report.renderer.rtf.RtfCharset.Baltic, global::cytanor.report.renderer.rtf.RtfCharset.Russian, global::cytanor.report.renderer.rtf.RtfCharset.Thai, global::cytanor.report.renderer.rtf.RtfCharset.EasternEuropean };
			// The map is created before the loop fills it, so the loop's put calls have a target.
			global::cytanor.report.renderer.rtf.RtfCharset.charsetsByName = new global::java.util.HashMap();
			global::cytanor.report.renderer.rtf.RtfCharset[] charsets = global::cytanor.report.renderer.rtf.RtfCharset.values();
			int count = charsets.Length;
			int index = 0;
			// Puts each constant under its display name. HashMap.put replaces an existing key, so
			// two constants with the same display name would leave only the later one in the map.
			// The 22 display names here are all distinct, which gives 22 entries.
			while (true)
			{
				
				if (index >= count)
				{
					break;
				}
				
				
				global::cytanor.report.renderer.rtf.RtfCharset charset = charsets[index];
				global::cytanor.report.renderer.rtf.RtfCharset.charsetsByName.put(charset.GetDisplayName(), charset);
				index++;
			}
		}
		
		/// <summary>
		/// These get-only properties each return the matching internal static field. Code outside
		/// the assembly thus reads the same shared instances but cannot replace them.
		/// </summary>
		public static cytanor.report.renderer.rtf.RtfCharset AnsiCharset
		{
			get
			{
				return cytanor.report.renderer.rtf.RtfCharset.Ansi;
			}
		}
		
		public static cytanor.report.renderer.rtf.RtfCharset DefaultCharset
		{
			get
			{
				return cytanor.report.renderer.rtf.RtfCharset.Default;
			}
		}
		
		public static cytanor.report.renderer.rtf.RtfCharset SymbolCharset
		{
			get
			{
				return cytanor.report.renderer.rtf.RtfCharset.Symbol;
			}
		}
		
		public static cytanor.report.renderer.rtf.RtfCharset InvalidCharset
		{
			get
			{
				return cytanor.report.renderer.rtf.RtfCharset.Invalid;
			}
		}
		
		public static cytanor.report.renderer.rtf.RtfCharset MacCharset
		{
			get
			{
				return cytanor.report.renderer.rtf.RtfCharset.Mac;
			}
		}
		
		public static cytanor.report.renderer.rtf.RtfCharset ShiftJisCharset
		{
			get
			{
				return cytanor.report.renderer.rtf.RtfCharset.ShiftJis;
			}
		}
		
		public static cytanor.report.renderer.rtf.RtfCharset HangulCharset
		{
			get
			{
				return cytanor.report.renderer.rtf.RtfCharset.Hangul;
			}
		}
		
		public static cytanor.report.renderer.rtf.RtfCharset JohabCharset
		{
			get
			{
				return cytanor.report.renderer.rtf.RtfCharset.Johab;
			}
		}
		
		public static cytanor.report.renderer.rtf.RtfCharset Gb2312Charset
		{
			get
			{
				return cytanor.report.renderer.rtf.RtfCharset.Gb2312;
			}
		}
		
		public static cytanor.report.renderer.rtf.RtfCharset Big5Charset
		{
			get
			{
				return cytanor.report.renderer.rtf.RtfCharset.Big5;
			}
		}
		
		public static cytanor.report.renderer.rtf.RtfCharset GreekCharset
		{
			get
			{
				return cytanor.report.renderer.rtf.RtfCharset.Greek;
			}
		}
		
		public static cytanor.report.renderer.rtf.RtfCharset TurkishCharset
		{
			get
			{
				return cytanor.report.renderer.rtf.RtfCharset.Turkish;
			}
		}
		
		public static cytanor.report.renderer.rtf.RtfCharset VietnameseCharset
		{
			get
			{
				return cytanor.report.renderer.rtf.RtfCharset.Vietnamese;
			}
		}
		
		public static cytanor.report.renderer.rtf.RtfCharset HebrewCharset
		{
			get
			{
				return cytanor.report.renderer.rtf.RtfCharset.Hebrew;
			}
		}
		
		public static cytanor.report.renderer.rtf.RtfCharset ArabicCharset
		{
			get
			{
				return cytanor.report.renderer.rtf.RtfCharset.Arabic;
			}
		}
		
		public static cytanor.report.renderer.rtf.RtfCharset ArabicTraditionalCharset
		{
			get
			{
				return cytanor.report.renderer.rtf.RtfCharset.ArabicTraditional;
			}
		}
		
		public static cytanor.report.renderer.rtf.RtfCharset ArabicUserCharset
		{
			get
			{
				return cytanor.report.renderer.rtf.RtfCharset.ArabicUser;
			}
		}
		
		public static cytanor.report.renderer.rtf.RtfCharset HebrewUserCharset
		{
			get
			{
				return cytanor.report.renderer.rtf.RtfCharset.HebrewUser;
			}
		}
		
		public static cytanor.report.renderer.rtf.RtfCharset BalticCharset
		{
			get
			{
				return cytanor.report.renderer.rtf.RtfCharset.Baltic;
			}
		}
		
		public static cytanor.report.renderer.rtf.RtfCharset RussianCharset
		{
			get
			{
				return cytanor.report.renderer.rtf.RtfCharset.Russian;
			}
		}
		
		public static cytanor.report.renderer.rtf.RtfCharset ThaiCharset
		{
			get
			{
				return cytanor.report.renderer.rtf.RtfCharset.Thai;
			}
		}
		
		/// <summary>
		/// This constant's name is the shortened "EASTERN_EUROP", so valueOf needs that exact
		/// string, while charsetsByName holds it under "Eastern European".
		/// </summary>
		public static cytanor.report.renderer.rtf.RtfCharset EasternEuropeanCharset
		{
			get
			{
				return cytanor.report.renderer.rtf.RtfCharset.EasternEuropean;
			}
		}
		
		[Serializable]
		public enum __Enum
		{
			Ansi = 0,
			Default = 1,
			Symbol = 2,
			Invalid = 3,
			Mac = 4,
			ShiftJis = 5,
			Hangul = 6,
			Johab = 7,
			Gb2312 = 8,
			Big5 = 9,
			Greek = 10,
			Turkish = 11,
			Vietnamese = 12,
			Hebrew = 13,
			Arabic = 14,
			ArabicTraditional = 15,
			ArabicUser = 16,
			HebrewUser = 17,
			Baltic = 18,
			Russian = 19,
			Thai = 20,
			EasternEuropean = 21
		}
	}
}
