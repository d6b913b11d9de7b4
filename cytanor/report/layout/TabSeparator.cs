/*
 * Represents a tab within laid-out text as a layout element with a set width that prints as a tab
 * character and can be marked as filled. A shared default instance of width 300 is built once,
 * when the class is first used, and is returned by Default.
 */
namespace cytanor.report.layout
{
    using System;
    using System.Runtime.Serialization;
    using System.Runtime.CompilerServices;
    using IKVM.Attributes;
    using IKVM.Runtime;
    using java = global::java;

    /// <summary>
    /// This class represents a tab character within laid out text.
    /// </summary>
    [Serializable]
    public class TabSeparator : LayoutElement {
        internal static LayoutElement DefaultInstance;

        /// <summary>
        /// Only the two-argument constructor sets this, so tabs made with the width-only
        /// constructor always report false from IsFilled.
        /// </summary>
        private bool filled;

        public TabSeparator(int i) : base() {
            setWidth(i);
            offset = 5;
        }

        public TabSeparator(int i, bool filled) : base() {
            setWidth(i);
            this.filled = filled;
            offset = 5;
        }

        public override string toString() {
            return "\t";
        }
        [HideFromJava]
        protected TabSeparator(SerializationInfo serializationInfo, StreamingContext context) : base(serializationInfo, context) { }

        public virtual bool IsFilled() {
            return this.filled;
        }

        static TabSeparator() {
            TabSeparator.DefaultInstance = new TabSeparator(300);
        }

        public static void Reset() {
        }

        public static LayoutElement Default {
            get {
                return DefaultInstance;
            }
        }
    }
}
