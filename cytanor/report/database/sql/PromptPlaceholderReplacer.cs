/*
 * Substitutes {?name} and {@name} placeholders in SQL text with values from a report's prompt
 * fields and formula fields. When replace meets its first placeholder, it builds a lowercased
 * name-to-value map, filling prompt values first and formula results second, so a formula with the
 * same name replaces a prompt. Each value is rendered in one of three ways: as an SQL literal
 * through the configured syntax, as raw text, or with doubled single quotes when it sits inside a
 * quoted literal. Both setters return this, so they can be chained before calling replace.
 */
using cytanor.report;
using cytanor.report.database;
using cytanor.report.formula;
using cytanor.report.formula.ast;
using cytanor.report.i18n;
using java.util;
using IKVM.Attributes;
using Object = java.lang.Object;

namespace cytanor.report.database.sql
{
	[SourceFile("SourceFile")]
	public class PromptPlaceholderReplacer : Object
	{
		private SqlSyntax sqlSyntax;

		/// <summary>
		/// When false, values of value type 11 outside quotes are inserted as plain text instead of
		/// an SQL literal.
		/// </summary>
		private bool quoteStringPrompts;

		/// <summary>
		/// When set, prompts with no value get a dummy value from getPromptCheckValue instead of an
		/// empty string.
		/// </summary>
		private bool calledToCheckTableSource;

		public PromptPlaceholderReplacer(SqlSyntax sqlSyntax)
		{
			this.quoteStringPrompts = true;
			this.sqlSyntax = sqlSyntax;
		}

		public virtual string replace(string sql, Fields fields)
		{
			HashMap hashMap = null;
			string text = sql;
			StringTokenizer stringTokenizer = new StringTokenizer(sql, "{}'?@ ", true);
			// position is the index of the current token in text, which is rewritten as
			// placeholders are replaced. The delimiters come back as tokens, so their lengths are
			// counted too.
			int position = 0;
			bool inQuote = false;
			bool afterOpenBrace = false;
			while (stringTokenizer.hasMoreTokens())
			{
				string token = stringTokenizer.nextToken();
				if (token == "{")
				{
					afterOpenBrace = true;
				}
				else if ((token == "?" || token == "@") && afterOpenBrace)
				{
					string prefix = token;
					string placeholderName = "";
					// end moves over the name tokens and stops at the index of the closing brace.
					// Spaces and quotes inside the braces become part of the name.
					int end = position + 1;
					while (stringTokenizer.hasMoreTokens())
					{
						string part = stringTokenizer.nextToken();
						if (part == "}")
						{
							break;
						}
						placeholderName += part;
						end += part.Length;
					}
					// The map is built lazily, so SQL without placeholders never evaluates
					// formulas.
					if (hashMap == null)
					{
						hashMap = new HashMap();
						PromptPlaceholderReplacer.setPromptFieldValues(this.calledToCheckTableSource, fields, hashMap);
						PromptPlaceholderReplacer.setFields(this.calledToCheckTableSource, fields, hashMap);
					}
					// The key is rebuilt in braced, lowercased form, so the name lookup ignores
					// case. A missing entry raises fkc for ? and fky for @.
					PlaceholderValue placeholderValue = (PlaceholderValue)hashMap.get("{" + prefix + placeholderName.ToLower() + "}");
					if (placeholderValue == null)
					{
						ReportErrorCode errorCode = prefix != "?" ? ReportErrorCode.fky : ReportErrorCode.fkc;
						throw ReportExceptionFactory.createReportException(errorCode, new object[]
						{
							placeholderName
						});
					}
					// Formula fields that are not evaluated at this stage are stored, but are
					// rejected here with fkz.
					if (!PlaceholderValue.ShouldEvaluateImmediately(placeholderValue))
					{
						throw ReportExceptionFactory.createReportException(ReportErrorCode.fkz, new object[]
						{
							placeholderName
						});
					}
					string replacement;
					if (inQuote)
					{
						replacement = PlaceholderValue.GetValue(placeholderValue).ToString().Replace("'", "''");
					}
					else if (!this.quoteStringPrompts && PlaceholderValue.GetField(placeholderValue).getValueType() == 11)
					{
						replacement = PlaceholderValue.GetValue(placeholderValue).ToString();
					}
					else
					{
						replacement = ConstantNode.toSqlValue(PlaceholderValue.GetValue(placeholderValue), null, this.sqlSyntax);
					}
					// Cuts out everything from the opening brace (position-1) through the closing
					// brace (end). Example: in "a {?x}" the ? is at 3 and } at 5, so the result is
					// "a " plus the value; position then becomes 2 plus the value's length, the
					// index just after the inserted text.
					text = text.Substring(0, position - 1) + replacement + text.Substring(end + 1);
					position += replacement.Length - 1;
					afterOpenBrace = false;
					continue;
				}
				else
				{
					if (token == "'")
					{
						inQuote = !inQuote;
					}
					afterOpenBrace = false;
				}
				position += token.Length;
			}
			return text;
		}

		public virtual PromptPlaceholderReplacer setQuoteStringPrompts(bool quoteStringPrompts)
		{
			this.quoteStringPrompts = quoteStringPrompts;
			return this;
		}

		private static void setFields(bool calledToCheckTableSource, Fields fields, Map newPlaceholders)
		{
			// Only formulas with evaluate time 0 are computed now, with no row data; the others
			// are stored and marked not to evaluate immediately. A ReportException leaves that
			// formula out of the map, so a reference to it fails as not found unless a prompt has
			// the same name.
			for (int i = 0; i < fields.getFormulaFieldsCount(); i++)
			{
				FormulaField formulaField = fields.getFormulaField(i);
				try
				{
					if (formulaField.getEvaluateTime() == 0)
					{
						object expressionResult = FormulaEvaluator.EvaluateRaw(formulaField, null, null);
						PlaceholderValue value = new PlaceholderValue(formulaField);
						PlaceholderValue.SetValue(value, expressionResult);
						newPlaceholders.put(formulaField.getPlaceholderName().ToLower(), value);
					}
					else
					{
						newPlaceholders.put(formulaField.getPlaceholderName().ToLower(), new PlaceholderValue(formulaField, false));
					}
				}
				catch (ReportException)
				{
				}
			}
		}

		private static void setPromptFieldValues(bool calledToCheckTableSource, Fields fields, Map newPlaceholders)
		{
			int promptFieldsCount = fields.getPromptFieldsCount();
			for (int i = 0; i < promptFieldsCount; i++)
			{
				PromptField promptField = fields.getPromptField(i);
				PlaceholderValue placeholderValue = new PlaceholderValue(promptField);
				newPlaceholders.put(promptField.getPlaceholderName().ToLower(), placeholderValue);
				PlaceholderValue.SetValue(placeholderValue, promptField.getPromptValue());
				// Falls back in order. It starts with the prompt's own value. Next comes its first
				// default value, used when no value is set, there is no default provider and
				// defaults exist. After that comes a check value, if requested, and finally an
				// empty string.
				bool flag = PlaceholderValue.GetValue(placeholderValue) == null && !promptField.isValueSet() && promptField.getDefaultValueProvider() == null && promptField.getDefaultValues() != null && promptField.getDefaultValues().Length > 0;
				if (flag)
				{
					PlaceholderValue.SetValue(placeholderValue, promptField.getDefaultValues()[0].getValue());
				}
				bool flag2 = calledToCheckTableSource && PlaceholderValue.GetValue(placeholderValue) == null;
				if (flag2)
				{
					PlaceholderValue.SetValue(placeholderValue, PromptPlaceholderReplacer.getPromptCheckValue(promptField));
				}
				bool flag3 = PlaceholderValue.GetValue(placeholderValue) == null;
				if (flag3)
				{
					bool flag4 = BaseUtils.isDebug();
					if (flag4)
					{
						BaseUtils.debug("[Database] PromptField:" + promptField.getName() + "  No value was set. Flag calledToCheckTableSource is " + (calledToCheckTableSource ? "true" : "false"));
					}
					PlaceholderValue.SetValue(placeholderValue, "");
				}
				// Multi-value prompts always yield an array; a single value is wrapped in a
				// one-element array.
				bool flag5 = promptField.getAllowMultipleValues() && !(PlaceholderValue.GetValue(placeholderValue) is object[]);
				if (flag5)
				{
					PlaceholderValue.SetValue(placeholderValue, new object[]
					{
						PlaceholderValue.GetValue(placeholderValue)
					});
				}
			}
		}

		private static object getPromptCheckValue(Field field)
		{
			// The modulo folds codes of 128 and above, so 139 is handled as 11. Types not listed
			// return null, which setPromptFieldValues then replaces with an empty string.
			switch (field.getValueType() % 128)
			{
			case 6:
			case 7:
				return new java.lang.Double(0.0);
			case 8:
				return java.lang.Boolean.FALSE;
			case 9:
				return new java.sql.Date(java.lang.System.currentTimeMillis());
			case 15:
				return new java.sql.Timestamp(java.lang.System.currentTimeMillis());
			case 10:
				return new java.sql.Time(java.lang.System.currentTimeMillis());
			case 11:
			case 14:
				return "test string";
			default:
				if (BaseUtils.isDebug())
				{
					string text = field.getClass().getSimpleName();
					BaseUtils.debug("[Database] " + text + ":" + field.getName() + "  unknown " + text + " type " + field.getValueType() + " in set command parameter");
				}
				return null;
			}
		}

		public virtual PromptPlaceholderReplacer setCalledToCheckTableSource(bool calledToCheckTableSource)
		{
			this.calledToCheckTableSource = calledToCheckTableSource;
			return this;
		}

		private class PlaceholderValue : Object
		{
			private Field field;

			private object value;

			private bool evaluateImmediately;

			public PlaceholderValue(Field field)
			{
				this.evaluateImmediately = true;
				this.field = field;
			}

			public PlaceholderValue(Field field, bool evaluateImmediately)
			{
				this.evaluateImmediately = true;
				this.field = field;
				this.evaluateImmediately = evaluateImmediately;
			}

			internal static bool ShouldEvaluateImmediately(PlaceholderValue placeholderValue)
			{
				return placeholderValue.evaluateImmediately;
			}

			internal static object SetValue(PlaceholderValue placeholderValue, object value)
			{
				placeholderValue.value = value;
				return value;
			}

			internal static Field GetField(PlaceholderValue placeholderValue)
			{
				return placeholderValue.field;
			}

			internal static object GetValue(PlaceholderValue placeholderValue)
			{
				return placeholderValue.value;
			}
		}
	}
}
