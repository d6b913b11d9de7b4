/*
 * Flags elements that are 30 or less in height or width and offers one enlarge action per warning.
 * Crosstabs and anything inside one are skipped. check returns only the first case that matches: a
 * short-and-narrow element of type 37, then a low height, then a narrow width. The action reads
 * font metrics and paper settings when it is invoked, not when the warning is made.
 */
namespace cytanor.problemfinder.rules
{
    using System;
    using global::java.awt;
    using global::java.awt.@event;
    using global::javax.swing;
    using global::cytanor.problemfinder;
    using global::cytanor.problemfinder.i18n;
    using global::cytanor.report;

    public partial class RuleElementToSmall : AbstractRuleElement
    {
        public RuleElementToSmall()
        {
        }
    
        protected internal override ProblemFinderWarning check(Engine engine, Element element)
        {
            if (!(element is CrossTab) && !element.isInCrossTab())
            {
                // flag is set for a line element whose end section is not its own parent, meaning
                // a line spanning sections. Such lines are exempt from the type 37 and height
                // checks but not from the width check.
                bool flag = false;
                if (element is AbstractLineElement)
                {
                    AbstractLineElement abstractLineElement = (AbstractLineElement) element;
                    Section section = abstractLineElement.getEndSection();
                    if (section != null && section != element.getParent())
                    {
                        flag = true;
                    }
                }
                string str = Msg.getElementDisplayName(element);
                object obj = element.getParent();
                // The warning drops to info when either the element itself or its parent Section
                // is suppressed.
                bool flag1 = element.isSuppress();
                if (!flag1 && obj is Section)
                {
                    Section section1 = (Section) obj;
                    flag1 = section1.isSuppress();
                }
                ProblemFinderWarning.Type type = (!flag1 ? ProblemFinderWarning.Type.WarningInstance : ProblemFinderWarning.Type.InfoInstance);
                // For type 37, height and width must both be 30 or less to be flagged, so 20 by 40
                // passes. This branch always returns, so such elements never reach the checks
                // below.
                if (element.getType() == 37)
                {
                    if (flag || element.getHeight() > 30 || element.getWidth() > 30)
                    {
                        return null;
                    }
                    EnlargeElementAction action = new EnlargeElementAction(this, engine, element, true);
                    string str1 = Msg.getMsg("ProblemFinder.Rule.ElementToSmall.warnLine", str);
                    ProblemFinderWarningImpl problemFinderWarningImpl = new ProblemFinderWarningImpl(element, type, this, str1, str, new AbstractAction[1] {action});
                    return problemFinderWarningImpl;
                }
                // flag1 is reused here to mean the element can grow, either by its flag or by a
                // non-empty formula; growable elements skip the height check.
                if (element.isCanGrow() || element.getCanGrowFormula() != null && !element.getCanGrowFormula().isEmpty())
                {
                    flag1 = true;
                }
                else
                {
                    flag1 = false;
                }
                if (!flag && !flag1 && element.getHeight() <= 30)
                {
                    EnlargeElementAction action1 = new EnlargeElementAction(this, engine, element, false);
                    string str2 = Msg.getMsg("ProblemFinder.Rule.ElementToSmall.warnHeight", str);
                    ProblemFinderWarningImpl problemFinderWarningImpl1 = new ProblemFinderWarningImpl(element, type, this, str2, str, new AbstractAction[1] {action1});
                    return problemFinderWarningImpl1;
                }
                // Reached when the height is above 30, or the element spans sections, or it can
                // grow.
                if (element.getWidth() <= 30)
                {
                    EnlargeElementAction action2 = new EnlargeElementAction(this, engine, element, true);
                    string str3 = Msg.getMsg("ProblemFinder.Rule.ElementToSmall.warnWidth", str);
                    ProblemFinderWarningImpl problemFinderWarningImpl2 = new ProblemFinderWarningImpl(element, type, this, str3, str, new AbstractAction[1] {action2});
                    return problemFinderWarningImpl2;
                }
            }
            return null;
        }
    
        public override string getRuleLabel()
        {
            return Msg.getMsg("ProblemFinder.Rule.ElementToSmall.label");
        }

        [Serializable]
        internal partial class EnlargeElementAction : AbstractAction
        {
            private Element element;
            /// <summary>
            /// When true the fix sets the width to 300; when false it sets the height.
            /// </summary>
            private bool enlargeWidth;
            private Engine engine;
            internal RuleElementToSmall owner;

            /// <summary>Widens the element (enlargeWidth) or makes it as high as its font.</summary>
            internal EnlargeElementAction(RuleElementToSmall owner, Engine engine, Element element, bool enlargeWidth)
                : base(Msg.getMsg("ProblemFinder.Rule.ElementToSmall.AutofixDetail"))
            {
                this.owner = owner;
                this.engine = engine;
                this.element = element;
                this.enlargeWidth = enlargeWidth;
            }

            public override void actionPerformed(ActionEvent actionEvent)
            {
                if (!this.enlargeWidth)
                {
                    // 300 is the height given to elements that are not font elements. Font
                    // elements get ascent plus descent, measured through a new JLabel's font
                    // metrics.
                    int num = 300;
                    if (this.element is AbstractFontElement)
                    {
                        AbstractFontElement abstractFontElement = (AbstractFontElement) this.element;
                        global::java.awt.Font font = new global::java.awt.Font(abstractFontElement.getFontName(), abstractFontElement.getFontStyle(), abstractFontElement.getFontSizeTwips());
                        FontMetrics fontMetrics = new JLabel().getFontMetrics(font);
                        num = fontMetrics.getAscent() + fontMetrics.getDescent();
                    }
                    this.element.setHeight(num);
                }
                else
                {
                    // A ReportException from any of these calls is caught and dropped, so a
                    // partial change, such as the new width without the shift, can remain.
                    try
                    {
                        this.element.setWidth(300);
                        ReportProperties reportProperties = this.engine.getReportProperties();
                        // Printable width is paper width minus both margins. For example, paper
                        // 12000 with margins of 1000 each leaves 10000, so a Line at X 9800 that
                        // is now 300 wide ends at 10100 and has both ends moved left by 300. Other
                        // element types are widened in place.
                        int num1 = reportProperties.getPaperWidth() - reportProperties.getMarginLeft() - reportProperties.getMarginRight();
                        if (this.element.getX() + this.element.getWidth() > num1 && this.element is Line)
                        {
                            this.element.setX(this.element.getX() - 300);
                            ((Line) this.element).setX2(((Line) this.element).getX2() - 300);
                        }
                    }
                    catch (ReportException)
                    {
                    }
                }
            }
        }
    }
}
