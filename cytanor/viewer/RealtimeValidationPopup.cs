/*
 * Watches a text component, and optionally the combo box around it. On every document change,
 * focus gain or combo action it parses the current input with a format chosen from the prompt
 * type, then tints the field and shows a small popup below it. If parsing succeeds but
 * reformatting changes the text, the popup shows how the input was interpreted. If parsing fails,
 * it tells input that still matches part of the date pattern (incomplete) from invalid input. A
 * popup keeps its first position while visible and hides after five seconds through hideTimer
 * calling back into actionPerformed; it also hides on click, on focus loss or when the combo list
 * opens. unregister detaches the listeners and restores the original background.
 */
namespace cytanor.viewer
{
	
	
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::IKVM.Attributes.Implements(new string[] {"java.awt.event.ActionListener", "java.awt.event.FocusListener", "javax.swing.event.DocumentListener", "javax.swing.event.PopupMenuListener"})]
	public class RealtimeValidationPopup : global::java.lang.Object, global::java.awt.@event.ActionListener, global::java.util.EventListener, global::java.awt.@event.FocusListener, global::javax.swing.@event.DocumentListener, global::javax.swing.@event.PopupMenuListener
	{
		
		
		// The watched field; it stays null when the public constructor finds no format, and
		// unregister checks for that.
		private global::javax.swing.JComponent component;
		
		
		// Only the remainder modulo 128 selects the format in initFormats and ValidateInput, so
		// 134 behaves like 6; GetFormatHint compares the full value.
		private int currentPromptType;
		
		
		// Set by the error and incomplete popups and cleared only when a parse in ValidateInput
		// succeeds; FormatPopupText reads it to choose the message layout.
		private bool popupError;
		
		
		// Fires after 5000 ms with this as listener; actionPerformed sees a source that is not a
		// combo box and hides the popup.
		private global::javax.swing.Timer hideTimer;
		
		
		private global::javax.swing.Popup popup;
		
		
		private global::javax.swing.JLabel messageLabel;
		
		
		private global::javax.swing.JPanel popupPanel;
		
		
		// Together with popupLocation, pins the popup: the location given to the first ShowPopup
		// is reused until hidePopup clears this flag.
		private bool popupShown;
		
		
		private global::java.awt.Point popupLocation;
		
		
		// Combo box wrapping the text field, or null; getValue prefers its selected item while
		// that matches the typed text.
		private global::javax.swing.JComboBox comboBox;
		
		
		private bool usFormatted;
		
		
		// Both this flag and a non-null checkedClass are needed before ValidateInput constructs
		// checkedClass from the input text.
		private bool classCheckEnabled;
		
		
		private global::java.lang.Class checkedClass;
		
		
		// Looked up again on every checked validation, so it only holds the latest lookup.
		private global::java.lang.reflect.Constructor checkedConstructor;
		
		
		// Single String parameter type, used to find the String constructor of checkedClass.
		private global::java.lang.Class[] constructorArgTypes;
		
		
		// Background captured at registration, put back by unregister.
		private global::java.awt.Color defaultBackground;
		
		
		internal static global::java.awt.Color NormalPopupColor;
		
		
		internal static global::java.awt.Color ErrorPopupColor;
		
		
		internal static global::java.awt.Color IncompletePopupColor;
		
		
		internal static global::java.awt.Color LayoutErrorColor;
		
		
		// Format used to parse the input and to produce its canonical text; null for prompt types
		// that initFormats does not handle.
		private global::java.text.Format activeFormat;
		
		[global::System.Runtime.CompilerServices.SpecialName]
		private static global::ikvm.@internal.CallerID callerId;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void Noop()
		{
		}
		
		// Runs the private constructor first. usFormatted must be set before initFormats, which
		// reads it. When the prompt type yields no format, it returns before attaching any
		// listener or setting component, leaving the object inert.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 117, 129, 68, 106, 103, 105, 130, 104, 109, 100, 104, 104, 136, 104, 109, 114})]
		public RealtimeValidationPopup(global::javax.swing.text.JTextComponent textcomponent, global::javax.swing.JComboBox surroundingBox, int promptType, bool isUSformatted) : this(promptType)
		{
			usFormatted = isUSformatted;
			initFormats();
			if (activeFormat == null) return;
			// Every insert, removal or attribute change in the document leads to ValidateInput.
			textcomponent.getDocument().addDocumentListener(this);
			if (surroundingBox != null)
			{
				surroundingBox.addActionListener(this);
				surroundingBox.addPopupMenuListener(this);
				comboBox = surroundingBox;
			}
			component = textcomponent;
			component.addFocusListener(this);
			defaultBackground = component.getBackground();
		}
		
		// Hides the current popup if there is one, clears popupShown so the next ShowPopup takes a
		// fresh location, and stops the auto-hide timer. It may be called when nothing is shown.
		// The popup reference is kept.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 38, 98, 105, 140, 104, 110, 142})]
		public virtual void hidePopup()
		{
			if (popup != null)
			{
				popup.hide();
			}
			popupShown = false;
			if (hideTimer.isRunning())
			{
				hideTimer.stop();
			}
		}
		
		// Builds the popup content once: a label inside an opaque panel with a raised bevel border
		// (type 0) and a click listener that hides it. The timer is created here but not started.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 123, 98, 233, 50, 245, 79, 104, 108, 108, 109, 
115, 242, 71, 124, 114})]
		private RealtimeValidationPopup(int promptType)
		{
			constructorArgTypes = new java.lang.Class[]{ikvm.@internal.ClassLiteral<java.lang.String>.Value};
			currentPromptType = promptType;
			messageLabel = new global::javax.swing.JLabel();
			popupPanel = new global::javax.swing.JPanel();
			popupPanel.setOpaque(true);
			popupPanel.add(messageLabel);
			popupPanel.addMouseListener(new global::cytanor.viewer.RealtimeValidationPopup.PopupMouseListener(this));
			popupPanel.setBorder(global::javax.swing.BorderFactory.createBevelBorder(0, global::java.awt.Color.GRAY, global::java.awt.Color.BLACK));
			hideTimer = new global::javax.swing.Timer(5000, this);
		}
		
		// Builds the hint appended to error messages. For exactly 9, 10 or 15 it takes the
		// matching PromptValue choice format and, if it is a SimpleDateFormat, fills its pattern
		// into "prompt.format_must_be". For 6 or 7 it returns the expected-number message,
		// otherwise an empty string. It ignores usFormatted.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 65, 98, 159, 3, 103, 131, 103, 131, 103, 131, 
163, 105, 121, 115, 142})]
		private string GetFormatHint()
		{
			global::java.text.Format expectedFormat;
			switch (currentPromptType)
			{
				case 9:
					expectedFormat = global::cytanor.viewer.PromptValue.DateChoiceFormat;
					break;
				case 10:
					expectedFormat = global::cytanor.viewer.PromptValue.TimeChoiceFormat;
					break;
				case 15:
					expectedFormat = global::cytanor.viewer.PromptValue.DateTimeChoiceFormat;
					break;
				default:
					expectedFormat = null;
					break;
			}
			if (expectedFormat is global::java.text.SimpleDateFormat)
			{
				return global::cytanor.viewer.i18n.Messages.getMsg("prompt.format_must_be", ((global::java.text.SimpleDateFormat) expectedFormat).toPattern());
			}
			
			if (currentPromptType == 6 || currentPromptType == 7)
			{
				return global::cytanor.viewer.i18n.Messages.getMsg("prompt.expected_number");
			}
			return "";
		}
		
		// A popup from PopupFactory is not shown again once hidden, so each message hides the old
		// popup and creates a new one with the updated label and background.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 57, 130, 137, 109, 109, 105, 138, 137, 105, 135, 127, 10, 108, 104, 110, 142, 142})]
		private void ShowPopup(string str, global::java.awt.Color c, global::java.awt.Point p)
		{
			string text = FormatPopupText(str);
			messageLabel.setText(text);
			popupPanel.setBackground(c);
			// While a popup is visible, later messages reuse the stored location and ignore p, so
			// the popup does not move during typing.
			if (!popupShown)
			{
				popupLocation = p;
			}
			else
			{
				p = popupLocation;
			}
			// hidePopup also clears popupShown and stops the timer, so the timer check below
			// always ends in start after this; popupShown is set again once the new popup is
			// shown.
			if (popup != null)
			{
				hidePopup();
			}
			popup = global::javax.swing.PopupFactory.getSharedInstance().getPopup(component, popupPanel, p.x, p.y);
			popup.show();
			popupShown = true;
			// Starting or restarting makes the five-second countdown run from the latest message.
			if (hideTimer.isRunning())
			{
				hideTimer.restart();
			}
			else
			{
				hideTimer.start();
			}
		}
		
		// Decides whether input that failed to parse is still part of a date pattern. A
		// FormatChooser is first replaced by its GetPrimary result, and any format that is not a
		// SimpleDateFormat gives false. Every substring of the pattern, shortest first, becomes
		// its own SimpleDateFormat. If one parses the input and formatting the date gives the same
		// text, the input counts as incomplete. Work grows with the square of the pattern length.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 83, 98, 99, 105, 142, 108, 104, 104, 99, 131, 145, 
116, 112, 170, 139, 140, 115, 148, 127, 12, 127, 1, 195, 3, 227, 48, 12, 
236, 88})]
		private bool IsIncompleteInput(global::java.text.Format f, string str)
		{
			int incomplete = 0;
			if (f is global::cytanor.viewer.FormatChooser)
			{
				f = ((global::cytanor.viewer.FormatChooser) f).GetPrimary();
			}
			if (f is global::java.text.SimpleDateFormat)
			{
				var dateFormat = (global::java.text.SimpleDateFormat) f;
				string pattern = dateFormat.toPattern();
				int partLength = 1;
				while (partLength <= global::java.lang.String.instancehelper_length(pattern))
				{
					int start = 0;
					while (start <= global::java.lang.String.instancehelper_length(pattern) - partLength)
					{
						// Example: with a pattern like "dd.MM.yyyy" and input "1.3", "dd." parses
						// only "1." and formats "01.", which matches nothing. The next substring,
						// "d.M", formats day 1, month 3 back as "1.3", so the result is true.
						string partPattern = global::java.lang.String.instancehelper_substring(pattern, start, start + partLength);
						var partFormat = new global::java.text.SimpleDateFormat(partPattern);
						
						try
						{
							global::java.util.Date date = partFormat.parse(str);
							string formatted = partFormat.format(date);
							string strippedInput = global::java.lang.String.instancehelper_replaceAll(str, "0", "");
							string strippedFormatted = global::java.lang.String.instancehelper_replaceAll(formatted, "0", "");
							// The four comparisons allow a match with or without '0' characters,
							// so "01.03" typed against a formatted "1.3" still matches; every zero
							// is removed, not only leading ones.
							if (global::java.lang.String.instancehelper_equals(str, formatted) || global::java.lang.String.instancehelper_equals(strippedInput, formatted) || global::java.lang.String.instancehelper_equals(str, strippedFormatted) || global::java.lang.String.instancehelper_equals(strippedInput, strippedFormatted))
							{
								incomplete = 1;
								// break leaves only the inner loop; longer substrings are still
								// tried, but incomplete stays 1.
								break;
							}
						}
						catch (global::System.Exception ex)
						{
							// A substring that cannot parse the input is skipped; only exceptions
							// that do not map to java.lang.Exception propagate.
							global::java.lang.Exception mapped = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
							if (mapped == null)
							{
								throw;
							}
						}
						
						start++;
					}
					partLength++;
				}
			}
			return incomplete != 0;
		}
		
		// Error and incomplete texts are wrapped in html tags so the JLabel renders them as HTML.
		// Otherwise the reformatted value is inserted into the localized "prompt.interpreted_as"
		// message.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 50, 130, 105, 159, 9, 141})]
		private string FormatPopupText(string str)
		{
			if (popupError)
			{
				return new global::java.lang.StringBuilder().append("<html>").append(str).append("</html>").toString();
			}
			return global::cytanor.viewer.i18n.Messages.getMsg("prompt.interpreted_as", str);
		}
		
		// Needs a non-null activeFormat; ValidateInput compares its result with the typed text to
		// decide whether to show the interpretation.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(225)]
		public virtual string getFormatedText(object parsedObject)
		{
			return activeFormat.format(parsedObject);
		}
		
		// Picks the object to validate. Password fields give their characters as a String, and a
		// plain text field gives its text. With an editable combo whose selected item reads "3.5"
		// while the field holds "3,5", the typed "3,5" is returned. If they match, the selected
		// item itself is returned, possibly a PromptValue, and a null selection becomes "".
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 47, 162, 110, 153, 113, 114, 105, 131, 109, 118, 
100, 104, 106, 195, 100, 135, 195, 110, 148})]
		private object getValue()
		{
			if (component is global::javax.swing.JPasswordField)
			{
				return global::java.lang.String.newhelper(((global::javax.swing.JPasswordField) component).getPassword());
			}
			if (component is global::javax.swing.text.JTextComponent)
			{
				string text = ((global::javax.swing.text.JTextComponent) component).getText();
				if (comboBox == null)
				{
					return text;
				}
				object selected = comboBox.getSelectedItem();
				if (component != null && comboBox.isEditable() && selected != null)
				{
					var selectedText = global::java.lang.Object.instancehelper_toString(selected);
					if (!global::java.lang.String.instancehelper_equals(selectedText, text))
					{
						return text;
					}
				}
				if (selected == null)
				{
					selected = "";
				}
				return selected;
			}
			if (component is global::javax.swing.JComboBox)
			{
				return ((global::javax.swing.JComboBox) component).getSelectedItem();
			}
			return null;
		}
		
		// Resets activeFormat, then picks by prompt type modulo 128: a number format for 6 and 7,
		// and date, time or date-time formats for 9, 10 and 15. With usFormatted, Locale.US
		// formats replace the PromptValue ones, using SHORT (3) for dates and MEDIUM (2) for
		// times. Any other type leaves null. Runs from the constructor and setPromptType, so it
		// discards a format set through setFormat.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 112, 162, 136, 191, 43, 127, 1, 134, 127, 2, 131, 
127, 3, 131, 127, 2, 131, 130})]
		private void initFormats()
		{
			activeFormat = null;
			switch (currentPromptType % 128)
			{
				case 6:
				case 7:
				{
					activeFormat = !usFormatted ? global::cytanor.viewer.PromptValue.NUMBERFORMAT : global::java.text.NumberFormat.getInstance(global::java.util.Locale.US);
					break;
				}
				case 9:
				{
					activeFormat = !usFormatted ? global::cytanor.viewer.PromptValue.DateChoiceFormat : global::java.text.DateFormat.getDateInstance(3, global::java.util.Locale.US);
					break;
				}
				case 10:
				{
					activeFormat = !usFormatted ? global::cytanor.viewer.PromptValue.TimeChoiceFormat : global::java.text.DateFormat.getTimeInstance(2, global::java.util.Locale.US);
					break;
				}
				case 15:
				{
					activeFormat = !usFormatted ? global::cytanor.viewer.PromptValue.DateTimeChoiceFormat : global::java.text.DateFormat.getDateTimeInstance(3, 2, global::java.util.Locale.US);
					break;
				}
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 105, 162, 110, 162, 136, 200, 127, 107, 110, 157, 
145, 103, 194, 105, 142, 103, 134, 109, 109, 205, 99, 110, 138, 145, 110, 
140, 125, 188, 104, 107, 137, 110, 122, 144, 108, 255, 12, 73, 227, 56, 163, 
112, 137, 167})]
		private void ValidateInput()
		{
			// Password fields are never validated or tinted.
			if (component is global::javax.swing.JPasswordField)
			{
				return;
			}
			object value = getValue();
			string text = global::java.lang.Object.instancehelper_toString(value);
			bool needsCheck = false;
			// Skips disabled, hidden or empty fields and combos whose list is open. For number
			// types 6 and 7 it also skips a lone "-", so the first key of "-5" raises no error.
			if (component.isEnabled() && component.isShowing() && global::java.lang.String.instancehelper_length(global::java.lang.Object.instancehelper_toString(value)) != 0)
			{
				if (!(component is global::javax.swing.JComboBox) || !((global::javax.swing.JComboBox) component).isPopupVisible())
				{
					int baseType = currentPromptType % 128;
					needsCheck = (baseType != 6 && baseType != 7) || !global::java.lang.String.instancehelper_equals(text, "-");
				}
			}
			// Skipped input only resets the background, to the disabled default or the normal
			// color, and hides the popup; popupError keeps its value.
			if (!needsCheck)
			{
				if (!component.isEnabled())
				{
					component.setBackground(global::javax.swing.UIManager.getDefaults().getColor("TextField.disabledBackground"));
				}
				else
				{
					component.setBackground(NormalPopupColor);
				}
				hidePopup();
				return;
			}
			try
			{
				string description;
				// A description-only PromptValue is not checked at all. One with a non-empty
				// description is validated through its value string instead of the text shown.
				if (value is global::cytanor.viewer.PromptValue)
				{
					if (((global::cytanor.viewer.PromptValue) value).isOnlyDescription())
					{
						hidePopup();
						return;
					}
					description = ((global::cytanor.viewer.PromptValue) value).getDescription();
					if (description != null && global::java.lang.String.instancehelper_length(description) > 0)
					{
						text = ((global::cytanor.viewer.PromptValue) value).getValueString();
					}
				}
				// parseObject throws when the start of the text cannot be parsed, which lands in
				// the catch. Trailing characters are accepted: "12abc" in a number field parses as
				// 12 and then fails the comparison below, so the popup shows the interpretation.
				object parsed = activeFormat.parseObject(text);
				string formatted = getFormatedText(parsed);
				if (classCheckEnabled && checkedClass != null)
				{
					// Object is replaced by String in the field itself, so the swap holds for all
					// later checks.
					if (checkedClass == ikvm.@internal.ClassLiteral<java.lang.Object>.Value)
					{
						checkedClass = ikvm.@internal.ClassLiteral<java.lang.String>.Value;
					}
					// Lookup or construction throws when the constructor is missing or rejects the
					// text, and the catch then reports it like a parse failure.
					checkedConstructor = checkedClass.getConstructor(constructorArgTypes, GetCallerId());
					checkedConstructor.newInstance(new object[] {text}, GetCallerId());
				}
				popupError = false;
				// Canonical text identical to the input needs no popup; otherwise the
				// interpretation is shown just below the field.
				if (global::java.lang.String.instancehelper_equals(formatted, text))
				{
					hidePopup();
				}
				else
				{
					var location = component.getLocationOnScreen();
					location.y += component.getHeight();
					ShowPopup(formatted, NormalPopupColor, location);
				}
				component.invalidate();
				component.setBackground(NormalPopupColor);
			}
			catch (global::System.Exception ex)
			{
				// Exceptions that do not map to java.lang.Exception are rethrown. Any other
				// failure, parse or class check, is sorted into incomplete or invalid by
				// IsIncompleteInput on the same text.
				global::java.lang.Exception mapped = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (mapped == null)
				{
					throw;
				}
				
				if (IsIncompleteInput(activeFormat, text))
				{
					showIncompletePopup();
				}
				else
				{
					showErrorPopup();
				}
			}
		}
		
		// Marks the state as an error and shows the invalid-input message plus the format hint
		// below the field in ErrorPopupColor, tinting the field with LayoutErrorColor.
		// getLocationOnScreen requires the component to be showing.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 73, 162, 109, 121, 104, 108, 125, 110, 113, 110})]
		public virtual void showErrorPopup()
		{
			var location = component.getLocationOnScreen();
			location.y += component.getHeight();
			popupError = true;
			string message = global::cytanor.viewer.i18n.Messages.getMsg("prompt.invalid_input");
			string text = new global::java.lang.StringBuilder().append(message).append(GetFormatHint()).toString();
			ShowPopup(text, ErrorPopupColor, location);
			component.setBackground(LayoutErrorColor);
			component.invalidate();
		}
		
		// Same steps as showErrorPopup, but with the incomplete-input message and
		// IncompletePopupColor for both popup and field.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 69, 98, 109, 121, 104, 108, 125, 110, 113, 110})]
		public virtual void showIncompletePopup()
		{
			var location = component.getLocationOnScreen();
			location.y += component.getHeight();
			popupError = true;
			string message = global::cytanor.viewer.i18n.Messages.getMsg("prompt.incomplete_input");
			string text = new global::java.lang.StringBuilder().append(message).append(GetFormatHint()).toString();
			ShowPopup(text, IncompletePopupColor, location);
			component.setBackground(IncompletePopupColor);
			component.invalidate();
		}
		
		// Takes effect at the next validation; it does not revalidate the current input.
		[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 34, 65, 67, 104, 104})]
		public virtual void setCheckClassType(bool checkClassType, global::java.lang.Class classtype)
		{
			classCheckEnabled = checkClassType;
			checkedClass = classtype;
		}
		
		// Re-derives activeFormat from the new type and replaces any format given to setFormat;
		// the current input is not revalidated.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 32, 98, 104, 105})]
		public virtual void setPromptType(int promptType)
		{
			currentPromptType = promptType;
			initFormats();
		}
		
		// A null component means the constructor returned early and nothing was registered. The
		// document listener is removed only when the component is a JTextField, and the saved
		// background is restored at the end.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 30, 98, 105, 130, 110, 121, 110, 114, 146, 109, 105, 
109, 141, 116})]
		public virtual void unregister()
		{
			if (component == null)
			{
				return;
			}
			if (component is global::javax.swing.JTextField)
			{
				((global::javax.swing.JTextField)component).getDocument().removeDocumentListener(this);
			}
			else
			{
				if (component is global::javax.swing.JComboBox)
				{
					((global::javax.swing.JComboBox) component).removeActionListener(this);
					((global::javax.swing.JComboBox) component).removePopupMenuListener(this);
				}
			}
			component.removeFocusListener(this);
			if (comboBox != null)
			{
				comboBox.removeActionListener(this);
				comboBox.removePopupMenuListener(this);
			}
			component.setBackground(defaultBackground);
		}
		
		// Reflects the last popup shown: true after an error or incomplete popup until a parse
		// succeeds.
		[global::IKVM.Attributes.LineNumberTable(471)]
		public virtual bool isPopupError()
		{
			return popupError;
		}
		
		// All three document callbacks lead to ValidateInput, so validation runs on every
		// keystroke.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 23, 162, 105})]
		public virtual void changedUpdate(global::javax.swing.@event.DocumentEvent e)
		{
			ValidateInput();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 21, 162, 105})]
		public virtual void insertUpdate(global::javax.swing.@event.DocumentEvent e)
		{
			ValidateInput();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 19, 162, 105})]
		public virtual void removeUpdate(global::javax.swing.@event.DocumentEvent e)
		{
			ValidateInput();
		}
		
		// A combo box source, whether selection or edit, revalidates; hideTimer, whose source is
		// not a combo box, hides the popup when it fires.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 17, 162, 110, 137, 137})]
		public virtual void actionPerformed(global::java.awt.@event.ActionEvent e)
		{
			if (e.getSource() is global::javax.swing.JComboBox)
			{
				ValidateInput();
			}
			else
			{
				hidePopup();
			}
		}
		
		// Validates as soon as the field is entered, so existing content is checked without an
		// edit.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 14, 162, 105})]
		public virtual void focusGained(global::java.awt.@event.FocusEvent e)
		{
			ValidateInput();
		}
		
		// Leaving the field hides the popup but keeps the background tint.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 12, 162, 105})]
		public virtual void focusLost(global::java.awt.@event.FocusEvent e)
		{
			hidePopup();
		}
		
		// Closing or cancelling the list needs no handling here.
		[global::IKVM.Attributes.LineNumberTable(531)]
		public virtual void popupMenuCanceled(global::javax.swing.@event.PopupMenuEvent e)
		{
		}
		
		[global::IKVM.Attributes.LineNumberTable(538)]
		public virtual void popupMenuWillBecomeInvisible(global::javax.swing.@event.PopupMenuEvent e)
		{
		}
		
		// Opening the combo list hides the popup; ValidateInput also skips checks while the list
		// is visible.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 6, 98, 105})]
		public virtual void popupMenuWillBecomeVisible(global::javax.swing.@event.PopupMenuEvent e)
		{
			hidePopup();
		}
		
		// Replaces activeFormat directly; a later setPromptType overwrites it again.
		[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 4, 98, 104})]
		public virtual void setFormat(global::java.text.Format format)
		{
			activeFormat = format;
		}
		
		// Error and layout-error colors hold equal values but are separate objects; the public
		// properties below expose all four.
		[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 126, 162, 122, 122, 119})]
		static RealtimeValidationPopup()
		{
			NormalPopupColor = new global::java.awt.Color(255, 255, 225);
			ErrorPopupColor = new global::java.awt.Color(1f, 0.7f, 0.7f);
			IncompletePopupColor = new global::java.awt.Color(255, 227, 119);
			LayoutErrorColor = new global::java.awt.Color(1f, 0.7f, 0.7f);
		}
		
		// Empty marker type whose only use is the instance handed out by GetCallerId.
		private sealed class CallerMarker : global::ikvm.@internal.CallerID
		{
			
			internal CallerMarker()
			{
			}
		}

		
		// Creates the marker on first use and returns the same instance afterwards; ValidateInput
		// passes it to getConstructor and newInstance.
		internal static global::ikvm.@internal.CallerID GetCallerId()
		{
			if (callerId == null) callerId = new global::cytanor.viewer.RealtimeValidationPopup.CallerMarker();
			return callerId;
		}
		
		// Read-only public view of the normal popup color.
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		public static global::java.awt.Color POPUP_BGCOLOR_NORMAL
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return NormalPopupColor;
			}
		}
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		public static global::java.awt.Color POPUP_BGCOLOR_ERROR
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return ErrorPopupColor;
			}
		}
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		public static global::java.awt.Color POPUP_BGCOLOR_INCOMPLETE
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return IncompletePopupColor;
			}
		}
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		public static global::java.awt.Color LAYOUT_ERROR_BACKGROUND
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return LayoutErrorColor;
			}
		}

		// Listener on the popup panel: a click anywhere on it hides the popup and consumes the
		// event.
		[global::IKVM.Attributes.InnerClass(null, default(global::IKVM.Attributes.Modifiers))]
		[global::IKVM.Attributes.EnclosingMethod(null, "<init>", "(I)V")]
		[global::System.Runtime.CompilerServices.SpecialName]
		internal class PopupMouseListener : global::java.awt.@event.MouseAdapter
		{
			
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal RealtimeValidationPopup owner;
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(83)]
			internal PopupMouseListener(RealtimeValidationPopup rvp)
			{
				owner = rvp;
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 121, 130, 108, 105})]
			public override void mouseClicked(global::java.awt.@event.MouseEvent e)
			{
				owner.hidePopup();
				e.consume();
			}
		}
	}
}
