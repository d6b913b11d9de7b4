/*
 * A check box whose left inset is always zero and which otherwise behaves like JCheckBox.
 * getInsets asks the base class for its insets and returns a new Insets object with left set to
 * zero, keeping top, bottom and right; each constructor only forwards its arguments to the
 * matching JCheckBox constructor.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.lib.swing.widgets;

namespace cytanor.lib.swing.widgets
{
    [Serializable]
    [SourceFile("SourceFile")]
    public class SolrivikCheckBox : javax.swing.JCheckBox
    {
        [LineNumberTable(new byte[] { 159, 118, 66, 104, 100, 159, 2 })]
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public override global::java.awt.Insets getInsets()
        {
            // The base insets are copied into a new object rather than changed. java.awt.Insets
            // takes its arguments as top, left, bottom, right, so base insets (4, 6, 4, 6) come
            // back as (4, 0, 4, 6).
            global::java.awt.Insets i = base.getInsets();
            if(i != null)
                return new global::java.awt.Insets(i.top, 0, i.bottom, i.right);
            // Reached only when the base class returned null, and that null is handed back as is.
            return i;
        }

        [LineNumberTable(new byte[] { 159, 138, 162, 105 })]
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public SolrivikCheckBox()
            : base()
        {
        }

        [LineNumberTable(new byte[] { 159, 131, 162, 106 })]
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public SolrivikCheckBox(global::javax.swing.Icon icon)
            : base(icon)
        {
        }

        [LineNumberTable(new byte[] { 159, 121, 162, 106 })]
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public SolrivikCheckBox(string text)
            : base(text)
        {
        }

        [LineNumberTable(new byte[] { 159, 123, 130, 107 })]
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public SolrivikCheckBox(string text, global::javax.swing.Icon icon)
            : base(text, icon)
        {
        }

        [LineNumberTable(new byte[] { 159, 135, 66, 106 })]
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public SolrivikCheckBox(global::javax.swing.Action a)
            : base(a)
        {
        }

        /// <summary>
        /// Used by .NET serialization; it passes the stream data to the base class and does no
        /// other setup.
        /// </summary>
        [HideFromJava]
        protected SolrivikCheckBox(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
