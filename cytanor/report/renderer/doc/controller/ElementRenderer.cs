/*
 * Turns report elements and cross-tab cells into commands queued on a DocumentController.
 * Per-element renderer state comes from the current RenderSession, or is created when the session
 * has none. WriteElement wraps a single element in a BoxCommand that carries its border, text
 * rotation, link and tooltip. WriteCrossTab emits a cell box, then measures or draws every visible
 * child element in it. It closes the cell with an EndCellCommand whose position depends on whether
 * row totals exist. The grid methods each add exactly one table-structure command.
 */
using System;
using cytanor.report.renderer.doc;
using cytanor.report;
using cytanor.report.renderer.doc.controller;
using cytanor.report.renderer;
using cytanor.report.renderer.@base;
using cytanor.report.renderer.crosstab;
namespace cytanor.report.renderer.doc.controller
{
	public class ElementRenderer : Object, ICrossTabCellController
	{
		private readonly DocumentController controller;
		private readonly ICrossTabMetrics metrics;

		public ElementRenderer(DocumentController documentController, ICrossTabMetrics crossTabMetrics)
		{
			controller = documentController;
			metrics = crossTabMetrics;
		}
		/// <summary>
		/// Returns the session's stored state for the element, or builds a new one through
		/// SectionRenderer when the lookup returns null.
		/// </summary>
		internal static cytanor.report.renderer.@base.ElementRenderer getElementState(Element el)
		{
			RenderSession session = RenderSession.getCurrent();
			cytanor.report.renderer.@base.ElementRenderer state = session.getElementState(el);
			if (state == null)
			{
				state = SectionRenderer.CreateRenderer(session, null, el);
			}
			return state;
		}
		public virtual void WriteElement(Element e, int i1, int i2, int i3, int i4, Adornment adornment, java.awt.Insets i5)
		{
			// The element is cast to BorderProperties and TextProperties, so it must implement
			// both or the cast throws.
			BoxStyle style = controller.GetBorderInfo((BorderProperties)e);
			int textRotation = TextPropertiesCodec.ResolveTextRotation((TextProperties)e);
			int glyphOrientation = TextPropertiesCodec.ResolveGlyphOrientation((TextProperties)e);
			BoxCommand box = new BoxCommand(i1, i2, i3, i4, adornment, style, i5, textRotation, glyphOrientation, GeneralPropertyFormulas.GetHyperlinkUrl(e), GeneralPropertyFormulas.GetToolTipText(e));
			cytanor.report.renderer.@base.ElementRenderer state = getElementState(e);
			// Field elements need their state as a FieldFormatter; every other element goes
			// through the generic RenderElement.
			if (e is FieldElement)
			{
				controller.RenderFieldElement((FieldFormatter)state, e.getHeight(), box);
			}
			else
			{
				controller.RenderElement(state, e.getHeight(), box);
			}
		}
		public virtual void WriteCrossTab(CrossTabDescriptionSection ctds, int i1, int i2, int i3, int i4, int i5, Adornment adornment)
		{
			BoxCommand box = new BoxCommand(i1, i2, i3, i4, adornment, null, null, 0, 0, null, null);
			controller.AddCommand(box);
			// With row totals the end-of-cell marker goes before the cell's content; without them
			// it goes after the loop below.
			if (metrics.HasRowTotals())
			{
				controller.AddCommand(EndCellCommand.Instance);
			}
			int count = ctds.getReportElementsCount();
			for (int index = 0; index < count; index++)
			{
				Element element = ctds.getReportElement(index);
				if (GeneralPropertyFormulas.IsSuppressed(element))
				{
					continue;
				}
				// Growth is turned off so that no cell element can grow past the space it was laid
				// out in.
				element.setCanGrow(false);
				switch (element.getType())
				{
					case Element.TEXT:
						{
							Text text = (Text)element;
							// An empty text gets one empty paragraph so measuring has something to
							// work on.
							if (text.getParagraphCount() == 0)
							{
								text.addParagraph().addTextPart("");
							}
							controller.MeasureText((cytanor.report.renderer.@base.TextRenderer)getElementState(text), i5);
							break;
						}
					case Element.FIELD:
						// The height passed is i5 minus the element's own Y, which is the room
						// left below it.
						controller.MeasureFieldElement((FieldFormatter)getElementState(element), i5 - element.getY());
						break;
					case Element.LINE:
					case Element.BOX:
						{
							AbstractLineElement line = (AbstractLineElement)element;
							int offsetY = 0;
							int offsetX = 0;
							// Walks up the parent chain to the first Section to find its offset.
							// The walk stops at a parent that is not an Element, and the offsets
							// then stay 0. Example: a section at (100, 40) and a line at x 10, y
							// 5, width 50, height 0 give DrawLine(110, 45, 160, 45).
							object parent = line.getParent();
							while (parent != null)
							{
								if (parent is Section)
								{
									offsetY = ((Section)parent).getY();
									offsetX = ((Section)parent).getX();
									break;
								}
								if (!(parent is Element))
								{
									break;
								}
								parent = ((Element)parent).getParent();
							}
							if (line.getType() == Element.LINE)
							{
								controller.DrawLine(element.getX() + offsetX, element.getY() + offsetY, element.getX() + element.getWidth() + offsetX, element.getY() + element.getHeight() + offsetY, (Line)element, false);
							}
							else
							{
								controller.DrawLineElement(element.getX() + offsetX, element.getY() + offsetY, element.getX() + element.getWidth() + offsetX, element.getY() + element.getHeight() + offsetY, (Box)element, false);
							}
							break;
						}
					case Element.PICTURE:
						controller.MeasureElement(new PictureElementState(null, (Picture)element), i5 - element.getY());
						break;
					case Element.DATABASE_PICTURE:
						controller.ArrangeContent(new PictureElementState(null, (DatabasePicture)element), i5 - element.getY());
						break;
					case Element.JAVABEAN:
						controller.PaintBean((JavaBean)element);
						break;
				}
			}
			if (!metrics.HasRowTotals())
			{
				controller.AddCommand(EndCellCommand.Instance);
			}
		}
		public virtual void LayoutGrid(int i1, int i2, int[] iarr1, int[] iarr2, BoxStyle boxStyle, string str1, string str2)
		{
			controller.AddCommand(new TableStart(i1, i2, iarr1, iarr2, boxStyle, str1, str2));
		}
		/// <summary>
		/// Despite its name, this adds the shared EndTable command.
		/// </summary>
		public virtual void PrepareCell()
		{
			controller.AddCommand(EndTable.SharedInstance);
		}
		public virtual void FinishCell()
		{
			controller.AddCommand(new FlushCommand());
		}
		/// <summary>
		/// Adds the shared EndRow instance.
		/// </summary>
		public virtual void ResetCell()
		{
			controller.AddCommand(EndRow.instance);
		}
		/// <summary>
		/// Returns the controller's bordered height for the cross-tab at origin (0, 0).
		/// </summary>
		public virtual int CountSections(CrossTab ct)
		{
			return controller.ComputeBorderedHeight(ct, 0, 0);
		}
	}
}
