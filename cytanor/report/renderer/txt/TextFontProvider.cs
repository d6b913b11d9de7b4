/*
 * Supplies font metrics to the plain-text renderer. It reports no support for rotation, rotated
 * text, gradients or metadata, and measures every character as width 0. CreateElement builds one
 * CharWidthFont on its first call and wraps that same font on every later call. The font comes
 * from the configured font name and size, and the name falls back to "MONOSPACED" when it is null
 * or empty. The size setting passes through FontSizeConfigValue, which scales the number by 15 and
 * enforces a floor of 45.
 */
using System;
using cytanor.config;
using cytanor.font.cache;
using cytanor.font.layout;
using cytanor.report.layout;
using cytanor.report.renderer.doc;

namespace cytanor.report.renderer.txt
{
	public class TextFontProvider : FontMetricsBase
	{
		private static ConfigValue fontNameSetting;

		private static ConfigValue fontSizeSetting;

		/// <summary>
		/// Stays null until the first CreateElement call fills it; after that it is reused.
		/// </summary>
		[NonSerialized]
		private CharWidthFont font;

		public TextFontProvider()
		{
		}

		public override bool IsRotationSupported()
		{
			return false;
		}

		public override int MeasureChar(int character, bool flag)
		{
			return 0;
		}

		public override bool SupportsGradients()
		{
			return false;
		}

		public override bool SupportsRotatedText()
		{
			return false;
		}

		/// <summary>
		/// The name, style, size and text arguments are ignored. Every call returns a flyweight for
		/// the same cached font, built once from configuration.
		/// </summary>
		public override SessionFontFlyweight CreateElement(string name, int style, int size, string text)
		{
			if (font == null)
			{
				string fontName = (string)fontNameSetting.get();
				// A null or zero-length setting falls back to the fixed name below.
				if (fontName == null || global::java.lang.String.instancehelper_length(fontName) == 0)
				{
					fontName = "MONOSPACED";
				}
				int fontSize = ((global::java.lang.Number)fontSizeSetting.get()).intValue();
				FontMetrics builtinFont = FontProvider2.GetInstance().CreateFontCache().GetFontLayout(fontName, 0, fontSize, false);
				font = new CharWidthFont(builtinFont);
			}
			return SessionFontFlyweight.GetOrCreate(font);
		}

		public override IRendererCapabilities.ElementKind GetElementKind()
		{
			return IRendererCapabilities.ElementKind.Text2;
		}

		public override bool SupportsMetadata()
		{
			return false;
		}

		static TextFontProvider()
		{
			fontNameSetting = new ConfigValue(ConfigKey.TXT_FONTNAME);
			fontSizeSetting = new FontSizeConfigValue(ConfigKey.TXT_FONTSIZE);
		}

		internal sealed class FontSizeConfigValue : ConfigValue
		{
			internal FontSizeConfigValue(ConfigKey key)
				: base(key)
			{
			}

			protected internal override object convert(string strValue)
			{
				double num = ((global::java.lang.Number)base.convert(strValue)).doubleValue();
				// Scales and rounds, then raises the result to at least 45. For example, 10 gives
				// 150, and 2.5 gives 37.5, which rounds to 38 and is raised to 45.
				int num2 = (int)global::java.lang.Math.round(num * 15.0);
				if (num2 < 45)
				{
					num2 = 45;
				}
				return new global::java.lang.Integer(num2);
			}
		}
	}
}
