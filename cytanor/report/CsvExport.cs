using System;
using cytanor.lib.list;
using cytanor.shared.utils;
using java.util;

namespace cytanor.report
{
	/// <summary>
	/// The "csv" export (Engine formats "csv", "csv," and "csv;"): the report as it prints, one
	/// line per printed section, one cell per label and field of the section in left-to-right
	/// order, each cell quoted, cells joined by the separator (a comma unless the format names
	/// another). Unlike the "data" export (CsvExportRenderer), which writes the field columns of the
	/// data rows, labels are kept and sections follow the report's layout. Text is written in the
	/// "encoding" user property (else file.encoding, else Cp1252), UTF-8 with a byte order mark.
	/// </summary>
	[Serializable]
	public class CsvExport : ReportRendererBase
	{
		private const char QuoteChar = '"';

		private readonly string separator;

		private MemoryStream output;

		private byte[] lineSeparator;

		[NonSerialized]
		private CharEncoding encoding;

		/// <summary>The cells of the section being printed: x position and text.</summary>
		private List cells;

		private bool hasWatermark;

		public CsvExport(Engine engine) : this(engine, ",")
		{
		}

		public CsvExport(Engine engine, string separator)
		{
			this.separator = separator;
			Init();
			SetEngine(engine);
		}

		private CsvExport(CsvExport renderer) : base(renderer)
		{
			separator = renderer.separator;
			Init();
		}

		private void Init()
		{
			output = new MemoryStream();
			lineSeparator = System.Text.Encoding.ASCII.GetBytes("\r\n");
			cells = new ArrayList();
		}

		/// <summary>
		/// Checks fixed column widths: each is a width of at least 0 characters, or -1 for the
		/// default width of its column.
		/// </summary>
		public static void ValidateColumnWidths(int[] widths)
		{
			for (int i = 0; i < widths.Length; i++)
			{
				if (widths[i] < -1)
				{
					throw new java.lang.IllegalArgumentException("column width " + (i + 1) + " is negative: " + widths[i]);
				}
			}
		}

		private void InitEncoding()
		{
			if (encoding != null)
			{
				return;
			}
			string fileEncoding = java.lang.System.getProperty("file.encoding");
			java.util.Properties properties = getEngine().getUserProperties();
			string requested = properties != null ? properties.getProperty("encoding", fileEncoding) : fileEncoding;
			foreach (string codepage in new string[] { requested, fileEncoding, "Cp1252" })
			{
				try
				{
					encoding = new CharEncoding(codepage);
					break;
				}
				catch (Exception)
				{
					BaseUtils.error("csv export: code page is not supported: " + codepage);
				}
			}
			if (encoding == null)
			{
				throw new java.lang.IllegalArgumentException("default code page Cp1252 id not supported");
			}
			string name = encoding.getCodepage();
			if (string.Equals("UTF-8", name, StringComparison.OrdinalIgnoreCase) || string.Equals("UTF8", name, StringComparison.OrdinalIgnoreCase))
			{
				output.write(239);
				output.write(187);
				output.write(191);
			}
		}

		/// <summary>Writes text in the export's encoding; line breaks in a cell become spaces.</summary>
		private void WriteText(string text, bool quoted)
		{
			for (int i = 0; i < text.Length; i++)
			{
				int ch = text[i];
				if (ch == '\n' || ch == '\r')
				{
					ch = ' ';
				}
				else if (quoted && ch == QuoteChar)
				{
					output.write(encoding.get(ch));
				}
				else if (char.IsHighSurrogate((char)ch) && i + 1 < text.Length && char.IsLowSurrogate(text[i + 1]))
				{
					ch = char.ConvertToUtf32((char)ch, text[i + 1]);
					i++;
				}
				output.write(encoding.get(ch));
			}
		}

		private void WriteLine(string[] values)
		{
			for (int i = 0; i < values.Length; i++)
			{
				if (i > 0)
				{
					WriteText(separator, false);
				}
				WriteText("\"", false);
				WriteText(values[i], true);
				WriteText("\"", false);
			}
			output.write(lineSeparator);
		}

		private void AddCell(int x, string text)
		{
			if (text != null)
			{
				cells.add(new Cell(x, text));
			}
		}

		protected internal override void OnInitialize()
		{
			// Everything is printed on one endless page; the page stream is written only at the
			// end, by WriteOutputFile.
			SetSuppressOutput(true);
			SetPageLimit(1);
			getReportProperties().setPaperWidth(int.MaxValue);
			getReportProperties().setPaperHeight(int.MaxValue);
			if (subreportId == 0)
			{
				InitEncoding();
				if (hasWatermark)
				{
					WriteLine(new string[] { cytanor.report.config.LicenseKeyInfo.getCurrent().getWaterMark() });
				}
			}
		}

		protected internal override void WriteState(MemoryStream ms)
		{
			hasWatermark = true;
		}

		protected internal override void BeginSection(cytanor.report.renderer.@base.SectionRenderer renderer, int height)
		{
			base.BeginSection(renderer, height);
			cells.clear();
		}

		protected internal override void FinishSection(cytanor.report.renderer.@base.SectionRenderer section, int i)
		{
			if (subreportId != 0 || cells.isEmpty())
			{
				return;
			}
			Cell[] row = (Cell[])cells.toArray(new Cell[cells.size()]);
			// Stable: cells at the same x keep the order they were printed in.
			Cell[] sorted = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OrderBy(row, c => c.X));
			string[] values = new string[sorted.Length];
			for (int k = 0; k < sorted.Length; k++)
			{
				values[k] = sorted[k].Text;
			}
			WriteLine(values);
			cells.clear();
		}

		protected internal override int WriteField(FieldElement fe, int i)
		{
			string text;
			try
			{
				if (fe.InCrossTab)
				{
					text = fe.Label;
				}
				else
				{
					Field field = fe.getField();
					object value = FormulaEvaluator.EvaluateValue(fe.getManualFormatFormula(), GetDataSource().GetFieldValue(false, field), field);
					text = ElementUtil.ResolveValue(fe, this, value);
				}
			}
			catch (cytanor.permissions.AccessDeniedException)
			{
				throw;
			}
			catch (Exception e)
			{
				BaseUtils.printStackTrace(e);
				text = "" + e.Message;
				getEngine().setErrorMsg(text);
			}
			AddCell(fe.getX(), text);
			return 0;
		}

		protected internal override int WriteLabel(Text t, int i)
		{
			java.lang.StringBuilder text = new java.lang.StringBuilder();
			for (int p = 0; p < t.getParagraphCount(); p++)
			{
				Paragraph paragraph = t.getParagraph(p);
				if (p > 0)
				{
					text.append(' ');
				}
				for (int k = 0; k < paragraph.getPartCount(); k++)
				{
					Element part = paragraph.getPart(k);
					if (part is TextPart)
					{
						text.append(((TextPart)part).getText());
					}
					else if (part is FieldPart)
					{
						// A field inside the text shows its value as the field element would.
						FieldPart fieldPart = (FieldPart)part;
						text.append(ElementUtil.ResolveValue(fieldPart, this, GetDataSource().GetFieldValue(false, fieldPart.getField())));
					}
				}
			}
			AddCell(t.getX(), text.toString());
			return 0;
		}

		protected internal override void WriteOutputFile()
		{
			if (subreportId != 0)
			{
				return;
			}
			if (output.size() == 0)
			{
				output.write(lineSeparator);
			}
			WritePageStream(output, 0);
			output = null;
		}

		protected internal override bool IsContinuousMode()
		{
			return true;
		}

		public override bool hasGroupTree()
		{
			return false;
		}

		internal override bool CanRender(AbstractValueElement ave)
		{
			return true;
		}

		protected internal override void RenderToStream(MemoryStream ms)
		{
		}

		protected internal override void CreateElementWriter()
		{
		}

		protected internal override ReportRendererBase CloneRenderer()
		{
			return new CsvExport(this);
		}

		protected internal override void SetPrinting(bool b)
		{
		}

		protected internal override void RenderSubreport(ReportRendererBase renderer, Subreport s, int i, bool b, byte[] barr)
		{
		}

		protected internal override int ComputeHeight(cytanor.report.renderer.@base.CrossTabRenderer renderer, int i)
		{
			return 0;
		}

		protected internal override void ArrangeSection(cytanor.report.renderer.@base.SectionRenderer section, int i1, int i2)
		{
		}

		protected internal override int MeasureChart(Chart2 c)
		{
			return 0;
		}

		protected internal override int ArrangeContent(cytanor.report.renderer.@base.PictureElementState state, int i)
		{
			return 0;
		}

		protected internal override int MeasureElement(cytanor.report.renderer.@base.PictureElementState state, int i)
		{
			return 0;
		}

		protected internal override void DrawLineElement(int i1, int i2, int i3, int i4, AbstractLineElement ale, bool b)
		{
		}

		protected internal override void DrawLine(int i1, int i2, int i3, int i4, Line l, bool b)
		{
		}

		protected internal override cytanor.report.renderer.@base.LineRenderState CreatePageStyle()
		{
			return new cytanor.report.renderer.@base.LineRenderState();
		}

		protected internal override void ApplyRenderState(cytanor.report.renderer.@base.LineRenderState state)
		{
		}

		protected internal override void ApplyGroupState(cytanor.report.renderer.@base.LineRenderState state)
		{
		}

		protected internal override bool CanRestore()
		{
			return false;
		}

		protected internal override bool CanMergeRows()
		{
			return false;
		}

		protected internal override void ArrangeLayout(cytanor.report.layout.LayoutElement layout, int i1, int i2, int i3)
		{
		}

		[Serializable]
		private sealed class Cell : java.lang.Object
		{
			internal readonly int X;

			internal readonly string Text;

			internal Cell(int x, string text)
			{
				X = x;
				Text = text;
			}
		}
	}
}
