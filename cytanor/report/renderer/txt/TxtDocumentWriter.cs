using System;
using System.IO;


#nullable enable
namespace cytanor.report.renderer.txt
{
	/// <summary>
	/// The TXT export for the new formular engine
	/// </summary>
	public class TxtDocumentWriter : global::cytanor.report.renderer.doc.PageRendererBase
	{
		/// <summary>
		/// The container to fill the text document.
		/// </summary>
		[NonSerialized]
		private global::cytanor.shared.utils.MemoryStream output = new global::cytanor.shared.utils.MemoryStream();

		/// <summary>
		/// The user properties.
		/// </summary>
		private global::java.util.Properties userProperties;

		/// <summary>
		/// Writes the report pages. Needed to seperate the page layout for SubReports/ReportParts
		/// </summary>
		private TextPageWriter pageWriter;

		/// <summary>
		/// The layout definition.
		/// </summary>
		private readonly TextRenderer renderer;

		/// <summary>
		/// The capablities.
		/// </summary>
		private readonly global::cytanor.report.renderer.doc.IRendererCapabilities capabilities = new TextFontProvider();

		/// <summary>
		/// The char encoding used to generate the text document.
		/// </summary>
		[NonSerialized]
		private global::cytanor.lib.list.CharEncoding? encoding;

		/// <summary>
		/// The end of line char sequence.
		/// </summary>
		[NonSerialized]
		private string? newline;

		/// <summary>
		/// The page width measured in DIP.
		/// </summary>
		private int pageWidth;

		/// <summary>
		/// The page height measured in DIP.
		/// </summary>
		private int pageHeight;

		/// <summary>
		/// The size of the top margin measured in DIP.
		/// </summary>
		private int topMargin;

		/// <summary>
		/// The size of the left margin measured in DIP.
		/// </summary>
		private int leftMargin;

		/// <summary>
		/// The size of the bottom margin measured in DIP.
		/// </summary>
		private int bottomMargin;

		/// <summary>
		/// The size of the right margin measured in DIP.
		/// </summary>
		private int rightMargin;

		/// <summary>
		/// Landscape orientation.
		/// </summary>
		private bool landscape = false;

		/// <summary>
		/// The output object.
		/// </summary>
		private global::cytanor.report.output.DocumentOutput? documentOutput;

		/// <summary>
		/// Creates a new instance of <c>TxtDocumentWriter</c>
		/// </summary>
		public TxtDocumentWriter() : base()
		{
			renderer = new TextRenderer(this);
		}

		/// <summary>
		/// Gets the <see cref="T:cytanor.report.renderer.txt.TextPageWriter" /> instance of the TXT document.
		/// </summary>
		/// <returns>the page writer</returns>
		internal virtual global::cytanor.report.renderer.txt.TextPageWriter GetLayoutEngine()
		{
			return pageWriter;
		}


		/// <summary>
		/// Gets the layout supported by the export. This layout is used for calculation estimations.
		/// </summary>
		public override global::cytanor.report.renderer.doc.IGraphicsSurface getLayout()
		{
			return renderer;
		}

		internal virtual int GetPageWidth()
		{
			return pageWidth;
		}

		internal virtual int GetLeftMargin()
		{
			return leftMargin;
		}

		internal virtual int GetTopMargin()
		{
			return topMargin;
		}

		internal virtual int GetRightMargin()
		{
			return rightMargin;
		}

		internal virtual int GetBottomMargin()
		{
			return bottomMargin;
		}

		internal virtual int GetPageHeight()
		{
			return pageHeight;
		}

		/// <summary>
		/// Gets the result of the export.
		/// 
		/// </summary>
		/// <returns>The result</returns>
		internal virtual global::cytanor.shared.utils.MemoryStream GetOutputStream()
		{
			return output;
		}

		/// <summary>
		/// Returns the capabilities that are supported by this document writer.
		/// </summary>
		public override global::cytanor.report.renderer.doc.IRendererCapabilities getCapabilities()
		{
			return capabilities;
		}

		internal virtual void SetPageHeight(int i)
		{
			pageHeight = i;
		}

		/// <summary>
		/// Sets the user properties for this exporter.
		/// 
		/// </summary>
		/// <param name="props">The user properties to set.</param>
		public override void setUserProperties(global::java.util.Properties? props)
		{
			base.setUserProperties(props);
			if (props == null)
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug("TXT export: user properties not defined");
				}
				// Missing properties become an empty set, so the defaults below still apply and
				// the writer keeps a non-null properties object.
				props = new global::java.util.Properties();
			}
			userProperties = props;
			if (BaseUtils.isDebug())
			{
				BaseUtils.debug("TXTDocumentWriter.setUserProperties");
				global::java.util.Iterator iterator = props.entrySet().iterator();
				while (iterator.hasNext())
				{
					global::java.util.Map.Entry entry = (global::java.util.Map.Entry)iterator.next();
					BaseUtils.debug(new global::java.lang.StringBuilder().append(entry.getKey()).append("=").append(entry.getValue()).toString());
				}
			}
			// Start from the platform line separator so that a "newline" user property, when
			// present, overrides it.
			newline = global::java.lang.System.getProperty("line.separator", "\n");
			newline = props.getProperty("newline", newline);
			// Any "encoding" user property takes priority over the platform file encoding.
			string property = global::java.lang.System.getProperty("file.encoding");
			string property2 = props.getProperty("encoding", property);
			try
			{
				encoding = new global::cytanor.lib.list.CharEncoding(property2);
			}
			catch (global::java.lang.Exception)
			{
				// An unknown encoding name falls back to the platform file encoding instead of
				// stopping the export.
				try
				{
					encoding = new global::cytanor.lib.list.CharEncoding(global::java.lang.System.getProperty("file.encoding"));
				}
				catch (global::java.lang.Exception param)
				{
					BaseUtils.printStackTrace(param);
				}
			}
			// Writes back the codepage actually chosen, so later readers of the properties see the
			// effective encoding and not the requested name.
			props.setProperty("encoding", encoding.getCodepage());
		}

		/// <summary>
		/// Export document methods
		/// </summary>
		public override void setPageLayout(int width, int height, bool landscape, int topMargin, int leftMargin, int bottomMargin, int rightBottom)
		{
			// Keeps the landscape flag in a local and passes that same value both to the base
			// class and to the field.
			bool flag = landscape;
			base.setPageLayout(width, height, flag, topMargin, leftMargin, bottomMargin, rightBottom);
			pageWidth = width;
			pageHeight = height;
			this.landscape = flag;
			this.topMargin = topMargin;
			this.leftMargin = leftMargin;
			this.bottomMargin = bottomMargin;
			// The rightBottom parameter holds the right margin.
			rightMargin = rightBottom;
		}

		/// <summary>
		/// Sets the a custom output for the document.
		/// </summary>
		/// <param name="pages">The <see cref="T:cytanor.report.output.DocumentOutput" /> to render to</param>
		/// <exception cref="T:cytanor.report.ReportException">If errors with the output occure</exception>
		public override void setOutput(global::cytanor.report.output.DocumentOutput pages)
		{
			base.setOutput(pages);
			documentOutput = pages;
		}

		/// <exception cref="T:cytanor.report.ReportException" />
		public override void startDocument()
		{
			if (BaseUtils.isDebug())
			{
				BaseUtils.debug("TXTDocumentWriter.startDocument");
			}
			// The page writer is created here, so setOutput and setUserProperties must run before
			// startDocument, or it gets a null output, encoding or newline.
			pageWriter = new global::cytanor.report.renderer.txt.TextPageWriter(this, documentOutput);
			pageWriter.Initialize(userProperties, encoding, newline);
			// The layout is loaded only after the page writer exists; anything that calls
			// GetLayoutEngine before startDocument gets null.
			renderer.LoadLayout();
			base.startDocument();
		}

		/// <exception cref="T:cytanor.report.ReportException" />
		public override void endDocument()
		{
			if (BaseUtils.isDebug())
			{
				BaseUtils.debug("TXTDocumentWriter.endDocument");
			}
			// Clears the cell grid after the last page.
			pageWriter.ResetCells();
			base.endDocument();
		}

		/// <exception cref="T:cytanor.report.ReportException" />
		public override void startPage()
		{
			base.startPage();
			// Each page begins with a fresh row in the page writer.
			pageWriter.AddRow();
		}

		/// <exception cref="T:cytanor.report.ReportException" />
		public override void endPage()
		{
			base.endPage();
			// The base page end runs first, and then the page's cells are written out.
			pageWriter.Flush();
		}
	}
}
