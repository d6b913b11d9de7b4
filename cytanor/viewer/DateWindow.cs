/*
 * Shows a modal, undecorated popup for picking a day, a time of day, or both. The constructors
 * create every widget and then call Initialize, which lays them out and calls setVisible; for a
 * modal dialog that call blocks until a listener or key action hides it, after which the caller
 * reads getSelected. RefreshCalendar rebuilds a six-week grid for the month holding viewDate and
 * marks the cell matching initialDate as selectedIndex. The listener classes reach the private
 * state only through the static Get/Set accessors, and the month-navigation listeners call
 * RefreshCalendar after moving viewDate.
 */
using cytanor.viewer.i18n;
using java.awt;
using java.text;
using java.util;
using javax.swing;
using javax.swing.text;

namespace cytanor.viewer;

[System.Serializable]
public class DateWindow : JDialog
{
	// Class-initialisation trigger the converted callers issue; the static constructor does the work.
	internal static void InitializeClass()
	{
	}

	private JPanel titlePanel;

	private JPanel closeButton;

	private JLabel[] dayLabels;

	private JLabel[] weekdayLabels;

	private JButton previousButton;

	private JButton nextButton;

	private JButton okButton;

	private JLabel monthLabel;

	private JLabel yearLabel;

	private JComboBox monthComboBox;

	private JTextField yearField;

	private JPanel headerPanel;

	private JLabel todayLabel;

	private JLabel nowLabel;

	/// <summary>
	/// The 42 dates shown in the grid, in cell order; dayLabels, DayLabelListener indexes and
	/// selectedIndex all refer to these same positions.
	/// </summary>
	private Date[] calendarDates;

	private Date today;

	/// <summary>
	/// Any date inside the month the grid shows; RefreshCalendar uses only its year and month.
	/// </summary>
	private Date viewDate;

	private Date monthStart;

	private Date monthEnd;

	/// <summary>
	/// The date passed in, or today when null; its day is drawn in selectedColor and its time of
	/// day seeds the spinner.
	/// </summary>
	private Date initialDate;

	private Date timeDate;

	/// <summary>
	/// Index into calendarDates of the chosen cell, or -1 for none; getSelected returns null while
	/// it is -1.
	/// </summary>
	private int selectedIndex;

	private bool showTimeField;

	private bool showCalendar;

	private Color dayColor;

	private Color otherMonthColor;

	private Color todayColor;

	private Color selectedColor;

	private GridBagConstraints leftConstraints;

	private GridBagConstraints rightConstraints;

	private JSpinner timeSpinner;

	private AbstractAction confirmAction;

	/// <summary>
	/// Heights add up as sections are included: the 20-pixel title, plus 185 for the calendar, plus
	/// 35 for the time row, plus 20 for the now label when there is no calendar. For example, both
	/// parts give 240, and time alone gives 75.
	/// </summary>
	private void InitializeComponents()
	{
		getRootPane().setBorder(BorderFactory.createLineBorder(Color.BLACK));
		// With no layout manager, every component is placed by its setBounds pixel rectangle.
		getContentPane().setLayout(null);
		getContentPane().setBackground(Color.WHITE);
		titlePanel.setBackground(Color.BLUE);
		titlePanel.setBounds(0, 0, 210, 20);
		closeButton = new CloseButtonPanel(this);
		closeButton.addMouseListener(new CancelClickListener(this));
		closeButton.setBackground(Color.LIGHT_GRAY);
		closeButton.setBounds(194, 0, 20, 15);
		titlePanel.setLayout(new FlowLayout(FlowLayout.RIGHT));
		titlePanel.add(closeButton);
		closeButton.setName("DateWindow.closeButton");
		getContentPane().add(titlePanel);
		int height = 20;
		// The grid opens on the month of the initial date.
		viewDate = initialDate;
		if (showCalendar)
		{
			height += 185;
			previousButton.setBounds(0, 20, 20, 20);
			nextButton.setBounds(190, 20, 20, 20);
			previousButton.setMargin(new Insets(0, 0, 0, 0));
			previousButton.addActionListener(new PreviousMonthListener(this));
			nextButton.setMargin(new Insets(0, 0, 0, 0));
			nextButton.addActionListener(new NextMonthListener(this));
			// Month names come from the first of each month in 2000, formatted with "MMMM", so
			// they are the same strings FormatMonth later produces and passes to setSelectedItem.
			string[] monthNames = new string[12];
			for (int i = 0; i < 12; i++)
			{
				Calendar monthCalendar = Calendar.getInstance();
				monthCalendar.set(2000, i, 1);
				monthNames[i] = FormatMonth(monthCalendar.getTime());
			}
			monthComboBox = new JComboBox(monthNames);
			headerPanel.setLayout(new GridBagLayout());
			headerPanel.setBounds(20, 20, 170, 20);
			monthLabel.addMouseListener(new MonthLabelListener(this));
			todayLabel.setFont(todayLabel.getFont().deriveFont(java.awt.Font.PLAIN));
			todayLabel.setName("datewindow.currentDate");
			todayLabel.addMouseListener(new TodayLabelListener(this));
			yearLabel.addMouseListener(new YearLabelListener(this));
			monthComboBox.addActionListener(new MonthComboListener(this));
			yearField.addKeyListener(new YearFieldKeyListener(this));
			// 4 is SwingConstants.RIGHT, which pushes the month name against the year label.
			monthLabel.setHorizontalAlignment(4);
			monthComboBox.setPreferredSize(new Dimension(85, 20));
			monthLabel.setPreferredSize(new Dimension(85, 20));
			yearField.setPreferredSize(new Dimension(85, 20));
			yearLabel.setPreferredSize(new Dimension(85, 20));
			headerPanel.add(monthLabel, leftConstraints);
			headerPanel.add(yearLabel, rightConstraints);
			getContentPane().add(previousButton);
			getContentPane().add(nextButton);
			getContentPane().add(headerPanel);
			SimpleDateFormat weekdayFormat = new SimpleDateFormat("EE");
			Calendar weekdayCalendar = Calendar.getInstance();
			int firstDayOfWeek = weekdayCalendar.getFirstDayOfWeek();
			for (int j = 0; j < 7; j++)
			{
				weekdayLabels[j] = new JLabel();
				// Rotates the weekday so column 0 is the locale's first day of the week; with
				// Monday (2) first, j = 6 gives (1 + 6) % 7 + 1 = 1, Sunday.
				weekdayCalendar.set(Calendar.DAY_OF_WEEK, (firstDayOfWeek - 1 + j) % 7 + 1);
				weekdayLabels[j].setText(weekdayFormat.format(weekdayCalendar.getTime()));
				weekdayLabels[j].setBounds(j * 30, 40, 30, 20);
				weekdayLabels[j].setHorizontalAlignment(0);
				getContentPane().add(weekdayLabels[j]);
			}
			// 42 cells form six rows of seven, enough for a 31-day month that starts on the last
			// weekday (6 leading days plus 31 is 37). For example, k = 10 falls in column 3, row
			// 1, at (90, 80).
			for (int k = 0; k < 42; k++)
			{
				int column = k % 7;
				int row = k / 7;
				// The index text is a placeholder; RefreshCalendar replaces it with the day of the
				// month.
				dayLabels[k] = new JLabel(java.lang.String.valueOf(k));
				dayLabels[k].setName("calDate" + java.lang.String.valueOf(k));
				dayLabels[k].setBounds(column * 30, 60 + row * 20, 30, 20);
				dayLabels[k].setHorizontalAlignment(0);
				dayLabels[k].setOpaque(true);
				dayLabels[k].setBackground(Color.WHITE);
				dayLabels[k].addMouseListener(new DayLabelListener(this, k));
				getContentPane().add(dayLabels[k]);
			}
			todayLabel.setBounds(0, 180, 210, 20);
			// DateFormat style 3 is SHORT.
			todayLabel.setText(Messages.getMsg("prompt.today") + " " + ((Format)DateFormat.getDateInstance(3)).format(today));
			todayLabel.setForeground(Color.RED);
			todayLabel.setHorizontalAlignment(0);
			getContentPane().add(todayLabel);
			// Must follow the creation of all 42 day labels, since it writes into every one of
			// them.
			RefreshCalendar();
		}
		if (showTimeField)
		{
			// The time row begins where the sections above it end; with the calendar that is y =
			// 205, so the separator sits at 208 and the spinner at 215.
			int timeRowY = height;
			height += 35;
			if (showCalendar)
			{
				JPanel separator = new JPanel();
				separator.setBounds(0, timeRowY + 3, 210, 2);
				separator.setBackground(Color.LIGHT_GRAY);
				getContentPane().add(separator);
				timeRowY += 10;
			}
			else
			{
				timeRowY += 7;
			}
			nowLabel.addMouseListener(new NowLabelListener(this));
			timeDate = new Date(initialDate.getTime());
			Calendar timeCalendar = Calendar.getInstance();
			timeCalendar.setTime(timeDate);
			// Moves the time onto 1 January 1970 with zero milliseconds so it falls between the
			// spinner's bounds, which java.sql.Time.valueOf places on that same day.
			timeCalendar.set(Calendar.YEAR, 1970);
			timeCalendar.set(Calendar.MONTH, 0);
			timeCalendar.set(Calendar.DAY_OF_MONTH, 1);
			timeCalendar.set(Calendar.MILLISECOND, 0);
			java.sql.Time time = new java.sql.Time(timeCalendar.getTime().getTime());
			java.sql.Time minTime = java.sql.Time.valueOf("00:00:00");
			java.sql.Time maxTime = java.sql.Time.valueOf("23:59:59");
			// The spinner steps by seconds and stays between 00:00:00 and 23:59:59.
			SpinnerDateModel spinnerModel = new SpinnerDateModel(time, minTime, maxTime, Calendar.SECOND);
			timeSpinner = new JSpinner(spinnerModel);
			// DateFormat style 2 is MEDIUM; its pattern sets how the spinner edits the time.
			SimpleDateFormat timeFormat = (SimpleDateFormat)DateFormat.getTimeInstance(2);
			JSpinner.DateEditor editor = new JSpinner.DateEditor(timeSpinner, timeFormat.toPattern());
			timeSpinner.setEditor(editor);
			timeSpinner.setName("datewindow.timeSpinner");
			timeSpinner.setBounds(25, timeRowY, 110, 20);
			getContentPane().add(timeSpinner);
			okButton.setBounds(145, timeRowY, 40, 20);
			getContentPane().add(okButton);
			okButton.setMargin(new Insets(0, 0, 0, 0));
			// The OK button and the Enter key share confirmAction, so both accept in the same way.
			okButton.addActionListener(confirmAction);
			okButton.setName("datewindow.OK");
			// The now label is laid out only when the calendar is hidden; otherwise it keeps no
			// bounds and is never added.
			if (!showCalendar)
			{
				nowLabel.setBounds(0, timeRowY + 20, 210, 20);
				nowLabel.setText(Messages.getMsg("prompt.now"));
				nowLabel.setFont(nowLabel.getFont().deriveFont(java.awt.Font.PLAIN));
				nowLabel.setForeground(Color.RED);
				nowLabel.setHorizontalAlignment(0);
				nowLabel.setName("datewindow.currentTime");
				getContentPane().add(nowLabel);
				height += 20;
			}
		}
		this.setSize(212, height);
		JRootPane rootPane = getRootPane();
		// Input map 2 is WHEN_IN_FOCUSED_WINDOW, so Escape cancels and Enter confirms whichever
		// child has focus.
		InputMap inputMap = rootPane.getInputMap(2);
		ActionMap actionMap = rootPane.getActionMap();
		inputMap.put(KeyStroke.getKeyStroke(java.awt.@event.KeyEvent.VK_ESCAPE, 0, false), "ESCAPE");
		actionMap.put("ESCAPE", new CancelAction(this));
		KeyStroke keyStroke = KeyStroke.getKeyStroke(java.awt.@event.KeyEvent.VK_ENTER, 0);
		inputMap.put(keyStroke, "enter");
		actionMap.put("enter", confirmAction);
		// setUndecorated must be called before the dialog becomes displayable, so it comes before
		// setVisible, which blocks here because the dialog is modal.
		this.setUndecorated(true);
		this.setVisible(true);
	}

	/// <summary>
	/// Resets the header to the two labels for viewDate's month and year, then fills calendarDates
	/// and colours each day label. Listeners call it after changing viewDate.
	/// </summary>
	internal virtual void RefreshCalendar()
	{
		Calendar calendar = Calendar.getInstance();
		calendar.setTime(viewDate);
		monthComboBox.setSelectedItem(FormatMonth(viewDate));
		monthLabel.setFont(monthLabel.getFont().deriveFont(java.awt.Font.PLAIN));
		monthLabel.setText(FormatMonth(viewDate) + " ");
		yearField.setText(FormatYear(viewDate));
		yearLabel.setFont(yearLabel.getFont().deriveFont(java.awt.Font.PLAIN));
		yearLabel.setText(FormatYear(viewDate));
		ReplaceHeaderComponents(monthLabel, yearLabel);
		// For a viewDate of 15 Feb 2024: monthStart is 1 Feb, adding a month gives 1 Mar, and
		// going back one day gives monthEnd, 29 Feb.
		calendar.set(Calendar.DAY_OF_MONTH, 1);
		monthStart = calendar.getTime();
		calendar.add(Calendar.MONTH, 1);
		calendar.add(Calendar.DAY_OF_MONTH, -1);
		monthEnd = calendar.getTime();
		// monthEnd lies in the viewed month, so this moves back to its first day.
		calendar.set(Calendar.DAY_OF_MONTH, 1);
		Calendar firstCell = (Calendar)calendar.clone();
		int weekday = calendar.get(Calendar.DAY_OF_WEEK);
		int firstDayOfWeek = calendar.getFirstDayOfWeek();
		// The grid starts on the week's first day at or before the 1st; if the 1st is a Wednesday
		// (4) and weeks start on Monday (2), the offset is (4 - 2 + 7) % 7 = 2 days back.
		if (weekday != firstDayOfWeek)
		{
			int offset = (weekday - firstDayOfWeek + 7) % 7;
			firstCell.add(Calendar.DAY_OF_MONTH, -1 * offset);
		}
		for (int i = 0; i < 42; i++)
		{
			calendarDates[i] = firstCell.getTime();
			firstCell.add(Calendar.DAY_OF_MONTH, 1);
		}
		Calendar dayCalendar = Calendar.getInstance();
		for (int j = 0; j < 42; j++)
		{
			// Cells are coloured in a fixed order of priority: initial date first, then days
			// outside the month, then today, then ordinary days. selectedIndex is set only while
			// it is still -1, so an existing choice is kept.
			if (initialDate != null && equalsDay(calendarDates[j], initialDate))
			{
				dayLabels[j].setForeground(selectedColor);
				if (selectedIndex == -1)
				{
					selectedIndex = j;
				}
			}
			else if (compareDay(calendarDates[j], monthStart) < 0)
			{
				dayLabels[j].setForeground(otherMonthColor);
			}
			else if (compareDay(calendarDates[j], monthEnd) > 0)
			{
				dayLabels[j].setForeground(otherMonthColor);
			}
			else if (equalsDay(calendarDates[j], today))
			{
				dayLabels[j].setForeground(todayColor);
			}
			else
			{
				dayLabels[j].setForeground(dayColor);
			}
			dayCalendar.setTime(calendarDates[j]);
			int day = dayCalendar.get(Calendar.DAY_OF_MONTH);
			dayLabels[j].setText(java.lang.String.valueOf(day));
		}
	}

	/// <summary>
	/// A null date falls back to the construction-time today. Any exception during layout is
	/// printed and swallowed, leaving the dialog partly built.
	/// </summary>
	private void Initialize(int x, int y, Date current)
	{
		this.setName("DateWindow");
		if (current == null)
		{
			initialDate = today;
		}
		else
		{
			initialDate = current;
		}
		try
		{
			this.setLocation(x, y);
			InitializeComponents();
		}
		catch (java.lang.Exception ex)
		{
			ViewerUtils.printStackTrace(ex);
		}
	}

	/// <summary>
	/// Clears the header and adds the two components again; validate lays out the new children and
	/// repaint shows them.
	/// </summary>
	private void ReplaceHeaderComponents(Component c1, Component c2)
	{
		headerPanel.removeAll();
		headerPanel.add(c1, leftConstraints);
		headerPanel.add(c2, rightConstraints);
		headerPanel.validate();
		headerPanel.repaint();
	}

	/// <summary>
	/// Each mode bit keeps a field: 1 year, 2 month, 4 day, 8 hour, 16 minute, 32 second, 64
	/// millisecond. Fields whose bit is clear are set to 0 in both calendars, so both arguments are
	/// changed. The result is their millisecond difference: negative when the first is earlier, 0
	/// when equal.
	/// </summary>
	public static long compare(int mode, Calendar calendar1, Calendar calendar2)
	{
		if ((mode & 1) == 0)
		{
			calendar1.set(Calendar.YEAR, 0);
			calendar2.set(Calendar.YEAR, 0);
		}
		if ((mode & 2) == 0)
		{
			calendar1.set(Calendar.MONTH, 0);
			calendar2.set(Calendar.MONTH, 0);
		}
		if ((mode & 4) == 0)
		{
			calendar1.set(Calendar.DAY_OF_MONTH, 0);
			calendar2.set(Calendar.DAY_OF_MONTH, 0);
		}
		if ((mode & 8) == 0)
		{
			calendar1.set(Calendar.HOUR_OF_DAY, 0);
			calendar2.set(Calendar.HOUR_OF_DAY, 0);
		}
		if ((mode & 0x10) == 0)
		{
			calendar1.set(Calendar.MINUTE, 0);
			calendar2.set(Calendar.MINUTE, 0);
		}
		if ((mode & 0x20) == 0)
		{
			calendar1.set(Calendar.SECOND, 0);
			calendar2.set(Calendar.SECOND, 0);
		}
		if ((mode & 0x40) == 0)
		{
			calendar1.set(Calendar.MILLISECOND, 0);
			calendar2.set(Calendar.MILLISECOND, 0);
		}
		return calendar1.getTimeInMillis() - calendar2.getTimeInMillis();
	}

	/// <summary>
	/// Mode 7 keeps year, month and day and zeroes the time, so two instants on the same day
	/// compare as 0.
	/// </summary>
	public static long compareDay(Calendar calendar1, Calendar calendar2)
	{
		return compare(7, calendar1, calendar2);
	}

	/// <summary>
	/// Builds new calendars so the Dates passed in are not changed by compare.
	/// </summary>
	public static long compareDay(Date date1, Date date2)
	{
		return compareDay(getCalendar(date1), getCalendar(date2));
	}

	public static bool equalsDay(Date date1, Date date2)
	{
		return compareDay(date1, date2) == 0;
	}

	public static Calendar getCalendar(Date date)
	{
		Calendar instance = Calendar.getInstance();
		instance.setTime(date);
		return instance;
	}

	/// <summary>
	/// Full month name in the default locale, for example "February".
	/// </summary>
	private string FormatMonth(Date d)
	{
		SimpleDateFormat simpleDateFormat = new SimpleDateFormat("MMMM");
		return simpleDateFormat.format(d);
	}

	private string FormatYear(Date d)
	{
		SimpleDateFormat simpleDateFormat = new SimpleDateFormat("yyyy");
		return simpleDateFormat.format(d);
	}

	/// <summary>
	/// Every field must exist before Initialize runs, because InitializeComponents builds the
	/// layout from them and blocks while the modal dialog is shown. today is fixed at this moment.
	/// </summary>
	public DateWindow(Dialog owner, int x, int y, Date current, bool showCalendar, bool showTimeField)
		: base(owner, true)
	{
		titlePanel = new JPanel();
		dayLabels = new JLabel[42];
		weekdayLabels = new JLabel[7];
		previousButton = new JButton("<");
		nextButton = new JButton(">");
		okButton = new JButton(Messages.getMsg("ok"));
		monthLabel = new JLabel();
		yearLabel = new JLabel();
		monthComboBox = new JComboBox();
		yearField = new JTextField();
		headerPanel = new JPanel();
		todayLabel = new JLabel();
		nowLabel = new JLabel();
		calendarDates = new Date[42];
		today = new Date();
		selectedIndex = -1;
		dayColor = Color.BLACK;
		otherMonthColor = Color.LIGHT_GRAY;
		todayColor = Color.RED;
		selectedColor = new Color(0, 170, 0);
		leftConstraints = new GridBagConstraints(0, 0, 1, 1, 1.0, 1.0, 10, 1, new Insets(0, 0, 0, 0), 0, 0);
		rightConstraints = new GridBagConstraints(1, 0, 1, 1, 1.0, 1.0, 10, 1, new Insets(0, 0, 0, 0), 0, 0);
		confirmAction = new ConfirmAction(this);
		this.showCalendar = showCalendar;
		this.showTimeField = showTimeField;
		Initialize(x, y, current);
	}

	public DateWindow(Frame owner, int x, int y, Date current, bool showCalendar, bool showTimeField)
		: base(owner, true)
	{
		titlePanel = new JPanel();
		dayLabels = new JLabel[42];
		weekdayLabels = new JLabel[7];
		previousButton = new JButton("<");
		nextButton = new JButton(">");
		okButton = new JButton(Messages.getMsg("ok"));
		monthLabel = new JLabel();
		yearLabel = new JLabel();
		monthComboBox = new JComboBox();
		yearField = new JTextField();
		headerPanel = new JPanel();
		todayLabel = new JLabel();
		nowLabel = new JLabel();
		calendarDates = new Date[42];
		today = new Date();
		selectedIndex = -1;
		dayColor = Color.BLACK;
		otherMonthColor = Color.LIGHT_GRAY;
		todayColor = Color.RED;
		selectedColor = new Color(0, 170, 0);
		leftConstraints = new GridBagConstraints(0, 0, 1, 1, 1.0, 1.0, 10, 1, new Insets(0, 0, 0, 0), 0, 0);
		rightConstraints = new GridBagConstraints(1, 0, 1, 1, 1.0, 1.0, 10, 1, new Insets(0, 0, 0, 0), 0, 0);
		confirmAction = new ConfirmAction(this);
		this.showCalendar = showCalendar;
		this.showTimeField = showTimeField;
		Initialize(x, y, current);
	}

	/// <summary>
	/// With the time field, the chosen day gets the spinner's hours, minutes and seconds. Without
	/// the calendar, the date part is the current day. The result is then returned as a
	/// java.sql.Timestamp. Because selectedIndex is a grid position, the date it yields depends on
	/// the month the grid currently shows.
	/// </summary>
	public virtual Date getSelected()
	{
		if (selectedIndex != -1)
		{
			if (showTimeField)
			{
				Calendar result = Calendar.getInstance();
				if (showCalendar)
				{
					result.setTime(calendarDates[selectedIndex]);
				}
				Calendar time = Calendar.getInstance();
				time.setTime((Date)timeSpinner.getValue());
				result.set(Calendar.HOUR_OF_DAY, time.get(Calendar.HOUR_OF_DAY));
				result.set(Calendar.MINUTE, time.get(Calendar.MINUTE));
				result.set(Calendar.SECOND, time.get(Calendar.SECOND));
				return new java.sql.Timestamp(result.getTime().getTime());
			}
			return calendarDates[selectedIndex];
		}
		return null;
	}

	/// <summary>
	/// These static accessors give the listener classes access to private state; each setter
	/// returns the value it stored.
	/// </summary>
	internal static int GetSelectedIndex(DateWindow dw)
	{
		return dw.selectedIndex;
	}

	internal static int SetSelectedIndex(DateWindow dw, int i)
	{
		return dw.selectedIndex = i;
	}

	internal static Date GetViewDate(DateWindow dw)
	{
		return dw.viewDate;
	}

	internal static Date SetViewDate(DateWindow dw, Date d)
	{
		return dw.viewDate = d;
	}

	internal static JLabel GetMonthLabel(DateWindow dw)
	{
		return dw.monthLabel;
	}

	internal static JComboBox GetMonthComboBox(DateWindow dw)
	{
		return dw.monthComboBox;
	}

	internal static JLabel GetYearLabel(DateWindow dw)
	{
		return dw.yearLabel;
	}

	internal static void SetHeaderComponents(DateWindow dw, Component c1, Component c2)
	{
		dw.ReplaceHeaderComponents(c1, c2);
	}

	internal static JLabel GetTodayLabel(DateWindow dw)
	{
		return dw.todayLabel;
	}

	internal static Date SetInitialDate(DateWindow dw, Date d)
	{
		return dw.initialDate = d;
	}

	internal static Date[] SetCalendarDates(DateWindow dw, Date[] dates)
	{
		return dw.calendarDates = dates;
	}

	internal static JTextField GetYearField(DateWindow dw)
	{
		return dw.yearField;
	}

	internal static JLabel GetNowLabel(DateWindow dw)
	{
		return dw.nowLabel;
	}

	internal static JSpinner GetTimeSpinner(DateWindow dw)
	{
		return dw.timeSpinner;
	}

	internal static JLabel[] GetDayLabels(DateWindow dw)
	{
		return dw.dayLabels;
	}
}
