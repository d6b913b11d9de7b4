/*
 * Presents grouped report rows over a row cursor held in rowSource, resolving field, group and
 * summary values for a ReportRendererBase. GetFieldValue dispatches on the field's type code to
 * column reads, formula evaluation, prompt values or summaries. GetGroupValue and
 * GetFormattedGroupValue build on it to produce group keys, wrapping them in date, text or
 * sort-key objects according to the group's sort direction. Cached summary reads need
 * ComputeSummaries to run first. Summary-order group values also need MarkSortedSummaries. Many
 * interface members are fixed stubs that subclasses may override.
 */
using System.Runtime.Serialization;
using System.Security;
using cytanor.lib.list;
using cytanor.report.chart;
using cytanor.report.chart.format;
using cytanor.report.formula;
using cytanor.report.i18n;
using cytanor.report.rowsource;
using cytanor.report.summary;
using ikvm.@internal;
using IKVM.Attributes;
using java.lang;
using java.util;
namespace cytanor.report;

[System.Serializable]
public abstract class GroupedRowSource : java.lang.Object, IGroupedRows, ISummaryCalculator, IReportDataView, java.io.Serializable.__Interface, ISerializable
{
	/// <summary>
	/// Required by the constructor; supplies the data source, formula context, engine and locale
	/// settings that value lookups rely on.
	/// </summary>
	private ReportRendererBase renderer;

	private bool summaryCacheEnabled;

	private bool summarySorted;

	[System.NonSerialized]
	private SummaryFieldBase[] summaryValues;

	private Group[] groups;

	private SummaryField[] summaryFields;

	[System.NonSerialized]
	private IRowSource rowSource;

	public virtual void SetRowSource(IRowSource source)
	{
		rowSource = source;
	}

	public virtual void SetCurrentRow(int i)
	{
		if (rowSource != null)
		{
			// Row indexes are 1-based here (see GetRowIndexBase), so SetCurrentRow(1) moves the
			// source to 0 and SetCurrentRow(0) moves it to -1.
			rowSource.MoveTo(i - 1);
		}
	}

	public virtual object GetFieldValue(bool throwErrors, Field f)
	{
		try
		{
			if (f != null)
			{
				switch (f.type)
				{
				// These types read straight from the row by column index. The index is looked up
				// once from the data source and stored in the field's sort index, so a negative
				// value means it is not resolved yet.
				case 14:
				case 17:
				{
					int num2 = f.GetSortIndex();
					if (num2 < 0)
					{
						f.SetSortIndex(renderer.GetDataSource().GetFieldIndex(f));
						num2 = f.GetSortIndex();
					}
					return getObject(num2);
				}
				case 13:
				{
					FormulaField formulaField = (FormulaField)f;
					// A fresh host is built and prepared on every call, so nothing from an earlier
					// evaluation is reused.
					FormulaHost host = new FormulaHost(this, renderer, formulaField);
					host.SetFormulaData(formulaField);
					host.Prepare();
					return formulaField.EvaluateValue(null, null, host);
				}
				case 16:
					return ((PromptField)f).getValue();
				case 11:
				{
					// When the cache is on, cross-tab summaries come from it: the field's position
					// in GetSummaryFields() is found by name and kept in its sort index, and a
					// null cache or slot yields null. Otherwise, or when no name matches, the data
					// source computes the value.
					if (f is CrossTabSummaryField && IsCached())
					{
						int num3 = f.GetSortIndex();
						if (num3 < 0)
						{
							f.SetSortIndex(IndexOfSummaryField(f));
							num3 = f.GetSortIndex();
						}
						if (num3 >= 0)
						{
							if (GetSummaryValues() == null || GetSummaryValues()[num3] == null)
							{
								return null;
							}
							return GetSummaryValues()[num3].GetValue(rowSource.GetColumnCount());
						}
					}
					return renderer.GetDataSource().GetFieldValue(throwErrors, f);
				}
				default:
					return f.getValue();
				}
			}
			return null;
		}
		catch (FormulaEvalException)
		{
			throw;
		}
		catch (System.Exception ex)
		{
			if (throwErrors)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(ex);
			}
			BaseUtils.printStackTrace(ex);
			renderer.getEngine().setErrorMsg(Throwable.instancehelper_getMessage(ex));
			return renderer.getEngine().getErrorMsg();
		}
	}

	public virtual IRowSource GetRowSource()
	{
		return rowSource;
	}

	public virtual bool IsCached()
	{
		return summaryCacheEnabled;
	}

	public virtual int GetRowIndexBase()
	{
		return 1;
	}

	public virtual int GetColumnCount()
	{
		if (rowSource == null)
		{
			return 0;
		}
		// Adds one to the source's count. A count of -1 gives 0, and a source on its last row
		// lifts that to 1. Example: a count of 4 gives 5.
		int num = rowSource.GetColumnCount() + 1;
		if (num < 1 && rowSource.isLast())
		{
			return 1;
		}
		return num;
	}

	public virtual bool HasNullRows()
	{
		return false;
	}

	public virtual int getRowCount()
	{
		return (rowSource != null) ? rowSource.getRowCount() : 0;
	}

	public virtual bool hasGroupTree()
	{
		return false;
	}

	public virtual object getObject(int fieldIndex)
	{
		return rowSource.getObject(fieldIndex);
	}

	public virtual object GetGroupedValue(Field f)
	{
		// Only fields of type 12 whose group is a date group can be redirected to the group's
		// underlying field.
		if (f != null && f.getType() == 12)
		{
			Group group = f.getGroup();
			if (group.isDate())
			{
				// The underlying field is used unless the group has sort direction 3, has a
				// customized name field of 1 or more, or has direction 4 with the cache on and a
				// string in the summary order's group indexes at GetColumnCount() minus one.
				int num = 1;
				if (group.getSortDirection() == 3)
				{
					num = 0;
				}
				if (group.customizeGroupNameField >= 1)
				{
					num = 0;
				}
				if (group.getSortDirection() == 4 && IsCached())
				{
					BySummaryOrder bySummaryOrder = group.getBySummaryOrder();
					if (bySummaryOrder.GetGroupIndexes() == null)
					{
						// Group indexes are computed lazily. GetGroupIndex is 1-based, so
						// subtracting one gives the zero-based group position.
						bySummaryOrder.ComputeGroups(GetGroupIndex(f) - 1);
					}
					if (bySummaryOrder.GetGroupIndexes()[GetColumnCount() - 1] is string)
					{
						num = 0;
					}
				}
				if (num != 0)
				{
					return GetFieldValue(false, group.getField());
				}
			}
		}
		return GetFieldValue(false, f);
	}

	/// <summary>
	/// Returns the 1-based position of the field's group, or 0 when it is not among groups. The
	/// loop does not stop early, so a group listed twice resolves to its later position. Example: a
	/// match at index 2 gives 3.
	/// </summary>
	protected internal virtual int GetGroupIndex(Field f)
	{
		Group group = f.getGroup();
		int result = 0;
		for (int i = 0; i < getGroupCount(); i++)
		{
			if (getGroup(i) == group)
			{
				result = i + 1;
			}
		}
		return result;
	}

	public virtual bool HasGroupSummary()
	{
		return false;
	}

	/// <summary>
	/// Matches by name only and returns the first index; fields not of type 11, or with a null
	/// name, give -1.
	/// </summary>
	private int IndexOfSummaryField(Field f)
	{
		if (f != null && f.type == 11)
		{
			for (int i = 0; i < GetSummaryFields().Length; i++)
			{
				string name = f.getName();
				if (name != null && java.lang.String.instancehelper_equals(name, GetSummaryFields()[i].getName()))
				{
					return i;
				}
			}
		}
		return -1;
	}

	private object GetSummaryOrderValue(Group g, int i, object obj)
	{
		BySummaryOrder bySummaryOrder = g.getBySummaryOrder();
		if (bySummaryOrder == null)
		{
			throw ReportExceptionFactory.createReportException(ReportErrorCode.fnc, new object[] { g.toString() });
		}
		// The order object is pointed at this source before the data source reads from it.
		bySummaryOrder.SetRowSource(this);
		return renderer.GetDataSource().GetBySummaryOrderValue(this, g, i, obj);
	}

	protected internal virtual void SetSummaryValues(SummaryFieldBase[] arr)
	{
		summaryValues = arr;
	}

	public virtual BySummaryOrder GetBySummaryOrder(int i)
	{
		return getGroup(i).getBySummaryOrder();
	}

	public virtual bool IsGroupExpanded(int i)
	{
		return getGroup(i).getCustomizeGroupNameField() != 0;
	}

	private object GetGroupValue(bool throwErrors, int i)
	{
		Group group = groups[i];
		object resultObject = null;
		// For date groups the key is a DateRow. It holds the first section bound as its key, the
		// value formatted with the renderer's time zone, locale and numeral language, and the
		// value as a Date, with numbers and strings converted first. A null field value leaves the
		// result null.
		if (group.isDate())
		{
			object object1 = GetFieldValue(throwErrors, group.getField());
			if (object1 != null)
			{
				DateRow s = new DateRow();
				FormulaComparer e = renderer.GetFormulaContext().GetAstFactory();
				s.SetKey(e.GetSectionBounds(group.getSectionWillBePrinted(), object1)[0]);
				FormatingProperties formattingProperties = new FormatingProperties(renderer.getTimeZone(), renderer.currentLocale, renderer.getNumeralLanguage());
				s.SetData(group.formatValue(object1, formattingProperties, e, throwErrors));
				if (object1 is Number || object1 is string)
				{
					object1 = e.ToDate(object1);
				}
				s.SetDate((Date)object1);
				resultObject = s;
			}
		}
		else
		{
			resultObject = GetFieldValue(throwErrors, group.getField());
		}
		// Only plain strings are wrapped in TextRow; DateRow results pass through as they are.
		if (resultObject is string)
		{
			TextRow t2 = new TextRow();
			t2.SetText((string)resultObject);
			resultObject = t2;
		}
		switch (group.getSortDirection())
		{
		// Direction 3 discards the computed value and asks the data source for the specified-order
		// value. Direction 4 uses the summary order only when summaries are cached and marked
		// sorted, else keeps the plain value. Direction 2 wraps the value with the current column
		// count.
		case 3:
			return renderer.GetDataSource().GetSpecifiedOrderValue(group, this);
		case 4:
			if (IsCached() && IsSummarySorted())
			{
				return GetSummaryOrderValue(group, i, resultObject);
			}
			break;
		case 2:
			resultObject = OriginalSortKey.Create(2, resultObject, GetColumnCount());
			break;
		}
		return resultObject;
	}

	protected internal virtual void SetSummaryCacheEnabled(bool enabled)
	{
		summaryCacheEnabled = enabled;
	}

	public virtual ReportRendererBase GetColumnMetadata()
	{
		return renderer;
	}

	protected internal virtual bool IsSummarySorted()
	{
		return summarySorted;
	}

	protected internal virtual SummaryField[] GetSummaryFields()
	{
		return summaryFields;
	}

	protected internal virtual SummaryFieldBase[] GetSummaryValues()
	{
		return summaryValues;
	}

	public virtual Group getGroup(int index)
	{
		return groups[index];
	}

	public virtual int getGroupCount()
	{
		return groups.Length;
	}

	protected internal GroupedRowSource(ReportRendererBase u, Group[] garr, SummaryField[] sfarr)
	{
		// Renderer, groups and summary fields must all be non-null; the arrays are stored by
		// reference as given.
		this.summarySorted = false;
		if (u == null)
		{
			throw new IllegalArgumentException("Parameter 'renderer' is null");
		}
		if (garr == null)
		{
			throw new IllegalArgumentException("Parameter 'groups' is null");
		}
		if (sfarr == null)
		{
			throw new IllegalArgumentException("Parameter 'sums' is null");
		}
		this.renderer = u;
		this.groups = garr;
		this.summaryFields = sfarr;
	}

	public virtual bool IsSortedRows()
	{
		return false;
	}

	public virtual IntList GetSortIndexes()
	{
		return new IntList(0);
	}

	public virtual bool IsFiltered()
	{
		return false;
	}

	public virtual int GetSortOrder(int i)
	{
		return getGroup(i).getSortDirection();
	}

	public virtual bool IsGroupVisible(int i)
	{
		return false;
	}

	public virtual void AppendValue(object obj, int i, StringBuilder sb)
	{
	}

	public virtual GroupNode2 BuildValueText(int i, StringBuilder sb, bool b, object obj)
	{
		return null;
	}

	public virtual object AppendFormattedValue(object obj, int i, StringBuilder sb1, StringBuilder sb2)
	{
		return null;
	}

	public virtual void ResetRange(int i1, int i2, int i3, int i4)
	{
	}

	public virtual int GetSummaryType(int i)
	{
		return 0;
	}

	public virtual object GetSummaryValue(int i)
	{
		return null;
	}

	/// <summary>
	/// Column types come from the renderer's field list, indexed from zero, not from the row
	/// source.
	/// </summary>
	public virtual int getColumnType(int index)
	{
		List fields = GetColumnMetadata().GetFields();
		return ((Field)fields.get(index)).getValueType();
	}

	public virtual bool IsSummarized()
	{
		return false;
	}

	public virtual bool HasDetailRows()
	{
		return true;
	}

	public virtual Engine getEngine()
	{
		return renderer.getEngine();
	}

	public virtual bool IsPrinted()
	{
		return renderer.HasNoPageLimit();
	}

	public virtual int GetPageIndex()
	{
		return 0;
	}

	public virtual bool IsGroupOrdered()
	{
		return true;
	}

	public virtual void Attach(ISummaryAccumulator accumulator)
	{
	}

	public virtual void LoadRows(int i1, SummaryKey u, int i2, int i3, bool b, int i4)
	{
		BySummaryOrder bySummaryOrder = GetBySummaryOrder(i1);
		// When b is set, a new group index array of length i4 replaces the old one before filling.
		if (b)
		{
			bySummaryOrder.SetGroupIndexes(new object[i4]);
		}
		bySummaryOrder.FillGroupIndexes(u, i2, i3);
	}

	public virtual object GetValueAt(bool b, int i)
	{
		return GetGroupValue(b, i);
	}

	protected internal virtual object GetFormattedGroupValue(bool b, int i)
	{
		object obj = GetGroupValue(b, i);
		// Null group values become the shared EmptyMarker, so this method never returns null.
		if (obj == null)
		{
			obj = EmptyMarker.instance;
		}
		// Groups with a nonzero customized name field are wrapped in a GroupSortKey and their
		// display name is resolved at once. Its level is the row source's raw count, without the
		// +1 that GetColumnCount adds.
		if (IsGroupExpanded(i))
		{
			cytanor.report.chart.jfree.GroupSortKey c2 = new cytanor.report.chart.jfree.GroupSortKey(this, obj, i);
			c2.SetGroupLevel(GetRowSource().GetColumnCount());
			c2.ResolveDisplayName();
			obj = c2;
		}
		return obj;
	}

	protected internal virtual void MarkSortedSummaries()
	{
		for (int i = 0; i < groups.Length; i++)
		{
			Group group = groups[i];
			// Any group sorted by summary (sort 4 with an order object) turns summarySorted on,
			// which GetGroupValue checks.
			if (group.getSort() == 4 && group.bySummaryOrder != null)
			{
				summarySorted = true;
				BySummaryOrder bySummaryOrder = group.getBySummaryOrder();
				// Clearing the indexes makes GetGroupedValue recompute them on next use.
				bySummaryOrder.SetGroupIndexes(null);
				for (int j = 0; j < bySummaryOrder.getSummaryFieldCount(); j++)
				{
					SummaryField summaryField = bySummaryOrder.getSummaryField(j);
					for (int k = 0; k < GetSummaryFields().Length; k++)
					{
						SummaryField summaryField2 = GetSummaryFields()[k];
						// Each summary field of the order takes the name of a matching report
						// summary field, with the last match winning, so name lookups against
						// GetSummaryFields() can find it.
						if (ChartConverter.compareSummaryFields(summaryField, summaryField2))
						{
							summaryField.setName(summaryField2.getName());
						}
					}
				}
			}
		}
	}

	protected internal virtual void SetSummaryFields(SummaryField[] sfarr)
	{
		if (sfarr == null)
		{
			throw new IllegalArgumentException("Parameter 'sums' is null");
		}
		summaryFields = sfarr;
	}

	protected internal virtual void ComputeSummaries(SummaryField[] sfarr)
	{
		// Static tracker state is reset first. Then every given field is registered with running
		// totals off and with its group index.
		SummaryTracker.InitializeStatics();
		SummaryTracker tracker = new SummaryTracker(this, GetColumnMetadata().GetFormulaContext().GetAstFactory(), false, getRowCount());
		// Passes -1 to MoveTo before the next() loop walks the rows.
		SetCurrentRow(0);
		SummaryField[] array = sfarr;
		foreach (SummaryField summaryField in array)
		{
			summaryField.setRunningTotal(false);
			tracker.Add(summaryField, GetGroupIndex(summaryField), 0);
		}
		tracker.init();
		int num = 0;
		IRowSource l = GetRowSource();
		while (l.next())
		{
			num = l.GetColumnCount();
			// The cast keeps the low 8 bits as a signed value, so a flag of 255 becomes -1.
			int num2 = (sbyte)l.GetCellFlag(num);
			tracker.ApplyValue(num2);
		}
		// Called once after the loop with the last position plus one. With no rows, num stays 0
		// and 1 is passed.
		tracker.AccumulateValue(num + 1);
		Map row = tracker.GetStoresByField();
		// summaryValues is aligned with sfarr by position, each entry taken from the tracker's
		// per-field map. The cache is then switched on and the row reset.
		SetSummaryValues(new SummaryFieldBase[sfarr.Length]);
		for (int j = 0; j < sfarr.Length; j++)
		{
			GetSummaryValues()[j] = (SummaryFieldBase)row.get(sfarr[j]);
		}
		SetSummaryCacheEnabled(true);
		SetCurrentRow(0);
	}

	[HideFromJava]
	public static implicit operator java.io.Serializable(GroupedRowSource source)
	{
		java.io.Serializable result = default(java.io.Serializable);
		result.__ref__ = source;
		return result;
	}

	[HideFromJava]
	[SecurityCritical]
	protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		// Both this method and the deserializing constructor defer to the runtime's Serialization
		// helper.
		Serialization.writeObject(this, info);
	}

	void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
	{
		this.GetObjectData(info, context);
	}

	[HideFromJava]
	protected GroupedRowSource(SerializationInfo info, StreamingContext context)
	{
		Serialization.readObject(this, info);
	}
}
