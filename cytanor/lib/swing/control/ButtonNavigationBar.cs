/*
 * Shows one toggle button per control of a ControlManager in a left-aligned inner tool bar, and
 * keeps those buttons in step with control events. Each button stores its control's name as a
 * client property. That name is the only link used to find the button again when a SELECTED, ADD
 * or REMOVE event reaches propertyChange. A button press goes through the shared
 * NavigationActionListener, which recovers the name and fires a SELECTED property change from the
 * bar itself, with the name as the new value. All buttons share one ButtonGroup, and an optional
 * search panel can be docked on the east side.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.lib.search;
using cytanor.lib.swing;
using IKVM.Attributes;
using javax.swing;

namespace cytanor.lib.swing.control
{
    /// <summary>
    /// Implements NavigationBar and ControlBar and listens for property changes; getComponent hands
    /// out the bar itself.
    /// </summary>
    [Serializable, global::IKVM.Attributes.Implements(new string[] { "cytanor.lib.swing.control.NavigationBar" })]
    public class ButtonNavigationBar : JToolBar, NavigationBar, ControlBar, java.beans.PropertyChangeListener, java.util.EventListener
    {
        public const string PROPERTY_MIN_WIDTH = "NavigationBar.MinWidth";

        // Client-property key under which each button stores its control's name; propertyChange
        // and the action listener both look buttons up by this key.
        private const string PROPERTY_NAME = "CONTROL_NAME";

        // One listener instance is shared by every button this bar creates.
        private ButtonNavigationBar.NavigationActionListener actionListener;

        // Holds every toggle button, so selecting one deselects the others.
        private ButtonGroup buttonGroup;

        // Inner bar that holds only the buttons, so the outer BorderLayout keeps its east side
        // free for addSearchPanel.
        private JToolBar toolBar;

        private ControlManager controlManager;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void init()
        {
            setLayout(new java.awt.BorderLayout());
            add(toolBar, "Center");
            // Left-aligned flow with 10 pixel horizontal and vertical gaps between buttons.
            toolBar.setLayout(new java.awt.FlowLayout(java.awt.FlowLayout.LEFT, 10, 10));
            for (int i = 0; i < controlManager.getControlCount(); i++)
            {
                toolBar.add(createButton(controlManager.getControl(i)));
            }

            // Neither bar can be dragged off, and the inner bar paints no border or background.
            toolBar.setFloatable(false);
            toolBar.setBorderPainted(false);
            toolBar.setOpaque(false);
            setFloatable(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private JToggleButton createButton(Control control)
        {
            // A control without an icon gets a blank 32 by 32 image with an alpha channel, whose
            // pixels start out fully transparent.
            JToggleButton jtogglebutton = ButtonFactory.createToggleButton(control.getIcon() ?? new ImageIcon(new java.awt.image.BufferedImage(32, 32, java.awt.image.BufferedImage.TYPE_4BYTE_ABGR)), control.getName());
            jtogglebutton.setSize(32, 32);
            // Searchable controls receive the button as their activate object.
            if (control is Searchable)
            {
                ((Searchable) control).setActivateObjects(new object[] { jtogglebutton });
            }

            // The component name is built from the control's position in the manager; for example,
            // index 2 gives ButtonNavigationBar.tab2.
            jtogglebutton.setName(("ButtonNavigationBar.tab" + controlManager.indexOf(control)));
            jtogglebutton.putClientProperty(ButtonNavigationBar.PROPERTY_NAME, control.getName());
            jtogglebutton.addActionListener(actionListener);
            buttonGroup.add(jtogglebutton);
            return jtogglebutton;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ButtonNavigationBar(ControlManager controlmanager)
        {
            actionListener = new ButtonNavigationBar.NavigationActionListener(this);

            buttonGroup = new ButtonGroup();

            toolBar = new JToolBar();

            controlManager = controlmanager;
            init();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void addSearchPanel(Searcher searcher)
        {
            SearchPanel searchpanel = new SearchPanel();
            searchpanel.setBorder(new javax.swing.border.EmptyBorder(0, 0, 0, 0));
            searchpanel.setOpaque(false);
            searchpanel.setSearcher(searcher);
            this.add(searchpanel, "East");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void propertyChange(java.beans.PropertyChangeEvent propertychangeevent)
        {
            if (java.lang.String.instancehelper_equals(propertychangeevent.getPropertyName(), "SELECTED"))
            {
                Control control = (Control) propertychangeevent.getNewValue();
                string s = control.getName();
                java.awt.Component[] acomponent = toolBar.getComponents();
                for (int j = 0; j < acomponent.Length; j++)
                {
                    java.awt.Component component = acomponent[j];
                    if (component is AbstractButton)
                    {
                        AbstractButton abstractbutton = (AbstractButton) component;
                        // Buttons are matched by comparing their stored name with the control's
                        // name, so controls that share a name match the same buttons.
                        if (java.lang.Object.instancehelper_equals(abstractbutton.getClientProperty(ButtonNavigationBar.PROPERTY_NAME), s))
                        {
                            // The matching button is selected later on the event dispatch thread
                            // through SelectButtonRunnable, while every other button is cleared at
                            // once.
                            SwingUtilities.invokeLater(new ButtonNavigationBar.SelectButtonRunnable(this, abstractbutton));
                        }
                        else
                        {
                            abstractbutton.setSelected(false);
                        }
                    }
                }
            }

            if (java.lang.String.instancehelper_equals(propertychangeevent.getPropertyName(), "ADD"))
            {
                Control control = (Control) propertychangeevent.getNewValue();
                // The old value carries an optional insertion index; null appends the button at
                // the end of toolBar.
                java.lang.Integer integer = (java.lang.Integer) propertychangeevent.getOldValue();
                JToggleButton jtogglebutton = createButton(control);
                if (integer == null)
                {
                    toolBar.add(jtogglebutton);
                    buttonGroup.add(jtogglebutton);
                }
                else
                {
                    toolBar.add(jtogglebutton, integer.intValue());
                    buttonGroup.add(jtogglebutton);
                }

                // Revalidates so the layout picks up the new button.
                revalidate();
            }

            if (java.lang.String.instancehelper_equals(propertychangeevent.getPropertyName(), "REMOVE"))
            {
                Control control = (Control) propertychangeevent.getNewValue();
                string s = control.getName();
                java.awt.Component[] acomponent = toolBar.getComponents();
                for (int j = 0; j < acomponent.Length; j++)
                {
                    java.awt.Component component = acomponent[j];
                    if (component is AbstractButton)
                    {
                        AbstractButton abstractbutton = (AbstractButton) component;
                        // Only the first button with the control's name is removed from both
                        // toolBar and buttonGroup, and then the scan stops.
                        if (java.lang.Object.instancehelper_equals(abstractbutton.getClientProperty(ButtonNavigationBar.PROPERTY_NAME), s))
                        {
                            toolBar.remove(abstractbutton);
                            buttonGroup.remove(abstractbutton);
                            break;
                        }
                    }
                }
            }
        }

        [LineNumberTable(250)]
        public virtual void setBarProperties(java.util.Properties properties)
        {
        }

        [LineNumberTable(257)]
        public virtual JComponent getComponent()
        {
            return this;
        }

        [LineNumberTable(79)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void fireChange(ButtonNavigationBar buttonnavigationbar, string s, object obj, object obj1)
        {
            buttonnavigationbar.firePropertyChange(s, obj, obj1);
        }

        // Explicit NavigationBar members forward to the inherited JComponent methods.
        void NavigationBar.setBorder(javax.swing.border.Border border)
        {
            this.setBorder(border);
        }

        void NavigationBar.addPropertyChangeListener(java.beans.PropertyChangeListener propertychangelistener)
        {
            this.addPropertyChangeListener(propertychangelistener);
        }

        // Serialization constructor that only passes the data to the base class.
        [HideFromJava]
        protected ButtonNavigationBar(SerializationInfo serializationinfo, StreamingContext streamingcontext)
            : base(serializationinfo, streamingcontext)
        {
        }

        // Deferred task queued by propertyChange that marks one button selected when run.
        internal class SelectButtonRunnable : java.lang.Object, java.lang.Runnable
        {
            internal AbstractButton button;

            internal ButtonNavigationBar bar;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal SelectButtonRunnable(ButtonNavigationBar buttonnavigationbar, AbstractButton abstractbutton1)
            {
                bar = buttonnavigationbar;
                button = abstractbutton1;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void run()
            {
                button.setSelected(true);
            }
        }

        [Implements(new string[] { "java.awt.event.ActionListener" })]
        internal class NavigationActionListener : java.lang.Object, java.awt.@event.ActionListener, java.util.EventListener
        {
            internal ButtonNavigationBar bar;

            [LineNumberTable(263)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal NavigationActionListener(ButtonNavigationBar buttonnavigationbar1)
            {
                bar = buttonnavigationbar1;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private string getControlName(JComponent jcomponent)
            {
                string s = (string) jcomponent.getClientProperty(ButtonNavigationBar.PROPERTY_NAME);
                if (s != null && java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim(s)) > 0)
                {
                    return s;
                }

                java.awt.Container container = jcomponent.getParent();
                if (container != null && container is JComponent)
                {
                    return getControlName((JComponent) container);
                }
                else
                {
                    return null;
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void actionPerformed(java.awt.@event.ActionEvent actionevent)
            {
                // Events whose source is not a JComponent, or that resolve to no name, fire
                // nothing. Because the old value is null, the change is fired even when the same
                // button is pressed twice.
                if (actionevent.getSource() is JComponent)
                {
                    JComponent jcomponent = (JComponent)actionevent.getSource();
                    string s = getControlName(jcomponent);
                    if (s != null && java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim(s)) > 0)
                    {
                        ButtonNavigationBar.fireChange(bar, "SELECTED", null, s);
                    }
                }
            }
        }
    }
}
