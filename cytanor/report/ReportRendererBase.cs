/*
 * Holds the renderer's shared layout, paging, group-tree and data-cursor state, declares the
 * drawing and measuring hooks that concrete renderers supply, and adds field lookup, formula value
 * resolution, border sizing, error recording, drill-down setup and subreport cleanup. Drill-down
 * rewrites the record selection formula and trims the group list before layout, so
 * ExecuteDrillDown has to run before any layout pass. After layout, ProcessSubreports walks the
 * subreport tree depth first and then releases every data source. Error paths in RunInThread and
 * SaveErrorState work with the engine under its monitor, so threads waiting on the engine see a
 * consistent output and state.
 */
using cytanor.lib.util;
using cytanor.report.i18n;
using cytanor.report.renderer.@base;
using IKVM.Runtime;
using java.awt;
using java.lang;
using java.util;

namespace cytanor.report
{
	[System.Serializable]
	public abstract partial class ReportRendererBase : ReportBase, IRowSourceHolder, cytanor.report.layout.ILayoutRenderer, ITextLayoutProvider, java.lang.Runnable
	{
		/// <summary>
		/// Used by SaveErrorState as the group tree payload when output finishes without a group
		/// tree and without an error.
		/// </summary>
		internal static byte[] EmptyBuffer;

		private bool isReady;

		private bool isBusy;

		private cytanor.report.output.DocumentOutput documentOutput;

		private bool finished;

		[System.NonSerialized]
		private bool forceSectionBreak;

		[System.NonSerialized]
		private bool layoutDeferred;

		[System.NonSerialized]
		private bool needsFlush;

		[System.NonSerialized]
		private ArrayList pendingSections;

		private int lastLayoutIndex;

		/// <summary>
		/// Set when a section that resets the page number has rendered; AssignPageIndexes clears it
		/// once pending items are assigned to a page.
		/// </summary>
		private bool hasPendingEnd;

		private ReportRendererBase parentRenderer;

		private int footerHeight;

		private bool formulaDependent;

		[System.NonSerialized]
		private ArrayList pendingItems;

		[System.NonSerialized]
		private bool isLayoutPending;

		[System.NonSerialized]
		private int clipWidth;

		[System.NonSerialized]
		private int columnWidth;

		[System.NonSerialized]
		private int columnOffset;

		[System.NonSerialized]
		private int columnStartY;

		[System.NonSerialized]
		private int maxBottom;

		[System.NonSerialized]
		private int availableHeight;

		[System.NonSerialized]
		private int pendingOffset;

		[System.NonSerialized]
		private int savedPendingStart;

		[System.NonSerialized]
		private int savedPendingResume;

		[System.NonSerialized]
		private int savedPageY;

		[System.NonSerialized]
		private int savedGroupOffset;

		[System.NonSerialized]
		private bool waitRequested;

		[System.NonSerialized]
		private bool isPagingEnabled;

		[System.NonSerialized]
		private int pageLimit;

		private ArrayList fieldList;

		private int currentPageIndex;

		private bool isPaged;

		[System.NonSerialized]
		private int layoutIndex;

		/// <summary>
		/// Group tree page index that RenderSection must extend the tree up to before it lays out
		/// ordinary sections; -1 means nothing is pending.
		/// </summary>
		[System.NonSerialized]
		private int groupTreeMarker;

		[System.NonSerialized]
		private bool isProcessing;

		[System.NonSerialized]
		private bool skipLastLine;

		[System.NonSerialized]
		private bool collapseEmpty;

		[System.NonSerialized]
		private LineRenderState renderState;

		private bool isEnabled;

		[System.NonSerialized]
		private ElementCollection currentLayout;

		internal cytanor.shared.utils.MemoryStream contentStream;

		internal cytanor.shared.utils.MemoryStream auxStream;

		[System.NonSerialized]
		private int currentY;

		[System.NonSerialized]
		private int currentX;

		private int leftOffset;

		private int offsetY;

		internal int ColumnX;

		[System.NonSerialized]
		private GroupTree elementStore;

		internal int drillInstance;

		[System.NonSerialized]
		private int currentPage;

		internal int drillGroupOffset;

		internal string outputName;

		[System.NonSerialized]
		private int groupLevel;

		[System.NonSerialized]
		private int checkpointIndex;

		private bool isAtEnd;

		[System.NonSerialized]
		internal java.sql.Statement rowSourceSettings;

		[System.NonSerialized]
		private GroupBands[] groupEntries;

		[System.NonSerialized]
		private AreaBand detailBand;

		[System.NonSerialized]
		private AreaBand currentBand;

		[System.NonSerialized]
		private AreaBand pageLayout;

		[System.NonSerialized]
		private AreaBand pageHeaderBand;

		[System.NonSerialized]
		private AreaBand pageFooterBand;

		[System.NonSerialized]
		private SectionRenderer[] renderSections;

		[System.NonSerialized]
		private PointTracker cacheState;

		[System.NonSerialized]
		private CompositeRegion graphicsTarget;

		private AreaBand sectionBand;

		private Random random;

		[System.NonSerialized]
		internal bool hasMultiColumn;

		[System.NonSerialized]
		private LineRenderState[] groupStates;

		[System.NonSerialized]
		private LineRenderState pageCanvas;

		[System.NonSerialized]
		private bool isBreakingPage;

		[System.NonSerialized]
		internal int renderCounter;

		[System.NonSerialized]
		private ReportException pendingException;

		[System.NonSerialized]
		private Element currentElement;

		[System.NonSerialized]
		private Subreport currentSubreport;

		[System.NonSerialized]
		private cytanor.shared.utils.MemoryStream bufferStream;

		private object[] promptValues;

		[System.NonSerialized]
		internal Section ActiveSection;

		[System.NonSerialized]
		private SectionRenderer renderItem;

		[System.NonSerialized]
		private Group currentGroup;

		private static int maximumErrors;

		private bool isIndentedLayout;

		private int baseIndex;

		/// <summary>
		/// Group level boundary: RefreshGroupHeaders raises it as each header is rendered, and
		/// ProcessGroupFooters lowers it as each footer closes.
		/// </summary>
		private int bodyEnd;

		[System.NonSerialized]
		private ResourceBundle resourceBundle;

		[System.NonSerialized]
		private Locale bundleLocale;

		[System.NonSerialized]
		private bool timeZoneLoaded;

		[System.NonSerialized]
		private TimeZone timeZone;

		private ReportRowProcessor dataCursor;

		private ArrayList sectionListeners;

		private Trigger activeTrigger;

		[System.NonSerialized]
		private bool isRightToLeft;

		private static cytanor.config.ConfigValue pageCacheSize;

		private EngineTimer layoutState;

		[System.NonSerialized]
		private cytanor.report.database.fetch.DataFetcher databaseFetch;

		[System.NonSerialized]
		private cytanor.report.cache.ReportCacheKey cacheKey;

		private static cytanor.config.ConfigValue ignoreFilteringOption;

		private static cytanor.config.ConfigValue compatibilityLevelSetting;

		protected internal abstract void DrawLineElement(int i1, int i2, int i3, int i4, AbstractLineElement ale, bool b);

		protected internal abstract void DrawLine(int i1, int i2, int i3, int i4, Line l, bool b);

		protected internal abstract int MeasureElement(PictureElementState state, int i);

		protected internal abstract int ArrangeContent(PictureElementState state, int i);

		protected internal abstract void SetPrinting(bool b);

		protected internal abstract void RenderSubreport(ReportRendererBase renderer, Subreport s, int i, bool b, byte[] barr);

		protected internal abstract int ComputeHeight(cytanor.report.renderer.@base.CrossTabRenderer renderer, int i);

		protected internal abstract void ArrangeSection(SectionRenderer section, int i1, int i2);

		protected internal abstract void FinishSection(SectionRenderer section, int i);

		protected internal abstract int MeasureChart(Chart2 c);

		protected internal abstract void ApplyRenderState(LineRenderState state);

		protected internal abstract void ApplyGroupState(LineRenderState state);

		protected internal abstract void WriteOutputFile();

		protected internal abstract LineRenderState CreatePageStyle();

		protected internal abstract bool CanRestore();

		protected internal abstract bool CanMergeRows();

		protected internal abstract void CreateElementWriter();

		protected internal abstract ReportRendererBase CloneRenderer();

		protected internal abstract void ArrangeLayout(cytanor.report.layout.LayoutElement element, int i1, int i2, int i3);

		public virtual ReportRowProcessor GetDataSource()
		{
			return dataCursor;
		}

		protected internal virtual int AdjustForBorder(int i1, int i2, int i3, int i4, BorderProperties bp, cytanor.shared.utils.MemoryStream ms)
		{
			// The returned bottom edge is taken from the original top and height, before the
			// border rectangle is widened below.
			int num = i2 + i4;
			if (cytanor.report.renderer.BorderFormulas.HasBorder(bp))
			{
				if (cytanor.report.renderer.BorderFormulas.GetLeftLineStyle(bp) != 0)
				{
					// Each side with a line style moves outward by 35; a left or top line shifts
					// the origin and grows the extent to match. For example, all four sides set on
					// (100, 200, 50, 40) give (65, 165, 120, 110).
					i1 += -35;
					i3 += 35;
				}
				if (cytanor.report.renderer.BorderFormulas.GetTopLineStyle(bp) != 0)
				{
					i2 += -35;
					i4 += 35;
				}
				int num2 = cytanor.report.renderer.BorderFormulas.GetRightLineStyle(bp);
				int num3 = cytanor.report.renderer.BorderFormulas.GetBottomLineStyle(bp);
				int num4 = cytanor.report.renderer.BorderFormulas.GetDropShadow(bp) ? 1 : 0;
				if (num2 != 0)
				{
					i3 += 35;
				}
				// A drop shadow with no right or bottom line still adds 15 on that side, so the
				// shadow has room.
				if (num2 == 0 && num4 != 0)
				{
					i3 += 15;
				}
				if (num3 != 0)
				{
					i4 += 35;
				}
				if (num3 == 0 && num4 != 0)
				{
					i4 += 15;
				}
				DrawBorder(i1, i2, i3, i4, bp);
				// Only at feature level 10 does the bottom line style and shadow grow the returned
				// height.
				if (HasFeatureLevel10())
				{
					num += cytanor.report.MetricCalculator.ComputeMetric(num3, num4 != 0);
				}
			}
			return num;
		}

		protected internal virtual void WriteElement(int i1, int i2, int i3, int i4, Element e, cytanor.shared.utils.MemoryStream ms)
		{
		}

		[System.Obsolete]
		protected internal virtual int WriteField(FieldElement fe, int i)
		{
			// Always throws, whatever the input.
			string message = "writeField not implemented";
			int length = 0;
			throw new ReportException(message, length);
		}

		[System.Obsolete]
		protected internal virtual int WriteLabel(Text t, int i)
		{
			string message = "writeLabel not implemented";
			int length = 0;
			throw new ReportException(message, length);
		}

		protected internal virtual void PaintBean(JavaBean jb)
		{
			Graphics2D graphics2D = CreateGraphics();
			// No graphics context means the bean is not painted; when one is created, the finally
			// block always disposes it, even if painting throws.
			if (graphics2D == null)
			{
				return;
			}
			try
			{
				jb.PaintBean(graphics2D);
			}
			finally
			{
				graphics2D.dispose();
			}
		}

		internal virtual void SetRowIndex(int i)
		{
			currentX = i;
		}

		protected internal virtual void SetColumnIndex(int i)
		{
			currentY = i;
		}

		protected internal virtual int GetRowIndex()
		{
			return currentX;
		}

		protected internal virtual int GetColumnIndex()
		{
			return currentY;
		}

		public virtual Field FindField(bool b, string str)
		{
			int num = b ? 1 : 0;
			// A null or empty name returns null even when b asks for a failure on a missing field.
			if (str == null || String.instancehelper_length(str) == 0)
			{
				return null;
			}
			int num2 = GetFieldKind(str);
			// For kind 14 the name is used whole; for any other kind its first character is
			// dropped before the lookup.
			string subStr = (num2 == 14) ? str : String.instancehelper_substring(str, 1);
			Field field = FindField(false, num2, subStr);

			// Only a missing field with b set raises an error; otherwise null is returned.
			if (field == null && num != 0)
			{
				throw ReportExceptionFactory.createReportException(ReportErrorCode.flf, new object[] {
					subStr,
					Field.GetTypeLabel(num2)
				});
			}
			return field;
		}

		internal virtual int IndexOfField(bool b, Field f)
		{
			int num = b ? 1 : 0;
			if (f == null)
			{
				throw new NullPointerException();
			}
			// The two selection formulas are matched by reference and get the fixed indexes -1 and
			// -2 ahead of any list search.
			if (f == GetPrimaryFormula())
			{
				return -1;
			}
			if (f == GetSecondaryFormula())
			{
				return -2;
			}
			Field[] array = null;
			switch (f.type)
			{
			case 14:
				// Database fields are indexed by their position in the record list rather than by
				// searching an array.
				return GetRecordList().IndexOf((DatabaseField)f);
			case 16:
				array = GetPromptFields();
				break;
			case 13:
				array = formulaFields;
				break;
			case 11:
				array = summaryFields;
				break;
			case 17:
				array = sqlFields;
				break;
			case 12:
				array = groupFields;
				break;
			case 15:
				array = sortFields;
				break;
			}
			if (array != null)
			{
				for (int i = 0; i < array.Length; i++)
				{
					// Matches are by reference, so an equal but different field instance is not
					// found.
					if (f == array[i])
					{
						return i;
					}
				}
			}
			// A field that is not found throws when b is set and otherwise returns -1.
			if (num != 0)
			{
				object[] message = new object[] {
					f.name,
					Field.GetTypeLabel(f.type)
				};
				throw ReportExceptionFactory.createReportException(ReportErrorCode.flf, message);
			}
			return -1;
		}

		internal virtual object GetFormulaValue(FormulaField ff, Field f)
		{
			int num = ff.ResolveEvaluateTimeQuietly(true);
			// The quiet evaluate-time result picks the path: 0 with a separate context returns
			// that context, and 1 with stored row values reads the cursor's current row.
			if (num == 0 && ff.GetEvaluationContext() != ff)
			{
				return ff.GetEvaluationContext();
			}
			if (num == 1 && ff.GetRowValues() != null)
			{
				object[] array = ff.GetRowValues();
				// The row value is taken at column count minus 1; for example, 5 columns read
				// index 4, and an index outside the array gives null.
				int num2 = GetDataSource().GetColumnCount() - 1;
				if (num2 >= 0 && num2 < array.Length)
				{
					return array[num2];
				}
				return null;
			}
			return ff.EvaluateForField(f, null);
		}

		protected internal virtual void SaveErrorState(bool b)
		{
			int num = b ? 1 : 0;
			if (documentOutput == null)
			{
				return;
			}
			Engine engine = getEngine();
			object obj = engine;
			object obj2;
			// The engine's monitor is held so the last exception and the output's group tree are
			// read and written together.
			System.Threading.Monitor.Enter(obj2 = obj);
			try
			{
				// A recorded engine error takes priority: it is serialized as error data and the
				// group tree is left alone.
				if (engine.LastException != null)
				{
					ReportException ex = ReportExceptionFactory.createReportExceptionWithCause(engine.LastException);
					documentOutput.setErrorData(IOFunctions.serialize(ex));
				}
				else if (num != 0 && documentOutput.getGroupTree() == null)
				{
					byte[] array = ReportRendererBase.EmptyBuffer;
					documentOutput.setGroupTree(array);
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(obj2);
			}
		}

		internal virtual void SetTrigger(Trigger t)
		{
			activeTrigger = t;
		}

		internal virtual void ExecuteDrillDown(Properties props)
		{
			BaseUtils.info(new StringBuilder().append("Execute DrillDown: ").append(props).toString());
			drillInstance = Integer.valueOf(props.getProperty("instance")).intValue();
			currentPage = Integer.valueOf(props.getProperty("group")).intValue();
			if (IsMainReport())
			{
				// The main report stores the group parameter as a zero-based page, one less than
				// given.
				currentPage--;
			}
			if (getReportProperties().isIgnoreFiltering())
			{
				dataCursor.SetFilterEnabled(true);
			}
			// A primary formula is created when none exists or the cursor has null rows, so the
			// drill-down filter always has a formula to attach to.
			if (GetPrimaryFormula() == null || dataCursor.HasNullRows())
			{
				SetPrimaryFormula(new FormulaField(this));
				GetPrimaryFormula().formulaType = 1;
			}
			GetPrimaryFormula().name = "Record_Selection";
			try
			{
				string property = props.getProperty("sf");
				if (property != null)
				{
					string text = new StringBuilder().append(" ( ").append(ReportKeyFactory.decode(property)).append(" ) ").toString();
					outputName = new StringBuilder().append(" AND ").append(text).toString();
					// An existing non-blank selection formula is kept and ANDed with the
					// drill-down filter, unless filtering is ignored, in which case the filter
					// alone is used.
					if (GetPrimaryFormula().getFormula() != null && String.instancehelper_length(String.instancehelper_trim(GetPrimaryFormula().getFormula())) != 0 && !getReportProperties().isIgnoreFiltering())
					{
						StringBuilder stringBuilder = new StringBuilder();
						stringBuilder.append('(');
						stringBuilder.append(GetPrimaryFormula().getFormula());
						stringBuilder.append("\n ) AND ");
						stringBuilder.append(text);
						getEngine().setSF(stringBuilder.toString());
					}
					else
					{
						getEngine().setSF(text);
					}
				}
			}
			catch (System.Exception cause)
			{
				// Only exceptions that map to a Java exception are printed and skipped; any other
				// exception propagates.
				java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(cause, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				BaseUtils.printStackTrace(ex);
			}
			Group[] array = GetGroups();
			int num = Integer.parseInt(props.getProperty("group"));
			if (num < 0 || num >= array.Length)
			{
				// The group parameter is range-checked here, after currentPage was already set
				// from it.
				throw new IllegalArgumentException(new StringBuilder().append("Drilldown parameter 'group' is out of range: ").append(num).toString());
			}
			// Group 0 is always kept, plus group 1 when indexes are shifted, followed by all
			// groups from the drilled index on. For example, 5 groups drilled at 3 without a shift
			// give drillGroupOffset 2 and groups [0, 3, 4].
			int num2 = (!IsGroupIndexShifted()) ? 1 : 2;
			drillGroupOffset = num - num2;
			int num3 = array.Length - num + num2;
			for (int i = 0; i < array.Length; i++)
			{
				// References are cleared on every old group before the trimmed list is installed,
				// then set again only on the groups kept.
				array[i].resetReferences();
			}
			Group[] array2 = new Group[num3];
			int num4 = 0;
			array2[num4++] = array[0];
			if (IsGroupIndexShifted())
			{
				array2[num4++] = array[1];
			}
			for (int j = num; j < array.Length; j++)
			{
				array2[num4++] = array[j];
			}
			SetGroups(array2);
			for (int k = 0; k < array2.Length; k++)
			{
				array2[k].setReferences();
			}
		}

		public void RunInThread()
		{
			try
			{
				BaseUtils.info("engineThreadPool.start(this)");
				StartBackgroundTask(this);
			}
			catch (System.Exception cause)
			{
				System.Exception ex = ByteCodeHelper.MapException<System.Exception>(cause, ByteCodeHelper.MapFlags.None);
				Engine engine = getEngine();
				cytanor.report.output.DocumentOutput val = engine.Output;
				if (val != null)
				{
					// On failure the output is stopped with a readable message and detached,
					// painting is marked done, and the engine's waiters are woken before the error
					// is rethrown.
					val.stop(StringFunctions.getUserFriendlyErrorMessage(ex));
				}
				engine.Output = null;
				SetPainting(true);
				engine.ReleaseRendering();
				lock (engine)
				{
					java.lang.Object.instancehelper_notify(engine);
				}
				throw ReportExceptionFactory.createReportExceptionWithCause(ex);
			}
		}

		internal void ProcessSubreports()
		{
			try
			{
				// Only the top report, or a subreport with its own output, writes output; the
				// finally block still releases every data source.
				if (subreportId == 0 || HasDocumentOutput())
				{
					if (subReports != null)
					{
						for (int i = 0; i < subReports.size(); i++)
						{
							ReportRendererBase bc2 = (ReportRendererBase)subReports.get(i);
							// Child subreports are processed depth first, before this renderer
							// writes its own output.
							bc2.ProcessSubreports();
						}
					}
					WriteOutputFile();
					try
					{
						if (dataCursor.GetRowSource() != null)
						{
							Engine engine = getEngine();
							int rowCount = dataCursor.GetRowSource().getRowCount();
							// A depth of -1 means unset, so the first row count replaces it and
							// later ones are added.
							if (engine.Depth == -1)
							{
								engine.Depth = rowCount;
							}
							else
							{
								engine.Depth += rowCount;
							}
						}
					}
					catch (System.Exception cause)
					{
						// A NullPointerException while counting rows is printed and skipped; any
						// other exception propagates.
						NullPointerException ex = ByteCodeHelper.MapException<NullPointerException>(cause, ByteCodeHelper.MapFlags.None);
						if (ex == null)
						{
							throw;
						}
						BaseUtils.printStackTrace(ex);
					}
				}
			}
			finally
			{
				// Subreports, row sources, fields and database tables are always released, even
				// when writing fails or is skipped.
				subReports = null;
				dataCursor.SetRowSource(null);
				dataCursor.SetRowSource2(null);
				dataCursor.SetFields(null);
				Database.CloseDatasources(GetDatabaseTables());
			}
		}

		internal virtual bool HasUsedFields()
		{
			int num = 0;
			// Returns true as soon as any record list field or SQL field is marked used; SQL
			// fields are checked only if no record field is used.
			if (GetRecordList() != null)
			{
				for (int i = 0; i < GetRecordList().Size(); i++)
				{
					if (GetRecordList().GetField(i).isUsed())
					{
						num = 1;
						break;
					}
				}
			}
			if (num == 0 && sqlFields != null)
			{
				for (int j = 0; j < sqlFields.Length; j++)
				{
					if (sqlFields[j].isUsed())
					{
						num = 1;
						break;
					}
				}
			}
			return num != 0;
		}

		public virtual ReportRendererBase GetParentRenderer()
		{
			return parentRenderer;
		}

		public virtual bool IsPaged()
		{
			return isPaged;
		}

		public virtual EngineTimer GetRenderState()
		{
			return layoutState;
		}
	}
}
