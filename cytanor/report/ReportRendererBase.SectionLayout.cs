/*
 * Measures, places and paints report elements section by section. It also rolls a section back so
 * it can be laid out again at a new position, mirrors the layout for right-to-left locales,
 * resolves fields by prefixed name, and moves the cursor through multi-column layouts.
 * CaptureState saves the cursor, the element-store write position, the layout state and the
 * formula variables into a state object. CloseSection later uses renderState and checkpointIndex
 * to undo a section's output. PlaceSectionAt combines the two: when a section sits at the bottom
 * of the page outside continuous mode, it is closed with rollback and laid out again.
 */
namespace cytanor.report
{
	public abstract partial class ReportRendererBase : ReportBase, IRowSourceHolder, cytanor.report.layout.ILayoutRenderer, ITextLayoutProvider, java.lang.Runnable
	{
		protected internal virtual int MeasureBlock(cytanor.report.renderer.@base.ElementRenderer renderer)
		{
			return 0;
		}

		protected internal virtual int MeasureFieldElement(cytanor.report.renderer.@base.FieldFormatter renderer, int height)
		{
			return WriteField((FieldElement)renderer.GetElement(), height);
		}

		protected internal virtual int MeasureSpacer(cytanor.report.renderer.@base.InteractiveSortRenderer renderer)
		{
			return 0;
		}

		protected internal virtual void PaintLineElement(cytanor.report.renderer.@base.LineElementState state, int x1, int y1, int x2, int y2, AbstractLineElement element)
		{
			// Type 37 elements are cast to Line and drawn by DrawLine with false. Every other line
			// element goes to DrawLineElement with true.
			if (element.type == 37)
			{
				DrawLine(x1, y1, x2, y2, (Line)element, false);
			}
			else
			{
				DrawLineElement(x1, y1, x2, y2, element, true);
			}
		}

		/// <summary>
		/// Copies the current cursor values into state, then applies it through ApplyRenderState.
		/// These are currentY, the element-store write position, the data cursor's row base and
		/// column count, and whether currentY equals pageNumber.
		/// </summary>
		internal void CaptureState(cytanor.report.renderer.@base.LineRenderState state)
		{
			state.IsBorderVisible = true;
			state.LineCount = printWidth;
			state.LineSpacing = groupLevel;
			state.MaxLineWidth = elementStore.GetWritePosition();
			state.CurrentColumn = layoutIndex;
			state.LineHeight = dataCursor.GetRowIndexBase();
			state.ElementCount = dataCursor.GetColumnCount();
			state.IsJustified = hasPendingEnd;
			state.IsStrikethrough = currentY == pageNumber;
			state.PageIndex = currentY;
			currentLayout.ExportState(state);
			// The variables added to state.FormulaEngine here are the ones CloseSection removes
			// from renderState.FormulaEngine during a rollback.
			GetFormulaContext().AddVariables(state.FormulaEngine);
			this.ApplyRenderState(state);
		}

		protected internal virtual void BeginSection(cytanor.report.renderer.@base.SectionRenderer renderer, int height)
		{
			// Saves hasPendingEnd in isLayoutPending so CloseSection can put it back if the
			// section is rolled back.
			isLayoutPending = hasPendingEnd;
		}

		private void PlaceSectionAt(cytanor.report.renderer.@base.SectionRenderer renderer, int height, int offset, bool first, bool last)
		{
			int firstFlag = first ? 1 : 0;
			int lastFlag = last ? 1 : 0;
			Section section = renderer.GetSection();
			// Rollback happens only when all four conditions hold. The section is then re-anchored
			// so its bottom lands at recordCount: with recordCount 1000 and height 120, currentY
			// becomes 880, and then advances by what LayoutSection returns.
			if (renderer.IsAtBottomOfPage() && !IsContinuousMode() && height > 0 && offset == 0)
			{
				CloseSection(renderer, true);
				currentY = recordCount - height;
				section.YPosition = currentY;
				section.XPosition = currentX;
				currentY += LayoutSection(renderer, height, 0, firstFlag != 0, lastFlag != 0);
				OnSectionStarted(section);
			}
			else
			{
				OnSectionStarted(section);
			}
		}

		/// <summary>
		/// Goes through the layout's pending line elements for this section. It sets each element's
		/// vertical extent, paints it, and removes from the iterator those that are finished.
		/// </summary>
		protected internal virtual void ProcessSectionElements(cytanor.report.renderer.@base.SectionRenderer renderer, int height, bool flag)
		{
			Section section = renderer.GetSection();
			java.util.Iterator iterator = currentLayout.IterateSection(section);
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				cytanor.report.renderer.@base.LineElementState state = (cytanor.report.renderer.@base.LineElementState)iterator.next();
				AbstractLineElement element = state.GetLineElement();
				int isMultiSection = element.isMultiSectionElement() ? 1 : 0;
				if (state.GetContinuesPastSection() && isMultiSection != 0)
				{
					// A multi-section element that continues past this section only gets its end
					// updated. For example, with YPosition 500, y2 300 and height 200, the end
					// becomes 500 + min(300, 200) = 700.
					state.SetEndIndex(!element.isExtendToBottomOfSectionWhenPrinting() ? (section.YPosition + java.lang.Math.min(element.getY2(), height)) : (currentY + height));
				}
				else
				{
					int startY = state.GetStartIndex();
					int endY;
					if (element.isExtendToBottomOfSectionWhenPrinting())
					{
						if (element.type == 37)
						{
							// A line counts as horizontal when its YPosition equals y2 and it is
							// not multi-section.
							int isHorizontal = !(element.YPosition == element.getY2() && isMultiSection == 0) ? 0 : 1;
							if (isHorizontal != 0 && renderer.IsSuppressed())
							{
								// A horizontal line in a suppressed renderer is skipped with start
								// -1 and stays in the iterator.
								state.SetStartIndex(-1);
								continue;
							}
							// A horizontal line is drawn at currentY + height - IndentWidth, with
							// start equal to end. Other lines run from their stored start down to
							// the section bottom.
							startY = ((isHorizontal == 0) ? state.GetStartIndex() : (currentY + height - element.IndentWidth));
							endY = ((isHorizontal == 0) ? (currentY + height) : startY);
						}
						else
						{
							endY = currentY + height;
							if (HasFeatureLevel10() && cytanor.report.renderer.BorderFormulas.GetDropShadow(element))
							{
								// With feature level 10 and a drop shadow, the end is raised by 75
								// units.
								endY += -75;
							}
						}
						state.SetStartIndex(-1);
					}
					else
					{
						// Clips the end to the section height: YPosition 500, y2 250 and height
						// 200 give an end of 700.
						endY = ((element.getY2() > height) ? (section.YPosition + height) : (section.YPosition + element.getY2()));
					}
					// A single-section element is always painted. A multi-section element is
					// painted only when its extent is positive.
					if (endY > startY || isMultiSection == 0)
					{
						PaintLineElement(state, element.XPosition, startY, element.getX2(), endY, element);
						// Elements whose parent section is type 25 leave the iterator once
						// painted. When the current section is type 29, they are also permanently
						// suppressed and their suppress formula is cleared.
						if (element.ParentSection.type == 25)
						{
							if (section.type == 29)
							{
								element.Suppress = true;
								element.SuppressFormula = null;
							}
							iterator.@remove();
							continue;
						}
					}
				}
				// Single-section elements are dropped unless the renderer is suppressed.
				// Multi-section elements stay for later sections.
				if (isMultiSection == 0 && !renderer.IsSuppressed())
				{
					iterator.@remove();
				}
			}
		}

		/// <summary>
		/// Without restore, this only calls OnSectionClosed with a null node. With restore, it
		/// discards the section's layout and restores the pending-end flag. It then drops pending
		/// items, formula variables and row caches, re-imports the layout, and truncates the
		/// element store back to checkpointIndex.
		/// </summary>
		private void CloseSection(cytanor.report.renderer.@base.SectionRenderer renderer, bool restore)
		{
			int restoreFlag = restore ? 1 : 0;
			GroupNode2 node = null;
			if (restoreFlag != 0)
			{
				Section section = renderer.GetSection();
				section.DiscardLayout(this, renderer);
				hasPendingEnd = isLayoutPending;
				java.util.ArrayList pendingItems = GetPendingItems();
				if (pendingItems != null && currentPageIndex != -1)
				{
					// Removes the items from currentPageIndex to the end of the list. A value of
					// -1 leaves the list untouched.
					pendingItems.subList(currentPageIndex, pendingItems.size()).clear();
				}
				GetFormulaContext().RemoveVariables(renderState.FormulaEngine);
				currentLayout.ImportState(renderState);
				SetFormulaFields(formulaFields, 0);
				if (elementStore.GetWritePosition() > checkpointIndex)
				{
					// The node read at checkpointIndex after truncation is passed to
					// OnSectionClosed, and groupTreeMarker is reset to that index.
					elementStore.Truncate(checkpointIndex);
					node = elementStore.GetNode(checkpointIndex);
					groupTreeMarker = checkpointIndex;
				}
			}
			OnSectionClosed(renderer, restoreFlag != 0, node);
		}

		/// <summary>
		/// Hook that does nothing by default. It receives the rollback flag and, after a
		/// truncation, the node at the checkpoint; otherwise it gets null.
		/// </summary>
		protected internal virtual void OnSectionClosed(cytanor.report.renderer.@base.SectionRenderer renderer, bool restored, GroupNode2 node)
		{
		}

		protected internal virtual int MeasureText(cytanor.report.renderer.@base.TextRenderer renderer, int height)
		{
			return WriteLabel((Text)renderer.GetElement(), height);
		}

		public void StartBackgroundTask(java.lang.Runnable task)
		{
			// The main report, when not already on a pool thread, submits the task as a RenderJob.
			// Any other case starts it as a sub-thread carrying a RenderSession.
			if (IsMainReport() && !cytanor.thread.ThreadPool.DEFAULT.isPoolThread())
			{
				cytanor.thread.job.manager.JobManager.instance().submitJob(new cytanor.report.renderer.@base.RenderJob(task, this));
			}
			else
			{
				cytanor.thread.ThreadPool.DEFAULT.startSubThread(task, new cytanor.report.renderer.@base.RenderSession(this));
			}
		}

		private void ApplyRightToLeftLayout(java.util.ResourceBundle bundle)
		{
			// Does nothing unless the bundle's locale orientation is right-to-left.
			isRightToLeft = (java.awt.ComponentOrientation.getOrientation(bundle.getLocale()) == java.awt.ComponentOrientation.RIGHT_TO_LEFT);
			if (!isRightToLeft)
			{
				return;
			}
			ReportProperties reportProperties = getReportProperties();
			java.util.ArrayList sections = GetSections();
			int i = 0;
			int sectionCount = sections.size();
			while (i < sectionCount)
			{
				Section section = (Section)sections.get(i);
				Area area = (Area)section.getParent();
				int isMultiColumn = IsMultiColumnRegion(area) ? 1 : 0;
				// Mirroring happens within the column width for multi-column regions, and
				// otherwise within the paper width minus both margins.
				int paperWidth = (isMultiColumn != 0) ? columnWidth : (reportProperties.getPaperWidth() - reportProperties.getMarginLeft() - reportProperties.getMarginRight());
				java.util.List elements = section.GetElementList();
				int j = 0;
				int elementCount = elements.size();
				while (j < elementCount)
				{
					Element element = (Element)elements.get(j);
					// For the line types, the endpoints swap as they mirror: width 1000, x 100 and
					// x2 300 become x 700 and x2 900. Other elements use x' = W - x - width, so x
					// 100 with width 200 becomes 700.
					if (element.type == 37 || element.type == 38)
					{
						AbstractLineElement abstractLineElement = (AbstractLineElement)element;
						int x = abstractLineElement.getX2();
						abstractLineElement.setX2(paperWidth - abstractLineElement.XPosition);
						abstractLineElement.XPosition = paperWidth - x;
					}
					else
					{
						element.XPosition = paperWidth - element.XPosition - element.getWidth();
					}
					switch (element.type)
					{
					case 35:
					{
						Text text = (Text)element;
						for (int k = 0; k < text.getParagraphCount(); k++)
						{
							Paragraph paragraph = text.getParagraph(k);
							// Text paragraphs are remapped with 11 as the value type. Fields pass
							// their own field's value type.
							paragraph.setHorAlign(MapAlignment(paragraph.getHorAlign(), 11));
						}
						break;
					}
					case 36:
					{
						FieldElement fieldElement = (FieldElement)element;
						fieldElement.setHorAlign(MapAlignment(fieldElement.getHorAlign(), fieldElement.getField().getValueType()));
						break;
					}
					case 39:
					{
						Subreport subreport = (Subreport)element;
						ReportRendererBase engine = subreport.getEngine().ReportModel;
						// The embedded engine is given the subreport's width with zero margins,
						// and is then mirrored recursively with the same bundle.
						engine.getReportProperties().setPaperWidth(subreport.getWidth());
						engine.getReportProperties().setMarginLeft(0);
						engine.getReportProperties().setMarginRight(0);
						engine.ApplyRightToLeftLayout(bundle);
						break;
					}
					}
					j++;
				}
				i++;
			}
			// Once every section is mirrored, the left and right margins are swapped.
			int marginLeft = reportProperties.getMarginLeft();
			reportProperties.setMarginLeft(reportProperties.getMarginRight());
			reportProperties.setMarginRight(marginLeft);
		}

		internal virtual Field FindField(bool throwIfMissing, int kind, string name)
		{
			int throwFlag = throwIfMissing ? 1 : 0;
			// A null or empty name returns null even when throwIfMissing is set.
			if (name == null || java.lang.String.instancehelper_length(name) == 0)
			{
				return null;
			}
			Field[] fields = null;
			switch (kind)
			{
			case 14:
			{
				DatabaseField databaseField = GetRecordList().GetFieldByName(name);
				// A database field with a nonzero columnIndex is replaced by the record list's
				// field at columnIndex - 1.
				if (databaseField != null && databaseField.columnIndex != 0)
				{
					return GetRecordList().GetField(databaseField.columnIndex - 1);
				}
				return databaseField;
			}
			case 16:
				// Each list kind strips its optional prefix and then matches the name
				// case-insensitively. Unknown kinds leave fields null and return null without
				// throwing.
				if (java.lang.String.instancehelper_startsWith(name, "?"))
				{
					name = java.lang.String.instancehelper_substring(name, 1);
				}
				fields = GetPromptFields();
				break;
			case 13:
				if (java.lang.String.instancehelper_startsWith(name, "@"))
				{
					name = java.lang.String.instancehelper_substring(name, 1);
				}
				fields = formulaFields;
				break;
			case 11:
				if (java.lang.String.instancehelper_startsWith(name, "#"))
				{
					name = java.lang.String.instancehelper_substring(name, 1);
				}
				fields = summaryFields;
				break;
			case 17:
				if (java.lang.String.instancehelper_startsWith(name, "%"))
				{
					name = java.lang.String.instancehelper_substring(name, 1);
				}
				fields = sqlFields;
				break;
			}
			if (fields != null)
			{
				for (int j = 0; j < fields.Length; j++)
				{
					Field field = fields[j];
					if (java.lang.String.instancehelper_equalsIgnoreCase(name, field.name))
					{
						return field;
					}
				}
				if (throwFlag != 0)
				{
					// The error carries the name after its prefix was stripped, along with the
					// label for the kind.
					object[] args = new object[]
					{
						name,
						Field.GetTypeLabel(kind)
					};
					throw ReportExceptionFactory.createReportException(cytanor.report.i18n.ReportErrorCode.flf, args);
				}
			}
			return null;
		}

		private void LayoutRow(bool firstPass, bool lastPass, bool multiColumn, bool forceBreak)
		{
			int multiColumnFlag = multiColumn ? 1 : 0;
			int forceBreakFlag = forceBreak ? 1 : 0;
			int firstPassFlag = firstPass ? 1 : 0;
			int lastPassFlag = lastPass ? 1 : 0;
			// A normal row, or a forced break when labelAcrossThenDown is set or the column has not moved down yet,
			// finishes the pass here instead of moving to the next column.
			if (multiColumnFlag == 0 || (forceBreakFlag != 0 && getReportProperties().labelAcrossThenDown) || (forceBreakFlag != 0 && columnStartY == currentY))
			{
				// Flushes a pending pass before sections are processed. Only a single-column row
				// processes sections here.
				if (needsFlush)
				{
					FinishPass();
				}
				if (multiColumnFlag == 0)
				{
					ProcessSections(true, true);
				}
				maxBottom = java.lang.Math.max(maxBottom, currentY);
				RunLayoutPass(firstPassFlag != 0, lastPassFlag != 0);
				if (isIndentedLayout)
				{
					ComputeGroupOffset();
				}
				return;
			}
			// The column offset grows before the fit check, so it has already advanced even when a
			// new column row or pass starts.
			columnOffset += clipWidth;
			// When the next column would not fit, labelAcrossThenDown starts a new column row below the lowest
			// bottom seen so far; otherwise a new pass begins.
			if (currentX + clipWidth + columnWidth > availableHeight)
			{
				if (getReportProperties().labelAcrossThenDown)
				{
					maxBottom = java.lang.Math.max(maxBottom, currentY);
					currentY = (columnStartY = maxBottom);
					columnOffset = 0;
					// The layout pass runs only when the new column row starts past recordCount.
					int pastEnd = (currentY > recordCount) ? 1 : 0;
					ProcessSections(true, pastEnd != 0);
					if (isIndentedLayout)
					{
						ComputeGroupOffset();
					}
					else
					{
						currentX = 0;
					}
					if (pastEnd != 0)
					{
						RunLayoutPass(firstPassFlag != 0, lastPassFlag != 0);
					}
				}
				else
				{
					ProcessSections(true, true);
					RunLayoutPass(firstPassFlag != 0, lastPassFlag != 0);
				}
			}
			else
			{
				// The next column fits, so the cursor moves right and back up to the column's
				// start Y. maxBottom keeps the lowest bottom seen.
				ProcessSections(true, false);
				currentX += clipWidth;
				maxBottom = java.lang.Math.max(maxBottom, currentY);
				currentY = columnStartY;
			}
		}

		/// <summary>
		/// Invalidates each formula field's cache for the given row. A null array is ignored.
		/// </summary>
		internal virtual void SetFormulaFields(FormulaField[] fields, int row)
		{
			if (fields == null)
			{
				return;
			}
			for (int j = 0; j < fields.Length; j++)
			{
				fields[j].InvalidateRowCache(row);
			}
		}

		public static int GetFieldKind(string name)
		{
			// Returns the same kind codes that FindField uses for prefix stripping. Names without
			// a prefix map to 14, and a null or empty name maps to -1.
			if (name == null || java.lang.String.instancehelper_length(name) == 0)
			{
				return -1;
			}
			char prefix = java.lang.String.instancehelper_charAt(name, 0);
			switch (prefix)
			{
			case '#':
				return 11;
			case '%':
				return 17;
			case '?':
				return 16;
			case '@':
				return 13;
			default:
				return 14;
			}
		}

		private void RenderGroupBands(Group group)
		{
			// The header is always painted. The footer is painted only when it exists.
			PaintSections(group.getHeader());
			if (group.getFooter() != null)
			{
				PaintSections(group.getFooter());
			}
		}

		private bool ShouldBreakGroup(Group group, int line)
		{
			// A value of 0 never breaks and a negative value always breaks. With 3 and two orphan
			// lines counted from line - baseIndex, it breaks.
			int keepTogether = group.keepGroupTogether;
			if (keepTogether == 0)
			{
				return false;
			}
			if (keepTogether < 0)
			{
				return true;
			}
			return keepTogether > CountOrphanLines(line - baseIndex);
		}

		internal bool IsMultiColumnRegion(Region region)
		{
			// A type 34 region is multi-column whenever the report is. Types 31 and 32 also count
			// when the XG property is set.
			if (!hasMultiColumn)
			{
				return false;
			}
			if (region.type == 34)
			{
				return true;
			}
			return getReportProperties().XG && (region.type == 31 || region.type == 32);
		}

		protected internal virtual void SetSubreportOffsets(ReportRendererBase subEngine, Subreport subreport)
		{
			// Places the sub-engine at the subreport's position plus this renderer's cursor and
			// margins. In multi-column reports, this renderer's own offsetY is added as well, so
			// the offset builds up through nesting.
			subEngine.leftOffset = subreport.XPosition + currentX + getReportProperties().getMarginLeft();
			subEngine.offsetY = subreport.YPosition + currentY + getReportProperties().getMarginTop();
			subEngine.ColumnX = subreport.getWidth();
			if (hasMultiColumn)
			{
				subEngine.offsetY += offsetY;
			}
		}
	}
}
