/*
 * Lays out and renders one report area band, section by section, moving a vertical cursor
 * (currentY) down towards a bottom limit and breaking to a new page or column when a section does
 * not fit. RenderArea drives the work: it decides visibility, computes the bottom limit, and for
 * each section calls LayoutSection, which sets the width and calls the multi-argument
 * RenderSection. It then places, splits or page-breaks the result. Hidden areas and sections go
 * through RenderAreaSections and the single-argument RenderSection, which only register line
 * elements and pending breaks. State captured into pageCanvas can be rolled back by RestoreState
 * so the band can be laid out again, and forceSectionBreak carries a pending break on to the next
 * section or band.
 */
using cytanor.report.renderer;
using cytanor.report.renderer.@base;

namespace cytanor.report
{
	public abstract partial class ReportRendererBase : ReportBase, IRowSourceHolder, cytanor.report.layout.ILayoutRenderer, ITextLayoutProvider, java.lang.Runnable
	{
		private void RenderArea(AreaBand band)
		{
			Area area = band.GetArea();
			SetFormulaFields(formulaFields, 0);
			area.ResetResolvedCache();
			bool visible = IsRegionVisible(area);
			// A page break requested before the band is not done here; it is only flagged, and
			// only when the cursor has moved past the value in pageNumber and the area type is not
			// 25.
			if (band.IsNewPageBefore() && currentY > pageNumber && area.type != 25)
			{
				forceSectionBreak = true;
			}
			RenderPageSections(band, visible);
			// In indented layout, area types 2, 5 and 6 recompute the group offset before their
			// sections are laid out.
			if (isIndentedLayout)
			{
				switch (area.getType())
				{
				case 2:
				case 5:
				case 6:
					ComputeGroupOffset();
					break;
				}
			}
			if (area.type == 31 && hasGroupTree())
			{
				groupTreeMarker = groupLevel;
			}
			if (visible)
			{
				SnapToLocation(band);
				bool columnMode = IsMultiColumnRegion(area);
				// recordCount is the default bottom limit, and it is reassigned after every page
				// break unless the bottom is fixed by a column layout.
				int bottom = recordCount;
				bool fixedBottom = false;
				bool nested = false;
				if (!columnMode)
				{
					nested = PushNestedState();
				}
				else
				{
					fixedBottom = HasColumnLayout();
					if (fixedBottom)
					{
						// A column layout fixes the bottom at currentY plus XC. For example, with
						// currentY 700, XC 200 and recordCount 800, the bottom would be 900, which
						// is past 800, so a pass or layout runs first and the bottom is recomputed
						// from the new currentY.
						bottom = currentY + getReportProperties().XC;
						if (bottom > recordCount && currentY > pageNumber)
						{
							if (columnStartY == -1)
							{
								columnStartY = currentY;
							}
							if (layoutDeferred)
							{
								RunPass();
							}
							else
							{
								LayoutAll(columnMode, true);
							}
							bottom = currentY + getReportProperties().XC;
						}
					}
				}
				// The range pairs the start Y with printWidth; MatchesRange and the bottom-of-page
				// check later compare against it to see whether the band moved or printWidth
				// changed.
				band.SetRange(currentY, printWidth);
				bool keepTogether = currentY > pageNumber && area.EvaluateKeepTogether(this);
				isBreakingPage = keepTogether;
				// Bottom-of-page placement needs more than one section and is skipped in
				// continuous mode.
				bool atBottom = band.IsAtBottomOfPage() && band.getSectionCount() > 1 && !IsContinuousMode();
				if (isBreakingPage || atBottom)
				{
					// The capture lets the band be rolled back, either to redo it lower on the
					// page or after a retryable error.
					CaptureState(pageCanvas);
				}
				RenderCallback callback = null;
				if (atBottom)
				{
					callback = new RenderCallback(this, band);
				}
				// The band is repeated when it is shifted to the page bottom (continue at 274) or
				// after a RenderErrorException with code 0 under keep-together; any other exit
				// breaks or rethrows.
				while (true)
				{
					try
					{
						if (callback != null)
						{
							// The callback is added on each attempt and removed in finally, so it
							// never outlives an attempt, even one that throws.
							graphicsTarget.Add(callback);
						}
						int sectionCount = band.getSectionCount();
						for (int index = 0; index < sectionCount; index++)
						{
							SectionRenderer sectionRenderer = band.GetSection(index);
							Section section = sectionRenderer.GetSection();
							// Type 25 sections never break here, and type 28 does not break when
							// it is the first section; a break also needs content already past
							// pageNumber and no deferred layout. In continuous mode the break
							// becomes a snap to the recorded location.
							if ((sectionRenderer.IsNewPageBefore() || forceSectionBreak) && section.type != 25 && (section.type != 28 || index != 0) && currentY > pageNumber && !layoutDeferred)
							{
								if (IsContinuousMode())
								{
									SnapToLocation(band);
								}
								else
								{
									LayoutRow(true, false, false, false);
								}
							}
							// Cleared after each section so that a pending break applies to one
							// section only.
							forceSectionBreak = false;
							if (IsRegionVisible(section))
							{
								if (layoutDeferred)
								{
									RunPass();
									if (!fixedBottom)
									{
										bottom = recordCount;
									}
								}
							}
							else
							{
								// Hidden sections skip layout entirely; the single-argument
								// renderer still registers their lines and page flags.
								RenderSection(sectionRenderer);
								continue;
							}
							int savedWidth = 0;
							// The width is reduced by the indent for this section and restored
							// once the section is done.
							if (isIndentedLayout)
							{
								if (IsMainReport())
								{
									savedWidth = section.width;
									section.width -= currentX;
								}
								else
								{
									savedWidth = ColumnX;
									ColumnX -= currentX;
								}
							}
							int offset = 0;
							// Each pass lays out the next part of the section, starting at offset,
							// which is the sum of the heights of the earlier parts; the loop
							// repeats while IsSuppressed returns true.
							do
							{
								int height = 0;
								section.XPosition = currentX;
								section.YPosition = currentY;
								if (currentY <= bottom)
								{
									// If the cursor is already below the bottom, no layout is done
									// and height stays 0.
									height = LayoutSection(sectionRenderer, bottom - currentY, offset, columnMode, fixedBottom);
									if (formulaDependent && !fixedBottom && currentY + sectionRenderer.GetSectionIndex() <= bottom)
									{
										UpdateFlowHeight();
										bottom = recordCount;
									}
									if (fixedBottom)
									{
										if (sectionRenderer.IsSuppressed())
										{
											section.DiscardLayout(this, sectionRenderer);
										}
										if (height > bottom - currentY)
										{
											// Clamp to the remaining space: with bottom 900,
											// currentY 850 and height 80, the height becomes 50
											// and is stored as the section index.
											height = bottom - currentY;
											sectionRenderer.SetSectionIndex(height);
										}
									}
								}
								bool keepSection = sectionRenderer.IsSuppressed() && offset == 0 && section.EvaluateKeepTogether(this);
								// The section overflows when its stored height passes the bottom,
								// or when its first part is suppressed and it asks to keep
								// together.
								if (currentY + sectionRenderer.GetSectionIndex() > bottom || keepSection)
								{
									// With a break allowed, the section is closed, the page is
									// laid out, and the section is laid out again at the new
									// cursor; if it still overflows or continues, another page is
									// laid out.
									if (ShouldBreakPage())
									{
										if (columnMode && columnStartY == -1)
										{
											columnStartY = currentY;
										}
										CloseSection(sectionRenderer, true);
										LayoutAll(columnMode, true);
										if (!fixedBottom)
										{
											bottom = recordCount;
										}
										section.ResetResolvedCache();
										if (!IsRegionVisible(section))
										{
											continue;
										}
										section.YPosition = currentY;
										section.XPosition = currentX;
										int newHeight = LayoutSection(sectionRenderer, bottom - currentY, offset, columnMode, fixedBottom);
										currentY += newHeight;
										if (currentY > bottom || sectionRenderer.IsSuppressed())
										{
											OnSectionStarted(section);
											LayoutAll(columnMode, true);
											if (!fixedBottom)
											{
												bottom = recordCount;
											}
										}
										else
										{
											PlaceSectionAt(sectionRenderer, newHeight, offset, columnMode, fixedBottom);
										}
									}
									else
									{
										// Without a break, the section still advances the cursor
										// and the page is ended after it.
										currentY += height;
										OnSectionStarted(section);
										LayoutAll(columnMode, true);
										if (!fixedBottom)
										{
											bottom = recordCount;
										}
									}
								}
								else
								{
									currentY += height;
									// A section that fits but continues drops line elements whose
									// Y2 is above the laid-out height and that do not extend to
									// the section bottom, then ends the page.
									if (sectionRenderer.IsSuppressed())
									{
										OnSectionStarted(section);
										java.util.Iterator iterator = currentLayout.IterateSection(section);
										while (iterator.hasNext())
										{
											LineElementState lineState = (LineElementState)iterator.next();
											AbstractLineElement abstractLineElement = lineState.GetLineElement();
											if (height > abstractLineElement.getY2() && !abstractLineElement.isExtendToBottomOfSectionWhenPrinting())
											{
												iterator.remove();
											}
										}
										LayoutAll(columnMode, true);
										if (!fixedBottom)
										{
											bottom = recordCount;
										}
									}
									else
									{
										PlaceSectionAt(sectionRenderer, height, offset, columnMode, fixedBottom);
									}
								}
								currentLayout.PruneForSection(sectionRenderer);
								offset += sectionRenderer.GetSectionIndex();
							}
							while (sectionRenderer.IsSuppressed());
							// A page break after the section is skipped for type 26 sections, and
							// for type 29 when it is the last section.
							if (sectionRenderer.IsNewPageAfter() && (section.type != 29 || index != sectionCount - 1) && section.type != 26)
							{
								forceSectionBreak = true;
							}
							// The underlay flag is true on the last row, or when there are no
							// rows.
							sectionRenderer.SetUnderlay(dataCursor.GetRowSource().isLast() || dataCursor.getRowCount() == 0);
							if (isIndentedLayout)
							{
								if (IsMainReport())
								{
									section.width = savedWidth;
								}
								else
								{
									ColumnX = savedWidth;
								}
							}
						}
						// To push the band to the bottom, the height it used is subtracted from
						// the bottom. For example, a start of 300 with an end of 420 gives 120, so
						// with a bottom of 800 the band is restored and redone from 680.
						if (atBottom && currentY != band.GetRangeStart() && printWidth == band.GetRangeEnd())
						{
							SnapToLocation(band);
							int endY = currentY;
							int usedHeight = endY - band.GetRangeStart();
							int newStart = bottom - usedHeight;
							if (newStart > band.GetRangeStart())
							{
								RestoreState(pageCanvas);
								currentY = newStart;
								pageNumber = newStart;
								forceSectionBreak = false;
								continue;
							}
						}
						break;
					}
					catch (RenderErrorException ex)
					{
						// Only error code 0 under keep-together is retried, after any deferred
						// pass and, for type 5 areas, a group tree extension; all other errors
						// propagate.
						if (ex.ErrorCode == 0 && keepTogether)
						{
							if (layoutDeferred)
							{
								RunPass();
							}
							if (area.getType() == 5 && hasGroupTree())
							{
								ExtendGroupTree(groupLevel);
							}
							continue;
						}
						throw;
					}
					finally
					{
						graphicsTarget.Remove(callback);
					}
				}
				if (columnMode)
				{
					SnapToLocation(band);
				}
				// If the band moved, a fixed bottom moves the cursor to that bottom, and column
				// mode adds the XE gap; otherwise any nested state pushed earlier is popped.
				if (!band.MatchesRange(currentY, printWidth))
				{
					if (fixedBottom)
					{
						currentY = bottom;
					}
					if (columnMode)
					{
						currentY += getReportProperties().XE;
						if (getReportProperties().labelAcrossThenDown)
						{
							LayoutAll(columnMode, false);
						}
					}
				}
				else if (nested)
				{
					PopNestedState();
				}
			}
			else
			{
				RenderAreaSections(band, false);
			}
			// Band-level page-after uses the same type 26 and 29 exclusions as the sections.
			if (band.IsNewPageAfter() && area.type != 29 && area.type != 26)
			{
				forceSectionBreak = true;
			}
			if (band.IsResetPageNumber())
			{
				hasPendingEnd = true;
			}
		}

		/// <summary>
		/// Renders every section without layout; when the band is hidden, a section's page-before
		/// request still becomes a pending break.
		/// </summary>
		private void RenderAreaSections(AreaBand band, bool visible)
		{
			int index = 0;
			while (index < band.getSectionCount())
			{
				SectionRenderer sectionRenderer = band.GetSection(index);
				if (!visible && sectionRenderer.IsNewPageBefore())
				{
					forceSectionBreak = true;
				}
				RenderSection(sectionRenderer);
				index++;
			}
		}

		/// <summary>
		/// The base implementation reports no content height; subclasses may override it.
		/// </summary>
		protected internal virtual int GetContentHeight(ElementRenderer renderer)
		{
			return 0;
		}

		/// <summary>
		/// Rolls the renderer back to a captured state: the layout index, row counters, group
		/// level, element store, cursor, layout state, formula variables and group state. It throws
		/// if printWidth has changed since the capture, and only logs when CanRestore refuses.
		/// </summary>
		private void RestoreState(LineRenderState transaction)
		{
			if (transaction.LineCount != printWidth)
			{
				throw new java.lang.RuntimeException("Transactions cannot be restored after page has been finished.");
			}
			if (!CanRestore())
			{
				BaseUtils.info("Restore not allowed... Continue...");
			}
			else
			{
				ActiveSection.DiscardLayout(this, renderItem);
				layoutIndex = transaction.CurrentColumn;
				dataCursor.SetRowCounter(transaction.LineHeight);
				if (hasGroupTree())
				{
					groupLevel = transaction.LineSpacing;
					// The element store is only ever shortened back to its captured size, never
					// grown.
					if (elementStore.GetWritePosition() > transaction.MaxLineWidth)
					{
						elementStore.Truncate(transaction.MaxLineWidth);
					}
				}
				dataCursor.SetCurrentRow(transaction.ElementCount);
				hasPendingEnd = transaction.IsJustified;
				currentY = transaction.PageIndex;
				currentLayout.ImportState(transaction);
				GetFormulaContext().RemoveVariables(transaction.FormulaEngine);
				ApplyGroupState(transaction);
				// bodyEnd is restored only when the captured line is at or past baseIndex.
				if (transaction.CurrentLine >= baseIndex)
				{
					bodyEnd = transaction.CurrentLine;
				}
			}
		}

		/// <summary>
		/// Sets the section width (column width, or printable paper width minus the section X),
		/// renders the section and stores its height. Listeners are notified only for the first
		/// part, at offset 0. A section whose underlay follows and that fits returns 0 and records
		/// its bottom point instead, so the cursor does not advance.
		/// </summary>
		private int LayoutSection(SectionRenderer sectionRenderer, int available, int offset, bool columnMode, bool fixedBottom)
		{
			checkpointIndex = elementStore.GetWritePosition();
			Section section = sectionRenderer.GetSection();
			if (offset == 0)
			{
				java.util.Iterator iterator = sectionListeners.iterator();
				while (iterator.hasNext())
				{
					SectionVisitor visitor = (SectionVisitor)iterator.next();
					visitor.BeginSection(section);
				}
			}
			if (columnMode)
			{
				section.width = columnWidth;
				if (columnStartY == -1)
				{
					columnStartY = currentY;
					OnLayoutMetricsChanged(clipWidth, columnWidth, availableHeight);
				}
			}
			else
			{
				section.width = getReportProperties().getPaperWidth() - getReportProperties().getMarginLeft() - getReportProperties().getMarginRight() - section.XPosition;
			}
			// keepOnPage is read before rendering; when it is set, the stored index is zeroed so
			// the next part starts at the same offset.
			bool keepOnPage = sectionRenderer.KeepOnPage();
			int height = RenderSection(sectionRenderer, available, offset, columnMode, fixedBottom);
			sectionRenderer.SetSectionIndex(height);
			if (sectionRenderer.IsUnderlayFollowing())
			{
				if (available < height)
				{
					return height;
				}
				cacheState.UpdatePoint(currentX, currentY + height, sectionRenderer);
				if (height > 0)
				{
					pendingOffset = -1;
				}
				return 0;
			}
			if (keepOnPage)
			{
				sectionRenderer.SetSectionIndex(0);
			}
			return height;
		}

		protected internal virtual void OnSubreportRendered(ReportRendererBase renderer, Subreport subreport)
		{
		}

		/// <summary>
		/// Moves the cursor down to the farthest recorded point, when that point is below the
		/// cursor and not left of currentX; it never moves the cursor up.
		/// </summary>
		private void SnapToLocation(AreaBand band)
		{
			java.awt.Point point = cacheState.TakeFarthestPoint(band);
			if (point != null && currentY < point.y && currentX <= point.x)
			{
				currentY = point.y;
			}
		}

		protected internal virtual void RenderSection(SectionRenderer sectionRenderer)
		{
			checkpointIndex = elementStore.GetWritePosition();
			Section section = sectionRenderer.GetSection();
			section.XPosition = currentX;
			section.YPosition = currentY;
			Element[] elements = section.getElements();
			int index = 0;
			while (index < elements.Length)
			{
				Element element = elements[index];
				switch (element.type)
				{
				// Type 13 fields on type 36 elements are evaluated, and on a FormulaEvalException
				// that exception is dropped from the pending items.
				case 36:
					if (element.getField().type == 13)
					{
						try
						{
							dataCursor.GetFieldValue(false, element.getField());
						}
						catch (FormulaEvalException ex)
						{
							GetPendingItems().remove(ex);
						}
					}
					break;
				case 37:
				case 38:
				{
					AbstractLineElement abstractLineElement = (AbstractLineElement)element;
					if (!GeneralPropertyFormulas.IsSuppressed(element) && element.XPosition < currentX + section.width)
					{
						// A line ending in a later section is registered with its start Y set
						// once; lines with no end section are skipped.
						if (section != abstractLineElement.getEndSection())
						{
							if (abstractLineElement.getEndSection() == null)
							{
								break;
							}
							LineElementState lineState = currentLayout.GetOrAddElement(abstractLineElement);
							if (lineState.GetStartIndex() < 0)
							{
								lineState.SetStartIndex(section.YPosition);
							}
						}
					}
					break;
				}
				}
				index++;
			}
			sectionRenderer.SetUnderlay(dataCursor.GetRowSource().isLast() || dataCursor.getRowCount() == 0);
			// Elements are processed and the layout is pruned only when no flush is pending.
			if (!needsFlush)
			{
				ProcessSectionElements(sectionRenderer, 0, false);
				currentLayout.PruneForSection(sectionRenderer);
			}
			if (sectionRenderer.IsNewPageAfter())
			{
				int sectionIndex = section.indexOf();
				int sectionCount = ((Area)section.getParent()).getSectionCount();
				if (section.type != 29 || sectionIndex != sectionCount - 1)
				{
					if (section.type != 26)
					{
						forceSectionBreak = true;
					}
				}
			}
			if (sectionRenderer.IsResetPageNumber())
			{
				hasPendingEnd = true;
			}
		}
	}
}
