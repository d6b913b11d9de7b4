using cytanor.report.parser;
using java.io;
using java.util;
using org.xml.sax;

namespace cytanor.report
{
	/// <summary>
	/// One section of an area (report/page/group header or footer, detail). It holds the elements
	/// through its SectionContainer, which does the adding, moving and removing; the section adds
	/// its own print options (suppress if blank, underlay following sections) to those of Region,
	/// its number inside the area, and reads and writes its XML.
	/// </summary>
	[System.Serializable]
	public class Section : Region, ElementContainer
	{
		private readonly SectionContainer container;

		/// <summary>The number of the section inside its area; -1 until the area numbers it.</summary>
		private int sectionId = -1;

		private bool suppressIfBlank;

		private FormulaField suppressIfBlankFormula;

		private bool underlayFollow;

		private FormulaField underlayFollowFormula;

		internal Section(int type, ReportRendererBase renderer) : base(type, renderer)
		{
			container = new SectionContainer(renderer, this);
		}

		protected Section(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		/// <summary>Class initialisation hook the loaders call before creating sections.</summary>
		public static void InitializeSectionStatics()
		{
		}

		internal virtual SectionContainer GetContainer()
		{
			return container;
		}

		/// <summary>The section's own element list (not a copy).</summary>
		internal virtual List GetElementList()
		{
			return container.GetElementList();
		}

		internal virtual int GetSectionId()
		{
			return sectionId;
		}

		internal virtual void SetSectionId(int id)
		{
			sectionId = id;
		}

		/// <summary>The area that holds this section, or null when no area of the report does.</summary>
		public virtual object getParent()
		{
			Area[] areas = GetAreas();
			for (int i = 0; i < areas.Length; i++)
			{
				if (areas[i] != null && areas[i].Sections != null && java.util.Arrays.asList(areas[i].Sections).contains(this))
				{
					return areas[i];
				}
			}
			return null;
		}

		private Area[] GetAreas()
		{
			Group[] groups = Renderer.GetGroups();
			if (groups == null)
			{
				return new Area[0];
			}
			Area[] areas = new Area[groups.Length * 2];
			for (int i = 0; i < groups.Length; i++)
			{
				if (groups[i] != null)
				{
					areas[i * 2] = groups[i].Header;
					areas[i * 2 + 1] = groups[i].Footer;
				}
			}
			return areas;
		}

		/// <summary>The number of the group whose area holds this section, or -1 outside a group.</summary>
		internal virtual int GetGroupNumber()
		{
			Area area = getParent() as Area;
			Group group = area == null ? null : area.getGroup();
			return group == null ? -1 : group.indexOf();
		}

		/// <summary>
		/// Drops what the section's elements kept of a layout that is not printed (a section rolled
		/// back to retry it, or left over when rendering ends): each element renderer is reset and
		/// the element's pending text layout is cleared, so the next layout starts afresh.
		/// </summary>
		internal virtual void DiscardLayout(ReportBase report, cytanor.report.renderer.@base.SectionRenderer sectionRenderer)
		{
			for (int i = 0; i < sectionRenderer.GetRendererCount(); i++)
			{
				cytanor.report.renderer.@base.ElementRenderer elementRenderer = sectionRenderer.GetRenderer(i);
				elementRenderer.reset();
				Element element = elementRenderer.GetElement();
				RichTextLayouter.SetPending(element, false);
				RichTextLayouter.SetLayoutState(element, null);
			}
		}

		public override int indexOf()
		{
			Area area = getParent() as Area;
			if (area == null)
			{
				return sectionId;
			}
			try
			{
				return area.IndexOfSection(this);
			}
			catch (ReportException)
			{
				return -1;
			}
		}

		/// <summary>
		/// The display name of the section with this number inside its area: a, b, ..., z, aa, ab, ...
		/// </summary>
		public virtual string getSectionNameByNumber(int number)
		{
			string name = "";
			int n = number;
			do
			{
				name = (char)('a' + n % 26) + name;
				n = n / 26 - 1;
			}
			while (n >= 0);
			return name;
		}

		public override List getSubComponents()
		{
			return Arrays.asList(getElements());
		}

		// Print options of a section.

		public virtual bool getSuppressIfBlank()
		{
			return suppressIfBlank;
		}

		public virtual void setSuppressIfBlank(bool value)
		{
			suppressIfBlank = value;
		}

		public virtual FormulaField getSuppressIfBlankFormula()
		{
			return suppressIfBlankFormula;
		}

		public virtual void setSuppressIfBlankFormula(FormulaField formula)
		{
			suppressIfBlankFormula = formula;
		}

		public virtual bool getUnderlayFollow()
		{
			return underlayFollow;
		}

		public virtual void setUnderlayFollow(bool value)
		{
			underlayFollow = value;
		}

		public virtual FormulaField getUnderlayFollowFormula()
		{
			return underlayFollowFormula;
		}

		public virtual void setUnderlayFollowFormula(FormulaField formula)
		{
			underlayFollowFormula = formula;
		}

		/// <summary>Takes over the print options and size of another section (not its elements).</summary>
		public virtual void copyProperties(Section source)
		{
			CopyPropertiesFrom(source);
			setHeight(source.getHeight());
			suppressIfBlank = source.suppressIfBlank;
			suppressIfBlankFormula = source.suppressIfBlankFormula;
			underlayFollow = source.underlayFollow;
			underlayFollowFormula = source.underlayFollowFormula;
		}

		// Elements: the container does the work.

		public virtual Element[] getElements()
		{
			return container.getElements();
		}

		public virtual Vector getElementsV()
		{
			return container.getElementsV();
		}

		public virtual Element getReportElement(int index)
		{
			return container.getReportElement(index);
		}

		public virtual int getReportElementsCount()
		{
			return container.getReportElementsCount();
		}

		public virtual bool contains(Element element)
		{
			return GetElementList().contains(element);
		}

		public virtual void remove(Element element)
		{
			container.remove(element);
		}

		/// <summary>Adds an element that already exists (read or moved) to this section.</summary>
		internal virtual void AttachElement(Element element)
		{
			container.AttachElement(element);
		}

		/// <summary>Moves an element of this section to position <paramref name="index"/> of the drawing order.</summary>
		internal virtual void MoveElementTo(Element element, int index)
		{
			List elements = GetElementList();
			if (!elements.contains(element))
			{
				throw new java.lang.IllegalStateException("Section does not contain this element.");
			}
			elements.remove(element);
			elements.add(index, element);
		}

		/// <summary>
		/// Puts the elements in grid order for a cell layout and gives back their order before, for
		/// RestoreElementOrder. With sort, elements run top to bottom, tops less than tolerance apart
		/// counting as one row, and left to right within a row; with filter, elements suppressed
		/// for good (suppress set, no suppress formula) leave the list. Null when the section has no
		/// elements.
		/// </summary>
		public virtual List sortAndFilterSectionElements(int tolerance, bool sort, bool filter)
		{
			List elements = GetElementList();
			if (elements.isEmpty())
			{
				return null;
			}
			List original = new ArrayList(elements);
			if (filter)
			{
				for (int i = elements.size() - 1; i >= 0; i--)
				{
					Element element = (Element)elements.get(i);
					if (element.isSuppress() && element.getSuppressFormula() == null)
					{
						elements.remove(i);
					}
				}
			}
			if (sort)
			{
				object[] array = elements.toArray();
				System.Array.Sort(array, (x, y) =>
				{
					Element a = (Element)x;
					Element b = (Element)y;
					if (System.Math.Abs(a.getY() - b.getY()) >= tolerance)
					{
						return a.getY().CompareTo(b.getY());
					}
					return a.getX().CompareTo(b.getX());
				});
				elements.clear();
				for (int i = 0; i < array.Length; i++)
				{
					elements.add(array[i]);
				}
			}
			return original;
		}

		/// <summary>
		/// Keeps only the elements a data export (csv) can write, texts and fields, and gives how
		/// many remain; lines, boxes, pictures, charts and the other graphical elements leave the
		/// section.
		/// </summary>
		public virtual int cleanForDataExport()
		{
			List elements = GetElementList();
			for (int i = elements.size() - 1; i >= 0; i--)
			{
				int type = ((Element)elements.get(i)).type;
				if (type != Element.TEXT && type != Element.FIELD)
				{
					elements.remove(i);
				}
			}
			return elements.size();
		}

		/// <summary>Puts the elements back into an order saved before (the list holds the same elements).</summary>
		internal virtual void RestoreElementOrder(List order)
		{
			List elements = GetElementList();
			elements.clear();
			elements.addAll(order);
		}

		public virtual Element pasteElement(object element)
		{
			return container.pasteElement(element);
		}

		public virtual void copyContent(SimpleElementContainer source)
		{
			container.copyContent(source);
		}

		public virtual void moveElement(Element element, SimpleElementContainer target)
		{
			container.moveElement(element, target);
		}

		public virtual Box addBox(int x, int y, int width, int height)
		{
			return container.addBox(x, y, width, height);
		}

		public virtual Box addBox(int x, int y, int width, int height, int lineWidth, Section endSection)
		{
			return container.addBox(x, y, width, height, lineWidth, endSection);
		}

		public virtual DatabasePicture addDatabasePicture(Field field, int x, int y, int width, int height)
		{
			return container.addDatabasePicture(field, x, y, width, height);
		}

		public virtual FieldElement addFieldElement(Field field, int x, int y, int width, int height)
		{
			return container.addFieldElement(field, x, y, width, height);
		}

		public virtual JavaBean addJavaBean(string className, int x, int y, int width, int height)
		{
			return container.addJavaBean(className, x, y, width, height);
		}

		public virtual Line addHorizontalLine(int x, int y, int width)
		{
			return container.addHorizontalLine(x, y, width);
		}

		public virtual Line addVerticalLine(int x, int y, int height)
		{
			return container.addVerticalLine(x, y, height);
		}

		public virtual Line addVerticalLine(int x, int y, int height, Section endSection)
		{
			return container.addVerticalLine(x, y, height, endSection);
		}

		public virtual Picture addPicture(int x, int y, int width, int height, java.awt.image.BufferedImage image)
		{
			return container.addPicture(x, y, width, height, image);
		}

		public virtual Picture addPicture(int x, int y, int width, int height, string location)
		{
			return container.addPicture(x, y, width, height, location);
		}

		public virtual Picture addPicture(int x, int y, int width, int height, byte[] data)
		{
			return container.addPicture(x, y, width, height, data);
		}

		public virtual Picture addPicture(int x, int y, int width, int height, File file)
		{
			return container.addPicture(x, y, width, height, file);
		}

		public virtual Picture addPicture(int x, int y, int width, int height, int[] pixels)
		{
			return container.addPicture(x, y, width, height, pixels);
		}

		public virtual Text addText(int x, int y, int width, int height)
		{
			return container.addText(x, y, width, height);
		}

		public virtual Chart2 addChart2(global::cytanor.report.chart.plot.ChartStyle style, int x, int y, int width, int height)
		{
			return container.addChart2(style, x, y, width, height);
		}

		public virtual CrossTab addCrossTab(int x, int y, SummaryField summaryField)
		{
			return container.addCrossTab(x, y, summaryField);
		}

		public virtual SignatureForm addSignatureForm(int x, int y, int width, int height)
		{
			return container.addSignatureForm(x, y, width, height);
		}

		public virtual Subreport addSubreport(int x, int y, int width, int height)
		{
			return container.addSubreport(x, y, width, height);
		}

		public virtual Subreport addSubreport(int x, int y, int width, int height, string location)
		{
			return container.addSubreport(x, y, width, height, location);
		}

		public virtual FormFieldElement addFormField(int x, int y, int width, int height)
		{
			return container.addFormField(x, y, width, height);
		}

		public virtual InteractiveSorting addInteractiveSorting(Field field, int x, int y, int width, int height)
		{
			return container.addInteractiveSorting(field, x, y, width, height);
		}

		public override void setReferences()
		{
			base.setReferences();
			Element[] elements = getElements();
			for (int i = 0; i < elements.Length; i++)
			{
				elements[i].setReferences();
			}
		}

		public override void resetReferences()
		{
			base.resetReferences();
			Element[] elements = getElements();
			for (int i = 0; i < elements.Length; i++)
			{
				elements[i].resetReferences();
			}
		}

		// XML.

		/// <summary>
		/// Writes the section: the Section element with its size, its print options in a
		/// SectionProperties block, then its elements.
		/// </summary>
		internal virtual void WriteSectionXml(PrintWriter pw, int i)
		{
			string indent = BaseUtils.getIndent(i);
			pw.print(indent + "<" + XMLTag.Section.name()
				+ XmlHelper.FormatAttribute("width", XmlHelper.IntToString(getWidth()))
				+ XmlHelper.FormatAttribute("height", XmlHelper.IntToString(getHeight())) + ">\n");
			java.lang.StringBuilder sb = new java.lang.StringBuilder();
			WriteProperties(sb, i + 2);
			if (suppressIfBlank)
			{
				XmlHelper.AppendProperty(sb, i + 2, Area.AreaTag.SuppressEmptySectionTag.name(), XmlHelper.BoolToString(true));
			}
			if (underlayFollow)
			{
				XmlHelper.AppendProperty(sb, i + 2, Area.AreaTag.UnderlayFollowingSectionTag.name(), XmlHelper.BoolToString(true));
			}
			if (suppressIfBlankFormula != null)
			{
				suppressIfBlankFormula.WriteXml(sb, i + 2, "suppress empty section");
			}
			if (underlayFollowFormula != null)
			{
				underlayFollowFormula.WriteXml(sb, i + 2, "underlay following section");
			}
			if (sb.length() > 0)
			{
				string inner = BaseUtils.getIndent(i + 1);
				pw.print(inner + "<" + Area.AreaTag.SectionPropertiesTag.name() + ">\n");
				pw.print(sb.toString());
				pw.print(inner + "</" + Area.AreaTag.SectionPropertiesTag.name() + ">\n");
			}
			List elements = GetElementList();
			for (int j = 0; j < elements.size(); j++)
			{
				((Element)elements.get(j)).WriteElementXml(pw, i + 1);
			}
			pw.print(indent + "</" + XMLTag.Section.name() + ">\n");
		}

		/// <summary>
		/// An Element tag creates the element of its type and hands it the element's own tags; the
		/// section's print options are read here, property formulas by Region.
		/// </summary>
		public override NodeParser parseElement(XMLTag group, string tag, Attributes atts, Map parserMap)
		{
			Area.AreaTag areaTag;
			try
			{
				areaTag = Area.AreaTag.FromTagName(tag);
			}
			catch (java.lang.IllegalArgumentException)
			{
				areaTag = Area.AreaTag.DefaultAttributeTag;
			}
			if (areaTag == Area.AreaTag.ElementTag)
			{
				Element element = CreateElement(atts);
				if (element != null)
				{
					global::cytanor.report.util.ReportLoaderHelper.ApplyElementBounds(element, atts);
					AttachElement(element);
				}
				return element;
			}
			if (areaTag == Area.AreaTag.SectionPropertiesTag)
			{
				return null;
			}
			if (areaTag == Area.AreaTag.PropertyFormulaTag)
			{
				return base.parseElement(group, tag, atts, parserMap);
			}
			string value = atts.getValue("value");
			if (areaTag == Area.AreaTag.SuppressEmptySectionTag && value != null)
			{
				suppressIfBlank = java.lang.Boolean.parseBoolean(value);
			}
			else if (areaTag == Area.AreaTag.UnderlayFollowingSectionTag && value != null)
			{
				underlayFollow = java.lang.Boolean.parseBoolean(value);
			}
			else
			{
				LoadAttribute(areaTag, atts);
			}
			return null;
		}

		private Element CreateElement(Attributes atts)
		{
			string typeName = atts.getValue("type");
			if (typeName == null)
			{
				return null;
			}
			Element.ElementType type;
			try
			{
				type = Element.ElementType.valueOf(typeName);
			}
			catch (java.lang.IllegalArgumentException)
			{
				return null;
			}
			if (type == Element.ElementType.LineInstance)
			{
				return new Line(Renderer, this);
			}
			if (type == Element.ElementType.BoxInstance)
			{
				return new Box(Renderer, this);
			}
			if (type == Element.ElementType.TextInstance)
			{
				Text.InitializeStatics6();
				Text text = new Text(Renderer, this);
				text.paragraphs = new Paragraph[0];
				return text;
			}
			if (type == Element.ElementType.FieldElementInstance)
			{
				FieldElement.EnsureTypeInitialized();
				return new FieldElement(Renderer, this);
			}
			if (type == Element.ElementType.PictureInstance)
			{
				return new Picture(Renderer, this);
			}
			if (type == Element.ElementType.BlobFieldInstance)
			{
				DatabasePicture.InitStatics();
				return new DatabasePicture(Renderer, this);
			}
			if (type == Element.ElementType.JavaBeanInstance)
			{
				JavaBean bean = new JavaBean(Renderer, this);
				try
				{
					bean.setBeanClassName(atts.getValue("classname"));
					string paintToImage = atts.getValue("paintToImage");
					if (paintToImage != null)
					{
						bean.setPaintToImage(java.lang.Boolean.valueOf(paintToImage).booleanValue());
					}
				}
				catch (ReportException ex)
				{
					Renderer.AddError(ex);
				}
				return bean;
			}
			if (type == Element.ElementType.SubreportInstance)
			{
				Subreport subreport = new Subreport(Renderer, this, true);
				subreport.SubreportLinks = new SubreportLink[0];
				RenderDataCache.InitializeEngineLayout(container.RegisterSubreportRenderer(Renderer, subreport).getEngine(), Renderer);
				return subreport;
			}
			if (type == Element.ElementType.DiagramInstance)
			{
				return new Chart2(this, Renderer.getEngine());
			}
			if (type == Element.ElementType.CrosstabInstance)
			{
				return new CrossTab(Renderer, this);
			}
			if (type == Element.ElementType.SignatureFormInstance)
			{
				return new SignatureForm(Renderer.getEngine(), this);
			}
			if (type == Element.ElementType.FormFieldElementInstance)
			{
				return new FormFieldElement(Renderer, this);
			}
			if (type == Element.ElementType.InteractiveSortingInstance)
			{
				return new InteractiveSorting(Renderer, this);
			}
			return null;
		}
	}
}
