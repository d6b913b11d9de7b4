/*
 * Builds a header strip on a gradient panel that fills the component: a bold title over a
 * description on the left, and an icon on the right. The constructor fixes the description wrap
 * width and creates the labels before any setter runs, so the three setters work only after
 * initComponents. Each setDescription measures the wrapped description once at that width.
 * getPreferredSize keeps the panel at least 65 pixels high and never lets its height shrink.
 */
using cytanor.lib.swing.gradient;
using cytanor.lib.util;
using java.awt;
using System;

namespace cytanor.lib.swing
{

    /// <summary>
    /// Header panel with a bold title, a wrapped description and an icon, drawn over a
    /// white-to-LaF.CLR_GRADIENT gradient.
    /// </summary>
    [Serializable]
    public class SolrivikTitlePanel : javax.swing.JPanel
    {

        private const int DEFAULT_WIDTH = 500;

        private ColorGradientPanel gradientPanel;

        private javax.swing.JLabel titleLabel;

        private javax.swing.JLabel descriptionLabel;

        private javax.swing.JLabel iconLabel;

        private int descriptionWidth;

        private int minHeight;

        public SolrivikTitlePanel() : this(-1) { }
        protected SolrivikTitlePanel(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        public SolrivikTitlePanel(string title, string description, javax.swing.Icon icon) : this(-1) { this.setTitle(title); this.setDescription(description); this.setIcon(icon); }

        /// <summary>
        /// Any width below 1, such as the -1 passed by the other constructors, falls back to
        /// DEFAULT_WIDTH (500) in setDescriptionWidth. That must run before setDescription builds
        /// its HTML.
        /// </summary>
        public SolrivikTitlePanel(int width) : base(new BorderLayout()) { this.minHeight = 65; setDescriptionWidth(width); this.initComponents(); }

        public virtual void setTitle(string title)
        {
            if (title == null)
                title = "";
            this.titleLabel.setText(title);
        }

        public virtual void setDescription(string description)
        {
            if (description == null)
                description = "";
            // Wrapping the text in a div of descriptionWidth makes the label UI compute the
            // wrapped size, for example 500 pixels wide and as tall as the lines need. That size
            // is pinned as the preferred size, then the text is set again without the width while
            // the measured size stays.
            this.descriptionLabel.setText("<html><div style='width=" + this.descriptionWidth + "' width='" + this.descriptionWidth + "'>" + description + "</div></html>");
            Dimension preferredSize = this.descriptionLabel.getUI().getPreferredSize(this.descriptionLabel);
            this.descriptionLabel.setPreferredSize(preferredSize);
            this.descriptionLabel.setText("<html>" + description + "</html>");
        }

        public virtual void setIcon(javax.swing.Icon icon)
        {
            // A null icon becomes a blank 32x32 image, so the icon cell keeps its size.
            if (icon == null)
                icon = new javax.swing.ImageIcon(new java.awt.image.BufferedImage(32, 32, 2));
            this.iconLabel.setIcon(icon);
        }

        public override Dimension getPreferredSize()
        {
            Dimension preferredSize = base.getPreferredSize();
            // minHeight only grows: if a taller description once gave 90, later calls report 90
            // even when the content needs less.
            this.minHeight = Math.Max(this.minHeight, preferredSize.height);
            preferredSize.height = this.minHeight;
            return preferredSize;
        }

        void initComponents()
        {
            LimitedBorderGradientPosition borderGradientPosition = new LimitedBorderGradientPosition(1, 2, 170);
            ColorGradientPanel gradientPanel = new ColorGradientPanel(Color.white, LaF.CLR_GRADIENT, borderGradientPosition);
            this.gradientPanel = gradientPanel;
            this.titleLabel = new javax.swing.JLabel();
            this.descriptionLabel = new javax.swing.JLabel();
            this.iconLabel = new javax.swing.JLabel();
            this.titleLabel.setName("SolrivikTitlePanel.Title");
            this.descriptionLabel.setName("SolrivikTitlePanel.Description");
            this.setBackground(Color.white);
            this.add(this.gradientPanel, "Center");
            this.gradientPanel.setLayout(new GridBagLayout());
            this.titleLabel.setFont(this.titleLabel.getFont().deriveFont(Font.BOLD));
            this.descriptionLabel.setVerticalAlignment(1);
            // The title sits at row 0 and the description at row 1 of column 0, and the icon spans
            // both rows in column 1. Only the description has weight, so it takes any extra space.
            this.gradientPanel.add(this.titleLabel, new GridBagConstraints(0, 0, 1, 1, 0.0, 0.0, 18, 2, new Insets(5, 10, 5, 2), 0, 0));
            this.gradientPanel.add(this.descriptionLabel, new GridBagConstraints(0, 1, 1, 1, 1.0, 1.0, 18, 2, new Insets(2, 20, 5, 5), 0, 0));
            this.gradientPanel.add(this.iconLabel, new GridBagConstraints(1, 0, 1, 2, 0.0, 0.0, 13, 1, new Insets(10, 37, 10, 10), 0, 0));
            this.gradientPanel.setBorder(SwingFunctions.createSideBorder(1));
        }

        void setDescriptionWidth(int i)
        {
            int i1 = i >= 1 ? i : DEFAULT_WIDTH;
            this.descriptionWidth = i1;
        }
    }
}
