/*
 * Loads the data a report renderer needs and prepares it for output, then walks the rows to render
 * them. PrepareAndFetchData fills the main report's row processor and does the same for each
 * subreport. InitializeRendering builds the band fields and the ordered section renderer list,
 * adjusts elements, and recurses into subreports. RunMainLoop walks the rows, rendering group
 * headers, the current section and group footers, and renders pageFooterBand, which
 * InitializeRendering assigns. The shared compatibilityLevelSetting gates features: 8 turns on
 * collapseEmpty, 9 turns on formula evaluation before sorting, and 10 is what HasFeatureLevel10
 * reports.
 */
using System;

using IKVM.Runtime;

namespace cytanor.report
{
	public abstract partial class ReportRendererBase : ReportBase, IRowSourceHolder, cytanor.report.layout.ILayoutRenderer, ITextLayoutProvider, java.lang.Runnable
	{
		/// <summary>
		/// Chooses one of three paths for the main report: sort and summarize rows that are already
		/// present, install an empty row source, or load rows from the database. Subreports are
		/// then prepared, but only by running their queries. Out-of-memory errors are rethrown as
		/// report exceptions, while row source exceptions are only logged.
		/// </summary>
		private void PrepareAndFetchData()
		{
			if (isOnDemand())
			{
				BaseUtils.info("Fetch data for ondemand report " + getSummaryInfo().getReportTitle());
			}
			else
			{
				BaseUtils.info("Fetch data for mainreport " + getEngine().getReportFile());
			}
			ReportRowProcessor loaderThread = GetDataSource();
			try
			{
				loaderThread.ClearSummaryFlags();
				// Selection is switched off while data is fetched; the finally block switches it
				// back on whichever path is taken.
				loaderThread.SetSelectionActive(false);
				DatabaseTables databaseTables = GetDatabaseTables();
				Datasource datasource = databaseTables.getDatasource(0);
				if (((java.lang.Integer)compatibilityLevelSetting.get()).intValue() >= 9)
				{
					loaderThread.EvaluateFormulaFields();
					loaderThread.CollectFormulaVariables();
				}
				if (loaderThread.GetRowSource2() != null && loaderThread.GetFields() != null)
				{
					datasource.setDatabase(new Database());
					// A cached processor gets a second sort-and-summarize pass with the flag set
					// to true. Group selection and the group tree are written only after the
					// summaries exist.
					loaderThread.SortRows(false);
					loaderThread.RunSummaries();
					if (loaderThread.IsCached())
					{
						loaderThread.SortRows(true);
						loaderThread.RunSummaries();
					}
					loaderThread.ApplyGroupSelection(GetSecondaryFormula());
					loaderThread.WriteSummariesToGroupTree();
					if (cytanor.report.database.coredata.CoreDirectory.GetLogDataEnabled())
					{
						DatabaseCore.SaveTableDefinitions(this);
					}
				}
				else if (!HasUsedFields() || datasource.getDataSourceConfigurationName() == null || datasource.getDataSourceConfigurationName().Length == 0 || databaseTables.GetTableSourceCount() == 0)
				{
					// Reached when the report uses no fields, the datasource configuration name is
					// null or empty, or there are no table sources. The processor and its grouped
					// view both get the same empty ArrayRowSource.
					BaseUtils.info("No datasource name or no database request required");
					loaderThread.SetFilterEnabled(true);
					cytanor.report.rowsource.ArrayRowSource emptySource = new cytanor.report.rowsource.ArrayRowSource();
					loaderThread.SetRowSource2(emptySource);
					((GroupedRowSource)loaderThread).SetRowSource(emptySource);
					datasource.setDatabase(new Database());
					// Fields are used but there is nothing to query, so this throws. The exception
					// is not a RowSourceException, so the general catch rethrows it, and the
					// finally block still runs.
					if (HasUsedFields())
					{
						throw ReportExceptionFactory.createReportException(cytanor.report.i18n.ReportErrorCode.NoDatasource, new object[0]);
					}
					loaderThread.SortRows(true);
				}
				else
				{
					// The connection is requested and the execution depth reset before the rows
					// are loaded. The sort and summary steps then follow the same order as the
					// first branch.
					datasource.getConnection();
					databaseTables.SetExecutionDepth(0);
					loaderThread.LoadReportData(databaseTables, datasource);
					loaderThread.SortRows(false);
					loaderThread.RunSummaries();
					if (loaderThread.IsCached())
					{
						loaderThread.SortRows(true);
						loaderThread.RunSummaries();
					}
					loaderThread.ApplyGroupSelection(GetSecondaryFormula());
					loaderThread.WriteSummariesToGroupTree();
					datasource.getDataFactory();
				}
				if (subReports != null)
				{
					for (int index = 0; index < subReports.size(); index++)
					{
						// Each subreport gets the main report's report date and last-saved value
						// before its own data is handled.
						ReportRendererBase subreport = (ReportRendererBase)subReports.get(index);
						BaseUtils.info(string.Concat(new object[]
						{
							"Fetch data for subreport",
							subreport.subreportId,
							" ",
							subreport.getSummaryInfo().getReportTitle()
						}));
						ReportRowProcessor subLoader = subreport.GetDataSource();
						subreport.SetReportDate(GetReportDate());
						subreport.getSummaryInfo().setLastSaved(getSummaryInfo().getLastSaved());
						DatabaseTables databaseTables2 = subreport.GetDatabaseTables();
						Datasource datasource2 = databaseTables2.getDatasource(0);
						if (subLoader.GetRowSource2() != null && subLoader.GetFields() != null)
						{
							subreport.isBusy = true;
							datasource2.setDatabase(new Database());
						}
						else if (databaseTables2.getDatasourceCount() == 0 || datasource2.getDataSourceConfigurationName() == null || datasource2.getDataSourceConfigurationName().Length == 0)
						{
							BaseUtils.info("No datasource name for sub-report.");
							subreport.isBusy = true;
							cytanor.report.rowsource.ArrayRowSource emptySource2 = new cytanor.report.rowsource.ArrayRowSource();
							subLoader.SetRowSource2(emptySource2);
							((GroupedRowSource)subLoader).SetRowSource(emptySource2);
							datasource2.setDatabase(new Database());
						}
						else
						{
							try
							{
								// A failing subreport query is stored in pendingException instead
								// of aborting, so the remaining subreports are still prepared.
								databaseTables2.Execute();
							}
							catch (ReportException subEx)
							{
								subreport.pendingException = subEx;
							}
						}
					}
				}
			}
			catch (cytanor.report.rowsource.RowSourceException)
			{
				BaseUtils.error("Data fetching procedure was broken because the engine was stopped.");
			}
			catch (System.Exception ex)
			{
				// Only out-of-memory errors are wrapped, with a message naming subreportId; every
				// other exception is rethrown unchanged.
				java.lang.OutOfMemoryError outOfMemory = ByteCodeHelper.MapException<java.lang.OutOfMemoryError>(ex, ByteCodeHelper.MapFlags.None);
				if (outOfMemory == null)
				{
					throw;
				}
				throw ReportExceptionFactory.createReportExceptionWithCauseOutOfMemoryError("prepareAndFetchData():" + subreportId, outOfMemory);
			}
			finally
			{
				loaderThread.SetSelectionActive(true);
				// Datasources stay open only when the row source is a BufferRowSource.
				if (!(loaderThread.GetRowSource() is cytanor.report.rowsource.BufferRowSource))
				{
					Database.CloseDatasources(GetDatabaseTables());
				}
			}
		}

		/// <summary>
		/// Does nothing when there is no active trigger. A missing formula, or one whose evaluation
		/// throws, stores null as the trigger's result, and a failure is also logged.
		/// </summary>
		private void EvaluateFormulaField()
		{
			if (activeTrigger == null)
			{
				return;
			}
			FormulaField formula = activeTrigger.getFormula();
			object value;
			if (formula != null)
			{
				try
				{
					value = formula.EvaluateForField(null, null);
				}
				catch (ReportException ex)
				{
					value = null;
					BaseUtils.error(ex);
				}
			}
			else
			{
				value = null;
			}
			activeTrigger.SetResult(value);
		}

		private void RunMainLoop()
		{
			try
			{
				// The top-level group is opened in the element store only when there is a group
				// tree and this is not a drill-down engine. Its start position adds recordCount to
				// the top margin.
				if (hasGroupTree() && !getEngine().isDrillDownEngine())
				{
					elementStore.StartGroup(0, printWidth, currentY, recordCount + getReportProperties().getMarginTop());
				}
				int i = 0;
				while (i < getGroupCount())
				{
					if (getGroup(i).getHierarchicalGrouping())
					{
						isIndentedLayout = true;
						break;
					}
					i++;
				}
				// With any hierarchical group, each row's ordinalIndexes are turned into running
				// sums across group levels. For example, values 1, absent, 2 at levels 0, 1, 2
				// become 1, 1 and 3, and level 1 gets a fresh array because the offset is already
				// positive.
				if (isIndentedLayout)
				{
					int groupCount = getGroupCount();
					Group[] array = new Group[groupCount];
					for (int j = 0; j < groupCount; j++)
					{
						array[j] = getGroup(j);
					}
					int row = 0;
					while (row < dataCursor.getRowCount())
					{
						int offset = 0;
						for (int level = 0; level < groupCount; level++)
						{
							Group group = array[level];
							if (group.ordinalIndexes != null)
							{
								offset += group.ordinalIndexes[row];
								group.ordinalIndexes[row] = offset;
							}
							else if (offset > 0)
							{
								group.ordinalIndexes = new int[dataCursor.getRowCount()];
								group.ordinalIndexes[row] = offset;
							}
						}
						row++;
					}
				}
				int rowCount = dataCursor.getRowCount();
				dataCursor.SetRowCounter(0);
				while (true)
				{
					int groupLevel = dataCursor.GetColumnCount();
					// When the column count minus one is below the row source's current index, the
					// header level is read as a signed byte from that cell flag; otherwise it is
					// 1.
					int headerLevel = ((groupLevel - 1 < dataCursor.GetRowSource().GetCurrentIndex()) ? ((sbyte)dataCursor.GetRowSource().GetCellFlag(dataCursor.GetColumnCount() - 1)) : 1);
					bool rendered = false;
					while (!rendered)
					{
						try
						{
							// A positive header level advances the row counter and refreshes group
							// headers from baseIndex plus headerLevel minus one.
							if (headerLevel > 0)
							{
								dataCursor.SetRowCounter(dataCursor.GetRowIndexBase() + 1);
								RefreshGroupHeaders(baseIndex + headerLevel - 1);
							}
							ProcessCurrentSection();
							int footerLevel = ((dataCursor.GetColumnCount() >= dataCursor.GetRowSource().GetCurrentIndex()) ? 1 : ((sbyte)dataCursor.GetRowSource().GetCellFlag(dataCursor.GetColumnCount())));
							if (footerLevel > 0)
							{
								ProcessGroupFooters(baseIndex + footerLevel - 1);
							}
							rendered = true;
						}
						catch (cytanor.report.renderer.@base.RenderErrorException)
						{
							// On a render error the row is retried with the header level set to
							// bodyEnd minus baseIndex plus one. The loop repeats until an attempt
							// finishes without this exception.
							headerLevel = bodyEnd - baseIndex + 1;
						}
						// Progress is reported after each attempt. For example, a group level of
						// 50 with 99 rows gives 50/100 = 0.5.
						layoutState.SetState(cytanor.report.renderer.@base.RenderPhase.RenderingStage, (float)groupLevel / (float)(rowCount + 1));
					}
					// The body runs once before next() is consulted, and the loop stops when
					// next() returns false.
					if (!dataCursor.GetRowSource().next())
					{
						break;
					}
				}
				isAtEnd = true;
				if (hasGroupTree() && !getEngine().isDrillDownEngine())
				{
					elementStore.FinishGroup(0, printWidth, getReportProperties().getPaperHeight());
				}
				else if (elementStore.getLength() == 1 && elementStore.IsInvalid(0))
				{
					elementStore.StartGroup(0, 0, 0, 0);
					elementStore.FinishGroup(0, 0, 0);
				}
			}
			catch (System.Exception ex)
			{
				java.lang.OutOfMemoryError outOfMemory = ByteCodeHelper.MapException<java.lang.OutOfMemoryError>(ex, ByteCodeHelper.MapFlags.None);
				if (outOfMemory == null)
				{
					throw;
				}
				throw ReportExceptionFactory.createReportExceptionWithCauseOutOfMemoryError("mainLoop:" + subreportId, outOfMemory);
			}
		}

		/// <summary>
		/// Renders pageFooterBand for the current position and moves layoutIndex forward by one.
		/// </summary>
		private void ProcessCurrentSection()
		{
			RenderArea(pageFooterBand);
			layoutIndex++;
		}

		private void InitializeRendering()
		{
			InitializeFieldEntries();
			groupEntries = new cytanor.report.renderer.@base.GroupBands[GetGroups().Length];
			int i = 0;
			while (i < groupEntries.Length)
			{
				Group group = GetGroups()[i];
				if (group != null)
				{
					if (CanMergeRows())
					{
						RenderGroupBands(group);
					}
					cytanor.report.renderer.@base.GroupBands bands = new cytanor.report.renderer.@base.GroupBands(group);
					groupEntries[i] = bands;
					// The area pair type picks the band fields. Type 24 fills detailBand and
					// currentBand, 27 fills pageLayout and pageHeaderBand, and 33 fills
					// pageFooterBand alone.
					switch (group.getAreaPairType())
					{
					case 24:
						detailBand = bands.GetHeader();
						currentBand = bands.GetFooter();
						break;
					case 27:
						pageLayout = bands.GetHeader();
						pageHeaderBand = bands.GetFooter();
						break;
					case 33:
						pageFooterBand = bands.GetHeader();
						break;
					}
				}
				i++;
			}
			java.util.ArrayList arrayList = new java.util.ArrayList();
			if (detailBand != null)
			{
				detailBand.AddSectionsTo(arrayList);
				currentBand.AddSectionsTo(arrayList);
			}
			pageLayout.AddSectionsTo(arrayList);
			pageHeaderBand.AddSectionsTo(arrayList);
			// Group headers and then group footers are added from firstGroup up to, but not
			// including, the last entry. With five entries and no shift, that is headers 1 to 3
			// followed by footers 1 to 3.
			int firstGroup = (IsGroupIndexShifted() ? 2 : 1);
			int headerIndex = firstGroup;
			while (headerIndex < groupEntries.Length - 1)
			{
				groupEntries[headerIndex].GetHeader().AddSectionsTo(arrayList);
				headerIndex++;
			}
			int footerIndex = firstGroup;
			while (footerIndex < groupEntries.Length - 1)
			{
				groupEntries[footerIndex].GetFooter().AddSectionsTo(arrayList);
				footerIndex++;
			}
			pageFooterBand.AddSectionsTo(arrayList);
			renderSections = (cytanor.report.renderer.@base.SectionRenderer[])arrayList.toArray(new cytanor.report.renderer.@base.SectionRenderer[arrayList.size()]);
			cacheState = new cytanor.report.renderer.@base.PointTracker(groupEntries);
			graphicsTarget = new cytanor.report.renderer.@base.CompositeRegion();
			collapseEmpty = ((java.lang.Integer)compatibilityLevelSetting.get()).intValue() >= 8;
			java.util.ArrayList sections = GetSections();
			int sectionIndex = 0;
			int size = sections.size();
			while (sectionIndex < size)
			{
				Section section = (Section)sections.get(sectionIndex);
				java.util.List list = section.GetElementList();
				int elementIndex = 0;
				int elementCount = list.size();
				while (elementIndex < elementCount)
				{
					Element element = (Element)list.get(elementIndex);
					// Type 35 text with no paragraphs gets one empty paragraph before it is
					// normalized. Types 37 and 38 lines without an end section end in their own
					// section.
					switch (element.type)
					{
					case 35:
					{
						Text text = (Text)element;
						if (text.paragraphs.Length == 0)
						{
							text.addParagraph().addTextPart("");
						}
						text.normalize(IsMainReport());
						break;
					}
					case 37:
					case 38:
					{
						AbstractLineElement abstractLineElement = (AbstractLineElement)element;
						if (abstractLineElement.getEndSection() == null)
						{
							abstractLineElement.setEndSection(section);
						}
						break;
					}
					case 49:
					{
						CrossTab crossTab = (CrossTab)element;
						CrossTabDescriptionSection descriptionSection = crossTab.getDescriptionSection();
						Element[] elements = descriptionSection.getElements();
						int k = 0;
						while (k < elements.Length)
						{
							// Cross-tab description elements, and line end points, are made
							// relative to the cross-tab origin. For example, X 1500 inside a
							// cross-tab at X 1000 becomes 500.
							elements[k].XPosition -= crossTab.XPosition;
							elements[k].YPosition -= crossTab.YPosition;
							if (elements[k] is AbstractLineElement)
							{
								AbstractLineElement line = (AbstractLineElement)elements[k];
								line.setX2(line.getX2() - crossTab.XPosition);
								line.setY2(line.getY2() - crossTab.YPosition);
							}
							k++;
						}
						crossTab.GetChangeHandler().setEnabled(false);
						break;
					}
					}
					elementIndex++;
				}
				sectionIndex++;
			}
			renderState = new cytanor.report.renderer.@base.LineRenderState();
			currentLayout = new ElementCollection();
			isPagingEnabled = IsContinuousMode();
			pageLimit = 1;
			// Each subreport runs its OnInitialize hook and then the same initialization
			// recursively.
			if (subReports != null)
			{
				int subIndex = 0;
				while (subIndex < subReports.size())
				{
					ReportRendererBase subreport = (ReportRendererBase)subReports.get(subIndex);
					subreport.OnInitialize();
					subreport.InitializeRendering();
					subIndex++;
				}
			}
		}

		/// <summary>
		/// Replaces the listener list; a CurrencySuppressionCollector is added only when rows can
		/// be merged.
		/// </summary>
		private void InitializeFieldEntries()
		{
			sectionListeners = new java.util.ArrayList();
			if (CanMergeRows())
			{
				sectionListeners.add(new cytanor.report.renderer.@base.CurrencySuppressionCollector(this, getFields()));
			}
		}

		/// <summary>
		/// Empty hook that InitializeRendering calls on each subreport before setting it up.
		/// </summary>
		protected internal virtual void OnInitialize()
		{
		}

		/// <summary>
		/// Leaves the report untouched when no resource bundle is found. Paragraph mode is used
		/// only if translations exist and ask for it, and the right-to-left layout is applied after
		/// translating.
		/// </summary>
		private void ApplyTranslations()
		{
			cytanor.report.translation.Translations translations = getTranslations();
			java.util.ResourceBundle rbForReport = ReportRuntimeSupport.GetResourceBundle(this);
			if (rbForReport == null)
			{
				return;
			}
			bool useParagraph = translations != null && translations.isUseParagraph();
			new cytanor.report.translation.Translator(getEngine()).translate(rbForReport, useParagraph);
			ApplyRightToLeftLayout(rbForReport);
		}

		/// <summary>
		/// Returns true when the compatibility level is 10 or higher.
		/// </summary>
		public static bool HasFeatureLevel10()
		{
			return ((java.lang.Integer)compatibilityLevelSetting.get()).intValue() >= 10;
		}

		/// <summary>
		/// Builds the watermark band on first call and returns the cached sectionBand afterwards.
		/// Rotated texts 250 wide are placed every 2100 units from x 1050 while they still fit.
		/// With a paper width of 12000, texts start at 1050, 3150, 5250, 7350, 9450 and 11550.
		/// </summary>
		public virtual cytanor.report.renderer.@base.AreaBand GetWatermark()
		{
			if (sectionBand == null)
			{
				Area area = new Area(26, this);
				Section section = area.addSection();
				int x = 1050;
				while (x + 250 < getReportProperties().getPaperWidth())
				{
					Text text = section.addText(x, 0, 250, 2100);
					text.setTextRotation(90);
					Paragraph paragraph = text.addParagraph();
					TextPart textPart = paragraph.addTextPart(cytanor.report.config.LicenseKeyInfo.getCurrent().getWaterMark());
					paragraph.setHorAlign(2);
					// Each text gets a random 24-bit color with the top byte set to 0x7F.
					textPart.setFontColor(random.nextInt(16777216) | 0x7F000000);
					textPart.setFontName("sansserif");
					x += 2100;
				}
				sectionBand = new cytanor.report.renderer.@base.AreaBand(pageLayout.GetOwner(), area);
			}
			return sectionBand;
		}
	}
}
