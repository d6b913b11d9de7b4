/*
 * Validates prompt values before a report is refreshed. It walks the main report and then its
 * subreports, and looks at every used prompt field that still needs a value. A non-editable prompt
 * with exactly one default value is filled in automatically. Any other field that needs a value is
 * collected by name into a PromptRequestWarning, which is thrown. The three configuration values
 * set up in the static constructor control this. One can skip validation entirely and another can
 * forbid prompting altogether.
 */
using System;
using ArrayList = global::java.util.ArrayList;
using Properties = global::java.util.Properties;
using ConfigKey = global::cytanor.config.ConfigKey;
using ConfigValue = global::cytanor.config.ConfigValue;
using ReportErrorCode = global::cytanor.report.i18n.ReportErrorCode;
using Prompt = global::cytanor.report.prompt.Prompt;
using StringFunctions = global::cytanor.lib.util.StringFunctions;

namespace cytanor.report
{
    public class PromptRefresh
    {
        /// <summary>
        /// Holds true when PROMPT_BEHAVIOR is exactly "NEVER_PROMPT"; ValidatePromptValues then
        /// returns at once without checking anything.
        /// </summary>
        private static readonly ConfigValue neverPrompt;

        /// <summary>
        /// Holds true when PROMPT_BEHAVIOR matches "TAKE_VALUE_FROM_DEFAULT_VALUES", ignoring case.
        /// </summary>
        internal static ConfigValue PromptBehavior;

        /// <summary>
        /// Decides whether a field that needs prompting is allowed at all; when false, validation
        /// throws an error instead of a prompt warning.
        /// </summary>
        private static readonly ConfigValue allowParamPrompt;

        public static void EnsureClassInitialized()
        {
        }

        public static void ValidatePromptValues(ReportRendererBase report, Properties properties, bool includePrompts)
        {
            if (((java.lang.Boolean)neverPrompt.get()).booleanValue())
            {
                return;
            }
            // Only the exact strings "true" or "1" force prompting; a null properties object or a
            // missing key both leave it off.
            string promptOnRefresh = "false";
            if (properties != null)
            {
                promptOnRefresh = properties.getProperty("promptonrefresh", "false");
            }
            bool forcePrompt = "true".Equals(promptOnRefresh) || "1".Equals(promptOnRefresh);

            // The main report comes first, followed by its subreports in their stored order.
            ArrayList reports = new ArrayList();
            reports.add(report);
            if (report.subReports != null)
            {
                reports.addAll(report.subReports);
            }

            Prompt[] prompts = null;
            for (int reportIndex = 0; reportIndex < reports.size(); reportIndex++)
            {
                ReportRendererBase current = (ReportRendererBase)reports.get(reportIndex);
                if (current.isOnDemand())
                {
                    continue;
                }
                PromptField[] promptFields = current.GetPromptFields();
                if (promptFields == null)
                {
                    continue;
                }

                string missing = "";
                for (int i = 0; i < promptFields.Length; i++)
                {
                    PromptField promptField = promptFields[i];
                    if (!promptField.isUsed() && !promptField.isParameterOfStoredProcedure())
                    {
                        continue;
                    }
                    if (promptField.isSubreportLink())
                    {
                        continue;
                    }
                    // A field that already has a value is accepted unless promptonrefresh forces
                    // it to be asked again.
                    if ((promptField.valueSet || promptField.getValue() != null) && !forcePrompt)
                    {
                        continue;
                    }
                    if (!((java.lang.Boolean)allowParamPrompt.get()).booleanValue())
                    {
                        throw ReportExceptionFactory.createReportException(ReportErrorCode.fls, new object[0]);
                    }
                    // The prompt list is built only once, from the top-level report, and is reused
                    // for every subreport.
                    if (prompts == null)
                    {
                        prompts = Engine.BuildPrompts(report);
                    }
                    bool resolved = false;
                    for (int j = 0; j < prompts.Length; j++)
                    {
                        Prompt prompt = prompts[j];
                        if (string.Equals(prompt.getName(), promptField.getName()))
                        {
                            string[] defaultValues = prompt.getDefaultValues();
                            // Only a fixed, single-choice prompt is resolved automatically. For
                            // example, a non-editable prompt whose only default is "A" gets "A" as
                            // its formula value and is marked set. An editable prompt, or one with
                            // two defaults, stays unresolved.
                            if (!prompt.isEditable() && defaultValues.Length == 1)
                            {
                                promptField.setPromptValueAsFormula(defaultValues[0]);
                                prompt.setValue(defaultValues[0]);
                                prompt.setIsValueSet(true);
                                resolved = true;
                                break;
                            }
                        }
                    }
                    if (!resolved)
                    {
                        // This builds a comma-separated list of names, for example "Region,Year".
                        if (!StringFunctions.isEmpty(missing))
                        {
                            missing = missing + ",";
                        }
                        missing = missing + promptField.getName();
                    }
                }

                if (!StringFunctions.isEmpty(missing))
                {
                    // When includePrompts is false, the warning carries an empty array instead of
                    // the built prompts.
                    Prompt[] requested = includePrompts ? prompts : new Prompt[0];
                    // The warning is thrown for the first report with missing names, so later
                    // subreports and this report's range checks are not reached.
                    throw new PromptRequestWarning(missing, -601, requested);
                }

                // Range checks run only once every prompt of this report is resolved, and only for
                // used, non-link fields whose value is set.
                for (int i = 0; i < promptFields.Length; i++)
                {
                    PromptField promptField = promptFields[i];
                    if (!promptField.isUsed() && !promptField.isParameterOfStoredProcedure())
                    {
                        continue;
                    }
                    if (!promptField.isSubreportLink() && promptField.valueSet && promptField.range)
                    {
                        promptField.checkRangeValue(promptField.getValue());
                    }
                }
            }
        }

        /// <summary>
        /// Both behavior values read the same PROMPT_BEHAVIOR key but convert it differently.
        /// </summary>
        static PromptRefresh()
        {
            neverPrompt = new NeverPromptValue(ConfigKey.PROMPT_BEHAVIOR);
            PromptBehavior = new DefaultValuesValue(ConfigKey.PROMPT_BEHAVIOR);
            allowParamPrompt = new ConfigValue(ConfigKey.ALLOW_PARAM_PROMPT);
        }

        internal sealed class NeverPromptValue : ConfigValue
        {
            public static void EnsureClassInitialized()
            {
            }

            internal NeverPromptValue(ConfigKey ck)
                : base(ck)
            {
            }

            protected internal override object convert(string strValue)
            {
                // The comparison is exact and case-sensitive, unlike the one in
                // DefaultValuesValue.
                return java.lang.Boolean.valueOf("NEVER_PROMPT".Equals(strValue));
            }
        }

        internal sealed class DefaultValuesValue : ConfigValue
        {
            public static void EnsureClassInitialized()
            {
            }

            internal DefaultValuesValue(ConfigKey ck)
                : base(ck)
            {
            }

            protected internal override object convert(string strValue)
            {
                return java.lang.Boolean.valueOf(string.Equals(strValue, "TAKE_VALUE_FROM_DEFAULT_VALUES", StringComparison.OrdinalIgnoreCase));
            }
        }
    }
}
