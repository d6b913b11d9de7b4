/*
 * Holds layout bookkeeping for one entry: a sequence number, nesting level, label, text line and
 * layout handler, with no behavior of its own.
 */
namespace cytanor.report
{
    using System;
    using System.Runtime.CompilerServices;

    public class LayoutState : java.lang.Object
    {
        internal int Sequence;
        internal int Level;
        internal string Label;
        internal cytanor.report.layout.TextLine Layout;
        internal cytanor.report.layout.LayoutHandler LayoutContext;
        public LayoutState()
        {
        }
    }
}
