/*
 * Warns about each JavaBean element whose bean class name equals the ErrorJavaBean class name. The
 * message quotes the class name stored under the ErrorJavaBean.originalClassName key of the bean's
 * properties. It uses the element walk inherited from AbstractRuleElement.
 */
using cytanor.problemfinder.i18n;
using cytanor.report;
using cytanor.report.beans;

namespace cytanor.problemfinder.rules
{
	public class RuleInvalidJavaBean : AbstractRuleElement
	{
		protected internal override ProblemFinderWarning check(Engine engine, Element element)
		{
			string name = ikvm.@internal.ClassLiteral<ErrorJavaBean>.Value.getName();
			if (element is JavaBean && java.lang.String.instancehelper_equals(((JavaBean)element).getBeanClassName(), name))
			{
				try
				{
					// Assumes the "properties" value is a java.util.Properties. A ReportException
					// here is logged at error level and the element gets no warning.
					java.util.Properties properties = (java.util.Properties)((JavaBean)element).getBeanPropertyValue("properties");
					string property = properties.getProperty("ErrorJavaBean.originalClassName");
					return new ProblemFinderWarningImpl(element, ProblemFinderWarning.Type.WarningInstance, this, Msg.getMsg("ProblemFinder.Rule.InvalidJavaBean.warn", property), Msg.getElementDisplayName(element), new javax.swing.AbstractAction[0]);
				}
				catch (ReportException ex)
				{
					if (BaseUtils.isError())
					{
						BaseUtils.error(ex);
					}
				}
			}
			return null;
		}

		public override string getRuleLabel()
		{
			return Msg.getMsg("ProblemFinder.Rule.InvalidJavaBean.label");
		}

		public RuleInvalidJavaBean()
		{
		}
	}
}
