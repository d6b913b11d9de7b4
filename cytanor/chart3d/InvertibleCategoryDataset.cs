/*
 * Wraps a category dataset so that its rows and columns are swapped and either axis can be shown
 * in mirrored order. Every read goes through an inner TransposedCategoryDataset that exchanges row
 * and column calls on the wrapped dataset; index-based calls are then mirrored by MapRow and
 * MapColumn when the matching flag is set. Refresh caches the counts and reversed key lists that
 * this mirroring needs. A ChangeForwarder registered on the wrapped dataset re-runs Refresh on
 * each change event, which keeps those caches in step with the data.
 */
using System;

namespace cytanor.chart3d
{

	using CategoryDataset = cytanor.jfree.data.category.CategoryDataset;
	using DatasetGroup = cytanor.jfree.data.general.DatasetGroup;
	using DatasetChangeListener = cytanor.jfree.data.general.DatasetChangeListener;
	using DatasetChangeEvent = cytanor.jfree.data.general.DatasetChangeEvent;

	public class InvertibleCategoryDataset : java.lang.Object, CategoryDataset
	{
		/// <summary>
		/// Transposed view of the dataset given to the constructor; all data, group and listener
		/// calls are delegated to it.
		/// </summary>
		private CategoryDataset transposed;
		private bool rowInverted;
		private bool columnInverted;
		/// <summary>
		/// Cached counts used as the mirror length in MapRow and MapColumn; they hold the values
		/// from the last Refresh.
		/// </summary>
		private int rowCount;
		private int columnCount;
		/// <summary>
		/// Read-only copies of the transposed key lists in reverse order, rebuilt by each Refresh
		/// and handed out by getRowKeys and getColumnKeys when inverted.
		/// </summary>
		private java.util.List reversedRowKeys;
		private java.util.List reversedColumnKeys;

		/// <summary>
		/// Runs once in the constructor and again on every change event through ChangeForwarder, so
		/// mirrored indices and reversed keys follow the current data.
		/// </summary>
		private void Refresh()
		{
			rowCount = this.getRowCount();
			columnCount = this.getColumnCount();
			reversedRowKeys = java.util.Collections.unmodifiableList(Reverse(transposed.getRowKeys()));
			reversedColumnKeys = java.util.Collections.unmodifiableList(Reverse(transposed.getColumnKeys()));
		}

		/// <summary>
		/// Mirrors a column index when the row-inverted flag is set: with columnCount 4, index 0
		/// maps to 3 and 3 maps to 0. Negative values, such as -1 for a key that is not found, pass
		/// through unchanged.
		/// </summary>
		private int MapColumn(int i)
		{
			return i >= 0 ?(!this.isRowInverted() ? i : columnCount - i - 1) : i;
		}

		/// <summary>
		/// Builds a new list by inserting each element at the front, so [a, b, c] becomes [c, b,
		/// a]; the input list is left as it was.
		/// </summary>
		private java.util.List Reverse(java.util.List l)
		{
			var reverseOrder = new java.util.ArrayList(l.size());
			for (var i = 0; i < l.size(); i++)
			{
				reverseOrder.add(0, l.get(i));
			}
			return reverseOrder;
		}

		public virtual void addChangeListener(DatasetChangeListener listener)
		{
			transposed.addChangeListener(listener);
		}

		/// <summary>
		/// Mirrors a row index when the column-inverted flag is set: with rowCount 5, index 1 maps
		/// to 3. Negative values pass through unchanged.
		/// </summary>
		private int MapRow(int i)
		{
			return i >= 0 ?(!this.isColumnInverted() ? i : rowCount - i - 1) : i;
		}

		public virtual int getColumnCount()
		{

			return transposed.getColumnCount();
		}

		public virtual int getRowCount()
		{

			return transposed.getRowCount();
		}

		public virtual bool isColumnInverted()
		{
			return columnInverted;
		}


		public virtual bool isRowInverted()
		{
			return this.rowInverted;
		}

		/// <summary>
		/// The transposed view must exist before Refresh reads counts and keys from it. The
		/// forwarder is registered on the wrapped dataset through the transposed view.
		/// </summary>
		public InvertibleCategoryDataset(CategoryDataset cd)
		{
			transposed = new TransposedCategoryDataset(cd);
			Refresh();
			addChangeListener(new ChangeForwarder(this));
		}

		/// <summary>
		/// Only the flag changes; Refresh is not needed because the caches already hold both orders
		/// and the getters choose between them.
		/// </summary>
		public virtual void setRowInverted(bool rowInverted)
		{
			this.rowInverted = rowInverted;
		}

		public virtual void setColumnInverted(bool columnInverted)
		{
			this.columnInverted = columnInverted;
		}

		/// <summary>
		/// The index returned by the transposed view is mapped so that it matches the positions
		/// used by getRowKey and getValue(int, int).
		/// </summary>
		public virtual int getRowIndex(IComparable key)
		{
			return MapRow(transposed.getRowIndex(key));
		}

		public virtual int getColumnIndex(IComparable key)
		{
			return MapColumn(transposed.getColumnIndex(key));
		}

		public virtual IComparable getRowKey(int row)
		{
			return transposed.getRowKey(MapRow(row));
		}

		public virtual IComparable getColumnKey(int column)
		{
			return transposed.getColumnKey(MapColumn(column));
		}

		/// <summary>
		/// Returns the cached reversed list when the column-inverted flag is set, in line with
		/// MapRow.
		/// </summary>
		public virtual java.util.List getRowKeys()
		{
			return !this.isColumnInverted() ? transposed.getRowKeys() : reversedRowKeys;
		}

		public virtual java.util.List getColumnKeys()
		{
			return !this.isRowInverted() ? transposed.getColumnKeys() : reversedColumnKeys;
		}

		public virtual java.lang.Number getValue(int row, int column)
		{
			return transposed.getValue(MapRow(row), MapColumn(column));
		}

		/// <summary>
		/// Key-based lookup ignores the inversion flags, because keys do not depend on position.
		/// </summary>
		public virtual java.lang.Number getValue(IComparable rowKey, IComparable columnKey)
		{
			return transposed.getValue(rowKey, columnKey);
		}

		public virtual DatasetGroup getGroup()
		{

			return transposed.getGroup();
		}

		public virtual void setGroup(DatasetGroup group)
		{
			transposed.setGroup(group);
		}

		public virtual void removeChangeListener(DatasetChangeListener listener)
		{
			transposed.removeChangeListener(listener);
		}

		/// <summary>
		/// Presents the source with rows and columns exchanged: each row method calls the matching
		/// column method of the source, and the reverse.
		/// </summary>
		internal class TransposedCategoryDataset : java.lang.Object, CategoryDataset
		{
			private CategoryDataset source;

			public TransposedCategoryDataset(CategoryDataset source)
			{
				this.source = source;
			}

			public virtual void addChangeListener(DatasetChangeListener listener)
			{
				source.addChangeListener(listener);
			}

			public virtual int getColumnCount()
			{

				return source.getRowCount();
			}

			public virtual int getColumnIndex(IComparable key)
			{
				return source.getRowIndex(key);
			}

			public virtual IComparable getColumnKey(int column)
			{
				return source.getRowKey(column);
			}

			public virtual java.util.List getColumnKeys()
			{
				return source.getRowKeys();
			}

			public virtual DatasetGroup getGroup()
			{

				return source.getGroup();
			}

			public virtual int getRowCount()
			{

				return source.getColumnCount();
			}

			public virtual int getRowIndex(IComparable key)
			{
				return source.getColumnIndex(key);
			}

			public virtual IComparable getRowKey(int row)
			{
				return source.getColumnKey(row);
			}

			public virtual java.util.List getRowKeys()
			{
				return source.getColumnKeys();
			}

			public virtual java.lang.Number getValue(IComparable rowKey, IComparable columnKey)
			{
				// Arguments are exchanged, so (row, column) here is (column, row) in the source.
				return source.getValue(columnKey, rowKey);
			}

			public virtual java.lang.Number getValue(int row, int column)
			{
				return source.getValue(column, row);
			}

			public virtual void removeChangeListener(DatasetChangeListener listener)
			{
				source.removeChangeListener(listener);
			}

			public virtual void setGroup(DatasetGroup group)
			{
				source.setGroup(group);
			}
		}


		/// <summary>
		/// Listener that keeps the owner's cached counts and reversed keys current by calling
		/// Refresh on every dataset change.
		/// </summary>
		internal class ChangeForwarder : java.lang.Object, DatasetChangeListener
		{
			internal InvertibleCategoryDataset owner;


			internal ChangeForwarder(InvertibleCategoryDataset owner)
			{
				this.owner = owner;
			}
			public virtual void datasetChanged(DatasetChangeEvent @event)
			{
				owner.Refresh();
			}
		}

	}
}
