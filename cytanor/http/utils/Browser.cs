/*
 * Enumerates the twelve client kinds the server distinguishes and classifies user-agent strings
 * into them. parseBrowser lowercases the string and runs an ordered chain of substring tests,
 * returning the first match, or unknown when nothing matches or the input is null. getDisplayName
 * turns a constant into a localized label through the I18nMessages bundle built at the end of the
 * static constructor. The constants are created there with ordinals 0 to 11, and the PascalCase
 * properties and __Enum mirror them in the same order.
 */
using cytanor.classloader;
using IKVM.Attributes;
using System.Runtime.CompilerServices;
using java.lang;


namespace cytanor.http.utils
{

	[SourceFile("SourceFile")]
	[Signature("Ljava/lang/Enum<Lcom/solrivik/http/utils/Browser;>;")]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	[System.Serializable]
	public sealed class Browser : Enum
	{
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static Browser firefox;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static Browser chrome;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static Browser ie;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static Browser edge;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static Browser opera;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static Browser safari;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static Browser javaClient;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static Browser hdMobile;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static Browser hdApplication;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static Browser pdfcNetViewer;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static Browser designer;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static Browser unknown;

		/// <summary>
		/// Resource bundle read by getDisplayName; its keys are built from constant names.
		/// </summary>
		private static I18nMessages messages;

		/// <summary>
		/// Backing array for values(); its order matches the ordinals.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static Browser[] allValues;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(22)]
		public string getDisplayName()
		{
			// The key is "browser." plus the lowercased constant name, so javaClient, named
			// "Java", looks up "browser.java" and hdMobile looks up "browser.hdmobile".
			var stringBuilder = new StringBuilder().append("browser.");
			var name = base.name();
			return messages.getMsg(stringBuilder.append(String.instancehelper_toLowerCase(name)).toString(), new object[0]);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})]
		[LineNumberTable(new byte[]
		{
			159, 134, 66, 100, 135, 105, 126, 135, 126, 135,
			126, 135, 126, 135, 126, 135, 126, 135, 126, 135,
			126, 135, 126, 135, 126, 135, 126, 135, 126, 135
		})]
		public static Browser parseBrowser([DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })] string str)
		{
			// Null input is accepted and maps to unknown rather than throwing.
			if (str == null) return unknown;
			var lowerCase = String.instancehelper_toLowerCase(str);
			// Order matters because one user-agent can carry several markers; the product-specific
			// markers are tested before the generic browser tokens.
			if (lowerCase.Contains("pdfcnetviewer")) return pdfcNetViewer;
			if (lowerCase.Contains("solrivik designer")) return designer;
			if (lowerCase.Contains("helpdesk mobile")) return hdMobile;
			if (lowerCase.Contains("solrivik helpdesk")) return hdApplication;
			// Both the "edge/" and "edg/" spellings map to edge, and both are checked before
			// "chrome/", so a string carrying both markers is not read as chrome.
			if (lowerCase.Contains("edge/")) return edge;
			if (lowerCase.Contains("edg/")) return edge;
			if (lowerCase.Contains("trident/")) return ie;
			if (lowerCase.Contains("firefox/")) return firefox;
			// Tested before "chrome/": a string containing "opr/" and "chrome/" resolves to opera.
			if (lowerCase.Contains("opr/")) return opera;
			// Tested before "safari/", so "... chrome/... safari/..." resolves to chrome; only
			// strings with "safari/" and none of the earlier tokens become safari.
			if (lowerCase.Contains("chrome/")) return chrome;
			if (lowerCase.Contains("safari/")) return safari;
			// Matches "java" anywhere, without a slash, and only after every browser token has
			// failed.
			if (lowerCase.Contains("java")) return javaClient;
			return unknown;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(12)]
		public static Browser[] values()
		{
			// Returns a copy so callers cannot reorder or overwrite the shared array.
			return (Browser[])Browser.allValues.Clone();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()V")]
		[LineNumberTable(12)]
		private Browser(string str, int i) : base(str, i)
		{
			System.GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(12)]
		public static Browser valueOf(string name)
		{
			// Looks up by the constructor name, not the field name: valueOf("Java") yields
			// javaClient, while valueOf("javaClient") finds no constant and throws.
			return (Browser)Enum.valueOf(ikvm.@internal.ClassLiteral<Browser>.Value, name);
		}

		[LineNumberTable(new byte[] { 
			159, 139, 98, 63, 160, 101, 191, 81
		})]
		static Browser()
		{
			// The names passed here are what name(), valueOf and getDisplayName use; the numbers
			// are ordinals and must stay in step with allValues and __Enum.
			firefox = new Browser("Firefox", 0);
			chrome = new Browser("Chrome", 1);
			ie = new Browser("IE", 2);
			edge = new Browser("Edge", 3);
			opera = new Browser("Opera", 4);
			safari = new Browser("Safari", 5);
			javaClient = new Browser("Java", 6);
			hdMobile = new Browser("HdMobile", 7);
			hdApplication = new Browser("HdApplication", 8);
			pdfcNetViewer = new Browser("PDFCNetViewer", 9);
			designer = new Browser("Designer", 10);
			unknown = new Browser("Unknown", 11);
			allValues = new Browser[]
			{
				firefox,
				chrome,
				ie,
				edge,
				opera,
				safari,
				javaClient,
				hdMobile,
				hdApplication,
				pdfcNetViewer,
				designer,
				unknown
			};
			// Built after the constants; getDisplayName reads its keys from this bundle.
			messages = new I18nMessages("cytanor.http.i18n.Http", ikvm.@internal.ClassLiteral<Browser>.Value);
		}

		/// <summary>
		/// Public read-only accessors for the internal constant fields, one per constant, each
		/// returning the same instance as the field.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static Browser Firefox
		{
			[HideFromJava]
			
			get
			{
				return Browser.firefox;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static Browser Chrome
		{
			[HideFromJava]
			
			get
			{
				return Browser.chrome;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static Browser IE
		{
			[HideFromJava]
			
			get
			{
				return Browser.ie;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static Browser Edge
		{
			[HideFromJava]
			
			get
			{
				return Browser.edge;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static Browser Opera
		{
			[HideFromJava]
			
			get
			{
				return Browser.opera;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static Browser Safari
		{
			[HideFromJava]
			
			get
			{
				return Browser.safari;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static Browser Java
		{
			[HideFromJava]
			
			get
			{
				return Browser.javaClient;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static Browser HdMobile
		{
			[HideFromJava]
			
			get
			{
				return Browser.hdMobile;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static Browser HdApplication
		{
			[HideFromJava]
			
			get
			{
				return Browser.hdApplication;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static Browser PDFCNetViewer
		{
			[HideFromJava]
			
			get
			{
				return Browser.pdfcNetViewer;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static Browser Designer
		{
			[HideFromJava]
			
			get
			{
				return Browser.designer;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static Browser Unknown
		{
			[HideFromJava]
			
			get
			{
				return Browser.unknown;
			}
		}

		/// <summary>
		/// Mirrors the constants by name and in ordinal order, from Firefox = 0 through Unknown =
		/// 11.
		/// </summary>
		[System.Serializable]
		[HideFromJava]
		public enum __Enum
		{
			Firefox,
			Chrome,
			IE,
			Edge,
			Opera,
			Safari,
			Java,
			HdMobile,
			HdApplication,
			PDFCNetViewer,
			Designer,
			Unknown
		}
	}
}
