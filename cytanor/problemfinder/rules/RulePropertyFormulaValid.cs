/*
 * Checks one property formula and maps the outcome to a result. A wrong return type gives an info
 * item, and a failed check gives a warning or an error. A clean check with the right type gives
 * null. When obj is an Element, its field is passed as context to the formula check.
 */
using cytanor.problemfinder.i18n;
using cytanor.report;
using cytanor.report.formula;

namespace cytanor.problemfinder.rules
{
	public class RulePropertyFormulaValid : AbstractRulePropertyFormula
	{
		protected internal override ProblemFinderWarning CheckFormula(Engine e, FormulaField ff, object obj)
		{
			ProblemFinderWarningImpl problemFinderWarningImpl = null;
			Element element = (obj is Element) ? ((Element)obj) : null;
			Validity.States states = Validity.States.ValidState;
			try
			{
				Field field = (element != null) ? element.getField() : null;
				bool flag = ff.getSyntax() == 1002;
				object propertyDefault = PropertyConstants.getPropertyDefault(ff);
				int protoType = FormulaField.checkFormula(ff.getFormula(), flag, e, field, propertyDefault, 3, ff.getNullBehavior());
				int requiredValueType = PropertyConstants.getRequiredValueType(ff);
				// An empty formula, or a property whose required type is -1, skips the type
				// comparison.
				if (!ff.isEmpty() && (requiredValueType != -1 && protoType != requiredValueType))
				{
					string name = ff.getName();
					string protoMsg = Msg.getMsg("ProblemFinder.The_formula_does_not_have_the_required_return_type", java.lang.String.instancehelper_toLowerCase(Msg.getValueTypeString(requiredValueType)));
					problemFinderWarningImpl = new ProblemFinderWarningImpl(ff, ProblemFinderWarning.Type.InfoInstance, this, protoMsg, name, new javax.swing.AbstractAction[0]);
				}
			}
			catch (FormulaException ex)
			{
				// A negative error code counts as a warning, and a code of zero or more counts as
				// an error. Naming a causing formula overrides both with DependingErrorState,
				// which is reported as an error.
				states = ((ex.getErrorCode() >= 0) ? Validity.States.ErrorState : Validity.States.WarningState);
				if (ex.getCausingFormulaName() != null)
				{
					states = Validity.States.DependingErrorState;
				}
			}
			catch (ReportException)
			{
				states = Validity.States.WarningState;
			}
			catch (java.lang.StackOverflowError)
			{
				states = Validity.States.WarningState;
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(Msg.getMsg("FormulaEditor.Endless_cycle_detected"));
				}
			}
			string formulaName = ff.getName();
			string warnMsg = Msg.getMsg("ProblemFinder.Rule.PropertyFormulaValid.warn", formulaName);
			// In ValidState the result stays as the info item from the type comparison, or null.
			if (states == Validity.States.WarningState)
			{
				problemFinderWarningImpl = new ProblemFinderWarningImpl(ff, ProblemFinderWarning.Type.WarningInstance, this, warnMsg, formulaName, new javax.swing.AbstractAction[0]);
			}
			else
			{
				if (states == Validity.States.ErrorState || states == Validity.States.DependingErrorState)
				{
					problemFinderWarningImpl = new ProblemFinderWarningImpl(ff, ProblemFinderWarning.Type.ErrorInstance, this, warnMsg, formulaName, new javax.swing.AbstractAction[0]);
				}
			}
			return problemFinderWarningImpl;
		}

		public override string getRuleLabel()
		{
			return Msg.getMsg("ProblemFinder.Rule.PropertyFormulaValid.label");
		}

		public RulePropertyFormulaValid()
		{
		}
	}
}
