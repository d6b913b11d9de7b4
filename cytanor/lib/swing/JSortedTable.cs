/*
 * Lets a table's rows be reordered by a TableSorter while callers keep using model row indices.
 * setModel wraps each model in one shared sorter and installs the sorter as the JTable's model, so
 * the view shows sorted rows. The selection getters and setters translate through getModelRow and
 * getViewRow, so outside callers pass and receive model indices.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using javax.swing;
using javax.swing.table;

namespace cytanor.lib.swing
{
	[SourceFile("JSortedTable.java")]
	[Serializable]
	public class JSortedTable : JTable
	{
		[LineNumberTable(new byte[]
		{
			159,
			115,
			162,
			101,
			131
		})]
		public virtual int getModelRow(int row)
		{
			// Negative rows pass through unchanged, so the -1 that means no selection never
			// reaches the sorter.
			if (row < 0)
			{
				return row;
			}
			return this.sorter.modelIndex(row);
		}

		[LineNumberTable(new byte[]
		{
			159,
			112,
			162,
			101,
			131
		})]
		public virtual int getViewRow(int row)
		{
			if (row < 0)
			{
				return row;
			}
			return this.sorter.viewIndex(row);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			131,
			66,
			104,
			105,
			140,
			109,
			109,
			116
		})]
		public override void setModel(TableModel model)
		{
			this.originalModel = model;
			// The sorter is created once and reused, so a later setModel only changes the wrapped
			// model and getSorter keeps returning the same object.
			if (this.sorter == null)
			{
				this.sorter = new TableSorter();
			}
			this.sorter.setTableModel(model);
			// The base table gets the sorter, not the raw model; the raw model stays reachable
			// through getOriginalModel.
			base.setModel(this.sorter);
			this.sorter.setTableHeader(this.getTableHeader());
		}

		[LineNumberTable(new byte[]
		{
			159,
			136,
			162,
			105,
			111
		})]
		public JSortedTable()
		{
			this.setModel(this.originalModel);
		}

		[LineNumberTable(new byte[]
		{
			159,
			134,
			162,
			105,
			106
		})]
		public JSortedTable(TableModel model)
		{
			this.setModel(model);
		}

		[LineNumberTable(58)]
		public virtual TableModel getOriginalModel()
		{
			return this.originalModel;
		}

		[LineNumberTable(66)]
		public virtual TableSorter getSorter()
		{
			return this.sorter;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(74)]
		public override int getSelectedRow()
		{
			return this.getModelRow(base.getSelectedRow());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			122,
			130,
			104,
			104,
			45,
			167
		})]
		public override int[] getSelectedRows()
		{
			int[] selectedRows = base.getSelectedRows();
			for (int i = 0; i < selectedRows.Length; i++)
			{
				// Converts each view index to its model index in place; the array keeps view
				// order, not model order.
				selectedRows[i] = this.getModelRow(selectedRows[i]);
			}
			return selectedRows;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			119,
			130,
			119
		})]
		public override void addRowSelectionInterval(int index0, int index1)
		{
			// Takes model rows and converts them to view rows. After sorting, the rows of the range
			// need not be adjacent in the view, so each one is converted and added separately.
			int step = (index0 <= index1) ? 1 : -1;
			// Walks from index0 to index1 inclusive in either direction: index0 5 and index1 3
			// visit 5, 4, 3.
			for (int i = index0; ; i += step)
			{
				int viewRow = this.getViewRow(i);
				base.addRowSelectionInterval(viewRow, viewRow);
				if (i == index1)
				{
					break;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			117,
			130,
			119
		})]
		public override void setRowSelectionInterval(int index0, int index1)
		{
			// The first row goes through the base set call so the old selection is replaced, and
			// the rest are added one by one because their view rows need not be adjacent. For 2 to
			// 4, view(2) is set, then view(3) and view(4) are added.
			int first = this.getViewRow(index0);
			base.setRowSelectionInterval(first, first);
			int step = (index0 <= index1) ? 1 : -1;
			for (int i = index0; i != index1; )
			{
				i += step;
				int viewRow = this.getViewRow(i);
				base.addRowSelectionInterval(viewRow, viewRow);
			}
		}

		[HideFromJava]
		protected JSortedTable(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		private const long serialVersionUID = 1L;

		private TableModel originalModel;

		private TableSorter sorter;
	}
}
