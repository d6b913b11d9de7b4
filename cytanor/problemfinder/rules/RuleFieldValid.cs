/*
 * Reports problems with report fields and the two selection formulas. CheckField turns a field's
 * own validate() result into a warning or an error finding, or into none. findErrors starts from
 * the list that the base class's findErrors returns. It then runs CheckSelectionFormula on the
 * engine's record and group selection formula fields. CheckSelectionFormula skips empty formulas,
 * compiles the rest and sets the severity from the sign of any ReportException's error code.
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
	public class RuleFieldValid : AbstractRuleField
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 116, 130, 99, 104, 131, 159, 14, 35, 131,
			103, 132, 106, 143, 141, 127, 3, 102, 255, 21,
			70, 227, 60, 99, 121, 127, 8, 181
		})]
		private ProblemFinderWarning CheckSelectionFormula(Engine e, Field f)
		{
			// Stays null when the formula is empty, so no finding is made in that case.
			ProblemFinderWarningImpl result = null;
			// The cast assumes that every field passed in is a FormulaField; findErrors passes
			// only the engine's two selection formula fields.
			FormulaField formulaField = (FormulaField)f;
			bool flag = false;
			try
			{
				// If the emptiness test throws, flag stays false and the formula is still compiled
				// below.
				flag = FormulaField.isEmpty(formulaField.getFormula(), formulaField.getSyntax() == 1002, e);
			}
			catch (ReportException)
			{
			}
			if (!flag)
			{
				// Set before the compile, so the catch block can use the same label in its
				// finding.
				string text = null;
				try
				{
					// Formula type 1 is labelled as record selection; any other type is labelled
					// as group selection.
					if (formulaField.getFormulaType() == 1)
					{
						text = i18n.Msg.getMsg("Record_Selection");
					}
					else
					{
						text = i18n.Msg.getMsg("Group_selection_formula");
					}
					// A result of 8 passes with no finding; any other result gives the warning
					// about the return type.
					int num = formulaField.checkFormula(formulaField.getFormula(), formulaField.getSyntax() == 1002, formulaField.getNullBehavior());
					if (num != 8)
					{
						return new ProblemFinderWarningImpl(f, ProblemFinderWarning.Type.WarningInstance, this, i18n.Msg.getMsg("ProblemFinder.The_selection_formula_does_not_have_the_return_type_boolean"), text, new AbstractAction[0]);
					}
				}
				catch (ReportException ex2)
				{
					ReportException ex3 = ex2;
					// A non-negative error code counts as an error; a negative one only as a
					// warning.
					ProblemFinderWarning.Type type = ((ex3.getErrorCode() >= 0) ? ProblemFinderWarning.Type.ErrorInstance : ProblemFinderWarning.Type.WarningInstance);
					// The message key follows the same sign test: a code of 5 gives an error with
					// the ".warn" text, and a code of -5 gives a warning with the ".warning" text.
					string info = ((ex3.getErrorCode() >= 0) ? i18n.Msg.getMsg("ProblemFinder.Rule.FieldValid.warn", text) : i18n.Msg.getMsg("ProblemFinder.Rule.FieldValid.warning", text));
					result = new ProblemFinderWarningImpl(f, type, this, info, text, new AbstractAction[0]);
				}
				// Holds the finding built in the catch block, or null when checkFormula returned
				// 8.
				return result;
			}
			return result;
		}

		[LineNumberTable(29)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RuleFieldValid()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 133, 66, 105, 100, 163, 104, 100, 106, 100,
			169, 104, 100, 107, 101, 254, 71, 227, 60, 99,
			104, 168
		})]
		public override java.util.List findErrors(Engine engine)
		{
			// Runs the per-field checks first, then appends findings for the two selection
			// formulas, which are checked separately.
			java.util.List list = base.findErrors(engine);
			// With a null engine the base list comes back without the selection checks, though
			// base.findErrors has already been called with null.
			if (engine == null)
			{
				return list;
			}
			try
			{
				// The record selection field is checked before the group one, so its finding comes
				// first in the list.
				Field sFField = engine.getSFField();
				if (sFField != null)
				{
					ProblemFinderWarning problemFinderWarning = CheckSelectionFormula(engine, sFField);
					if (problemFinderWarning != null)
					{
						list.add(problemFinderWarning);
					}
				}
				Field gFField = engine.getGFField();
				if (gFField != null)
				{
					ProblemFinderWarning problemFinderWarning2 = CheckSelectionFormula(engine, gFField);
					if (problemFinderWarning2 != null)
					{
						list.add(problemFinderWarning2);
					}
				}
				return list;
			}
			catch (ReportException ex)
			{
				// An exception from either getter stops the remaining checks, but findings already
				// added are still returned; the exception is logged only in debug mode.
				ReportException exception = ex;
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(exception);
				}
				return list;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 125, 66, 99, 108, 109, 103, 104, 104, 110,
			110, 110, 116, 131, 138, 105, 121, 113, 215
		})]
		protected internal override ProblemFinderWarning CheckField(Engine e, Field f)
		{
			ProblemFinderWarningImpl result = null;
			// A field that is not Validatable, or whose validate() returns null, yields no
			// finding.
			if (f is Validatable)
			{
				Validity validity = ((Validatable)f).validate();
				if (validity != null)
				{
					Validity.States state = validity.getState();
					string fieldDisplayName = i18n.Msg.getFieldDisplayName(f);
					// This default text is used only when the error data is not a ReportException.
					string info = i18n.Msg.getMsg("ProblemFinder.Rule.FieldValid.warn", fieldDisplayName);
					if (validity.getErrorData() is ReportException)
					{
						ReportException er = (ReportException)validity.getErrorData();
						// This one error code is skipped altogether, so no finding is made for it.
						if (er.getErrorCode() == cytanor.report.i18n.ReportErrorCode.ffl.getErrorCodeNumber())
						{
							return null;
						}
						// The exception's own text replaces the generic message.
						info = er.getLocalizedMessage();
					}
					// WarningState gives a warning; ErrorState and DependingErrorState give an
					// error; any other state leaves the result null.
					if (state == Validity.States.WarningState)
					{
						result = new ProblemFinderWarningImpl(f, ProblemFinderWarning.Type.WarningInstance, this, info, fieldDisplayName, new AbstractAction[0]);
					}
					else if (state == Validity.States.ErrorState || state == Validity.States.DependingErrorState)
					{
						result = new ProblemFinderWarningImpl(f, ProblemFinderWarning.Type.ErrorInstance, this, info, fieldDisplayName, new AbstractAction[0]);
					}
				}
			}
			return result;
		}

		[LineNumberTable(97)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string getRuleLabel()
		{
			return i18n.Msg.getMsg("ProblemFinder.Rule.FieldValid.label");
		}
	}
}
