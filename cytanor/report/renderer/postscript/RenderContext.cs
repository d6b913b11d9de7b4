using cytanor.report.output;
using cytanor.report.renderer.doc;
using cytanor.shared.utils;
using java.lang;

namespace cytanor.report.renderer.postscript
{
	/// <summary>
	/// The session of the PostScript export (formats ps, ps2, ps3 give language level 1, 2, 3).
	/// A page is drawn into four streams, written in this order: background, graphics, content
	/// (text and images) and overlay; drawing code picks one with <see cref="SelectStream"/>.
	/// Coordinates are twips from the page's top left corner; <see cref="GetOriginX"/> and
	/// <see cref="GetOriginY"/> add the margins. At the end the document is assembled: header,
	/// the procedures the writers use, the resources collected while drawing (embedded fonts,
	/// reused images), the pages and the trailer, and handed to the output as one page.
	/// </summary>
	public class RenderContext : PageRendererBase
	{
		/// <summary>
		/// The short procedures the writers emit. The page transformation (0.05 -0.05 scale) makes
		/// one unit a twip with y growing downward; text switches back with "1 -1 scale".
		/// Then the fonts the writers name (PostScriptFontResources): the standard fonts, in ISO Latin 1
		/// as the writer sends each character as one code up to 255.
		/// </summary>
		private const string Prolog =
			"/m {moveto} bind def\n" +
			"/l {lineto} bind def\n" +
			"/c {curveto} bind def\n" +
			"/h {closepath} bind def\n" +
			"/n {newpath} bind def\n" +
			"/W {clip newpath} bind def\n" +
			"/W* {eoclip newpath} bind def\n" +
			"/S {stroke} bind def\n" +
			"/f {fill} bind def\n" +
			"/f* {eofill} bind def\n" +
			"/q {gsave} bind def\n" +
			"/Q {grestore} bind def\n" +
			"/w {setlinewidth} bind def\n" +
			"/d {setdash} bind def\n" +
			"/g {setgray} bind def\n" +
			"/rg {setrgbcolor} bind def\n" +
			"/ex {exch} bind def\n" +
			"/FF {findfont} bind def\n" +
			"/F {scalefont setfont} bind def\n" +
			"% string offset width deco string: a line under or through the string about to be shown\n" +
			"/deco {/decow exch def /decoo exch def gsave dup stringwidth pop currentpoint newpath moveto\n" +
			"  0 decoo rmoveto 0 rlineto decow setlinewidth stroke grestore} bind def\n" +
			"/fsz {currentfont /FontMatrix get 0 get 1000 mul} bind def\n" +
			"/ul {fsz -0.1 mul fsz 0.05 mul deco} bind def\n" +
			"/sk {fsz 0.3 mul fsz 0.05 mul deco} bind def\n" +
			"% string offset ul3/sk3 string: the same for embedded fonts, with the offset given\n" +
			"/ul3 {neg fsz 0.05 mul deco} bind def\n" +
			"/sk3 {fsz 0.05 mul deco} bind def\n" +
			"% x y rx ry a1 a2 ellipse: an elliptical arc path\n" +
			"/ellipse {7 dict begin /a2 exch def /a1 exch def /ry exch def /rx exch def /y exch def /x exch def\n" +
			"  matrix currentmatrix x y translate rx ry scale 0 0 1 a1 a2 arc setmatrix end} bind def\n" +
			"/SP {showpage} bind def\n" +
			"% name font encoding DF: defines name as a copy of a standard font with the encoding (null keeps the font's)\n" +
			"/DF {exch findfont dup length dict begin {1 index /FID ne {def} {pop pop} ifelse} forall\n" +
			"  dup null ne {/Encoding exch def} {pop} ifelse currentdict end definefont pop} bind def\n" +
			"/Lat1 /ISOLatin1Encoding where {pop ISOLatin1Encoding} {StandardEncoding} ifelse def\n" +
			"/fHelvetica /Helvetica Lat1 DF /fHelvetica-Bold /Helvetica-Bold Lat1 DF\n" +
			"/fHelvetica-Oblique /Helvetica-Oblique Lat1 DF /fHelvetica-BoldOblique /Helvetica-BoldOblique Lat1 DF\n" +
			"/fTimes-Roman /Times-Roman Lat1 DF /fTimes-Bold /Times-Bold Lat1 DF\n" +
			"/fTimes-Italic /Times-Italic Lat1 DF /fTimes-BoldItalic /Times-BoldItalic Lat1 DF\n" +
			"/fCourier /Courier Lat1 DF /fCourier-Bold /Courier-Bold Lat1 DF\n" +
			"/fCourier-Oblique /Courier-Oblique Lat1 DF /fCourier-BoldOblique /Courier-BoldOblique Lat1 DF\n" +
			"/fSymbol /Symbol null DF\n";

		private readonly int level;

		private readonly MemoryStream pages;

		private readonly MemoryStream contentStream;

		private readonly MemoryStream graphicsStream;

		private readonly MemoryStream backgroundStream;

		private readonly MemoryStream overlayStream;

		private readonly MemoryStream drawingBuffer;

		private MemoryStream selectedStream;

		private readonly PostScriptFontResources fontResources;

		private readonly PostScriptColorWriter colorWriter;

		private readonly FontTextProvider capabilities;

		private readonly PostScriptRenderer renderer;

		private readonly PostScriptWriter textWriter;

		private readonly PostScriptImageWriter2 imageWriter;

		private DocumentOutput output;

		private int pageCount;

		private int pageWidth;

		private int pageHeight;

		private bool landscape;

		private int originX;

		private int originY;

		public RenderContext(int level)
		{
			this.level = level;
			pages = new MemoryStream();
			contentStream = new MemoryStream();
			graphicsStream = new MemoryStream();
			backgroundStream = new MemoryStream();
			overlayStream = new MemoryStream();
			drawingBuffer = new MemoryStream();
			fontResources = new PostScriptFontResources(level);
			colorWriter = new PostScriptColorWriter(drawingBuffer);
			capabilities = new FontTextProvider();
			renderer = new PostScriptRenderer(this);
			textWriter = new PostScriptWriter(this);
			imageWriter = new PostScriptImageWriter2(this);
		}

		public override IGraphicsSurface getLayout()
		{
			return renderer;
		}

		public override IRendererCapabilities getCapabilities()
		{
			return capabilities;
		}

		public override void setOutput(DocumentOutput pages)
		{
			base.setOutput(pages);
			output = pages;
		}

		public override void setPageLayout(int width, int height, bool landscape, int topMargin, int leftMargin, int bottomMargin, int rightMargin)
		{
			base.setPageLayout(width, height, landscape, topMargin, leftMargin, bottomMargin, rightMargin);
			pageWidth = width;
			pageHeight = height;
			this.landscape = landscape;
			originX = leftMargin;
			originY = topMargin;
		}

		public override void startPage()
		{
			base.startPage();
			pageCount++;
			contentStream.reset();
			graphicsStream.reset();
			backgroundStream.reset();
			overlayStream.reset();
			drawingBuffer.reset();
			selectedStream = null;
		}

		/// <summary>Writes the page: its streams in drawing order inside the page transformation.</summary>
		public override void endPage()
		{
			base.endPage();
			pages.writeString(new StringBuilder().append("%%Page: ").append(pageCount).append(' ').append(pageCount).append('\n').toString());
			pages.writeString("%%BeginPageSetup\n");
			PostScriptWriter2.WriteSaveState(pages);
			if (landscape)
			{
				pages.writeString(new StringBuilder().append("90 rotate 0 ").append(-ToPoints(pageHeight)).append(" translate\n").toString());
			}
			PostScriptWriter2.WriteScaleAndTranslate(pageHeight, pages);
			pages.writeString("%%EndPageSetup\n");
			backgroundStream.writeTo(pages);
			graphicsStream.writeTo(pages);
			contentStream.writeTo(pages);
			drawingBuffer.writeTo(pages);
			overlayStream.writeTo(pages);
			PostScriptWriter2.WriteRestoreState(pages);
			PostScriptWriter2.WritePageTrailer(pages);
			selectedStream = null;
		}

		public override void endDocument()
		{
			base.endDocument();
			MemoryStream document = new MemoryStream();
			document.writeString("%!PS-Adobe-3.0\n");
			document.writeString("%%Creator: report server\n");
			document.writeString(new StringBuilder().append("%%LanguageLevel: ").append(level).append('\n').toString());
			int width = ToPoints(landscape ? pageHeight : pageWidth);
			int height = ToPoints(landscape ? pageWidth : pageHeight);
			document.writeString(new StringBuilder().append("%%BoundingBox: 0 0 ").append(width).append(' ').append(height).append('\n').toString());
			document.writeString(new StringBuilder().append("%%Pages: ").append(pageCount).append('\n').toString());
			fontResources.WriteDocumentResources(document);
			document.writeString("%%EndComments\n");
			document.writeString("%%BeginProlog\n");
			document.writeString(Prolog);
			document.writeString("%%EndProlog\n");
			document.writeString("%%BeginSetup\n");
			fontResources.WriteFontResources(document);
			MemoryStream images = imageWriter.GetImageStream();
			if (images != null)
			{
				images.writeTo(document);
				document.writeString("\n");
			}
			document.writeString("%%EndSetup\n");
			pages.writeTo(document);
			document.writeString("%%Trailer\n");
			document.writeString("%%EOF\n");
			output.addPage(document.toByteArray());
		}

		private static int ToPoints(int twips)
		{
			return (twips + 19) / 20;
		}

		/// <summary>The PostScript language level: 1, 2 or 3.</summary>
		internal virtual int GetLevel()
		{
			return level;
		}

		/// <summary>The buffer Graphics2D drawing (charts, pictures drawn as shapes, bullets) goes to first; it is written with the page.</summary>
		internal virtual MemoryStream GetDrawingBuffer()
		{
			return drawingBuffer;
		}

		internal virtual PostScriptFontResources GetFontResources()
		{
			return fontResources;
		}

		internal virtual PostScriptColorWriter GetColorWriter()
		{
			return colorWriter;
		}

		internal virtual int GetOriginX()
		{
			return originX;
		}

		internal virtual int GetOriginY()
		{
			return originY;
		}

		internal virtual MemoryStream GetContentStream()
		{
			return contentStream;
		}

		internal virtual MemoryStream GetGraphicsStream()
		{
			return graphicsStream;
		}

		internal virtual MemoryStream GetBackgroundStream()
		{
			return backgroundStream;
		}

		internal virtual MemoryStream GetOverlayStream()
		{
			return overlayStream;
		}

		internal virtual void SelectStream(MemoryStream stream)
		{
			selectedStream = stream;
		}

		/// <summary>The stream chosen last on this page, or null.</summary>
		internal virtual MemoryStream GetSelectedStream()
		{
			return selectedStream;
		}

		internal virtual PostScriptWriter GetTextWriter()
		{
			return textWriter;
		}

		internal virtual PostScriptImageWriter2 GetImageWriter()
		{
			return imageWriter;
		}
	}
}
