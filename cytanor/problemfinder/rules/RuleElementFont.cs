/*
 * Flags report elements whose fixed height is smaller than the height their font needs. check
 * skips elements that can grow. It measures either a single font or, for Text, the tallest font
 * among all its parts, and hands that height to createWarning, which returns null when it fits.
 * Otherwise the warning carries actions that, when invoked later, write to the element captured at
 * check time: one sets the measured height, the other turns on can-grow. Severity drops to info
 * when the parent section is suppressed.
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

    public class RuleElementFont : AbstractRuleElement
    {
        /// <summary>
        /// Returns null when num is no larger than the element's height. For example, ascent 9 plus
        /// descent 3 gives 12, so a 10-high element is flagged and a 12-high one is not. The parent
        /// is cast to Section, so the element must sit directly in a section.
        /// </summary>
        private ProblemFinderWarning createWarning(Element element, int num)
        {
            var num1 = element.getHeight();
            if (num <= num1)
            {
                return null;
            }
            var section = (Section) element.getParent();
            var heightAction = new FontHeightAction(this, Msg.getMsg("ProblemFinder.Rule.ElementFont.AutofixDetail"),
                                                    element, num);
            var canGrowAction = new FontCanGrowAction(this, Msg.getMsg("ProblemFinder.Rule.ElementFont.AutofixDetail2"),
                                                      element);
            var type = ProblemFinderWarning.Type.WarningInstance;
            if (section.isSuppress())
            {
                type = ProblemFinderWarning.Type.InfoInstance;
            }
            string elementDisplayName = Msg.getElementDisplayName(element);
            string msg = Msg.getMsg("ProblemFinder.Rule.ElementFont.warn", elementDisplayName);
            ProblemFinderWarningImpl problemFinderWarningImpl;
            // Sections of type 4 get only the height fix, and all others also get the can-grow
            // fix; both action objects are built either way.
            if (section.getType() != 4)
            {
                problemFinderWarningImpl = new ProblemFinderWarningImpl(element, type, this, msg, elementDisplayName,
                                                                        new AbstractAction[2]
                                                                            {heightAction, canGrowAction});
            }
            else
            {
                var problemFinderWarningImpl1 = new ProblemFinderWarningImpl(element, type, this, msg, elementDisplayName,
                                                                             new AbstractAction[1] {heightAction});
                problemFinderWarningImpl = problemFinderWarningImpl1;
            }
            return problemFinderWarningImpl;
        }
    
        public RuleElementFont()
        {
        }
    
        /// <summary>
        /// Elements whose can-grow flag is set or whose can-grow formula is non-empty are never
        /// flagged here. A Subreport skips the single-font path and goes to the Text branch
        /// instead.
        /// </summary>
        protected internal override ProblemFinderWarning check(Engine engine, Element element)
        {
            if (element.isCanGrow() ||
                (element.getCanGrowFormula() != null && !element.getCanGrowFormula().isEmpty()))
            {
                return null;
            }
            ProblemFinderWarning problemFinderWarning;
            if (element is AbstractFontElement && !(element is Subreport))
            {
                var abstractFontElement = (AbstractFontElement) element;
                // The font is built from the element's name, its style and the value of
                // getFontSizeTwips. Its ascent plus descent, read from the default toolkit's
                // metrics, is the height it needs.
                global::java.awt.Toolkit defaultToolkit = global::java.awt.Toolkit.getDefaultToolkit();
                var font = new global::java.awt.Font(abstractFontElement.getFontName(),
                                                     abstractFontElement.getFontStyle(),
                                                     abstractFontElement.getFontSizeTwips());
                FontMetrics fontMetrics = defaultToolkit.getFontMetrics(font);
                int num = fontMetrics.getAscent() + fontMetrics.getDescent();
                var problemFinderWarning1 = this.createWarning(element, num);
                problemFinderWarning = problemFinderWarning1;
            }
            else
            {
                if (!(element is Text))
                {
                    return null;
                }
                var text = (Text) element;
                // num1 holds the tallest ascent-plus-descent seen over every part of every
                // paragraph. A Text with no paragraphs or parts leaves it at 0, which
                // createWarning treats as fitting for any non-negative height.
                int num1 = 0;
                int num2 = 0;
                while (num2 < text.getParagraphCount())
                {
                    var paragraph = text.getParagraph(num2);
                    int num3 = 0;
                    while (num3 < paragraph.getPartCount())
                    {
                        // Each paragraph part is cast to AbstractFontElement, so the loop relies
                        // on every part carrying font settings.
                        var abstractFontElement1 = (AbstractFontElement) paragraph.getPart(num3);
                        global::java.awt.Toolkit defaultToolkit1 = global::java.awt.Toolkit.getDefaultToolkit();
                        var font2 = new global::java.awt.Font(abstractFontElement1.getFontName(),
                                                              abstractFontElement1.getFontStyle(),
                                                              abstractFontElement1.getFontSizeTwips());
                        FontMetrics fontMetrics1 = defaultToolkit1.getFontMetrics(font2);
                        int num4 = fontMetrics1.getAscent() + fontMetrics1.getDescent();
                        if (num4 > num1)
                        {
                            num1 = num4;
                        }
                        num3++;
                    }
                    num2++;
                }
                var problemFinderWarning2 = this.createWarning(element, num1);
                problemFinderWarning = problemFinderWarning2;
            }
            return problemFinderWarning;
        }
    
        public override string getRuleLabel()
        {
            return Msg.getMsg("ProblemFinder.Rule.ElementFont.Label");
        }

        /// <summary>
        /// Action offered by the warning: it stores the element and the height measured during
        /// check, and on invocation sets that height without measuring the font again.
        /// </summary>
        [Serializable]
        internal class FontHeightAction : AbstractAction
        {
            internal Element element;
            internal int height;
            internal RuleElementFont owner;

            public override void actionPerformed(ActionEvent actionEvent)
            {
                this.element.setHeight(this.height);
            }
    
            internal FontHeightAction(RuleElementFont rule, string text, Element element, int height) : base(text)
            {
                this.owner = rule;
                this.element = element;
                this.height = height;
            }
        }

        /// <summary>
        /// Action that turns on can-grow for the stored element, after which check's first test
        /// skips it.
        /// </summary>
        [Serializable]
        internal class FontCanGrowAction : AbstractAction
        {
            internal Element element;
            internal RuleElementFont owner;

            public override void actionPerformed(ActionEvent actionEvent)
            {
                this.element.setCanGrow(true);
            }
    
            internal FontCanGrowAction(RuleElementFont rule, string text, Element element) : base(text)
            {
                this.owner = rule;
                this.element = element;
            }
        }
    }
}
