/*
 * Several AWT and Swing components used as report beans: a corner-to-corner line, a one-month
 * calendar, an HTML pane with its bean descriptor, and a placeholder drawn in place of a bean
 * whose class cannot be loaded. Each drawing class paints only from its own fields when the
 * toolkit calls paint. SimpleCalendar rebuilds its calendar state on every paint, then draws a
 * title bar and, if there is room, a grid of weekday names and day numbers. HtmlBeanInfo describes
 * the Html component's properties to bean tools, and ErrorJavaBean renders a message naming the
 * class that could not be found.
 */
namespace cytanor.report.beans {
	[System.Serializable]
	public class DiagonalLine : java.awt.Component {
		private bool fromUpperLeftToLowerRight;

		public DiagonalLine() {
			this.fromUpperLeftToLowerRight = true;
		}
		
		public override void paint(java.awt.Graphics g) {
			g.setColor(this.getForeground());
			if (this.fromUpperLeftToLowerRight)
				g.drawLine(0, 0, this.getWidth() - 1, this.getHeight() - 1);
			else
				g.drawLine(this.getWidth() - 1, 0, 0, this.getHeight() - 1);
		}
		
		public virtual bool isFromUpperLeftToLowerRight() {
			return this.fromUpperLeftToLowerRight;
		}
		
		public virtual void setFromUpperLeftToLowerRight(bool fromUpperLeftToLowerRight) {
			this.fromUpperLeftToLowerRight = fromUpperLeftToLowerRight;
		}
	}
}

namespace cytanor.report.beans {
	[System.Serializable]
	public class SimpleCalendar : java.awt.Component {
		private java.util.GregorianCalendar calendar;
		
		private java.text.SimpleDateFormat dateFormat;
		
		/// <summary>
		/// Filled by getDayNames with the Calendar DAY_OF_WEEK value for each column, so
		/// paintCalendar can find the column of the first of the month; it is only valid after
		/// getDayNames has run.
		/// </summary>
		private int[] dayOfWeekOrder;
		
		private java.text.DateFormat longDateFormat;
		
		private int cellWidth;
		
		private int cellHeight;
		
		private java.awt.Font cellFont;
		
		private java.sql.Date date;
		
		private java.awt.Color titleBackground;
		
		private java.awt.Color titleFontColor;
		
		private java.awt.Color selectedFontColor;
		
		private java.awt.Color selectedBackground;
		
		private float cellFontSize;
		
		private bool drawGrid;
		
		/// <summary>
		/// Returns the vertical distance from the bottom of a cell up to the text baseline,
		/// estimating the glyph height as three quarters of the font size. Example: size 12 gives a
		/// height of 9, and in a 40 pixel cell the offset is (40 - 9) / 2 = 15. Text taller than
		/// the cell gets an offset of 0.
		/// </summary>
		private int getOffsetTextHeight(java.awt.Font font, int availableHeight) {
			int fontSize = (int) font.getSize2D();
			int textHeight = fontSize - fontSize / 4;
			if (textHeight > availableHeight)
				return 0;
			return (availableHeight - textHeight) / 2;
		}
		
		/// <summary>
		/// Centers text horizontally with one extra pixel; text wider than the cell gets an offset
		/// of 0 and starts at the cell's left edge.
		/// </summary>
		private int getOffsetTextWidth(java.awt.Font font, int availableWidth, string text) {
			int textWidth = this.getTextWidth(font, text);
			if (textWidth > availableWidth)
				return 0;
			return (availableWidth - textWidth) / 2 + 1;
		}
		
		private int getTextWidth(java.awt.Font font, string text) {
			java.awt.FontMetrics metrics = this.getFontMetrics(font);
			return metrics.stringWidth(text);
		}
		
		/// <summary>
		/// Draws a header row of day names, then up to six week rows, below a title of the given
		/// height. Example: a 700 by 300 component with a title height of 20 gives cells 100 wide
		/// and (300 - 20) / 7 = 40 high, and day names with their baseline at 20 + 40 - 15 = 45.
		/// </summary>
		private void paintCalendar(java.awt.Graphics g, int titleHeight) {
			g.setColor(this.getBackDrawColor());
			g.fillRect(0, titleHeight, this.getWidth(), this.getHeight() - titleHeight);
			// The extra row is the header for the day names.
			int calendarRows = this.getCalendarRows() + 1;
			g.setColor(java.awt.Color.black);
			this.cellHeight = (this.getHeight() - titleHeight) / calendarRows;
			this.cellWidth = this.getWidth() / 7;
			// Must run before the column search below because it refills dayOfWeekOrder.
			string[] dayNames = this.getDayNames();
			int yStringOffset = titleHeight + this.cellHeight;
			java.awt.Font font = this.cellFont;
			g.setFont(font);
			g.setColor(this.getForeground());
			int offsetTextHeight = this.getOffsetTextHeight(this.cellFont, this.cellHeight);
			for (int index = 0; index < dayNames.Length; ++index) {
				int num1 = index * this.cellWidth;
				string s = dayNames[index];
				int width = num1 + this.getOffsetTextWidth(font, this.cellWidth, s);
				int num2 = yStringOffset - offsetTextHeight;
				g.drawString(s, width, num2);
			}
			int yOffset1 = titleHeight + this.cellHeight * 2;
			// Works on a copy so that moving to the first of the month does not change the
			// selected day held in this.calendar.
			java.util.Calendar calendar = (java.util.Calendar)this.calendar.clone();
			calendar.set(java.util.Calendar.DAY_OF_MONTH, 1);
			int actualMaximum = calendar.getActualMaximum(java.util.Calendar.DAY_OF_MONTH);
			int num3 = calendar.get(java.util.Calendar.DAY_OF_WEEK);
			int num4 = this.calendar.get(java.util.Calendar.DAY_OF_MONTH);
			int num5 = 0;
			int index1 = 0;
			// Counts columns until the weekday of the first of the month is found. Example: with
			// columns starting on Sunday (1) and the month starting on Wednesday (4), the first
			// day goes in column 3.
			while (index1 < this.dayOfWeekOrder.Length && this.dayOfWeekOrder[index1] != num3) {
				++num5;
				++index1;
			}
			int num6 = 0;
			for (int index2 = 0; index2 < actualMaximum; ++index2) {
				if (num4 == index2 + 1) {
					g.setColor(this.getSelectedBackground());
					// Row num6 - 1 is used because y values here are text baselines, so the cell's
					// top edge lies one cell height above the row's baseline.
					g.fillRect(this.cellWidth * num5, yOffset1 + this.cellHeight * (num6 - 1), this.cellWidth + 1, this.cellHeight + 1);
					g.setColor(this.getSelectedFontColor());
				} else
					g.setColor(this.getForeground());
				string s = "" + (index2 + 1);
				int x = this.cellWidth * num5 + this.getOffsetTextWidth(this.cellFont, this.cellWidth, s);
				int y = yOffset1 + this.cellHeight * num6 - this.getOffsetTextHeight(this.cellFont, this.cellHeight);
				g.drawString(s, x, y);
				++num5;
				// After the seventh column the position wraps to column 0 and the next week row
				// begins.
				num5 = num5 % 7;
				if (num5 == 0)
					++num6;
			}
			// This is the title height, so the grid lines start directly under the title bar.
			int yOffset2 = yOffset1 - 2 * this.cellHeight;
			if (this.isDrawGrid()) {
				for (int index2 = 0; index2 < calendarRows; ++index2)
					g.drawLine(0, yOffset2 + index2 * this.cellHeight, this.getWidth() - 1, yOffset2 + index2 * this.cellHeight);
				for (int index2 = 1; index2 < 7; ++index2)
					g.drawLine(index2 * this.cellWidth, yOffset2, index2 * this.cellWidth, this.getHeight() - 1);
				// The outer border is drawn around the full component, including the title bar.
				g.drawLine(this.getWidth() - 1, 0, this.getWidth() - 1, this.getHeight() - 1);
				g.drawLine(0, 0, 0, this.getHeight() - 1);
				g.drawLine(0, 0, this.getWidth() - 1, 0);
				g.drawLine(0, this.getHeight() - 1, this.getWidth() - 1, this.getHeight() - 1);
			}
		}
		
		public virtual float getCellFontSize() {
			return this.cellFontSize;
		}
		
		public virtual java.awt.Color getSelectedBackground() {
			return this.selectedBackground;
		}
		
		public virtual java.awt.Color getSelectedFontColor() {
			return this.selectedFontColor;
		}
		
		public virtual java.awt.Color getTitleBackground() {
			return this.titleBackground;
		}
		
		/// <summary>
		/// Runs on every paint. It rebuilds the calendar and formats for the component's locale
		/// when one can be read, then resets the calendar to the date property.
		/// </summary>
		private void init() {
			java.util.Locale locale = null;
			
			try {
				// AWT throws here when the component has no locale of its own and no parent to
				// inherit one from; the catch keeps the constructor's default-locale objects.
				locale = this.getLocale();
			} catch (System.Exception) {
				// no locale available, the defaults stay in use
			}
			if (locale != null) {
				this.calendar = new java.util.GregorianCalendar(locale);
				this.dateFormat = new java.text.SimpleDateFormat("yyyy", locale);
				// Style 1 is DateFormat.LONG, used for the single-line title.
				this.longDateFormat = java.text.DateFormat.getDateInstance(1, locale);
			}
			this.calendar.setTime(this.date);
		}
		
		public virtual bool isDrawGrid() {
			return this.drawGrid;
		}
		
		private java.awt.Color getBackDrawColor() {
			java.awt.Color background = this.getBackground();
			return background != null ? background : java.awt.Color.white;
		}
		
		/// <summary>
		/// Starts at the locale's first day of the week and steps one day at a time, so both the
		/// abbreviated names and dayOfWeekOrder follow the locale's week order.
		/// </summary>
		private string[] getDayNames() {
			string[] strArray = new string[7];
			int firstDayOfWeek = this.calendar.getFirstDayOfWeek();
			java.util.Calendar calendar = (java.util.Calendar)this.calendar.clone();
			calendar.set(java.util.Calendar.DAY_OF_WEEK, firstDayOfWeek);
			for (int index = 0; index < 7; ++index) {
				// The shared format's pattern is changed here, so callers reapply their own
				// pattern before using it.
				this.dateFormat.applyPattern("EEE");
				strArray[index] = this.dateFormat.format(calendar.getTime());
				this.dayOfWeekOrder[index] = calendar.get(java.util.Calendar.DAY_OF_WEEK);
				calendar.add(java.util.Calendar.DAY_OF_WEEK, 1);
			}
			return strArray;
		}
		
		/// <summary>
		/// Six rows is the most a month can need when its first day falls late in the week.
		/// </summary>
		private int getCalendarRows() {
			return 6;
		}
		
		public SimpleCalendar() {
			this.calendar = new java.util.GregorianCalendar();
			this.dateFormat = new java.text.SimpleDateFormat();
			this.dayOfWeekOrder = new int[7];
			this.longDateFormat = java.text.DateFormat.getDateInstance(1);
			this.date = new java.sql.Date(java.lang.System.currentTimeMillis());
			this.titleBackground = new java.awt.Color(0, 0, 128);
			this.titleFontColor = java.awt.Color.white;
			this.selectedFontColor = java.awt.Color.black;
			this.selectedBackground = java.awt.Color.orange;
			this.cellFontSize = 12f;
			this.drawGrid = true;
		}
		
		/// <summary>
		/// Derives the title height from the component font plus 8 pixels of padding. Example: a 12
		/// point font gives a title height of 20.
		/// </summary>
		public override void paint(java.awt.Graphics g) {
			this.init();
			int width = this.getWidth();
			int height = this.getHeight();
			java.awt.Font font = this.getFont();
			this.cellFont = font.deriveFont(this.getCellFontSize());
			int num1 = 8;
			int titleHeight = (int) font.getSize2D() + num1;
			string str;
			// With fewer than 20 pixels below the title, only the title bar is drawn, showing the
			// long-format date.
			if (height < titleHeight + 20) {
				g.setColor(this.getTitleBackground());
				g.fillRect(0, 0, width, titleHeight);
				g.setColor(this.titleFontColor);
				g.setFont(font);
				str = this.longDateFormat.format(this.calendar.getTime());
				int offset = titleHeight - getOffsetTextHeight(font, titleHeight);
				g.drawString(str, 3, offset);
			} else {
				// The large layout shows the month name at the left and the year right-aligned in
				// the title, then the grid.
				java.sql.Date date = new java.sql.Date(this.calendar.getTimeInMillis());
				this.dateFormat.applyPattern("MMMM");
				string str1 = this.dateFormat.format(date);
				this.dateFormat.applyPattern("yyyy");
				string str2 = this.dateFormat.format(date);
				g.setColor(this.getTitleBackground());
				g.fillRect(0, 0, width, titleHeight);
				g.setColor(this.titleFontColor);
				g.setFont(font);
				g.drawString(str1, 3, titleHeight - getOffsetTextHeight(font, titleHeight));
				g.drawString(str2, width - getTextWidth(font, str2) - 3, titleHeight - getOffsetTextHeight(font, titleHeight));
				this.paintCalendar(g, titleHeight);
			}
		}
		
		public virtual void setCellFontSize(float cellFontSize) {
			this.cellFontSize = cellFontSize;
		}
		
		public virtual void setTitleBackground(java.awt.Color titleBackground) {
			this.titleBackground = titleBackground;
		}
		
		public virtual void setDrawGrid(bool drawGrid) {
			this.drawGrid = drawGrid;
		}
		
		public virtual void setSelectedBackground(java.awt.Color selectedBAckground) {
			this.selectedBackground = selectedBAckground;
		}
		
		public virtual void setSelectedFontColor(java.awt.Color selectedFontColor) {
			this.selectedFontColor = selectedFontColor;
		}
		
		public virtual java.sql.Date getDate() {
			return this.date;
		}
		
		public virtual void setDate(java.sql.Date date) {
			this.date = date;
		}
		
		public virtual java.awt.Color getTitleFontColor() {
			return this.titleFontColor;
		}
		
		public virtual void setTitleFontColor(java.awt.Color titleFontColor) {
			this.titleFontColor = titleFontColor;
		}
	}
}

namespace cytanor.report.beans {
	/// <summary>
	/// Tells bean tools how to show Html: a name, a display name, a description, and two editable
	/// properties.
	/// </summary>
	public class HtmlBeanInfo : java.beans.SimpleBeanInfo {
		private static global::java.lang.Class beanClass;
		static HtmlBeanInfo() {
			// Holds the Class object for Html, which every descriptor below is built against.
			HtmlBeanInfo.beanClass = ikvm.@internal.ClassLiteral<cytanor.report.beans.Html>.Value;
		}
		
		public HtmlBeanInfo() {
		}
		
		public override java.beans.BeanDescriptor getBeanDescriptor() {
			java.beans.BeanDescriptor beanDescriptor = new java.beans.BeanDescriptor(HtmlBeanInfo.beanClass);
			beanDescriptor.setName("cytanor.report.beans.Html");
			beanDescriptor.setDisplayName("Example bean for html content");
			beanDescriptor.setShortDescription("A simple element for showing html files, text or URLs");
			return beanDescriptor;
		}
		
		/// <summary>
		/// The PropertyDescriptor constructor throws IntrospectionException when Html has no
		/// matching accessor for a property name. That checked exception is rethrown as an Error,
		/// so a missing accessor fails loudly instead of being ignored.
		/// </summary>
		public override java.beans.PropertyDescriptor[] getPropertyDescriptors() {
			
			try {

				int num1 = 2;
				java.beans.PropertyDescriptor propertyDescriptor1 = new java.beans.PropertyDescriptor("page", HtmlBeanInfo.beanClass);
				string str = "URL to the html file";
				propertyDescriptor1.setDisplayName(str);
				java.beans.PropertyDescriptor propertyDescriptor2 = new java.beans.PropertyDescriptor("text", HtmlBeanInfo.beanClass);
				string str1 = "The html text";
				propertyDescriptor2.setDisplayName(str1);
				java.beans.PropertyDescriptor[] propertyDescriptorArray = new java.beans.PropertyDescriptor[num1];

				propertyDescriptorArray[0] = propertyDescriptor1;
				propertyDescriptorArray[1] = propertyDescriptor2;
				return propertyDescriptorArray;
			} catch (java.beans.IntrospectionException ex) {
				throw new java.lang.Error(ex.toString());
			}
		}
		
		public override java.awt.Image getIcon(int iconKind) {
			// Null means the bean has no icon of any kind.
			return null;
		}
	}
}

namespace cytanor.report.beans {
	[System.Serializable]
	[System.Obsolete]
	public class Html : javax.swing.JEditorPane {
		
		public Html() {
			// The custom editor kit must be registered before setContentType so that content of
			// that type is handled by it.
			this.setEditorKitForContentType("text/html", new cytanor.report.beans.HtmlDocumentEditorKit());
			this.setContentType("text/html");
			// Shows a placeholder text until a page is assigned.
			if (this.getPage() == null)
				this.setText("Property 'page' not set");
		}
	}
}

namespace cytanor.report.beans {
	[System.Serializable]
	public class ErrorJavaBean : java.awt.Component {
		/// <summary>
		/// Set once in the static constructor to this class's fully qualified name.
		/// </summary>
		internal static string className;
		
		/// <summary>
		/// The key in properties under which the missing bean's class name is stored; paint reads
		/// the same key.
		/// </summary>
		public const string ORIGINAL_CLASS = "ErrorJavaBean.originalClassName";
		
		public const string PROPERTIES = "properties";
		
		public const string FORMULAS = "formulas";
		
		private java.util.Properties properties;
		
		private java.util.Properties formulas;
		
		public static string CLASS_NAME {
			get {
				return cytanor.report.beans.ErrorJavaBean.className;
			}
		}
		
		public ErrorJavaBean() {
			this.properties = new java.util.Properties();
			this.formulas = new java.util.Properties();
		}
		
		public virtual void setProperties(java.util.Properties properties) {
			this.properties = properties;
		}
		
		public virtual java.util.Properties getProperties() {
			return this.properties;
		}
		
		public virtual void setFormulas(java.util.Properties formulas) {
			this.formulas = formulas;
		}
		
		public virtual java.util.Properties getFormulas() {
			return this.formulas;
		}
		
		public override void paint(java.awt.Graphics g) {
			// When the key is absent, paint reports the bean as unknown rather than failing.
			string originalClassName = this.properties.getProperty("ErrorJavaBean.originalClassName");
			string text;
			if (originalClassName != null)
				text = new java.lang.StringBuilder().append("The java bean \"").append(originalClassName).append("\" could not be found in classpath").toString();
			else
				text = "The java bean \"unknown\" could not be found in classpath";
			java.awt.Image errorImage = cytanor.report.encode.DecoderFactory.getErrorImage(text, this.getWidth(), this.getHeight());
			// Copies the error image over the component's full bounds at a 1:1 scale.
			g.drawImage(errorImage, 0, 0, this.getWidth(), this.getHeight(), 0, 0, this.getWidth(), this.getHeight(), this);
		}
		
		static ErrorJavaBean() {
			cytanor.report.beans.ErrorJavaBean.className = ikvm.@internal.ClassLiteral<cytanor.report.beans.ErrorJavaBean>.Value.getName();
		}
	}
}
