/*
 * Warns when a subreport that is not on-demand has less room than the summed height of its own
 * visible sections. The room is the subreport's height or, when it can grow inside a type 4
 * section, the distance from its top to that section's bottom. A growable subreport in any other
 * section is not checked. The warning offers setting the height to that sum and, outside type 4
 * sections, switching can-grow on. A ReportException from any step is only logged in debug mode,
 * and the rule returns null.
 */
namespace cytanor.problemfinder.rules
{
    using System;
    using global::java.awt.@event;
    using global::cytanor.problemfinder;
    using global::cytanor.problemfinder.i18n;
    using global::cytanor.report;
    using global::javax.swing;

    public class RuleSubreportSize : AbstractRuleElement
    {
        public RuleSubreportSize()
        {
        }
    
        protected internal override ProblemFinderWarning check(Engine engine, Element element)
        {
            if (element != null && element is Subreport)
            {
                try
                {
                    if (!((Subreport) element).isOnDemand())
                    {
                        int num;
                        // Can-grow in a type 4 section measures from the subreport's Y to the
                        // section's height; for example, a 2000-high section with the subreport at
                        // Y 600 gives 1400. Can-grow in any other section type returns null.
                        if (((Subreport) element).isCanGrow())
                        {
                            if (((Section) ((Subreport) element).getParent()).getType() == 4)
                            {
                                Section section = (Section) ((Subreport) element).getParent();
                                num = section.getHeight() - ((Subreport) element).getY();
                            }
                            else
                            {
                                return null;
                            }
                        }
                        else
                        {
                            num = ((Subreport) element).getHeight();
                        }
                        // Heights come from the subreport's own engine, not the engine passed in,
                        // and suppressed sections add nothing. For example, sections of 500, 1000
                        // and a suppressed 800 total 1500.
                        Engine engine1 = ((Subreport) element).getEngine();
                        java.util.List list = engine1.getSections();
                        int num1 = 0;
                        int i = 0;
                        while (i < list.size())
                        {
                            Section section1 = (Section) list.get(i);
                            if (!section1.isSuppress())
                            {
                                num1 = num1 + section1.getHeight();
                            }
                            i++;
                        }
                        // Equal totals pass. With the 1500 total above, a 1400-high subreport is
                        // flagged, and its height fix sets 1500.
                        if (num1 > num)
                        {
                            int num2 = num1;
                            string str = ((Subreport) element).getEngine().getReportTitle();
                            ProblemFinderWarningImpl problemFinderWarningImpl = null;
                            string msg = Msg.getMsg("ProblemFinder.Rule.SubreportSize.warn", str);
                            // Both actions are built first, and the can-grow action reuses the
                            // ElementFont rule's detail text key. Type 4 parents receive only the
                            // height action.
                            AbstractAction[] abstractActionArray = new AbstractAction[2];
                            abstractActionArray[0] = new SubreportHeightAction(this, Msg.getMsg("ProblemFinder.Rule.SubreportSize.AutofixDetail"), element, num2);
                            abstractActionArray[1] = new CanGrowAction(this, Msg.getMsg("ProblemFinder.Rule.ElementFont.AutofixDetail2"), element);
                            if (((Section) element.getParent()).getType() != 4)
                            {
                                // Severity is always warning here, with no downgrade for
                                // suppressed sections.
                                problemFinderWarningImpl = new ProblemFinderWarningImpl(element, ProblemFinderWarning.Type.WarningInstance, this, msg, str, abstractActionArray);
                            }
                            else
                            {
                                ProblemFinderWarningImpl problemFinderWarningImpl1 = new ProblemFinderWarningImpl(element, ProblemFinderWarning.Type.WarningInstance, this, msg, str, new AbstractAction[1] {abstractActionArray[0]});
                                problemFinderWarningImpl = problemFinderWarningImpl1;
                            }
                            return problemFinderWarningImpl;
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
                catch (ReportException reportException)
                {
                    ReportException reportException1 = reportException;
                    if (BaseUtils.isDebug())
                    {
                        BaseUtils.debug(reportException1);
                    }
                }
            }
            return null;
        }
    
        public override string getRuleLabel()
        {
            return Msg.getMsg("ProblemFinder.Rule.SubreportSize.label");
        }

        /// <summary>
        /// Sets can-grow on the stored element when invoked.
        /// </summary>
        [Serializable]
        internal class CanGrowAction : AbstractAction
        {
            internal Element element;
            internal RuleSubreportSize owner;

            internal CanGrowAction(RuleSubreportSize owner, string text, Element element) : base(text)
            {
                this.owner = owner;
                this.element = element;
            }

            public override void actionPerformed(ActionEvent actionEvent)
            {
                this.element.setCanGrow(true);
            }
        }

        /// <summary>
        /// Sets the stored element to the height computed during check; later edits to the
        /// subreport's sections are not read again.
        /// </summary>
        [Serializable]
        internal class SubreportHeightAction : AbstractAction
        {
            internal Element element;
            internal int height;
            internal RuleSubreportSize owner;

            internal SubreportHeightAction(RuleSubreportSize owner, string text, Element element, int height) : base(text)
            {
                this.owner = owner;
                this.element = element;
                this.height = height;
            }

            public override void actionPerformed(ActionEvent actionEvent)
            {
                this.element.setHeight(this.height);
            }
        }
    }
}
