/*
 * Lays out report sections and maintains group headers, footers and group-tree nodes during a
 * layout pass. RenderSection measures every element of a section against the remaining page
 * height, resumes sections that were cut off on an earlier page, collapses blank sections and
 * flags content that must continue later. The group helpers walk the groupEntries and groupStates
 * arrays, rendering header or footer areas and opening or closing nodes in elementStore.
 * RunLayoutPass drives one full pass and, for a subreport, hands control to the parent renderer
 * through wait and notify. The methods share state: groupTreeMarker, hasPendingEnd, printHeight,
 * skipLastLine, bodyEnd and layoutIndex.
 */
using cytanor.report.config;
using cytanor.report.i18n;
using cytanor.report.renderer;
using cytanor.report.renderer.@base;
using cytanor.report.renderer.crosstab;
using cytanor.shared.utils;
using java.lang;
using java.util;

namespace cytanor.report
{
	public abstract partial class ReportRendererBase : ReportBase, IRowSourceHolder, cytanor.report.layout.ILayoutRenderer, ITextLayoutProvider, Runnable
	{
		/// <summary>
		/// Returns the height the section takes on the current page. offset is how much of the
		/// section was already printed earlier, and available is the space left. A result larger
		/// than available, returned without laying out the elements, tells the caller a page break
		/// is needed; force prevents that early return.
		/// </summary>
		private int RenderSection(SectionRenderer renderer, int available, int offset, bool useColumnWidth, bool force)
		{
			Section section = renderer.GetSection();
			// A section with zero height and no element renderers still runs element processing
			// with height 0 and can request a pending page-number reset.
			if (section.getHeight() == 0 && renderer.GetRendererCount() == 0)
			{
				this.ProcessSectionElements(renderer, 0, false);
				if (renderer.IsResetPageNumber())
				{
					this.hasPendingEnd = true;
				}
				return 0;
			}
			this.GetFormulaContext().AddVariables(this.renderState.FormulaEngine);
			this.currentLayout.ExportState(this.renderState);
			if (this.GetPendingItems() != null)
			{
				this.currentPageIndex = this.GetPendingItems().size();
			}
			int height = 0;
			int lineY2 = 0;
			int elementHeight = 0;
			bool removed = false;
			// Remembers whether the previous pass left content to continue. The flag is then
			// cleared so this pass sets it again only if something still does not fit.
			bool wasSuppressed = renderer.IsSuppressed();
			renderer.SetSuppressed(false);
			this.renderItem = renderer;
			this.ActiveSection = section;
			// Blank suppression applies only when the section starts fresh, at offset 0; blank
			// stays true until some element shows content.
			bool blankSuppressed = offset == 0 && renderer.IsSuppressedIfBlank();
			bool blank = blankSuppressed;
			if (!blankSuppressed)
			{
				// Example: section height 500 and offset 200 leave 300; with 250 available and a
				// break allowed, 300 is returned at once, otherwise the height is clamped to 250.
				height = Math.max(0, section.getHeight() - offset);
				if (height > available)
				{
					if (this.ShouldBreakPage() && !force)
					{
						this.BeginSection(renderer, available);
						this.CloseSection(renderer, true);
						return height;
					}
					height = available;
				}
			}
			if (this.groupTreeMarker >= 0 && section.type != 25 && section.type != 26)
			{
				this.ExtendGroupTree(this.groupTreeMarker);
			}
			this.BeginSection(renderer, available);
			if (offset == 0)
			{
				this.renderCounter = 0;
			}
			bool hasMoreColumns = false;
			for (int index = 0; index < renderer.GetRendererCount(); index++)
			{
				ElementRenderer elementRenderer = renderer.GetRenderer(index);
				Element element = elementRenderer.GetElement();
				int y = element.YPosition;
				if (element is AbstractLineElement)
				{
					lineY2 = ((AbstractLineElement)element).getY2();
				}
				bool isCrossTab = element.type == 49;
				// On a continuation pass, only elements needing refresh or lying at or below the
				// offset are reconsidered.
				if (!wasSuppressed || element.NeedsRefresh || element.YPosition >= offset)
				{
					if (!isCrossTab)
					{
						// KeepOnPage comes from the previous call's hasMoreColumns (set near the
						// end of this method). While it holds, elements other than crosstabs are
						// skipped and the section stays suppressed.
						if (renderer.KeepOnPage())
						{
							renderer.SetSuppressed(true);
							continue;
						}
						if (offset > 0)
						{
							// Shifts the element up by the printed offset but never above its top
							// border width. With offset 200 and top border 10, Y 300 becomes 100
							// and Y 150 becomes 10. Design positions are restored after each
							// element.
							int top = BorderFormulas.GetTopBorderWidth((BorderProperties)element);
							element.YPosition = Math.max(top, element.YPosition - offset);
							if (element is AbstractLineElement)
							{
								((AbstractLineElement)element).setY2(Math.max(top, lineY2 - offset));
							}
						}
					}
					if (!GeneralPropertyFormulas.IsSuppressed(element) && element.XPosition < section.width && (!blankSuppressed || renderer.HasRenderedElements()))
					{
						// An element starting below the available space is deferred: the section
						// is marked suppressed so it continues on the next page, and it counts as
						// non-blank if ShouldRenderElement says so.
						if (element.YPosition >= available)
						{
							height = Math.max(height, available);
							renderer.SetSuppressed(true);
							if (blank)
							{
								blank = this.ShouldRenderElement(element);
							}
						}
						else if (element.type == 42 && this.recordCount > element.getHeight() && element.YPosition + element.getHeight() > available && element.YPosition > 0)
						{
							element.NeedsRefresh = true;
							renderer.SetSuppressed(true);
						}
						else
						{
							switch (element.getType())
							{
							case 35:
							{
								int border = BorderFormulas.GetBorderDisplayWidth((BorderProperties)element);
								try
								{
									// Text is measured against the room below its top edge minus
									// the border. If a formula fails, the designed bottom plus the
									// border is used instead.
									elementHeight = this.MeasureText((TextRenderer)elementRenderer, available - element.YPosition - border);
								}
								catch (FormulaEvalException)
								{
									elementHeight = element.YPosition + element.getHeight() + border;
								}
								if (blank && elementHeight > 0)
								{
									// A non-empty text element keeps the section blank only if
									// AllFieldsEvaluate holds for it.
									blank = this.AllFieldsEvaluate((Text)element);
								}
								break;
							}
							case 36:
							{
								int border = BorderFormulas.GetBorderDisplayWidth((BorderProperties)element);
								try
								{
									elementHeight = this.MeasureFieldElement((FieldFormatter)elementRenderer, available - element.YPosition - border);
								}
								catch (FormulaEvalException)
								{
									elementHeight = element.YPosition + element.getHeight() + border;
								}
								if (elementHeight > 0)
								{
									blank = false;
								}
								break;
							}
							case 37:
							case 38:
							{
								AbstractLineElement line = (AbstractLineElement)element;
								line.NeedsRefresh = false;
								// A line that ends in this section and does not extend to the
								// bottom is drawn now. Otherwise its start position is stored in
								// the layout state, but only the first time, while the start index
								// is still negative.
								if ((section == line.getEndSection() || line.getEndSection() == null) && !line.isExtendToBottomOfSectionWhenPrinting())
								{
									if (line.type == 37)
									{
										this.DrawLineOffset(section.YPosition, (Line)element);
									}
									else
									{
										this.DrawLineElementOffset(section.YPosition, line);
										if (HasFeatureLevel10())
										{
											// Under feature level 10, the drop shadow adds 75 to
											// the line's measured height.
											elementHeight = line.getY2() + (BorderFormulas.GetDropShadow(line) ? 75 : 0);
										}
									}
								}
								else
								{
									LineElementState state = this.currentLayout.GetOrAddElement(line);
									if (state.GetStartIndex() < 0)
									{
										state.SetStartIndex(section.YPosition + element.YPosition);
									}
								}
								break;
							}
							case 42:
								element.NeedsRefresh = false;
								elementHeight = this.MeasureChart((Chart2)element);
								blank = false;
								break;
							case 46:
								element.NeedsRefresh = false;
								elementHeight = this.MeasureElement((PictureElementState)elementRenderer, available - element.YPosition - BorderFormulas.GetBorderDisplayWidth((BorderProperties)element));
								if (elementHeight > 0)
								{
									blank = false;
								}
								break;
							case 39:
								elementHeight = this.RenderSubreport((Subreport)element, available - element.YPosition - BorderFormulas.GetBorderDisplayWidth((BorderProperties)element));
								if (elementHeight > 0)
								{
									blank = false;
								}
								break;
							case 48:
								elementHeight = this.ArrangeContent((PictureElementState)elementRenderer, available - element.YPosition - BorderFormulas.GetBorderDisplayWidth((BorderProperties)element));
								if (elementHeight > 0)
								{
									blank = false;
								}
								break;
							case 49:
							{
								cytanor.report.renderer.@base.CrossTabRenderer crossTab = (cytanor.report.renderer.@base.CrossTabRenderer)elementRenderer;
								elementHeight = this.ComputeHeight(crossTab, available - element.YPosition);
								CrossTabTableBuilder builder = crossTab.GetCrossTabCellRenderer();
								if (builder != null)
								{
									// A crosstab with columns still to come keeps the section on
									// the page for another pass.
									hasMoreColumns = !builder.HasNoNextColumn();
								}
								blank = false;
								break;
							}
							case 68:
							{
								int top = element.YPosition + BorderFormulas.GetBorderDisplayWidth((BorderProperties)element);
								this.PaintJavaBean((JavaBean)element, available - top);
								// Height is the element's top plus border plus its designed
								// height, whatever the painting produced.
								elementHeight = top + element.getHeight();
								blank = false;
								break;
							}
							case 70:
								elementHeight = this.MeasureBlock(elementRenderer);
								break;
							case 71:
								elementHeight = this.GetContentHeight(elementRenderer);
								break;
							case 72:
								elementHeight = this.MeasureSpacer((InteractiveSortRenderer)elementRenderer);
								break;
							default:
								throw new IllegalStateException("Unknown elment type: " + element.getType());
							}
							if (elementHeight > height)
							{
								height = elementHeight;
							}
							// A measuring call that left NeedsRefresh set means the element
							// continues, so the section stays suppressed and is not blank.
							if (element.NeedsRefresh)
							{
								renderer.SetSuppressed(true);
								blank = false;
							}
						}
					}
					else if (element.type == 36 && element.getField().type == 13)
					{
						try
						{
							this.GetDataSource().GetFieldValue(false, element.getField());
						}
						catch (FormulaEvalException ex)
						{
							this.GetPendingItems().remove(ex);
						}
					}
				}
				// Restores design coordinates so offset shifts do not build up across passes.
				element.YPosition = y;
				if (element is AbstractLineElement)
				{
					((AbstractLineElement)element).setY2(lineY2);
				}
			}
			renderer.SetKeepOnPage(hasMoreColumns);
			// Sections of type 25 or 26 never carry over: suppression and every element's refresh
			// flag are cleared.
			if (renderer.IsSuppressed() && (section.type == 25 || section.type == 26))
			{
				renderer.SetSuppressed(false);
				for (int index = 0; index < renderer.GetRendererCount(); index++)
				{
					renderer.GetRenderer(index).GetElement().NeedsRefresh = false;
				}
			}
			if (blank)
			{
				renderer.SetSuppressed(false);
				height = 0;
			}
			// Partly measured content still fills the rest of the designed height unless this is a
			// continuation or something was deferred. Example: section 400, offset 0, measured 120
			// gives 400.
			if (height > 0 && height < section.getHeight() - offset && !wasSuppressed && !renderer.IsSuppressed())
			{
				height = section.getHeight() - offset;
			}
			if (height > available && !this.ShouldBreakPage())
			{
				height = available;
			}
			// Zero available space still lets a zero-height section be arranged, so its elements
			// get processed.
			if ((available == 0 || height > 0) && !blank)
			{
				int width;
				if (this.IsMainReport())
				{
					width = section.width;
				}
				else if (useColumnWidth)
				{
					width = this.columnWidth;
				}
				else
				{
					width = this.ColumnX;
				}
				this.ArrangeSection(renderer, width, height);
				if (this.groupTreeMarker >= 0 && section.type != 25 && section.type != 26)
				{
					this.groupTreeMarker = -1;
				}
			}
			else
			{
				this.currentLayout.RemoveExtendToBottom(renderer);
				this.CloseSection(renderer, false);
				removed = true;
			}
			this.ProcessSectionElements(renderer, height, removed);
			if (height == 0)
			{
				// A section that collapsed to zero pulls back the stored start of every line
				// element it owns to the section's top.
				Iterator states = this.currentLayout.IterateAll();
				while (states.hasNext())
				{
					LineElementState state = (LineElementState)states.next();
					AbstractLineElement line = state.GetLineElement();
					if (line.ParentSection == section && state.GetStartIndex() > section.YPosition)
					{
						state.SetStartIndex(section.YPosition);
					}
				}
			}
			if (!removed)
			{
				this.FinishSection(renderer, height);
			}
			if (renderer.IsVisible() && renderer.IsResetPageNumber())
			{
				// A page-number reset on an empty continuation assigns page indexes at once;
				// otherwise it is deferred through hasPendingEnd.
				if (height == 0 && offset > 0)
				{
					this.AssignPageIndexes(this.printWidth - 1);
				}
				else
				{
					this.hasPendingEnd = true;
				}
			}
			return height;
		}

		/// <summary>
		/// Opens group-tree nodes from the store's current write position up to and including
		/// index, each placed at currentY plus the top margin. Nothing happens if the write
		/// position is already past index.
		/// </summary>
		internal void ExtendGroupTree(int index)
		{
			int page = this.elementStore.GetWritePosition();
			while (page <= index)
			{
				this.elementStore.StartGroup(page, this.printWidth, this.currentY + base.getReportProperties().getMarginTop(), this.recordCount + base.getReportProperties().getMarginTop());
				this.OnBeginRender(this.elementStore.GetNode(page));
				page++;
			}
		}

		/// <summary>
		/// Returns 1 on the first row. Otherwise counts columns backward from the last one until a
		/// cell flag, read as a signed byte, is non-zero and at most level + 1. Example: level 0
		/// with flags [0,1,0,0] counts index 3, index 2 and index 1, giving 3.
		/// </summary>
		private int CountOrphanLines(int level)
		{
			int count = 0;
			level++;
			if (this.dataCursor.GetRowSource().GetCurrentIndex() == 0)
			{
				return 1;
			}
			int index = this.dataCursor.GetColumnCount() - 1;
			while (index >= 0)
			{
				int value = (int)(sbyte)this.dataCursor.GetRowSource().GetCellFlag(index);
				if (value != 0 && value <= level)
				{
					break;
				}
				count++;
				index--;
			}
			return count;
		}

		/// <summary>
		/// From level up to the second-to-last group, re-renders each header of a group that has a
		/// field. The next group's bands are completed first, and IsUnderlined is off only while
		/// the header renders. bodyEnd follows the loop.
		/// </summary>
		private void RefreshGroupHeaders(int level)
		{
			int last = this.GetGroups().Length - 1;
			int i = level;
			while (i < last)
			{
				GroupBands bands = this.groupEntries[i];
				Group group = bands.GetGroup();
				this.currentGroup = group;
				if (group.getField() != null && group.Header != null)
				{
					LineRenderState state = this.groupStates[i];
					this.CaptureState(state);
					state.IsUnderlined = false;
					this.groupEntries[i + 1].CompleteBands();
					this.RenderArea(bands.GetHeader());
					state.IsUnderlined = true;
					if (this.hasGroupTree())
					{
						this.groupLevel++;
					}
				}
				this.bodyEnd = i + 1;
				i++;
			}
		}

		/// <summary>
		/// Walks groups from the second-to-last down to level. The index is decremented before use,
		/// so group level + 1 and above are handled. Each footer of a group with a field is
		/// rendered, and the group-tree node stored in that group's LineSpacing is closed when it
		/// is still within the store.
		/// </summary>
		private void ProcessGroupFooters(int level)
		{
			int index = this.GetGroups().Length - 1;
			while (index > level)
			{
				index--;
				GroupBands bands = this.groupEntries[index];
				Group group = bands.GetGroup();
				this.currentGroup = group;
				if (group.getField() != null && group.Footer != null)
				{
					if (group.repeatGroupHeader && !group.repeatGroupHeaderWithinFooter)
					{
						// While the footer renders, skipLastLine is set for groups that repeat
						// their header outside the footer, and it is cleared right after.
						this.skipLastLine = true;
					}
					this.RenderArea(bands.GetFooter());
					this.skipLastLine = false;
					if (this.hasGroupTree())
					{
						int position = this.groupStates[index].LineSpacing;
						if (position < this.elementStore.getLength())
						{
							this.ExtendGroupTree(position);
							this.elementStore.FinishGroup(position, this.printWidth, this.currentY + base.getReportProperties().getMarginTop());
							this.OnPagePrepared();
							this.groupTreeMarker = -1;
						}
						else
						{
							if (BaseUtils.isDebug())
							{
								BaseUtils.debug("Group tree node lost. pos=" + position + " len=" + this.elementStore.getLength());
							}
						}
					}
					this.layoutIndex++;
					if (group.keepGroupTogether != 0)
					{
						this.ClearGroupTreeFlag(this.groupStates[index]);
					}
				}
				this.bodyEnd = index;
			}
		}

		/// <summary>
		/// Restores the saved state of the given level and hides every visible border flag from
		/// that level to the second-to-last group, marking their LineSpacing with -100. The
		/// exception object carrying the level is returned, not thrown.
		/// </summary>
		private RenderErrorException BeginGroupTreeNode(int level)
		{
			RenderErrorException result = new RenderErrorException(level);
			this.RestoreState(this.groupStates[level]);
			for (int i = level; i < this.GetGroups().Length - 1; i++)
			{
				if (this.groupStates[i].IsBorderVisible)
				{
					this.groupStates[i].IsBorderVisible = false;
					this.groupStates[i].LineSpacing = -100;
				}
			}
			this.skipLastLine = false;
			return result;
		}

		/// <summary>
		/// For pending items whose OG is -1, items on or before page get OG set to page minus the
		/// previous printHeight; later items are moved to page. Example: printHeight 4 and page 6
		/// give OG 2. Then page becomes the new printHeight.
		/// </summary>
		private void AssignPageIndexes(int page)
		{
			if (this.GetPendingItems() != null)
			{
				int delta = page - this.printHeight;
				for (int i = 0; i < this.GetPendingItems().size(); i++)
				{
					FormulaEvalException item = (FormulaEvalException)this.GetPendingItems().get(i);
					if (item.OG == -1)
					{
						if (item.getPage() <= page)
						{
							item.OG = delta;
						}
						else
						{
							item.SetPage(page);
						}
					}
				}
			}
			this.printHeight = page;
			this.hasPendingEnd = false;
		}

		/// <summary>
		/// Returns false as soon as the first part of type 60 in any paragraph yields a non-null
		/// value or throws. Only that first field part of each paragraph is checked, and paragraphs
		/// with none leave the result true.
		/// </summary>
		private bool AllFieldsEvaluate(Text t)
		{
			for (int i = 0; i < t.getParagraphCount(); i++)
			{
				Paragraph paragraph = t.getParagraph(i);
				for (int j = 0; j < paragraph.getPartCount(); j++)
				{
					if (paragraph.getPart(j).getType() == 60)
					{
						Field field = ((FieldPart)paragraph.getPart(j)).getField();
						try
						{
							if (this.dataCursor.GetFieldValue(false, field) != null)
							{
								return false;
							}
						}
						catch (System.Exception)
						{
							return false;
						}
						break;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Discards the layout of every section left suppressed in the area.
		/// </summary>
		private void PrintAllSections(AreaBand area)
		{
			for (int i = 0; i < area.getSectionCount(); i++)
			{
				SectionRenderer renderer = area.GetSection(i);
				if (renderer.IsSuppressed())
				{
					this.PrintSection(renderer);
				}
			}
		}

		private void PrintSection(SectionRenderer renderer)
		{
			renderer.GetSection().DiscardLayout((ReportBase)this, renderer);
		}

		private bool IsFormulaTrue(FormulaField ff)
		{
			try
			{
				// A null formula or one that throws a ReportException counts as false; otherwise
				// it is true only for a positive result.
				return ff != null && ff.ResolveEvaluateTimeQuietly(true) > 0;
			}
			catch (ReportException)
			{
				return false;
			}
		}

		internal void ClearGroupTreeFlag(LineRenderState state)
		{
			state.IsBorderVisible = false;
		}

		protected internal virtual void WriteState(MemoryStream stream)
		{
		}

		/// <summary>
		/// Runs one layout pass. layoutDeferred, set near the end, makes a second call throw. A
		/// main report aborts once the engine has more than maximumErrors errors, chaining the last
		/// error's cause. A pending break found beforehand is thrown only after the pass completes.
		/// </summary>
		private void RunLayoutPass(bool waitForParent, bool runPass)
		{
			if (this.layoutDeferred)
			{
				throw ReportExceptionFactory.createReportException(ReportErrorCode.flq, new object[0]);
			}
			if (base.IsMainReport())
			{
				EngineStatus status = base.getEngine().getStatus();
				int errorCount = status.getErrorCount();
				if (errorCount > maximumErrors)
				{
					EngineError error = status.getError(errorCount - 1);
					ReportException ex = ReportExceptionFactory.createReportException(ReportErrorCode.flr, new object[]
					{
						Integer.valueOf(maximumErrors),
						error.getMessage()
					});
					Throwable.instancehelper_initCause(ex, error.getCause());
					throw ex;
				}
			}
			RenderErrorException pending = null;
			if (this.isReady)
			{
				pending = this.FindPendingBreak();
			}
			this.graphicsTarget.Refresh(2);
			// The current column position is saved before rows are repositioned and restored after
			// the pass.
			int position = this.dataCursor.GetColumnCount();
			this.dataCursor.SetCurrentRow(this.lastLayoutIndex);
			bool visible = this.currentBand != null && this.IsMultiColumnRegion((Region)this.currentBand.GetArea());
			if (!visible)
			{
				this.PushNestedState();
			}
			if (!base.IsMainReport())
			{
				this.recordCount = this.currentY;
			}
			this.ProcessSections(false, false);
			if (this.currentBand != null)
			{
				this.cacheState.reset();
				this.UpdateFlowHeight();
				// A page number that has reached recordCount is rejected before the page is
				// rendered.
				if (this.pageNumber >= this.recordCount)
				{
					throw ReportExceptionFactory.createReportException(ReportErrorCode.flp, new object[0]);
				}
				if (!this.IsContinuousMode())
				{
					this.currentY = this.recordCount;
				}
				this.RenderPage(this.currentBand, this.footerHeight);
			}
			else
			{
				this.SnapToLocation(this.pageLayout);
			}
			if (LicenseKeyInfo.getCurrent().getWaterMark() != null && base.IsMainReport())
			{
				this.RenderToStream(this.contentStream);
			}
			this.SetPrinting(waitForParent);
			this.dataCursor.SetCurrentRow(position);
			if (!waitForParent)
			{
				this.SetPainting(true);
			}
			if (!base.IsMainReport() && waitForParent)
			{
				// A subreport waiting for its parent advances the parent's layoutIndex, wakes the
				// waiting thread and blocks on itself; an interruption just ends the wait.
				lock (this)
				{
					this.GetParentRenderer().layoutIndex++;
					java.lang.Object.instancehelper_notify(this);
					try
					{
						java.lang.Object.instancehelper_wait(this);
					}
					catch (InterruptedException)
					{
					}
				}
			}
			base.getEngine().PageWidth = this.printWidth;
			this.layoutDeferred = true;
			if (runPass)
			{
				this.RunPass();
			}
			if (pending != null)
			{
				throw pending;
			}
		}

		/// <summary>
		/// Lays out the current row with both leading flags set, passing format and flag through.
		/// </summary>
		private void LayoutAll(bool format, bool flag)
		{
			this.LayoutRow(true, true, format, flag);
		}
	}
}
