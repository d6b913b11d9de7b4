/*
 * Renders each page of a paged report into an encoded image and collects the image bytes in a
 * memory output. setUserProperties stores properties that startDocument later reads for the
 * background color and the alpha choice, and that setPageLayout reads for zoom or target size.
 * setPageLayout builds the PageFormat that endPage needs, so it must run before the first page
 * ends. On each endPage a bitmap of the page size is filled with the background, drawn by
 * ImagePrintProgress from the document's own recorded data, encoded with ImageIO and appended as
 * one page.
 */
using cytanor.lib.util;
using cytanor.report.i18n;
using cytanor.report.output;
using cytanor.report.renderer.doc;
using cytanor.shared.utils;
using cytanor.viewer;
using IKVM.Runtime;
using java.awt;
using java.awt.image;
using java.awt.print;
using java.lang;
using java.util;
using javax.imageio;
using javax.print.attribute;

namespace cytanor.report.renderer.paged
{
	public class ImagePageRenderer : PagedDocumentRenderer
	{
		/// <summary>
		/// CreateDocumentOutput returns this object, and endPage wraps it in DocumentRenderData, so
		/// the drawing step reads pages and fonts from the same store.
		/// </summary>
		private MemoryDocumentOutput output;

		private PageFormat pageFormat;

		private bool useAlphaChannel;

		private string imageFormat;

		private Color backgroundColor;

		/// <summary>
		/// Zero-based number of the next page to draw; endPage increments it once per page, even
		/// when drawing that page then fails.
		/// </summary>
		private int pageIndex;

		/// <summary>
		/// Set by setUserProperties; startDocument and setPageLayout only see values stored before
		/// they run.
		/// </summary>
		private Properties userProperties;

		public static void InitializeType()
		{
		}

		public ImagePageRenderer(string imageFormat) : base(new ImagePageRenderer.RenderOptions())
		{
			this.output = new MemoryDocumentOutput();
			this.pageIndex = 0;
			this.imageFormat = imageFormat;
		}

		protected internal override DocumentOutput CreateDocumentOutput()
		{
			return this.output;
		}

		public override void startDocument()
		{
			base.startDocument();
			if (this.userProperties != null)
			{
				string property = this.userProperties.getProperty("background");
				if (property != null && !String.instancehelper_isEmpty(property))
				{
					if (String.instancehelper_startsWith(property, "#"))
					{
						// A leading # is read as hex, e.g. #FF8000 gives 0xFF8000; this Color
						// constructor ignores any alpha bits, so the result is opaque.
						this.backgroundColor = new Color(Integer.parseInt(String.instancehelper_substring(property, 1), 16));
					}
					else
					{
						// Without #, a 0x or 0X prefix marks hex and anything else is parsed as
						// decimal; a malformed number throws from Integer.parseInt.
						bool isHex = String.instancehelper_startsWith(String.instancehelper_toLowerCase(property), "0x");
						int rgb = (isHex ? Integer.parseInt(String.instancehelper_substring(property, 2), 16) : Integer.parseInt(property));
						this.backgroundColor = ColorUtils.toJavaColor(rgb);
					}
				}
			}
			// For these four format names the image has no alpha and the background defaults to
			// white; the comparison is case-sensitive, so "JPG" takes the other branch.
			if (String.instancehelper_equals(this.imageFormat, "jpg") || String.instancehelper_equals(this.imageFormat, "jpeg") || String.instancehelper_equals(this.imageFormat, "bmp") || String.instancehelper_equals(this.imageFormat, "gif"))
			{
				if (this.backgroundColor == null)
				{
					this.backgroundColor = Color.WHITE;
				}
				this.useAlphaChannel = false;
			}
			else
			{
				// Alpha stays on with no background or a partly transparent one, and is switched off
				// when the background's alpha is 255.
				this.useAlphaChannel = this.backgroundColor == null || this.backgroundColor.getAlpha() < 255;
			}
		}

		public override void endPage()
		{
			base.endPage();
			try
			{
				// Page size rounded to the nearest pixel; in landscape, PageFormat reports the
				// paper's height as its width, so the image comes out wide.
				int width = ByteCodeHelper.d2i(this.pageFormat.getWidth() + 0.5);
				int height = ByteCodeHelper.d2i(this.pageFormat.getHeight() + 0.5);
				int imageType = (this.useAlphaChannel ? BufferedImage.TYPE_INT_ARGB : BufferedImage.TYPE_INT_RGB);
				BufferedImage bufferedImage = new BufferedImage(width, height, imageType);
				Graphics graphics = bufferedImage.getGraphics();
				// With no background, the ARGB image stays fully transparent wherever nothing is
				// drawn.
				if (this.backgroundColor != null)
				{
					graphics.setColor(this.backgroundColor);
					graphics.fillRect(0, 0, width, height);
				}
				HashPrintRequestAttributeSet printParameter = new HashPrintRequestAttributeSet();
				// The Transparency attribute goes to the printing code, which gets no report view
				// or printer job (both null).
				printParameter.add(new cytanor.viewer.print.Transparency());
				DocumentRenderData renderData = new DocumentRenderData(this.output);
				ImagePrintProgress progress = new ImagePrintProgress(this, null, null, printParameter, renderData);
				// Post-increment: the first page drawn is number 0, and the counter moves on even
				// if printing this page fails.
				int pageNumber = this.pageIndex++;
				int result = progress.print(graphics, this.pageFormat, pageNumber);
				graphics.dispose();
				// A nonzero return from print means the page was not drawn; this exception is
				// caught below and wrapped like every other failure.
				if (result != 0)
				{
					throw new IllegalStateException("Page was not printed to image.");
				}
				MemoryStream memoryStream = new MemoryStream();
				// ImageIO.write returns false when no writer exists for the format name, which
				// becomes a fex report error.
				if (!ImageIO.write(bufferedImage, this.imageFormat, memoryStream))
				{
					throw ReportExceptionFactory.createReportException(ReportErrorCode.fex, new object[] { this.imageFormat });
				}
				this.GetOutput().addPage(memoryStream.toByteArray());
			}
			catch (System.Exception ex)
			{
				// Every failure in the block, including the two thrown above, leaves as a report
				// exception carrying the mapped cause.
				throw ReportExceptionFactory.createReportExceptionWithCause(ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None));
			}
		}

		public override void setUserProperties(Properties props)
		{
			base.setUserProperties(props);
			this.userProperties = props;
		}

		public override void setPageLayout(int width, int height, bool landscape, int topMargin, int leftMargin, int bottomMargin, int rightMargin)
		{
			base.setPageLayout(width, height, landscape, topMargin, leftMargin, bottomMargin, rightMargin);
			this.pageFormat = new PageFormat();
			Paper paper = new Paper();
			// All sizes are divided by 15 with integer division, e.g. a width of 12000 becomes
			// 800.
			width /= 15;
			height /= 15;
			leftMargin /= 15;
			topMargin /= 15;
			rightMargin /= 15;
			bottomMargin /= 15;
			if (this.userProperties != null)
			{
				double zoom = 1.0;
				try
				{
					// Precedence is zoom, then width, then height; only the first property present
					// is used.
					string zoomProperty = this.userProperties.getProperty("zoom");
					if (zoomProperty != null)
					{
						string text = String.instancehelper_trim(zoomProperty);
						int divisor;
						// A trailing % divides by 100, so "150%" gives 1.5, while "1.5" is taken
						// as it is.
						if (String.instancehelper_endsWith(text, "%"))
						{
							divisor = 100;
							text = String.instancehelper_trim(String.instancehelper_substring(text, 0, String.instancehelper_length(text) - 1));
						}
						else
						{
							divisor = 1;
						}
						zoom = Double.parseDouble(text) / divisor;
					}
					else
					{
						string widthProperty = this.userProperties.getProperty("width");
						if (widthProperty != null)
						{
							double requestedWidth = Integer.parseInt(widthProperty);
							// Scales to the requested pixel width, e.g. width 800 and a width
							// property of 1200 give zoom 1.5; height and margins then follow by
							// the same factor.
							zoom = requestedWidth / width;
						}
						else
						{
							string heightProperty = this.userProperties.getProperty("height");
							if (heightProperty != null)
							{
								double requestedHeight = Integer.parseInt(heightProperty);
								zoom = requestedHeight / height;
							}
						}
					}
				}
				catch (System.Exception ex)
				{
					// A value that fails to parse is only logged; zoom is assigned last, so it
					// stays 1.0 and the layout is not scaled.
					BaseUtils.printStackTrace(ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None));
				}
				if (zoom != 1.0)
				{
					if (zoom <= 0.0)
					{
						throw ReportExceptionFactory.createReportException(ReportErrorCode.fnn, new object[] { "zoom", String.valueOf(zoom) });
					}
					// Each value is scaled and truncated toward zero, so small margins can become
					// 0.
					width = ByteCodeHelper.d2i(width * zoom);
					height = ByteCodeHelper.d2i(height * zoom);
					leftMargin = ByteCodeHelper.d2i(leftMargin * zoom);
					topMargin = ByteCodeHelper.d2i(topMargin * zoom);
					rightMargin = ByteCodeHelper.d2i(rightMargin * zoom);
					bottomMargin = ByteCodeHelper.d2i(bottomMargin * zoom);
				}
			}
			if (width <= 0)
			{
				throw ReportExceptionFactory.createReportException(ReportErrorCode.fnn, new object[] { "width", String.valueOf(width) });
			}
			if (height <= 0)
			{
				throw ReportExceptionFactory.createReportException(ReportErrorCode.fnn, new object[] { "height", String.valueOf(height) });
			}
			// Multiplied as long so that a large width times height cannot overflow int before the
			// 16777216 pixel cap is checked.
			long pixelCount = width * (long)height;
			if (pixelCount > 16777216L)
			{
				throw ReportExceptionFactory.createReportException(ReportErrorCode.fey, new object[] { String.valueOf(16777216), String.valueOf(pixelCount) });
			}
			// For landscape the paper is described in portrait: width and height swap and the
			// margins rotate, so left takes top, top takes right, right takes bottom and bottom
			// takes left.
			if (landscape)
			{
				this.pageFormat.setOrientation(PageFormat.LANDSCAPE);
				int swapWidth = width;
				width = height;
				height = swapWidth;
				int swapMargin = leftMargin;
				leftMargin = topMargin;
				topMargin = rightMargin;
				rightMargin = bottomMargin;
				bottomMargin = swapMargin;
			}
			paper.setSize(width, height);
			// The imageable area is the paper less its margins, e.g. 800 wide with margins 50 and
			// 30 leaves 720.
			paper.setImageableArea(leftMargin, topMargin, width - leftMargin - rightMargin, height - topMargin - bottomMargin);
			this.pageFormat.setPaper(paper);
		}

		static ImagePageRenderer()
		{
			PagedDocumentRenderer.TypeInitHelper();
		}

		/// <summary>
		/// Options passed to the base constructor; the element kind they report is Image2.
		/// </summary>
		internal class RenderOptions : FontTextRenderer
		{
			internal RenderOptions()
			{
			}

			public override IRendererCapabilities.ElementKind GetElementKind()
			{
				return IRendererCapabilities.ElementKind.Image2;
			}
		}

		/// <summary>
		/// Prints through the printer-job progress path with no view or job; errors reported
		/// through showError are logged, not raised.
		/// </summary>
		internal class ImagePrintProgress : PrinterJobProgress
		{
			internal ImagePageRenderer owner;

			internal ImagePrintProgress(ImagePageRenderer owner, ReportView rv, PrinterJob pj, PrintRequestAttributeSet pras, RenderData rd) : base(rv, pj, pras, rd)
			{
				this.owner = owner;
			}

			public override void showError(System.Exception th)
			{
				BaseUtils.printStackTrace(th);
			}
		}

		/// <summary>
		/// Adapter that gives the print path read access to the document output; it serves only
		/// fonts, pages and the page-limit flag, and its other members throw
		/// UnsupportedOperationException.
		/// </summary>
		internal class DocumentRenderData : Object, RenderData
		{
			private DocumentOutput documentOutput;

			internal DocumentRenderData(DocumentOutput documentOutput)
			{
				this.documentOutput = documentOutput;
			}

			public virtual byte[] getFontData(int idx)
			{
				// Font indices are one-based here and zero-based in the output, so index 1 reads
				// font 0.
				return this.documentOutput.getFontData(idx - 1);
			}

			public virtual int getPageCount()
			{
				// Reports int.MaxValue, so the page count sets no limit.
				return int.MaxValue;
			}

			public virtual bool isPageLimitExceeded()
			{
				return this.documentOutput.isPageLimitExceeded();
			}

			public virtual byte[] getPageData(int idx)
			{
				return this.documentOutput.getPageData(idx);
			}

			public virtual RenderData getCopy()
			{
				throw new UnsupportedOperationException();
			}

			public virtual int getExportChunkCount(Properties arg0)
			{
				throw new UnsupportedOperationException();
			}

			public virtual byte[] getGroupTree()
			{
				throw new UnsupportedOperationException();
			}

			public virtual byte[] getNextExportChunk()
			{
				throw new UnsupportedOperationException();
			}

			public virtual Properties getProperties()
			{
				throw new UnsupportedOperationException();
			}

			public virtual string getReportLocation()
			{
				throw new UnsupportedOperationException();
			}

			public virtual string getReportProperty(string arg0)
			{
				throw new UnsupportedOperationException();
			}

			public virtual string getReportTitle()
			{
				throw new UnsupportedOperationException();
			}

			public virtual bool isPromptOnRefresh()
			{
				throw new UnsupportedOperationException();
			}

			public virtual byte[] refreshPageData(int arg0)
			{
				throw new UnsupportedOperationException();
			}

			public virtual void resetServerCacheTimeout()
			{
				throw new UnsupportedOperationException();
			}

			public virtual byte[] search(string arg0, int arg1, int arg2)
			{
				throw new UnsupportedOperationException();
			}

			public virtual void setPromptOnRefresh(bool arg0)
			{
				throw new UnsupportedOperationException();
			}

			public virtual void setReportLocation(string arg0)
			{
				throw new UnsupportedOperationException();
			}

			public virtual void setReportProperty(string arg0, string arg1)
			{
				throw new UnsupportedOperationException();
			}

			public virtual void setReportTitle(string arg0)
			{
				throw new UnsupportedOperationException();
			}

			public virtual void stop()
			{
				throw new UnsupportedOperationException();
			}
		}
	}
}
