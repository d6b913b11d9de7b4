/*
 * Flags elements whose right edge passes the printable width of their section and offers a fix
 * that pulls them back inside. check works out that width and skips elements that fit or belong to
 * a crosstab. Otherwise it returns a warning carrying a FitInSectionAction built with that width.
 * The action, run later from the UI, shrinks an element that is too wide and then right-aligns it
 * to the boundary.
 */
using System;

namespace cytanor.problemfinder.rules
{
	public partial class RuleElementOutOfSection : AbstractRuleElement
	{
		[Serializable]
		internal sealed partial class FitInSectionAction : javax.swing.AbstractAction
		{
			private global::cytanor.report.Element TargetElement;
			private Int32 MaxWidth;
			internal RuleElementOutOfSection Rule;

			/// <summary>Moves the element (shrinking it first if it is wider) so it ends at maxWidth.</summary>
			internal FitInSectionAction(RuleElementOutOfSection rule, global::cytanor.report.Element element, int maxWidth)
				: base(global::cytanor.problemfinder.i18n.Msg.getMsg("ProblemFinder.Rule.ElementOutOfSection.AutofixDetail"))
			{
				Rule = rule;
				TargetElement = element;
				MaxWidth = maxWidth;
			}

			public override void actionPerformed(java.awt.@event.ActionEvent e)
			{
				// Only an element wider than the limit is shrunk. Example: a picture that is not a
				// line element, 400 wide and 200 high, with MaxWidth 300 gives d = 0.75, height
				// 150 and width 300.
				if (MaxWidth - TargetElement.getWidth() < 0)
				{
					if (TargetElement is global::cytanor.report.Picture)
					{
						global::cytanor.report.Picture ls = (global::cytanor.report.Picture)TargetElement;
						double d = MaxWidth / (double)TargetElement.getWidth();
						ls.setHeight((int)java.lang.Math.floor(ls.getHeight() * d));
					}
					if (TargetElement is global::cytanor.report.AbstractLineElement)
					{
						global::cytanor.report.AbstractLineElement line = (global::cytanor.report.AbstractLineElement)TargetElement;
						// Lines shrink by moving their end point left by the excess instead of
						// setting a width.
						line.setX2(line.getX2() - (TargetElement.getWidth() - MaxWidth));
					}
					else
					{
						TargetElement.setWidth(MaxWidth);
					}
				}
				// Right-aligns the element: with MaxWidth 500 and width 100, x becomes 400, so its
				// edge sits on the limit.
				TargetElement.setX(MaxWidth - TargetElement.getWidth());
				if (TargetElement is global::cytanor.report.AbstractLineElement)
				{
					((global::cytanor.report.AbstractLineElement)TargetElement).setX2(MaxWidth);
				}
			}
		}
		
		public RuleElementOutOfSection() : base()
		{
		}
		
		protected internal override ProblemFinderWarning check(global::cytanor.report.Engine engine, global::cytanor.report.Element element)
		{
			Int32 i = 0;
			global::cytanor.report.Section s = (global::cytanor.report.Section)element.getParent();
			try
			{
				global::cytanor.report.ReportProperties c1 = engine.getReportProperties();
				// An embedded subreport that is not on demand is bounded by its element's width.
				// Otherwise the limit is the paper width minus both margins, e.g. 600 - 50 - 50 =
				// 500.
				if (engine.isSubEngine() && !engine.getSubReportElement().isOnDemand())
				{
					i = engine.getSubReportElement().getWidth();
				}
				else
				{
					i = c1.getPaperWidth() - c1.getMarginLeft() - c1.getMarginRight();
				}
				if (c1.isFormatWithMultipleColumns())
				{
					if (s.getType() == 2)
					{
						i = c1.getLabelWidth();
					}
				}
				// With a limit of 500, an element at x 450 of width 100 ends at 550 and is
				// reported.
				if ((((element.getX() + element.getWidth()) <= i) || (element is global::cytanor.report.CrossTab)) || element.isInCrossTab())
				{
					return null;
				}
				FitInSectionAction a = new RuleElementOutOfSection.FitInSectionAction(this, element, i);
				ProblemFinderWarning.Type c1x = ProblemFinderWarning.Type.WarningInstance;
				// Elements in a suppressed section are reported only as info rather than as a
				// warning.
				if (s.isSuppress())
				{
					c1x = ProblemFinderWarning.Type.InfoInstance;
				}
				String c;
				c = global::cytanor.problemfinder.i18n.Msg.getElementDisplayName(element);
				return new ProblemFinderWarningImpl(element, c1x, this, global::cytanor.problemfinder.i18n.Msg.getMsg("ProblemFinder.Rule.ElementOutOfSection.warn", c), c, new javax.swing.AbstractAction[]{a});
			}
			catch (global::cytanor.report.ReportException wsx)
			{
				if (global::cytanor.report.BaseUtils.isDebug())
				{
					global::cytanor.report.BaseUtils.debug(wsx);
				}
				return null;
			}
		}
		
		public override String getRuleLabel()
		{
			return global::cytanor.problemfinder.i18n.Msg.getMsg("ProblemFinder.Rule.ElementOutOfSection.label");
		}
	}
}
