/*
 * Extends ControlBar with a border setter, registration of property change listeners, and
 * getComponent. getComponent hands out the JComponent behind the bar.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.beans;
using javax.swing;
using javax.swing.border;

namespace cytanor.lib.swing.control
{
    [Implements(new string[] { "cytanor.lib.swing.control.ControlBar" })]
    [SourceFile("SourceFile")]
    public interface NavigationBar : ControlBar, PropertyChangeListener, java.util.EventListener
    {
        void setBorder(Border b);

        void addPropertyChangeListener(PropertyChangeListener pcl);

        JComponent getComponent();
    }
}
