/*
 * A Swing panel that lets a user pick a date range in one of five ways: a quarter, a month or a
 * calendar week of a chosen year, an entry from a predefined list, or free from/to fields. The
 * selected radio decides how CalculateRange turns control values into fromDate and toDate.
 * UpdateDateTexts then writes those dates back into the fields and a summary line. One
 * ControlChangeListener handles combo, radio, focus and document events, and its updating flag
 * keeps the panel's own control changes from setting that cycle off again. A transparent glass
 * pane on the owning dialog turns clicks on inactive parts of a row into clicks on that row's
 * radio, and ApplyRangeValue preselects the mode that matches an incoming range.
 */
using IKVM.Runtime;
using java.awt;
using java.awt.@event;
using java.lang;
using java.text;
using java.util;
using javax.swing;
using javax.swing.@event;
using System.Runtime.Serialization;

namespace cytanor.viewer
{
	/// <summary>
	/// Range picker hosted in a JDialog. Construction replaces the dialog's glass pane, and
	/// addNotify/removeNotify swap it in and out as the panel enters or leaves the component
	/// hierarchy.
	/// </summary>
	[System.Serializable]
	public class DateRangePanel : JPanel, IPanelProvider, IRangePromptSource
	{
		/// <summary>
		/// Supplies the calendars used for "today" and for scratch work. GetCalendar is virtual, so
		/// a subclass passed to the internal constructor can return a different calendar.
		/// </summary>
		internal class CalendarSource : Object
		{
			internal CalendarSource()
			{
			}

			/// <summary>
			/// Returns a fresh Calendar.getInstance() on each call, so callers can change the
			/// result without affecting one another.
			/// </summary>
			internal virtual Calendar GetCalendar()
			{
				return Calendar.getInstance();
			}
		}

		/// <summary>
		/// Deferred rebuild of the week combo for a given year. RefreshWeekComboLater queues it
		/// with SwingUtilities.invokeLater, so it runs on the event thread after the current event
		/// finishes.
		/// </summary>
		internal class YearComboRefresher : Object, Runnable
		{
			internal int targetYear;

			internal DateRangePanel owner;

			internal YearComboRefresher(DateRangePanel owner, int year)
			{
				this.owner = owner;
				this.targetYear = year;
			}

			public virtual void run()
			{
				// Raises the listener's updating flag so the item events fired by setModel and
				// setSelectedIndex below are ignored instead of recalculating the range. The
				// finally block lowers the flag again even if the rebuild throws.
				ControlChangeListener.SetUpdating(DateRangePanel.GetControlListener(this.owner), true);
				try
				{
					// Index and popup state are read before the model is replaced so both can be
					// restored afterwards.
					int selectedIndex = DateRangePanel.GetWeekCombo(this.owner).getSelectedIndex();
					bool popupVisible = DateRangePanel.GetWeekCombo(this.owner).isPopupVisible();
					DateRangePanel.GetWeekCombo(this.owner).setModel(new DefaultComboBoxModel(DatePromptFactory.GetWeeksInYear(this.targetYear)));
					// Clamps the old index to the new item count: index 52 carried into a year
					// whose list has 52 entries becomes min(52, 51) = 51.
					DateRangePanel.GetWeekCombo(this.owner).setSelectedIndex(Math.min(selectedIndex, DateRangePanel.GetWeekCombo(this.owner).getItemCount() - 1));
					DateRangePanel.GetWeekCombo(this.owner).setPopupVisible(popupVisible);
					DateRangePanel.GetWeekCombo(this.owner).repaint();
				}
				finally
				{
					ControlChangeListener.SetUpdating(DateRangePanel.GetControlListener(this.owner), false);
				}
			}
		}

		/// <summary>
		/// Shared listener for every input control. While updating is true, item, action and
		/// document events are ignored, so code that sets controls itself raises the flag first to
		/// stop those changes from cascading. focusLost does not consult the flag.
		/// </summary>
		internal class ControlChangeListener : Object, ActionListener, EventListener, FocusListener, ItemListener, DocumentListener
		{
			private bool updating;

			internal DateRangePanel owner;

			/// <summary>
			/// Static setter used by the refresher and by panel methods around programmatic
			/// updates; it returns the value it stored.
			/// </summary>
			internal static bool SetUpdating(ControlChangeListener listener, bool value)
			{
				listener.updating = value;
				return value;
			}

			internal ControlChangeListener(DateRangePanel owner)
			{
				this.owner = owner;
				this.updating = false;
			}

			/// <summary>
			/// Selects the radio registered in radioByControl for the event source, so touching a
			/// combo switches to that combo's mode; doClick fires the radio's action event. The
			/// year combo then asks for focus back for its editable field.
			/// </summary>
			private void SelectRadioFor(AWTEvent awte)
			{
				Component key = (Component)awte.getSource();
				JRadioButton jRadioButton = (JRadioButton)DateRangePanel.GetRadioMap(this.owner).@get(key);
				if (jRadioButton != null && !jRadioButton.isSelected())
				{
					jRadioButton.doClick();
				}
				if (key == DateRangePanel.GetYearCombo(this.owner))
				{
					DateRangePanel.GetYearCombo(this.owner).requestFocusInWindow();
				}
			}

			/// <summary>
			/// Recalculates and refreshes with the flag raised, then selects the owning radio.
			/// Because the flag is still set at that point, the action event raised by doClick
			/// returns early in actionPerformed.
			/// </summary>
			public virtual void itemStateChanged(ItemEvent ev)
			{
				if (this.updating)
				{
					return;
				}
				this.updating = true;
				DateRangePanel.RecalculateRange(this.owner);
				DateRangePanel.RefreshSummary(this.owner);
				this.SelectRadioFor(ev);
				this.updating = false;
			}

			/// <summary>
			/// Handles clicks on the five radios, the only components this listener is added to as
			/// an ActionListener. For the quarter, month and week radios the year panel is first
			/// moved next to that row. The range is then recalculated in the new mode, both dates
			/// are re-checked for seconds, and the texts are refreshed.
			/// </summary>
			public virtual void actionPerformed(ActionEvent ev)
			{
				if (this.updating)
				{
					return;
				}
				this.SelectRadioFor(ev);
				object source = ev.getSource();
				if (source == DateRangePanel.GetCalWeekRadio(this.owner) || source == DateRangePanel.GetFromToRadio(this.owner) || source == DateRangePanel.GetMonthRadio(this.owner) || source == DateRangePanel.GetPredefinedRadio(this.owner) || source == DateRangePanel.GetQuarterRadio(this.owner))
				{
					if (source == DateRangePanel.GetCalWeekRadio(this.owner) || source == DateRangePanel.GetMonthRadio(this.owner) || source == DateRangePanel.GetQuarterRadio(this.owner))
					{
						DateRangePanel.ResetWeekPanel(this.owner);
					}
					DateRangePanel.RecalculateRange(this.owner);
				}
				// SetDisplayDateFor skips null dates, which from/to mode produces when a field
				// does not parse.
				DateRangePanel.SetDisplayDateFor(this.owner, DateRangePanel.GetFromDate(this.owner));
				DateRangePanel.SetDisplayDateFor(this.owner, DateRangePanel.GetToDate(this.owner));
				DateRangePanel.RefreshSummary(this.owner);
			}

			public virtual void focusGained(FocusEvent arg0)
			{
			}

			/// <summary>
			/// Typed text takes effect here, when focus leaves either date field or the year
			/// editor: the range is recomputed and the summary rewritten. Unlike the other
			/// handlers, this one ignores the updating flag.
			/// </summary>
			public virtual void focusLost(FocusEvent arg0)
			{
				DateRangePanel.RecalculateRange(this.owner);
				DateRangePanel.RefreshSummary(this.owner);
			}

			/// <summary>
			/// Typing in a from/to field selects the from/to radio through the document-to-radio
			/// mapping. The range is not recalculated here, because the flag suppresses the radio's
			/// action event; that waits for focus loss or another event. The three document
			/// callbacks behave the same way.
			/// </summary>
			public virtual void changedUpdate(DocumentEvent e)
			{
				if (this.updating)
				{
					return;
				}
				this.updating = true;
				JRadioButton jRadioButton = (JRadioButton)DateRangePanel.GetRadioMap(this.owner).@get(e.getDocument());
				if (jRadioButton != null && !jRadioButton.isSelected())
				{
					jRadioButton.doClick();
				}
				this.updating = false;
			}

			public virtual void insertUpdate(DocumentEvent e)
			{
				if (this.updating)
				{
					return;
				}
				this.updating = true;
				JRadioButton jRadioButton = (JRadioButton)DateRangePanel.GetRadioMap(this.owner).@get(e.getDocument());
				if (jRadioButton != null && !jRadioButton.isSelected())
				{
					jRadioButton.doClick();
				}
				this.updating = false;
			}

			public virtual void removeUpdate(DocumentEvent e)
			{
				if (this.updating)
				{
					return;
				}
				this.updating = true;
				JRadioButton jRadioButton = (JRadioButton)DateRangePanel.GetRadioMap(this.owner).@get(e.getDocument());
				if (jRadioButton != null && !jRadioButton.isSelected())
				{
					jRadioButton.doClick();
				}
				this.updating = false;
			}
		}

		/// <summary>
		/// Transparent glass pane covering the dialog. Over an enabled text field, radio, combo or
		/// button, or while any combo popup is open, contains reports false, so Swing delivers the
		/// mouse event to the component underneath. Elsewhere in the panel the pane receives the
		/// event and forwards it to the radio of the row at that height.
		/// </summary>
		[System.Serializable]
		internal class ClickForwardPanel : JPanel, MouseListener, EventListener
		{
			/// <summary>
			/// Radio that received the forwarded press, so the matching release goes to the same
			/// radio even if the pointer has moved.
			/// </summary>
			private Component pressedComponent;

			internal DateRangePanel owner;

			public static void TriggerClassInit()
			{
			}

			/// <summary>
			/// Null layout: the pane has no children and only listens to its own mouse events.
			/// </summary>
			public ClickForwardPanel(DateRangePanel owner) : base(null)
			{
				this.owner = owner;
				this.setOpaque(false);
				this.addMouseListener(this);
			}

			/// <summary>
			/// Converts the pointer from glass-pane to panel coordinates and picks the first row
			/// whose bottom edge plus slack lies below it. The slack is 5 px for the quarter and
			/// month rows and 10 px for the week, predefined and range rows. E.g. with the quarter
			/// combo ending at y=30 and the month combo at y=60, a click at y=63 fails 63 &lt; 35
			/// and passes 63 &lt; 65, so the month radio gets it. Below the range panel nothing is
			/// dispatched and null is returned.
			/// </summary>
			private Component ForwardClick(MouseEvent me)
			{
				int x = me.getX();
				int y = me.getY();
				Point point = SwingUtilities.convertPoint(DateRangePanel.GetGlassPane(this.owner), x, y, this.owner);
				int quarterBottom = DateRangePanel.GetQuarterCombo(this.owner).getY() + DateRangePanel.GetQuarterCombo(this.owner).getHeight();
				int monthBottom = DateRangePanel.GetMonthCombo(this.owner).getY() + DateRangePanel.GetMonthCombo(this.owner).getHeight();
				int weekBottom = DateRangePanel.GetWeekCombo(this.owner).getY() + DateRangePanel.GetWeekCombo(this.owner).getHeight();
				int predefinedBottom = DateRangePanel.GetPredefinedCombo(this.owner).getY() + DateRangePanel.GetPredefinedCombo(this.owner).getHeight();
				int rangeBottom = DateRangePanel.GetRangePanel(this.owner).getY() + DateRangePanel.GetRangePanel(this.owner).getHeight();
				Component result = null;
				if (point.y < quarterBottom + 5)
				{
					// The event is re-created on the radio at (0,0), keeping the original id,
					// time, modifiers and click count, so the radio handles it as if it were
					// clicked directly.
					DateRangePanel.GetQuarterRadio(this.owner).dispatchEvent(new MouseEvent(DateRangePanel.GetQuarterRadio(this.owner), me.getID(), me.getWhen(), me.getModifiers(), 0, 0, me.getClickCount(), me.isPopupTrigger()));
					this.owner.repaint();
					result = DateRangePanel.GetQuarterRadio(this.owner);
				}
				else
				{
					if (point.y < monthBottom + 5)
					{
						DateRangePanel.GetMonthRadio(this.owner).dispatchEvent(new MouseEvent(DateRangePanel.GetMonthRadio(this.owner), me.getID(), me.getWhen(), me.getModifiers(), 0, 0, me.getClickCount(), me.isPopupTrigger()));
						this.owner.repaint();
						result = DateRangePanel.GetMonthRadio(this.owner);
					}
					else
					{
						if (point.y < weekBottom + 5 + 5)
						{
							DateRangePanel.GetCalWeekRadio(this.owner).dispatchEvent(new MouseEvent(DateRangePanel.GetCalWeekRadio(this.owner), me.getID(), me.getWhen(), me.getModifiers(), 0, 0, me.getClickCount(), me.isPopupTrigger()));
							this.owner.repaint();
							result = DateRangePanel.GetCalWeekRadio(this.owner);
						}
						else
						{
							if (point.y < predefinedBottom + 5 + 5)
							{
								DateRangePanel.GetPredefinedRadio(this.owner).dispatchEvent(new MouseEvent(DateRangePanel.GetPredefinedRadio(this.owner), me.getID(), me.getWhen(), me.getModifiers(), 0, 0, me.getClickCount(), me.isPopupTrigger()));
								this.owner.repaint();
								result = DateRangePanel.GetPredefinedRadio(this.owner);
							}
							else
							{
								if (point.y < rangeBottom + 5 + 5)
								{
									DateRangePanel.GetFromToRadio(this.owner).dispatchEvent(new MouseEvent(DateRangePanel.GetFromToRadio(this.owner), me.getID(), me.getWhen(), me.getModifiers(), 0, 0, me.getClickCount(), me.isPopupTrigger()));
									this.owner.repaint();
									result = DateRangePanel.GetFromToRadio(this.owner);
								}
							}
						}
					}
				}
				return result;
			}

			public override bool contains(int x, int y)
			{
				Point point = SwingUtilities.convertPoint(DateRangePanel.GetGlassPane(this.owner), x, y, this.owner);
				// Points outside the panel's own bounds are not claimed.
				if (point.x > this.owner.getWidth() || point.y > this.owner.getHeight() || point.y < 0 || point.x < 0)
				{
					return false;
				}
				Component deepestComponentAt = SwingUtilities.getDeepestComponentAt(this.owner, point.x, point.y);
				if ((deepestComponentAt is JTextField || deepestComponentAt is JRadioButton || deepestComponentAt is JComboBox || deepestComponentAt is JButton) && deepestComponentAt.isEnabled())
				{
					return false;
				}
				// An open popup must receive its own clicks, so the pane steps aside entirely
				// while any of the five combos shows one.
				if (DateRangePanel.GetWeekCombo(this.owner).isPopupVisible() || DateRangePanel.GetMonthCombo(this.owner).isPopupVisible() || DateRangePanel.GetPredefinedCombo(this.owner).isPopupVisible() || DateRangePanel.GetQuarterCombo(this.owner).isPopupVisible() || DateRangePanel.GetYearCombo(this.owner).isPopupVisible())
				{
					return false;
				}
				return base.contains(x, y);
			}

			public virtual void mouseClicked(MouseEvent e)
			{
				this.ForwardClick(e);
			}

			public virtual void mouseEntered(MouseEvent e)
			{
			}

			public virtual void mouseExited(MouseEvent e)
			{
			}

			public virtual void mousePressed(MouseEvent e)
			{
				// The press is forwarded and its target remembered for mouseReleased.
				this.pressedComponent = this.ForwardClick(e);
			}

			/// <summary>
			/// A release is first sent to the radio that got the press, so press and release reach
			/// the same button. It is then forwarded once more to whichever row lies under the
			/// pointer now.
			/// </summary>
			public virtual void mouseReleased(MouseEvent e)
			{
				if (this.pressedComponent != null)
				{
					int x = e.getX();
					int y = e.getY();
					Point point = SwingUtilities.convertPoint(DateRangePanel.GetGlassPane(this.owner), x, y, this.owner);
					this.pressedComponent.dispatchEvent(new MouseEvent(this.pressedComponent, e.getID(), e.getWhen(), e.getModifiers(), 0, 0, e.getClickCount(), e.isPopupTrigger()));
					this.pressedComponent = null;
				}
				this.ForwardClick(e);
			}

			protected ClickForwardPanel(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}

		private const long serialVersionUID = 2645751311064591L;

		/// <summary>
		/// Items of the quarter combo, shown as 1–4. CalculateRange uses the zero-based selected
		/// index, so index i starts at month i*3.
		/// </summary>
		private static Integer[] QuarterNumbers;

		/// <summary>
		/// Localized month names in Calendar.MONTH order, so the combo index equals the Calendar
		/// month value (0 for January).
		/// </summary>
		private static string[] MonthNames;

		/// <summary>
		/// Number of custom ranges placed at the top of the predefined combo. ApplyRangeValue adds
		/// it to every fixed index of a built-in entry.
		/// </summary>
		private int customValueCount;

		private PromptData promptData;

		/// <summary>
		/// Maps each combo, and each date field's Document, to the radio it belongs to.
		/// MoveYearPanel rewrites the year combo's entry whenever the year panel moves.
		/// </summary>
		private HashMap radioByControl;

		/// <summary>
		/// Prompt type reduced modulo 128. The values 9 and 15 change the formats, the date-field
		/// mode and how end dates are shifted.
		/// </summary>
		private int dateType;

		private JComboBox quarterCombo;

		private JComboBox monthCombo;

		private JComboBox weekCombo;

		private JComboBox yearCombo;

		private JComboBox predefinedCombo;

		private JRadioButton quarterRadio;

		private JRadioButton monthRadio;

		private JRadioButton calWeekRadio;

		private JRadioButton predefinedRadio;

		private JRadioButton fromToRadio;

		private JLabel fromLabel;

		private JLabel toLabel;

		private cytanor.viewer.widgets.DateField fromField;

		private JLabel dashLabel;

		private cytanor.viewer.widgets.DateField toField;

		private JLabel yearLabel;

		private JLabel summaryLabel;

		private JPanel yearPanel;

		private JPanel rangePanel;

		/// <summary>
		/// Scratch calendar shared by several methods. CalculateRange, UpdateDateTexts and
		/// GetSelectedYear save its time in millis and restore it before returning.
		/// </summary>
		private Calendar calendar;

		/// <summary>
		/// Format for the text in the date fields; it also parses what the user types in from/to
		/// mode.
		/// </summary>
		private Format editFormat;

		/// <summary>
		/// Format for the summary line. UpdateDisplayFormat replaces it with secondsDisplayFormat
		/// once a date with seconds appears.
		/// </summary>
		private Format displayFormat;

		private Format secondsDisplayFormat;

		private Date fromDate;

		/// <summary>
		/// In quarter, month and week modes this is the first instant after the range. For type 9
		/// the predefined and from/to modes also add one day, so it is exclusive there too: e.g.
		/// March is stored as March 1 to April 1.
		/// </summary>
		private Date toDate;

		private ControlChangeListener controlListener;

		private Component glassPane;

		/// <summary>
		/// Glass pane the dialog had before; removeNotify restores it.
		/// </summary>
		private Component previousGlassPane;

		private JDialog dialog;

		private CalendarSource calendarSource;

		public static void TriggerClassInit()
		{
		}

		/// <summary>
		/// Order matters here. The glass pane is swapped before InitializeComponents, whose
		/// RegisterControlMappings toggles both panes' visibility. ApplyRangeValue may then click
		/// radios to preselect a mode, and InitializeRange computes fromDate and toDate in that
		/// mode. SyncControlsFromRange needs those dates to set the year, quarter, month and week
		/// controls.
		/// </summary>
		internal DateRangePanel(JDialog dialog, PromptData promptData, CalendarSource source)
		{
			this.customValueCount = 0;
			this.radioByControl = new HashMap();
			this.quarterCombo = new JComboBox();
			this.monthCombo = new JComboBox();
			this.weekCombo = new JComboBox();
			this.yearCombo = new JComboBox();
			this.predefinedCombo = new JComboBox();
			this.quarterRadio = new JRadioButton();
			this.monthRadio = new JRadioButton();
			this.calWeekRadio = new JRadioButton();
			this.predefinedRadio = new JRadioButton();
			this.fromToRadio = new JRadioButton();
			this.fromLabel = new JLabel();
			this.toLabel = new JLabel();
			this.dashLabel = new JLabel();
			this.yearLabel = new JLabel();
			this.summaryLabel = new JLabel();
			this.yearPanel = new JPanel();
			this.rangePanel = new JPanel();
			this.calendar = Calendar.getInstance();
			this.controlListener = new ControlChangeListener(this);
			this.dialog = dialog;
			this.calendarSource = source;
			this.glassPane = new ClickForwardPanel(this);
			this.previousGlassPane = dialog.getGlassPane();
			dialog.setGlassPane(this.glassPane);
			this.promptData = promptData;
			this.dateType = promptData.getType() % 128;
			// Type 9 gets LONG date-only formats. Other types get a LONG date with a SHORT time,
			// or a MEDIUM time for the seconds variant.
			if (this.dateType == 9)
			{
				this.displayFormat = DateFormat.getDateInstance(1);
				this.secondsDisplayFormat = DateFormat.getDateInstance(1);
				this.editFormat = PromptValue.DateChoiceFormat;
			}
			else
			{
				this.displayFormat = DateFormat.getDateTimeInstance(1, 3);
				this.secondsDisplayFormat = DateFormat.getDateTimeInstance(1, 2);
				// editFormat is a shared static chooser. The next line sets its fallback to the
				// no-seconds format, and that change is seen by every other user of that static.
				this.editFormat = PromptValue.DateTimeChoiceFormat;
				((FormatChooser)PromptValue.DateTimeChoiceFormat).SetFallback(PromptValue.DateTimeNoSecondsFormat);
			}
			this.InitializeComponents();
			this.ApplyRangeValue((RangePromptValue)promptData.getPromptValueObject());
			this.InitializeRange();
			this.SyncControlsFromRange();
			// Outside week mode the week combo gets a default week, so switching to week mode
			// later starts there.
			if (this.GetSelectedMode() != 2)
			{
				this.SelectDefaultWeek();
			}
		}

		/// <summary>
		/// Builds all controls, registers the control-to-radio mappings, fills the combos and lays
		/// everything out on a GridBagLayout. Radios go in column 0 and their combos from column 3
		/// on. Item, focus and action listeners are attached last, so filling models and selecting
		/// defaults here triggers no range calculation.
		/// </summary>
		private void InitializeComponents()
		{
			this.fromField = new cytanor.viewer.widgets.DateField(this.dateType == 15);
			this.fromField.setName("daterange.dfFrom");
			this.toField = new cytanor.viewer.widgets.DateField(this.dateType == 15);
			this.toField.setName("daterange.dfTo");
			this.toField.setFocusLostBehavior(3);
			this.fromField.setFocusLostBehavior(3);
			new RealtimeValidationPopup(this.toField, null, this.dateType, false);
			new RealtimeValidationPopup(this.fromField, null, this.dateType, false);
			this.RegisterControlMappings();
			// The week list starts with the current year's weeks; SyncControlsFromRange and
			// ApplyRangeValue rebuild it for the range's year.
			int year = this.calendar.@get(Calendar.YEAR);
			this.weekCombo.setModel(new DefaultComboBoxModel(DatePromptFactory.GetWeeksInYear(year)));
			this.weekCombo.setEditable(false);
			this.monthCombo.setModel(new DefaultComboBoxModel(DateRangePanel.MonthNames));
			this.monthCombo.setEditable(false);
			this.quarterCombo.setModel(new DefaultComboBoxModel(DateRangePanel.QuarterNumbers));
			this.quarterCombo.setEditable(false);
			this.yearCombo.setName("cmbYear");
			// The combo is editable, so any year can be typed; GetSelectedYear parses what is
			// typed.
			this.yearCombo.setModel(new DefaultComboBoxModel(DatePromptFactory.GetRecentYears(8)));
			this.yearCombo.setEditable(true);
			// Custom ranges come first and the built-in prompts follow, so built-in entry k sits
			// at index k + customValueCount.
			Vector vector = new Vector();
			this.CollectCustomValues(vector);
			bool hasCustomValues = vector.size() > 0;
			this.customValueCount = vector.size();
			vector.addAll(DatePromptFactory.BuildDatePrompts(this.dateType));
			this.predefinedCombo.setModel(new DefaultComboBoxModel(vector));
			this.predefinedCombo.setName("cmbPredefined");
			this.predefinedCombo.setEditable(false);
			// With no custom values, built-in entry 4 is preselected. With some,
			// DefaultComboBoxModel's initial selection of the first element stays on the first
			// custom range.
			if (!hasCustomValues)
			{
				this.predefinedCombo.setSelectedIndex(4);
			}
			this.calWeekRadio.setText(cytanor.viewer.i18n.Messages.getMsg("prompt.calweek"));
			this.calWeekRadio.setName("daterange.radioCalWeek");
			this.monthRadio.setText(cytanor.viewer.i18n.Messages.getMsg("prompt.month"));
			this.monthRadio.setName("daterange.radioMonth");
			this.quarterRadio.setText(cytanor.viewer.i18n.Messages.getMsg("prompt.quarter"));
			this.quarterRadio.setName("daterange.radioQuarter");
			this.predefinedRadio.setText(cytanor.viewer.i18n.Messages.getMsg("prompt.predefined"));
			this.predefinedRadio.setName("daterange.radioPredefined");
			this.fromToRadio.setText(cytanor.viewer.i18n.Messages.getMsg("prompt.fromto"));
			this.fromToRadio.setName("daterange.radioFromTo");
			ButtonGroup buttonGroup = new ButtonGroup();
			buttonGroup.add(this.calWeekRadio);
			buttonGroup.add(this.monthRadio);
			buttonGroup.add(this.quarterRadio);
			buttonGroup.add(this.predefinedRadio);
			buttonGroup.add(this.fromToRadio);
			// Predefined is the starting mode; ApplyRangeValue may switch it.
			this.predefinedRadio.setSelected(true);
			this.yearLabel.setText(cytanor.viewer.i18n.Messages.getMsg("prompt.year"));
			this.fromLabel.setText(cytanor.viewer.i18n.Messages.getMsg("prompt.from"));
			this.toLabel.setText(cytanor.viewer.i18n.Messages.getMsg("prompt.to"));
			this.dashLabel.setText("-");
			// Anchor 17 is WEST and fill 1 is BOTH. This one constraint object is reused and
			// changed for every add below, so each field keeps its last value until it is set
			// again.
			GridBagConstraints gridBagConstraints = new GridBagConstraints(0, 0, 1, 1, 1.0, 1.0, 17, 1, new Insets(0, 5, 0, 5), 0, 0);
			this.yearPanel.setLayout(new GridBagLayout());
			this.yearPanel.add(this.yearLabel, gridBagConstraints);
			gridBagConstraints.gridx++;
			this.yearPanel.add(this.yearCombo, gridBagConstraints);
			gridBagConstraints.insets = new Insets(5, 5, 5, 5);
			this.summaryLabel.setText(" ");
			this.summaryLabel.setHorizontalAlignment(0);
			this.summaryLabel.setBorder(BorderFactory.createEmptyBorder(5, 5, 5, 5));
			// Wrapper for the from/to radio, later placed in column 0 spanning two rows.
			JPanel jPanel = new JPanel(new GridBagLayout());
			gridBagConstraints.gridx = 0;
			gridBagConstraints.insets = new Insets(0, 0, 0, 0);
			jPanel.add(this.fromToRadio, gridBagConstraints);
			this.rangePanel.setLayout(new GridBagLayout());
			gridBagConstraints.insets = new Insets(0, 0, 0, 5);
			gridBagConstraints.weightx = 1.0;
			this.rangePanel.add(this.fromField, gridBagConstraints);
			gridBagConstraints.insets = new Insets(0, 5, 0, 5);
			gridBagConstraints.gridx++;
			gridBagConstraints.weightx = 0.0;
			this.rangePanel.add(this.dashLabel, gridBagConstraints);
			gridBagConstraints.insets = new Insets(0, 5, 0, 0);
			gridBagConstraints.gridx++;
			gridBagConstraints.weightx = 1.0;
			this.rangePanel.add(this.toField, gridBagConstraints);
			this.setLayout(new GridBagLayout());
			gridBagConstraints.gridx = 0;
			gridBagConstraints.gridy = 0;
			gridBagConstraints.gridwidth = 3;
			gridBagConstraints.weightx = 0.0;
			gridBagConstraints.insets = new Insets(5, 5, 5, 5);
			this.add(this.quarterRadio, gridBagConstraints);
			gridBagConstraints.gridy++;
			this.add(this.monthRadio, gridBagConstraints);
			gridBagConstraints.gridy++;
			this.add(this.calWeekRadio, gridBagConstraints);
			gridBagConstraints.gridy++;
			// Separators span five columns, across both the radio and combo columns.
			gridBagConstraints.gridwidth = 5;
			this.add(new cytanor.viewer.widgets.SectionHeader(), gridBagConstraints);
			gridBagConstraints.gridy++;
			gridBagConstraints.gridwidth = 3;
			this.add(this.predefinedRadio, gridBagConstraints);
			gridBagConstraints.gridy++;
			gridBagConstraints.gridwidth = 5;
			this.add(new cytanor.viewer.widgets.SectionHeader(), gridBagConstraints);
			gridBagConstraints.gridy++;
			gridBagConstraints.gridwidth = 1;
			gridBagConstraints.gridheight = 2;
			gridBagConstraints.insets = new Insets(5, 5, 5, 0);
			this.add(jPanel, gridBagConstraints);
			gridBagConstraints.insets = new Insets(5, 5, 5, 5);
			gridBagConstraints.gridheight = 1;
			gridBagConstraints.gridy += 2;
			gridBagConstraints.gridwidth = 5;
			this.add(new cytanor.viewer.widgets.SectionHeader(), gridBagConstraints);
			gridBagConstraints.gridy++;
			this.add(this.summaryLabel, gridBagConstraints);
			gridBagConstraints.gridwidth = 1;
			// gridx was 0, so it becomes 3 for the combo column, and gridy restarts at 0 so each
			// combo lines up with its radio.
			gridBagConstraints.gridx += 3;
			gridBagConstraints.insets = new Insets(5, 5, 5, 5);
			gridBagConstraints.gridheight = 1;
			gridBagConstraints.gridwidth = 1;
			gridBagConstraints.anchor = 17;
			gridBagConstraints.weightx = 1.0;
			gridBagConstraints.weighty = 1.0;
			gridBagConstraints.fill = 1;
			gridBagConstraints.gridy = 0;
			this.add(this.quarterCombo, gridBagConstraints);
			gridBagConstraints.gridy++;
			this.add(this.monthCombo, gridBagConstraints);
			gridBagConstraints.gridy++;
			this.add(this.weekCombo, gridBagConstraints);
			// Rows skip the separators: week combo at row 2, predefined combo at row 4, range
			// panel at row 6 beside the from/to wrapper.
			gridBagConstraints.gridy += 2;
			gridBagConstraints.gridwidth = 2;
			this.add(this.predefinedCombo, gridBagConstraints);
			gridBagConstraints.gridy += 2;
			this.add(this.rangePanel, gridBagConstraints);
			// The year panel starts in column 4 of the month row, matching the
			// yearCombo-to-monthRadio mapping from RegisterControlMappings.
			gridBagConstraints.gridx++;
			gridBagConstraints.gridy = 1;
			gridBagConstraints.gridwidth = 1;
			this.add(this.yearPanel, gridBagConstraints);
			this.weekCombo.addItemListener(this.controlListener);
			this.monthCombo.addItemListener(this.controlListener);
			this.quarterCombo.addItemListener(this.controlListener);
			this.predefinedCombo.addItemListener(this.controlListener);
			this.yearCombo.addItemListener(this.controlListener);
			this.fromField.addFocusListener(this.controlListener);
			this.toField.addFocusListener(this.controlListener);
			// The year editor's focus loss also triggers recalculation, so a typed year takes
			// effect when focus leaves the editor.
			this.yearCombo.getEditor().getEditorComponent().addFocusListener(this.controlListener);
			this.calWeekRadio.addActionListener(this.controlListener);
			this.monthRadio.addActionListener(this.controlListener);
			this.quarterRadio.addActionListener(this.controlListener);
			this.predefinedRadio.addActionListener(this.controlListener);
			this.fromToRadio.addActionListener(this.controlListener);
		}

		/// <summary>
		/// Builds a RangePromptValue from the current dates with an empty label. The end is passed
		/// as stored, so for type 9 it is the exclusive day, which GetTitle moves back by one.
		/// </summary>
		public virtual RangePromptValue GetRangePrompt()
		{
			return DatePromptFactory.CreateRangePrompt("", this.fromDate, this.toDate, this.dateType);
		}

		/// <summary>
		/// Index WEEK_OF_YEAR - 2 selects the week before the current one, since entry i is week i
		/// + 1: in week 10 it selects index 8, which is week 9. In week 1 the index is -1, which
		/// JComboBox treats as clearing the selection. The flag is raised so the selection does not
		/// recalculate the range.
		/// </summary>
		private void SelectDefaultWeek()
		{
			int weekIndex = this.calendarSource.GetCalendar().@get(Calendar.WEEK_OF_YEAR) - 2;
			ControlChangeListener.SetUpdating(this.controlListener, true);
			try
			{
				this.weekCombo.setSelectedIndex(weekIndex);
			}
			finally
			{
				ControlChangeListener.SetUpdating(this.controlListener, false);
			}
		}

		/// <summary>
		/// Besides the mappings, this shows the panel's glass pane and hides the previous one.
		/// Document events carry the document rather than the field, so the Document keys are what
		/// let them find the from/to radio.
		/// </summary>
		private void RegisterControlMappings()
		{
			this.previousGlassPane.setVisible(false);
			this.glassPane.setVisible(true);
			this.glassPane.repaint();
			this.radioByControl.put(this.weekCombo, this.calWeekRadio);
			this.radioByControl.put(this.monthCombo, this.monthRadio);
			this.radioByControl.put(this.quarterCombo, this.quarterRadio);
			this.radioByControl.put(this.predefinedCombo, this.predefinedRadio);
			this.radioByControl.put(this.yearCombo, this.monthRadio);
			this.radioByControl.put(this.fromField.getDocument(), this.fromToRadio);
			this.radioByControl.put(this.toField.getDocument(), this.fromToRadio);
			this.fromField.getDocument().addDocumentListener(this.controlListener);
			this.toField.getDocument().addDocumentListener(this.controlListener);
		}

		private void InitializeRange()
		{
			// Clears the time of day on the scratch calendar before the first calculation.
			DatePromptFactory.ClearTimeOfDay(this.calendar);
			this.CalculateRange();
		}

		/// <summary>
		/// Derives the year, the quarter (month / 3, e.g. August = 7 gives 2) and a zero-based week
		/// index from fromDate. The flag is raised so setting the controls triggers nothing.
		/// </summary>
		private void SyncControlsFromRange()
		{
			ControlChangeListener.SetUpdating(this.controlListener, true);
			try
			{
				this.calendar.setTime(this.fromDate);
				int year = this.calendar.@get(Calendar.YEAR);
				int month = this.calendar.@get(Calendar.MONTH);
				int quarter = month / 3;
				int week = this.calendar.@get(Calendar.WEEK_OF_YEAR) - 1;
				this.calendar.setTime(this.toDate);
				// A fromDate whose week index is 0 takes its year from toDate instead, which
				// covers a week 1 that begins in December.
				int selectedYear = (week != 0) ? year : this.calendar.@get(Calendar.YEAR);
				this.yearCombo.setSelectedItem(new Integer(selectedYear));
				this.quarterCombo.setSelectedIndex(quarter);
				this.monthCombo.setSelectedIndex(month);
				this.weekCombo.setModel(new DefaultComboBoxModel(DatePromptFactory.GetWeeksInYear(selectedYear)));
				// A week index beyond the rebuilt list falls back to 0.
				if (week >= this.weekCombo.getModel().getSize())
				{
					week = 0;
				}
				this.weekCombo.setSelectedIndex(week);
				this.UpdateDateTexts();
			}
			finally
			{
				ControlChangeListener.SetUpdating(this.controlListener, false);
			}
		}

		/// <summary>
		/// Writes the edit texts into the fields and "from - to" into the summary. When either date
		/// is null, the summary becomes a single space. The scratch calendar is restored at the
		/// end.
		/// </summary>
		private void UpdateDateTexts()
		{
			ControlChangeListener.SetUpdating(this.controlListener, true);
			try
			{
				long timeInMillis = this.calendar.getTimeInMillis();
				string fromText = null;
				string toText = null;
				if (this.fromDate != null)
				{
					string fromEditText = this.editFormat.format(this.fromDate);
					fromText = this.displayFormat.format(this.fromDate);
					this.fromField.setText(fromEditText);
				}
				if (this.toDate != null)
				{
					Date date = this.toDate;
					this.calendar.setTime(this.toDate);
					// For type 9 the stored end is exclusive, so one day is subtracted for
					// display: an end of April 1 shows as March 31.
					if (this.dateType == 9)
					{
						this.calendar.@add(Calendar.DAY_OF_YEAR, -1);
						date = this.calendar.getTime();
					}
					string toEditText = this.editFormat.format(date);
					toText = this.displayFormat.format(date);
					this.toField.setText(toEditText);
				}
				if (fromText == null || toText == null)
				{
					this.summaryLabel.setText(" ");
				}
				else
				{
					this.summaryLabel.setText(fromText + " - " + toText);
				}
				this.calendar.setTimeInMillis(timeInMillis);
			}
			finally
			{
				ControlChangeListener.SetUpdating(this.controlListener, false);
			}
		}

		/// <summary>
		/// Maps the selected radio to the mode code used across the class: 0 quarter, 1 month, 2
		/// week, 3 predefined, 4 from/to, and 5 when none is selected.
		/// </summary>
		private int GetSelectedMode()
		{
			if (this.calWeekRadio.isSelected())
			{
				return 2;
			}
			if (this.fromToRadio.isSelected())
			{
				return 4;
			}
			if (this.monthRadio.isSelected())
			{
				return 1;
			}
			if (this.predefinedRadio.isSelected())
			{
				return 3;
			}
			if (this.quarterRadio.isSelected())
			{
				return 0;
			}
			return 5;
		}

		/// <summary>
		/// For modes 0–2, moves the year panel to column 4 of the quarter, month or week row and
		/// points the year combo's mapping at that row's radio. In other modes the panel is
		/// re-added at row 0 with no mapping, so editing the year then selects no radio.
		/// </summary>
		private void MoveYearPanel()
		{
			int mode = this.GetSelectedMode();
			this.remove(this.yearPanel);
			this.radioByControl.remove(this.yearCombo);
			GridBagConstraints gridBagConstraints = new GridBagConstraints(4, 0, 1, 1, 1.0, 1.0, 17, 1, new Insets(5, 5, 5, 5), 0, 0);
			if (mode == 0)
			{
				gridBagConstraints.gridy = 0;
				this.radioByControl.put(this.yearCombo, this.quarterRadio);
			}
			else
			{
				if (mode == 1)
				{
					gridBagConstraints.gridy = 1;
					this.radioByControl.put(this.yearCombo, this.monthRadio);
				}
				else
				{
					if (mode == 2)
					{
						gridBagConstraints.gridy = 2;
						this.radioByControl.put(this.yearCombo, this.calWeekRadio);
					}
				}
			}
			this.add(this.yearPanel, gridBagConstraints);
			this.revalidate();
		}

		/// <summary>
		/// Computes fromDate and toDate for the current mode on the scratch calendar. It then
		/// restores the calendar and switches the display format if either date has seconds. Except
		/// in from/to mode, the time of day is cleared first, so ranges start at midnight.
		/// </summary>
		private void CalculateRange()
		{
			int mode = this.GetSelectedMode();
			long timeInMillis = this.calendar.getTimeInMillis();
			if (mode != 4)
			{
				DatePromptFactory.ClearTimeOfDay(this.calendar);
			}
			switch (mode)
			{
				// Quarter index 1 sets month 3 (April), day 1: fromDate is April 1, and three
				// months later, July 1, is the exclusive end.
				case 0:
				{
					int year = this.GetSelectedYear();
					this.calendar.@set(Calendar.YEAR, year);
					// The week combo is rebuilt for this year once the current event has finished.
					this.RefreshWeekComboLater(year);
					int quarterIndex = this.quarterCombo.getSelectedIndex();
					this.calendar.@set(Calendar.DAY_OF_MONTH, 1);
					this.calendar.@set(Calendar.MONTH, quarterIndex * 3);
					this.fromDate = this.calendar.getTime();
					this.calendar.@add(Calendar.MONTH, 3);
					this.calendar.@set(Calendar.DAY_OF_MONTH, 1);
					this.toDate = this.calendar.getTime();
					break;
				}
				// Month index 1 (February) gives February 1 to March 1.
				case 1:
				{
					int year = this.GetSelectedYear();
					this.calendar.@set(Calendar.YEAR, year);
					this.RefreshWeekComboLater(year);
					int monthIndex = this.monthCombo.getSelectedIndex();
					this.calendar.@set(Calendar.DAY_OF_MONTH, 1);
					this.calendar.@set(Calendar.MONTH, monthIndex);
					this.fromDate = this.calendar.getTime();
					this.calendar.@add(Calendar.MONTH, 1);
					this.toDate = this.calendar.getTime();
					break;
				}
				// Entry index i is week i + 1. The calendar moves to the first day of that week,
				// and toDate is seven days later.
				case 2:
				{
					int year = this.GetSelectedYear();
					this.calendar.@set(Calendar.YEAR, year);
					this.RefreshWeekComboLater(year);
					int week = this.weekCombo.getSelectedIndex() + 1;
					this.calendar.@set(Calendar.DAY_OF_WEEK, this.calendar.getFirstDayOfWeek());
					this.calendar.@set(Calendar.WEEK_OF_YEAR, week);
					this.fromDate = this.calendar.getTime();
					this.calendar.@add(Calendar.DAY_OF_YEAR, 7);
					this.toDate = this.calendar.getTime();
					break;
				}
				// Takes the selected entry's calendars. For type 9 the end moves one day forward,
				// so toDate is exclusive as in the other modes.
				case 3:
				{
					RangePromptValue rangePromptValue = (RangePromptValue)this.predefinedCombo.getSelectedItem();
					Calendar start = (Calendar)rangePromptValue.getStartValue().getValue();
					this.fromDate = start.getTime();
					Calendar end = (Calendar)rangePromptValue.getEndValue().getValue();
					this.toDate = end.getTime();
					if (this.dateType == 9)
					{
						this.calendar.setTime(this.toDate);
						this.calendar.@add(Calendar.DAY_OF_YEAR, 1);
						this.toDate = this.calendar.getTime();
					}
					break;
				}
				// Unparseable text gives a null date, which makes ValidateRange report an invalid
				// value. For type 9 the typed end moves one day forward, e.g. a typed March 31 is
				// stored as April 1.
				case 4:
				{
					string fromText = this.fromField.getText();
					this.fromDate = this.ParseDate(fromText);
					string toText = this.toField.getText();
					Date date = this.ParseDate(toText);
					if (date != null)
					{
						this.calendar.setTime(date);
						if (date != null && this.dateType == 9)
						{
							this.calendar.@add(Calendar.DAY_OF_YEAR, 1);
						}
						this.toDate = this.calendar.getTime();
					}
					else
					{
						this.toDate = null;
					}
					break;
				}
			}
			this.calendar.setTimeInMillis(timeInMillis);
			if (this.fromDate != null)
			{
				this.UpdateDisplayFormat(this.fromDate);
			}
			if (this.toDate != null)
			{
				this.UpdateDisplayFormat(this.toDate);
			}
		}

		/// <summary>
		/// Reads the editor's item because the combo is editable and a typed value may not be
		/// selected yet. The item is an Integer when chosen from the list and a String when typed.
		/// </summary>
		private int GetSelectedYear()
		{
			object item = this.yearCombo.getEditor().getItem();
			if (item is Integer)
			{
				int year = ((Integer)item).intValue();
				if (year >= 1)
				{
					return year;
				}
			}
			else
			{
				if (item is string)
				{
					try
					{
						int parsedYear = Integer.valueOf((string)item).intValue();
						if (parsedYear >= 1)
						{
							return parsedYear;
						}
					}
					catch (NumberFormatException)
					{
					}
				}
			}
			// Values below 1 and unparseable text such as "abc" fall back to fromDate's year,
			// which is also written back into the combo.
			long timeInMillis = this.calendar.getTimeInMillis();
			this.calendar.setTime(this.fromDate);
			int fallbackYear = this.calendar.@get(Calendar.YEAR);
			this.yearCombo.setSelectedItem(new Integer(fallbackYear));
			this.calendar.setTimeInMillis(timeInMillis);
			return fallbackYear;
		}

		/// <summary>
		/// Returns null when the range is usable, otherwise a localized message. A missing date
		/// gives the invalid-value message, and unless fromDate is strictly before toDate the
		/// must-be-higher message is returned (so equal dates fail). An end outside promptData's
		/// limits gives the limits message plus the prompt's explanation. The end checked is the
		/// stored toDate, which is exclusive for type 9.
		/// </summary>
		public virtual string ValidateRange()
		{
			if (this.fromDate == null || this.toDate == null)
			{
				string msg = "prompt.invalid_value";
				return cytanor.viewer.i18n.Messages.getMsg(msg);
			}
			if (this.fromDate.before(this.toDate))
			{
				Calendar start = this.calendarSource.GetCalendar();
				start.setTime(this.fromDate);
				if (!this.promptData.withinLimits(new SinglePromptValue(start, "", this.dateType)))
				{
					return cytanor.viewer.i18n.Messages.getMsg("prompt.isnt_within_limits") + this.promptData.getRangeExplanationMsg();
				}
				Calendar end = this.calendarSource.GetCalendar();
				end.setTime(this.toDate);
				if (!this.promptData.withinLimits(new SinglePromptValue(end, "", this.dateType)))
				{
					return cytanor.viewer.i18n.Messages.getMsg("prompt.isnt_within_limits") + this.promptData.getRangeExplanationMsg();
				}
				return null;
			}
			else
			{
				string msg = "prompt.upperMustBeHigher";
				return cytanor.viewer.i18n.Messages.getMsg(msg);
			}
		}

		/// <summary>
		/// Preselects the mode and entry that match an incoming range by testing, in order, whole
		/// month, whole quarter, whole week, whole year and year to date. Each test shifts end
		/// temporarily and shifts it back when it fails. A null value leaves the defaults
		/// untouched.
		/// </summary>
		internal virtual void ApplyRangeValue(RangePromptValue rpv)
		{
			if (rpv == null)
			{
				return;
			}
			Calendar start = this.calendarSource.GetCalendar();
			Calendar end = this.calendarSource.GetCalendar();
			Calendar today = this.calendarSource.GetCalendar();
			start.setTime(((Calendar)rpv.getStartValue().getValue()).getTime());
			end.setTime(((Calendar)rpv.getEndValue().getValue()).getTime());
			this.fromDate = start.getTime();
			this.toDate = end.getTime();
			// For type 15 the end moves back one millisecond before its fields are read, so an end
			// at midnight of the next day reads as the previous day.
			if (this.dateType == 15)
			{
				end.@add(Calendar.MILLISECOND, -1);
			}
			int startDay = start.@get(Calendar.DAY_OF_MONTH);
			int startDayOfWeek = start.@get(Calendar.DAY_OF_WEEK);
			int startWeek = start.@get(Calendar.WEEK_OF_YEAR);
			int startMonth = start.@get(Calendar.MONTH);
			int startYear = start.@get(Calendar.YEAR);
			int endWeek = end.@get(Calendar.WEEK_OF_YEAR);
			int endMonth = end.@get(Calendar.MONTH);
			int endYear = end.@get(Calendar.YEAR);
			int endDay = end.@get(Calendar.DAY_OF_MONTH);
			this.weekCombo.setModel(new DefaultComboBoxModel(DatePromptFactory.GetWeeksInYear(endYear)));
			// Whole month: the start is day 1, one day after the end is again day 1, and start and
			// end share month and year; e.g. March 1–31 rolls to April 1. The current month
			// selects built-in entry 3, and any other month except the previous one uses the month
			// radio.
			if (startDay == 1)
			{
				end.@add(Calendar.DAY_OF_MONTH, 1);
				if (end.@get(Calendar.DAY_OF_MONTH) == 1 && startMonth == endMonth && startYear == endYear)
				{
					if (endMonth == today.@get(Calendar.MONTH) && endYear == today.@get(Calendar.YEAR))
					{
						this.predefinedRadio.doClick();
						this.predefinedCombo.setSelectedIndex(3 + this.customValueCount);
					}
					else if (endMonth == (today.@get(Calendar.MONTH) + 11) % 12 && (endYear == today.@get(Calendar.YEAR) || (today.@get(Calendar.MONTH) == Calendar.JANUARY && endYear == today.@get(Calendar.YEAR) - 1)))
					{
						// (today month + 11) % 12 is the previous month with wrap-around: January
						// (0) gives 11, December. In January an end year one below the current
						// year also counts, and the match selects built-in entry 4.
						this.predefinedRadio.doClick();
						this.predefinedCombo.setSelectedIndex(4 + this.customValueCount);
					}
					else
					{
						this.monthRadio.doClick();
						this.monthCombo.setSelectedIndex(startMonth);
						this.yearCombo.setSelectedItem(new Integer(startYear));
					}
					// Recalculates and refreshes here because this path returns before the later
					// tests.
					this.CalculateRange();
					this.UpdateDateTexts();
					return;
				}
				end.@add(Calendar.DAY_OF_MONTH, -1);
			}
			// Whole quarter: the start is day 1 of a quarter's first month and the end is the last
			// day of the month two later, in the same year. E.g. April 1–June 30 gives quarter
			// index 1. This path returns without recalculating; the constructor's InitializeRange
			// does that afterwards.
			if (startDay == 1)
			{
				if (startMonth % 3 == 0)
				{
					end.@add(Calendar.DAY_OF_MONTH, 1);
					if (end.@get(Calendar.DAY_OF_MONTH) == 1 && startMonth + 2 == endMonth && startYear == endYear)
					{
						int selectedIndex = startMonth / 3;
						this.quarterRadio.doClick();
						this.quarterCombo.setSelectedIndex(selectedIndex);
						this.yearCombo.setSelectedItem(new Integer(startYear));
						return;
					}
					end.@add(Calendar.DAY_OF_MONTH, -1);
				}
			}
			// Whole week: the start falls on the calendar's first day of the week, and one day
			// after the end is again a first day with the same week number. weekYear takes the
			// end's year for week 1, since week 1 can begin in December.
			if (startDayOfWeek == start.getFirstDayOfWeek())
			{
				end.@add(Calendar.DAY_OF_MONTH, 1);
				if (end.@get(Calendar.DAY_OF_WEEK) == start.getFirstDayOfWeek() && startWeek == endWeek)
				{
					end.@add(Calendar.DAY_OF_MONTH, -7);
					int weekYear = (startWeek != 1) ? startYear : endYear;
					if (weekYear == today.@get(Calendar.YEAR))
					{
						// The current week of the current year selects built-in entry 5.
						if (startWeek == today.@get(Calendar.WEEK_OF_YEAR))
						{
							this.predefinedRadio.doClick();
							this.predefinedCombo.setSelectedIndex(5 + this.customValueCount);
						}
						else if (startWeek == (today.@get(Calendar.WEEK_OF_YEAR) + today.getActualMaximum(Calendar.WEEK_OF_YEAR) - 1) % today.getActualMaximum(Calendar.WEEK_OF_YEAR))
						{
							// The previous week wraps through the year's maximum week count: in
							// week 10 of a 52-week year, (10 + 52 - 1) % 52 = 9. A match selects
							// built-in entry 6.
							this.predefinedRadio.doClick();
							this.predefinedCombo.setSelectedIndex(6 + this.customValueCount);
						}
						else
						{
							this.calWeekRadio.doClick();
							this.weekCombo.setSelectedIndex(startWeek - 1);
							this.yearCombo.setSelectedItem(new Integer(weekYear));
							return;
						}
					}
					else
					{
						if (end.@get(Calendar.YEAR) == startYear)
						{
							this.calWeekRadio.doClick();
							this.weekCombo.setSelectedIndex(startWeek - 1);
							this.yearCombo.setSelectedItem(new Integer(weekYear));
							return;
						}
					}
				}
				// Undoes the day added for the week test; the predefined week matches also reach
				// this line, since they do not return.
				end.@add(Calendar.DAY_OF_MONTH, -1);
			}
			// Whole year, January 1 to December 31: the current year selects built-in entry 1 and
			// the previous year entry 2. Other years leave the selection as it is.
			if (startDay == 1 && startMonth == 0 && endDay == 31 && endMonth == 11)
			{
				if (startYear == endYear && startYear == today.@get(Calendar.YEAR))
				{
					this.predefinedRadio.doClick();
					this.predefinedCombo.setSelectedIndex(1 + this.customValueCount);
				}
				else
				{
					if (startYear == endYear && startYear == today.@get(Calendar.YEAR) - 1)
					{
						this.predefinedRadio.doClick();
						this.predefinedCombo.setSelectedIndex(2 + this.customValueCount);
					}
				}
			}
			// Year to date, from January 1 through today's day and month in the current year,
			// selects built-in entry 0.
			if (startDay == 1 && startMonth == 0 && endDay == today.@get(Calendar.DAY_OF_MONTH) && endMonth == today.@get(Calendar.MONTH) && startYear == endYear && startYear == today.@get(Calendar.YEAR))
			{
				this.predefinedRadio.doClick();
				this.predefinedCombo.setSelectedIndex(0 + this.customValueCount);
			}
		}

		/// <summary>
		/// Parses with editFormat; unparseable text gives null rather than an exception.
		/// </summary>
		private Date ParseDate(string str)
		{
			try
			{
				return (Date)this.editFormat.parseObject(str);
			}
			catch (ParseException)
			{
				return null;
			}
		}

		/// <summary>
		/// Appends the range defaults from promptData, normalized to inclusive bounds, then the
		/// prompt's current value if it is a range. Non-range entries are skipped, and a missing
		/// defaults vector is treated as empty.
		/// </summary>
		private void CollectCustomValues(Vector v)
		{
			Vector vector = this.NormalizeInclusive(this.promptData.getDefaultValuesField() != null ? this.promptData.getDefaultValuesField() : new Vector());
			Iterator iterator = vector.iterator();
			while (iterator.hasNext())
			{
				object current = iterator.next();
				if (current is RangePromptValue)
				{
					v.add(current);
				}
			}
			if (this.promptData.getPromptValueObject() != null && this.promptData.getPromptValueObject() is RangePromptValue)
			{
				v.add(this.promptData.getPromptValueObject());
			}
		}

		/// <summary>
		/// Turns exclusive bounds into inclusive ones by shifting the Calendar returned by
		/// getValue. Type 9 moves a day and type 15 a millisecond; for other types only the flag is
		/// set. E.g. an exclusive low of March 1 with type 9 becomes an inclusive March 2. Returns
		/// the same vector.
		/// </summary>
		private Vector NormalizeInclusive(Vector v)
		{
			Iterator iterator = v.iterator();
			while (iterator.hasNext())
			{
				object current = iterator.next();
				if (current is RangePromptValue)
				{
					RangePromptValue rangePromptValue = (RangePromptValue)current;
					if (!rangePromptValue.isIncludeLow())
					{
						SinglePromptValue startValue = rangePromptValue.getStartValue();
						Calendar start = (Calendar)startValue.getValue();
						if (this.dateType == 9)
						{
							start.@add(Calendar.DAY_OF_YEAR, 1);
						}
						else
						{
							if (this.dateType == 15)
							{
								start.@add(Calendar.MILLISECOND, 1);
							}
						}
						rangePromptValue.setIncludeLow(true);
					}
					if (!rangePromptValue.isIncludeHigh())
					{
						SinglePromptValue endValue = rangePromptValue.getEndValue();
						Calendar end = (Calendar)endValue.getValue();
						if (this.dateType == 9)
						{
							end.@add(Calendar.DAY_OF_YEAR, -1);
						}
						else
						{
							if (this.dateType == 15)
							{
								end.@add(Calendar.MILLISECOND, -1);
							}
						}
						rangePromptValue.setIncludeHigh(true);
					}
				}
			}
			return v;
		}

		private void RefreshWeekComboLater(int year)
		{
			SwingUtilities.invokeLater(new YearComboRefresher(this, year));
		}

		/// <summary>
		/// Switches to the seconds display format and the with-seconds edit fallback when the date
		/// has non-zero seconds. Nothing in this class switches either one back.
		/// </summary>
		private void UpdateDisplayFormat(Date d)
		{
			Calendar value = this.calendarSource.GetCalendar();
			value.setTime(d);
			if (value.@get(Calendar.SECOND) > 0)
			{
				this.displayFormat = this.secondsDisplayFormat;
				((FormatChooser)PromptValue.DateTimeChoiceFormat).SetFallback(PromptValue.DateTimeWithSecondsFormat);
			}
		}

		/// <summary>
		/// Public constructor that uses the default calendar source.
		/// </summary>
		public DateRangePanel(JDialog jd, PromptData pd) : this(jd, pd, new CalendarSource())
		{
		}

		/// <summary>
		/// Returns null when the range is valid and has been stored, otherwise the text to show. On
		/// success the prompt is built; for type 9 its end moves back one day to the inclusive last
		/// day, and the result goes into promptData.currentValue. Exceptions are converted with
		/// ByteCodeHelper.MapException and returned as text; if that yields null, the original is
		/// rethrown.
		/// </summary>
		public virtual string GetTitle()
		{
			this.CalculateRange();
			string text = this.ValidateRange();
			if (text == null)
			{
				try
				{
					RangePromptValue value = this.GetRangePrompt();
					if (this.dateType == 9)
					{
						Calendar calendar = (Calendar)value.getEndValue().getValue();
						calendar.@add(Calendar.DAY_OF_YEAR, -1);
					}
					this.promptData.currentValue = value;
				}
				catch (System.Exception ex)
				{
					java.lang.Exception mapped = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (mapped == null)
					{
						throw;
					}
					return mapped.toString();
				}
			}
			return text;
		}

		public virtual JPanel GetPanel()
		{
			return this;
		}

		/// <summary>
		/// Puts the dialog's previous glass pane back when the panel leaves the hierarchy, after
		/// the base call.
		/// </summary>
		public override void removeNotify()
		{
			base.removeNotify();
			this.glassPane.setVisible(false);
			this.dialog.setGlassPane(this.previousGlassPane);
			this.previousGlassPane.setVisible(true);
		}

		/// <summary>
		/// Re-installs this panel's glass pane when the panel is added again.
		/// </summary>
		public override void addNotify()
		{
			base.addNotify();
			this.previousGlassPane.setVisible(false);
			this.dialog.setGlassPane(this.glassPane);
			this.glassPane.setVisible(true);
		}

		/// <summary>
		/// Static accessors through which the nested listener, refresher and glass pane reach the
		/// panel's private members. They only return a field or delegate to an instance method,
		/// apart from the null check in SetDisplayDateFor.
		/// </summary>
		internal static ControlChangeListener GetControlListener(DateRangePanel panel)
		{
			return panel.controlListener;
		}

		internal static JComboBox GetWeekCombo(DateRangePanel panel)
		{
			return panel.weekCombo;
		}

		internal static void RecalculateRange(DateRangePanel panel)
		{
			panel.CalculateRange();
		}

		internal static void RefreshSummary(DateRangePanel panel)
		{
			panel.UpdateDateTexts();
		}

		internal static HashMap GetRadioMap(DateRangePanel panel)
		{
			return panel.radioByControl;
		}

		internal static JComboBox GetYearCombo(DateRangePanel panel)
		{
			return panel.yearCombo;
		}

		internal static JRadioButton GetCalWeekRadio(DateRangePanel panel)
		{
			return panel.calWeekRadio;
		}

		internal static JRadioButton GetFromToRadio(DateRangePanel panel)
		{
			return panel.fromToRadio;
		}

		internal static JRadioButton GetMonthRadio(DateRangePanel panel)
		{
			return panel.monthRadio;
		}

		internal static JRadioButton GetPredefinedRadio(DateRangePanel panel)
		{
			return panel.predefinedRadio;
		}

		internal static JRadioButton GetQuarterRadio(DateRangePanel panel)
		{
			return panel.quarterRadio;
		}

		internal static void ResetWeekPanel(DateRangePanel panel)
		{
			panel.MoveYearPanel();
		}

		internal static Date GetFromDate(DateRangePanel panel)
		{
			return panel.fromDate;
		}

		internal static void SetDisplayDateFor(DateRangePanel panel, Date d)
		{
			if (d != null)
			{
				panel.UpdateDisplayFormat(d);
			}
		}

		internal static Date GetToDate(DateRangePanel panel)
		{
			return panel.toDate;
		}

		internal static Component GetGlassPane(DateRangePanel panel)
		{
			return panel.glassPane;
		}

		internal static JComboBox GetMonthCombo(DateRangePanel panel)
		{
			return panel.monthCombo;
		}

		internal static JComboBox GetPredefinedCombo(DateRangePanel panel)
		{
			return panel.predefinedCombo;
		}

		internal static JComboBox GetQuarterCombo(DateRangePanel panel)
		{
			return panel.quarterCombo;
		}

		internal static JPanel GetRangePanel(DateRangePanel panel)
		{
			return panel.rangePanel;
		}

		/// <summary>
		/// Builds the quarter labels 1–4 and the localized month names once for the type.
		/// </summary>
		static DateRangePanel()
		{
			DateRangePanel.QuarterNumbers = new Integer[]
			{
				new Integer(1),
				new Integer(2),
				new Integer(3),
				new Integer(4)
			};
			DateRangePanel.MonthNames = new string[]
			{
				cytanor.viewer.i18n.Messages.getMsg("January"),
				cytanor.viewer.i18n.Messages.getMsg("February"),
				cytanor.viewer.i18n.Messages.getMsg("March"),
				cytanor.viewer.i18n.Messages.getMsg("April"),
				cytanor.viewer.i18n.Messages.getMsg("May"),
				cytanor.viewer.i18n.Messages.getMsg("June"),
				cytanor.viewer.i18n.Messages.getMsg("July"),
				cytanor.viewer.i18n.Messages.getMsg("August"),
				cytanor.viewer.i18n.Messages.getMsg("September"),
				cytanor.viewer.i18n.Messages.getMsg("October"),
				cytanor.viewer.i18n.Messages.getMsg("November"),
				cytanor.viewer.i18n.Messages.getMsg("December")
			};
		}

		protected DateRangePanel(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
