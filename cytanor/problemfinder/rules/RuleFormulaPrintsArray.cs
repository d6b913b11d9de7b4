/*
 * Flags a formula field whose value type has bit 256 set and whose reference holders include a
 * FieldElement or a FieldPart. It reports one warning, which points at that element or at the text
 * of the paragraph holding the part.
 */
using cytanor.report;
using IKVM.Attributes;
using System.Runtime.CompilerServices;
using javax.@swing;
namespace cytanor.problemfinder.rules
{
	[SourceFile("SourceFile")]
	public class RuleFormulaPrintsArray : AbstractRuleField
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(20)]
		public RuleFormulaPrintsArray()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			136,
			162,
			104,
			147,
			121,
			106,
			105,
			111,
			155,
			106,
			116,
			105,
			111,
			251,
			54,
			234,
			78
		})]
		protected internal override ProblemFinderWarning CheckField(Engine e, Field f)
		{
			// The cast assumes only formula fields reach this rule; any other Field type throws
			// here.
			FormulaField formulaField = (FormulaField)f;
			if ((formulaField.getValueType() & 256) > 0)
			{
				ReferenceHolder[] referenceHolders = formulaField.getReferenceHolders();
				int num = referenceHolders.Length;
				// The first holder that is a FieldElement or a FieldPart ends the scan with a
				// warning, so a field gets at most one warning however many places use it. Holders
				// of other kinds are skipped.
				for (int i = 0; i < num; i++)
				{
					ReferenceHolder referenceHolder = referenceHolders[i];
					if (referenceHolder is FieldElement)
					{
						string name = formulaField.getName();
						string msg = cytanor.problemfinder.i18n.Msg.getMsg("ProblemFinder.Rule.FormulaArray.warn", name);
						return new ProblemFinderWarningImpl(referenceHolder, ProblemFinderWarning.Type.WarningInstance, this, msg, name, new AbstractAction[0]);
					}
					if (referenceHolder is FieldPart)
					{
						// For an in-text use, the warning points at the paragraph's whole Text
						// rather than at the FieldPart itself.
						Text text = ((FieldPart)referenceHolder).getParentParagraph().getText();
						string name2 = formulaField.getName();
						string msg2 = cytanor.problemfinder.i18n.Msg.getMsg("ProblemFinder.Rule.FormulaArray.warn", name2);
						return new ProblemFinderWarningImpl(text, ProblemFinderWarning.Type.WarningInstance, this, msg2, name2, new AbstractAction[0]);
					}
				}
			}
			// Returns null when the bit is clear or no matching holder exists, meaning the field
			// passes this rule.
			return null;
		}

		[LineNumberTable(52)]
		public override int getFieldType()
		{
			return 1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(60)]
		public override string getRuleLabel()
		{
			return cytanor.problemfinder.i18n.Msg.getMsg("ProblemFinder.Rule.FormulaArray.label");
		}
	}
}
