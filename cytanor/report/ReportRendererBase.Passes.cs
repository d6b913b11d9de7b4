/*
 * Lays out report pages one pass at a time. PrepareRenderPass resets the per-pass cursors and
 * streams and may stop the run by throwing. RunPass then either renders the nested pass or
 * finishes the pass, depending on the printWidth counter after its increment. UpdateFlowHeight
 * derives recordCount, the lowest Y body content may reach, from the paper height, the margins and
 * the visible sections of the current band. Line elements that span sections are tracked as
 * LineElementState start/end indexes and painted or reset by ProcessSections and FinishPass.
 * WaitUntilFinished and the finished and waitRequested fields coordinate threads through this
 * object's monitor.
 */
using System.Runtime.CompilerServices;
using java.lang;
using java.util;
using cytanor.report.config;
using cytanor.report.i18n;
using cytanor.report.layout;
using cytanor.report.renderer.@base;

namespace cytanor.report
{
	public abstract partial class ReportRendererBase : ReportBase, IRowSourceHolder, ILayoutRenderer, ITextLayoutProvider, Runnable
	{
		/// <summary>
		/// Fails first with any exception the engine has stored, then clamps the page to 1..page
		/// count and logs a warning if it changed it. For example, page 7 of 5 becomes 5 and page 0
		/// becomes 1. With zero pages, the first clamp gives 0 and the second gives 1.
		/// </summary>
		internal byte[] getPageData(int page)
		{
			if (getEngine().LastException != null)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(getEngine().LastException);
			}
			int ct = page;
			if (page > this.documentOutput.getPageCount())
			{
				page = this.documentOutput.getPageCount();
			}
			if (page < 1)
			{
				page = 1;
			}
			if (ct != page)
			{
				BaseUtils.info(new StringBuilder().append("Warning: corrected page# ").append(ct).append(" to page# ").append(page).toString());
			}
			return this.documentOutput.getPageData(page);
		}

		private void ProcessSections(bool b1, bool b2)
		{
			int ct = b1 ? 1 : 0;
			int cu = b2 ? 1 : 0;
			// Reset value for line starts: columnStartY only when handling multi-column regions
			// outside the b2 case, otherwise -1 (unset).
			int cv = (ct != 0 && cu == 0) ? this.columnStartY : -1;
			SectionRenderer[] cw = this.renderSections;
			int cx = cw.Length;
			for (int cy = 0; cy < cx; cy++)
			{
				SectionRenderer cz = cw[cy];
				Section da = cz.GetSection();
				// Sections of type 26 are skipped, and b1 picks whether multi-column or
				// single-column regions are handled on this call.
				if (da.type != 26)
				{
					if (ct == (this.IsMultiColumnRegion(da) ? 1 : 0))
					{
						Iterator db = this.currentLayout.IterateSection(da);
						while (db.hasNext())
						{
							LineElementState dc = (LineElementState)db.next();
							AbstractLineElement dd = dc.GetLineElement();
							// An element that extends to the section bottom and has not started
							// yet only receives its start here and is painted on a later call.
							if (dd.isExtendToBottomOfSectionWhenPrinting() && dc.GetStartIndex() < 0)
							{
								dc.SetStartIndex(cv);
							}
							else
							{
								if (dc.GetContinuesPastSection())
								{
									if (dc.GetEndIndex() < dc.GetStartIndex())
									{
										// A continuing element whose end is not yet known is
										// skipped entirely when the section has an underlay, so
										// its state stays untouched. Otherwise it is painted down
										// to recordCount.
										if (cz.HasUnderlay())
										{
											continue;
										}
										dc.SetEndIndex(this.recordCount);
									}
									this.PaintLineElement(dc, dd.XPosition, dc.GetStartIndex(), dd.getX2(), dc.GetEndIndex(), dd);
								}
								else
								{
									this.PaintLineElement(dc, dd.XPosition, dc.GetStartIndex(), dd.getX2(), this.recordCount, dd);
								}
								// After painting, elements owned by type-25 sections are dropped
								// from the layout. The rest are rearmed with a fresh start and an
								// unset end (-1).
								if (dd.ParentSection.type == 25)
								{
									db.@remove();
								}
								else
								{
									// With collapseEmpty and no column start, elements of type-28
									// sections restart at 0 instead of -1.
									if (this.collapseEmpty && cv == -1 && dd.ParentSection.type == 28)
									{
										dc.SetStartIndex(0);
									}
									else
									{
										dc.SetStartIndex(cv);
									}
									dc.SetEndIndex(-1);
								}
							}
						}
					}
				}
			}
		}

		public virtual bool hasGroupTree()
		{
			return this.GetDataSource().hasGroupTree();
		}

		protected internal virtual void OnPageStarted()
		{
		}

		/// <summary>
		/// Scans the groups from index 1 (or 2 when the group index is shifted) up to, but not
		/// including, the last one. It returns the result of BeginGroupTreeNode for the first
		/// visible group that has a field and header, must break, is not struck through, has
		/// LineCount equal to printWidth, and either has a current column above 0 or is underlined
		/// while layoutIndex is 0.
		/// </summary>
		private RenderErrorException FindPendingBreak()
		{
			int ct = (!this.IsGroupIndexShifted()) ? 1 : 2;
			Group[] array = this.GetGroups();
			int num = array.Length - 1;
			while (ct < num)
			{
				Group cu = array[ct];
				LineRenderState cv = this.groupStates[ct];
				if (cv.IsBorderVisible)
				{
					if (cu.getField() != null && cu.Header != null)
					{
						bool cw = this.ShouldBreakGroup(cu, ct);
						if (cw && cv.CurrentColumn > 0 && !cv.IsStrikethrough && cv.LineCount == this.printWidth)
						{
							return this.BeginGroupTreeNode(ct);
						}
						if (cw && cv.IsUnderlined && !cv.IsStrikethrough && this.layoutIndex == 0 && cv.LineCount == this.printWidth)
						{
							return this.BeginGroupTreeNode(ct);
						}
					}
				}
				ct++;
			}
			// When no group qualifies, a pending page break is consumed once: the canvas state is
			// restored and an exception object with code 0 is returned, not thrown.
			if (this.isBreakingPage)
			{
				this.isBreakingPage = false;
				this.RestoreState(this.pageCanvas);
				return new RenderErrorException(0);
			}
			return null;
		}

		protected internal virtual void OnPageCompleted()
		{
		}

		private void PrepareRenderPass()
		{
			this.cacheState.reset();
			this.contentStream.reset();
			this.forceSectionBreak = false;
			this.layoutDeferred = false;
			this.auxStream.reset();
			this.currentY = 0;
			this.currentX = 0;
			this.columnOffset = 0;
			this.columnStartY = -1;
			this.maxBottom = -1;
			if (this.IsMainReport())
			{
				// Page limit reached, for example reportFlags 10 and printWidth 10. One last page
				// is rendered with the page-limit layout, a layout pass runs, and the coded
				// exception carries the incremented count 11.
				if (this.reportFlags != 0 && this.printWidth >= this.reportFlags)
				{
					this.printWidth++;
					this.OnPageCompleted();
					this.RenderPage(this.CreatePageLimitLayout(), this.recordCount + this.footerHeight);
					this.RunLayoutPass(false, false);
					throw new CodedReportException(ReportErrorCode.fko, new object[]
					{
						Integer.valueOf(this.printWidth)
					});
				}
			}
			else
			{
				// A subreport pass is aborted once WaitUntilFinished has set waitRequested.
				if (this.waitRequested)
				{
					throw new CodedReportException("", 0);
				}
			}
			if (this.hasPendingEnd)
			{
				this.AssignPageIndexes(this.printWidth);
			}
			GroupBands[] array = this.groupEntries;
			int num = array.Length;
			for (int i = 0; i < num; i++)
			{
				GroupBands cw = array[i];
				cw.CompleteBands();
			}
			// Incremented once per pass; RunPass compares it with 1 to pick the nested pass.
			this.printWidth++;
			this.UpdateFlowHeight();
			this.OnPageCompleted();
			// Writes the state into the content stream only for the main report and only when the
			// license carries a watermark.
			if (LicenseKeyInfo.getCurrent().getWaterMark() != null && this.IsMainReport())
			{
				this.WriteState(this.contentStream);
			}
		}

		private void RenderNestedPass()
		{
			// Remembers the body limit from before any footer extension, to test later whether
			// content overran it.
			int ct = this.recordCount;
			AreaBand cu = this.currentBand;
			// With property XH set, the current band is dropped and the footer height is added to
			// the body limit, so the area may use the footer space.
			if (this.getReportProperties().XH)
			{
				this.currentBand = null;
				this.recordCount += this.footerHeight;
			}
			// The detail band is hidden during RenderArea and restored afterwards, so the page
			// layout area is rendered without it.
			AreaBand cv = this.detailBand;
			this.detailBand = null;
			this.RenderArea(this.pageLayout);
			this.detailBand = cv;
			try
			{
				// The early return still runs the finally block, but skips setting needsFlush.
				if (this.forceSectionBreak && !this.IsContinuousMode() && this.currentY > this.pageNumber && !this.layoutDeferred)
				{
					this.LayoutAll(false, false);
					return;
				}
				if (this.currentY > ct && !this.layoutDeferred && cv != null)
				{
					this.LayoutAll(false, false);
				}
			}
			finally
			{
				this.currentBand = cu;
				this.UpdateFlowHeight();
			}
			this.needsFlush = true;
		}

		/// <summary>
		/// Renders the watermark page from Y 0 down to the full height including the footer.
		/// currentY is restored even on failure, and render errors are rethrown as report
		/// exceptions.
		/// </summary>
		protected internal virtual void RenderToStream(cytanor.shared.utils.MemoryStream ms)
		{
			int ct = this.currentY;
			try
			{
				this.currentY = 0;
				this.RenderPage(this.GetWatermark(), this.recordCount + this.footerHeight);
			}
			catch (RenderErrorException cx)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(cx);
			}
			finally
			{
				this.currentY = ct;
			}
		}

		/// <summary>
		/// Sums the heights of the visible sections of the current band into footerHeight. A
		/// section that follows an underlay does not add to the sum; it only raises a running
		/// maximum. For example, sections of 20, 50 (underlay-following) and 10 give a sum of 30
		/// and a maximum of 70, so footerHeight becomes 70. formulaDependent records whether any
		/// suppress or underlay formula evaluated true.
		/// </summary>
		private void UpdateFlowHeight()
		{
			this.footerHeight = 0;
			this.formulaDependent = false;
			if (this.currentBand != null)
			{
				Area s = this.currentBand.GetArea();
				s.ResetResolvedCache();
				if (this.IsFormulaTrue(s.SuppressFormula))
				{
					this.formulaDependent = true;
				}
				if (this.IsRegionVisible(s))
				{
					int ct = 0;
					for (int i = 0; i < this.currentBand.getSectionCount(); i++)
					{
						SectionRenderer cv = this.currentBand.GetSection(i);
						Section cw = cv.GetSection();
						if (this.IsFormulaTrue(cw.SuppressFormula) || this.IsFormulaTrue(cw.getUnderlayFollowFormula()))
						{
							this.formulaDependent = true;
						}
						if (this.IsRegionVisible(cw))
						{
							if (cv.IsUnderlayFollowing())
							{
								ct = java.lang.Math.max(ct, this.footerHeight + cw.getHeight());
							}
							else
							{
								this.footerHeight += cw.getHeight();
							}
						}
					}
					this.footerHeight = java.lang.Math.max(this.footerHeight, ct);
				}
			}
			int cu;
			// A continuous main report has no page bottom, so the usable height is int.MaxValue
			// before the footer is subtracted.
			if (this.IsContinuousMode() && this.IsMainReport())
			{
				cu = int.MaxValue;
			}
			else
			{
				ReportProperties rp = this.getReportProperties();
				cu = rp.getPaperHeight() - rp.getMarginTop() - rp.getMarginBottom();
			}
			this.recordCount = cu - this.footerHeight;
		}

		private void ComputeWidths()
		{
			// availableHeight is derived from paper width minus left and right margins. clipWidth
			// falls back to it when Ou plus XD is zero or negative.
			this.availableHeight = this.getReportProperties().getPaperWidth() - this.getReportProperties().getMarginLeft() - this.getReportProperties().getMarginRight();
			this.columnWidth = this.getReportProperties().Ou;
			this.clipWidth = this.columnWidth + this.getReportProperties().XD;
			if (this.clipWidth <= 0)
			{
				this.clipWidth = this.availableHeight;
			}
		}

		/// <summary>
		/// Fills the remaining body space (recordCount minus currentY) with the detail band and
		/// records the height consumed in pageNumber. It then paints the body range, gives every
		/// unstarted line element the current Y, and positions each pending section at the current
		/// Y. Line elements belonging to those sections that start above that point are moved down
		/// to it.
		/// </summary>
		private void FinishPass()
		{
			int ct = this.currentY;
			bool cu = this.needsFlush;
			this.needsFlush = false;
			if (this.detailBand != null)
			{
				this.RenderPage(this.detailBand, this.recordCount - this.currentY);
			}
			this.pageNumber = this.currentY - ct;
			this.layoutIndex = 0;
			this.PaintRange(this.baseIndex, this.bodyEnd, cu);
			ArrayList cv = this.GetSections();
			for (int i = 0; i < cv.size(); i++)
			{
				Section cx = (Section)cv.@get(i);
				Iterator cy = this.currentLayout.IterateSection(cx);
				while (cy.hasNext())
				{
					LineElementState cz = (LineElementState)cy.next();
					if (cz.GetStartIndex() < 0)
					{
						cz.SetStartIndex(this.currentY);
					}
				}
			}
			this.SetFormulaFields(this.formulaFields, 0);
			// Recomputed after painting and formula updates so it includes any further advance of
			// currentY.
			this.pageNumber = this.currentY - ct;
			if (this.pendingSections != null)
			{
				for (int i = 0; i < this.pendingSections.size(); i++)
				{
					SectionRenderer db = (SectionRenderer)this.pendingSections.@get(i);
					Section dc = db.GetSection();
					dc.YPosition = this.currentY;
					if (dc.type != 26)
					{
						this.ProcessSectionElements(db, 0, false);
						this.currentLayout.PruneForSection(db);
					}
					Iterator dd = this.currentLayout.IterateAll();
					while (dd.hasNext())
					{
						LineElementState de = (LineElementState)dd.next();
						AbstractLineElement df = de.GetLineElement();
						if (df.getParent() == dc && de.GetStartIndex() < this.currentY)
						{
							de.SetStartIndex(this.currentY);
						}
					}
				}
				this.pendingSections.clear();
			}
			this.needsFlush = false;
			this.graphicsTarget.Refresh(1);
		}

		private void RunPass()
		{
			this.PrepareRenderPass();
			if (this.printWidth == 1)
			{
				this.RenderNestedPass();
			}
			else
			{
				this.FinishPass();
			}
		}

		protected internal virtual bool IsContinuousMode()
		{
			return false;
		}

		/// <summary>
		/// Acts only inside a column region (columnStartY is not -1). It saves the column cursors
		/// into the pending fields, then moves Y to maxBottom minus XE when a bottom is known, or
		/// back by XE unless still at the column start. A true result means PopNestedState has
		/// values to restore.
		/// </summary>
		private bool PushNestedState()
		{
			if (this.columnStartY != -1)
			{
				this.pendingOffset = this.columnOffset;
				this.savedPendingStart = this.columnStartY;
				this.savedPendingResume = this.maxBottom;
				this.savedPageY = this.currentY;
				this.savedGroupOffset = this.currentX;
				this.columnOffset = 0;
				if (this.isIndentedLayout)
				{
					this.ComputeGroupOffset();
				}
				else
				{
					this.currentX = 0;
				}
				if (this.maxBottom > 0)
				{
					this.currentY = this.maxBottom - this.getReportProperties().XE;
				}
				else
				{
					if (this.currentY != this.columnStartY)
					{
						this.currentY -= this.getReportProperties().XE;
					}
				}
				this.columnStartY = -1;
				this.maxBottom = -1;
				this.OnPageStarted();
				return true;
			}
			return false;
		}

		private void PopNestedState()
		{
			// pendingOffset of 0 or more marks that PushNestedState has saved values.
			if (this.pendingOffset >= 0)
			{
				this.columnOffset = this.pendingOffset;
				this.columnStartY = this.savedPendingStart;
				this.maxBottom = this.savedPendingResume;
				this.currentY = this.savedPageY;
				this.currentX = this.savedGroupOffset;
				this.OnLayoutMetricsChanged(this.clipWidth, this.columnWidth, this.availableHeight);
			}
		}

		private bool HasColumnLayout()
		{
			// Columns count only when the report is multi-column and XC is positive.
			return this.hasMultiColumn && this.getReportProperties().XC > 0;
		}

		/// <summary>
		/// The main report breaks when currentY passes pageNumber. A subreport also inherits its
		/// parent's break decision, recursively, except when the parent uses columns. When only the
		/// parent wants a break, the subreport's enclosing section must also not be of type 4.
		/// </summary>
		private bool ShouldBreakPage()
		{
			if (this.IsMainReport())
			{
				return this.currentY > this.pageNumber;
			}
			return (this.currentY > this.pageNumber || this.parentRenderer.ShouldBreakPage()) && !this.parentRenderer.HasColumnLayout() && (this.currentY > this.pageNumber || ((Section)this.currentSubreport.getParent()).getType() != 4);
		}

		/// <summary>
		/// In indented layout the X offset is the current group's ordinal index at the last data
		/// column plus columnOffset; otherwise it is just columnOffset.
		/// </summary>
		private void ComputeGroupOffset()
		{
			if (this.currentGroup != null && this.isIndentedLayout && this.currentGroup.ordinalIndexes != null)
			{
				this.currentX = this.currentGroup.ordinalIndexes[this.GetDataSource().GetColumnCount() - 1] + this.columnOffset;
			}
			else
			{
				this.currentX = this.columnOffset;
			}
		}

		/// <summary>
		/// Passes every non-null band, and each group's header and any footer, through
		/// PrintAllSections.
		/// </summary>
		private void ReleaseRenderers()
		{
			AreaBand[] array = new AreaBand[]
			{
				this.detailBand,
				this.currentBand,
				this.pageLayout,
				this.pageHeaderBand,
				this.pageFooterBand
			};
			int num = 0;
			while (num < array.Length)
			{
				AreaBand cu = array[num];
				if (cu != null)
				{
					this.PrintAllSections(cu);
				}
				num++;
			}
			if (this.groupEntries == null)
			{
				return;
			}
			int cw = 0;
			while (cw < this.groupEntries.Length)
			{
				GroupBands cx = this.groupEntries[cw];
				if (cx != null)
				{
					this.PrintAllSections(cx.GetHeader());
					AreaBand cy = cx.GetFooter();
					if (cy != null)
					{
						this.PrintAllSections(cx.GetFooter());
					}
				}
				cw++;
			}
		}

		/// <summary>
		/// The first call stores the prompt values (or an empty array when there are no prompts)
		/// and returns true. Later calls return true only if some prompt value differs under the
		/// collation comparison, and they store the new values. Without prompts, later calls always
		/// return false.
		/// </summary>
		private bool ShouldReexecute()
		{
			if (this.GetPromptFields() == null)
			{
				if (this.promptValues == null)
				{
					this.promptValues = new object[0];
					return true;
				}
				BaseUtils.info("do not re-execute (no prompts and second call)");
				return false;
			}
			else
			{
				if (this.promptValues == null)
				{
					this.promptValues = new object[this.GetPromptFields().Length];
					for (int i = 0; i < this.GetPromptFields().Length; i++)
					{
						this.promptValues[i] = this.GetPromptFields()[i].getValue();
					}
					return true;
				}
				int j = 0;
				int k = 0;
				while (k < this.GetPromptFields().Length)
				{
					if (this.GetFormulaContext().GetAstFactory().CompareWithCollation(this.GetPromptFields()[k].getValue(), this.promptValues[k], true) != 0)
					{
						this.promptValues[k] = this.GetPromptFields()[k].getValue();
						j = 1;
					}
					k++;
				}
				if (j != 0)
				{
					return true;
				}
				BaseUtils.info("do not re-execute (all prompts have the same value)");
				return false;
			}
		}

		/// <summary>
		/// Synchronized on this object: it sets waitRequested, wakes the renderer and waits,
		/// looping until finished. Interrupts are ignored and the loop continues.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		internal virtual void WaitUntilFinished()
		{
			while (!this.isFinished())
			{
				this.waitRequested = true;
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

		internal virtual void OnDocumentClosed()
		{
		}

		protected internal virtual void OnPagePrepared()
		{
		}

		protected internal virtual void OnLayoutMetricsChanged(int i1, int i2, int i3)
		{
		}

		protected internal virtual void OnSectionStarted(Section s)
		{
			// Records the data cursor's column count as the last layout index.
			this.lastLayoutIndex = this.dataCursor.GetColumnCount();
		}

		protected internal virtual void AddPage(byte[] barr, int i)
		{
			// Subreports also record the index i in pageBreaks before the page bytes are stored.
			if (!this.IsMainReport())
			{
				this.pageBreaks.addElement(i);
			}
			this.documentOutput.addPage(barr);
		}

		internal virtual bool isFinished()
		{
			return this.finished;
		}
	}
}
