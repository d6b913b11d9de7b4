/*
 * Base class for chart axes. It stores visibility flags, title and label fonts and paints, the
 * title text, a label anchor, the owning plot and a type code. Render is the entry point: it does
 * nothing while the axis is hidden or has no plot. Otherwise it calls the subclass's DrawLabels
 * and then DrawTitle. The static constructor builds the default paint and fonts and the four
 * shared type codes. The instance constructor copies those defaults in, and the Is...Axis checks
 * and toString compare against the shared codes.
 */
using cytanor.chart3d.geom;
using java.awt;
using java.awt.geom;
using java.lang;

namespace cytanor.chart3d.axis
{
	public abstract class Axis3D : Object
	{
		internal static Paint DefaultPaintValue;

		internal static Font DefaultFontValue;

		internal static Font DefaultSmallFontValue;

		internal static java.lang.Integer RowAxisTypeValue;

		internal static java.lang.Integer ColumnAxisTypeValue;

		internal static java.lang.Integer SummaryLeftAxisTypeValue;

		internal static java.lang.Integer SummaryRightAxisTypeValue;

		private bool visible;

		private bool titleVisible;

		private bool labelsVisible;

		private Font titleFont;

		private Font labelFont;

		private Paint labelPaint;

		/// <summary>
		/// The constructor never sets this, so it stays null until SetAnchor is called. OffsetLine
		/// treats any value other than "TICK_LABELS_ANCHOR_LEFT", null included, as a right-hand
		/// anchor.
		/// </summary>
		private string anchor;

		private Paint titlePaint;

		private Plot3D plot;

		private string title;

		private java.lang.Integer axisType;

		public static Paint DefaultPaint
		{
			get { return DefaultPaintValue; }
		}

		public static Font DefaultFont
		{
			get { return DefaultFontValue; }
		}

		public static Font DefaultSmallFont
		{
			get { return DefaultSmallFontValue; }
		}

		public static java.lang.Integer RowAxisType
		{
			get { return RowAxisTypeValue; }
		}

		public static java.lang.Integer ColumnAxisType
		{
			get { return ColumnAxisTypeValue; }
		}

		public static java.lang.Integer SummaryLeftAxisType
		{
			get { return SummaryLeftAxisTypeValue; }
		}

		public static java.lang.Integer SummaryRightAxisType
		{
			get { return SummaryRightAxisTypeValue; }
		}

		public abstract void DrawLabels(Chart3DRenderer renderer, PlotView view);

		public abstract void DrawTitle(Chart3DRenderer renderer, PlotView view);

		public virtual void SetTitleFont(Font f)
		{
			titleFont = f;
		}

		public virtual void SetTitlePaint(Paint p)
		{
			titlePaint = p;
		}

		public virtual void SetLabelFont(Font f)
		{
			labelFont = f;
		}

		public virtual void SetLabelPaint(Paint p)
		{
			labelPaint = p;
		}

		public virtual void setVisible(bool visible)
		{
			this.visible = visible;
			// Hiding the axis also clears the title and label flags. Showing it again does not
			// restore them, so they must be turned back on separately.
			if (!visible)
			{
				SetTitleVisible(false);
				SetLabelsVisible(false);
			}
		}

		public virtual void SetPlot(Plot3D pd)
		{
			plot = pd;
		}

		public virtual void Render(Chart3DRenderer renderer, PlotView view)
		{
			if (!isVisible() || GetPlot() == null)
			{
				return;
			}
			if (IsLabelsVisible())
			{
				this.DrawLabels(renderer, view);
			}
			// A null title suppresses DrawTitle even when the title flag is on. Labels are drawn
			// first, so the title paints over them where the two overlap.
			if (IsTitleVisible() && GetTitle() != null)
			{
				this.DrawTitle(renderer, view);
			}
		}

		public virtual java.lang.Integer GetAxisType()
		{
			return this.axisType;
		}

		public virtual Plot3D GetPlot()
		{
			return this.plot;
		}

		public virtual bool IsRowAxis()
		{
			return GetAxisType() == RowAxisTypeValue;
		}

		public virtual bool IsColumnAxis()
		{
			return GetAxisType() == ColumnAxisTypeValue;
		}

		public virtual bool isVisible()
		{
			return visible;
		}

		public virtual bool IsSummaryLeftAxis()
		{
			return GetAxisType() == SummaryLeftAxisTypeValue;
		}

		public virtual bool IsSummaryRightAxis()
		{
			return GetAxisType() == SummaryRightAxisTypeValue;
		}

		public virtual Font GetLabelFont()
		{
			return this.labelFont;
		}

		public virtual string GetTitle()
		{
			return this.title;
		}

		public virtual bool IsTitleVisible()
		{
			return titleVisible;
		}

		public virtual Font GetTitleFont()
		{
			return this.titleFont;
		}

		public virtual bool IsLabelsVisible()
		{
			return labelsVisible;
		}

		public virtual void SetTitleVisible(bool b)
		{
			titleVisible = b;
		}

		public virtual void SetLabelsVisible(bool b)
		{
			labelsVisible = b;
		}

		public virtual string GetAnchor()
		{
			return this.anchor;
		}

		/// <summary>
		/// The axis starts fully visible, with the default title and small label fonts and the
		/// default paint for both. The type is stored as given and is not checked here.
		/// </summary>
		protected internal Axis3D(string str, java.lang.Integer axisType)
		{
			title = str;
			this.axisType = axisType;
			visible = true;
			titleVisible = true;
			labelsVisible = true;
			titleFont = DefaultFontValue;
			labelFont = DefaultSmallFontValue;
			labelPaint = DefaultPaintValue;
			titlePaint = DefaultPaintValue;
		}

		/// <summary>
		/// Shifts the given line in place by 10 units and returns that same object. The angle comes
		/// from the absolute slope. X moves by 10·sin(angle), with the sign taken from the anchor,
		/// and Y always moves by +10·cos(angle), which is downward in Java2D coordinates.
		/// </summary>
		public virtual Line2D OffsetLine(Line2D ld)
		{
			double distance = 10.0;
			double offset = distance * (GetAnchor() != "TICK_LABELS_ANCHOR_LEFT" ? -1.0 : 1.0);
			// For example, a line from (0,0) to (10,10) gives an angle of π/4. A left anchor then
			// shifts both ends by about (+7.07, +7.07), and any other anchor by (-7.07, +7.07). A
			// vertical line divides by zero, atan returns π/2 and the shift becomes (±10, 0). A
			// zero-length line yields NaN offsets.
			double angle = Math.atan(Math.abs(ld.getY2() - ld.getY1()) / Math.abs(ld.getX2() - ld.getX1()));
			double offsetX = offset * Math.sin(angle);
			double offsetY = Math.abs(offset) * Math.cos(angle);
			ld.setLine(ld.getX1() + offsetX, ld.getY1() + offsetY, ld.getX2() + offsetX, ld.getY2() + offsetY);
			return ld;
		}

		public virtual Paint GetTitlePaint()
		{
			return this.titlePaint;
		}

		public virtual Paint GetLabelPaint()
		{
			return labelPaint;
		}

		public virtual void SetAnchor(string str)
		{
			anchor = str;
		}

		public override string toString()
		{
			// Returns an empty string when the stored type matches none of the four shared codes.
			string result = "";
			if (GetAxisType() == RowAxisTypeValue)
			{
				result = "ROW_AXIS";
			}
			else if (GetAxisType() == ColumnAxisTypeValue)
			{
				result = "COLUMN_AXIS";
			}
			else if (GetAxisType() == SummaryLeftAxisTypeValue)
			{
				result = "SUMMARY_LEFT_AXIS";
			}
			else if (GetAxisType() == SummaryRightAxisTypeValue)
			{
				result = "SUMMARY_RIGHT_AXIS";
			}
			return result;
		}

		static Axis3D()
		{
			DefaultPaintValue = Color.BLACK;
			// Titles default to 16 points and labels to 14.
			DefaultFontValue = new Font("SansSerif", Font.PLAIN, 16);
			DefaultSmallFontValue = new Font("SansSerif", Font.PLAIN, 14);
			// The codes 0 to 3 are each wrapped once in a shared Integer. Constructors receive
			// these instances and the type checks compare against them.
			RowAxisTypeValue = new java.lang.Integer(0);
			ColumnAxisTypeValue = new java.lang.Integer(1);
			SummaryLeftAxisTypeValue = new java.lang.Integer(2);
			SummaryRightAxisTypeValue = new java.lang.Integer(3);
		}
	}
}
