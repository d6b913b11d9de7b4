/*
 * Holds a snapshot of a processor's rows. Capture copies the field reference names, the values of
 * every row and three flags, and AddRow feeds the snapshot back through LoadData. Capture must run
 * before AddRow, because AddRow reads the arrays that Capture fills.
 */
using System;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using ikvm.@internal;
using java.util;
namespace cytanor.report.rowsource.cache
{
	[Serializable]
	public class CachedRows : java.lang.Object, IRowCache, java.io.Serializable.__Interface, ISerializable
	{
		private string[] fieldNames;

		private object[][] rows;

		private bool hasNullRows;

		private bool skipSort;

		private bool skipDistinct;

		public CachedRows()
		{
		}

		public virtual void Capture(ReportRowProcessor dataSource)
		{
			ReportRendererBase reportOptions = dataSource.GetColumnMetadata();
			List fields = reportOptions.GetFields();
			fieldNames = new string[fields.size()];
			for (int i = 0; i < fieldNames.Length; i++)
			{
				Field field = (Field)fields.get(i);
				fieldNames[i] = field.getRefName();
			}
			IRowSource rowSource = dataSource.GetRowSource2();
			int rowCount = rowSource.getRowCount();
			// The column count is taken from GetVisibleRowCount, and each row holds that many
			// values, read after MoveTo.
			int columnCount = rowSource.GetVisibleRowCount();
			rows = new object[rowCount][];
			// Maps each distinct non-null value to its first instance, so equal values across rows
			// share one object; nulls are stored as they are.
			HashMap hashMap = new HashMap();
			for (int j = 0; j < rowCount; j++)
			{
				rowSource.MoveTo(j);
				rows[j] = new object[columnCount];
				for (int k = 0; k < columnCount; k++)
				{
					object value = rowSource.getObject(k);
					if (value != null)
					{
						object shared = hashMap.get(value);
						if (shared != null)
						{
							value = shared;
						}
						else
						{
							hashMap.put(value, value);
						}
					}
					rows[j][k] = value;
				}
			}
			hasNullRows = dataSource.HasNullRows();
			// Stored inverted: true means sorting, or distinct handling, is not needed when the
			// rows are loaded again.
			skipSort = !dataSource.MustSortOnRowSource();
			skipDistinct = !dataSource.IsDistinctEnabled();
		}

		public virtual void AddRow(ReportRowProcessor dataSource)
		{
			// Clone copies only the outer array, so LoadData may replace whole rows without
			// touching the cache, but the row arrays themselves are shared with the cache.
			dataSource.LoadData(fieldNames, (object[][])rows.Clone(), skipSort, hasNullRows, skipDistinct);
		}

		[HideFromJava]
		public static implicit operator java.io.Serializable(CachedRows value)
		{
			java.io.Serializable result = default(java.io.Serializable);
			result.__ref__ = value;
			return result;
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}

		[HideFromJava]
		protected CachedRows(SerializationInfo info, StreamingContext context)
		{
			Serialization.readObject(this, info);
		}
	}
}
