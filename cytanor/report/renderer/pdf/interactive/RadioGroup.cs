/*
 * A radio-button group whose children are laid out as evenly spaced rows, one per option. Each row
 * gets a small box and on/off appearances painted by CheckPainter. Layout first trims children
 * that do not fit the height, measured by the font's line height. It then gives each remaining
 * child an annotation whose bounds lie beside its box. Children are written under /Kids, and the
 * group reports itself as terminal.
 */
namespace cytanor.report.renderer.pdf.interactive
{
	public class RadioGroup : FieldGroup
	{
		/// <summary>
		/// Shared counter that names unnamed groups, as in the combo box.
		/// </summary>
		private static int nameCounter;

		/// <summary>
		/// Holds the on and off appearances; the first row creates them and every later row reuses
		/// them.
		/// </summary>
		private AppearanceStates2 appearanceStates;

		public RadioGroup(global::cytanor.report.renderer.pdf.model.PdfContext l, string[] strarr, FieldGroup j, string canonicalName)
			: base(l, strarr, PdfFormField.FieldType.RadioButtons, canonicalName == null ? PdfFormField.FieldType.RadioButtons.GetResourceName() + nameCounter++ : canonicalName, AnnotationFlags.FlagsFor(PdfFormField.FieldType.RadioButtons), j)
		{
			appearanceStates = new AppearanceStates2();
		}

		public override void Layout(double x, double y, double width, double height, global::cytanor.report.renderer.doc.BoxStyle c, global::cytanor.font.layout.FontLayout layoutFont)
		{
			global::java.util.List list = GetKids();
			int count = list == null ? 0 : list.size();
			if (count != 0)
			{
				// Height is multiplied by 20 before dividing by the line height. For example,
				// height 36 gives 720, and a line height of 240 allows 3 rows.
				int rows = RowsForHeight(global::IKVM.Runtime.ByteCodeHelper.d2i(height) * 20, layoutFont);
				// Excess children are removed from the kid list itself, so they also disappear
				// from the written /Kids array.
				if (rows < count)
				{
					list.subList(rows, count).clear();
					count = rows;
					if (list.size() != count)
					{
						throw new global::java.lang.IllegalStateException("--->size<---");
					}
				}
				// For example, height 36 split into 3 rows gives a row height of 12.
				double rowHeight = height / count;
				double boxWidth = 12.0;
				double boxHeight = 12.0;
				for (int row = 0; row < count; row++)
				{
					double rowTop = y - row * rowHeight;
					// Centres the 12-unit box in its row: with y 100, row 0 and row height 12,
					// boxY is 100 - 6 - 6 = 88.
					double boxY = rowTop - rowHeight / 2.0 - boxHeight / 2.0;
					global::cytanor.report.renderer.pdf.model.Annotation annotation = GetContext().GetResources().CreateRectangleObject(x + 12.0, boxY, boxWidth, boxHeight, c, layoutFont);
					// Options are indexed by row, so there must be at least as many options as
					// remaining rows.
					string text = GetOptions()[row];
					AppearanceStates states = GetContext().GetResources().CreateNamedField(text, 2, "N");
					global::cytanor.report.renderer.pdf.model.FormXObject onAppearance = appearanceStates.GetNormalAppearance();
					if (onAppearance == null)
					{
						onAppearance = GetContext().GetResources().CreateTextObject("On", boxWidth, boxHeight, c, layoutFont);
						appearanceStates.SetNormalAppearance(onAppearance);
					}
					onAppearance.SetPainter(new global::cytanor.report.renderer.pdf.interactive.painters.CheckPainter());
					global::cytanor.report.renderer.pdf.model.FormXObject offAppearance = appearanceStates.GetDownAppearance();
					if (offAppearance == null)
					{
						offAppearance = GetContext().GetResources().CreateTextObject("Off", boxWidth, boxHeight, c, layoutFont);
						appearanceStates.SetDownAppearance(offAppearance);
					}
					offAppearance.SetPainter(new global::cytanor.report.renderer.pdf.interactive.painters.CheckPainter());
					states.AddState(onAppearance);
					states.AddState(offAppearance);
					annotation.AddAppearance(states);
					// The clickable bounds start 36 to the right of x and are 48 narrower than the
					// given width.
					global::java.awt.geom.Rectangle2D.Double bounds = new global::java.awt.geom.Rectangle2D.Double(x + 36.0, y - row * rowHeight, width - 48.0, rowHeight);
					annotation.SetBounds(bounds);
					((PdfFormField)list.get(row)).SetAppearance(annotation);
				}
			}
		}

		private static int RowsForHeight(int i, global::cytanor.font.layout.FontLayout layoutFont)
		{
			int num = i;
			int num2 = LineHeight(layoutFont);
			if (num2 != -1)
			{
				return num / num2;
			}
			return -num;
		}

		/// <summary>
		/// Sums ascent, descent and leading with a floor of 240; for example, 150 + 50 + 0 gives
		/// 240.
		/// </summary>
		private static int LineHeight(global::cytanor.font.layout.FontLayout layoutFont)
		{
			global::cytanor.font.layout.FontMetrics o = layoutFont.GetMetrics();
			int num = o.getAscent() + o.getDescent() + o.getLeading();
			return global::java.lang.Math.max(num, 240);
		}

		protected internal override void WriteBody(global::cytanor.shared.utils.MemoryStream ms)
		{
			base.WriteBody(ms);
		}

		protected internal override string GetChildrenKey()
		{
			return "/Kids[";
		}

		public override bool IsTerminal()
		{
			return true;
		}

		/// <summary>
		/// Converts a row count into the same units RowsForHeight takes; for example, 3 rows at
		/// line height 240 gives 720.
		/// </summary>
		public static int ScaleToHeight(int i, global::cytanor.font.layout.FontLayout layoutFont)
		{
			return i * LineHeight(layoutFont);
		}
	}
}
