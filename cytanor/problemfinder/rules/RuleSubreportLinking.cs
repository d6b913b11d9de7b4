/*
 * Warns when a subreport link joins fields whose value types disagree. check looks only at
 * Subreport elements and walks their links in index order. It returns a warning for the first
 * mismatching link, or null when no link mismatches or a ReportException stops the walk.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.report;
using IKVM.Attributes;
using IKVM.Runtime;
using javax.swing;

namespace cytanor.problemfinder.rules
{
	[SourceFile("SourceFile")]
	public class RuleSubreportLinking : AbstractRuleElement
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(19)]
		public RuleSubreportLinking()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 136, 130, 131, 108, 104, 111, 105, 103, 105,
			105, 105, 113, 113, 113, 106, 103, 109, 127, 29,
			120, 227, 50, 252, 88, 227, 60, 99, 104, 168
		})]
		protected internal override ProblemFinderWarning check(Engine engine, Element element)
		{
			ProblemFinderWarningImpl problemFinderWarningImpl = null;
			try
			{
				if (element is Subreport)
				{
					Subreport subreport = (Subreport)element;
					int index = 0;
					while (true)
					{
						if (index >= subreport.getSubreportLinkCount())
						{
							break;
						}
						SubreportLink subreportLink = subreport.getSubreportLink(index);
						// Null links are skipped without ending the loop.
						if (subreportLink != null)
						{
							Field mainField = subreportLink.getMainField();
							Field subField = subreportLink.getSubField();
							PromptField promptField = subreportLink.getPromptField();
							// An absent field maps to -1, so two missing fields compare as equal.
							int mainType = ((mainField == null) ? (-1) : mainField.getValueType());
							int subType = ((subField == null) ? (-1) : subField.getValueType());
							int promptType = ((promptField == null) ? (-1) : promptField.getValueType());
							// The link passes if the main field's type matches either the subfield
							// or the prompt field. For example, main 3, sub 5, prompt 3 passes;
							// main 3, sub 5, prompt 7 warns; all three missing gives -1 throughout
							// and passes.
							if (mainType != subType && mainType != promptType)
							{
								string msg = i18n.Msg.getMsg("ProblemFinder.Rule.SubreportLinking.warn");
								// The detail text pairs the element's display name with the
								// subreport engine's report title in parentheses.
								string info = i18n.Msg.getElementDisplayName(element) + " (" + subreport.getEngine().getReportTitle() + ")";
								problemFinderWarningImpl = new ProblemFinderWarningImpl(element, ProblemFinderWarning.Type.WarningInstance, this, info, msg, new AbstractAction[0]);
								// Stopping at the first mismatch gives at most one warning per
								// subreport, however many links disagree.
								break;
							}
						}
						index++;
					}
				}
			}
			catch (ReportException ex)
			{
				ReportException exception = ex;
				// The exception is logged only in debug mode. The method then returns null unless
				// a warning had already been built.
				if (cytanor.report.BaseUtils.isDebug())
				{
					cytanor.report.BaseUtils.debug(exception);
				}
			}
			return problemFinderWarningImpl;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(63)]
		public override string getRuleLabel()
		{
			return i18n.Msg.getMsg("ProblemFinder.Rule.SubreportLinking.label");
		}
	}
}
