/*
 * Shows one toggle button per control from a ControlManager, stacked in a vertical box inside a
 * white panel with 10-pixel padding, and reports a click by firing a "SELECTED" property change
 * that carries the control's name. The bar also listens for property changes. "SELECTED" with a
 * Control marks and scrolls to that control's button, "ADD" inserts a button, and "REMOVE" drops
 * one. NavigationButtonList keeps its entries list, the box's children and selectedIndex in step,
 * and any change to the box calls the owner's checkSize. Button widths are clamped between
 * minWidth and maxWidth.
 */
using System;
using System.Runtime.Serialization;

#pragma warning disable 1591

namespace cytanor.lib.swing.control
{
	[Serializable]
	public class SideNavigationBar : SideBar, NavigationBar, ControlBar, java.beans.PropertyChangeListener, java.util.EventListener
	{
		/// <summary>
		/// Owns the box of button panels and the parallel entries list; entry i's panel is always
		/// the i-th panel in the box, separated from its neighbours by 10-pixel struts.
		/// </summary>
		internal class NavigationButtonList : java.lang.Object
		{
			private javax.swing.Box box;

			/// <summary>
			/// Index into entries of the selected button; shifted on insert and remove so it keeps
			/// pointing at the same entry, and -1 once the list is empty.
			/// </summary>
			internal int selectedIndex;

			internal java.util.ArrayList entries;

			private javax.swing.ButtonGroup buttonGroup;

			/// <summary>
			/// Computed once from the initial control count, so controls added later get the same
			/// setting even if the count has changed since.
			/// </summary>
			private bool activateOnSearch;

			internal SideNavigationBar owner;

			/// <summary>
			/// The listener is attached only after the initial fill, so the first buttons trigger
			/// no checkSize calls.
			/// </summary>
			internal NavigationButtonList(SideNavigationBar bar, javax.swing.JPanel panel, ControlManager manager)
			{
				this.owner = bar;
				this.box = javax.swing.Box.createVerticalBox();
				this.selectedIndex = 0;
				this.entries = new java.util.ArrayList();
				this.buttonGroup = new javax.swing.ButtonGroup();
				panel.add(this.box);
				this.activateOnSearch = (manager.getControlCount() > 1);
				int num = 0;
				while (true)
				{
					if (num >= manager.getControlCount())
					{
						break;
					}
					this.addControl(manager.getControl(num));
					num++;
				}
				this.box.addContainerListener(new SizeCheckListener(this));
			}

			internal virtual void addControl(Control control)
			{
				this.addControl(control, this.entries.size());
			}

			/// <summary>
			/// index must be in 0..entries.size(); a larger value fails at entries.get. Box layout
			/// is panel, strut, panel, strut, panel. For example, with A and B present, inserting C
			/// at 1 finds B's panel at box position 2, places C's panel at 2 and a strut at 3,
			/// giving A, strut, C, strut, B.
			/// </summary>
			internal virtual void addControl(Control control, int index)
			{
				NavigationEntry entry = new NavigationEntry();
				entry.button = this.owner.createButton(control, this.activateOnSearch);
				this.buttonGroup.add(entry.button);
				javax.swing.JToggleButton jToggleButton = entry.button;
				jToggleButton.setUI(new GlassButtonUI(entry.button));
				entry.button.setBorder(new cytanor.lib.swing.border.GlassButtonBorder(new java.awt.Insets(3, 6, 3, 6)));
				entry.button.setRolloverEnabled(true);
				entry.button.addActionListener(this.owner.actionListener);
				entry.panel = this.createButtonPanel(entry.button);
				// The first entry gets no strut before it, and any index is ignored here.
				if (this.entries.size() == 0)
				{
					this.box.add(entry.panel);
					this.entries.add(0, entry);
				}
				else if (index == this.entries.size())
				{
					this.box.add(javax.swing.Box.createVerticalStrut(10));
					this.box.add(entry.panel);
					this.entries.add(entry);
				}
				else
				{
					javax.swing.JPanel toBeInsertedComp = ((NavigationEntry)this.entries.get(index)).panel;
					// Looks up the box position of the panel currently at index, because struts
					// make box positions differ from entry indices.
					int num = -1;
					for (int j = 0; j < this.box.getComponentCount(); j++)
					{
						if (toBeInsertedComp == this.box.getComponent(j))
						{
							num = j;
							break;
						}
					}
					if (num == -1)
					{
						num = this.box.getComponentCount();
					}
					// Entries at or after index move up by one, so the selection moves with them.
					if (this.selectedIndex >= index)
					{
						this.selectedIndex++;
					}
					this.box.add(entry.panel, num);
					this.box.add(javax.swing.Box.createVerticalStrut(10), num + 1);
					this.entries.add(index, entry);
				}
			}

			/// <summary>
			/// Matches on the button's stored name rather than object identity; a control with no
			/// matching button is ignored.
			/// </summary>
			internal virtual void removeControl(Control control)
			{
				int num = -1;
				for (int i = 0; i < this.entries.size(); i++)
				{
					NavigationEntry entry = (NavigationEntry)this.entries.get(i);
					if (java.lang.Object.instancehelper_equals(entry.button.getClientProperty(PROPERTY_NAME), control.getName()))
					{
						num = i;
						break;
					}
				}
				if (num == -1)
				{
					return;
				}
				NavigationEntry entry2 = (NavigationEntry)this.entries.get(num);
				entry2.button.removeActionListener(this.owner.actionListener);
				this.buttonGroup.remove(entry2.button);
				int num2 = -1;
				for (int j = 0; j < this.box.getComponentCount(); j++)
				{
					if (entry2.panel == this.box.getComponent(j))
					{
						num2 = j;
						break;
					}
				}
				// Removes the strut after the panel first, so num2 still points at the panel; the
				// last panel has no following strut.
				if (num2 < this.box.getComponentCount() - 1)
				{
					this.box.remove(num2 + 1);
				}
				this.box.remove(num2);
				// Recorded before indices shift, since selectedIndex may be adjusted below.
				bool flag = this.selectedIndex == num;
				if (this.selectedIndex > num)
				{
					this.selectedIndex--;
				}
				this.entries.remove(entry2);
				// Clamps to the new last entry; an empty list leaves -1.
				if (this.selectedIndex >= this.entries.size())
				{
					this.selectedIndex = this.entries.size() - 1;
				}
				// When the selected entry was removed, its successor (or the new last entry) is
				// announced instead. Example: A, B, C with B selected; removing B leaves index 1,
				// now C, so "SELECTED" fires with C's name.
				if (flag && this.selectedIndex >= 0)
				{
					NavigationEntry entry3 = (NavigationEntry)this.entries.get(this.selectedIndex);
					string name = (string)entry3.button.getClientProperty(PROPERTY_NAME);
					if (name != null && java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim(name)) > 0)
					{
						this.owner.firePropertyChange("SELECTED", null, name);
					}
				}
			}

			private javax.swing.JPanel createButtonPanel(javax.swing.JToggleButton button)
			{
				javax.swing.JPanel jPanel = new javax.swing.JPanel(new java.awt.BorderLayout());
				jPanel.add(button, "Center");
				return jPanel;
			}

			/// <summary>
			/// Fires for struts as well as panels, so one add or remove can call checkSize twice.
			/// </summary>
			internal class SizeCheckListener : java.awt.@event.ContainerAdapter
			{
				internal NavigationButtonList list;

				internal SizeCheckListener(NavigationButtonList list)
				{
					this.list = list;
				}

				public override void componentAdded(java.awt.@event.ContainerEvent e)
				{
					this.list.owner.checkSize();
				}

				public override void componentRemoved(java.awt.@event.ContainerEvent e)
				{
					this.list.owner.checkSize();
				}
			}
		}

		/// <summary>
		/// The panel, not the button, is what sits in the box, so lookups in the box compare
		/// panels.
		/// </summary>
		internal class NavigationEntry : java.lang.Object
		{
			internal javax.swing.JPanel panel;

			internal javax.swing.JToggleButton button;

			internal NavigationEntry()
			{
			}
		}

		protected SideNavigationBar(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Reads minWidth and maxWidth from the owner on every layout pass, so a later
		/// setBarProperties takes effect. Example with 100 and 250: a preferred width of 60 becomes
		/// 100 and one of 300 becomes 250; height is untouched.
		/// </summary>
		[Serializable]
		internal class NavigationToggleButton : javax.swing.JToggleButton
		{
			private const long serialVersionUID = 1L;

			internal SideNavigationBar owner;

			internal NavigationToggleButton(SideNavigationBar bar)
			{
				this.owner = bar;
			}

			protected NavigationToggleButton(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			public override java.awt.Dimension getPreferredSize()
			{
				java.awt.Dimension preferredSize = base.getPreferredSize();
				return new java.awt.Dimension(java.lang.Math.min(this.owner.maxWidth, java.lang.Math.max(this.owner.minWidth, preferredSize.width)), preferredSize.height);
			}

			public override java.awt.Dimension getMinimumSize()
			{
				java.awt.Dimension minimumSize = base.getMinimumSize();
				return new java.awt.Dimension(java.lang.Math.max(this.owner.minWidth, minimumSize.width), minimumSize.height);
			}

			public override java.awt.Dimension getMaximumSize()
			{
				java.awt.Dimension maximumSize = base.getMaximumSize();
				return new java.awt.Dimension(java.lang.Math.min(this.owner.maxWidth, maximumSize.width), maximumSize.height);
			}
		}

		/// <summary>
		/// Shared by every button; it turns a click into a "SELECTED" event on the bar.
		/// </summary>
		internal class ButtonActionListener : java.lang.Object, java.awt.@event.ActionListener, java.util.EventListener
		{
			internal SideNavigationBar owner;

			internal ButtonActionListener(SideNavigationBar bar)
			{
				this.owner = bar;
			}

			/// <summary>
			/// Walks up the parent chain until a component carries a non-blank name; returns null
			/// when the top is reached or a parent is not a JComponent.
			/// </summary>
			private string findControlName(javax.swing.JComponent component)
			{
				string text = (string)component.getClientProperty(PROPERTY_NAME);
				if (text != null && java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim(text)) > 0)
				{
					return text;
				}
				java.awt.Container parent = component.getParent();
				if (parent != null && parent is javax.swing.JComponent)
				{
					return this.findControlName((javax.swing.JComponent)parent);
				}
				return null;
			}

			public virtual void actionPerformed(java.awt.@event.ActionEvent e)
			{
				if (e.getSource() is javax.swing.JComponent)
				{
					javax.swing.JComponent component = (javax.swing.JComponent)e.getSource();
					string text = this.findControlName(component);
					if (text != null && java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim(text)) > 0)
					{
						this.owner.firePropertyChange("SELECTED", null, text);
					}
				}
			}
		}

		public const string PROPERTY_MIN_WIDTH = "NavigationBar.MinWidth";

		/// <summary>
		/// createButton and propertyChange use the same literal value directly.
		/// </summary>
		private const string PROPERTY_NAME = "CONTROL_NAME";

		private ButtonActionListener actionListener;

		private NavigationButtonList buttonList;

		/// <summary>
		/// Lower clamp for button width, overridable through setBarProperties; maxWidth has no
		/// setter here.
		/// </summary>
		private int minWidth = 100;

		private int maxWidth = 250;

		/// <summary>
		/// When activateOnSearch is set and the control is Searchable, the button is handed to it
		/// as its activate object. The name stored under PROPERTY_NAME is the key used for every
		/// later lookup.
		/// </summary>
		private javax.swing.JToggleButton createButton(Control c, bool activateOnSearch)
		{
			javax.swing.JToggleButton jToggleButton = new NavigationToggleButton(this);
			if (activateOnSearch && c is cytanor.lib.search.Searchable)
			{
				((cytanor.lib.search.Searchable)c).setActivateObjects(new object[]
				{
					jToggleButton
				});
			}
			jToggleButton.setHorizontalAlignment(2);
			jToggleButton.setHorizontalTextPosition(4);
			jToggleButton.setText(c.getName());
			jToggleButton.setIcon(c.getIcon());
			jToggleButton.setName("cytanor.lib.navigationbar." + c.getName());
			jToggleButton.putClientProperty("CONTROL_NAME", c.getName());
			return jToggleButton;
		}

		/// <summary>
		/// The padded white panel becomes the bar's content and holds the button box.
		/// </summary>
		private void initContent(ControlManager cm)
		{
			javax.swing.JPanel jPanel = new javax.swing.JPanel();
			jPanel.setBackground(java.awt.Color.WHITE);
			jPanel.setOpaque(true);
			jPanel.setBorder(javax.swing.BorderFactory.createEmptyBorder(10, 10, 10, 10));
			this.buttonList = new NavigationButtonList(this, jPanel, cm);
			base.setContent(jPanel);
		}

		/// <summary>
		/// actionListener must exist before initContent, because each initial button is given
		/// owner.actionListener as it is created.
		/// </summary>
		public SideNavigationBar(ControlManager manager)
		{
			this.actionListener = new ButtonActionListener(this);
			this.initContent(manager);
		}

		/// <summary>
		/// Measures a plain button with the same text, icon and alignment but without the glass UI,
		/// border or width clamping, so the result can differ from real button sizes.
		/// </summary>
		public static int getWidthForControl(Control control)
		{
			javax.swing.JToggleButton jToggleButton = new javax.swing.JToggleButton();
			jToggleButton.setHorizontalAlignment(2);
			jToggleButton.setHorizontalTextPosition(4);
			jToggleButton.setText(control.getName());
			jToggleButton.setIcon(control.getIcon());
			return jToggleButton.getMinimumSize().width;
		}

		/// <summary>
		/// For "SELECTED" the new value must be a Control. If no button matches, the previously
		/// selected index is reselected. setSelected through the ButtonGroup clears the other
		/// buttons.
		/// </summary>
		public virtual void propertyChange(java.beans.PropertyChangeEvent evt)
		{
			if (java.lang.String.instancehelper_equals(evt.getPropertyName(), "SELECTED"))
			{
				Control control = (Control)evt.getNewValue();
				string name = control.getName();
				int num = 0;
				while (true)
				{
					if (num >= this.buttonList.entries.size())
					{
						break;
					}
					javax.swing.JToggleButton jToggleButton = ((NavigationEntry)this.buttonList.entries.get(num)).button;
					if (java.lang.Object.instancehelper_equals(jToggleButton.getClientProperty("CONTROL_NAME"), name))
					{
						this.buttonList.selectedIndex = num;
						jToggleButton.scrollRectToVisible(new java.awt.Rectangle(jToggleButton.getSize()));
						break;
					}
					num++;
				}
				javax.swing.JToggleButton jToggleButton2 = ((NavigationEntry)this.buttonList.entries.get(this.buttonList.selectedIndex)).button;
				jToggleButton2.setSelected(true);
			}
			if (java.lang.String.instancehelper_equals(evt.getPropertyName(), "ADD"))
			{
				Control c = (Control)evt.getNewValue();
				// The old value optionally carries the insertion index; null appends.
				java.lang.Integer integer = (java.lang.Integer)evt.getOldValue();
				if (integer == null)
				{
					this.buttonList.addControl(c);
				}
				else
				{
					this.buttonList.addControl(c, integer.intValue());
				}
				// Revalidates so the layout reflects the changed box.
				this.revalidate();
			}
			if (java.lang.String.instancehelper_equals(evt.getPropertyName(), "REMOVE"))
			{
				Control c2 = (Control)evt.getNewValue();
				this.buttonList.removeControl(c2);
				this.revalidate();
			}
		}

		/// <summary>
		/// Only the minimum width is read; a non-numeric value makes Integer.valueOf throw.
		/// </summary>
		public virtual void setBarProperties(java.util.Properties properties)
		{
			if (properties.containsKey("NavigationBar.MinWidth"))
			{
				this.minWidth = java.lang.Integer.valueOf(properties.getProperty("NavigationBar.MinWidth")).intValue();
			}
		}

		public virtual javax.swing.JComponent getComponent()
		{
			return this;
		}

		/// <summary>
		/// Explicit interface members forward to the component's own setBorder and
		/// addPropertyChangeListener.
		/// </summary>
		void NavigationBar.setBorder(javax.swing.border.Border border)
		{
			this.setBorder(border);
		}

		void NavigationBar.addPropertyChangeListener(java.beans.PropertyChangeListener listener)
		{
			this.addPropertyChangeListener(listener);
		}
	}
}
