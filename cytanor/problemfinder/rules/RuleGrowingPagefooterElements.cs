/*
 * Flags elements that can grow when their parent section has type 4, and offers an autofix that
 * turns growth off. check returns null for every other element. A matching element yields a
 * warning that carries a DisableCanGrowAction bound to it, and triggering that action clears both
 * the flag and its formula.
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
	public class RuleGrowingPagefooterElements : AbstractRuleElement
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(23)]
		public RuleGrowingPagefooterElements()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 135, 130, 109, 117, 243, 71, 103, 105, 135,
			104, 110, 153
		})]
		protected internal override ProblemFinderWarning check(Engine engine, Element element)
		{
			// The cast assumes every element passed in has a Section parent; any other parent type
			// throws at this line.
			Section section = (Section)element.getParent();
			if (section.getType() == 4 && element.isCanGrow())
			{
				DisableCanGrowAction disableCanGrowAction = new DisableCanGrowAction(this, i18n.Msg.getMsg("ProblemFinder.Rule.PageFooterCanGrow.AutofixDetail"), element);
				ProblemFinderWarning.Type warningType = ProblemFinderWarning.Type.WarningInstance;
				// A suppressed section lowers the finding from warning to info.
				if (section.isSuppress())
				{
					warningType = ProblemFinderWarning.Type.InfoInstance;
				}
				// The display name goes both into the message text and into the warning's separate
				// detail argument.
				string elementDisplayName = i18n.Msg.getElementDisplayName(element);
				string msg = i18n.Msg.getMsg("ProblemFinder.Rule.PageFooterCanGrow.warn", elementDisplayName);
				return new ProblemFinderWarningImpl(element, warningType, this, msg, elementDisplayName, new AbstractAction[]
				{
					disableCanGrowAction
				});
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(55)]
		public override string getRuleLabel()
		{
			return i18n.Msg.getMsg("ProblemFinder.Rule.PageFooterCanGrow.label");
		}

		[SpecialName]
		[Serializable]
		internal class DisableCanGrowAction : AbstractAction
		{
			/// <summary>
			/// The element the action changes. It is set once at construction.
			/// </summary>
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal Element TargetElement;

			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal RuleGrowingPagefooterElements OwnerRule;

			[LineNumberTable(32)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal DisableCanGrowAction(RuleGrowingPagefooterElements rgpe, string str, Element e)
				: base(str)
			{
				OwnerRule = rgpe;
				TargetElement = e;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 134, 162, 109, 111
			})]
			public override void actionPerformed(java.awt.@event.ActionEvent e)
			{
				// Clears both the plain flag and the formula-driven setting, so neither is left on
				// the element.
				TargetElement.setCanGrow(false);
				TargetElement.setCanGrowFormula(null);
			}

			/// <summary>
			/// Serialization constructor. It only restores base state, so TargetElement and
			/// OwnerRule are not assigned here.
			/// </summary>
			[HideFromJava]
			protected DisableCanGrowAction(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
				: base(info, context)
			{
			}
		}
	}
}
