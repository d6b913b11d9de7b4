/*
 * Declares a bar that listens for property changes and takes its settings from a
 * java.util.Properties object.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.beans;
using java.util;

namespace cytanor.lib.swing.control
{
    [Implements(new string[] { "java.beans.PropertyChangeListener" })]
    [SourceFile("SourceFile")]
    public interface ControlBar : PropertyChangeListener, java.util.EventListener
    {
        void setBarProperties(Properties p);
    }
}
