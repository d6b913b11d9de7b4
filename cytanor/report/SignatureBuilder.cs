/*
 * Lays out the visible text of a signature field and rescales the fonts of such text.
 * BuildSignatureBlocks fills up to two Text elements, one with the certificate's common name and
 * one with the selected certificate details. It sizes and places them side by side or at full
 * width and returns renderers for the blocks large enough to show. ScaleTextFonts then fits one
 * element's text to a single computed size, and AddLine is the shared helper that adds one
 * labelled line.
 */
using System;

using System.Runtime.CompilerServices;

using cytanor.font.layout;

using cytanor.report.renderer.@base;

using cytanor.report.renderer.pdf.model;

using IKVM.Attributes;

using java.lang;

using java.util;


namespace cytanor.report
{
	[SourceFile("SourceFile")]
	public class SignatureBuilder : java.lang.Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lcom/solrivik/report/SignatureForm;Lcom/solrivik/report/ReportRendererBase<*>;)Ljava/util/List<Lcom/solrivik/report/renderer/base/TextRenderer;>;")]
		[LineNumberTable(new byte[]
		{
			159, 134, 98, 135, 135, 141, 99, 
			99, 168, 105, 105, 115, 105, 239, 70, 
			106, 142, 105, 191, 15, 105, 180, 105, 
			181, 105, 181, 169, 191, 9, 3, 99, 
			142, 177, 107, 164, 108, 110, 108, 101, 
			101, 142, 104, 106, 106, 108, 172, 138, 
			107, 178, 104, 114, 63, 17, 230, 71, 
			103, 105, 105, 109, 171, 137, 115, 177, 
			104, 113, 63, 16, 230, 71, 103, 105, 
			105, 104, 175, 109, 105, 101, 204, 235, 
			69, 101, 113, 140, 234, 69
		})]
		public static List BuildSignatureBlocks(SignatureForm sf, ReportRendererBase renderer)
		{
			// The certificate is initialized before any of its names, labels or description are
			// read.
			sf.InitializeCertificate();
			ArrayList arrayList = new ArrayList();
			Section section = (Section)sf.getParent();
			Text subjectText = null;
			bool withLabels = sf.getWriteCertificateLabels();
			// The subject block exists only when the name is wanted and is not blank, and it never
			// carries a label.
			if (sf.getShowSubjectName())
			{
				string commonName = sf.GetCommonName();
				if (commonName != null && java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim(commonName)) != 0)
				{
					subjectText = new Text(renderer, section);
					AddLine(subjectText, commonName, "", withLabels);
				}
			}
			Text detailsText = new Text(renderer, section);
			// Starting from an empty array lets the Length check below detect that no detail line
			// qualified.
			detailsText.paragraphs = new Paragraph[0];
			if (sf.getWriteCertificateSubjectName())
			{
				AddLine(detailsText, sf.GetCommonName(), new StringBuilder().append(sf.GetSignedByLabel()).append(" ").toString(), withLabels);
			}
			if (sf.getWriteCertificateDistinguishedName())
			{
				AddLine(detailsText, sf.GetSubjectName(), "DN: ", withLabels);
			}
			if (sf.getWriteCertificateReason())
			{
				AddLine(detailsText, sf.GetDescription(), sf.GetReasonLabel(), withLabels);
			}
			if (sf.getWriteCertificateLocation())
			{
				AddLine(detailsText, sf.GetTitle(), sf.GetLocationLabel(), withLabels);
			}
			if (sf.getWriteCertificateDate())
			{
				string signDate;
				try
				{
					// The engine's print date is preferred; if reading it throws ReportException,
					// the current time is used instead.
					signDate = PdfSignatureObject.FormatPdfDate(renderer.getEngine().getPrintDate(), true);
				}
				catch (ReportException)
				{
					signDate = PdfSignatureObject.FormatPdfDate(new java.util.Date(), true);
				}
				AddLine(detailsText, signDate, sf.GetSignDateLabel(), withLabels);
			}
			// A details block with no lines is dropped, so later code treats it like an absent
			// subject block.
			if (detailsText.paragraphs.Length == 0)
			{
				detailsText = null;
			}
			// Sizes keep a 20-unit margin on each side and 40 at top and bottom. Example: a width
			// of 4000 gives fullWidth 3960, halfWidth 1960, leftX 20 and rightX 2020, so the
			// halves span 20–1980 and 2020–3980.
			int fullWidth = sf.getWidth() - 40;
			int halfWidth = sf.getWidth() / 2 - 40;
			int height = sf.getHeight() - 80;
			int top = 40;
			int leftX = 20;
			int rightX = sf.getWidth() / 2 + 20;
			if (detailsText != null)
			{
				detailsText.YPosition = top;
				detailsText.Height = height;
				// The details take half the width when a subject block shares the field or the
				// field is divided; otherwise they take all of it.
				if (subjectText != null || sf.getDivideField())
				{
					detailsText.width = halfWidth;
				}
				else
				{
					detailsText.width = fullWidth;
				}
				// Only the width is checked for details, while the subject block below needs both
				// width and height above zero.
				if (detailsText.getWidth() > 0)
				{
					arrayList.add(new TextRenderer(null, detailsText));
				}
				else if (BaseUtils.isDebug())
				{
					BaseUtils.debug(new StringBuilder().append("pdf signature: certificate details can not be shown because the size is too small: ").append(detailsText.getWidth())
						.append(" x ")
						.append(detailsText.getHeight())
						.append(" twips")
						.toString());
				}
			}
			if (subjectText != null)
			{
				subjectText.YPosition = top;
				subjectText.Height = height;
				if (detailsText != null || sf.getDivideField())
				{
					subjectText.width = halfWidth;
				}
				else
				{
					subjectText.width = fullWidth;
				}
				if (subjectText.getWidth() > 0 && subjectText.getHeight() > 0)
				{
					arrayList.add(new TextRenderer(null, subjectText));
				}
				else if (BaseUtils.isDebug())
				{
					BaseUtils.debug(new StringBuilder().append("pdf signature: subject name can not be shown because the size is too small: ").append(subjectText.getWidth())
						.append(" x ")
						.append(subjectText.getHeight())
						.append(" twips")
						.toString());
				}
			}
			// With position 0 the subject goes left and the details right. Otherwise the subject
			// goes right whenever there are details or the field is divided, and a lone undivided
			// subject goes left.
			if (subjectText != null)
			{
				if (sf.getTextPosition() == 0)
				{
					subjectText.XPosition = leftX;
					if (detailsText != null)
					{
						detailsText.XPosition = rightX;
					}
				}
				else if (detailsText != null || sf.getDivideField())
				{
					subjectText.XPosition = rightX;
					if (detailsText != null)
					{
						detailsText.XPosition = leftX;
					}
				}
				else
				{
					subjectText.XPosition = leftX;
				}
			}
			else if (detailsText != null)
			{
				// Without a subject, the details sit in the right half only for a divided field
				// with position 0; in every other case they start at the left margin.
				if (sf.getDivideField() && sf.getTextPosition() == 0)
				{
					detailsText.XPosition = rightX;
				}
				else
				{
					detailsText.XPosition = leftX;
				}
			}
			return arrayList;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[Signature("(Lcom/solrivik/report/Element;Lcom/solrivik/report/ReportRendererBase<*>;)V")]
		[LineNumberTable(new byte[]
		{
			159, 94, 162, 106, 105, 137, 149, 
			104, 112, 105, 110, 104, 106, 110, 104, 
			101, 105, 137, 106, 100, 100, 107, 104, 
			110, 234, 52, 236, 61, 236, 85
		})]
		public static void ScaleTextFonts(Element element, ReportRendererBase renderer)
		{
			// The computed size is rounded down to a multiple of 20, for example 237 becomes 220,
			// so all parts get the same even size.
			FontScaler fontScaler = new FontScaler(renderer, element, 0);
			int fontSize = fontScaler.CalculateFontSize(element);
			int roundedSize = fontSize / 20 * 20;
			// Only elements of type 35 are changed; for any other element the size is computed and
			// then dropped.
			if (element.getType() == 35)
			{
				Text text = (Text)element;
				// Narrows the text by 20 before its parts get their new layouts.
				text.setWidth(text.getWidth() - 20);
				Paragraph[] paragraphs = text.paragraphs;
				int i = 0;
				while (i < paragraphs.Length)
				{
					Paragraph paragraph = paragraphs[i];
					AbstractFontElement[] elements = paragraph.Elements;
					int j = 0;
					while (j < elements.Length)
					{
						AbstractFontElement abstractFontElement = elements[j];
						if (abstractFontElement != null)
						{
							// The size formula is cleared so the fixed size set next is the one
							// that counts, and then a SansSerif layout is built for that size and
							// label.
							abstractFontElement.setFontSizeFormula(null);
							abstractFontElement.setFontSizeTwips(roundedSize);
							string label = abstractFontElement.Label;
							FontMetrics font = renderer.CreateLayout("SansSerif", 0, roundedSize, label);
							FontLayout layout = new FontLayout(font, 0, 0);
							abstractFontElement.SetLayout(layout);
						}
						j++;
					}
					i++;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 98, 97, 67, 113, 104, 126, 105, 
			108, 138
		})]
		private static void AddLine(Text text, string value, string label, bool withLabel)
		{
			// Null or whitespace-only values add nothing, so missing certificate fields leave no
			// empty lines. With labels on, the label is prefixed directly, for example "DN: " plus
			// the subject name.
			if (value != null && java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim(value)) != 0)
			{
				Paragraph paragraph = text.addParagraph();
				string line = withLabel ? new StringBuilder().append(label).append(value).toString() : value;
				TextPart textPart = paragraph.addTextPart(line);
				textPart.setFontName("SansSerif");
				textPart.setFontStyle(0);
			}
		}
	}
}
