/*
 * A parser profile that allows every lookup, function and variable, along with prefix operators,
 * assignment and loops, named by the localized "FormulaDefault" message.
 */
using cytanor.report.i18n;

namespace cytanor.report.formula.parser.profiles
{
    public class DefaultProfile : BaseParserProfile
    {
        public DefaultProfile()
        {
        }

        /// <summary>
        /// The argument is ignored, so every id is accepted.
        /// </summary>
        public override bool SupportsLookup(int i)
        {
            return true;
        }

        public override bool SupportsFunction(int i)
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

        public override bool SupportsVariable(int i)
        {
            return true;
        }

        public override string GetProfileName()
        {
            return Msg.getMsg("FormulaDefault", new object[0]);
        }

        public override bool AllowsLoops()
        {
            return true;
        }
    }
}
