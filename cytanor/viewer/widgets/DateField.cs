/*
 * A formatted text field for a date, optionally with a time, that paints a calendar icon at its
 * right edge. Clicking the icon, or double-clicking anywhere in the field, opens a DateWindow
 * popup below the field. The chosen date is set as the value and committed, and then focus moves
 * on. With background validation on, a document listener re-checks the text after each insert or
 * removal and tints the field light red while the text doesn't parse. The icon and its gray
 * disabled copy are loaded once, in the static constructor, and shared by all instances.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using j = IKVM.Runtime.JNI;


namespace cytanor.viewer.widgets
{
	[SourceFile("SourceFile")]
	[Serializable]
	public partial class DateField : javax.swing.JFormattedTextField
	{
		/// <summary>
		/// Shared by all instances; its width also sizes the click area and the right inset, so
		/// every instance needs the static constructor to have loaded it.
		/// </summary>
		private static javax.swing.Icon icon;

		private static javax.swing.Icon iconDisabled;

		/// <summary>
		/// Highlight color that updateBackground applies while validation is on and the text fails
		/// to parse.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private java.awt.Color background;

		private bool timeEnabled;

		private bool validateBackground;

		private javax.swing.@event.MouseInputAdapter mouseInputAdapter;

		/// <summary>
		/// When set, an empty time-enabled field opens the popup at today's midnight instead of
		/// with no date.
		/// </summary>
		private bool prepareToNullTime;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeDateField()
		{
		}

		/// <summary>
		/// The static accessors below give the nested handler classes access to private members.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(49)]
		internal static bool IsPointOverIcon(cytanor.viewer.widgets.DateField df, java.awt.Point p)
		{
			return df.isInButtonArea(p);
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(49)]
		internal static bool IsTimeEnabled(cytanor.viewer.widgets.DateField df)
		{
			return df.timeEnabled;
		}

		/// <summary>
		/// Blank or whitespace-only text clears the value to null instead of being parsed, so
		/// emptying the field commits without a ParseException; any other text goes through the
		/// formatter's normal parse, which may throw.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.text.ParseException" })]
		[LineNumberTable(new byte[] { 159, 75, 66, 115, 138, 137 })]
		public override void commitEdit()
		{
			if (java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim(getText())) == 0)
			{
				setValue(null);
			}
			else
			{
				base.commitEdit();
			}
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(49)]
		internal static bool IsPrepareToNullTime(cytanor.viewer.widgets.DateField df)
		{
			return df.prepareToNullTime;
		}

		/// <summary>
		/// Parses the current text rather than the committed value, so the result reflects
		/// uncommitted edits; unparseable text gives null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 69, 66, 127, 14, 98 })]
		public virtual java.util.Date getDate()
		{
			java.util.Date result;
			try
			{
				result = (java.util.Date)getFormatter().stringToValue(getText());

			}
			catch (java.text.ParseException)
			{
				return null;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 118, 65, 67, 234, 26, 187, 168, 168, 142,
			232, 92, 105, 140, 104, 105, 109, 109, 244, 80
		})]
		public DateField(java.text.Format format, bool withTime) : base(format)
		{
			bool withTime2 = withTime;
			background = new java.awt.Color(255, 179, 179);
			timeEnabled = true;
			validateBackground = false;
			mouseInputAdapter = new MouseHandler(this, null);
			prepareToNullTime = false;
			// Only DateFormat instances go to EnsureTwoDigitYear; any other format is used as
			// given.
			if (format is java.text.DateFormat)
			{
				cytanor.viewer.DatePromptFactory.EnsureTwoDigitYear((java.text.DateFormat)format);
			}
			timeEnabled = withTime2;
			setColumns(10);
			// One handler object serves both click and pointer-movement events.
			addMouseListener(mouseInputAdapter);
			addMouseMotionListener(mouseInputAdapter);
			getDocument().addDocumentListener(new DocumentChangeListener(this));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 108, 162, 113, 143, 159, 8
		})]
		private void updateBackground()
		{
			// Highlight only while validating and the text fails to parse; otherwise restore the
			// look-and-feel's normal background, or its inactive background when disabled.
			if (validateBackground && getDate() == null)
			{
				setBackground(background);
			}
			else
			{
				setBackground((!isEnabled()) ? javax.swing.UIManager.getColor("TextField.inactiveBackground") : javax.swing.UIManager.getColor("TextField.background"));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(235)]
		private bool isInButtonArea(java.awt.Point p)
		{
			// True when the point lies within the icon width plus 4 pixels of the right edge; for
			// example, width 120 with a 16-pixel icon accepts x from 100 upward.
			return getWidth() - p.x <= DateField.icon.getIconWidth() + 4;
		}

		/// <summary>
		/// A field with the prompt's own edit format: date and time when withTime is set, else the
		/// date alone.
		/// </summary>
		public DateField(bool withTime) : this(withTime ? cytanor.viewer.PromptValue.DateTimeChoiceFormat : cytanor.viewer.PromptValue.DateChoiceFormat, withTime)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 124, 162, 106 })]
		public DateField() : this(false)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 110, 97, 67, 106, 104, 137
		})]
		public virtual void setBackgroundValidate(bool b)
		{
			// Only an actual change of the setting triggers a background refresh.
			bool flag = b;
			if (validateBackground != flag)
			{
				validateBackground = flag;
				updateBackground();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 82, 162, 104, 117, 117, 105, 145, 145
		})]
		protected override void paintComponent(java.awt.Graphics g)
		{
			base.paintComponent(g);
			// The icon sits 2 pixels from the right edge and is centred vertically: height 24 with
			// a 16-pixel icon puts it at y 4.
			int num = getWidth() - DateField.icon.getIconWidth() - 2;
			int num2 = (getHeight() - DateField.icon.getIconHeight()) / 2;
			if (isEnabled())
			{
				DateField.icon.paintIcon(this, g, num, num2);
			}
			else
			{
				DateField.iconDisabled.paintIcon(this, g, num, num2);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 78, 130, 104, 122 })]
		public override java.awt.Insets getInsets()
		{
			java.awt.Insets insets = base.getInsets();
			// Widening the right inset by the icon's space keeps typed text from running under the
			// painted icon.
			insets.right += DateField.icon.getIconWidth() + 2;
			return insets;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 72, 98, 106 })]
		public virtual void setDate(java.util.Date date)
		{
			setValue(date);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.text.ParseException" })]
		[LineNumberTable(new byte[]
		{
			159, 66, 98, 136, 109, 142
		})]
		public virtual void validateInput()
		{
			// Throws ParseException when non-empty text fails to parse; the parsed result is
			// discarded and the value is left unchanged, and null or empty text passes.
			string text = getText();
			if (text != null && java.lang.String.instancehelper_length(text) > 0)
			{
				getFormatter().stringToValue(text);
			}
		}

		[LineNumberTable(new byte[] { 159, 63, 161, 67, 104 })]
		public virtual void setPrepareToNullTime(bool prepareToNullTime)
		{
			bool flag = prepareToNullTime;
			this.prepareToNullTime = flag;
		}

		/// <summary>
		/// Reports whether validation is switched on, not whether the field is currently tinted.
		/// </summary>
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(49)]
		internal static bool IsHighlighted(cytanor.viewer.widgets.DateField df)
		{
			return df.validateBackground;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(49)]
		internal static void RefreshBackground(cytanor.viewer.widgets.DateField df)
		{
			df.updateBackground();
		}

		[LineNumberTable(new byte[]
		{
			159, 129, 71, 176
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		static DateField()
		{
			cytanor.viewer.widgets.DateField.icon = ViewerUtils.getImageIcon("date.gif");
			// The cast requires getImageIcon to have returned an ImageIcon; the disabled icon is a
			// grayed copy of its image.
			cytanor.viewer.widgets.DateField.iconDisabled = new javax.swing.ImageIcon(javax.swing.GrayFilter.createDisabledImage(((javax.swing.ImageIcon)DateField.icon).getImage()));
		}

		[HideFromJava]
		protected DateField(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		[InnerClass(null, Modifiers.Private)]
		internal class MouseHandler : javax.swing.@event.MouseInputAdapter
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal cytanor.viewer.widgets.DateField owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(148)]
			private MouseHandler(cytanor.viewer.widgets.DateField df)
			{
				owner = df;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 103, 66, 127, 17, 109, 237, 69, 103, 100,
				199, 109, 126, 104, 107, 107, 107, 170, 105, 159,
				37, 159, 35, 100, 199, 238, 69, 106, 101, 142,
				191, 1, 3, 163, 236, 73
			})]
			public override void mouseReleased(java.awt.@event.MouseEvent e)
			{
				if (!owner.isEnabled())
				{
					return;
				}
				// A single click counts only over the icon, while a double click anywhere in the
				// field also opens the popup.
				if (e.getClickCount() <= 1 && !cytanor.viewer.widgets.DateField.IsPointOverIcon(owner, e.getPoint()))
				{
					return;
				}
				java.awt.Window windowAncestor = javax.swing.SwingUtilities.getWindowAncestor(e.getComponent());
				java.awt.Point locationOnScreen = owner.getLocationOnScreen();
				// The global dialog decoration default is switched off while the popup is
				// constructed, and switched back on afterwards only if it was on before.
				int num = javax.swing.JDialog.isDefaultLookAndFeelDecorated() ? 1 : 0;
				if (num != 0)
				{
					javax.swing.JDialog.setDefaultLookAndFeelDecorated(false);
				}
				java.util.Date date = owner.getDate();
				// An empty, time-enabled field with prepareToNullTime set starts the popup at
				// today's date with hours, minutes and seconds set to zero; milliseconds are left
				// as they are.
				if (date == null && cytanor.viewer.widgets.DateField.IsTimeEnabled(owner) && cytanor.viewer.widgets.DateField.IsPrepareToNullTime(owner))
				{
					java.util.GregorianCalendar gregorianCalendar = new java.util.GregorianCalendar();
					gregorianCalendar.set(java.util.Calendar.HOUR_OF_DAY, 0);
					gregorianCalendar.set(java.util.Calendar.MINUTE, 0);
					gregorianCalendar.set(java.util.Calendar.SECOND, 0);
					date = gregorianCalendar.getTime();
				}
				DateWindow dateWindow;
				// The popup is owned by the enclosing dialog or frame and placed at the field's
				// left screen edge, just below the field.
				if (windowAncestor is java.awt.Dialog)
				{
					DateWindow.InitializeClass();
					dateWindow = new DateWindow((java.awt.Dialog)windowAncestor, locationOnScreen.x, locationOnScreen.y + owner.getHeight(), date, true, cytanor.viewer.widgets.DateField.IsTimeEnabled(owner));
				}
				else
				{
					DateWindow.InitializeClass();
					dateWindow = new DateWindow((java.awt.Frame)windowAncestor, locationOnScreen.x, locationOnScreen.y + owner.getHeight(), date, true, cytanor.viewer.widgets.DateField.IsTimeEnabled(owner));
				}
				if (num != 0)
				{
					javax.swing.JDialog.setDefaultLookAndFeelDecorated(true);
				}
				// Queued to run after the current event, so the popup's focus request happens
				// outside this handler.
				javax.swing.SwingUtilities.invokeLater(new WindowFocusTask(this, dateWindow));
				java.util.Date selected = dateWindow.getSelected();
				// With no selection, the field is left unchanged.
				if (selected == null)
				{
					return;
				}
				owner.setValue(selected);
				try
				{
					// A ParseException from the commit is swallowed, and the value set just above
					// stays.
					owner.commitEdit();
				}
				catch (java.text.ParseException)
				{
				}
				javax.swing.SwingUtilities.invokeLater(new FocusTransferTask(this));
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 88, 98, 116, 145, 127, 15
			})]
			public override void mouseMoved(java.awt.@event.MouseEvent e)
			{
				if (cytanor.viewer.widgets.DateField.IsPointOverIcon(owner, e.getPoint()))
				{
					owner.setCursor(java.awt.Cursor.getDefaultCursor());
				}
				// This last call decides the cursor: the default arrow over the icon and the text
				// cursor elsewhere.
				owner.setCursor((!cytanor.viewer.widgets.DateField.IsPointOverIcon(owner, e.getPoint())) ? java.awt.Cursor.getPredefinedCursor(java.awt.Cursor.TEXT_CURSOR) : java.awt.Cursor.getDefaultCursor());
			}

			/// <summary>
			/// The second argument is not used; the outer constructor passes null for it.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Synthetic)]
			[LineNumberTable(148)]
			internal MouseHandler(cytanor.viewer.widgets.DateField df1, cytanor.viewer.widgets.DateField.DocumentChangeListener df2)
			: this(df1)
			{
			}

			[SpecialName]
			[EnclosingMethod(null, "mouseReleased", "(Ljava.awt.event.MouseEvent;)V")]
			internal class FocusTransferTask : java.lang.Object, java.lang.Runnable
			{
				[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
				internal cytanor.viewer.widgets.DateField.MouseHandler parent;

				[MethodImpl(MethodImplOptions.NoInlining)]
				[LineNumberTable(201)]
				internal FocusTransferTask(cytanor.viewer.widgets.DateField.MouseHandler df)
				{
					parent = df;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				[LineNumberTable(new byte[] { 159, 92, 162, 115 })]
				public virtual void run()
				{
					parent.owner.transferFocus();
				}
			}

			[SpecialName]
			[EnclosingMethod(null, "mouseReleased", "(Ljava.awt.event.MouseEvent;)V")]
			internal class WindowFocusTask : java.lang.Object, java.lang.Runnable
			{
				[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
				internal DateWindow popup;

				[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
				internal cytanor.viewer.widgets.DateField.MouseHandler parent;

				[MethodImpl(MethodImplOptions.NoInlining)]
				[LineNumberTable(188)]
				internal WindowFocusTask(cytanor.viewer.widgets.DateField.MouseHandler df, DateWindow dw)
				{
					parent = df;
					popup = dw;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				[LineNumberTable(new byte[] { 159, 95, 130, 109 })]
				public virtual void run()
				{
					popup.requestFocusInWindow();
				}
			}
		}

		[EnclosingMethod(null, "<init>", "(Ljava.text.Format;Z)V")]
		[Implements(new string[] { "javax.swing.event.DocumentListener" })]
		[SpecialName]
		internal class DocumentChangeListener : java.lang.Object, javax.swing.@event.DocumentListener, java.util.EventListener
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal cytanor.viewer.widgets.DateField owner;

			[LineNumberTable(104)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal DocumentChangeListener(cytanor.viewer.widgets.DateField df)
			{
				owner = df;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 116, 162, 110, 142 })]
			public virtual void removeUpdate(javax.swing.@event.DocumentEvent e)
			{
				if (cytanor.viewer.widgets.DateField.IsHighlighted(owner))
				{
					cytanor.viewer.widgets.DateField.RefreshBackground(owner);
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 114, 98, 110, 142 })]
			public virtual void insertUpdate(javax.swing.@event.DocumentEvent e)
			{
				if (cytanor.viewer.widgets.DateField.IsHighlighted(owner))
				{
					cytanor.viewer.widgets.DateField.RefreshBackground(owner);
				}
			}

			// Attribute changes don't alter the text, so there is nothing to re-check.
			[LineNumberTable(118)]
			public virtual void changedUpdate(javax.swing.@event.DocumentEvent e)
			{
			}
		}
	}
}
