/*
 * Decides whether a report reads its rows through a BufferRowSource or through a TableRowSource,
 * and sizes JDBC fetches to match. UsesBufferRowSource is the single decision point:
 * CreateBufferedRowSource and both fetch-size methods call it. It first checks the configured row
 * buffer size, then caches a design-time check (CanUseBufferRowSource) in the renderer's
 * hasDebugInfo field and tests that against runtime conditions (IsPreventedAtRuntime). A later
 * call can turn the cached true into false, but nothing in this class turns it back to true.
 */
using java.lang;
using java.sql;
using cytanor.report.database.coredata;
using cytanor.report.list;
using cytanor.report.rowsource;

namespace cytanor.report
{
	public class BufferRowSources : java.lang.Object
	{
		/// <summary>
		/// Returns false without touching the cache when the row buffer size is 0 or reading it
		/// throws ReportException, so a later call with a non-zero size still evaluates the design
		/// check.
		/// </summary>
		public static bool UsesBufferRowSource(ReportRendererBase u)
		{
			Engine engine = u.getEngine();
			try
			{
				if (engine.getReportProperties().getRowBufferSize() == 0)
				{
					return false;
				}
			}
			catch (ReportException)
			{
				return false;
			}
			if (u.hasDebugInfo == null)
			{
				u.hasDebugInfo = Boolean.valueOf(CanUseBufferRowSource(engine));
			}
			// Once runtime prevention is found, the cached value is overwritten with false, so
			// later calls return false without re-running either check.
			if (u.hasDebugInfo.booleanValue() && IsPreventedAtRuntime(engine))
			{
				u.hasDebugInfo = new Boolean(false);
			}
			return u.hasDebugInfo.booleanValue();
		}

		/// <summary>
		/// The fetch size is one third of the row buffer size, with the buffer treated as at least
		/// 3. For example, a buffer of 100 gives 100/3 = 33, and a buffer of 1 is raised to 3,
		/// which gives 1. Any exception is swallowed and only logged in debug mode, so a driver
		/// that rejects the hint never stops the report.
		/// </summary>
		public static void ApplyFetchSize(ReportRendererBase u, ResultSet rs)
		{
			try
			{
				if (UsesBufferRowSource(u))
				{
					int num = u.getEngine().getReportProperties().getRowBufferSize();
					if (num < 3)
					{
						num = 3;
					}
					rs.setFetchSize(num / 3);
				}
			}
			catch (System.Exception ex)
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(new StringBuilder().append("Setting fetch size failed. ").append(ex.GetType()).append("  ").append(ex.Message).toString());
				}
			}
		}

		/// <summary>
		/// Falls back to CreateRowSource, which can throw SQLException, when buffering is off.
		/// </summary>
		public static IRowSource CreateBufferedRowSource(ResultSet rs, Statement s, ReportRendererBase u, DatabaseFieldList cq)
		{
			if (UsesBufferRowSource(u))
			{
				return new BufferRowSource(rs, s, u.GetDataSource());
			}
			return CreateRowSource(rs, u, cq);
		}

		/// <summary>
		/// Same sizing rule as ApplyFetchSize, applied to the Statement before it runs instead of
		/// to the ResultSet.
		/// </summary>
		public static void ApplyStatementFetchSize(ReportRendererBase u, Statement s)
		{
			try
			{
				if (UsesBufferRowSource(u))
				{
					int num = u.getEngine().getReportProperties().getRowBufferSize();
					if (num < 3)
					{
						num = 3;
					}
					s.setFetchSize(num / 3);
				}
			}
			catch (System.Exception ex)
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(new StringBuilder().append("Setting fetch size failed. ").append(ex.GetType()).append("  ").append(ex.Message).toString());
				}
			}
		}

		/// <summary>
		/// A SQLException is turned into a new ArrayRowSource, built with no arguments, only when
		/// HasNoPageLimit() is true; otherwise it is rethrown to the caller.
		/// </summary>
		public static IRowSource CreateRowSource(ResultSet rs, ReportRendererBase u, DatabaseFieldList cq)
		{
			try
			{
				return new TableRowSource(rs, u.rowSourceSettings, u.GetDataSource(), cq);
			}
			catch (SQLException)
			{
				if (u.HasNoPageLimit())
				{
					BaseUtils.error("Data fetching is canceled because engine was stopped.");
					return new ArrayRowSource();
				}
				throw;
			}
		}

		/// <summary>
		/// Design-time test that returns false as soon as one blocking feature is found, logging
		/// the reason in debug mode. Because a non-zero group count returns false regardless of the
		/// per-group sort check, any grouped report is rejected.
		/// </summary>
		private static bool CanUseBufferRowSource(Engine engine)
		{
			StringBuilder stringBuilder = new StringBuilder("BufferRowSource not used because: ");
			ReportRendererBase renderer = engine.ReportModel;
			int count = renderer.getGroupCount();
			for (int i = 0; i < count; i++)
			{
				Group group = renderer.getGroup(i);
				if (group.getSort() != 5)
				{
					if (BaseUtils.isDebug())
					{
						BaseUtils.debug(stringBuilder.append(new StringBuilder().append("group ").append(i + 1).append(" does not sort on database.").toString()));
					}
					return false;
				}
			}
			if (renderer.getGroupCount() != 0)
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(stringBuilder.append("this report contains groups."));
				}
				return false;
			}
			Fields fields = renderer.getFields();
			if (fields.getSummaryFieldsCount() != 0)
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(stringBuilder.append("this report contains sum."));
				}
				return false;
			}
			for (int j = 0; j < fields.getSpecialFieldsCount(); j++)
			{
				SpecialField specialField = fields.getSpecialField(j);
				int num = specialField.getSpecialType();
				// Only special types 8, 13 and 18 block buffering, and only when the field is
				// actually used.
				if ((num == 8 || num == 13 || num == 18) && specialField.isUsed())
				{
					if (BaseUtils.isDebug())
					{
						BaseUtils.debug(stringBuilder.append(new StringBuilder().append("this report contains SpecialField: ").append(specialField.getOperationName()).toString()));
					}
					return false;
				}
			}
			try
			{
				// num counts the non-null areas still to visit while num2 walks the area indexes.
				// Null slots are skipped without decrementing num, so the scan continues past gaps
				// until getAreaCount() real areas have been checked.
				int num = engine.getAreaCount();
				int num2 = 0;
				while (num > 0)
				{
					Area area = engine.getArea(num2);
					if (area != null)
					{
						num--;
						for (int k = 0; k < area.getSectionCount(); k++)
						{
							Element[] elements = area.getSection(k).getElements();
							for (int j = 0; j < elements.Length; j++)
							{
								if (elements[j] is CrossTab || elements[j] is Chart2)
								{
									if (BaseUtils.isDebug())
									{
										BaseUtils.debug(stringBuilder.append("this report contains chart or crosstab."));
									}
									return false;
								}
							}
						}
					}
					num2++;
				}
				if (engine.getReportProperties().getRowBufferSize() != 0)
				{
					BaseUtils.info("Use BufferRowSource");
				}
			}
			catch (ReportException)
			{
			}
			return true;
		}

		/// <summary>
		/// Returns true when a runtime setting forbids buffering: core data logging, sorted
		/// (distinct) rows, or sorting left to the row source while the report has groups or
		/// non-ignored sort fields.
		/// </summary>
		private static bool IsPreventedAtRuntime(Engine engine)
		{
			StringBuilder stringBuilder = new StringBuilder("BufferRowSource not used by runtime because: ");
			ReportRendererBase renderer = engine.ReportModel;
			if (CoreDirectory.GetLogDataEnabled())
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(stringBuilder.append("writing core files enabled."));
				}
				return true;
			}
			if (renderer.GetDataSource().IsSortedRows())
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(stringBuilder.append("distinct property is enabled."));
				}
				return true;
			}
			DatabaseTables databaseTables = renderer.GetDatabaseTables();
			if (renderer.GetDataSource().MustSortOnRowSource())
			{
				stringBuilder.append("sorting was not executed on database ");
				if (renderer.getGroupCount() != 0)
				{
					if (BaseUtils.isDebug())
					{
						BaseUtils.debug(stringBuilder.append("and the count of groups is not 0."));
					}
					return true;
				}
				Fields fields = renderer.getFields();
				bool flag = renderer.getReportProperties().isIgnoreSorting();
				if (!flag && fields.getSortFieldsCount() != 0)
				{
					if (BaseUtils.isDebug())
					{
						BaseUtils.debug(stringBuilder.append("and the count of sort fields is not 0."));
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Runs only the design-time check: no caching, no runtime checks and no row buffer size
		/// check.
		/// </summary>
		public static bool CanBufferTables(DatabaseTables dt)
		{
			return CanUseBufferRowSource(dt.GetRenderer().getEngine());
		}
	}
}
