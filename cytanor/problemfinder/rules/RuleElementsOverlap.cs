/*
 * Flags pairs of elements with equal type, x, y, height and width, where neither is suppressed by
 * flag or by a suppress formula. Each warning carries an action that deletes the second element of
 * the pair from its parent section. findErrors passes the base result through a HashSet, so
 * warnings that compare equal appear once, and the list order follows the set's iteration order.
 */
using cytanor.problemfinder.i18n;
using cytanor.report;

namespace cytanor.problemfinder.rules
{
	public class RuleElementsOverlap : AbstractRuleTwoElements
	{
		protected internal override ProblemFinderWarning CheckElementPair(Engine e1, Element e2, Element e3)
		{
			if (e2.getType() != e3.getType())
			{
				return null;
			}
			if (e2.getX() != e3.getX())
			{
				return null;
			}
			if (e2.getY() != e3.getY())
			{
				return null;
			}
			if (e2.getHeight() != e3.getHeight())
			{
				return null;
			}
			if (e2.getWidth() != e3.getWidth())
			{
				return null;
			}
			if (e2.isSuppress() || e2.getSuppressFormula() != null)
			{
				return null;
			}
			if (e3.isSuppress() || e3.getSuppressFormula() != null)
			{
				return null;
			}
			string elementDisplayName = Msg.getElementDisplayName(e2);
			string protoMsg = Msg.getMsg("ProblemFinder.Rule.ElementsOverlap.warning", elementDisplayName);
			// The warning points at e2 while the fix removes e3, so applying it keeps e2.
			javax.swing.AbstractAction abstractAction = new RuleElementsOverlap.RemoveElementAction(e3);
			return new ProblemFinderWarningImpl(e2, ProblemFinderWarning.Type.WarningInstance, this, protoMsg, elementDisplayName, new javax.swing.AbstractAction[]
			{
				abstractAction
			});
		}

		public override java.util.List findErrors(Engine engine)
		{
			java.util.List list = base.findErrors(engine);
			java.util.HashSet hashSet = new java.util.HashSet(list);
			// The base list is emptied and refilled in place, so the same list object is returned.
			list.clear();
			list.addAll(hashSet);
			return list;
		}

		public override string getRuleLabel()
		{
			return Msg.getMsg("ProblemFinder.Rule.ElementsOverlap.label");
		}

		public RuleElementsOverlap()
		{
		}

		internal class RemoveElementAction : javax.swing.AbstractAction
		{
			private Element element;

			public RemoveElementAction(Element element) : base(Msg.getMsg("ProblemFinder.Rule.ElementsOverlap.AutofixDetail"))
			{
				this.element = element;
			}

			/// <summary>
			/// Casts the parent to Section, so the element must still belong to a section when the
			/// action fires.
			/// </summary>
			public override void actionPerformed(java.awt.@event.ActionEvent e)
			{
				((Section)element.getParent()).remove(element);
			}
		}
	}
}
