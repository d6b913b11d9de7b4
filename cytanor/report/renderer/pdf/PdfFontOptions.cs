/*
 * Holds PDF font settings for the renderer: three boolean flags kept on the instance, several
 * answers fixed in code, and values read from the current configuration. The flags change only
 * through the setters shown here. The configuration-backed getters look up ConfigurationManager's
 * current configuration on every call and fall back to each ConfigKey's default, so nothing is
 * cached and a configuration change shows on the next call. The three font-list getters share one
 * path: read a string, parse it as a JSON array of names, and wrap the array as a list.
 */
using System.Runtime.CompilerServices;
using cytanor.config;
using cytanor.lib.json;
using ikvm.@internal;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace cytanor.report.renderer.pdf
{
	[SourceFile("SourceFile")]
	public class PdfFontOptions : Object
	{
		private bool flagOne;

		private bool flagTwo;

		private bool flagThree;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(16)]
		public PdfFontOptions()
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			135,
			97,
			67,
			104
		})]
		public virtual void SetFlagOne(bool enabled)
		{
			this.flagOne = enabled;
		}

		[LineNumberTable(37)]
		public virtual bool GetFlagOne()
		{
			return this.flagOne;
		}

		[LineNumberTable(new byte[]
		{
			159,
			131,
			97,
			67,
			104
		})]
		public virtual void SetFlagTwo(bool enabled)
		{
			this.flagTwo = enabled;
		}

		[LineNumberTable(53)]
		public virtual bool GetFlagTwo()
		{
			return this.flagTwo;
		}

		/// <summary>
		/// This answer, the three after it and the code page are constants rather than state, so no
		/// setter or configuration value changes them.
		/// </summary>
		[LineNumberTable(61)]
		public virtual bool IsFlagFourSet()
		{
			return false;
		}

		[LineNumberTable(69)]
		public virtual bool IsFlagFiveSet()
		{
			return true;
		}

		[LineNumberTable(77)]
		public virtual bool IsFlagSixSet()
		{
			return false;
		}

		[LineNumberTable(85)]
		public virtual bool IsFlagSevenSet()
		{
			return true;
		}

		[LineNumberTable(93)]
		public virtual int GetCodePage()
		{
			// Fixed value, returned whatever the instance or configuration holds.
			return 932;
		}

		[LineNumberTable(109)]
		public virtual bool GetFlagThree()
		{
			return this.flagThree;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(117)]
		public virtual bool GetReplaceNotEmbeddedFonts()
		{
			// Boolean.parseBoolean yields true only for the text "true" in any letter case; any
			// other stored value, including a misspelled one, reads as false.
			return Boolean.parseBoolean(ConfigurationManager.getInstance().getCurrent().get(ConfigKey.PDF_REPLACE_NOT_EMBEDDED_FONTS.getKey(), ConfigKey.PDF_REPLACE_NOT_EMBEDDED_FONTS.getDefault()));
		}

		[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nullable;"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			111,
			162,
			127,
			6,
			119
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List GetSerifFontList()
		{
			// The stored value is expected to be JSON array text of font names, parsed afresh on
			// every call.
			string data = ConfigurationManager.getInstance().getCurrent().get(ConfigKey.PDF_SERIF_FONT_LIST.getKey(), ConfigKey.PDF_SERIF_FONT_LIST.getDefault());
			string[] fontNames = (string[])new Json().fromJson(data, ClassLiteral<string[]>.Value);
			// Arrays.asList wraps the parsed array in a fixed-size list, so callers cannot add or
			// remove entries; setting an element writes through to an array that is new for each
			// call.
			return Arrays.asList(fontNames);
		}

		[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nullable;"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			108,
			162,
			127,
			6,
			119
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List GetSansSerifFontList()
		{
			// Same read-parse-wrap path as GetSerifFontList, under its own configuration key.
			string data = ConfigurationManager.getInstance().getCurrent().get(ConfigKey.PDF_SANSSERIF_FONT_LIST.getKey(), ConfigKey.PDF_SANSSERIF_FONT_LIST.getDefault());
			string[] fontNames = (string[])new Json().fromJson(data, ClassLiteral<string[]>.Value);
			return Arrays.asList(fontNames);
		}

		[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nullable;"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			105,
			162,
			127,
			6,
			119
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List GetMonospacedFontList()
		{
			// Same path again, with the monospaced key.
			string data = ConfigurationManager.getInstance().getCurrent().get(ConfigKey.PDF_MONOSPACED_FONT_LIST.getKey(), ConfigKey.PDF_MONOSPACED_FONT_LIST.getDefault());
			string[] fontNames = (string[])new Json().fromJson(data, ClassLiteral<string[]>.Value);
			return Arrays.asList(fontNames);
		}
	}
}
