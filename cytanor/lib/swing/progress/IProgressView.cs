/*
 * Declares a view of progress that exposes its AWT component and its IProgressModel. It lets
 * ActionListeners be added and removed for cancel, toggles the cancel button, refreshes, and stops
 * a timer.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.awt;
using java.awt.@event;
using javax.swing;

namespace cytanor.lib.swing.progress
{
    [SourceFile("SourceFile")]
    public interface IProgressView
    {
        void addCancelListener(ActionListener al);

        void refresh();

        void setCancelButtonEnabled(bool b);

        java.awt.Component getComponent();

        IProgressModel getProgressModel();

        void removeCancelListener(ActionListener al);

        void stopTimer();
    }
}
