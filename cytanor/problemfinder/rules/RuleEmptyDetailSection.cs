/*
 * Warns that the details area is empty, but only when the report has data behind it. It replaces
 * the inherited per-section walk with its own, and its check returns null. The warning needs at
 * least one unsuppressed detail section, and every such section must have positive height and no
 * elements. A detail section with content or zero height ends the walk with no warning. So does a
 * multi-section line that starts outside a footer and ends in a footer or detail section.
 */
using cytanor.problemfinder.i18n;
using cytanor.report;

namespace cytanor.problemfinder.rules
{
	public class RuleEmptyDetailSection : AbstractRuleSection
	{
		/// <summary>
		/// Types 3, 4 and 6 count as footers, and every other type, including 0, 1 and 5, does not.
		/// </summary>
		private bool isFooterSection(Section s)
		{
			switch (s.getType())
			{
			case 0:
			case 1:
			case 5:
				return false;
			case 3:
			case 4:
			case 6:
				return true;
			default:
				return false;
			}
		}

		public override java.util.List findErrors(Engine engine)
		{
			java.util.LinkedList linkedList = new java.util.LinkedList();
			if (engine == null)
			{
				return linkedList;
			}
			try
			{
				int datasourceCount = engine.getDatabaseTables().getDatasourceCount();
				bool hasConfiguredSource = false;
				int tableCount = 0;
				for (int index = 0; index < datasourceCount; index++)
				{
					Datasource datasource = engine.getDatabaseTables().getDatasource(index);
					if (datasource.getDataSourceConfigurationName() != null && datasource.getDataSourceConfigurationName().Length > 0)
					{
						hasConfiguredSource = true;
						tableCount += datasource.getTableSourceCount();
					}
				}
				// For example, one datasource with a configuration name and zero tables still
				// qualifies if there is at least one SQL expression field. A datasource with
				// tables but an empty configuration name adds nothing to tableCount.
				if (tableCount > 0 || (hasConfiguredSource && engine.getFields().getSQLExpressionFieldsCount() > 0))
				{
					bool emptyDetailFound = false;
					java.util.Iterator iterator = engine.getSections().iterator();
					while (iterator.hasNext())
					{
						object obj = iterator.next();
						// An interrupted thread gets null instead of a result.
						if (java.lang.Thread.currentThread().isInterrupted())
						{
							return null;
						}
						Section section = (Section)obj;
						Element[] elements = section.getElements();
						if (section.getType() == 2 && !section.isSuppress() && (section.getSuppressFormula() == null || section.getSuppressFormula().isEmpty()))
						{
							emptyDetailFound = true;
							// Only an empty section with positive height keeps the walk going. Any
							// other unsuppressed detail section returns the empty list.
							if (section.getHeight() > 0 && elements.Length == 0)
							{
								continue;
							}
							return linkedList;
						}
						foreach (Element element in elements)
						{
							if (element is AbstractLineElement && ((AbstractLineElement)element).isMultiSectionElement() && !this.isFooterSection(section))
							{
								Section endSection = ((AbstractLineElement)element).getEndSection();
								if (this.isFooterSection(endSection) || endSection.getType() == 2)
								{
									return linkedList;
								}
							}
						}
					}
					if (emptyDetailFound)
					{
						string areaName = Msg.getAreaName(engine.getArea(global::cytanor.report.Engine.DETAILS));
						string msg = Msg.getMsg("ProblemFinder.Rule.EmptyDetailSection.warn");
						((java.util.List)linkedList).add(new ProblemFinderWarningImpl(engine.getArea(global::cytanor.report.Engine.DETAILS), ProblemFinderWarning.Type.WarningInstance, this, msg, areaName, null));
					}
				}
			}
			catch (ReportException ex)
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(ex);
				}
			}
			return linkedList;
		}

		public override ProblemFinderWarning check(Engine engine, Section section)
		{
			return null;
		}

		public override string getRuleLabel()
		{
			return Msg.getMsg("ProblemFinder.Rule.EmptyDetailSection.label");
		}

		public RuleEmptyDetailSection()
		{
		}
	}
}
