/*
 * Finds property formulas that the engine counts as empty but whose text is not blank. Each one is
 * reported as an info finding that carries a ClearFormulaAction. When the user triggers that
 * action, its actionPerformed sets the field's formula to null. The action keeps the field it was
 * built for, so it always clears that same field.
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
	public class RulePropertyFormulaEmpty : AbstractRulePropertyFormula
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(20)]
		public RulePropertyFormulaEmpty()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 136, 162, 127, 1, 243, 70, 104, 109, 156
		})]
		protected internal override ProblemFinderWarning CheckFormula(Engine e, FormulaField ff, object obj)
		{
			// Matches formulas the engine treats as empty but whose text is not blank, such as one
			// holding only comments; a truly blank formula is left alone.
			if (ff.isEmpty() && !java.lang.String.instancehelper_equals("", java.lang.String.instancehelper_trim(ff.getFormula())))
			{
				// The offered fix sets the formula to null.
				ClearFormulaAction clearFormulaAction = new ClearFormulaAction(this, i18n.Msg.getMsg("ProblemFinder.Rule.PropertyFormulaEmpty.AutofixDetail"), ff);
				// The name is used twice, once in the message and once as the finding's label.
				string name = ff.getName();
				// Reported only as a hint, since such a formula has no effect.
				return new ProblemFinderWarningImpl(ff, ProblemFinderWarning.Type.InfoInstance, this, i18n.Msg.getMsg("ProblemFinder.Rule.FormulaEmpty.warn", name), name, new AbstractAction[]
				{
					clearFormulaAction
				});
			}
			// For example, a formula of "   " trims to "" and gets no finding, and a formula that
			// is not empty also gets none.
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(46)]
		public override string getRuleLabel()
		{
			return i18n.Msg.getMsg("ProblemFinder.Rule.PropertyFormulaEmpty.label");
		}

		[SpecialName]
		[Serializable]
		internal class ClearFormulaAction : AbstractAction
		{
			/// <summary>
			/// Set once in the constructor; this is the field that actionPerformed clears.
			/// </summary>
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal FormulaField TargetField;

			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal RulePropertyFormulaEmpty OwnerRule;

			[LineNumberTable(28)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ClearFormulaAction(RulePropertyFormulaEmpty rpfe, string str, FormulaField ff)
				: base(str)
			{
				OwnerRule = rpfe;
				TargetField = ff;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 135, 162, 111
			})]
			public override void actionPerformed(java.awt.@event.ActionEvent e)
			{
				// Null is set rather than an empty string, so the field holds no formula text
				// afterwards.
				TargetField.setFormula(null);
			}

			/// <summary>
			/// Used by .NET serialization; it only forwards its arguments to the base constructor.
			/// </summary>
			[HideFromJava]
			protected ClearFormulaAction(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
				: base(info, context)
			{
			}
		}
	}
}
