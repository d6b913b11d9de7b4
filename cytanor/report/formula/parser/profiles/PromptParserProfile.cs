using cytanor.report.i18n;

namespace cytanor.report.formula.parser.profiles
{
	/// <summary>
	/// Formulas of prompts (default values, value lists) run before any record is read: they may
	/// refer to other prompts and to special fields, but to no data, formula, summary, group, sort
	/// or SQL field, and they keep only local variables.
	/// </summary>
	public class PromptParserProfile : BaseParserProfile
	{
		public override bool SupportsLookup(int kind)
		{
			return kind == 16 || kind == 10;
		}

		public override bool SupportsFunction(int code)
		{
			return true;
		}

		public override bool UsesPrefixOperators()
		{
			return true;
		}

		public override bool AllowsAssignment()
		{
			return true;
		}

		public override bool SupportsVariable(int scope)
		{
			return scope == 0;
		}

		public override string GetProfileName()
		{
			return Msg.getMsg("ProfilePrompt", new object[0]);
		}

		public override bool AllowsLoops()
		{
			return true;
		}
	}
}
