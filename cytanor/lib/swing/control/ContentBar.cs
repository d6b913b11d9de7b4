/*
 * Stacks one card per control in a CardLayout and shows the card whose name matches the selected
 * control. Each card is keyed by its control's name, set when the control is added. Controls
 * marked scrollable are first wrapped in a borderless JScrollPane. propertyChange keeps the cards
 * in step with SELECTED, ADD and REMOVE events, each carrying a Control as the new value.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using javax.swing;

namespace cytanor.lib.swing.control
{
    [Serializable, global::IKVM.Attributes.Implements(new string[] { "cytanor.lib.swing.control.ControlBar" })]
    public class ContentBar : JPanel, ControlBar, java.beans.PropertyChangeListener, java.util.EventListener
    {
        // Layout shared by every card; show looks cards up by the name given to add.
        private java.awt.CardLayout cardLayout;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addControl(Control c)
        {
            // Clamping with max keeps the index at 0 rather than -1 when the panel is still empty.
            addControl(c, java.lang.Math.max(0, getComponentCount() - 1));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addControl(Control c, int index)
        {
            // Every control must be a JComponent, or this cast throws.
            JComponent component = (JComponent) c;
            // Only an explicit Boolean TRUE under CONTROL_SCROLLABLE triggers wrapping; a missing
            // property leaves the control unwrapped.
            if (java.lang.Boolean.TRUE.Equals(component.getClientProperty("CONTROL_SCROLLABLE")))
            {
                component = new JScrollPane(component);
                ((JScrollPane) component).setBorder(null);
                ((JScrollPane) component).getVerticalScrollBar().setUnitIncrement(10);
            }

            // The control's name becomes the card name, so it must match the name used when a
            // SELECTED event is shown.
            add(component, c.getName(), index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addControls(ControlManager controlmanager)
        {
            // The layout must be set before the first add, so that each component is registered
            // under its card name.
            setLayout(cardLayout);
            for (int i = 0; i < controlmanager.getControlCount(); i++)
            {
                Control c = controlmanager.getControl(i);
                addControl(c);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void removeControl(Control c)
        {
            // A control may sit directly in the panel or inside a scroll pane added by addControl,
            // so both forms are checked.
            for (int i = 0; i < getComponentCount(); i++)
            {
                java.awt.Component component = getComponent(i);
                if (component == c)
                {
                    remove(component);
                }
                else if (component is JScrollPane && ((JScrollPane) component).getViewport().getView() == c)
                {
                    remove(component);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ContentBar(ControlManager controlmanager)
        {
            // cardLayout must exist before addControls installs it as the layout.
            cardLayout = new java.awt.CardLayout();
            addControls(controlmanager);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void propertyChange(java.beans.PropertyChangeEvent propertychangeevent)
        {
            if (java.lang.String.instancehelper_equals(propertychangeevent.getPropertyName(), "SELECTED"))
            {
                Control c = (Control) propertychangeevent.getNewValue();
                cardLayout.show(this, c.getName());
            }

            if (java.lang.String.instancehelper_equals(propertychangeevent.getPropertyName(), "ADD"))
            {
                Control c = (Control) propertychangeevent.getNewValue();
                java.lang.Integer integer = (java.lang.Integer) propertychangeevent.getOldValue();
                // A null old value means no insertion index was given.
                if (integer == null)
                {
                    addControl(c);
                }
                else
                {
                    addControl(c, integer.intValue());
                }
            }

            if (java.lang.String.instancehelper_equals(propertychangeevent.getPropertyName(), "REMOVE"))
            {
                Control c = (Control) propertychangeevent.getNewValue();
                removeControl(c);
            }
        }

        [LineNumberTable(173)]
        public virtual void setBarProperties(java.util.Properties properties)
        {
        }

        [HideFromJava]
        protected ContentBar(SerializationInfo serializationinfo, StreamingContext streamingcontext)
            : base(serializationinfo, streamingcontext)
        {
        }
    }
}
