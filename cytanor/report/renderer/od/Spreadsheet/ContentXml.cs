/*
 * Builds the content.xml part of a spreadsheet package. The constructor records the namespace
 * declarations. WriteBody emits them as root attributes, followed by font declarations and
 * automatic styles gathered from collections handed in through the setters. Table output runs
 * separately: WriteBodyStart opens office:body and office:spreadsheet, each AddTable call finishes
 * the previously open table before opening a new one, and WriteBodyEnd finishes the last table and
 * closes both body elements. The setters only store references, so they must run before WriteBody,
 * and the font-face collection in particular is read without a null check.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Runtime;
using java.lang;
using java.util;
using cytanor.report;
using IKVM.Attributes;

namespace cytanor.report.renderer.od.Spreadsheet
{
	[SourceFile("SourceFile")]
	internal class ContentXml : OdfPartBase
	{
		/// <summary>
		/// Page-level style owners, written into office:automatic-styles after the footer items.
		/// Null means none here and for every style collection below except fontFaces.
		/// </summary>
		[Signature("Ljava/util/Collection<Lcom/solrivik/report/renderer/od/ods/l;>;")]
		private Collection pageStyles;

		/// <summary>
		/// Header style owners, written right after the content items.
		/// </summary>
		[Signature("Ljava/util/Collection<Lcom/solrivik/report/renderer/od/ods/l;>;")]
		private Collection headerItems;

		/// <summary>
		/// Content style owners, written right after the pre items.
		/// </summary>
		[Signature("Ljava/util/Collection<Lcom/solrivik/report/renderer/od/ods/l;>;")]
		private Collection contentItems;

		/// <summary>
		/// Font declarations written into office:font-face-decls through InvokeWriteOpen rather
		/// than WriteElement. Unlike the other collections it is iterated without a null check, so
		/// SetFontFaces must be called before WriteBody.
		/// </summary>
		[Signature("Ljava/util/Collection<Lcom/solrivik/report/renderer/od/ods/l;>;")]
		private Collection fontFaces;

		/// <summary>
		/// Date style owners, written after numberItems and before timeItems.
		/// </summary>
		[Signature("Ljava/util/Collection<Lcom/solrivik/report/renderer/od/ods/l;>;")]
		private Collection dateItems;

		/// <summary>
		/// Time style owners, the last collection written before the optional annotation styles.
		/// </summary>
		[Signature("Ljava/util/Collection<Lcom/solrivik/report/renderer/od/ods/l;>;")]
		private Collection timeItems;

		/// <summary>
		/// Number style owners, written right after pageStyles.
		/// </summary>
		[Signature("Ljava/util/Collection<Lcom/solrivik/report/renderer/od/ods/l;>;")]
		private Collection numberItems;

		/// <summary>
		/// Style owners written first inside office:automatic-styles.
		/// </summary>
		[Signature("Ljava/util/Collection<Lcom/solrivik/report/renderer/od/ods/l;>;")]
		private Collection preItems;

		/// <summary>
		/// Footer style owners, written right after headerItems.
		/// </summary>
		[Signature("Ljava/util/Collection<Lcom/solrivik/report/renderer/od/ods/l;>;")]
		private Collection footerItems;

		/// <summary>
		/// The table still open for writing. AddTable finishes it with InvokeWriteAttributes before
		/// replacing it, and WriteBodyEnd finishes the last one, so it stays null until the first
		/// AddTable call.
		/// </summary>
		private TableElement currentTable;

		/// <summary>
		/// When true, WriteBody appends the two fixed annotation styles after all collected styles.
		/// </summary>
		private bool includeGraphicStyles;

		/// <summary>
		/// Writes two fixed automatic styles: a graphic style named an_gr1 (solid fill, padding,
		/// height that grows with content) and a paragraph style named an_p1 whose text properties
		/// set font, size and language for Western, Asian and complex scripts. Each StartElement is
		/// matched by an EndElement, and the paragraph style holds two sibling property elements,
		/// so it opens three elements and closes three. WriteBody calls it inside
		/// office:automatic-styles.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 74, 130, 108, 113, 
			177, 140, 113, 113, 113, 
			113, 113, 113, 113, 113, 
			113, 113, 113, 113, 113, 
			113, 113, 135, 135, 140, 
			113, 113, 140, 113, 113, 
			113, 103, 140, 113, 113, 
			113, 113, 113, 113, 113, 
			113, 113, 113, 113, 113, 
			113, 113, 113, 113, 113, 
			113, 113, 113, 113, 113, 
			113, 113, 113, 113, 113, 
			113, 113, 113, 113, 135, 
			105
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WriteAnnotationStyles(OdsWriter writer)
		{
			writer.StartElement("style:style");
			writer.WriteAttribute("style:name", "an_gr1");
			writer.WriteAttribute("style:family", "graphic");
			writer.StartElement("style:graphic-properties");
			writer.WriteAttribute("draw:marker-start", "Linienende_20_1");
			writer.WriteAttribute("draw:marker-start-width", "0.2cm");
			writer.WriteAttribute("draw:marker-start-center", "false");
			writer.WriteAttribute("draw:fill", "solid");
			writer.WriteAttribute("draw:fill-color", "#ffffc0");
			writer.WriteAttribute("draw:auto-grow-height", "true");
			writer.WriteAttribute("draw:auto-grow-width", "false");
			writer.WriteAttribute("fo:min-height", "0.839cm");
			writer.WriteAttribute("fo:padding-top", "0.1cm");
			writer.WriteAttribute("fo:padding-bottom", "0.1cm");
			writer.WriteAttribute("fo:padding-left", "0.1cm");
			writer.WriteAttribute("fo:padding-right", "0.1cm");
			writer.WriteAttribute("draw:shadow", "hidden");
			writer.WriteAttribute("draw:shadow-offset-x", "0.1cm");
			writer.WriteAttribute("draw:shadow-offset-y", "0.1cm");
			writer.WriteAttribute("draw:caption-escape-direction", "auto");
			// Two closes: graphic-properties first, then the an_gr1 style itself.
			writer.EndElement();
			writer.EndElement();
			writer.StartElement("style:style");
			writer.WriteAttribute("style:name", "an_p1");
			writer.WriteAttribute("style:family", "paragraph");
			writer.StartElement("style:paragraph-properties");
			writer.WriteAttribute("style:text-autospace", "none");
			writer.WriteAttribute("style:line-break", "normal");
			writer.WriteAttribute("style:writing-mode", "page");
			// Closes only paragraph-properties, because text-properties is a sibling inside the
			// same style.
			writer.EndElement();
			writer.StartElement("style:text-properties");
			writer.WriteAttribute("style:text-outline", "false");
			writer.WriteAttribute("style:text-line-through-style", "none");
			writer.WriteAttribute("style:font-name", "Arial");
			writer.WriteAttribute("fo:font-size", "10pt");
			writer.WriteAttribute("fo:language", "de");
			writer.WriteAttribute("fo:country", "DE");
			writer.WriteAttribute("fo:font-style", "normal");
			writer.WriteAttribute("fo:text-shadow", "none");
			writer.WriteAttribute("style:text-underline-style", "none");
			writer.WriteAttribute("fo:font-weight", "normal");
			writer.WriteAttribute("style:text-underline-mode", "continuous");
			writer.WriteAttribute("style:text-overline-mode", "continuous");
			writer.WriteAttribute("style:text-line-through-mode", "continuous");
			writer.WriteAttribute("style:font-name-asian", "Microsoft YaHei");
			writer.WriteAttribute("style:font-size-asian", "10pt");
			writer.WriteAttribute("style:language-asian", "zh");
			writer.WriteAttribute("style:country-asian", "CN");
			writer.WriteAttribute("style:font-style-asian", "normal");
			writer.WriteAttribute("style:font-weight-asian", "normal");
			writer.WriteAttribute("style:font-name-complex", "Mangal");
			writer.WriteAttribute("style:font-size-complex", "10pt");
			writer.WriteAttribute("style:language-complex", "hi");
			writer.WriteAttribute("style:country-complex", "IN");
			writer.WriteAttribute("style:font-style-complex", "normal");
			writer.WriteAttribute("style:font-weight-complex", "normal");
			writer.WriteAttribute("style:text-emphasize", "none");
			writer.WriteAttribute("style:font-relief", "none");
			writer.WriteAttribute("style:text-overline-style", "none");
			writer.WriteAttribute("style:text-overline-color", "font-color");
			writer.WriteAttribute("fo:hyphenate", "false");
			writer.EndElement();
			writer.EndElement();
		}

		/// <summary>
		/// Passes the part name content.xml and root element office:document-content to the base,
		/// then records the namespace declarations with AddAttribute. WriteBody writes each entry
		/// of GetAttributes onto the root, so a prefix used by a style or element (such as draw, fo
		/// or style in WriteAnnotationStyles) needs its declaration in this list.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 126, 130, 148, 113, 
			113, 113, 113, 113, 113, 
			113, 113, 113, 113, 113, 
			113, 113, 113, 113, 113, 
			113, 113, 113, 113, 113, 
			113, 113, 113, 113, 113, 
			113, 113, 113, 113, 115
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ContentXml(OdsWriter writer) : base(writer, "content.xml", "office:document-content")
		{
			this.AddAttribute("xmlns:office", "urn:oasis:names:tc:opendocument:xmlns:office:1.0");
			this.AddAttribute("xmlns:style", "urn:oasis:names:tc:opendocument:xmlns:style:1.0");
			this.AddAttribute("xmlns:text", "urn:oasis:names:tc:opendocument:xmlns:text:1.0");
			this.AddAttribute("xmlns:table", "urn:oasis:names:tc:opendocument:xmlns:table:1.0");
			this.AddAttribute("xmlns:draw", "urn:oasis:names:tc:opendocument:xmlns:drawing:1.0");
			this.AddAttribute("xmlns:fo", "urn:oasis:names:tc:opendocument:xmlns:xsl-fo-compatible:1.0");
			this.AddAttribute("xmlns:xlink", "http://www.w3.org/1999/xlink");
			this.AddAttribute("xmlns:dc", "http://purl.org/dc/elements/1.1/");
			this.AddAttribute("xmlns:meta", "urn:oasis:names:tc:opendocument:xmlns:meta:1.0");
			this.AddAttribute("xmlns:number", "urn:oasis:names:tc:opendocument:xmlns:datastyle:1.0");
			this.AddAttribute("xmlns:presentation", "urn:oasis:names:tc:opendocument:xmlns:presentation:1.0");
			this.AddAttribute("xmlns:svg", "urn:oasis:names:tc:opendocument:xmlns:svg-compatible:1.0");
			this.AddAttribute("xmlns:chart", "urn:oasis:names:tc:opendocument:xmlns:chart:1.0");
			this.AddAttribute("xmlns:dr3d", "urn:oasis:names:tc:opendocument:xmlns:dr3d:1.0");
			this.AddAttribute("xmlns:math", "http://www.w3.org/1998/Math/MathML");
			this.AddAttribute("xmlns:form", "urn:oasis:names:tc:opendocument:xmlns:form:1.0");
			this.AddAttribute("xmlns:script", "urn:oasis:names:tc:opendocument:xmlns:script:1.0");
			this.AddAttribute("xmlns:ooo", "http://openoffice.org/2004/office");
			this.AddAttribute("xmlns:ooow", "http://openoffice.org/2004/writer");
			this.AddAttribute("xmlns:oooc", "http://openoffice.org/2004/calc");
			this.AddAttribute("xmlns:dom", "http://www.w3.org/2001/xml-events");
			this.AddAttribute("xmlns:xforms", "http://www.w3.org/2002/xforms");
			this.AddAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");
			this.AddAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
			this.AddAttribute("xmlns:rpt", "http://openoffice.org/2005/report");
			this.AddAttribute("xmlns:of", "urn:oasis:names:tc:opendocument:xmlns:of:1.2");
			this.AddAttribute("xmlns:xhtml", "http://www.w3.org/1999/xhtml");
			this.AddAttribute("xmlns:grddl", "http://www.w3.org/2003/g/data-view#");
			this.AddAttribute("xmlns:field", "urn:openoffice:names:experimental:ooo-ms-interop:xmlns:field:1.0");
		}

		/// <summary>
		/// Finishes the previously open table, if there is one, by invoking its attribute writing.
		/// It then creates the new table with the given name, style and column widths and opens it
		/// at once. Tables are therefore written strictly one after another: the returned table is
		/// finished only when the next AddTable or WriteBodyEnd runs, so anything that must appear
		/// in it has to be given to it before that.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 115, 66, 104, 105, 
			140, 144, 108
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual TableElement AddTable(string name, TableStyleElement style, int[] columnWidths)
		{
			OdsWriter writer = base.GetWriter();
			// Null only before the first table. After that, the old table is finished before its
			// reference is dropped.
			if (this.currentTable != null)
			{
				this.currentTable.InvokeWriteAttributes();
			}
			this.currentTable = new TableElement(writer, name, style, columnWidths);
			this.currentTable.InvokeWriteOpen();
			return this.currentTable;
		}

		/// <summary>
		/// Opens office:body and office:spreadsheet and leaves both open. WriteBodyEnd closes them,
		/// and tables from AddTable go between the two calls.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 111, 66, 104, 108, 
			110
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void WriteBodyStart()
		{
			OdsWriter writer = base.GetWriter();
			writer.StartElement("office:body");
			writer.StartElement("office:spreadsheet");
		}

		/// <summary>
		/// Finishes the last table from AddTable, then closes office:spreadsheet and office:body in
		/// reverse order of opening. At least one AddTable call must come first, since currentTable
		/// is dereferenced without a null check.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 109, 130, 108, 104, 
			103, 105
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void WriteBodyEnd()
		{
			this.currentTable.InvokeWriteAttributes();
			OdsWriter writer = base.GetWriter();
			writer.EndElement();
			writer.EndElement();
		}

		/// <summary>
		/// Writes the root element's attributes (namespace declarations plus office:version 1.2 and
		/// the grddl transformation), an empty office:scripts and the font declarations. It then
		/// fills office:automatic-styles from the collections in a fixed order (pre, content,
		/// header, footer, page, number, date, time) and adds the annotation styles last if
		/// enabled. For example, with only content and number items set, their styles appear in
		/// that order and nothing else goes into automatic-styles.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 106, 98, 168, 104, 
			127, 2, 125, 131, 113, 
			177, 204, 108, 127, 6, 
			104, 99, 199, 172, 105, 
			127, 6, 104, 195, 105, 
			127, 6, 104, 195, 105, 
			127, 6, 104, 195, 105, 
			127, 6, 104, 195, 105, 
			127, 6, 104, 195, 105, 
			127, 6, 104, 195, 105, 
			127, 6, 104, 163, 105, 
			168, 135, 105
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void WriteBody()
		{
			OdsWriter writer = base.GetWriter();
			Map attributes = this.GetAttributes();
			// These values are attributes of the root element, so they are written before its
			// first child element is started.
			Iterator iterator = attributes.entrySet().iterator();
			Map.Entry entry;
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				entry = (Map.Entry)iterator.next();
				writer.WriteAttribute((string)entry.getKey(), (string)entry.getValue());
			}
			writer.WriteAttribute("office:version", "1.2");
			writer.WriteAttribute("grddl:transformation", "http://docs.oasis-open.org/office/1.2/xslt/odf2rdf.xsl");
			writer.EmptyElement("office:scripts");
			writer.StartElement("office:font-face-decls");
			Iterator iterator2 = this.fontFaces.iterator();
			while (true)
			{
				if (!iterator2.hasNext())
				{
					break;
				}
				// Font faces are written with InvokeWriteOpen, unlike the styles below, which use
				// WriteElement.
				IStyleOwner item = (IStyleOwner)iterator2.next();
				item.InvokeWriteOpen();
			}
			writer.EndElement();
			writer.StartElement("office:automatic-styles");
			// Each style collection is optional, and a null collection adds nothing.
			if (this.preItems != null)
			{
				Iterator iterator3 = this.preItems.iterator();
				while (true)
				{
					if (!iterator3.hasNext())
					{
						break;
					}
					IStyleOwner item = (IStyleOwner)iterator3.next();
					item.WriteElement();
				}
			}
			if (this.contentItems != null)
			{
				Iterator iterator4 = this.contentItems.iterator();
				while (true)
				{
					if (!iterator4.hasNext())
					{
						break;
					}
					IStyleOwner item = (IStyleOwner)iterator4.next();
					item.WriteElement();
				}
			}
			if (this.headerItems != null)
			{
				Iterator iterator5 = this.headerItems.iterator();
				while (true)
				{
					if (!iterator5.hasNext())
					{
						break;
					}
					IStyleOwner item = (IStyleOwner)iterator5.next();
					item.WriteElement();
				}
			}
			if (this.footerItems != null)
			{
				Iterator iterator6 = this.footerItems.iterator();
				while (true)
				{
					if (!iterator6.hasNext())
					{
						break;
					}
					IStyleOwner item = (IStyleOwner)iterator6.next();
					item.WriteElement();
				}
			}
			if (this.pageStyles != null)
			{
				Iterator iterator7 = this.pageStyles.iterator();
				while (true)
				{
					if (!iterator7.hasNext())
					{
						break;
					}
					IStyleOwner item = (IStyleOwner)iterator7.next();
					item.WriteElement();
				}
			}
			if (this.numberItems != null)
			{
				Iterator iterator8 = this.numberItems.iterator();
				while (true)
				{
					if (!iterator8.hasNext())
					{
						break;
					}
					IStyleOwner item = (IStyleOwner)iterator8.next();
					item.WriteElement();
				}
			}
			if (this.dateItems != null)
			{
				Iterator iterator9 = this.dateItems.iterator();
				while (true)
				{
					if (!iterator9.hasNext())
					{
						break;
					}
					IStyleOwner item = (IStyleOwner)iterator9.next();
					item.WriteElement();
				}
			}
			if (this.timeItems != null)
			{
				Iterator iterator10 = this.timeItems.iterator();
				while (true)
				{
					if (!iterator10.hasNext())
					{
						break;
					}
					IStyleOwner item = (IStyleOwner)iterator10.next();
					item.WriteElement();
				}
			}
			if (this.includeGraphicStyles)
			{
				this.WriteAnnotationStyles(writer);
			}
			// Closes office:automatic-styles. This method does not close the root element.
			writer.EndElement();
			// Runs last, after every element this method opened has been closed.
			writer.CopyTempToArchive();
		}

		/// <summary>
		/// Stores the caller's collection itself rather than a copy, so items added to it before
		/// WriteBody runs are still written. The other collection setters below work the same way.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 54, 98, 104
		})]
		[Signature("(Ljava/util/Collection<Lcom/solrivik/report/renderer/od/ods/l;>;)V")]
		internal virtual void SetPageStyles(Collection items)
		{
			this.pageStyles = items;
		}

		[LineNumberTable(new byte[]
		{
			159, 52, 98, 104
		})]
		[Signature("(Ljava/util/Collection<Lcom/solrivik/report/renderer/od/ods/l;>;)V")]
		internal virtual void SetHeaderItems(Collection items)
		{
			this.headerItems = items;
		}

		[LineNumberTable(new byte[]
		{
			159, 50, 98, 104
		})]
		[Signature("(Ljava/util/Collection<Lcom/solrivik/report/renderer/od/ods/l;>;)V")]
		internal virtual void SetContentItems(Collection items)
		{
			this.contentItems = items;
		}

		[LineNumberTable(new byte[]
		{
			159, 48, 98, 104
		})]
		[Signature("(Ljava/util/Collection<Lcom/solrivik/report/renderer/od/ods/l;>;)V")]
		internal virtual void SetPreItems(Collection items)
		{
			this.preItems = items;
		}

		[LineNumberTable(new byte[]
		{
			159, 46, 98, 104
		})]
		[Signature("(Ljava/util/Collection<Lcom/solrivik/report/renderer/od/ods/l;>;)V")]
		internal virtual void SetFooterItems(Collection items)
		{
			this.footerItems = items;
		}

		[LineNumberTable(new byte[]
		{
			159, 44, 98, 104
		})]
		[Signature("(Ljava/util/Collection<Lcom/solrivik/report/renderer/od/ods/l;>;)V")]
		internal virtual void SetFontFaces(Collection items)
		{
			this.fontFaces = items;
		}

		[LineNumberTable(new byte[]
		{
			159, 42, 98, 104
		})]
		[Signature("(Ljava/util/Collection<Lcom/solrivik/report/renderer/od/ods/l;>;)V")]
		internal virtual void SetDateItems(Collection items)
		{
			this.dateItems = items;
		}

		[LineNumberTable(new byte[]
		{
			159, 40, 98, 104
		})]
		[Signature("(Ljava/util/Collection<Lcom/solrivik/report/renderer/od/ods/l;>;)V")]
		internal virtual void SetTimeItems(Collection items)
		{
			this.timeItems = items;
		}

		[LineNumberTable(new byte[]
		{
			159, 38, 98, 104
		})]
		[Signature("(Ljava/util/Collection<Lcom/solrivik/report/renderer/od/ods/l;>;)V")]
		internal virtual void SetNumberItems(Collection items)
		{
			this.numberItems = items;
		}

		/// <summary>
		/// Turns the fixed annotation styles on or off for the next WriteBody.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 36, 97, 67, 104
		})]
		internal virtual void SetIncludeGraphicStyles(bool include)
		{
			int num = include ? 1 : 0;
			this.includeGraphicStyles = (num != 0);
		}
	}
}
