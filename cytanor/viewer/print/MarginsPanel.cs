/*
 * Provides the print dialog's margins panel, which lets the user edit the left, right, top and
 * bottom margins and a form-print checkbox, and keeps a MediaPrintableArea in the helper's request
 * attribute set in step with them. Margins are stored in the fields below in sheet terms, while
 * the text fields show them turned to match the requested orientation. CommitMargins maps field
 * values back to sheet terms, SetMargins clamps, checks and stores them and writes the printable
 * area, and ShowMargins maps the stored values back into the fields. Enter or focus loss in any
 * field triggers a commit, the checkbox toggles FormPrint, and RefreshFromAttributes reloads
 * everything from the attribute set.
 */
using ikvm.@internal;

using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.@event;
using java.lang;
using java.text;
using java.util;
using javax.print.attribute;
using javax.print.attribute.standard;
using javax.swing;
using javax.swing.border;
using javax.swing.text;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace cytanor.viewer.print
{
	[System.Serializable]
	[Implements(new string[] { "java.awt.event.ActionListener", "java.awt.event.FocusListener" })]
	[SourceFile("SourceFile")]
	internal class MarginsPanel : JPanel, ActionListener, EventListener, FocusListener
	{
		// Supplies messages, mnemonics, the request attribute set, the print service and the
		// flavor that every margin calculation reads or writes.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private PrintDialogHelper helper;
		private JCheckBox formPrintCheckBox;
		private JFormattedTextField topMarginField;
		private JFormattedTextField bottomMarginField;
		private JFormattedTextField leftMarginField;
		private JFormattedTextField rightMarginField;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int units;
		// The four Float fields hold the last accepted margins in sheet orientation; they stay
		// null until SetMargins first succeeds, and SetMargins reuses them when it is given
		// negative arguments.
		private Float topMargin;
		private Float rightMargin;
		private Float leftMargin;
		private Float bottomMargin;

		public static void InitializeStatics()
		{
		}

		// Lays the controls out in a two-column grid: the checkbox on its own row, a spacer, the
		// left and right labels, their fields, another spacer, the top and bottom labels, then
		// their fields. gridwidth 0 ends a row and -1 places a cell before the row's last one.
		[LineNumberTable(new byte[]
		{
			159, 128, 130, 105, 136, 103, 103, 104, 109, 109,
			140, 104, 156, 172, 110, 108, 104, 149, 108, 104,
			179, 104, 104, 104, 104, 104, 105, 114, 114, 105,
			137, 127, 19, 113, 110, 113, 109, 109, 127, 2,
			110, 113, 109, 109, 127, 2, 110, 113, 109, 109,
			127, 2, 110, 113, 109, 109, 159, 2, 104, 175,
			142, 104, 127, 32, 120, 110, 139, 104, 118, 127,
			11, 120, 110, 139, 104, 143, 104, 175, 142, 104,
			127, 32, 120, 110, 139, 104, 127, 32, 120, 110,
			139, 104, 143, 104, 113
		})]
		internal MarginsPanel(PrintDialogHelper helper)
		{
			GridBagLayout layout = new GridBagLayout();
			GridBagConstraints constraints = new GridBagConstraints();
			this.helper = helper;
			constraints.fill = 2;
			constraints.weightx = 1f;
			constraints.weighty = 0f;
			constraints.insets = PrintDialogHelper.ControlInsets;
			setLayout(layout);
			setBorder(BorderFactory.createTitledBorder(this.helper.getMsg("border.margins")));
			units = PrintDialogHelper.GetDefaultMarginUnit();
			DecimalFormat format;
			string unitLabel;
			// Millimetre values get up to three integer digits and inch values up to two, each
			// with one or two decimals, so 12.5 mm shows as "12.5" and 1 inch as "1.0".
			if (units == 1000)
			{
				format = new DecimalFormat("###.##");
				format.setMaximumIntegerDigits(3);
				unitLabel = this.helper.getMsg("label.millimetres");
			}
			else
			{
				format = new DecimalFormat("##.##");
				format.setMaximumIntegerDigits(2);
				unitLabel = this.helper.getMsg("label.inches");
			}
			format.setMinimumFractionDigits(1);
			format.setMaximumFractionDigits(2);
			format.setMinimumIntegerDigits(1);
			format.setParseIntegerOnly(false);
			format.setDecimalSeparatorAlwaysShown(true);
			// One formatter instance is shared by all four fields; values outside 0 to 999 are
			// rejected, invalid text may be typed freely, and the value commits as soon as the
			// text parses.
			NumberFormatter formatter = new NumberFormatter(format);
			formatter.setMinimum((System.IComparable)new Float(0f));
			formatter.setMaximum((System.IComparable)new Float(999f));
			formatter.setAllowsInvalid(true);
			formatter.setCommitsOnValidEdit(true);
			formPrintCheckBox = PrintDialogHelper.CreateCheckBox("checkbox.formprint", this.helper.getMsg("checkbox.formprint"), this.helper.getMnemonic("checkbox.formprint.mnemonic"), this);
			formPrintCheckBox.setName("Vcb_formprint");
			leftMarginField = new JFormattedTextField(formatter);
			leftMarginField.setName("Vtf_leftMarginField");
			// Each field reports Enter and focus loss to this panel, and both paths end in
			// CommitMargins.
			leftMarginField.addFocusListener(this);
			leftMarginField.addActionListener(this);
			leftMarginField.getAccessibleContext().setAccessibleName(this.helper.getMsg("label.leftmargin"));
			rightMarginField = new JFormattedTextField(formatter);
			rightMarginField.setName("Vtf_rightMarginField");
			rightMarginField.addFocusListener(this);
			rightMarginField.addActionListener(this);
			rightMarginField.getAccessibleContext().setAccessibleName(this.helper.getMsg("label.rightmargin"));
			topMarginField = new JFormattedTextField(formatter);
			topMarginField.setName("Vtf_topMarginField");
			topMarginField.addFocusListener(this);
			topMarginField.addActionListener(this);
			topMarginField.getAccessibleContext().setAccessibleName(this.helper.getMsg("label.topmargin"));
			bottomMarginField = new JFormattedTextField(formatter);
			bottomMarginField.setName("Vtf_bottomMarginField");
			bottomMarginField.addFocusListener(this);
			bottomMarginField.addActionListener(this);
			bottomMarginField.getAccessibleContext().setAccessibleName(this.helper.getMsg("label.bottommargin"));
			constraints.gridwidth = 0;
			PrintDialogHelper.AddComponent(formPrintCheckBox, this, layout, constraints);
			PrintDialogHelper.AddComponent(new JPanel(), this, layout, constraints);
			constraints.gridwidth = -1;
			JLabel.__clinit__();
			JLabel leftLabel = new JLabel(this.helper.getMsg("label.leftmargin") + " " + unitLabel, 10);
			leftLabel.setDisplayedMnemonic(this.helper.getMnemonic("label.leftmargin.mnemonic"));
			leftLabel.setLabelFor(leftMarginField);
			PrintDialogHelper.AddComponent(leftLabel, this, layout, constraints);
			constraints.gridwidth = 0;
			JLabel.__clinit__();
			JLabel rightLabel = new JLabel(this.helper.getMsg("label.rightmargin") + " " + unitLabel, 10);
			rightLabel.setDisplayedMnemonic(this.helper.getMnemonic("label.rightmargin.mnemonic"));
			rightLabel.setLabelFor(rightMarginField);
			PrintDialogHelper.AddComponent(rightLabel, this, layout, constraints);
			constraints.gridwidth = -1;
			PrintDialogHelper.AddComponent(leftMarginField, this, layout, constraints);
			constraints.gridwidth = 0;
			PrintDialogHelper.AddComponent(rightMarginField, this, layout, constraints);
			PrintDialogHelper.AddComponent(new JPanel(), this, layout, constraints);
			constraints.gridwidth = -1;
			JLabel.__clinit__();
			JLabel topLabel = new JLabel(this.helper.getMsg("label.topmargin") + " " + unitLabel, 10);
			topLabel.setDisplayedMnemonic(this.helper.getMnemonic("label.topmargin.mnemonic"));
			topLabel.setLabelFor(topMarginField);
			PrintDialogHelper.AddComponent(topLabel, this, layout, constraints);
			constraints.gridwidth = 0;
			JLabel.__clinit__();
			JLabel bottomLabel = new JLabel(this.helper.getMsg("label.bottommargin") + " " + unitLabel, 10);
			bottomLabel.setDisplayedMnemonic(this.helper.getMnemonic("label.bottommargin.mnemonic"));
			bottomLabel.setLabelFor(bottomMarginField);
			PrintDialogHelper.AddComponent(bottomLabel, this, layout, constraints);
			constraints.gridwidth = -1;
			PrintDialogHelper.AddComponent(topMarginField, this, layout, constraints);
			constraints.gridwidth = 0;
			PrintDialogHelper.AddComponent(bottomMarginField, this, layout, constraints);
		}

		// Makes the panel match the attribute set: the checkbox mirrors whether FormPrint is
		// present, negative arguments make SetMargins reuse the stored margins or derive them from
		// the current printable area, and the result is shown for the current orientation.
		[LineNumberTable(new byte[]
		{
			159, 45, 66, 127, 8, 103, 155, 111
		})]
		public virtual void RefreshFromAttributes()
		{
			formPrintCheckBox.setSelected(helper.requestAttributes.get(ClassLiteral<FormPrint>.Value) != null);
			ApplyFormPrintToggle();
			SetMargins(-1f, -1f, -1f, -1f);
			ShowMargins(GetOrientation());
		}

		// Adds or removes FormPrint to match the checkbox. While form print is on, SetMargins
		// derives the right and bottom margins from the printable area's size, so those two fields
		// are disabled. The toggle itself does not recompute the margins.
		[LineNumberTable(new byte[]
		{
			159, 92, 130, 110, 119, 109, 143, 119,
			109, 143
		})]
		internal virtual void ApplyFormPrintToggle()
		{
			if (formPrintCheckBox.isSelected())
			{
				helper.requestAttributes.add(new FormPrint());
				rightMarginField.setEnabled(false);
				bottomMarginField.setEnabled(false);
			}
			else
			{
				helper.requestAttributes.remove(new FormPrint());
				rightMarginField.setEnabled(true);
				bottomMarginField.setEnabled(true);
			}
		}

		// Reads the four field values, turns them from the orientation shown into sheet terms,
		// then stores and redisplays them. For example, in LANDSCAPE the fields left 10, right 20,
		// top 30 and bottom 40 become left 30, top 20, right 40 and bottom 10, and ShowMargins
		// maps these back to the same field values. If SetMargins rejects the values, ShowMargins
		// puts the previously stored margins back into the fields.
		[LineNumberTable(new byte[]
		{
			159, 87, 66, 119, 119, 119, 151, 137,
			106, 100, 99, 100, 100, 99, 105, 106,
			100, 99, 99, 99, 102, 106, 100, 99,
			99, 99, 132, 107, 107
		})]
		internal virtual void CommitMargins()
		{
			// The casts assume each field holds a Float, as set by ShowMargins or committed by the
			// shared formatter.
			float left = ((Float)leftMarginField.getValue()).floatValue();
			float right = ((Float)rightMarginField.getValue()).floatValue();
			float top = ((Float)topMarginField.getValue()).floatValue();
			float bottom = ((Float)bottomMarginField.getValue()).floatValue();
			OrientationRequested orientation = GetOrientation();
			// PORTRAIT, and any orientation other than the three handled here, leave the values
			// unchanged.
			if (orientation == OrientationRequested.REVERSE_PORTRAIT)
			{
				float oldLeft = left;
				left = right;
				right = oldLeft;
				float oldTop = top;
				top = bottom;
				bottom = oldTop;
			}
			else if (orientation == OrientationRequested.LANDSCAPE)
			{
				float oldLeft = left;
				left = top;
				top = right;
				right = bottom;
				bottom = oldLeft;
			}
			else if (orientation == OrientationRequested.REVERSE_LANDSCAPE)
			{
				float oldLeft = left;
				left = bottom;
				bottom = right;
				right = top;
				top = oldLeft;
			}
			SetMargins(left, right, top, bottom);
			ShowMargins(orientation);
		}

		// Returns the orientation in the request attribute set, or the print service's default
		// when none has been requested.
		[LineNumberTable(new byte[]
		{
			159, 35, 130, 103, 120, 100, 152
		})]
		private OrientationRequested GetOrientation()
		{
			Class orientationClass = ClassLiteral<OrientationRequested>.Value;
			OrientationRequested orientation = (OrientationRequested)helper.requestAttributes.get(orientationClass);
			if (orientation == null)
			{
				return (OrientationRequested)helper.printService.getDefaultAttributeValue(orientationClass);
			}
			return orientation;
		}

		// Works out the paper size and the supported printable area, fills in, clamps or derives
		// the margins, and stores them only if the printable width and height left over are both
		// positive. On success it adds a MediaPrintableArea built from the margins to the request
		// set. On rejection it returns without changing anything.
		[LineNumberTable(new byte[]
		{
			159, 75, 98, 103, 120, 100, 152, 99,
			131, 125, 110, 157, 110, 106, 137, 100,
			182, 104, 115, 139, 127, 2, 122, 208,
			100, 191, 16, 111, 143, 190, 159, 10,
			159, 2, 110, 110, 110, 176, 111, 111,
			119, 215, 104, 111, 111, 109, 111, 111,
			141, 103, 165, 103, 165, 103, 165, 104,
			133, 134, 105, 106, 119, 124, 106, 119,
			125, 106, 119, 122, 106, 119, 183, 109,
			106, 130, 110, 106, 162, 110, 110, 110,
			143, 127, 6
		})]
		internal virtual void SetMargins(float left, float right, float top, float bottom)
		{
			Class areaClass = ClassLiteral<MediaPrintableArea>.Value;
			MediaPrintableArea currentArea = (MediaPrintableArea)helper.requestAttributes.get(areaClass);
			if (currentArea == null)
			{
				currentArea = (MediaPrintableArea)helper.printService.getDefaultAttributeValue(areaClass);
			}
			MediaPrintableArea supportedArea = null;
			MediaSize mediaSize = null;
			Media media = (Media)helper.requestAttributes.get(ClassLiteral<Media>.Value);
			// Only a MediaSizeName can be turned into a paper size, so any other requested media
			// falls back to the service's default media.
			if (media == null || (!(media is MediaSizeName)))
			{
				media = (Media)helper.printService.getDefaultAttributeValue(ClassLiteral<Media>.Value);
			}
			if (media != null && media is MediaSizeName)
			{
				MediaSizeName sizeName = (MediaSizeName)media;
				mediaSize = MediaSize.getMediaSizeForName(sizeName);
			}
			if (mediaSize == null)
			{
				// Falls back to an 8.5 by 11 sheet, with 25400 as the library's inch unit.
				mediaSize = new MediaSize(8.5f, 11f, 25400);
			}
			if (media != null)
			{
				// The service is queried with a copy of the request set that also holds the chosen
				// media, so the query leaves the request set itself unchanged.
				HashPrintRequestAttributeSet attributes = new HashPrintRequestAttributeSet(helper.requestAttributes);
				attributes.add(media);
				object supportedValues = helper.printService.getSupportedAttributeValues(areaClass, helper.flavor, attributes);
				if (supportedValues is MediaPrintableArea[] && ((MediaPrintableArea[])supportedValues).Length > 0)
				{
					supportedArea = ((MediaPrintableArea[])supportedValues)[0];
				}
			}
			if (supportedArea == null)
			{
				// With no supported area reported, the whole sheet counts as printable, so every
				// minimum margin below becomes zero.
				supportedArea = new MediaPrintableArea(0f, 0f, mediaSize.getX(units), mediaSize.getY(units), units);
			}
			float paperWidth = mediaSize.getX(units);
			float paperHeight = mediaSize.getY(units);
			int formPrint = ((helper.requestAttributes.get(ClassLiteral<FormPrint>.Value) != null) ? 1 : 0);
			// A single negative argument replaces all four. The stored margins are used when all
			// four exist; otherwise they are derived from the current area. For example, on an 8.5
			// inch wide sheet with an area at x 0.5 and width 7.5, left is 0.5 and right is 8.5 -
			// 0.5 - 7.5 = 0.5.
			if (left < 0f || right < 0f || top < 0f || bottom < 0f)
			{
				if (leftMargin != null && rightMargin != null && topMargin != null && bottomMargin != null)
				{
					left = leftMargin.floatValue();
					top = topMargin.floatValue();
					right = rightMargin.floatValue();
					bottom = bottomMargin.floatValue();
				}
				else
				{
					left = currentArea.getX(units);
					top = currentArea.getY(units);
					right = (float)(paperWidth - left - currentArea.getWidth(units));
					bottom = (float)(paperHeight - top - currentArea.getHeight(units));
				}
			}
			// Without form print, each margin is raised to at least the supported area's margin.
			// For example, a supported area at x 0.25 with width 8 on an 8.5 sheet gives a minimum
			// right margin of 0.25.
			if (formPrint == 0)
			{
				float minLeft = supportedArea.getX(units);
				float areaWidth = supportedArea.getWidth(units);
				float minRight = (float)(paperWidth - minLeft - areaWidth);
				float minTop = supportedArea.getY(units);
				float areaHeight = supportedArea.getHeight(units);
				float minBottom = (float)(paperHeight - minTop - areaHeight);
				if (left < minLeft)
				{
					left = minLeft;
				}
				if (top < minTop)
				{
					top = minTop;
				}
				if (right < minRight)
				{
					right = minRight;
				}
				if (bottom < minBottom)
				{
					bottom = minBottom;
				}
			}
			else
			{
				// With form print, the printable size stays that of the current area. One margin
				// per axis is kept and the opposite one is recomputed, with the kept sides
				// depending on orientation. For PORTRAIT with width 8.5, area width 7.5 and left
				// 1.0, right becomes 0.0.
				OrientationRequested orientation = GetOrientation();
				if (orientation == OrientationRequested.PORTRAIT)
				{
					right = (float)(paperWidth - currentArea.getWidth(units) - left);
					bottom = (float)(paperHeight - currentArea.getHeight(units) - top);
				}
				else if (orientation == OrientationRequested.REVERSE_PORTRAIT)
				{
					left = (float)(paperWidth - currentArea.getWidth(units) - right);
					top = (float)(paperHeight - currentArea.getHeight(units) - bottom);
				}
				else if (orientation == OrientationRequested.LANDSCAPE)
				{
					right = (float)(paperWidth - currentArea.getWidth(units) - left);
					top = (float)(paperHeight - currentArea.getHeight(units) - bottom);
				}
				else if (orientation == OrientationRequested.REVERSE_LANDSCAPE)
				{
					left = (float)(paperWidth - currentArea.getWidth(units) - right);
					bottom = (float)(paperHeight - currentArea.getHeight(units) - top);
				}
			}
			float printableWidth = (float)(paperWidth - left - right);
			// Only left and top are checked for negativity, alongside the positive printable width
			// and height.
			if (printableWidth <= 0f || left < 0f)
			{
				return;
			}
			float printableHeight = (float)(paperHeight - top - bottom);
			if (printableHeight <= 0f || top < 0f)
			{
				return;
			}
			leftMargin = new Float(left);
			rightMargin = new Float(right);
			topMargin = new Float(top);
			bottomMargin = new Float(bottom);
			helper.requestAttributes.add(new MediaPrintableArea(left, top, printableWidth, printableHeight, units));
		}

		// Fills the fields from the stored margins turned to the given orientation; this is the
		// inverse of the mapping in CommitMargins. For any other orientation the fields are left
		// as they are.
		[LineNumberTable(new byte[]
		{
			159, 42, 98, 105, 114, 114, 114, 119,
			105, 114, 114, 114, 119, 105, 114, 114,
			114, 116, 105, 114, 114, 114, 148
		})]
		private void ShowMargins(OrientationRequested orientationRequested)
		{
			if (orientationRequested == OrientationRequested.PORTRAIT)
			{
				leftMarginField.setValue(leftMargin);
				rightMarginField.setValue(rightMargin);
				topMarginField.setValue(topMargin);
				bottomMarginField.setValue(bottomMargin);
			}
			else if (orientationRequested == OrientationRequested.REVERSE_PORTRAIT)
			{
				leftMarginField.setValue(rightMargin);
				rightMarginField.setValue(leftMargin);
				topMarginField.setValue(bottomMargin);
				bottomMarginField.setValue(topMargin);
			}
			else if (orientationRequested == OrientationRequested.LANDSCAPE)
			{
				leftMarginField.setValue(bottomMargin);
				rightMarginField.setValue(topMargin);
				topMarginField.setValue(leftMargin);
				bottomMarginField.setValue(rightMargin);
			}
			else if (orientationRequested == OrientationRequested.REVERSE_LANDSCAPE)
			{
				leftMarginField.setValue(topMargin);
				rightMarginField.setValue(bottomMargin);
				topMarginField.setValue(rightMargin);
				bottomMarginField.setValue(leftMargin);
			}
		}

		// The checkbox only toggles FormPrint, and Enter in any margin field commits all four
		// fields at once.
		[LineNumberTable(new byte[]
		{
			159, 100, 162, 104, 106, 137, 137
		})]
		public virtual void actionPerformed(ActionEvent actionEvent)
		{
			object source = actionEvent.getSource();
			if (source == formPrintCheckBox)
			{
				ApplyFormPrintToggle();
			}
			else
			{
				CommitMargins();
			}
		}

		// Leaving a field commits every field, so an edit is applied even without pressing Enter.
		[LineNumberTable(new byte[]
		{
			159, 96, 98, 105
		})]
		public virtual void focusLost(FocusEvent focusEvent)
		{
			CommitMargins();
		}

		// Nothing needs to happen on focus gain; the method exists to satisfy FocusListener.
		[LineNumberTable(195)]
		public virtual void focusGained(FocusEvent focusEvent)
		{
		}

		[HideFromJava]
		static MarginsPanel()
		{
			JPanel.__clinit__();
		}

		[HideFromJava]
		protected MarginsPanel(SerializationInfo serializationInfo, StreamingContext streamingContext)
			: base(serializationInfo, streamingContext)
		{
		}
	}
}
