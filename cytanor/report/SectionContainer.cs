/*
 * Builds and rearranges the report elements of one section: it creates boxes, lines, charts, cross
 * tabs, form fields, signature forms, sorting controls and subreports, and moves, pastes or copies
 * existing elements. Each adder sets the element's bounds, attaches it, and some also grow the
 * owning section through OnElementAdded. A subreport gets an id one above the highest in the
 * document, and its renderer is a clone of the document's renderer, appended to the document's
 * subReports list. A subreport loaded from a file is flattened: its first group is dropped, its
 * page header and footer sections become report header and footer sections, and its own subreports
 * are removed. Pasting parses copied XML into the section and rolls the element and subreport
 * lists back to their earlier sizes on any failure.
 */
using System;
using System.Runtime.Serialization;
using IKVM.Attributes;

using j = global::java;

namespace cytanor.report
{
	[Implements(new string[] {
		"cytanor.report.ElementContainer",
		"java.io.Serializable"})]
	[Serializable]
	internal class SectionContainer : SectionElementBuilder, ElementContainer, SimpleElementContainer, java.io.Serializable.__Interface
	{
		// Subreports cannot nest, so this throws if the current renderer already has a parent.
		// Bounds come from GetDocument(), while the id is computed from the document argument.
		private Subreport CreateSubreport(int x, int y, int width, int height, ReportRendererBase document)
		{
			ReportRendererBase renderer = GetDocument();
			if (renderer.GetParentRenderer() != null)
			{
				throw new j.lang.IllegalStateException("can not add subreport to a subreport - subreports may only be added to the main report.");
			}
			Subreport.InitSubreportStatics();
			Subreport subreport = new Subreport(renderer, (Section) GetOwner(), true);
			this.SetBounds(subreport, x, y, width, height);
			this.AttachElement(subreport);
			// The owner's height grows to at least y + height, so a 100-high section with a
			// subreport at y 80, height 40 becomes 120.
			this.OnElementAdded(GetOwner(), y + height);
			subreport.SubreportLinks = new SubreportLink[0];
			subreport.SubreportId = this.NextSubreportId(document);
			return subreport;
		}

		// Walks every section of the area and points any line-type element that ends in oldSection
		// at newSection instead. A null area is skipped, which lets groups without a header or
		// footer pass through.
		private void UpdateEndSections(Area area, Section oldSection, Section newSection)
		{
			if (area == null)
			{
				return;
			}
			for (int sectionIndex = 0; sectionIndex < area.getSectionCount(); sectionIndex++)
			{
				Section section = area.getSection(sectionIndex);
				Element[] elements = section.getElements();
				for (int elementIndex = 0; elementIndex < elements.Length; elementIndex++)
				{
					Element element = elements[elementIndex];
					if (element is AbstractLineElement)
					{
						AbstractLineElement lineElement = (AbstractLineElement) element;
						if (lineElement.getEndSection() == oldSection)
						{
							lineElement.setEndSection(newSection);
						}
					}
				}
			}
		}

		// Clones the document's renderer for the subreport, links the two, copies the subreport id
		// onto the clone and appends it. The subReports list is created on first use.
		internal ReportRendererBase RegisterSubreportRenderer(ReportRendererBase document, Subreport subreport)
		{
			ReportRendererBase subRenderer = document.CloneRenderer();
			subreport.LinkedReport = subRenderer;
			if (document.subReports == null)
			{
				document.subReports = new j.util.ArrayList();
			}
			subRenderer.subreportId = subreport.SubreportId;
			document.subReports.add(subRenderer);
			return subRenderer;
		}

		private void UpdateEndSections(Group[] groups, Section oldSection, Section newSection)
		{
			for (int index = 0; index < groups.Length; index++)
			{
				Group group = groups[index];
				this.UpdateEndSections(group.Header, oldSection, newSection);
				this.UpdateEndSections(group.Footer, oldSection, newSection);
			}
		}

		// Only grows the component. With Height 100, i = 150 gives 150, while i = 80 leaves 100.
		protected internal override void OnElementAdded(ReportComponent rc, int i)
		{
			if (rc.Height < i)
			{
				rc.Height = i;
			}
		}

		// Scans every element of every section for subreports and returns the largest id plus one.
		// With ids 2 and 5 the result is 6, and with no subreports it is 1. Null sections and null
		// element lists are skipped.
		private int NextSubreportId(ReportRendererBase document)
		{
			int maxId = 0;
			j.util.ArrayList sections = document.GetSections();
			for (int sectionIndex = 0; sectionIndex < sections.size(); sectionIndex++)
			{
				Section section = (Section) sections.get(sectionIndex);
				if (section != null && section.GetElementList() != null)
				{
					for (int elementIndex = 0; elementIndex < section.GetElementList().size(); elementIndex++)
					{
						Element element = (Element) section.GetElementList().get(elementIndex);
						if (element is Subreport && ((Subreport) element).SubreportId > maxId)
						{
							maxId = ((Subreport) element).SubreportId;
						}
					}
				}
			}
			return maxId + 1;
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		private void MovePageAreasToReportAreas(ReportRendererBase document)
		{
			// The first group is dropped by copying indexes 1 onward, so three groups become two.
			// The document needs at least one group here, or the array size would be negative.
			Group[] groups = new Group[document.GetGroups().Length - 1];
			Array.Copy(document.GetGroups(), 1, groups, 0, groups.Length);
			document.SetGroups(groups);
			Area pageHeader = document.pageHeaderArea;
			if (pageHeader != null)
			{
				// Each page header section is re-created at the end of the report header with the
				// same height and content. Lines in the remaining groups that ended in the old
				// section are retargeted before the page header area is cleared.
				for (int index = 0; index < pageHeader.Sections.Length; index++)
				{
					Section newSection = document.reportHeaderArea.addSection();
					Section oldSection = pageHeader.Sections[index];
					newSection.setHeight(oldSection.getHeight());
					newSection.copyContent(oldSection);
					this.UpdateEndSections(groups, oldSection, newSection);
				}
				document.pageHeaderArea = null;
			}
			Area pageFooter = document.pageFooterArea;
			if (pageFooter != null)
			{
				for (int index = 0; index < pageFooter.Sections.Length; index++)
				{
					Section newSection = document.reportFooterArea.addSection();
					Section oldSection = pageFooter.Sections[index];
					newSection.setHeight(pageFooter.Sections[index].getHeight());
					newSection.copyContent(pageFooter.Sections[index]);
					this.UpdateEndSections(groups, oldSection, newSection);
				}
				document.pageFooterArea = null;
			}
		}

		private void RemoveSubreports(ReportRendererBase document)
		{
			// The subreport renderer list is replaced by an empty one before the matching elements
			// are removed from the sections.
			document.subReports = new j.util.ArrayList();
			j.util.ArrayList sections = document.GetSections();
			for (int sectionIndex = 0; sectionIndex < sections.size(); sectionIndex++)
			{
				Section section = (Section) sections.get(sectionIndex);
				// The loop runs from the end of the list, so removing an element does not shift
				// the indexes still to be visited.
				for (int elementIndex = section.GetElementList().size() - 1; elementIndex >= 0; elementIndex--)
				{
					Element element = (Element) section.GetElementList().get(elementIndex);
					if (element.type == 39)
					{
						section.remove(element);
					}
				}
			}
		}

		internal SectionContainer(ReportRendererBase renderer, Section section) : base(renderer, section, section)
		{
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		public virtual void moveElement(Element elem, SimpleElementContainer dest)
		{
			if (elem == null)
			{
				throw new j.lang.IllegalArgumentException("Argument element is null.");
			}
			if (dest == null)
			{
				throw new j.lang.IllegalArgumentException("Argument destination section is null.");
			}
			// If the element is not in this container, or the destination is not a
			// SectionElementBuilder, the call does nothing and throws nothing.
			bool contained = this.getElementsV().contains(elem);
			if (contained)
			{
				// A section holds its elements through its container, which takes the element.
				if (dest is Section)
				{
					dest = ((Section) dest).GetContainer();
				}
				if (dest is SectionElementBuilder)
				{
					SectionElementBuilder destination = (SectionElementBuilder) dest;
					// A renderer mismatch is detected before the element is removed, so after this
					// exception it stays in this container.
					if (elem.Renderer != destination.GetDocument())
					{
						throw new j.lang.IllegalArgumentException("Engine of source and destination are different.");
					}
					GetElementList().remove(elem);
					destination.AttachElement(elem);
					// Like the adders, the destination owner grows to cover the element's bottom
					// edge, YPosition + Height.
					destination.OnElementAdded(destination.GetOwner(), elem.YPosition + elem.Height);
				}
			}
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		public virtual Element pasteElement(object copy)
		{
			Section section = (Section) GetOwner();
			// The element and subreport counts are snapshots. The checks below compare against
			// them, and the catch block trims back to them.
			int elementCount = this.getElementsV().size();
			int subreportCount = ((GetDocument().subReports != null) ? GetDocument().subReports.size() : 0);
			try
			{
				cytanor.report.parser.ReportXmlHandler handler = new cytanor.report.parser.ReportXmlHandler();
				byte[] data = (byte[]) copy;
				handler.Parse(section, cytanor.report.parser.XMLTag.Section, data);
				// The parser appends to this section, so an unchanged count means the copied data
				// held no element.
				if (elementCount == this.getElementsV().size())
				{
					string message = "The copy does not include an Element.";
					throw new ReportException(message, 0);
				}
				// The pasted element is taken to be the last one in the list.
				Element element = (Element) GetElementList().get(GetElementList().size() - 1);
				if (element is Subreport)
				{
					// A pasted subreport is valid only if parsing also added a renderer to
					// subReports.
					if (GetDocument().subReports == null || subreportCount == GetDocument().subReports.size())
					{
						string message = "The copy does not include a Subreport.";
						throw new ReportException(message, 0);
					}
				}
				else if (element is ChartElement || element is Chart2)
				{
					// Charts are refused in the section types listed here, and cross tabs in the
					// same types below. These throws run inside the try, so the pasted element is
					// removed again.
					switch (section.type)
					{
						case 25:
						case 26:
						case 34:
							throw ReportExceptionFactory.createReportException(cytanor.report.i18n.ReportErrorCode.ChartNotAllowedInSection, new object[0]);
					}
				}
				else if (element is CrossTab)
				{
					switch (section.type)
					{
						case 25:
						case 26:
						case 34:
							throw ReportExceptionFactory.createReportException(cytanor.report.i18n.ReportErrorCode.CrossTabNotAllowedInSection, new object[0]);
					}
				}
				// References are cleared, then rebuilt for the element's new place.
				element.resetReferences();
				element.setReferences();
				return element;
			}
			catch (System.Exception e)
			{
				// Any failure, including the ReportExceptions thrown above, removes the elements
				// and subreport renderers added since the snapshot, then rethrows wrapped.
				if (elementCount < this.getReportElementsCount())
				{
					j.util.List elements = GetElementList();
					for (int index = elements.size() - 1; index >= elementCount; index--)
					{
						elements.remove(index);
					}
				}
				if (GetDocument().subReports != null && subreportCount < GetDocument().subReports.size())
				{
					while (GetDocument().subReports.size() > subreportCount)
					{
						GetDocument().subReports.remove(GetDocument().subReports.size() - 1);
					}
				}
				BaseUtils.printStackTrace(e);
				throw ReportExceptionFactory.createReportExceptionWithCause(e);
			}
		}

		// Bounds are not validated here, and the section height is not grown. X2 is the right
		// edge, so xpos 10 with width 50 gives 60. The bottom edge y2 lies in endSection, which
		// may be a later section.
		public virtual Box addBox(int xpos, int ypos, int objwidth, int objheight, int y2, Section endSection)
		{
			Box.InitializeBoxStatics();
			Box box = new Box(GetDocument(), (Section) GetOwner());
			this.SetBounds(box, xpos, ypos, objwidth, objheight);
			box.setX2(xpos + objwidth);
			box.setY2(y2);
			box.setEndSection(endSection);
			this.AttachElement(box);
			return box;
		}

		[Throws(new string[] { "java.lang.IllegalArgumentException" })]
		public virtual Chart2 addChart2(cytanor.report.chart.plot.ChartStyle style, int xpos, int ypos, int objwidth, int objheight)
		{
			this.ValidateBounds(xpos, ypos, objwidth, objheight);
			Chart2.InitializeStatics2();
			Chart2 chart = new Chart2(style, (Section) GetOwner(), GetDocument().getEngine());
			this.SetBounds(chart, xpos, ypos, objwidth, objheight);
			this.AttachElement(chart);
			this.OnElementAdded(GetOwner(), ypos + objheight);
			Fields.NotifyRefreshSafely(GetDocument(), null, 3);
			return chart;
		}

		[Throws(new string[] { "java.lang.IllegalArgumentException" })]
		public virtual CrossTab addCrossTab(int xpos, int ypos, SummaryField field)
		{
			// A cross tab sizes itself, so only the position is checked, with zero width and
			// height. The section then grows by the cross tab's own Height.
			this.ValidateBounds(xpos, ypos, 0, 0);
			CrossTab.ResetStatics();
			CrossTab crossTab = new CrossTab(GetDocument(), (Section) GetOwner(), xpos, ypos, field);
			this.AttachElement(crossTab);
			this.OnElementAdded(GetOwner(), ypos + crossTab.Height);
			Fields.NotifyRefreshSafely(GetDocument(), null, 3);
			return crossTab;
		}

		[Throws(new string[] { "java.lang.IllegalArgumentException" })]
		public virtual SignatureForm addSignatureForm(int xpos, int ypos, int objwidth, int objheight)
		{
			this.ValidateBounds(xpos, ypos, objwidth, objheight);
			SignatureForm.RegisterStatics();
			SignatureForm signatureForm = new SignatureForm(GetDocument().getEngine(), (Section) GetOwner());
			this.SetBounds(signatureForm, xpos, ypos, objwidth, objheight);
			this.AttachElement(signatureForm);
			this.OnElementAdded(GetOwner(), ypos + objheight);
			return signatureForm;
		}

		[Throws(new string[] { "java.lang.IllegalArgumentException", "java.lang.IllegalStateException" })]
		public virtual Subreport addSubreport(int xpos, int ypos, int objwidth, int objheight)
		{
			this.ValidateBounds(xpos, ypos, objwidth, objheight);
			// Creating the subreport attaches it and assigns its id before its renderer is
			// registered. RegisterSubreportRenderer copies that id onto the renderer.
			Subreport subreport = this.CreateSubreport(xpos, ypos, objwidth, objheight, GetDocument());
			ReportRendererBase subRenderer = this.RegisterSubreportRenderer(GetDocument(), subreport);
			RenderDataCache.InitializeEngineLayout(subRenderer.getEngine(), GetDocument());
			return subreport;
		}

		[Throws(new string[] { "cytanor.report.ReportException", "java.net.MalformedURLException", "java.io.FileNotFoundException", "java.lang.IllegalStateException" })]
		public virtual Subreport addSubreport(int xpos, int ypos, int objwidth, int objheight, string filename)
		{
			// Unlike the other overload, this one does not validate bounds. The subreport element
			// is attached before the file is loaded.
			Subreport subreport = this.CreateSubreport(xpos, ypos, objwidth, objheight, GetDocument());
			ReportRendererBase subRenderer = GetDocument().CloneRenderer();
			// The clone's report URL is cleared before the file is assigned to the clone's engine.
			subRenderer.reportUrl = null;
			if (GetDocument().subReports == null)
			{
				GetDocument().subReports = new j.util.ArrayList();
			}
			try
			{
				subRenderer.getEngine().setReportFile(filename);
			}
			catch (ReportException e)
			{
				// If the file cannot be loaded, the attached subreport element is taken off again
				// before the exception is rethrown. The subReports list may already have been
				// created by then.
				this.remove(subreport);
				throw e;
			}
			GetDocument().subReports.add(subRenderer);
			subRenderer.subreportId = subreport.SubreportId;
			// The loaded report is flattened so it can act as a subreport: its page areas become
			// report areas and its own subreports are removed. The id is set before and after this
			// step.
			this.MovePageAreasToReportAreas(subRenderer);
			this.RemoveSubreports(subRenderer);
			subRenderer.subreportId = subreport.SubreportId;
			return subreport;
		}

		public virtual FormFieldElement addFormField(int xpos, int ypos, int objwidth, int objheight)
		{
			this.ValidateBounds(xpos, ypos, objwidth, objheight);
			FormFieldElement.InitializeFormFieldStatics();
			FormFieldElement formField = new FormFieldElement(GetDocument(), (Section) GetOwner());
			this.SetBounds(formField, xpos, ypos, objwidth, objheight);
			this.AttachElement(formField);
			return formField;
		}

		public virtual InteractiveSorting addInteractiveSorting(Field field, int xpos, int ypos, int objwidth, int objheight)
		{
			this.ValidateBounds(xpos, ypos, objwidth, objheight);
			InteractiveSorting.InitializeStaticData();
			InteractiveSorting sorting = new InteractiveSorting(GetDocument(), (Section) GetOwner());
			sorting.setField(field);
			this.SetBounds(sorting, xpos, ypos, objwidth, objheight);
			this.AttachElement(sorting);
			return sorting;
		}

		// x2 is set equal to xpos, so the line is vertical from ypos down to y2 in endSection. Its
		// left and top line styles are set to 0.
		public virtual Line addVerticalLine(int xpos, int ypos, int y2, Section endSection)
		{
			Line.InitializeLineStatics();
			Line line = new Line(GetDocument(), (Section) GetOwner());
			this.SetBounds(line, xpos, ypos, 0, 0);
			line.setX2(xpos);
			line.setY2(y2);
			line.setEndSection(endSection);
			line.LeftLineStyle = 0;
			line.TopLineStyle = 0;
			this.AttachElement(line);
			return line;
		}

		public virtual void copyContent(SimpleElementContainer source)
		{
			Element[] elements = source.getElements();
			for (int index = 0; index < elements.Length; index++)
			{
				Element element = elements[index];
				try
				{
					// When the owner is a Section, each element is copied and pasted through it.
					// If pasting throws a ReportException, the source element itself is kept and
					// attached below, which moves it out of the source.
					if (GetOwner() is Section)
					{
						object copy = element.copy();
						element = ((Section) GetOwner()).pasteElement(copy);
					}
				}
				catch (ReportException)
				{
					// the original element is attached when it cannot be pasted
				}
				if (element is AbstractLineElement)
				{
					AbstractLineElement lineElement = (AbstractLineElement) element;
					// A line that ended in the source container now ends in this owner, so copied
					// lines do not point back at the source.
					if (lineElement.getEndSection() == source)
					{
						lineElement.setEndSection((Section) GetOwner());
					}
				}
				// Pasted elements already belong to the owner, so only elements kept after a
				// failed paste are attached here.
				if (element.getParent() != GetOwner())
				{
					this.AttachElement(element);
				}
			}
			ReportComponent owner = GetOwner();
			// Section properties are copied only when the source is a SectionElementBuilder. A
			// source whose owner is not a Section throws only after its elements have been copied.
			if (source is SectionElementBuilder)
			{
				ReportComponent sourceOwner = ((SectionElementBuilder) source).GetOwner();
				if (!(sourceOwner is Section))
				{
					throw new j.lang.IllegalArgumentException("only section can be used here");
				}
				((Section) owner).copyProperties((Section) sourceOwner);
			}
		}

		// Serialization constructor that passes the stored state to the base class.
		[HideFromJava]
		protected SectionContainer(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
