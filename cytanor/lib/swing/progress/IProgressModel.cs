/*
 * Extends Swing's BoundedRangeModel, which keeps a value between a minimum and a maximum, with a
 * current message that can be set and read.
 */
using IKVM.Attributes;
using javax.swing;

namespace cytanor.lib.swing.progress
{
    [SourceFile("SourceFile")]
    [Implements(new string[] { "javax.swing.BoundedRangeModel" })]
    public interface IProgressModel : BoundedRangeModel
    {
        void setCurrentMessage(string str);

        string getCurrentMessage();
    }
}
