/*
 * Supplies the row data for one report. It fetches rows, or reuses them from a shared cache, and
 * sorts them when groups or settings require it. It applies record, group and join selection
 * formulas, stores per-row formula values and summary stores, and builds the group tree that it
 * hands to the renderer. The usual path is LoadReportData, then SortRows, which builds the tree
 * and evaluates row formulas; ApplyGroupSelection and RunSummaries can later rebuild and
 * recompute. Group keys start in GetValueAt, which wraps them in sort-specific holders.
 * AppendValue and AppendFormattedValue unwrap them into filter text and nodes collected in
 * groupNodes, which BuildGroupTree then consumes. The flags mustSort, hasSummarySort and
 * summariesComputed carry state between these calls, so the order in which the calls run matters.
 */
using System;

namespace cytanor.report
{
	using SourceFile = IKVM.Attributes.SourceFileAttribute;
	using Modifiers = IKVM.Attributes.Modifiers;
	using Signature = IKVM.Attributes.SignatureAttribute;
	using ConfigKey = cytanor.config.ConfigKey;
	using ConfigValue = cytanor.config.ConfigValue;
	using AccessDeniedException = cytanor.permissions.AccessDeniedException;
	using IntList = cytanor.lib.list.IntList;
	using URL = java.net.URL;
	using Date = java.sql.Date;
	using Time = java.sql.Time;
	using cytanor.report.formula.ast;
	using cytanor.report.i18n;
	using cytanor.report.rowsource;
	using cytanor.report.rowsource.cache;
	using cytanor.report.summary;
	using cytanor.report.database.coredata;

	[Serializable, SourceFile("SourceFile")]
	public class ReportRowProcessor : GroupedRowSource
	{
		/// <summary>
		/// Shared config value, read as an Integer in EvaluateFormulasOnRows; below 9 the per-row
		/// formula pass is skipped entirely.
		/// </summary>
		[IKVM.Attributes.Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Integer;>;")]
		private static ConfigValue compatibilityLevel;
		/// <summary>
		/// Shared config value, read as a Boolean; it is one of the conditions hasGroupTree
		/// requires before a populated group tree is built.
		/// </summary>
		[IKVM.Attributes.Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Boolean;>;")]
		private static ConfigValue groupTreeSetting;
		/// <summary>
		/// Row source held by this processor; SortRows hands it to the base class unless told to
		/// keep the current one, and GetRowSource() then reads the base copy.
		/// </summary>
		private IRowSource rowSource;
		private bool filterEnabled;
		/// <summary>
		/// Recomputed on every SortRows call; when set it forces MustSortOnRowSource to true and
		/// makes GetValueAt wrap strings in TextRow even with sorting disabled.
		/// </summary>
		private bool mustSort;
		/// <summary>
		/// Set by SortRows when any group uses sort direction 4; it is cleared only by
		/// ClearSummaryFlags or by BuildGroupTree when it fills the tree itself.
		/// </summary>
		private bool hasSummarySort;
		/// <summary>
		/// Set once summaries have run (RunSummaries or Attach); together with hasSummarySort it
		/// decides whether direction-4 groups use SummaryKey ranking.
		/// </summary>
		private bool summariesComputed;
		/// <summary>
		/// Reported by HasGroupSummary; IsExcluded and EvaluateFormulasOnRows override it
		/// temporarily and put the previous value back afterwards.
		/// </summary>
		private bool selectionActive;
		private bool rowsLocked;
		/// <summary>
		/// Counter exposed through GetRowIndexBase; ApplyGroupSelection resets it to 0 and
		/// increments it for rows whose cell flag is positive.
		/// </summary>
		private int rowCounter;
		[NonSerialized]
		private FormulaField joinFormula;
		[NonSerialized, Signature("Ljava/util/ArrayList<Lcom/solrivik/report/ab;>;")]
		private java.util.ArrayList groupNodes;
		[NonSerialized]
		private SummaryTracker summaryTracker;
		/// <summary>
		/// True only while EvaluateFormulasOnRows is running; IsGroupOrdered returns it.
		/// </summary>
		private bool busy;
		[NonSerialized, Signature("Ljava/util/Map<Lcom/solrivik/report/formula/ast/x;Ljava/lang/Object;>;")]
		private java.util.Map savedVariables;
		private bool hasRootNode;
		[NonSerialized]
		private int childCount;
		private bool formulaFilterEnabled;
		private bool sortEnabled;
		private bool distinctRows;
		[Signature("Ljava/util/Set<Lcom/solrivik/report/Join;>;")]
		private java.util.Set joins;
		private bool formulaErrorReported;
		[Signature("Ljava/util/List<Lcom/solrivik/report/Field;>;")]
		private java.util.List columns;
		[Signature("Ljava/util/HashSet<Lcom/solrivik/report/rowsource/cache/c;>;")]
		private java.util.HashSet cacheKeys;

		public static void InitializeStatics()
		{
		}

		public virtual void SetSortEnabled(bool enabled)
		{
			sortEnabled = enabled;
		}

		public virtual void SetRowSource2(IRowSource source)
		{
			rowSource = source;
		}

		[Signature("(Ljava/util/List<Lcom/solrivik/report/Field;>;)V")]
		public virtual void SetFields(java.util.List list)
		{
			columns = list;
		}

		/// <summary>
		/// Returns the field's value (null for a null field). On failure, formula-evaluation and
		/// access-denied errors propagate unchanged. Other errors are wrapped when throwErrors is
		/// set; otherwise they are logged, and the formatted error message is returned in place of
		/// the value.
		/// </summary>
		public override object GetFieldValue(bool throwErrors, Field field)
		{
			try
			{
				return field != null ? field.getValue() : null;
			}
			catch (Exception ex)
			{
				// These two exception types are rethrown as they are so callers can react to them
				// specifically instead of receiving a generic report error.
				if (ex is FormulaEvalException || ex is AccessDeniedException)
				{
					throw;
				}
				Exception cause = ikvm.runtime.Util.mapException(ex);
				if (throwErrors)
				{
					throw ReportExceptionFactory.createReportExceptionWithCause(cause);
				}
				if (field != null)
				{
					// Marks the field's value type as 11 so the failed value can be told apart
					// from a real one.
					field.valueType = 11;
				}
				BaseUtils.printStackTrace(cause);
				// The message is stored on the engine first and then read back as the argument of
				// the error text, so the engine and the returned value carry the same message.
				getEngine().setErrorMsg(java.lang.Throwable.instancehelper_getMessage(cause));
				return ReportErrorCode.fhj.getMsg(new object[]
				{
					getEngine().getErrorMsg()
				});
			}
		}

		protected internal virtual bool IsRowsLocked()
		{
			return rowsLocked;
		}

		/// <summary>
		/// Resolves each name through FindFields against this report's renderer and replaces the
		/// column list with the result.
		/// </summary>
		internal virtual void LoadFields(string[] names)
		{
			columns = FindFields(names, GetColumnMetadata());
		}

		public virtual void SetFilterEnabled(bool enabled)
		{
			filterEnabled = enabled;
		}

		public virtual void SetFormulaFilterEnabled(bool enabled)
		{
			formulaFilterEnabled = enabled;
		}

		public virtual IRowSource GetRowSource2()
		{
			return rowSource;
		}

		[Signature("(Lcom/solrivik/report/bc<*>;)V")]
		public ReportRowProcessor(ReportRendererBase renderer) : base(renderer, new Group[0], new SummaryField[0])
		{
			selectionActive = true;
			rowCounter = 1;
			busy = false;
			formulaFilterEnabled = true;
			sortEnabled = true;
			distinctRows = true;
			joins = null;
		}

		public virtual void SetSelectionActive(bool active)
		{
			selectionActive = active;
		}

		/// <summary>
		/// Fills the row source for this report, using the row cache when the datasource qualifies.
		/// ReportExceptions pass through unchanged; other errors are wrapped as a data-fetch report
		/// error, unless they do not map to a java.lang.Exception, in which case the original is
		/// rethrown.
		/// </summary>
		public virtual void LoadReportData(DatabaseTables tables, Datasource datasource)
		{
			try
			{
				if (IsCacheable(datasource))
				{
					CacheKey key = RowSourceCache.Create(this);
					IRowCache cached;
					// The first time a key is seen in the shared key set during this run, any
					// older cached entry is dropped, so the data is fetched fresh once; later
					// lookups with the same key reuse the cache.
					if (cacheKeys != null && !cacheKeys.contains(key))
					{
						RowSourceCache.Remove(key);
						cacheKeys.add(key);
						cached = null;
					}
					else
					{
						// Without a shared key set (InitializeSharedCache did not create one), the
						// cache is consulted directly.
						cached = RowSourceCache.Lookup(key);
					}

					if (cached != null)
					{
						if (BaseUtils.isDebug())
						{
							BaseUtils.debug("Use cached report data");
						}
						// The cached rows are supplied to this processor instead of querying the
						// datasource.
						cached.AddRow(this);
					}
					else
					{
						long start = java.lang.System.nanoTime();
						FetchData(tables, datasource);
						// Five milliseconds are subtracted as fixed overhead and the result is
						// clamped at zero. For example, 1000 rows in 15 ms give 10 ms, which is
						// 10,000 ns per row, above the 4000 ns threshold, so the data is cached.
						// 1000 rows in 8 ms give 3000 ns per row, so they are not cached.
						long duration = java.lang.Math.max(0L, java.lang.System.nanoTime() - start - 5000000L);
						// With no row source the count is 0, and the rowCount > 0 test below
						// prevents a division by zero and skips caching.
						int rowCount = (rowSource == null) ? 0 : rowSource.getRowCount();
						if (rowCount > 0 && (double)duration / (double)rowCount > 4000d)
						{
							if (BaseUtils.isDebug())
							{
								BaseUtils.debug("Store report data in data cache");
							}
							RowSourceCache.Register(key, this);
						}
						else
						{
							if (BaseUtils.isDebug())
							{
								BaseUtils.debug("Caching unnecessary, the data fetching time: " + duration / 1000000L + "ms");
							}
						}
					}
				}
				else
				{
					FetchData(tables, datasource);
				}
				if (CoreDirectory.GetLogDataEnabled())
				{
					// Table definitions are saved after the data is loaded, whichever path was
					// taken.
					DatabaseCore.SaveTableDefinitions(GetColumnMetadata());
				}
			}
			catch (ReportException)
			{
				throw;
			}
			catch (Exception ex)
			{
				java.lang.Exception cause = ikvm.runtime.Util.mapException(ex) as java.lang.Exception;
				if (cause == null)
				{
					throw;
				}
				throw ReportExceptionFactory.createReportExceptionWithCause(cause, ReportErrorCode.fre, new object[0]);
			}
		}

		/// <summary>
		/// Decides whether rows must be sorted in memory, sorts or rewinds the row source, and then
		/// builds the group tree and per-row formulas. When a group sorts by summary but summaries
		/// are not yet computed, tree building is postponed to a later call made after
		/// RunSummaries.
		/// </summary>
		public void SortRows(bool keepRowSource)
		{
			BaseUtils.info("Sort checkpoint reached.");
			BaseUtils.debugMemory("beforeSort");
			// Cleared before the loop so that only the current group settings can set it again.
			mustSort = false;
			if (!keepRowSource)
			{
				// Passes this processor's own row source to the base class; with keepRowSource the
				// base class keeps whatever source it already holds.
				SetRowSource(GetRowSource2());
			}
			IRowSource source = GetRowSource();
			if (source == null)
			{
				// There is nothing to sort or group without a row source.
				throw ReportExceptionFactory.createReportException(ReportErrorCode.fpg, new object[0]);
			}
			// A fresh list is needed because BuildGroupTree sets groupNodes to null after
			// consuming it.
			groupNodes = new java.util.ArrayList();
			for (int i = 0; i < getGroupCount(); i++)
			{
				Group group = getGroup(i);
				if (group.getHierarchicalGrouping() && group.getGroupDirectionFormula() == null)
				{
					int sort = group.getSort();
					// For hierarchical groups without a direction formula, sort values 3 and 4 are
					// reset to 0 through setRawSort; the direction checks below then see the reset
					// value.
					if (sort == 3 || sort == 4)
					{
						group.setRawSort(0);
					}
				}
				int direction = group.getSortDirection();
				if (direction == 3)
				{
					mustSort = true;
				}
				else
				{
					if (direction == 4)
					{
						hasSummarySort = true;
						if (summariesComputed)
						{
							mustSort = true;
							// Clearing the cached group indexes makes GetBySummaryOrderValue call
							// ComputeGroups again, so rankings reflect the summaries just
							// computed.
							if (group.getBySummaryOrder() != null)
							{
								group.getBySummaryOrder().SetGroupIndexes(null);
							}
						}
					}
					else if (group.getHierarchicalGrouping())
					{
						mustSort = true;
					}
				}
			}
			if (GetColumnMetadata().getReportProperties().isIgnoreSorting() && BaseUtils.isDebug())
			{
				BaseUtils.debug("Property 'ignoreSorting' was set.");
			}
			if (MustSortOnRowSource())
			{
				BaseUtils.info("Must sort on RowSource ...");
				if (BaseUtils.isDebug())
				{
					for (int i = 0; i < getGroupCount(); i++)
					{
						Group group = getGroup(i);
						BaseUtils.debug("Must sort groups: " + group.getField().paramString());
					}
					Fields reportFields = GetColumnMetadata().getFields();
					for (int i = 0; i < reportFields.getSortFieldsCount(); i++)
					{
						SortField sortField = reportFields.getSortField(i);
						BaseUtils.debug("Must sort fields: " + sortField.paramString());
					}
				}
				// In-memory sort path; otherwise the order from the database is trusted and the
				// source is only rewound.
				source.TryAdvance();
				BaseUtils.info("Sort on RowSource completed.");
			}
			else
			{
				BaseUtils.info("Sort on database succeeded.");
				source.Rewind();
			}
			// Moves back before the first row so the following passes start at the beginning.
			SetCurrentRow(0);
			// With a summary sort, the tree and formulas are built only once summaries exist;
			// without one, they are built on this call.
			if (hasSummarySort)
			{
				if (summariesComputed)
				{
					BuildGroupTree();
					// Summary stores are cleared after the re-sort, because values computed for
					// the previous order no longer apply.
					ResetSummaries();
					EvaluateFormulasOnRows(true);
				}
			}
			else
			{
				BuildGroupTree();
				EvaluateFormulasOnRows(true);
			}
			BaseUtils.debugMemory("afterSort");
		}

		public virtual void SetRowCounter(int counter)
		{
			rowCounter = counter;
		}

		public override bool IsCached()
		{
			return hasSummarySort && summariesComputed;
		}

		public override int GetRowIndexBase()
		{
			return rowCounter;
		}

		/// <summary>
		/// A drill-down engine with filtering enabled reports true even when the report property
		/// says to ignore filtering; otherwise ignoring filtering wins, and then the filter flag
		/// decides.
		/// </summary>
		public override bool HasNullRows()
		{
			if (filterEnabled && GetColumnMetadata().getEngine().isDrillDownEngine())
			{
				return true;
			}
			if (GetColumnMetadata().getReportProperties().isIgnoreFiltering())
			{
				return false;
			}
			return filterEnabled;
		}

		/// <summary>
		/// A populated tree is not possible while a summary sort still waits for summaries.
		/// Otherwise every listed condition must hold: detail suppressed, the config setting on,
		/// the main report, no label width or single-column format, and the tree set visible.
		/// </summary>
		public override bool hasGroupTree()
		{
			if (hasSummarySort && !summariesComputed)
			{
				return false;
			}
			ReportRendererBase renderer = GetColumnMetadata();
			ReportProperties properties = renderer.getReportProperties();
			return renderer.IsDetailSuppressed() && ((java.lang.Boolean)groupTreeSetting.get()).booleanValue() && renderer.IsMainReport() && (properties.getLabelWidth() == 0 || !properties.isFormatWithMultipleColumns()) && properties.isGroupTreeVisible();
		}

		/// <summary>
		/// Evaluates the group selection formula on every row and collects the rows it excludes. If
		/// any are excluded, it re-sorts the source, rebuilds the group tree and recomputes
		/// formulas and summaries. An empty or blank formula returns immediately with no changes.
		/// </summary>
		public void ApplyGroupSelection(FormulaField formula)
		{
			if (formula == null || formula.getFormula() == null || FormulaField.StripComments(formula).Length == 0 || formula.isEmpty())
			{
				return;
			}
			SetRowCounter(0);
			IntList rows = new IntList(getRowCount());
			// Global variables are evaluated once before the loop so the formula sees their
			// current values on each row.
			EvaluateVariables(GetColumnMetadata().formulaContext.GetGlobalVariables());
			IRowSource source = GetRowSource();
			try
			{
				for (int row = 0; row < source.getRowCount(); row++)
				{
					source.MoveTo(row);
					// The cell flag is read as a signed byte; only positive values advance the row
					// counter.
					if ((sbyte)source.GetCellFlag(row) > 0)
					{
						SetRowCounter(GetRowIndexBase() + 1);
					}
					if (IsExcluded(formula))
					{
						// Only the rows the formula excludes are collected. A non-empty list is
						// handed to SetSortOrder, which removes those rows from the source.
						rows.addElement(row);
					}
				}
				// Both the position and the counter are reset so the rebuild below starts from the
				// first row.
				SetCurrentRow(0);
				SetRowCounter(0);
				if (rows.size() != 0)
				{
					groupNodes = new java.util.ArrayList();
					source.SetSortOrder(rows.toArray());
					// Cached formula row values belong to the old row order and are dropped before
					// the rebuild.
					ResetFormulaFields();
					source.Rewind();
					BuildGroupTree();
					// Summary stores are cleared before RunSummaries so it fetches new stores
					// instead of reusing stale ones.
					ResetSummaries();
					// Variables were already evaluated before the loop, so the formula pass is
					// told not to evaluate them again.
					EvaluateFormulasOnRows(false);
					RunSummaries();
				}
			}
			catch (SelectionFormulaException ex)
			{
				// Rewrapped so the error carries the group selection formula's text.
				throw new SelectionFormulaException(formula.getFormula(), "Filter group selection failed", ex);
			}
			catch (ReportException ex)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(ex);
			}
			catch (Exception ex)
			{
				// Only out-of-memory errors are turned into a dedicated report exception; any
				// other unexpected error is rethrown as it is.
				java.lang.OutOfMemoryError error = ikvm.runtime.Util.mapException(ex) as java.lang.OutOfMemoryError;
				if (error == null)
				{
					throw;
				}
				throw ReportExceptionFactory.createReportExceptionWithCauseOutOfMemoryError("OOM by group selection filter", error);
			}
		}

		[Signature("()Ljava/util/List<Lcom/solrivik/report/Field;>;")]
		public virtual java.util.List GetFields()
		{
			return columns;
		}

		/// <summary>
		/// Drops the cached per-row values of every formula field and sets each one's evaluation
		/// context back to the field itself.
		/// </summary>
		internal virtual void ResetFormulaFields()
		{
			Fields reportFields = GetColumnMetadata().getFields();
			for (int i = 0; i < reportFields.getFormulaFieldsCount(); i++)
			{
				FormulaField formula = reportFields.getFormulaField(i);
				formula.SetRowValues(null);
				formula.SetEvaluationContext(formula);
			}
		}

		public virtual bool HasRootNode()
		{
			return hasRootNode;
		}

		public virtual void ClearSummaryFlags()
		{
			summariesComputed = false;
			hasSummarySort = false;
		}

		/// <summary>
		/// Creates the tracker if needed and fetches the store of every summary field, reading row
		/// 0 of each so that each store is cached in the summary array. With no summary fields it
		/// returns without marking summaries as computed.
		/// </summary>
		public virtual void RunSummaries()
		{
			if (summaryTracker == null)
			{
				InitializeSummaries();
			}
			Fields reportFields = GetColumnMetadata().getFields();
			if (reportFields.getSummaryFieldsCount() == 0)
			{
				return;
			}
			for (int i = 0; i < reportFields.getSummaryFieldsCount(); i++)
			{
				GetSummaryValue(i, 0);
			}
			summariesComputed = true;
			SetCurrentRow(0);
		}

		/// <summary>
		/// Resets the tracker and nulls every cached store, so the next GetSummaryValue call
		/// fetches a store from the tracker again.
		/// </summary>
		public virtual void ResetSummaries()
		{
			if (summaryTracker != null)
			{
				summaryTracker.reset();
			}
			if (GetSummaryValues() != null)
			{
				java.util.Arrays.fill(GetSummaryValues(), null);
			}
		}

		/// <summary>
		/// Moves to each tree node's start row and refreshes its group name, so names that include
		/// summary values show current results. Nodes with start row -1 are skipped. Exceptions
		/// that map to java.lang.Exception are only logged, and the position always returns to 0.
		/// </summary>
		public virtual void WriteSummariesToGroupTree()
		{
			if (GetSummaryValues() == null)
			{
				return;
			}
			try
			{
				for (int i = 0; i < GetColumnMetadata().GetPageSource().getLength(); i++)
				{
					GroupNode2 node = GetColumnMetadata().GetPageSource().GetNode(i);
					int startRow = node.GetStartRow();
					if (startRow != -1)
					{
						GetRowSource().MoveTo(startRow);
						node.RefreshGroupName(true);
					}
				}
			}
			catch (Exception ex)
			{
				if (!(ikvm.runtime.Util.mapException(ex) is java.lang.Exception))
				{
					throw;
				}
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug("Write Summary to GroupTreeNode failed");
				}
			}
			finally
			{
				SetCurrentRow(0);
			}
		}

		/// <summary>
		/// Evaluates, once, every used formula field whose evaluate time resolves to 0 and whose
		/// text is not blank after comments are removed. The result is stored through
		/// SetEvaluationContext.
		/// </summary>
		public virtual void EvaluateFormulaFields()
		{
			Fields reportFields = GetColumnMetadata().getFields();
			for (int i = 0; i < reportFields.getFormulaFieldsCount(); i++)
			{
				FormulaField formula = reportFields.getFormulaField(i);
				if (!formula.isUsed())
				{
					continue;
				}
				int evaluateTime;
				try
				{
					evaluateTime = formula.ResolveEvaluateTimeQuietly(true);
				}
				catch (ReportException ex)
				{
					BaseUtils.error(ex);
					// If the evaluate time cannot be resolved, the error is logged and the formula
					// is treated as time 2, which this method skips.
					evaluateTime = 2;
				}
				if (evaluateTime != 0 || formula.getFormula() == null)
				{
					continue;
				}
				string text = FormulaField.StripComments(formula);
				if (text != null)
				{
					if (java.lang.String.instancehelper_trim(text).Length == 0)
					{
						continue;
					}
					formula.ResetRowState();
					// Evaluated without throwing, so a failing formula stores the error text as
					// its value instead of stopping the loop.
					object value = GetFieldValue(false, formula);
					formula.SetEvaluationContext(value);
				}
			}
		}

		/// <summary>
		/// Snapshots the values of assigned variables in the global, local and shared scopes into a
		/// new map keyed by variable node. RestoreFormulaValues puts these values back later.
		/// </summary>
		public virtual void CollectFormulaVariables()
		{
			cytanor.report.formula.IVariableScopes scopes = GetColumnMetadata().GetFormulaContext().GetLocalVariableStore();
			savedVariables = new java.util.HashMap();
			java.util.Iterator globals = scopes.GetGlobalVariables().values().iterator();
			while (globals.hasNext())
			{
				VariableNode node = (VariableNode)globals.next();
				if (node.IsValueAssigned())
				{
					savedVariables.put(node, node.GetNodeValue(null));
				}
			}
			java.util.Iterator locals = scopes.GetLocalScope().values().iterator();
			while (locals.hasNext())
			{
				VariableNode node = (VariableNode)locals.next();
				if (node.IsValueAssigned())
				{
					savedVariables.put(node, node.GetNodeValue(null));
				}
			}
			java.util.Iterator shared = scopes.GetSharedVariables().values().iterator();
			while (shared.hasNext())
			{
				VariableNode node = (VariableNode)shared.next();
				if (node.IsValueAssigned())
				{
					savedVariables.put(node, node.GetNodeValue(null));
				}
			}
		}

		public virtual bool IsFormulaErrorReported()
		{
			return formulaErrorReported;
		}

		/// <summary>
		/// Appends value as a formula literal: null, true and false as words, dates and times as
		/// constructor calls, strings in single quotes, and anything else through toString.
		/// </summary>
		public static void AppendLiteral(object value, java.lang.StringBuilder sb)
		{
			if (value == null)
			{
				sb.append("null");
				return;
			}
			if (value is java.lang.Boolean)
			{
				sb.append(!((java.lang.Boolean)value).booleanValue() ? "false" : "true");
				return;
			}
			// java.sql.Date and java.sql.Time are tested before java.util.Date because both extend
			// it and would otherwise be written as DateTime.
			if (value is Date)
			{
				Date date = (Date)value;
				// getYear counts from 1900 and getMonth from 0, so both are shifted to calendar
				// values.
				sb.append("Date(").append(1900 + date.getYear()).append(',').append(date.getMonth() + 1).append(',').append(date.getDate()).append(')');
				return;
			}
			if (value is Time)
			{
				Time time = (Time)value;
				sb.append("Time(").append(time.getHours()).append(',').append(time.getMinutes()).append(',').append(time.getSeconds()).append(')');
				return;
			}
			if (value is java.util.Date)
			{
				java.util.Date dateTime = (java.util.Date)value;
				sb.append("DateTime(").append(1900 + dateTime.getYear()).append(',').append(dateTime.getMonth() + 1).append(',').append(dateTime.getDate()).append(',').append(dateTime.getHours()).append(',').append(dateTime.getMinutes()).append(',').append(dateTime.getSeconds()).append(')');
				return;
			}
			if (value is string)
			{
				string text = java.lang.String.valueOf(value);
				char quote = '\'';
				string quoteText = java.lang.String.valueOf(quote);
				// The quote character is returned as its own token so it can be doubled. For
				// example, a'b becomes the tokens a, ' and b, which are written as 'a''b',
				// adjacent quoted parts that stand for the original text.
				java.util.StringTokenizer tokens = new java.util.StringTokenizer(text, quoteText, true);
				if (tokens.countTokens() == 0)
				{
					// An empty string yields no tokens and is written as two quote characters.
					sb.append(quote).append(quote);
				}
				bool afterQuote = false;
				while (tokens.hasMoreTokens())
				{
					string token = tokens.nextToken();
					if (java.lang.String.instancehelper_equals(token, quoteText))
					{
						if (afterQuote)
						{
							// A quote that directly follows another quote writes the pair out
							// explicitly, keeping the runs of quotes doubled.
							sb.append(token).append(quote);
						}
						afterQuote = true;
					}
					else
					{
						sb.append(quote).append(token).append(quote);
						afterQuote = false;
					}
				}
				return;
			}
			sb.append(java.lang.Object.instancehelper_toString(value));
		}

		/// <summary>
		/// Returns the position of field in the column list. When the field is missing and the
		/// engine's PageWidth is below 10, the available column names are logged before the error
		/// is rethrown.
		/// </summary>
		public virtual int GetFieldIndex(Field field)
		{
			java.util.List list = columns;
			try
			{
				return IndexOfField(field, list);
			}
			catch (ReportException ex)
			{
				if (list == null)
				{
					throw ReportExceptionFactory.createReportException(ReportErrorCode.foo, new object[]
					{
						java.lang.Object.instancehelper_toString(this),
						java.lang.Throwable.instancehelper_getMessage(ex)
					});
				}
				if (getEngine().PageWidth < 10)
				{
					BaseUtils.info("available columns:");
					for (int i = 0; i < list.size(); i++)
					{
						if (list.get(i) != null)
						{
							BaseUtils.info(">" + ((Field)list.get(i)).getName() + "<");
						}
					}
				}
				throw;
			}
		}

		/// <summary>
		/// Returns the value at row from the store of summary field index. The tracker, the store
		/// array and each store are created lazily on first use, and each store is cached in the
		/// array until ResetSummaries clears it.
		/// </summary>
		public object GetSummaryValue(int index, int row)
		{
			if (summaryTracker == null)
			{
				InitializeSummaries();
			}
			Fields reportFields = GetColumnMetadata().getFields();
			if (GetSummaryValues() == null)
			{
				SetSummaryValues(new SummaryFieldBase[reportFields.getSummaryFieldsCount()]);
			}
			SummaryField summaryField = reportFields.getSummaryField(index);
			SummaryFieldBase store = GetSummaryValues()[index];
			if (store == null)
			{
				store = summaryTracker.GetStore(summaryField);
				GetSummaryValues()[index] = store;
			}
			if (store != null)
			{
				return store.GetValue(row);
			}
			return null;
		}

		/// <summary>
		/// Returns the group's position counted from 1 (the first group gives 1) for a group field,
		/// and -1 for any other field, null included. If the group is not found, an error is thrown
		/// unless the engine is a drill-down engine, in which case -1 is returned.
		/// </summary>
		protected internal override int GetGroupIndex(Field field)
		{
			if (!(field is GroupField))
			{
				return -1;
			}
			Group group = ((GroupField)field).getGroup();
			int index = -1;
			for (int i = 0; i < getGroupCount(); i++)
			{
				if (getGroup(i) == group)
				{
					index = i + 1;
				}
			}
			if (!GetColumnMetadata().getEngine().isDrillDownEngine() && index < 0)
			{
				throw ReportExceptionFactory.createReportException(ReportErrorCode.fnd, new object[]
				{
					group.getField().paramString()
				});
			}
			return index;
		}

		protected internal virtual void SetRowsLocked(bool locked)
		{
			rowsLocked = locked;
		}

		public virtual void SetFormulaErrorReported(bool reported)
		{
			formulaErrorReported = reported;
		}

		/// <summary>
		/// Resolves a field reference by name. The first character is dropped unless the kind is
		/// 14. A kind-14 reference with no row source yet becomes the database's identifier syntax
		/// instead of a value. An unknown field returns or throws a not-found report error,
		/// depending on throwErrors.
		/// </summary>
		public object ResolveFieldReference(bool throwErrors, string name)
		{
			int kind = ReportRendererBase.GetFieldKind(name);
			if (kind != 14)
			{
				name = name.Substring(1);
			}
			if (name == null)
			{
				return java.lang.Integer.toString(kind);
			}
			if (kind == 14 && GetRowSource() == null)
			{
				DatabaseField databaseField = (DatabaseField)GetColumnMetadata().FindField(throwErrors, kind, name);
				Datasource datasource;
				Database database;
				// A field bound to a table uses that table's datasource; otherwise the first
				// datasource of the report's tables is used.
				if (databaseField.tableSource != null)
				{
					datasource = databaseField.tableSource.getDatasource();
					database = (Database)datasource.getDataFactory();
				}
				else
				{
					datasource = GetColumnMetadata().GetDatabaseTables().getDatasource(0);
					database = (Database)datasource.getDataFactory();
				}
				return database.convertIdentifier(datasource, name);
			}
			Field field = GetColumnMetadata().FindField(throwErrors, kind, name);
			if (field == null)
			{
				ReportException error = ReportExceptionFactory.createReportException(ReportErrorCode.flf, new object[]
				{
					name,
					Field.GetTypeLabel(kind)
				});
				if (throwErrors)
				{
					throw error;
				}
				return java.lang.Throwable.instancehelper_getMessage(error);
			}
			return GetFieldValue(throwErrors, field);
		}

		public override bool HasGroupSummary()
		{
			return selectionActive;
		}

		/// <summary>
		/// Tests the group's named order conditions in order and returns an entry for the first one
		/// that evaluates to Boolean true. Null conditions are skipped. With no match, other type 0
		/// gives an entry flagged as null under the other name, type 2 gives the raw field value,
		/// and any other type gives null.
		/// </summary>
		internal virtual object GetSpecifiedOrderValue(Group group, IGroupedRows rows)
		{
			SpecifiedOrder order = group.getSpecifiedOrder();
			if (order == null)
			{
				throw ReportExceptionFactory.createReportException(ReportErrorCode.fod, new object[]
				{
					group.toString()
				});
			}
			OrderEntry entry = new OrderEntry();
			for (int i = 0; i < order.getCount(); i++)
			{
				FormulaField formula = order.getFormulaField(i);
				if (formula == null)
				{
					continue;
				}
				// Each condition gets its own host bound to the current rows and the formula,
				// prepared before evaluation.
				FormulaHost host = new FormulaHost(rows, GetColumnMetadata(), formula);
				host.SetFormulaData(formula);
				host.Prepare();
				object result = formula.EvaluateValue(group.getField(), null, host);
				if (result is java.lang.Boolean && ((java.lang.Boolean)result).booleanValue())
				{
					entry.setName(order.getName(i));
					entry.SetFormulaIndex(i);
					return entry;
				}
			}
			int otherType = order.getOtherType();
			if (otherType == 0)
			{
				if (order.getOtherName() == null)
				{
					BaseUtils.warning("The name for other elements is null");
				}
				entry.setName(order.getOtherName());
				entry.SetIsNull(true);
				return entry;
			}
			if (otherType == 2)
			{
				return GetFieldValue(false, group.getField());
			}
			return null;
		}

		/// <summary>
		/// Builds the summary-ordering key for the current row of a by-summary group. Group indexes
		/// are computed lazily and are cleared by SortRows after summaries change. An Integer entry
		/// becomes the key's rank; any other entry is taken as a label for the other bucket, unless
		/// the order's other setting is 1, which returns null.
		/// </summary>
		internal virtual object GetBySummaryOrderValue(IReportDataView view, Group group, int groupIndex, object value)
		{
			BySummaryOrder order = group.getBySummaryOrder();
			if (order == null)
			{
				throw ReportExceptionFactory.createReportException(ReportErrorCode.fnc, new object[]
				{
					group.toString()
				});
			}
			order.SetRowSource(view);
			if (order.GetGroupIndexes() == null)
			{
				order.ComputeGroups(groupIndex);
			}
			SummaryKey key = new SummaryKey();
			key.setValue(value);
			object rank = order.GetGroupIndexes()[view.GetColumnCount() - 1];
			if (rank is java.lang.Integer)
			{
				key.setRank(((java.lang.Integer)rank).intValue());
			}
			else
			{
				if (order.getOther() == 1)
				{
					return null;
				}
				key.setOther(true);
				key.setLabel((string)rank);
				key.setOtherName(order.getOtherName());
			}
			return key;
		}

		public virtual void SetDistinctRows(bool distinct)
		{
			distinctRows = distinct;
		}

		[Signature("([Ljava/lang/String;Lcom/solrivik/report/bc<*>;)Ljava/util/List<Lcom/solrivik/report/Field;>;")]
		public static java.util.List FindFields(string[] names, ReportRendererBase renderer)
		{
			java.util.List list = new java.util.ArrayList();
			for (int i = 0; i < names.Length; i++)
			{
				string name = names[i];
				try
				{
					Field field = renderer.FindField(false, name);
					if (field != null)
					{
						list.add(field);
						continue;
					}
				}
				catch (ReportException ex)
				{
					BaseUtils.printStackTrace(ex);
					continue;
				}
				try
				{
					int index = renderer.GetRecordList().IndexOfShortName(name);
					if (index >= 0)
					{
						list.add(renderer.GetRecordList().GetField(index));
						continue;
					}
				}
				catch (ReportException ex)
				{
					BaseUtils.printStackTrace(ex);
					continue;
				}
				bool found = false;
				try
				{
					if (renderer.sqlFields != null)
					{
						for (int j = 0; j < renderer.sqlFields.Length; j++)
						{
							if (java.lang.String.instancehelper_equalsIgnoreCase(name, renderer.sqlFields[j].getName()))
							{
								list.add(renderer.sqlFields[j]);
								found = true;
								break;
							}
						}
					}
				}
				catch (ReportException ex)
				{
					BaseUtils.printStackTrace(ex);
					continue;
				}
				if (found)
				{
					continue;
				}
				try
				{
					DatabaseField databaseField = new DatabaseField(renderer);
					databaseField.name = name;
					databaseField.shortName = name;
					list.add(databaseField);
				}
				catch (ReportException ex)
				{
					BaseUtils.printStackTrace(ex);
				}
			}
			return list;
		}

		public virtual bool IsSortEnabled()
		{
			return sortEnabled;
		}

		/// <summary>
		/// When caching is active, creates one key set and gives the same instance to the data
		/// processor of each direct subreport, so all of them share the evict-once rule in
		/// LoadReportData.
		/// </summary>
		public virtual void InitializeSharedCache()
		{
			if (RowSourceCache.IsCachingActive())
			{
				cacheKeys = new java.util.HashSet();
				ReportRendererBase renderer = GetColumnMetadata();
				for (int i = 0; i < renderer.getSubReportCount(); i++)
				{
					ReportRowProcessor subreportRows = renderer.GetSubReport(i).GetDataSource();
					subreportRows.cacheKeys = cacheKeys;
				}
			}
		}

		public override bool IsSortedRows()
		{
			// Distinct rows apply only when the report property and this processor's flag are both
			// on.
			return GetColumnMetadata().getReportProperties().isDistinct() && distinctRows;
		}

		/// <summary>
		/// Creates a group-tree node at level groupIndex + 1, numbered by group index plus the
		/// renderer's page number. The node records the current position of the row source as its
		/// start row and is queued in groupNodes for BuildGroupTree.
		/// </summary>
		public override GroupNode2 BuildValueText(int groupIndex, java.lang.StringBuilder text, bool hasValue, object value)
		{
			int number = groupIndex + GetColumnMetadata().GetPageNumber();
			if (value is TextRow)
			{
				value = ((TextRow)value).GetKeyValue();
			}
			if (value is DateRow)
			{
				value = ((DateRow)value).GetKeyValue();
			}
			GroupNode2 node = new GroupNode2(GetColumnMetadata(), groupIndex + 1, number, text, hasValue, value);
			node.SetStartRow(GetRowSource().GetColumnCount());
			groupNodes.add(node);
			return node;
		}

		[Signature("(Lcom/solrivik/report/Field;Ljava/util/List<Lcom/solrivik/report/Field;>;)I")]
		private static int IndexOfField(Field field, java.util.List list)
		{
			// A missing field is an error here; no -1 result is returned.
			int index = list.indexOf(field);
			if (index < 0)
			{
				throw ReportExceptionFactory.createReportException(ReportErrorCode.fej, new object[]
				{
					field.getName()
				});
			}
			return index;
		}

		/// <summary>
		/// True when every holder that refers to the object is a sort field, a formula of type 1,
		/// or a formula that itself passes this test recursively. An object with no holders counts
		/// as only sort-referenced.
		/// </summary>
		private bool IsOnlySortReferenced(ReferencedObject referenced)
		{
			if (referenced.getReferenceHolderCount() > 0)
			{
				ReferenceHolder[] holders = referenced.getReferenceHolders();
				for (int i = 0; i < holders.Length; i++)
				{
					ReferenceHolder holder = holders[i];
					if (holder is FormulaField)
					{
						if (((FormulaField)holder).getFormulaType() != 1 && !IsOnlySortReferenced((FormulaField)holder))
						{
							return false;
						}
					}
					else if (!(holder is SortField))
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Evaluates every variable node in the map against the formula runtime context; a null map
		/// does nothing.
		/// </summary>
		private void EvaluateVariables(cytanor.report.formula.VariableMap variables)
		{
			if (variables != null)
			{
				java.util.Iterator iterator = variables.values().iterator();
				while (iterator.hasNext())
				{
					IAstNode2 node = (IAstNode2)iterator.next();
					node.Evaluate2(GetColumnMetadata().GetFormulaContext().GetRuntimeContext());
				}
			}
		}

		/// <summary>
		/// Appends the filter expression that selects the current group value. The wrappers made by
		/// GetValueAt are removed in the reverse order. A null value becomes IsNull({refName}); an
		/// ordered or other bucket writes its condition or label in parentheses.
		/// </summary>
		public override void AppendValue(object value, int groupIndex, java.lang.StringBuilder sb)
		{
			Group group = getGroup(groupIndex);
			int direction = group.getSortDirection();
			if (group.getHierarchicalGrouping())
			{
				value = ((HierarchyNode)value).GetKeyValue();
			}
			if (direction == 3 && value is OrderEntry)
			{
				OrderEntry entry = (OrderEntry)value;
				if (entry.IsNull())
				{
					// A null-flagged entry with no named conditions appends nothing.
					if (group.getSpecifiedOrder().getCount() != 0)
					{
						sb.append('(');
						group.getSpecifiedOrder().AppendExclusions(sb);
						sb.append(')');
					}
				}
				else
				{
					sb.append('(');
					entry.AppendFormula(sb, group.getSpecifiedOrder());
					sb.append(')');
				}
				return;
			}
			if (direction == 4 && summariesComputed && hasSummarySort)
			{
				SummaryKey key = (SummaryKey)value;
				value = key.GetKeyValue();
				if (key.IsOther())
				{
					sb.append('(');
					sb.append(key.getLabel());
					sb.append(')');
					return;
				}
			}
			if (direction == 2 || direction == 5)
			{
				value = ((OriginalSortKey)value).GetKeyValue();
			}
			if (value is TextRow)
			{
				value = ((TextRow)value).GetKeyValue();
			}
			if (value is DateRow)
			{
				value = ((DateRow)value).GetDate();
			}
			if (value != null)
			{
				sb.append(group.buildFilterExpression(true, value));
				return;
			}
			sb.append("IsNull({");
			sb.append(group.getField().getRefName());
			sb.append("})");
		}

		/// <summary>
		/// Wraps value with its parent's value for hierarchical grouping. The group must define a
		/// parent field of the same runtime class as the group field; otherwise a report error is
		/// thrown.
		/// </summary>
		private object CreateHierarchyNode(bool throwErrors, object value, int groupIndex)
		{
			Group group = getGroup(groupIndex);
			if (group.getParentField() == null)
			{
				throw ReportExceptionFactory.createReportException(ReportErrorCode.fny, new object[]
				{
					group.toString()
				});
			}
			if (!java.lang.Object.instancehelper_equals(java.lang.Object.instancehelper_getClass(group.getField()), java.lang.Object.instancehelper_getClass(group.getParentField())))
			{
				throw ReportExceptionFactory.createReportException(ReportErrorCode.foy, new object[]
				{
					group.toString()
				});
			}
			HierarchyNode node = new HierarchyNode();
			node.SetValue(value);
			node.SetParent(GetFieldValue(throwErrors, group.getParentField()));
			return node;
		}

		protected internal virtual void SetBusy(bool isBusy)
		{
			busy = isBusy;
		}

		/// <summary>
		/// Evaluates every used formula field that runs per row, or per row after summaries, across
		/// all rows, and stores the results as per-formula arrays. It is skipped when the
		/// compatibility level is below 9. Group selection stays forced on during the pass, and
		/// busy is set while it runs.
		/// </summary>
		public virtual void EvaluateFormulasOnRows(bool evaluateVariables)
		{
			if (((java.lang.Integer)compatibilityLevel.get()).intValue() < 9)
			{
				SetBusy(false);
				return;
			}
			SetBusy(true);
			bool previousSelection = selectionActive;
			selectionActive = true;
			Fields reportFields = GetColumnMetadata().getFields();
			java.util.ArrayList rowFormulas = new java.util.ArrayList();
			java.util.ArrayList summaryFormulas = new java.util.ArrayList();
			for (int i = 0; i < reportFields.getFormulaFieldsCount(); i++)
			{
				FormulaField formula = reportFields.getFormulaField(i);
				if (!formula.isUsed())
				{
					continue;
				}
				ReferenceHolder[] holders = formula.getReferenceHolders();
				if (holders == null || holders.Length == 0)
				{
					continue;
				}
				// A formula used only by the primary selection formula is skipped, because that
				// formula is evaluated elsewhere.
				if (holders.Length == 1 && holders[0] == GetColumnMetadata().GetPrimaryFormula())
				{
					continue;
				}
				int evaluateTime;
				try
				{
					evaluateTime = formula.ResolveEvaluateTimeQuietly(true);
				}
				catch (ReportException ex)
				{
					BaseUtils.error(ex);
					evaluateTime = 2;
				}
				bool usesSummaries = false;
				if (evaluateTime == 2)
				{
					usesSummaries = formula.usesSummaryFields();
				}
				// Only evaluate time 1, or time 2 when the formula uses summary fields, is kept
				// here.
				if (evaluateTime != 1 && !usesSummaries)
				{
					continue;
				}
				if (formula.getFormula() == null)
				{
					continue;
				}
				string text = FormulaField.StripComments(formula);
				if (text != null)
				{
					if (java.lang.String.instancehelper_trim(text).Length == 0)
					{
						continue;
					}
					// Cached values and context are cleared first, so each evaluation in the pass
					// below computes the formula for the current row rather than returning an
					// older result.
					formula.SetEvaluationContext(formula);
					formula.SetRowValues(null);
					if (usesSummaries)
					{
						summaryFormulas.add(formula);
					}
					else
					{
						rowFormulas.add(formula);
					}
				}
			}
			// With no candidate formulas or no rows, nothing is evaluated, and busy and the
			// selection flag are still restored below.
			if ((rowFormulas.size() > 0 || summaryFormulas.size() > 0) && getRowCount() > 0)
			{
				if (evaluateVariables)
				{
					EvaluateVariables(GetColumnMetadata().formulaContext.GetGlobalVariables());
				}
				// Saved variable values are restored before the row passes, so both passes start
				// from the snapshot taken by CollectFormulaVariables.
				RestoreFormulaValues();
				if (rowFormulas.size() > 0)
				{
					SetCurrentRow(0);
					object[][] values = new object[rowFormulas.size()][];
					int rowCount = getRowCount();
					for (int j = 0; j < values.Length; j++)
					{
						values[j] = new object[rowCount];
					}
					while (GetRowSource().next())
					{
						for (int j = 0; j < rowFormulas.size(); j++)
						{
							// Each result goes into slot GetColumnCount() - 1 of its formula's
							// array, which is sized to the row count.
							values[j][GetColumnCount() - 1] = GetFieldValue(false, (Field)rowFormulas.get(j));
						}
					}
					// Row formulas get their arrays before the summary pass starts, so summary
					// formulas run with those values already in place.
					for (int j = 0; j < rowFormulas.size(); j++)
					{
						FormulaField formula = (FormulaField)rowFormulas.get(j);
						formula.SetRowValues(values[j]);
					}
				}
				if (summaryFormulas.size() > 0)
				{
					SetCurrentRow(0);
					object[][] values = new object[summaryFormulas.size()][];
					int rowCount = getRowCount();
					for (int j = 0; j < values.Length; j++)
					{
						values[j] = new object[rowCount];
					}
					while (GetRowSource().next())
					{
						for (int j = 0; j < summaryFormulas.size(); j++)
						{
							values[j][GetColumnCount() - 1] = GetFieldValue(false, (Field)summaryFormulas.get(j));
						}
					}
					for (int j = 0; j < summaryFormulas.size(); j++)
					{
						FormulaField formula = (FormulaField)summaryFormulas.get(j);
						formula.SetRowValues(values[j]);
					}
				}
			}
			SetBusy(false);
			selectionActive = previousSelection;
		}

		/// <summary>
		/// The main report runs its table queries directly; a subreport fetches through its
		/// datasource's data factory and configuration name.
		/// </summary>
		private void FetchData(DatabaseTables tables, Datasource datasource)
		{
			ReportRendererBase renderer = GetColumnMetadata();
			if (renderer.IsMainReport())
			{
				tables.Execute();
			}
			else
			{
				cytanor.report.database.DatabaseUtils.getReportData(datasource.getDataFactory(), renderer.getEngine(), datasource.getDataSourceConfigurationName());
			}
		}

		/// <summary>
		/// Computes the grouping key of the current row for group groupIndex, wrapped according to
		/// the group's sort. Dates become DateRow values keyed by the start of their section.
		/// Strings become TextRow values when sorting applies. Directions 3 and 4 (once summaries
		/// exist) return order entries or summary keys, 2 and 5 are tagged with the current
		/// position, and 16 and 17 become collating keys. Hierarchical groups wrap the result last.
		/// </summary>
		public override object GetValueAt(bool throwErrors, int groupIndex)
		{
			Group group = getGroup(groupIndex);
			object value = null;
			if (group.isDate())
			{
				object raw = GetFieldValue(throwErrors, group.getField());
				if (raw != null)
				{
					DateRow row = new DateRow();
					cytanor.report.formula.FormulaComparer comparer = GetColumnMetadata().GetFormulaContext().GetAstFactory();
					// The key is the first element of the section bounds, so all dates in the same
					// section share one key.
					row.SetKey(comparer.GetSectionBounds(group.getSectionWillBePrinted(), raw)[0]);
					row.SetData(GetFieldValue(throwErrors, group.getGroupNameField()));
					if (raw is java.lang.Number || raw is string)
					{
						// Numbers and strings are converted to a date so that SetDate always
						// receives a java.util.Date.
						raw = comparer.ToDate(raw);
					}
					row.SetDate((java.util.Date)raw);
					value = row;
				}
			}
			else
			{
				value = GetFieldValue(throwErrors, group.getField());
			}
			if (value is string && (IsSortEnabled() || mustSort))
			{
				TextRow textRow = new TextRow();
				textRow.SetText((string)value);
				value = textRow;
			}
			int direction = group.getSortDirection();
			if (direction == 3)
			{
				// A specified order replaces the value entirely, so none of the later wrappers
				// apply.
				return GetSpecifiedOrderValue(group, this);
			}
			if (direction == 4 && summariesComputed && hasSummarySort)
			{
				return GetBySummaryOrderValue(this, group, groupIndex, value);
			}
			if (direction == 2 || direction == 5)
			{
				value = OriginalSortKey.Create(direction, value, GetColumnCount());
			}
			if (direction == 16 || direction == 17)
			{
				value = new CollatingComparer.SortKey(java.lang.String.valueOf(value));
			}
			if (group.getHierarchicalGrouping())
			{
				return CreateHierarchyNode(throwErrors, value, groupIndex);
			}
			return value;
		}

		/// <summary>
		/// Caching requires active caching, a configuration name other than the two listed, and a
		/// data factory that is absent or whose exact type is not DatabaseSetData; subclasses of
		/// DatabaseSetData still qualify.
		/// </summary>
		private static bool IsCacheable(Datasource datasource)
		{
			if (!RowSourceCache.IsCachingActive())
			{
				return false;
			}
			string configurationName = datasource.getDataSourceConfigurationName();
			if (java.lang.String.instancehelper_equals("Core", configurationName) || java.lang.String.instancehelper_equals("", configurationName))
			{
				return false;
			}
			cytanor.report.database.DataFactory factory = datasource.ResolveDataFactory(false);
			return factory == null || factory.GetType() != typeof(DatabaseSetData);
		}

		public override Group getGroup(int index)
		{
			return GetColumnMetadata().getGroup(index);
		}

		public override int getGroupCount()
		{
			return GetColumnMetadata().getGroupCount();
		}

		/// <summary>
		/// Builds one condition per join link, joined with AND. For example, a link of type 1 from
		/// A.x to B.y gives ({A.x} = {B.y}), and a second link is appended as AND ({...}).
		/// </summary>
		internal virtual void BuildJoinFormula(FormulaField formula)
		{
			java.lang.StringBuilder builder = new java.lang.StringBuilder();
			java.util.Iterator iterator = joins.iterator();
			while (iterator.hasNext())
			{
				Join join = (Join)iterator.next();
				for (int i = 0; i < join.getConditionCount(); i++)
				{
					java.lang.StringBuilder condition = new java.lang.StringBuilder();
					condition.append('(');
					condition.append('{');
					condition.append(join.getSourceAlias());
					condition.append('.');
					condition.append(join.getConditionSourceColumn(i));
					condition.append('}');
					switch (join.getConditionLinkType(i))
					{
					case 1:
						condition.append(" = ");
						break;
					case 6:
						condition.append(" <> ");
						break;
					case 2:
						condition.append(" > ");
						break;
					case 3:
						condition.append(" >= ");
						break;
					case 4:
						condition.append(" < ");
						break;
					case 5:
						condition.append(" <= ");
						break;
					}
					condition.append('{');
					condition.append(join.getTargetAlias());
					condition.append('.');
					condition.append(join.getConditionTargetColumn(i));
					condition.append('}');
					condition.append(')');
					if (builder.length() != 0)
					{
						builder.append(" AND ");
					}
					builder.append(condition.toString());
				}
			}
			formula.setFormula(builder.toString());
		}

		/// <summary>
		/// Returns true when the formula evaluates to Boolean false or to null, so a false or null
		/// result excludes the row. An empty formula excludes nothing, and a non-Boolean result
		/// throws. Group selection is switched off during evaluation; only the first failure is
		/// logged in full, and every failure throws.
		/// </summary>
		private bool IsExcluded(FormulaField formula)
		{
			if (formula != null && formula.getFormula() != null && FormulaField.StripComments(formula).Length > 0 && !formula.isEmpty())
			{
				bool previousSelection = selectionActive;
				selectionActive = false;
				object result;
				try
				{
					// A null result is taken as false.
					result = formula.EvaluateForField(null, null) ?? java.lang.Boolean.FALSE;
				}
				catch (Exception ex)
				{
					Exception cause = ikvm.runtime.Util.mapException(ex);
					if (!formulaErrorReported)
					{
						formulaErrorReported = true;
						BaseUtils.info("Could not parse FormulaField.  Please report this bug to support@vendor.example");
						BaseUtils.info("FormulaField:" + formula);
						BaseUtils.printStackTrace(cause);
					}
					throw new SelectionFormulaException(formula.getFormula(), cause);
				}
				if (result is java.lang.Boolean)
				{
					if (!((java.lang.Boolean)result).booleanValue())
					{
						selectionActive = previousSelection;
						return true;
					}
				}
				else
				{
					throw new SelectionFormulaException(formula.getFormula(), "Selection Formula did not result in a boolean");
				}
				selectionActive = previousSelection;
			}
			return false;
		}

		/// <summary>
		/// Builds the group tree from the queued nodes and hands it to the renderer, then wakes any
		/// threads waiting on the engine lock. When the tree should be shown but no nodes were
		/// queued, one node per group is made from the current row first.
		/// </summary>
		internal void BuildGroupTree()
		{
			if (hasGroupTree() && groupNodes.size() == 0)
			{
				// Moves to the first row so the fallback nodes are built from its group values.
				SetCurrentRow(1);
				// Clearing the flag here makes hasGroupTree true below, so the fallback nodes are
				// copied into the tree.
				hasSummarySort = false;
				java.lang.StringBuilder text = new java.lang.StringBuilder();
				for (int i = 0; i < getGroupCount(); i++)
				{
					object value = GetValueAt(true, i);
					if (text.length() != 0)
					{
						text.append(" AND ");
					}
					AppendValue(value, i, text);
					BuildValueText(i, text, false, null).RefreshGroupName(false);
				}
			}
			Engine engine = getEngine();
			ReportRendererBase renderer = GetColumnMetadata();
			// A root slot is added unless the engine is a drill-down engine whose nodes have a
			// single top level.
			int rootCount = (!engine.isDrillDownEngine() || HasMultipleRoots()) ? 1 : 0;
			GroupTree tree = GroupTree.Create(groupNodes.size() + rootCount, renderer.getReportProperties().isShowSuppressedGroupTreeNodes());
			if (rootCount == 1)
			{
				string title = renderer.getSummaryInfo().getReportTitle();
				if (title == null || java.lang.String.instancehelper_trim(title).Length == 0)
				{
					URL reportFile = renderer.getEngine().getReportFile();
					// Without a usable title, the file name of the report's URL is used as the
					// root label.
					title = new java.io.File(reportFile.getFile()).getName();
				}
				tree.SetNode(0, new GroupNode2(renderer, title));
				hasRootNode = true;
			}
			if (hasGroupTree())
			{
				for (int i = rootCount; i < tree.getLength(); i++)
				{
					tree.SetNode(i, (GroupNode2)groupNodes.get(i - rootCount));
				}
			}
			renderer.SetPageSource(tree);
			// The queued nodes now belong to the tree; callers create a new list before queuing
			// again.
			groupNodes = null;
			// The monitor has to be held to call notifyAll; waiting threads can then see the new
			// page source.
			lock (engine.LockObject)
			{
				java.lang.Object.instancehelper_notifyAll(engine.LockObject);
			}
			SetCurrentRow(0);
		}

		/// <summary>
		/// True when any later queued node has the same level as the first node, which means there
		/// is more than one top-level node. With no nodes it returns false.
		/// </summary>
		private bool HasMultipleRoots()
		{
			if (groupNodes.size() == 0)
			{
				return false;
			}
			int firstLevel = (sbyte)((GroupNode2)groupNodes.get(0)).GetLevel();
			for (int i = 1; i < groupNodes.size(); i++)
			{
				if ((sbyte)((GroupNode2)groupNodes.get(i)).GetLevel() == firstLevel)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Creates the summary tracker for the current row count and registers every summary field
		/// with the 1-based group indexes of its change and reset fields, or -1 for non-group
		/// fields. With no summary fields, no tracker is created.
		/// </summary>
		public virtual void InitializeSummaries()
		{
			Fields reportFields = GetColumnMetadata().getFields();
			if (reportFields.getSummaryFieldsCount() == 0)
			{
				return;
			}
			cytanor.report.formula.FormulaComparer comparer = GetColumnMetadata().GetFormulaContext().GetAstFactory();
			summaryTracker = new SummaryTracker(this, comparer, false, getRowCount());
			if (BaseUtils.isParanoid())
			{
				BaseUtils.paranoid("Initializing Summary Aggregator...");
			}
			for (int i = 0; i < reportFields.getSummaryFieldsCount(); i++)
			{
				SummaryField summaryField = reportFields.getSummaryField(i);
				summaryTracker.Add(summaryField, GetGroupIndex(summaryField.getChangeField()), GetGroupIndex(summaryField.getResetField()));
			}
		}

		/// <summary>
		/// Writes each snapshotted value back to its variable node in the global, local and shared
		/// scopes. Nodes without a snapshot keep their current values, and an empty or missing
		/// snapshot does nothing.
		/// </summary>
		public virtual void RestoreFormulaValues()
		{
			if (savedVariables == null || savedVariables.size() == 0)
			{
				return;
			}
			cytanor.report.formula.IVariableScopes scopes = GetColumnMetadata().GetFormulaContext().GetLocalVariableStore();
			java.util.Iterator globals = scopes.GetGlobalVariables().values().iterator();
			while (globals.hasNext())
			{
				VariableNode node = (VariableNode)globals.next();
				if (savedVariables.containsKey(node))
				{
					node.SetNodeValue(savedVariables.get(node), null);
				}
			}
			java.util.Iterator locals = scopes.GetLocalScope().values().iterator();
			while (locals.hasNext())
			{
				VariableNode node = (VariableNode)locals.next();
				if (savedVariables.containsKey(node))
				{
					node.SetNodeValue(savedVariables.get(node), null);
				}
			}
			java.util.Iterator shared = scopes.GetSharedVariables().values().iterator();
			while (shared.hasNext())
			{
				VariableNode node = (VariableNode)shared.next();
				if (savedVariables.containsKey(node))
				{
					node.SetNodeValue(savedVariables.get(node), null);
				}
			}
		}

		/// <summary>
		/// Sorting is required when mustSort is set; otherwise it is skipped when the report
		/// ignores sorting or sorting is disabled here.
		/// </summary>
		public virtual bool MustSortOnRowSource()
		{
			bool sortRows = true;
			if (!mustSort)
			{
				if (GetColumnMetadata().getReportProperties().isIgnoreSorting() || !IsSortEnabled())
				{
					sortRows = false;
				}
			}
			return sortRows;
		}

		/// <summary>
		/// Gives rows start to end - 1 an indentation of level times the group's indentation; for
		/// example, level 2 with indentation 3 gives 6. The per-row array is allocated on first use
		/// with the current row count.
		/// </summary>
		public override void ResetRange(int groupIndex, int level, int start, int end)
		{
			Group group = getGroup(groupIndex);
			if (group.ordinalIndexes == null)
			{
				group.ordinalIndexes = new int[getRowCount()];
			}
			for (int i = start; i < end; i++)
			{
				group.ordinalIndexes[i] = level * group.getIndentation();
			}
		}

		/// <summary>
		/// Unwraps the group value, appends its filter condition to text after an optional prefix
		/// and an AND separator, and creates the tree node. Ordered entries and named values keep
		/// their value; other buckets use the other name; expanded groups and dates store none.
		/// </summary>
		public override object AppendFormattedValue(object value, int groupIndex, java.lang.StringBuilder text, java.lang.StringBuilder prefix)
		{
			object original = value;
			if (value is HierarchyNode)
			{
				HierarchyNode node = (HierarchyNode)value;
				childCount = node.ChildCount();
				value = node.GetKeyValue();
			}
			if (value is OriginalSortKey)
			{
				value = ((OriginalSortKey)value).GetKeyValue();
			}
			if (value is SummaryKey)
			{
				SummaryKey key = (SummaryKey)value;
				if (!key.IsOther())
				{
					value = key.GetKeyValue();
				}
			}
			if (prefix != null)
			{
				text.append(prefix.toString());
			}
			if (text.length() != 0)
			{
				text.append(" AND ");
			}
			try
			{
				// The still-wrapped value is passed because AppendValue does its own unwrapping. A
				// ReportException is ignored, so a node is created even when the condition text
				// could not be written.
				AppendValue(original, groupIndex, text);
			}
			catch (ReportException)
			{
			}
			GroupNode2 groupNode;
			if (value is OrderEntry)
			{
				groupNode = BuildValueText(groupIndex, text, true, value);
			}
			else if (value is SummaryKey && ((SummaryKey)value).IsOther())
			{
				groupNode = BuildValueText(groupIndex, text, true, GetBySummaryOrder(groupIndex).getOtherName());
			}
			else if (IsGroupExpanded(groupIndex))
			{
				groupNode = BuildValueText(groupIndex, text, false, null);
			}
			else if (value is DateRow)
			{
				groupNode = BuildValueText(groupIndex, text, false, null);
			}
			else
			{
				groupNode = BuildValueText(groupIndex, text, true, value);
			}
			if (childCount != 0)
			{
				groupNode.SetKind(childCount);
			}
			return groupNode;
		}

		/// <summary>
		/// Builds the join formula on first use and reports whether the current row fails it; with
		/// no joins it returns false.
		/// </summary>
		public override bool IsSummarized()
		{
			java.util.Set joinSet = joins;
			if (joinSet != null && joinSet.size() != 0)
			{
				if (joinFormula == null)
				{
					joinFormula = new FormulaField(GetColumnMetadata());
					BuildJoinFormula(joinFormula);
				}
				return IsExcluded(joinFormula);
			}
			return false;
		}

		/// <summary>
		/// A row is filtered out when the primary selection formula exists, formula filtering or
		/// null-row filtering is on, and the formula excludes the row.
		/// </summary>
		public override bool IsFiltered()
		{
			FormulaField formula = GetColumnMetadata().GetPrimaryFormula();
			return formula != null && (formulaFilterEnabled || HasNullRows()) && IsExcluded(formula);
		}

		/// <summary>
		/// Lists the positions of columns that are used for more than sorting; with no column list
		/// the result is empty.
		/// </summary>
		public override IntList GetSortIndexes()
		{
			java.util.List list = columns;
			if (list == null)
			{
				return new IntList(0);
			}
			IntList indexes = new IntList(list.size());
			for (int i = 0; i < list.size(); i++)
			{
				Field field = (Field)list.get(i);
				if (field.isUsed() && !IsOnlySortReferenced(field))
				{
					indexes.addElement(i);
				}
			}
			return indexes;
		}

		/// <summary>
		/// Reads the row-limit setting and parses it as an integer; a value that cannot be parsed
		/// is logged and gives 0.
		/// </summary>
		public override int GetPageIndex()
		{
			cytanor.config.Configuration configuration = cytanor.config.ConfigurationManager.getInstance().getCurrent();
			string rowLimit = configuration.get(ConfigKey.ROW_LIMIT.getKey(), ConfigKey.ROW_LIMIT.getDefault());
			try
			{
				return java.lang.Integer.parseInt(rowLimit);
			}
			catch (java.lang.NumberFormatException)
			{
				BaseUtils.error("Wrong format for row limit property: " + rowLimit);
			}
			return 0;
		}

		/// <summary>
		/// A sort direction formula, when present, takes precedence over the sort field's fixed
		/// setting.
		/// </summary>
		public override int GetSummaryType(int index)
		{
			Fields reportFields = GetColumnMetadata().getFields();
			SortField sortField = reportFields.getSortField(index);
			if (sortField.getSortDirectionFormula() != null)
			{
				return sortField.ResolveSortDirection();
			}
			return sortField.getSort();
		}

		/// <summary>
		/// Returns the current value of sort field index, resolving it by name when the sort field
		/// has no bound field.
		/// </summary>
		public override object GetSummaryValue(int index)
		{
			Fields reportFields = GetColumnMetadata().getFields();
			SortField sortField = reportFields.getSortField(index);
			Field field = sortField.getField();
			if (field == null)
			{
				return ResolveFieldReference(false, sortField.getName());
			}
			return GetFieldValue(false, field);
		}

		public override bool HasDetailRows()
		{
			if (GetColumnMetadata().getReportProperties().isIgnoreFiltering() && BaseUtils.isDebug())
			{
				BaseUtils.debug("Property 'ignoreFiltering' was set.");
			}
			return !GetColumnMetadata().getReportProperties().isIgnoreFiltering() && formulaFilterEnabled && GetColumnMetadata().GetPrimaryFormula() != null && GetColumnMetadata().GetPrimaryFormula().getFormulaTree() != null;
		}

		public override bool IsGroupVisible(int groupIndex)
		{
			return getGroup(groupIndex).getHierarchicalGrouping();
		}

		/// <summary>
		/// Runs the accumulator over every row from the start, passing each row's cell flag read as
		/// a signed byte, then finishes it with the last position plus one. The caller's position
		/// is restored afterwards, and summaries are marked as computed.
		/// </summary>
		public override void Attach(ISummaryAccumulator accumulator)
		{
			int currentRow = GetColumnCount();
			SetCurrentRow(0);
			if (BaseUtils.isParanoid())
			{
				BaseUtils.paranoid("Start single summary run ...");
			}
			IRowSource source = GetRowSource();
			while (source.next())
			{
				int row = source.GetColumnCount();
				int flag = (sbyte)source.GetCellFlag(row);
				accumulator.ApplyValue(flag);
			}
			accumulator.AccumulateValue(source.GetColumnCount() + 1);
			summariesComputed = true;
			SetCurrentRow(currentRow);
			if (BaseUtils.isParanoid())
			{
				BaseUtils.paranoid("Single summary run done.");
			}
		}

		public override bool IsGroupOrdered()
		{
			return busy;
		}

		/// <summary>
		/// Resolves a name in the same way as ResolveFieldReference, but swallows every exception
		/// and returns null. It also returns null when the field is not found, and it reads the
		/// value directly instead of through GetFieldValue.
		/// </summary>
		public virtual object GetFieldValueByName(string name)
		{
			try
			{
				int kind = ReportRendererBase.GetFieldKind(name);
				if (kind != 14)
				{
					name = name.Substring(1);
				}
				if (name == null)
				{
					return java.lang.Integer.toString(kind);
				}
				if (kind == 14 && GetRowSource() == null)
				{
					DatabaseField databaseField = (DatabaseField)GetColumnMetadata().FindField(false, kind, name);
					Datasource datasource;
					Database database;
					if (databaseField.tableSource != null)
					{
						datasource = databaseField.tableSource.getDatasource();
						database = (Database)databaseField.tableSource.getDatasource().getDataFactory();
					}
					else
					{
						datasource = GetColumnMetadata().GetDatabaseTables().getDatasource(0);
						database = (Database)datasource.getDataFactory();
					}
					return ((cytanor.report.database.sql.SqlSyntax)database).convertIdentifier(datasource, name);
				}
				Field field = GetColumnMetadata().FindField(false, kind, name);
				if (field != null)
				{
					return field.getValue();
				}
			}
			catch (Exception)
			{
			}
			return null;
		}

		/// <summary>
		/// Loads rows supplied by the caller. The flags are inverted from their "un-" and "not"
		/// parameters, and the fields are resolved by name before the array-backed row source that
		/// refers to this processor is created.
		/// </summary>
		public virtual void LoadData(string[] names, object[][] rows, bool unsorted, bool filtered, bool notDistinct)
		{
			distinctRows = !notDistinct;
			sortEnabled = !unsorted;
			SetFilterEnabled(filtered);
			LoadFields(names);
			SetRowSource2(new ArrayRowSource(rows, this));
		}

		/// <summary>
		/// The next three overrides always throw, because this processor gets its groups and
		/// summaries from the renderer.
		/// </summary>
		protected internal override void MarkSortedSummaries()
		{
			throw new java.lang.IllegalStateException("Is for chart or crosstab only.");
		}

		protected internal override void SetSummaryFields(SummaryField[] summaryFields)
		{
			throw new java.lang.IllegalStateException("Is for chart or crosstab only.");
		}

		protected internal override SummaryField[] GetSummaryFields()
		{
			throw new java.lang.IllegalStateException("Is for chart or crosstab only.");
		}

		public virtual bool IsDistinctEnabled()
		{
			return distinctRows;
		}

		/// <summary>
		/// Both config values are created once for the class and read on each use through get().
		/// </summary>
		static ReportRowProcessor()
		{
			compatibilityLevel = new ConfigValue(ConfigKey.COMPATIBILITY_LEVEL);
			groupTreeSetting = new ConfigValue(ConfigKey.HAS_GROUP_TREE);
		}

		protected ReportRowProcessor(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
