/*
 * Flags each empty formula field as a warning, using the field's name both in the message and as
 * the finding's label.
 */
using System.Runtime.CompilerServices;
using cytanor.report;
using cytanor.report.i18n;
using IKVM.Attributes;
using IKVM.Runtime;
using javax.swing;

namespace cytanor.problemfinder.rules
{
	[SourceFile("SourceFile")]
	public class RuleFormulaEmpty : AbstractRuleField
	{
		[LineNumberTable(17)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RuleFormulaEmpty()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 136, 66, 99, 104, 105, 104, 109, 150 })]
		protected internal override ProblemFinderWarning CheckField(Engine e, Field f)
		{
			// Stays null for a formula that is not empty, so no finding is made.
			ProblemFinderWarningImpl result = null;
			// The cast assumes that every field handed to this rule is a FormulaField; any other
			// kind throws InvalidCastException.
			FormulaField formulaField = (FormulaField)f;
			// Unlike the property-formula rule, any empty formula is a warning here and no fix is
			// offered.
			if (formulaField.isEmpty())
			{
				string name = formulaField.getName();
				string msg = i18n.Msg.getMsg("ProblemFinder.Rule.FormulaEmpty.warn", name);
				result = new ProblemFinderWarningImpl(formulaField, ProblemFinderWarning.Type.WarningInstance, this, msg, name, new AbstractAction[0]);
			}
			return result;
		}

		[LineNumberTable(39)]
		public override int getFieldType()
		{
			return 1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(47)]
		public override string getRuleLabel()
		{
			return i18n.Msg.getMsg("ProblemFinder.Rule.FormulaEmpty.label");
		}
	}
}
