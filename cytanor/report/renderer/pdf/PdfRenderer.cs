/*
 * Supplies font metrics and text services for PDF output by handing requests to a font manager and
 * a page renderer. CreateElement passes a font name, two integers and a string, together with the
 * page renderer's current page, to the font manager and runs the result through
 * SessionFontFlyweight.GetOrCreate. getFontMetrics builds on CreateElement and falls back to the
 * base metrics when a ReportException occurs. Shape support follows the page renderer's signature
 * state, which is read on every call.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.report.renderer.doc;
using cytanor.font.layout;
using cytanor.report.util;
using javax.annotation;
using java.awt;
using cytanor.logging;
using cytanor.report;
using cytanor.report.renderer.pdf.interactive;

namespace cytanor.report.renderer.pdf {
    [SourceFile("SourceFile")]
    public class PdfRenderer : FontMetricsBase {
		/**
		 * Extension of the resource provider to use this one while running the PDF Export.
		 */
		private PdfFontManager fontManager;
		/// <summary>
		/// Read on every call, for the current page in CreateElement and the signature in
		/// SupportsShapes, so both results follow this renderer's state at the moment of the call.
		/// </summary>
		private PdfPageRenderer pageRenderer;
		/// <summary>
		/// Passed to CreateDocumentHandle each time CreateTextRenderer is called.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private bool addAlwaysFontName;

		/// <summary>
		/// Stores the three collaborators without checking them; only fontsFactory is marked
		/// Nonnull.
		/// </summary>
		[LineNumberTable(new byte[] { 
        159, 133, 129, 67, 105, 104, 104, 104
        })]
		public PdfRenderer(
		  [param: Nonnull] PdfFontManager fontsFactory,
		  PdfPageRenderer pageRenderer,
		  bool fAddAlwaysFontName)
		{
			this.pageRenderer = pageRenderer;
			this.fontManager = fontsFactory;
			this.addAlwaysFontName = fAddAlwaysFontName;
		}

        /// <summary>
        /// Returns the fontmetrics for the given font.
        /// </summary>
        /// <param name="str1"></param>
        /// <param name="i1"></param>
        /// <param name="i2"></param>
        /// <param name="str2"></param>
        /// <returns>FontMetric font</returns>
        [LineNumberTable(78)]
        [Throws(new string[] {
        "cytanor.report.ReportException"})]
        public override SessionFontFlyweight CreateElement(string str1, int i1, int i2, string str2) => SessionFontFlyweight.GetOrCreate(this.fontManager.LayoutText(str1, i1, i2, str2, this.pageRenderer.GetCurrentPage()));

        /// <summary>
        /// Reports shape support only while GetSignature returns null; once a signature is present
        /// this returns false.
        /// </summary>
        [LineNumberTable(50)]
        public override bool SupportsShapes() => this.pageRenderer.GetSignature() == null;

        [LineNumberTable(58)]
        public override bool SupportsAlpha() => true;

        /// <summary>
        /// When i2 is 3, the result is at least the value RadioGroup.ScaleToHeight gives for
        /// strarr.Length entries; otherwise i1 comes back unchanged. For example, i1 = 10 and a
        /// scaled value of 24 give 24.
        /// </summary>
        [LineNumberTable(new byte[] { 
        159, 126, 130, 140, 147
        })]
        public override int MeasureTextWidth(int i1, int i2, string[] strarr, FontLayout fontLayout)
        {
            if (i2 == 3)
            {
                return java.lang.Math.max(i1, RadioGroup.ScaleToHeight(strarr.Length, fontLayout));
            }
            return i1;
        }

		[LineNumberTable(87)]

        [return: Nonnull]

		public override RotatedTextRenderer CreateTextRenderer() => this.fontManager.CreateDocumentHandle(this.addAlwaysFontName);


 		[LineNumberTable(new byte[] {
        159, 116, 66, 127, 6, 126, 98, 127, 16, 172})]
 

		public override java.awt.FontMetrics getFontMetrics(Font font)
		{
			try
			{
				// The font size goes through UnitConverter.ScaleBy15 before it reaches the font
				// manager, and an empty string is passed as the fourth argument.
				SessionFontFlyweight fontMetrics = this.CreateElement(font.getName(), font.getStyle(), UnitConverter.ScaleBy15(font.getSize()), "");
				return new LayoutFontMetrics(fontMetrics, font);
			}

            catch (ReportException ex)
            {
                // Both a message and the exception are logged, and the method then falls back to
                // the base metrics, so a ReportException does not propagate to callers.
                LogManager.getApplicationLogger().error("Cannot create FontMetrics for font " + font + ". Using default.");
                LogManager.getApplicationLogger().error(ex);
            }

            return base.getFontMetrics(font);
		}
	}
}
