/*
 * Flags prompt fields whose formula default values fail validation, evaluate at a non-zero time,
 * or produce a value type other than the prompt's. It plugs into the base class's field scan
 * through CheckField and returns at most one warning per field.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using javax.swing;
using cytanor.problemfinder;
using cytanor.problemfinder.i18n;
using cytanor.report;

namespace cytanor.problemfinder.rules {
	[SourceFile("SourceFile")]
	public class RulePromptFormulaValid : AbstractRuleField {
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RulePromptFormulaValid() {
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override ProblemFinderWarning CheckField(Engine engine, Field field) {
			// Non-prompt fields, and prompts whose defaults come from an SQLValueProvider, get no
			// warning.
			if (field is PromptField) {
				DynamicValueProvider provider = ((PromptField) field).getDefaultValueProvider();
				if (provider is SQLValueProvider) {
					return null;
				}
				DefaultValue[] defaultValues = ((PromptField) field).getDefaultValues();
				if (defaultValues != null) {
					DefaultValue[] values = defaultValues;
					int index = 0;
					int count = defaultValues.Length;
					while (index < count) {
						DefaultValue defaultValue = values[index];
						// The first formula default that fails any test decides the warning and
						// ends the scan. Non-formula defaults are passed over.
						if (defaultValue is FormulaDefaultValue) {
							FormulaField underlyingFormulaField = ((FormulaDefaultValue) defaultValue).getUnderlyingFormulaField();
							string fieldDisplayName = Msg.getFieldDisplayName(field);
							string text = Msg.getMsg("ProblemFinder.Rule.PromptFormula.warn", fieldDisplayName);
							Validity validity = underlyingFormulaField.validate();
							if (validity != null) {
								Validity.States state = validity.getState();
								// A validity warning gives a Warning, and an error or depending
								// error gives an Error. Any other state, or a null validity, falls
								// through to the next tests.
								if (state == Validity.States.WarningState) {
									return new ProblemFinderWarningImpl(field, ProblemFinderWarning.Type.WarningInstance, this, text, fieldDisplayName, new AbstractAction[0]);
								}
								if (state == Validity.States.ErrorState || state == Validity.States.DependingErrorState) {
									return new ProblemFinderWarningImpl(field, ProblemFinderWarning.Type.ErrorInstance, this, text, fieldDisplayName, new AbstractAction[0]);
								}
							}
							// A ReportException while reading the evaluate time is ignored, and
							// the type test still runs.
							try {
								if (underlyingFormulaField.getEvaluateTime() != 0) {
									return new ProblemFinderWarningImpl(field, ProblemFinderWarning.Type.WarningInstance, this, text, fieldDisplayName, new AbstractAction[0]);
								}
							} catch (ReportException) {
							}
							int num = defaultValue.getType();
							// When the prompt's discrete-or-range type is 1, bit 128 is added
							// before comparing, so a default of type 6 must then match a formula
							// value type of 134.
							if (((PromptField) field).getDiscreteOrRangeType() == 1) {
								num |= 128;
							}
							if (num != underlyingFormulaField.getValueType()) {
								return new ProblemFinderWarningImpl(field, ProblemFinderWarning.Type.WarningInstance, this, text, fieldDisplayName, new AbstractAction[0]);
							}
						}
						index++;
					}
				}
			}
			return null;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string getRuleLabel() {
			return Msg.getMsg("ProblemFinder.Rule.PromptFormula.label", Msg.getMsg("prompt.field"));
		}
	}
}
