/*
 * Reports what an HTML renderer supports, gives widths for character types, and creates font
 * elements under a resolved family name. The single piece of state is the fixedWidth flag. It is
 * set by the constructor or SetFixedWidth, and within this class it is read only by
 * SupportsTransparency. Every other capability answer is constant.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using cytanor.report.renderer.doc;

namespace cytanor.report.renderer.html
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class HtmlTextStyle : FontMetricsBase
	{
		private bool fixedWidth;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 137, 97, 67, 105, 104 })]
		public HtmlTextStyle(bool fixedWidth)
		{
			// The flag passes through an int and back, so the stored value always equals the
			// argument.
			int num = (fixedWidth ? 1 : 0);
			this.fixedWidth = num != 0;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 126, 65, 67, 104 })]
		public virtual void SetFixedWidth(bool fixedWidth)
		{
			// This can be called at any time after construction, and later SupportsTransparency
			// calls return the new value.
			int num = (fixedWidth ? 1 : 0);
			this.fixedWidth = num != 0;
		}

		[global::IKVM.Attributes.LineNumberTable(30)]
		public override bool IsBoldSupported()
		{
			// Bold is reported as unsupported whatever the fixedWidth flag holds.
			return false;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 133, 129, 67, 106, 219, 134, 134
		})]
		public override int MeasureChar(int charType, bool wide)
		{
			int num = (wide ? 1 : 0);
			// The wide flag adds 75 to every character type, including unknown types, which would
			// otherwise measure 0.
			int num2 = ((num != 0) ? 75 : 0);
			switch (charType)
			{
				// Types 1, 3 and 4 share a base width of 15, so type 3 with wide set measures 15 +
				// 75 = 90.
				case 1:
				case 3:
				case 4:
					return 15 + num2;
				// Type 2 measures 45, or 120 when wide is set.
				case 2:
					return 45 + num2;
				default:
					return num2;
			}
		}

		[global::IKVM.Attributes.LineNumberTable(56)]
		public override bool SupportsTransparency()
		{
			// Transparency support follows the fixedWidth flag.
			return fixedWidth;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(72)]
		public override IRendererCapabilities.ElementKind GetElementKind()
		{
			return IRendererCapabilities.ElementKind.Pixel2;
		}

		[global::IKVM.Attributes.LineNumberTable(80)]
		public override bool SupportsPatterns()
		{
			return false;
		}

		[global::IKVM.Attributes.LineNumberTable(88)]
		public override bool SupportsRotatedText()
		{
			return false;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws("cytanor.report.ReportException")]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 118, 98, 104, 100, 131
		})]
		public override SessionFontFlyweight CreateElement(string fontName, int i1, int i2, string str2)
		{
			// A resolved family name is used when one is found. Otherwise the requested name is
			// passed through unchanged.
			string text = FontFamilyResolver.FindResolvedFamily(fontName);
			if (text == null)
			{
				text = fontName;
			}

			// Only the name may differ from the request, and the other three arguments go to the
			// base unchanged.
			return base.CreateElement(text, i1, i2, str2);
		}
	}
}
