/*
 * Reports a signature form that sits in a sub-engine, or any signature form after the first one
 * met in an engine. The firstSignature field carries state between check calls, so findErrors
 * clears it before each walk. Without that reset, a second run would compare against a form from
 * an earlier one. findErrors stops at the first warning, so the list it returns holds at most one
 * item.
 */
using cytanor.problemfinder.i18n;
using cytanor.report;

namespace cytanor.problemfinder.rules
{
	public class RuleElementSignature : AbstractRuleElement
	{
		private SignatureForm firstSignature;

		protected internal override ProblemFinderWarning check(Engine engine, Element element)
		{
			try
			{
				if (element is SignatureForm)
				{
					if (engine.isSubEngine())
					{
						string text = Msg.getMsg("ProblemFinder.Rule.SignatureInSubEngine.warn");
						return new ProblemFinderWarningImpl(element, ProblemFinderWarning.Type.ErrorInstance, this, text, text, new javax.swing.AbstractAction[0]);
					}
					// In a non-sub-engine, the first signature form is remembered and passes, and
					// a later one gets an error. A ReportException here is swallowed and yields
					// null.
					if (this.firstSignature == null)
					{
						this.firstSignature = (SignatureForm)element;
					}
					else
					{
						string msg = Msg.getMsg("ProblemFinder.Rule.Signatures.warn");
						return new ProblemFinderWarningImpl(element, ProblemFinderWarning.Type.ErrorInstance, this, msg, msg, new javax.swing.AbstractAction[0]);
					}
				}
			}
			catch (ReportException)
			{
			}
			return null;
		}

		public RuleElementSignature()
		{
			this.firstSignature = null;
		}

		public override java.util.List findErrors(Engine engine)
		{
			java.util.LinkedList linkedList = new java.util.LinkedList();
			if (engine == null)
			{
				return linkedList;
			}
			this.firstSignature = null;
			try
			{
				java.util.List sections = engine.getSections();
				// A null section list gives an empty result rather than failing.
				if (sections != null)
				{
					java.util.Iterator iterator = sections.iterator();
					while (iterator.hasNext())
					{
						Section section = (Section)iterator.next();
						Element[] elements = section.getElements();
						for (int index = 0; index < elements.Length; index++)
						{
							Element element = elements[index];
							ProblemFinderWarning problemFinderWarning = this.check(engine, element);
							if (problemFinderWarning != null)
							{
								((java.util.List)linkedList).add(problemFinderWarning);
								// With three signature forms, the walk stores the first, warns on
								// the second and never reaches the third.
								return linkedList;
							}
							if (java.lang.Thread.currentThread().isInterrupted())
							{
								return null;
							}
						}
					}
				}
			}
			catch (ReportException ex)
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(ex);
				}
			}
			return linkedList;
		}

		public override string getRuleLabel()
		{
			return Msg.getMsg("ProblemFinder.Rule.Signatures.label");
		}
	}
}
