// Stand-in for javax.swing.text.NavigationFilter: caret moves pass through it unchanged unless a subclass intervenes.
namespace javax.swing.text
{
    public abstract partial class NavigationFilter : java.lang.Object
    {
        public virtual void setDot(FilterBypass fb, int dot, Position.Bias bias) => fb.setDot(dot, bias);
        public virtual void moveDot(FilterBypass fb, int dot, Position.Bias bias) => fb.moveDot(dot, bias);
        /// <summary>
        /// Steps one offset, even north or south, and leaves biasRet unset; Swing asks the text UI.
        /// </summary>
        public virtual int getNextVisualPositionFrom(JTextComponent text, int pos, Position.Bias bias, int direction, Position.Bias[] biasRet) =>
            
            direction == javax.swing.SwingConstants.WEST || direction == javax.swing.SwingConstants.NORTH ? global::System.Math.Max(0, pos - 1)
            : global::System.Math.Min(text.getDocument().getLength(), pos + 1);

        public abstract partial class FilterBypass : java.lang.Object
        {
            public abstract Caret getCaret();
            public abstract void setDot(int dot, Position.Bias bias);
            public abstract void moveDot(int dot, Position.Bias bias);
        }
    }
}
