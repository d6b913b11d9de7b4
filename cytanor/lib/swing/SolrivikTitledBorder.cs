/*
 * Makes a TitledBorder whose insets are 2 pixels wider on the left and right than the base class
 * reports.
 */
using System;

namespace cytanor.lib.swing
{

    [Serializable]
    public class SolrivikTitledBorder : javax.swing.border.TitledBorder
    {

        public SolrivikTitledBorder (string title) : base(title) { }

        public override java.awt.Insets getBorderInsets(java.awt.Component c)
        {
            java.awt.Insets borderInsets = base.getBorderInsets(c);
            borderInsets.left += 2;
            borderInsets.right += 2;
            return borderInsets;
        }

        /// <summary>
        /// The overload that fills orig is widened too, so both ways of asking for insets agree.
        /// </summary>
        public override java.awt.Insets getBorderInsets(java.awt.Component c, java.awt.Insets orig)
        {
            java.awt.Insets borderInsets = base.getBorderInsets(c, orig);
            borderInsets.left += 2;
            borderInsets.right += 2;
            return borderInsets;
        }
    }
}
