/*
 * A combo box for choosing the zoom of a report view, either as a percentage or as one of three
 * automatic fitting modes. Choices from the list or typed text arrive in itemStateChanged, which
 * pushes an automatic-zoom type or a zoom factor into the view held in reportView. ShowZoomFactor
 * works the other way, rendering the view's factor as percent text. The settingZoom and updating
 * flags, together with briefly removing the item listener, keep these two directions from
 * triggering each other. reportView is set only through ShowZoomFactor, so it must be called
 * before selections take effect.
 */
using System.Runtime.CompilerServices;
using IKVM.Runtime;
using java.awt.@event;
using java.beans;
using java.text;
using cytanor.viewer.i18n;

namespace cytanor.viewer.widgets
{
	public class ZoomBox : javax.swing.JComboBox, ItemListener, PropertyChangeListener
	{
		/// <summary>
		/// Percentages offered as plain options; index 3, which is 100, is the initial selection in
		/// BuildItems.
		/// </summary>
		internal static int[] PresetZoomLevels = new int[] { 400, 200, 150, 100, 75, 50, 25, 10 };

		private ReportView reportView;

		/// <summary>
		/// Set while setEnabled changes the selection, so itemStateChanged ignores that change.
		/// </summary>
		private bool updating;

		/// <summary>
		/// True while this box is pushing a zoom into the view, so a ZoomFactor property change
		/// arriving meanwhile is ignored in propertyChange.
		/// </summary>
		private bool settingZoom;

		public static int[] ZoomLevels
		{
			get { return PresetZoomLevels; }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void ShowZoomFactor(ReportView view)
		{
			this.reportView = view;
			if (view != null)
			{
				// Percent format with up to two decimals: a factor of 1.5 shows as "150%" and
				// 0.333 as "33.3%", in a locale using those symbols.
				NumberFormat format = NumberFormat.getPercentInstance();
				format.setMinimumFractionDigits(0);
				format.setMaximumFractionDigits(2);
				// The listener is detached while selecting, so the new text is not treated as a
				// user choice.
				this.removeItemListener(this);
				this.setSelectedItem(format.format((double)this.reportView.getZoomFactor()));
				this.addItemListener(this);
			}
		}

		internal virtual void BuildItems()
		{
			for (int num = 0; num < PresetZoomLevels.Length; num++)
				this.addItem(new ZoomOption(this, PresetZoomLevels[num]));
			this.setEditable(true);
			// The three text-only options carry the automatic zoom types 1 to 3 passed to
			// setAutomaticZoomType; type 0 is used with a fixed factor.
			this.addItem(new ZoomOption(this, Messages.getMsg("zoomBox.pageWidth"), 1));
			this.addItem(new ZoomOption(this, Messages.getMsg("zoomBox.pageHeight"), 2));
			this.addItem(new ZoomOption(this, Messages.getMsg("zoomBox.wholePage"), 3));
			this.setSelectedIndex(3);
			this.addItemListener(this);
			// Eleven rows fit all 8 presets and the 3 automatic options without scrolling.
			this.setMaximumRowCount(11);
			this.setToolTipText(Messages.getMsg("zoomBox.zoomLevel"));
		}

		public ZoomBox()
		{
			this.BuildItems();
		}

		public virtual void itemStateChanged(ItemEvent evt)
		{
			if (evt.getStateChange() != ItemEvent.SELECTED || this.updating)
				return;
			NumberFormat format = NumberFormat.getNumberInstance();
			if (this.getSelectedItem() is ZoomOption)
			{
				ZoomOption option = (ZoomOption)this.getSelectedItem();
				this.settingZoom = true;
				try
				{
					// A text-only option selects an automatic mode by its value; a percentage
					// option clears the mode with type 0 and sets a factor, so 75 becomes 0.75.
					if (option.IsTextOnly())
						this.reportView.setAutomaticZoomType(option.getValue());
					else
					{
						this.reportView.setAutomaticZoomType(0);
						this.reportView.setZoomFactor((float)(option.getValue() / 100d));
					}
				}
				finally
				{
					this.settingZoom = false;
				}
			}
			else
			{
				// Anything else is text typed by the user. NumberFormat.parse reads the leading
				// number, so "150" or "150%" becomes 1.5, and ShowZoomFactor then rewrites the box
				// in percent form; unparseable text is ignored and the zoom stays as it was.
				string s = java.lang.Object.instancehelper_toString(this.getSelectedItem());
				try
				{
					java.lang.Number number = format.parse(s);
					this.reportView.setAutomaticZoomType(0);
					this.reportView.setZoomFactor((float)(number.floatValue() / 100d));
					this.ShowZoomFactor(this.reportView);
				}
				catch (ParseException)
				{
				}
				catch (System.Exception x)
				{
					// Other failures are printed if they map to a Java exception and are rethrown
					// otherwise.
					java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(x, ByteCodeHelper.MapFlags.None);
					if (ex == null)
						throw;
					ViewerUtils.printStackTrace(ex);
				}
			}
		}

		public override void setEnabled(bool enabled)
		{
			int i = (enabled ? 1 : 0);
			base.setEnabled(i != 0);
			// Focus is turned off during the update and restored afterwards; it stays off if an
			// exception escapes.
			this.setFocusable(false);
			this.updating = true;
			try
			{
				if (i != 0)
					this.ShowZoomFactor(this.reportView);
				else
				{
					this.removeItemListener(this);
					// A disabled box shows an empty entry instead of a zoom value.
					this.setSelectedItem("");
					this.addItemListener(this);
				}
				this.updating = false;
			}
			catch
			{
				this.updating = false;
				throw;
			}
			this.setFocusable(true);
		}

		public virtual void propertyChange(PropertyChangeEvent evt)
		{
			// Zoom changes made elsewhere refresh the displayed percentage.
			if (java.lang.String.instancehelper_equals(evt.getPropertyName(), "ZoomFactor") && !this.settingZoom)
				this.ShowZoomFactor(this.reportView);
		}

		/// <summary>
		/// A list entry that is either a percentage (textOnly false, value in percent) or a
		/// labelled automatic mode (textOnly true, value is the zoom type); toString supplies the
		/// text the combo box displays.
		/// </summary>
		internal class ZoomOption : java.lang.Object
		{
			private int value;

			private bool textOnly;

			internal string description;

			internal ZoomBox Owner;

			internal virtual bool IsTextOnly()
			{
				return this.textOnly;
			}

			internal virtual void SetTextOnly(bool textOnly)
			{
				int flag = (textOnly ? 1 : 0);
				this.textOnly = (flag != 0);
			}

			internal virtual int getValue()
			{
				return this.value;
			}

			internal virtual void setValue(int value)
			{
				this.value = value;
			}

			public ZoomOption(ZoomBox owner, int value)
			{
				this.Owner = owner;
				this.textOnly = false;
				this.setValue(value);
				this.SetTextOnly(false);
			}

			public ZoomOption(ZoomBox owner, string description, int value)
			{
				this.Owner = owner;
				this.textOnly = false;
				this.description = description;
				this.setValue(value);
				this.SetTextOnly(true);
			}

			public override string toString()
			{
				return this.IsTextOnly() ? this.description : new java.lang.StringBuilder().append(this.getValue()).append("%").toString();
			}
		}
	}
}
