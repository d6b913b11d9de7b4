/*
 * A text field for a single number, parsed and formatted through a java.text.NumberFormat, that
 * checks the typed text against optional lower and upper bounds and flags bad input. One inner
 * listener object is registered for mouse, mouse-motion, document and focus events. Each insertion
 * or removal in the document calls updateState, which runs isValidInput and then either restores
 * the normal background and hides the range popup, or sets the invalid background and shows a
 * tooltip popup that describes the allowed range. Moving the mouse over the field or losing focus
 * hides that popup. getNumber returns the parsed value only while the text passes the same check.
 */
namespace cytanor.lib.swing.widgets
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::System.Serializable]
	public class NumberField : global::javax.swing.JFormattedTextField
	{
		/// <summary>
		/// The format passed in is the one the field formats with, and grouping is switched off on
		/// that same object, so the caller's instance is changed too.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			120,
			162,
			234,
			19,
			251,
			110,
			104,
			105,
			104,
			110,
			109,
			109,
			114,
			111
		})]
		public NumberField(global::java.text.NumberFormat format) : base(format)
		{
			this.invalidBackground = new global::java.awt.Color(255, 179, 179);
			// Focus-lost behavior 0 is JFormattedTextField.COMMIT.
			this.setFocusLostBehavior(0);
			base.setColumns(10);
			format.setGroupingUsed(false);
			// One listener instance serves all four registrations below, so every handler works on
			// the same owner reference.
			this.listener = new global::cytanor.lib.swing.widgets.NumberField.FieldListener(this, null);
			base.addMouseListener(this.listener);
			base.addMouseMotionListener(this.listener);
			base.getDocument().addDocumentListener(this.listener);
			base.addFocusListener(this.listener);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			95,
			162,
			104,
			100,
			127,
			6,
			137,
			109,
			137
		})]
		private void updateState()
		{
			// Valid input gets the look-and-feel background for an enabled or a disabled text
			// field; invalid input gets the fixed invalid color and the range tip.
			if (this.isValidInput())
			{
				this.setBackground(this.isEnabled() ? global::javax.swing.UIManager.getColor("TextField.background") : global::javax.swing.UIManager.getColor("TextField.inactiveBackground"));
				this.hideRangeTip();
			}
			else
			{
				this.setBackground(this.invalidBackground);
				this.showRangeTip();
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			69,
			66,
			127,
			4,
			98
		})]
		private string formatNumber(global::java.lang.Number n)
		{
			// A value the formatter cannot render yields an empty string, which then appears
			// inside the range message.
			try
			{
				return this.getFormatter().valueToString(n);
			}
			catch (global::java.text.ParseException)
			{
			}
			return "";
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			91,
			130,
			121,
			162,
			105,
			162,
			121,
			130,
			103,
			109,
			104,
			127,
			9,
			142
		})]
		private void showRangeTip()
		{
			// The tip opens only when at least one bound exists, the text parses, no popup is
			// already open, and the field is on screen and owns focus. Text that is non-blank but
			// unparsable still gets the invalid background but no tip, because parseNumber returns
			// null. Since popup stays set until hideRangeTip clears it, repeated invalid edits do
			// not stack popups.
			if ((this.minValue != null || this.maxValue != null) && this.parseNumber() != null && this.popup == null && this.isDisplayable() && this.isShowing() && this.isFocusOwner())
			{
				global::javax.swing.JToolTip toolTip;
				(toolTip = new global::javax.swing.JToolTip()).setTipText(this.getRangeMessage());
				// The popup comes from the shared PopupFactory and sits at the field's left edge
				// on screen, two pixels below its bottom.
				global::java.awt.Point locationOnScreen;
				(this.popup = global::javax.swing.PopupFactory.getSharedInstance().getPopup(this, toolTip, (locationOnScreen = this.getLocationOnScreen()).x, locationOnScreen.y + this.getHeight() + 2)).show();
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			85,
			98,
			105,
			108,
			136
		})]
		private void hideRangeTip()
		{
			// Clearing the reference lets showRangeTip open a fresh popup next time.
			if (this.popup != null)
			{
				this.popup.hide();
				this.popup = null;
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			77,
			162,
			99,
			119,
			112,
			112,
			103,
			127,
			25,
			127,
			25,
			125,
			113,
			119,
			127,
			19,
			127,
			2,
			110,
			119,
			127,
			19,
			159,
			2
		})]
		private string getRangeMessage()
		{
			// Returns null when neither bound is set; showRangeTip calls this only when at least
			// one is.
			string text = null;
			if (this.minValue != null && this.maxValue != null)
			{
				// The brackets follow interval notation: an included bound faces inward and an
				// excluded one faces outward. With min 0 included and max 10 excluded, the two
				// arguments become <b>[0</b> and <b>10[</b>.
				char num = this.includeMin ? '[' : ']';
				char num2 = this.includeMax ? ']' : '[';
				string text2 = "solrivik.lib.valuenotinrange";
				string str = new global::java.lang.StringBuilder().append("<b>").append(num).append(this.formatNumber(this.minValue)).append("</b>").toString();
				string str2 = new global::java.lang.StringBuilder().append("<b>").append(this.formatNumber(this.maxValue)).append(num2).append("</b>").toString();
				// The message text comes from LibBase.msg, given the key and the two formatted
				// bound strings.
				text = global::cytanor.lib.core.LibBase.getInstance().msg(text2, new object[]
				{
					str,
					str2
				});
			}
			else if (this.minValue != null)
			{
				// With a single bound the first argument is empty and the second carries the bold
				// bound.
				string text3 = this.includeMin ? "solrivik.lib.notgreaterequal" : "solrivik.lib.notgreater";
				string str3 = new global::java.lang.StringBuilder().append("<b>").append(this.formatNumber(this.minValue)).append("</b>").toString();
				text = global::cytanor.lib.core.LibBase.getInstance().msg(text3, new object[]
				{
					"",
					str3
				});
			}
			else if (this.maxValue != null)
			{
				string text4 = this.includeMax ? "solrivik.lib.notlowerequal" : "solrivik.lib.notlower";
				string str4 = new global::java.lang.StringBuilder().append("<b>").append(this.formatNumber(this.maxValue)).append("</b>").toString();
				text = global::cytanor.lib.core.LibBase.getInstance().msg(text4, new object[]
				{
					"",
					str4
				});
			}
			// The html wrapper makes the tooltip render the bold markup.
			return (text == null) ? null : new global::java.lang.StringBuilder().append("<html>").append(text).append("</html>").toString();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			66,
			66,
			104,
			100,
			119,
			163,
			105,
			127,
			16,
			131,
			127,
			16,
			163
		})]
		private bool isValidInput()
		{
			global::java.lang.Number number;
			// A failed parse counts as valid only when the trimmed text is empty, so a blank field
			// passes and text such as abc does not.
			if ((number = this.parseNumber()) == null)
			{
				return global::java.lang.String.instancehelper_length(global::java.lang.String.instancehelper_trim(this.getText())) == 0;
			}
			// Bounds are compared as doubles. With min 0 included, -1 fails because -1 < 0; with
			// min 0 excluded, 0 fails as well because 0 <= 0. The max check mirrors this.
			double num = number.doubleValue();
			if (this.minValue != null && (this.includeMin ? (num < this.minValue.doubleValue()) : (num <= this.minValue.doubleValue())))
			{
				return false;
			}
			if (this.maxValue != null && (this.includeMax ? (num > this.maxValue.doubleValue()) : (num >= this.maxValue.doubleValue())))
			{
				return false;
			}
			return true;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			57,
			98,
			127,
			14,
			98
		})]
		private global::java.lang.Number parseNumber()
		{
			// A ParseException becomes null, which callers treat as unparsable; the formatter's
			// result is cast to Number.
			try
			{
				return (global::java.lang.Number)this.getFormatter().stringToValue(this.getText());
			}
			catch (global::java.text.ParseException)
			{
			}
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			50,
			66,
			106
		})]
		public virtual void setNumber(global::java.lang.Number value)
		{
			// Sets the value through JFormattedTextField, which formats it into the displayed
			// text.
			this.setValue(value);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			125,
			130,
			110
		})]
		public NumberField() : this(global::java.text.NumberFormat.getIntegerInstance())
		{
		}

		/// <summary>
		/// INTEGER_STYLE (0) selects an integer format; any other value selects a general number
		/// format.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			122,
			130,
			120
		})]
		public NumberField(int style) : this((style == 0) ? global::java.text.NumberFormat.getIntegerInstance() : global::java.text.NumberFormat.getNumberInstance())
		{
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			82,
			129,
			67,
			104,
			104
		})]
		public virtual void setMinValue(global::java.lang.Number minValue, bool include)
		{
			// Changing a bound does not rerun updateState; the new range applies at the next text
			// edit or getNumber call.
			int num = include ? 1 : 0;
			this.minValue = minValue;
			this.includeMin = (num != 0);
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			79,
			97,
			67,
			104,
			104
		})]
		public virtual void setMaxValue(global::java.lang.Number maxValue, bool include)
		{
			int num = include ? 1 : 0;
			this.maxValue = maxValue;
			this.includeMax = (num != 0);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			60,
			65,
			67,
			104,
			100,
			147
		})]
		public override void setEnabled(bool enabled)
		{
			// Disabling sets the inactive background; enabling leaves the background alone until
			// the next updateState.
			int num = enabled ? 1 : 0;
			base.setEnabled(num != 0);
			if (num == 0)
			{
				this.setBackground(global::javax.swing.UIManager.getColor("TextField.inactiveBackground"));
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			54,
			98,
			137,
			127,
			14,
			162
		})]
		public virtual global::java.lang.Number getNumber()
		{
			// Returns null for blank, unparsable or out-of-range text, so a non-null result has
			// passed the range check.
			if (this.isValidInput())
			{
				try
				{
					return (global::java.lang.Number)this.getFormatter().stringToValue(this.getText());
				}
				catch (global::java.text.ParseException)
				{
				}
				return null;
			}
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			48,
			98,
			111
		})]
		public virtual void setNumber(int value)
		{
			// The primitive overloads box the value and pass it to setNumber(Number).
			this.setNumber(new global::java.lang.Integer(value));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			46,
			130,
			111
		})]
		public virtual void setNumber(long value)
		{
			this.setNumber(new global::java.lang.Long(value));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			44,
			162,
			112
		})]
		public virtual void setNumber(float value)
		{
			this.setNumber(new global::java.lang.Float(value));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			41,
			66,
			112
		})]
		public virtual void setNumber(double value)
		{
			this.setNumber(new global::java.lang.Double(value));
		}

		/// <summary>
		/// Static helpers that let FieldListener call the owner's private updateState and
		/// hideRangeTip.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::IKVM.Attributes.LineNumberTable(37)]
		internal static void accessUpdateState(global::cytanor.lib.swing.widgets.NumberField nf)
		{
			nf.updateState();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::IKVM.Attributes.LineNumberTable(37)]
		internal static void accessHideRangeTip(global::cytanor.lib.swing.widgets.NumberField nf)
		{
			nf.hideRangeTip();
		}

		public const int INTEGER_STYLE = 0;

		public const int NUMBER_STYLE = 1;

		/// <summary>
		/// Background used while isValidInput fails.
		/// </summary>
		private global::java.awt.Color invalidBackground;

		/// <summary>
		/// Optional bounds, where null means unbounded on that side; includeMin and includeMax say
		/// whether the bound value itself is allowed.
		/// </summary>
		private global::java.lang.Number minValue;

		private bool includeMin;

		private global::java.lang.Number maxValue;

		private bool includeMax;

		private global::cytanor.lib.swing.widgets.NumberField.FieldListener listener;

		/// <summary>
		/// The range tip currently shown, or null when none is open; showRangeTip checks it to
		/// avoid opening a second one.
		/// </summary>
		private global::javax.swing.Popup popup;

		[global::IKVM.Attributes.HideFromJava]
		protected NumberField(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Routes events back to the owning field: text edits refresh validity, losing focus or
		/// moving the mouse hides the range tip, and a press on an unfocused field schedules a
		/// caret restore.
		/// </summary>
		[global::IKVM.Attributes.Implements(new string[]
		{
			"java.awt.event.FocusListener",
			"javax.swing.event.DocumentListener"
		})]
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private)]
		internal class FieldListener : global::javax.swing.@event.MouseInputAdapter, global::java.awt.@event.FocusListener, global::javax.swing.@event.DocumentListener
		{
			// The second parameter is unused and receives null; it only selects this constructor.
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(113)]
			internal FieldListener(NumberField nf1, NumberField.SyntheticAccess nf2) : this(nf1)
			{
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(113)]
			private FieldListener(NumberField nf)
			{
				this.owner = nf;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159,
				110,
				98,
				110
			})]
			public virtual void insertUpdate(global::javax.swing.@event.DocumentEvent e)
			{
				NumberField.accessUpdateState(this.owner);
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159,
				108,
				98,
				110
			})]
			public virtual void removeUpdate(global::javax.swing.@event.DocumentEvent e)
			{
				NumberField.accessUpdateState(this.owner);
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159,
				104,
				130,
				110
			})]
			public virtual void focusLost(global::java.awt.@event.FocusEvent e)
			{
				NumberField.accessHideRangeTip(this.owner);
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159,
				102,
				162,
				110,
				109,
				239,
				74
			})]
			public override void mousePressed(global::java.awt.@event.MouseEvent e)
			{
				// Only a press on a field that does not yet have focus is handled. The caret
				// position from before the press is saved, and CaretRestorer puts it back through
				// invokeLater, after the press has been processed.
				if (!this.owner.hasFocus())
				{
					int caretPosition = this.owner.getCaretPosition();
					global::javax.swing.SwingUtilities.invokeLater(new global::cytanor.lib.swing.widgets.NumberField.FieldListener.CaretRestorer(this, caretPosition));
				}
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159,
				97,
				130,
				110
			})]
			public override void mouseMoved(global::java.awt.@event.MouseEvent e)
			{
				NumberField.accessHideRangeTip(this.owner);
			}

			// Attribute changes leave the text unchanged, so validity is not rechecked.
			[global::IKVM.Attributes.LineNumberTable(122)]
			public virtual void changedUpdate(global::javax.swing.@event.DocumentEvent e)
			{
			}

			// Nothing happens on focus gain; the tip appears at the next edit that makes the input
			// invalid.
			[global::IKVM.Attributes.LineNumberTable(147)]
			public virtual void focusGained(global::java.awt.@event.FocusEvent e)
			{
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
			internal NumberField owner;

			// Runnable queued by mousePressed that moves the caret back to the saved position.
			[global::System.Runtime.CompilerServices.SpecialName]
			[global::IKVM.Attributes.InnerClass(null, default(global::IKVM.Attributes.Modifiers))]
			[global::IKVM.Attributes.EnclosingMethod(null, "mousePressed", "(Ljava.awt.event.MouseEvent;)V")]
			internal class CaretRestorer : object, global::java.lang.Runnable
			{
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.LineNumberTable(new byte[]
				{
					159,
					100,
					66,
					127,
					8,
					153
				})]
				public virtual void run()
				{
					// The saved position is checked against the current document length, because
					// the text may have changed between the press and this run; a position out of
					// range is dropped.
					if (this.caretPosition >= 0 && this.caretPosition <= this.listener.owner.getDocument().getLength())
					{
						this.listener.owner.setCaretPosition(this.caretPosition);
					}
				}

				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.LineNumberTable(165)]
				internal CaretRestorer(NumberField.FieldListener nf, int i)
				{
					this.listener = nf;
					this.caretPosition = i;
				}

				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
				internal int caretPosition;

				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
				internal NumberField.FieldListener listener;
			}
		}

		/// <summary>
		/// Empty type whose only use here is as the extra parameter type of FieldListener's
		/// internal constructor.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::IKVM.Attributes.EnclosingMethod(null, null, null)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Synthetic)]
		internal class SyntheticAccess : object
		{
		}
	}
}
