/*
 * Translates report content as a visitor over report elements, passing each string through
 * ReportRuntimeSupport.TryGetResourceString with a single ResourceBundle and writing the result
 * back. The translateParagraphs flag sets the unit of translation. When it is set, each paragraph
 * is flattened to plain text, translated as a whole and parsed back. When it is clear, each text
 * part is translated on its own instead. Chart titles, summary metadata, string lists and summary
 * field names are translated whatever the flag, while prompt fields and formulas are left alone.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;
using System.Runtime.CompilerServices;
using java.io;
using java.lang;
using java.util;
using cytanor.report.chart;

namespace cytanor.report.translation
{
	[SourceFile("SourceFile")]
	internal class TranslationHandler : ElementVisitor
	{
		/// <summary>
		/// Bundle used for every lookup, fixed at construction.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ResourceBundle resourceBundle;
		/// <summary>
		/// True translates whole paragraphs, false translates single text parts. VisitTextPart and
		/// VisitParagraph check it in opposite ways, so text is never handled at both levels.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private bool translateParagraphs;

		[LineNumberTable(new byte[] { 159, 134, 161, 67, 105, 104, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TranslationHandler(ResourceBundle resourceBundle, bool translateParagraphs)
		{
			this.resourceBundle = resourceBundle;
			this.translateParagraphs = translateParagraphs;
		}

		[LineNumberTable(new byte[] { 159, 131, 98, 105, 154 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void VisitTextPart(TextPart tp)
		{
			// Skipped in paragraph mode, because VisitParagraph then translates the surrounding
			// text as one string.
			if (!this.translateParagraphs)
			{
				tp.setText(ReportRuntimeSupport.TryGetResourceString(this.resourceBundle, tp.getText()));
			}
		}

		[LineNumberTable(new byte[] { 159, 129, 162, 122 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void VisitChartTitle(ChartTitle ct)
		{
			ct.setTitle(ReportRuntimeSupport.TryGetResourceString(this.resourceBundle, ct.getTitle()));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[] { 159, 127, 162, 104, 120, 120, 120, 120, 122 })]
		internal override void ProcessReport(Engine e)
		{
			SummaryInfo summaryInfo = e.getSummaryInfo();
			// Five metadata fields on the engine's SummaryInfo are each read, translated and set
			// back in turn.
			summaryInfo.setReportTitle(ReportRuntimeSupport.TryGetResourceString(this.resourceBundle, summaryInfo.getReportTitle()));
			summaryInfo.setComments(ReportRuntimeSupport.TryGetResourceString(this.resourceBundle, summaryInfo.getComments()));
			summaryInfo.setSubject(ReportRuntimeSupport.TryGetResourceString(this.resourceBundle, summaryInfo.getSubject()));
			summaryInfo.setKeywords(ReportRuntimeSupport.TryGetResourceString(this.resourceBundle, summaryInfo.getKeywords()));
			summaryInfo.setAuthor(ReportRuntimeSupport.TryGetResourceString(this.resourceBundle, summaryInfo.getAuthor()));
		}

		[LineNumberTable(76)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			return new java.lang.StringBuilder().append("TranslateHandler:").append(this.resourceBundle).toString();
		}

		[LineNumberTable(85)]
		internal override void VisitPromptField(PromptField pf)
		{
		}

		[LineNumberTable(new byte[] { 159, 119, 66, 105, 104, 104, 149 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void VisitParagraph(Paragraph p)
		{
			if (this.translateParagraphs)
			{
				// The plain text of the paragraph is the lookup key, and the translated string
				// goes back through the same converter's ParseFormattedText.
				ParagraphTextConverter converter = new ParagraphTextConverter(p);
				string text = converter.BuildPlainText();
				converter.ParseFormattedText(ReportRuntimeSupport.TryGetResourceString(this.resourceBundle, text));
			}
		}

		[LineNumberTable(105)]
		internal override void VisitFormula(cytanor.report.formula.FormulaEngine2 formula)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 114, 66, 108, 63, 1, 167 })]
		[Signature("(Ljava/util/List<Ljava/lang/String;>;)V")]
		internal override void CollectStrings(List list)
		{
			// Entries are replaced in place by index. The cast requires every element to be a
			// string.
			for (int i = 0; i < list.size(); i++)
			{
				list.set(i, ReportRuntimeSupport.TryGetResourceString(resourceBundle, (string)list.get(i)));
			}
		}

		[LineNumberTable(new byte[] { 159, 112, 130, 147, 186, 3, 98, 191, 27 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void VisitSummaryField(SummaryField summaryField)
		{
			string text = ReportRuntimeSupport.TryGetResourceString(this.resourceBundle, summaryField.getName());
			// A ReportException from rename is reported through BaseUtils.error and not rethrown,
			// so one failed rename does not end the visit.
			try
			{
				summaryField.rename(text);
			}
			catch (ReportException)
			{
				BaseUtils.error(new java.lang.StringBuilder().append("Cannot rename field ").append(summaryField).append(" to '").append(text).append("'").toString());
			}
		}
	}
}
