/*
 * Keeps the continuation rows of vertically merged cells in a list sorted by row, then column.
 * AddContinuationCells queues one ContinuationCell for each row a MergedCell spans after its
 * first. Before the crosstab writer emits a cell at a given position, FlushCellsBefore writes
 * every queued continuation that belongs earlier into the writer's cell and row buffers.
 */
using System;
using java.util;

namespace cytanor.report.renderer.rtf.crosstab
{
	public class CellQueue : global::java.lang.Object
	{
		private global::java.util.List pendingCells;

		private RtfDocumentWriter document;

		private RtfCrosstabWriter crosstabWriter;

		/// <summary>
		/// Inserts ahead of the first queued cell that is not before the new one, which keeps the
		/// list sorted. A cell at the same position goes ahead of the existing one.
		/// </summary>
		private void InsertSorted(ContinuationCell cell)
		{
			int row = cell.getRow();
			int column = cell.getColumn();
			int count = this.pendingCells.size();
			for (int index = 0; index < count; ++index)
			{
				if (!((ContinuationCell) this.pendingCells.get(index)).IsBefore(row, column))
				{
					this.pendingCells.add(index, cell);
					return;
				}
			}
			this.pendingCells.add(cell);
		}

		public CellQueue(RtfDocumentWriter document, RtfCrosstabWriter crosstabWriter)
		{
			this.document = document;
			this.crosstabWriter = crosstabWriter;
			this.pendingCells = new global::java.util.LinkedList();
		}

		/// <summary>
		/// Only the head of the list is examined on each pass, since the list is sorted. The loop
		/// stops at the first cell at or after (row, column) and removes each cell it writes.
		/// </summary>
		public virtual void FlushCellsBefore(int row, int column)
		{
			int count = this.pendingCells.size();
			for (int index = 0; index < count; ++index)
			{
				ContinuationCell cell = (ContinuationCell) this.pendingCells.get(0);
				if (!cell.IsBefore(row, column))
				{
					break;
				}
				// Continuations are always written with rotation 0.
				cell.WriteContinuation(this.crosstabWriter.GetCellBuffer(), this.document, 0);
				cell.WriteCellTerminator(this.crosstabWriter.GetRowBuffer());
				this.pendingCells.remove(0);
			}
		}

		public virtual void AddContinuationCells(MergedCell cell)
		{
			// A span of 1 adds nothing. A MergedCell at row 2 with span 3 queues cells for rows 3
			// and 4.
			int rowSpan = cell.GetRowSpan();
			for (int index = 1; index < rowSpan; ++index)
			{
				this.InsertSorted(new ContinuationCell(cell, index));
			}
		}

		public virtual void clear()
		{
			this.pendingCells.clear();
		}
	}
}
