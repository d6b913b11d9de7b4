/*
 * Runs a fixed set of report-checking rules against an Engine and its subreports, and collects the
 * warnings they return. Callers use the shared instance and pass a bitmask of CHECK_ flags to
 * check. Each selected group of rules runs over the engine and then over each subreport. Results
 * for the top engine go into one list, and results for each subreport go into a per-subreport list
 * in a map. Before a rule's fresh results are appended, its earlier warnings are removed, so
 * repeated checks replace warnings instead of piling them up. clearAll empties both stores.
 */
namespace cytanor.problemfinder
{

	using AbstractRuleElement = cytanor.problemfinder.rules.AbstractRuleElement;
	using AbstractRuleField = cytanor.problemfinder.rules.AbstractRuleField;
	using AbstractRulePropertyFormula = cytanor.problemfinder.rules.AbstractRulePropertyFormula;
	using AbstractRuleSection = cytanor.problemfinder.rules.AbstractRuleSection;
	using ProblemFinderRule = cytanor.problemfinder.rules.ProblemFinderRule;
	using RuleElementFont = cytanor.problemfinder.rules.RuleElementFont;
	using RuleElementOutOfSection = cytanor.problemfinder.rules.RuleElementOutOfSection;
	using RuleElementSignature = cytanor.problemfinder.rules.RuleElementSignature;
	using RuleElementSignatureInDetail = cytanor.problemfinder.rules.RuleElementSignatureInDetail;
	using RuleElementToSmall = cytanor.problemfinder.rules.RuleElementToSmall;
	using RuleElementsOverlap = cytanor.problemfinder.rules.RuleElementsOverlap;
	using RuleEmptyDetailSection = cytanor.problemfinder.rules.RuleEmptyDetailSection;
	using RuleFieldValid = cytanor.problemfinder.rules.RuleFieldValid;
	using RuleFormulaEmpty = cytanor.problemfinder.rules.RuleFormulaEmpty;
	using RuleFormulaPrintsArray = cytanor.problemfinder.rules.RuleFormulaPrintsArray;
	using RuleGrowingPagefooterElements = cytanor.problemfinder.rules.RuleGrowingPagefooterElements;
	using RuleInvalidJavaBean = cytanor.problemfinder.rules.RuleInvalidJavaBean;
	using RuleMSOWithUnderlayfollow = cytanor.problemfinder.rules.RuleMSOWithUnderlayfollow;
	using RulePageHeaderFooterTooLarge = cytanor.problemfinder.rules.RulePageHeaderFooterTooLarge;
	using RulePromptFormulaValid = cytanor.problemfinder.rules.RulePromptFormulaValid;
	using RulePropertyFormulaEmpty = cytanor.problemfinder.rules.RulePropertyFormulaEmpty;
	using RulePropertyFormulaValid = cytanor.problemfinder.rules.RulePropertyFormulaValid;
	using RuleSectionTooLarge = cytanor.problemfinder.rules.RuleSectionTooLarge;
	using RuleSubreportInPageHeader = cytanor.problemfinder.rules.RuleSubreportInPageHeader;
	using RuleSubreportLinking = cytanor.problemfinder.rules.RuleSubreportLinking;
	using RuleSubreportSize = cytanor.problemfinder.rules.RuleSubreportSize;
	using RuleUnlinkedTables = cytanor.problemfinder.rules.RuleUnlinkedTables;
	using RuleUnusedFields = cytanor.problemfinder.rules.RuleUnusedFields;
	using Engine = cytanor.report.Engine;
	using ReportException = cytanor.report.ReportException;
	using BaseUtils = cytanor.report.BaseUtils;

	public class ProblemFinder : java.lang.Object
	{
		/// <summary>
		/// Bit flags for the type argument of check; the four field bits are also matched against
		/// each field rule's getFieldType.
		/// </summary>
		public const int CHECK_FIELD_FORMULA = 0x0001;
		public const int CHECK_FIELD_SQL = 0x0002;
		public const int CHECK_FIELD_SUMMARY = 0x0004;
		public const int CHECK_FIELD_PROMPT = 0x0008;
		/// <summary>
		/// CHECK_FIELDS is the union of the four field bits (0x1|0x2|0x4|0x8); CHECK_ALL is the
		/// union of all seven flag bits.
		/// </summary>
		public const int CHECK_FIELDS = 0x000F;
		public const int CHECK_ELEMENT = 0x0010;
		public const int CHECK_SECTION = 0x0020;
		public const int CHECK_PROPERTYFORMULA = 0x0040;
		public const int CHECK_ALL = 0x007F;
		/// <summary>
		/// Shared instance, created in the static constructor and returned by getInstance.
		/// </summary>
		private static ProblemFinder instance;

		/// <summary>
		/// Rules in the order init registers them; it is empty until the first check.
		/// </summary>
		private java.util.ArrayList rules;
		/// <summary>
		/// Warnings for the top-level engine. getWarningList returns this same list object.
		/// </summary>
		private java.util.List problems;
		/// <summary>
		/// Maps each subreport Engine to its own warning list.
		/// </summary>
		private java.util.HashMap subReportWarning;

		private ProblemFinder()
		{
			rules = new java.util.ArrayList();
			problems = new java.util.LinkedList();
			subReportWarning = new java.util.HashMap();
		}

		/// <summary>
		/// Filters the subreport's list held in the map; check creates that list before it calls
		/// this overload.
		/// </summary>
		private void addErrors(ProblemFinderRule pfr, Engine e)
		{
			addErrors(pfr, (java.util.List) subReportWarning.get(e));

		}

		/// <summary>
		/// Removes, in place, every warning whose triggering rule equals pfr, keeping the same list
		/// object so that references held by callers see the result.
		/// </summary>
		private void addErrors(ProblemFinderRule pfr, java.util.List l)
		{
			java.util.List cleaned = new java.util.LinkedList();
			java.util.Iterator it = l.iterator();
			while (it.hasNext())
			{
				ProblemFinderWarning pfw = (ProblemFinderWarning) it.next();
				if (!pfw.getTriggeringRule().Equals(pfr))
				{
					cleaned.add(pfw);
				}
			}
			l.clear();
			l.addAll(cleaned);
		}

		/// <summary>
		/// Runs every registered rule that is an instance of class c against e and then against
		/// each of its subreports. It returns false when e is null or when any findErrors call
		/// returns null. Warnings added before that point stay in place.
		/// </summary>
		private bool check(java.lang.Class c, Engine e, int i)
		{
			// Rules are registered lazily on the first check.
			if (rules.isEmpty())
			{
				init();
			}
			if (e != null)
			{
				java.util.Iterator it = rules.iterator();
				while (it.hasNext())
				{
					ProblemFinderRule pfr = (ProblemFinderRule) it.next();
					if (c.isAssignableFrom(((java.lang.Object) pfr).getClass()))
					{
						if (pfr is AbstractRuleField)
						{
							// A field rule runs only if its field type shares a bit with i. For
							// example, i = CHECK_FIELD_SQL (0x2) skips a rule whose type is 0x1.
							if ((((AbstractRuleField) pfr).getFieldType() & i) != 0)
							{
								java.util.List l = pfr.findErrors(e);
								if (l != null)
								{
									// Drops this rule's earlier warnings before adding the new
									// ones, so that running the check again does not duplicate
									// them.
									addErrors(pfr, problems);
									problems.addAll(l);
								}
								else
								{
									return false;
								}
							}
							else
							{
								continue;
							}
						}
						else
						{
							java.util.List l = pfr.findErrors(e);
							if (l != null)
							{
								addErrors(pfr, problems);
								problems.addAll(l);
							}
							else
							{
								return false;
							}
						}
						try
						{
							// When the map holds more entries than the engine now has subreports,
							// the map is rebuilt to keep only current subreports. For example, 3
							// entries and 2 subreports leaves at most 2 entries.
							if (e.getSubReportCount() < subReportWarning.size())
							{
								java.util.HashMap m = new java.util.HashMap();
								for (int j = 0;j < e.getSubReportCount();j++)
								{
									Engine sub = e.getSubReport(j);
									if (subReportWarning.containsKey(sub))
									{
										m.put(sub, subReportWarning.get(sub));
									}
								}
								subReportWarning.clear();
								subReportWarning.putAll(m);
							}
							// Each subreport gets its own list, created on first use, and the same
							// replace-then-append step as the top engine.
							for (int k = 0;k < e.getSubReportCount();k++)
							{
								Engine sub = e.getSubReport(k);
								java.util.List results = (java.util.List) subReportWarning.get(sub);
								if (results == null)
								{
									results = new java.util.LinkedList();
									subReportWarning.put(sub, (java.util.LinkedList) results);
								}
								java.util.List l = pfr.findErrors(sub);
								if (l != null)
								{
									addErrors(pfr, sub);
									results.addAll(l);
								}
								else
								{
									return false;
								}
							}
						}
						catch (ReportException ex)
						{
							// A ReportException in the subreport step is swallowed, and only
							// logged in debug mode; the rule's top-level results are kept and the
							// loop continues.
							if (BaseUtils.isDebug())
							{
								BaseUtils.debug(ex);
							}
						}
					}
				}

				return true;
			}
			return false;
		}

		/// <summary>
		/// Registers the 23 rules; this order is the order in which rules run within each group.
		/// </summary>
		private void init()
		{
			rules.add(new RuleElementOutOfSection());
			rules.add(new RuleElementToSmall());
			rules.add(new RuleFieldValid());
			rules.add(new RuleFormulaEmpty());
			rules.add(new RuleFormulaPrintsArray());
			rules.add(new RuleUnusedFields());
			rules.add(new RulePropertyFormulaEmpty());
			rules.add(new RulePropertyFormulaValid());
			rules.add(new RuleElementFont());
			rules.add(new RuleGrowingPagefooterElements());
			rules.add(new RuleSectionTooLarge());
			rules.add(new RulePageHeaderFooterTooLarge());
			rules.add(new RuleSubreportLinking());
			rules.add(new RuleSubreportSize());
			rules.add(new RuleUnlinkedTables());
			rules.add(new RuleInvalidJavaBean());
			rules.add(new RuleSubreportInPageHeader());
			rules.add(new RuleElementSignature());
			rules.add(new RuleElementSignatureInDetail());
			rules.add(new RulePromptFormulaValid());
			rules.add(new RuleEmptyDetailSection());
			rules.add(new RuleMSOWithUnderlayfollow());
			rules.add(new RuleElementsOverlap());
		}

		public static ProblemFinder getInstance()
		{
			return instance;
		}

		/// <summary>
		/// Empties both warning stores; the rule list is kept.
		/// </summary>
		public virtual void clearAll()
		{
			problems.clear();
			subReportWarning.clear();
		}

		/// <summary>
		/// Runs the selected groups in a fixed order: fields, property formulas, elements,
		/// sections. It stops at the first group that returns false. Only the field group receives
		/// the bitmask; the others pass 0, which is read only by field rules.
		/// </summary>
		public virtual bool check(Engine engine, int type)
		{
			if ((type & CHECK_FIELDS) != 0)
			{
				if (!check(typeof(AbstractRuleField), engine, type))
				{
					return false;
				}
			}
			if ((type & CHECK_PROPERTYFORMULA) != 0)
			{
				if (!check(typeof(AbstractRulePropertyFormula), engine, 0))
				{
					return false;
				}
			}
			if ((type & CHECK_ELEMENT) != 0)
			{
				if (!check(typeof(AbstractRuleElement), engine, 0))
				{
					return false;
				}
			}
			if ((type & CHECK_SECTION) != 0)
			{
				if (!check(typeof(AbstractRuleSection), engine, 0))
				{
					return false;
				}
			}
			return true;
		}

		public virtual java.util.List getWarningList()
		{
			return problems;
		}

		/// <summary>
		/// Returns the live map, not a copy.
		/// </summary>
		public virtual java.util.HashMap getSubreportWarningMap()
		{
			return subReportWarning;
		}
		/// <summary>
		/// Creates the shared instance when the class is first used.
		/// </summary>
		static ProblemFinder()
		{
			instance = new ProblemFinder();
		}
	}
}
