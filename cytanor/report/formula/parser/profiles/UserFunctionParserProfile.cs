using cytanor.report.i18n;

namespace cytanor.report.formula.parser.profiles
{
	/// <summary>
	/// User functions are shared by every report: their formulas work on their parameters only,
	/// so they refer to no report field and keep only local variables.
	/// </summary>
	public class UserFunctionParserProfile : BaseParserProfile
	{
		public override bool SupportsLookup(int kind)
		{
			return false;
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
			return Msg.getMsg("ProfileUserFunction", new object[0]);
		}

		public override bool AllowsLoops()
		{
			return true;
		}
	}
}
