/*
 * Turns a report's groups into a tree of layout shapes and wraps it in an EdgeLinker for the
 * chosen mode. Each group's header and then footer area adds its sections, stacked vertically, to
 * a flat list. Each section shape gets child shapes for its elements. Subreports recurse through a
 * new builder whose report is resolved from the subreport's engine, and cross-tabs nest their
 * description section.
 */
using cytanor.report;
using cytanor.report.config;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.doc.layout;
using cytanor.report.renderer.@base;
using java.lang;
using java.util;
namespace cytanor.report.renderer.doc.layout.report
{
	public class ReportLayoutBuilder : java.lang.Object
	{
		/// <summary>
		/// The chained constructor runs first and sets the report and flags; only this overload
		/// sets subreport, which BuildSubreport needs.
		/// </summary>
		public ReportLayoutBuilder(Subreport subreport, LayoutMode mode) : this(ReportLayoutBuilder.ResolveContext(subreport.getEngine()), mode)
		{
			this.subreport = subreport;
		}

		public ReportLayoutBuilder(ReportBase report, LayoutMode mode)
		{
			this.report = report;
			this.isDrillDown = report.getEngine().isDrillDownEngine();
			ReportProperties reportProperties = report.getReportProperties();
			this.horizontal = reportProperties.getHorizontal();
			this.labelWidth = reportProperties.getLabelWidth();
			this.multipleColumns = reportProperties.isFormatWithMultipleColumns();
			this.layoutMode = mode;
		}

		private void AddArea(LayoutShape parent, java.util.List items, Area area)
		{
			bool flag = area == null || !this.IsAreaVisible(area);
			if (!flag)
			{
				// y restarts at 0 for each area and grows by every section's height, hidden ones
				// included, so sections of height 200 and 300 sit at y 0 and 200.
				int x = 0;
				int y = 0;
				for (int index = 0; index < area.getSectionCount(); index++)
				{
					Section section = area.getSection(index);
					this.AddSection(parent, items, section, x, y);
					y += section.getHeight();
				}
			}
		}

		private void AddSection(LayoutShape parent, java.util.List items, Section section, int x, int y)
		{
			bool flag = section == null;
			if (!flag)
			{
				bool hasMultiSectionLine = ReportLayoutBuilder.ContainsMultiSectionLine(section);
				bool visible = this.IsSectionVisible(section);
				// A hidden section is still kept when it holds a multi-section line or box;
				// AddElements then adds only lines and boxes.
				bool flag2 = !visible && !hasMultiSectionLine;
				if (!flag2)
				{
					int type = section.getType();
					LayoutShape shape;
					// Section types 2, 5 and 6 use the multi-column layout, sized to the label
					// width, when the report formats with multiple columns.
					if (this.multipleColumns && (type == 2 || type == 5 || type == 6))
					{
						shape = new SectionLayout(parent, section, x, y, this.labelWidth, section.getHeight(), this.horizontal);
					}
					else
					{
						shape = new SectionLayoutItem(parent, section, x, y, section.getWidth(), section.getHeight());
					}
					items.add(shape);
					Element[] elements = section.getElements();
					this.AddElements(shape, elements, visible);
				}
			}
		}

		private void AddElements(LayoutShape parent, Element[] elements, bool visible)
		{
			if (elements == null)
			{
				return;
			}
			for (int index = 0; index < elements.Length; index++)
			{
				Element element = elements[index];
				// Elements at a negative x are skipped, as are suppressed elements that have no
				// suppress formula.
				if (element.getX() < 0)
				{
					continue;
				}
				if (element.isSuppress() && element.getSuppressFormula() == null)
				{
					continue;
				}
				int type = element.getType();
				if (!visible && type != 38 && type != 37)
				{
					continue;
				}
				LayoutShape shape;
				switch (type)
				{
				case 35:
					shape = new TextLayoutItem(parent, (Text)element);
					break;
				case 36:
					shape = new FieldLayoutItem(parent, (FieldElement)element);
					break;
				case 37:
					shape = new LineLayoutItem(parent, (Line)element);
					break;
				case 38:
					shape = new BoxLayout2(parent, (Box)element);
					break;
				case 39:
				{
					// A new builder carries the same layout mode, and its BuildSubreport result
					// becomes this parent's child.
					ReportLayoutBuilder builder = new ReportLayoutBuilder((Subreport)element, this.layoutMode);
					shape = builder.BuildSubreport(parent);
					break;
				}
				case 49:
				{
					CrossTab crossTab = (CrossTab)element;
					CrossTabLayout crossTabLayout = new CrossTabLayout(parent, crossTab);
					CrossTabDescriptionSection descriptionSection = crossTab.getDescriptionSection();
					// The description item is a child of the cross-tab shape, and its elements get
					// the same visibility flag as this section.
					CrossTabDescriptionLayoutItem descriptionItem = new CrossTabDescriptionLayoutItem(crossTabLayout, descriptionSection);
					Element[] descriptionElements = descriptionSection.getElements();
					this.AddElements(descriptionItem, descriptionElements, visible);
					crossTabLayout.AddChild(descriptionItem);
					shape = crossTabLayout;
					break;
				}
				// These element types produce no shape and are skipped.
				case 42:
				case 46:
				case 48:
				case 68:
				case 70:
				case 71:
				case 72:
					continue;
				default:
				{
					string str = new java.lang.StringBuilder().append("Unhandled element! (").append(element).append(")").toString();
					throw new IllegalArgumentException(str);
				}
				}
				if (shape != null)
				{
					parent.AddChild(shape);
				}
			}
		}

		private bool IsAreaVisible(Area a)
		{
			// Outside drill-down, a suppressed area stays visible only with a non-empty suppress
			// formula; in drill-down, only a non-null drill-down suppress formula is checked.
			return (!this.isDrillDown) ? (!a.isSuppress() || (a.getSuppressFormula() != null && !a.getSuppressFormula().isEmpty())) : (!a.isSuppressOnDrillDown() || a.getSuppressOnDrillDownFormula() != null);
		}

		/// <summary>
		/// Builds the subreport shape and its children from this builder's report groups.
		/// </summary>
		internal virtual SubreportLayoutItem BuildSubreport(LayoutShape parent)
		{
			SubreportLayoutItem item = new SubreportLayoutItem(parent, this.subreport);
			java.util.List list = this.BuildItems(item);
			item.SetChildren(list);
			return item;
		}

		internal virtual java.util.List BuildItems(LayoutShape parent)
		{
			// A null group array gives a null list; otherwise every group's indentation is reset
			// to 0 on the report model as a side effect.
			Group[] array = this.report.GetGroups();
			bool flag = array == null;
			java.util.List result;
			if (flag)
			{
				result = null;
			}
			else
			{
				ArrayList arrayList = new ArrayList();
				for (int index = 0; index < array.Length; index++)
				{
					Group group = array[index];
					group.setIndentation(0);
					this.AddArea(parent, arrayList, group.getHeader());
					this.AddArea(parent, arrayList, group.getFooter());
				}
				// The watermark area is appended last, only for the main report and only when the
				// current license key info has a watermark.
				bool flag2 = LicenseKeyInfo.getCurrent().getWaterMark() != null && this.report.IsMainReport();
				if (flag2)
				{
					AreaBand watermark = ((ReportRendererBase)this.report).GetWatermark();
					this.AddArea(parent, arrayList, watermark.GetArea());
				}
				result = arrayList;
			}
			return result;
		}

		internal static ReportBase ResolveContext(Engine e)
		{
			return ReportRuntimeSupport.GetEngineHolder(e);
		}

		/// <summary>
		/// Reports whether any line or box in the section spans several sections; types 37 and 38
		/// are cast to AbstractLineElement for this check.
		/// </summary>
		internal static bool ContainsMultiSectionLine(Section section)
		{
			Element[] elements = section.getElements();
			if (elements != null)
			{
				for (int index = 0; index < elements.Length; index++)
				{
					Element element = elements[index];
					if (element.getType() == 38 || element.getType() == 37)
					{
						AbstractLineElement lineElement = (AbstractLineElement)element;
						if (lineElement.isMultiSectionElement())
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		private bool IsSectionVisible(Section s)
		{
			return (!this.isDrillDown) ? (!s.isSuppress() || (s.getSuppressFormula() != null && !s.getSuppressFormula().isEmpty())) : (!s.isSuppressOnDrillDown() || s.getSuppressOnDrillDownFormula() != null);
		}

		/// <summary>
		/// Entry point: the page shape becomes the root, and the group items are attached as its
		/// children.
		/// </summary>
		public virtual ShapeLayoutBase CreateLayout()
		{
			PageLayoutItem page = new PageLayoutItem(this.report);
			java.util.List list = this.BuildItems(page);
			page.SetChildren(list);
			return new EdgeLinker(page, this.layoutMode);
		}

		private ReportBase report;

		private Subreport subreport;

		private readonly bool isDrillDown;

		private int horizontal;

		private int labelWidth;

		private bool multipleColumns;

		private LayoutMode layoutMode;
	}
}
