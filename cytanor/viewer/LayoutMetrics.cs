/*
 * Holds integer layout values and a long size for one layout item. Each field is set and read only
 * through its own getter and setter. There is no validation and nothing is derived, so values are
 * returned exactly as stored. Every field starts at zero until a setter is called.
 */
namespace cytanor.viewer
{
    public class LayoutMetrics
    {
        private int code;
        private int left;
        private int top;
        private int right;
        private int bottom;
        private int margin;
        private int spacing;
        private int padding;
        /// <summary>
        /// This is the only long field, so it can hold values beyond the int range of the edge and
        /// spacing fields.
        /// </summary>
        private long size;

        /// <summary>
        /// Being internal, this constructor lets only code in this assembly create instances, and
        /// all values start at zero.
        /// </summary>
        internal LayoutMetrics()
        {
        }

        internal virtual int GetLeft()
        {
            return left;
        }

        internal virtual int GetTop()
        {
            return top;
        }

        internal virtual int GetRight()
        {
            return right;
        }

        internal virtual int GetBottom()
        {
            return bottom;
        }

        internal virtual void SetCode(int value)
        {
            code = value;
        }

        internal virtual int GetCode()
        {
            return code;
        }

        internal virtual void SetLeft(int value)
        {
            left = value;
        }

        internal virtual void SetTop(int value)
        {
            top = value;
        }

        internal virtual void SetRight(int value)
        {
            right = value;
        }

        internal virtual void SetBottom(int value)
        {
            bottom = value;
        }

        internal virtual void SetMargin(int value)
        {
            margin = value;
        }

        internal virtual int GetMargin()
        {
            return margin;
        }

        internal virtual void SetSpacing(int value)
        {
            spacing = value;
        }

        internal virtual int GetSpacing()
        {
            return spacing;
        }

        internal virtual void SetPadding(int value)
        {
            padding = value;
        }

        internal virtual int GetPadding()
        {
            return padding;
        }

        internal virtual void SetSize(long value)
        {
            size = value;
        }

        internal virtual long GetSize()
        {
            return size;
        }
    }
}
