/*
 * Implements a ShowStep that moves keyboard focus to a given component and scrolls it into view.
 * performShowStep only queues a FocusTask with invokeLater, so the work runs later on the event
 * thread. The task skips both actions if the component is not showing by then.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using javax.swing;

namespace cytanor.lib.search
{
    [SourceFile("SourceFile")]
    public class StepSetFocus : Object, ShowStep
    {
        internal class FocusTask : Runnable
        {
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal StepSetFocus step;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(28)]
            internal FocusTask(StepSetFocus ssf)
            {
                step = ssf;
            }

            [LineNumberTable(new byte[]
            {
                159, 135, 162, 115, 146, 159, 4
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void run()
            {
                // isShowing is false unless the component is in a displayed window hierarchy, and
                // then nothing happens.
                if (StepSetFocus.getComponent(step).isShowing())
                {
                    StepSetFocus.getComponent(step).requestFocusInWindow();
                    // A Rectangle of the component's size at origin 0,0 covers its whole area in
                    // its own coordinates, so enclosing scroll panes are asked to reveal all of
                    // it.
                    StepSetFocus.getComponent(step).scrollRectToVisible(new java.awt.Rectangle(StepSetFocus.getComponent(step).getSize()));
                }
            }
        }

        private JComponent component;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 138, 130, 105, 104
        })]
        public StepSetFocus(JComponent compLabel)
        {
            component = compLabel;
        }

        [LineNumberTable(new byte[]
        {
            159, 135, 66, 238, 74
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void performShowStep()
        {
            SwingUtilities.invokeLater(new FocusTask(this));
        }

        /// <summary>
        /// Always null: this step contributes no path name.
        /// </summary>
        [LineNumberTable(45)]
        public virtual string getPathName()
        {
            return null;
        }

        [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        [LineNumberTable(10)]
        internal static JComponent getComponent(StepSetFocus ssf)
        {
            return ssf.component;
        }
    }
}
