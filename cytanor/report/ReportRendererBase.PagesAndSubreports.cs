/*
 * Places embedded subreports inside a parent report's layout and lays out the sections of page
 * bands. RenderSubreport finds the subreport's renderer by id and passes linked field values into
 * its prompts, or builds a hyperlink for on-demand subreports. It then prepares the subreport's
 * rows, runs it on a worker thread, and takes one page of output per call. NeedsRefresh and
 * SavedIndex on the Subreport carry progress between calls, so a subreport can continue across
 * parent pages. The sub-renderer object is the monitor for the wait/notify handshake with that
 * thread. RenderPage advances currentY through a band's sections, and RenderPageSections either
 * finishes the pass or queues the band's sections.
 */
using System;
using cytanor.lib.list;
using cytanor.lib.util;
using cytanor.report.database;
using cytanor.report.database.coredata;
using cytanor.report.renderer;
using cytanor.report.renderer.@base;
using cytanor.report.rowsource;
using cytanor.report.util;
using cytanor.thread;
using IKVM.Runtime;

namespace cytanor.report
{
	public abstract partial class ReportRendererBase : ReportBase, IRowSourceHolder, cytanor.report.layout.ILayoutRenderer, ITextLayoutProvider, java.lang.Runnable
	{
		/// <summary>
		/// Returns the vertical space the subreport uses in the parent, or 0 when nothing was drawn
		/// or drawing was deferred; i is the height still available.
		/// </summary>
		internal int RenderSubreport(Subreport s, int i)
		{
			this.SetCurrentElement(s);
			int subreportIndex = 0;
			// Captured before any change: true means this call continues a subreport that was
			// split or deferred, which decides between a fresh run and resuming the running one.
			bool wasPending = s.NeedsRefresh;
			ReportRendererBase subRenderer = null;
			// The first renderer whose subreportId matches is used, and its list position j
			// becomes the index written into on-demand hyperlinks.
			for (int j = 0; j < this.subReports.size(); j++)
			{
				ReportRendererBase candidate = (ReportRendererBase)this.subReports.get(j);
				if (candidate.subreportId == s.SubreportId)
				{
					subRenderer = candidate;
					subRenderer.currentSubreport = s;
					subRenderer.reportIndex = j;
					subreportIndex = j;
					break;
				}
			}
			// With no matching renderer, the method returns 0 and leaves NeedsRefresh unchanged.
			if (subRenderer == null)
			{
				return 0;
			}
			if (s.SubreportLinks != null)
			{
				if (s.OnDemand)
				{
					if (s.OnDemandLinkLabelFormula != null)
					{
						// Java exceptions raised while evaluating the formula are logged and
						// ignored, and any other exception is rethrown; the same pattern guards
						// each link assignment below.
						try
						{
							FormulaField formulaField = s.OnDemandLinkLabelFormula;
							s.Label = (string)formulaField.EvaluateForField(null, null);
						}
						catch (Exception ex)
						{
							java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
							if (e == null)
							{
								throw;
							}
							BaseUtils.printStackTrace(e);
						}
					}
					// The label falls back in order: formula result, then the subreport's report
					// title, then the file part of its URL.
					if (s.Label == null)
					{
						s.Label = subRenderer.getSummaryInfo().getReportTitle();
						if (s.Label == null)
						{
							s.Label = subRenderer.reportUrl.getFile();
						}
					}
					// Example: a subreport at list index 2 with one prompt gives
					// "type=0&subreport=2&prompt0=" followed by the encoded default text, and the
					// whole string is encoded again for HyperlinkUrl.
					global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
					stringBuilder.append("type=0&subreport=");
					stringBuilder.append(subreportIndex);
					for (int k = 0; k < s.SubreportLinks.Length; k++)
					{
						SubreportLink subreportLink = s.SubreportLinks[k];
						try
						{
							PromptField promptField = subreportLink.getPromptField();
							promptField.value = this.dataCursor.GetFieldValue(false, subreportLink.MainField);
						}
						catch (Exception ex)
						{
							java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
							if (e == null)
							{
								throw;
							}
							BaseUtils.printStackTrace(e);
						}
					}
					if (subRenderer.GetPromptFields() != null)
					{
						for (int l = 0; l < subRenderer.GetPromptFields().Length; l++)
						{
							PromptField promptField2 = subRenderer.GetPromptFields()[l];
							string @params = PromptUtils.defaultPrompt(promptField2.getValue(), promptField2.valueType);
							string value = EncodingFunctions.encodeUrlParameter(@params);
							stringBuilder.append("&prompt").append(l).append('=').append(value);
						}
					}
					s.HyperlinkUrl = EncodingFunctions.encodeUrlParameter(stringBuilder.toString());
					this.RenderSubreport(subRenderer, s, s.getHeight(), false, null);
					// On-demand subreports are drawn at their fixed frame height, and the result
					// is their bottom edge plus the border width.
					return s.YPosition + s.getHeight() + BorderFormulas.GetBorderDisplayWidth(s);
				}
				// Zero margins make the subreport's page fill the frame exactly.
				subRenderer.getReportProperties().setMarginTop(0);
				subRenderer.getReportProperties().setMarginRight(0);
				subRenderer.getReportProperties().setMarginLeft(0);
				subRenderer.getReportProperties().setMarginBottom(0);
				Engine.LinkSubreportFormula(s);
				if (subRenderer.GetPromptFields() != null)
				{
					// Starts with every prompt of the subreport; each prompt field filled from a
					// link is removed, so LinkPromptValues only gets the rest.
					global::java.util.ArrayList list = new global::java.util.ArrayList(subRenderer.GetPromptFields().Length);
					for (int m = 0; m < subRenderer.GetPromptFields().Length; m++)
					{
						list.@add(subRenderer.GetPromptFields()[m]);
					}
					if (BaseUtils.isDebug())
					{
						BaseUtils.debug("pass " + s.SubreportLinks.Length + " prompts to " + subRenderer.getSummaryInfo().getReportTitle());
					}
					for (int n = 0; n < s.SubreportLinks.Length; n++)
					{
						SubreportLink subreportLink2 = s.SubreportLinks[n];
						try
						{
							PromptField promptField3 = subreportLink2.getPromptField();
							promptField3.value = this.dataCursor.GetFieldValue(false, subreportLink2.MainField);
							promptField3.valueSet = true;
							list.@remove(promptField3);
							if (BaseUtils.isDebug())
							{
								BaseUtils.debug("pass prompt: " + promptField3.getName() + "=" + subreportLink2.MainField.getName());
							}
						}
						catch (Exception ex)
						{
							java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
							if (e == null)
							{
								throw;
							}
							BaseUtils.printStackTrace(e);
						}
					}
					this.LinkPromptValues(subRenderer, s, list);
				}
			}
			// With no room left, the subreport is marked pending with SavedIndex -1, so the next
			// call sees wasPending with SavedIndex <= 0 and starts a fresh run.
			if (i <= 0)
			{
				s.NeedsRefresh = true;
				s.SavedIndex = -1;
				return 0;
			}
			// A growable subreport paginates to the space left in the parent; otherwise it is
			// confined to its frame height.
			bool canGrow = GeneralPropertyFormulas.CanGrow(s);
			if (canGrow)
			{
				subRenderer.getReportProperties().setPaperHeight(i);
			}
			else
			{
				subRenderer.getReportProperties().setPaperHeight(s.getHeight());
			}
			subRenderer.ComputeWidths();
			this.SetSubreportOffsets(subRenderer, s);
			// Holding the sub-renderer's monitor is required for the wait and notify calls below.
			lock (subRenderer)
			{
				if (!wasPending || s.SavedIndex <= 0)
				{
					if (!subRenderer.isFinished() && subRenderer.documentOutput != null)
					{
						subRenderer.WaitUntilFinished();
					}
					subRenderer.documentOutput = null;
					subRenderer.SetPainting(false);
					ReportRowProcessor rowProcessor = subRenderer.GetDataSource();
					try
					{
						try
						{
							DatabaseTables database = subRenderer.GetDatabaseTables();
							Datasource datasource = database.getDatasource(0);
							bool filtered = false;
							rowProcessor.SetSelectionActive(false);
							rowProcessor.ResetFormulaFields();
							// Errors stored earlier are rethrown here so they reach the outer
							// catch, which logs them and draws the frame empty.
							if (pendingException != null)
							{
								throw pendingException;
							}
							if (subRenderer.pendingException != null)
							{
								throw subRenderer.pendingException;
							}
							DataFactory dataFactory = datasource.getDataFactory();
							bool dataLoaded = false;
							// Rows come from one of three sources: a per-instance fetch through a
							// non-JDBC factory, a reload when re-execution is wanted and the
							// renderer is idle, or the existing rows wrapped in a filter; filtered
							// tells SortRows which case applied.
							if (!DatabaseUtils.useJdbcDriver(dataFactory) && dataFactory.getReportDataPerInstance())
							{
								DatabaseUtils.getReportData(dataFactory, subRenderer.getEngine(), datasource.getDataSourceConfigurationName());
							}
							else if (dataFactory.getReportDataPerInstance() && !subRenderer.isBusy && subRenderer.ShouldReexecute())
							{
								rowProcessor.LoadReportData(database, datasource);
								dataLoaded = true;
							}
							else
							{
								if (rowProcessor.GetFields() == null)
								{
									rowProcessor.SetFields(new global::java.util.ArrayList());
								}
								rowProcessor.SetRowSource(FilteredRowSource.Wrap(rowProcessor.GetRowSource2(), rowProcessor));
								filtered = true;
							}
							subRenderer.ReleaseRenderers();
							this.SetFormulaFields(subRenderer.formulaFields, 1);
							subRenderer.GetFormulaContext().RegisterDefaultContext();
							rowProcessor.ClearSummaryFlags();
							rowProcessor.ResetSummaries();
							try
							{
								rowProcessor.SortRows(filtered);
								// When rows were not freshly loaded, the two row sources are
								// swapped while table definitions are saved, then restored.
								if (!dataLoaded && CoreDirectory.GetLogDataEnabled())
								{
									IRowSource rowSource = rowProcessor.GetRowSource2();
									rowProcessor.SetRowSource2(rowProcessor.GetRowSource());
									DatabaseCore.SaveTableDefinitions(subRenderer);
									rowProcessor.SetRowSource2(rowSource);
								}
								rowProcessor.RunSummaries();
								if (rowProcessor.IsCached())
								{
									rowProcessor.SortRows(true);
									rowProcessor.RunSummaries();
								}
								rowProcessor.ApplyGroupSelection(subRenderer.GetSecondaryFormula());
							}
							catch (RowSourceException)
							{
								BaseUtils.error("Data fetching procedure was broken because the engine was stopped.");
								subRenderer.waitRequested = true;
								this.OnSubreportRendered(subRenderer, s);
								s.NeedsRefresh = false;
								return 0;
							}
							rowProcessor.SetSelectionActive(true);
							if (subRenderer.getReportProperties().isSuppressIfNoRows() && rowProcessor.getRowCount() == 0)
							{
								BaseUtils.info("SKIP SUBREPORT: " + subRenderer.getSummaryInfo().getReportTitle());
								this.OnSubreportRendered(subRenderer, s);
								s.NeedsRefresh = false;
								return 0;
							}
							subRenderer.getReportProperties().setPaperWidth(s.getWidth());
							// SavedIndex 0 marks the first page; the caller then blocks on the
							// renderer's monitor until it is notified.
							s.SavedIndex = 0;
							ThreadPool.DEFAULT.startSubThread(subRenderer, new RenderSession(subRenderer));
							try
							{
								java.lang.Object.instancehelper_wait(subRenderer);
							}
							catch (java.lang.InterruptedException)
							{
							}
						}
						catch (Exception ex)
						{
							java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
							if (e == null)
							{
								throw;
							}
							string title = subRenderer.getSummaryInfo().getReportTitle();
							if (title != null && title.Length > 0)
							{
								BaseUtils.info("Unable to execute sub-report: '" + title + "'");
							}
							else
							{
								BaseUtils.info("Unable to execute sub-report");
							}
							BaseUtils.printStackTrace(e);
							this.RenderSubreport(subRenderer, s, s.getHeight(), false, null);
							s.NeedsRefresh = false;
							return 0;
						}
					}
					finally
					{
						// Runs on every exit path, including the early returns, so row selection
						// is left active.
						rowProcessor.SetSelectionActive(true);
					}
				}
				else
				{
					// Continuing a run requires existing output; an unfinished renderer is
					// notified to continue and the caller waits again.
					if (subRenderer.documentOutput == null)
					{
						throw new java.lang.RuntimeException("Internal error, pages is null for " + subRenderer);
					}
					if (!subRenderer.isFinished())
					{
						java.lang.Object.instancehelper_notify(subRenderer);
						try
						{
							java.lang.Object.instancehelper_wait(subRenderer);
						}
						catch (java.lang.InterruptedException)
						{
						}
					}
				}
			}
			if (subRenderer.waitRequested)
			{
				this.OnSubreportRendered(subRenderer, s);
				s.NeedsRefresh = false;
				return 0;
			}
			// Only growable subreports can continue. Example: with 3 pages of output and
			// SavedIndex 1, 3-1=2 > 1 gives true; with SavedIndex 2 it gives false unless the
			// renderer is still running.
			bool hasMorePages = canGrow && (!subRenderer.isFinished() || subRenderer.documentOutput.getPageCount() - 1 > s.SavedIndex);
			int height;
			byte[] pageData;
			try
			{
				IntList pageHeights = subRenderer.pageBreaks;
				// The post-increment reads the break height at the old SavedIndex, while
				// getPageData receives the incremented value; starting at 0, that is height entry
				// 0 and page data 1.
				int pageHeight = pageHeights.elementAt(s.SavedIndex++);
				// A blank final page is dropped when the subreport is set to be suppressed if
				// blank.
				if (pageHeight == 0 && !hasMorePages && s.isSuppressIfBlank())
				{
					this.OnSubreportRendered(subRenderer, s);
					s.NeedsRefresh = false;
					return 0;
				}
				// The drawn height is never smaller than the frame height.
				height = Math.Max(pageHeight, s.getHeight());
				pageData = subRenderer.getPageData(s.SavedIndex);
			}
			catch (Exception ex)
			{
				Exception e = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (BaseUtils.isDebug() && !(e is java.lang.ArrayIndexOutOfBoundsException))
				{
					BaseUtils.debug(e);
				}
				this.OnSubreportRendered(subRenderer, s);
				s.NeedsRefresh = false;
				return 0;
			}
			// On a first attempt whose content would continue, keep-together defers the whole
			// subreport by resetting it to pending with SavedIndex -1.
			if (hasMorePages && !wasPending && this.currentY > this.pageNumber && s.EvaluateKeepTogether(this))
			{
				s.NeedsRefresh = true;
				s.SavedIndex = -1;
				this.OnSubreportRendered(subRenderer, s);
				return 0;
			}
			this.RenderSubreport(subRenderer, s, height, wasPending, pageData);
			// NeedsRefresh still holds its earlier value here, so the Y offset is added only when
			// it is false.
			if (!s.NeedsRefresh && height > 0)
			{
				height += s.YPosition;
			}
			// A true value makes the parent call again on the next page to draw the following
			// page.
			s.NeedsRefresh = hasMorePages;
			return height + BorderFormulas.GetBorderDisplayWidth(s);
		}

		/// <summary>
		/// Hook called before rendering a group node; it does nothing unless overridden.
		/// </summary>
		protected internal virtual void OnBeginRender(GroupNode2 node)
		{
		}

		/// <summary>
		/// For unlinked prompts that name a stored procedure parameter, the value is copied from
		/// the main report's prompt with the same name, ignoring case. Otherwise it comes from the
		/// link at the same position i. That i counts the reduced list, not the original prompt
		/// order.
		/// </summary>
		private void LinkPromptValues(ReportRendererBase subRenderer, Subreport s, java.util.ArrayList prompts)
		{
			for (int i = 0; i < prompts.size(); i++)
			{
				PromptField promptField = (PromptField)prompts.get(i);
				if (promptField.storedProcParameterName != null)
				{
					bool linked = false;
					for (int j = 0; this.GetPromptFields() != null && j < this.GetPromptFields().Length; j++)
					{
						if (java.lang.String.instancehelper_equalsIgnoreCase(this.GetPromptFields()[j].name, promptField.name))
						{
							linked = true;
							promptField.value = this.GetPromptFields()[j].value;
							BaseUtils.info("linking prompt value " + this.GetPromptFields()[j].value + " from main report prompt field >" + this.GetPromptFields()[j].name + "< to subreport prompt field >" + this.GetPromptFields()[j].name + "<");
							break;
						}
					}
					if (!linked && s.SubreportLinks != null && i < s.SubreportLinks.Length)
					{
						promptField.value = s.SubreportLinks[i].getPromptField().value;
						BaseUtils.info("linking link value " + promptField.value + " from subreport link nr " + i + " to subreport prompt field >" + promptField.name + "<");
					}
				}
			}
		}

		/// <summary>
		/// Creates the pending list on first use and appends every section of the band, so repeated
		/// calls accumulate.
		/// </summary>
		private void CollectRenderSections(AreaBand band)
		{
			if (this.pendingSections == null)
			{
				this.pendingSections = new global::java.util.ArrayList();
			}
			for (int i = 0; i < band.getSectionCount(); i++)
			{
				SectionRenderer sectionArea = band.GetSection(i);
				this.pendingSections.@add(sectionArea);
			}
		}

		private void RenderPage(AreaBand band, int availableHeight)
		{
			Area area = band.GetArea();
			this.SetFormulaFields(this.formulaFields, 0);
			area.ResetResolvedCache();
			// Indented layouts place group-related area types at the group offset; every other
			// type starts at x 0.
			if (this.isIndentedLayout)
			{
				int type = area.getType();
				if (type == 5 || type == 6 || type == 2)
				{
					this.ComputeGroupOffset();
				}
				else
				{
					this.currentX = 0;
				}
			}
			if (this.IsRegionVisible(area))
			{
				this.SnapToLocation(band);
				bool inColumns = this.IsMultiColumnRegion(area);
				int restoreY = availableHeight;
				bool columnLayout = false;
				bool nested = false;
				// Outside column layout the nested state is saved; it is popped again only if the
				// band consumed no space.
				if (!inColumns)
				{
					nested = this.PushNestedState();
				}
				else
				{
					columnLayout = this.HasColumnLayout();
					if (columnLayout)
					{
						restoreY = this.currentY + this.getReportProperties().XC;
					}
				}
				int startY = this.currentY;
				int startWidth = this.printWidth;
				this.isBreakingPage = false;
				// A single-section area takes the band's bottom-of-page flag directly.
				if (area.Sections.Length == 1)
				{
					area.Sections[0].setAtBottomOfPage(band.IsAtBottomOfPage());
				}
				for (int i = 0; i < band.getSectionCount(); i++)
				{
					SectionRenderer renderer = band.GetSection(i);
					Section section = renderer.GetSection();
					section.XPosition = this.currentX;
					section.YPosition = this.currentY;
					if (this.IsRegionVisible(section))
					{
						int sectionHeight;
						// Type 26 uses its own height. Type 25 followed by an underlay also gets
						// the footer height. All others get the remaining space; for example,
						// availableHeight 500, startY 100 and currentY 160 leave 440.
						if (section.type == 26)
						{
							sectionHeight = section.getHeight();
						}
						else if (section.type == 25 && renderer.IsUnderlayFollowing())
						{
							sectionHeight = this.footerHeight + availableHeight + startY - this.currentY;
						}
						else
						{
							sectionHeight = availableHeight + startY - this.currentY;
						}
						int usedHeight = this.LayoutSection(renderer, sectionHeight, 0, inColumns, columnLayout);
						this.currentY += usedHeight;
						this.OnSectionStarted(section);
					}
					else
					{
						// Invisible sections still pass through RenderSection, and every section
						// is pruned from the current layout afterwards.
						this.RenderSection(renderer);
					}
					this.currentLayout.PruneForSection(renderer);
				}
				// If the band used space or changed the print width, column layouts jump back to
				// restoreY and multi-column regions add the XE gap.
				if (this.currentY != startY || this.printWidth != startWidth)
				{
					if (columnLayout)
					{
						this.currentY = restoreY;
					}
					if (inColumns)
					{
						this.currentY += this.getReportProperties().XE;
						if (this.getReportProperties().labelAcrossThenDown)
						{
							this.LayoutAll(inColumns, false);
						}
					}
				}
				else if (nested)
				{
					this.PopNestedState();
				}
			}
			else
			{
				this.RenderAreaSections(band, true);
			}
			// A band that resets page numbering sets hasPendingEnd.
			if (band.IsResetPageNumber())
			{
				this.hasPendingEnd = true;
			}
		}

		/// <summary>
		/// Does nothing unless a flush is needed. When forced, the first section that is visible or
		/// breaks the page ends the pass; otherwise the band's sections are queued.
		/// </summary>
		private void RenderPageSections(AreaBand band, bool force)
		{
			if (!this.needsFlush)
			{
				return;
			}
			if (force || this.forceSectionBreak)
			{
				for (int i = 0; i < band.getSectionCount(); i++)
				{
					SectionRenderer renderer = band.GetSection(i);
					Section section = renderer.GetSection();
					if (this.IsRegionVisible(section) || renderer.IsNewPageBefore() || renderer.IsNewPageAfter())
					{
						this.FinishPass();
						return;
					}
				}
			}
			this.CollectRenderSections(band);
		}
	}
}
