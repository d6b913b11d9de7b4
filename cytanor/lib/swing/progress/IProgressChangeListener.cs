/*
 * Declares a listener that receives the current progress message and the current integer value.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace cytanor.lib.swing.progress
{
    [SourceFile("SourceFile")]
    public interface IProgressChangeListener
    {
        void setCurrentMessage(string str);

        void setCurrentValue(int i);
    }
}
