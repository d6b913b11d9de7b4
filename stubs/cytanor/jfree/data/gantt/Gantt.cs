// Stand-in for the relocated chart library's Gantt data (cytanor.jfree.data.gantt): tasks with periods and completion, as real data.
using System;
using System.Collections.Generic;
using System.Linq;
using cytanor.jfree.data.general;
using cytanor.jfree.data.time;

namespace cytanor.jfree.data.gantt
{
    [Serializable]
    public partial class Task : java.lang.Object, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        private string description; private TimePeriod duration; private java.lang.Double percentComplete;
        private List<Task> subtasks = new();
        public Task(string description, TimePeriod duration) { this.description = description ?? throw new java.lang.IllegalArgumentException("Null 'description' argument."); this.duration = duration; }
        public Task(string description, java.util.Date start, java.util.Date end) : this(description, new SimpleTimePeriod(start, end)) { }
        public virtual string getDescription() => description; public virtual void setDescription(string d) => description = d ?? throw new java.lang.IllegalArgumentException("Null 'description' argument.");
        public virtual TimePeriod getDuration() => duration; public virtual void setDuration(TimePeriod d) => duration = d;
        public virtual java.lang.Double getPercentComplete() => percentComplete;
        public virtual void setPercentComplete(java.lang.Double p) => percentComplete = p;
        public virtual void setPercentComplete(double p) => percentComplete = new java.lang.Double(p);
        public virtual void addSubtask(Task subtask) => subtasks.Add(subtask ?? throw new java.lang.IllegalArgumentException("Null 'subtask' argument."));
        public virtual void removeSubtask(Task subtask) => subtasks.Remove(subtask);
        public virtual int getSubtaskCount() => subtasks.Count;
        /// <summary>
        /// A bad index makes the List&lt;T&gt; indexer throw .NET's ArgumentOutOfRangeException
        /// here, while JFreeChart's Task, backed by a java.util.List, throws
        /// IndexOutOfBoundsException; get(int), getRowKey and getColumnKey below behave the same
        /// way.
        /// </summary>
        public virtual Task getSubtask(int index) => subtasks[index];
        public virtual object clone() { var c = (Task)MemberwiseClone(); c.subtasks = new(subtasks); return c; }
    }

    [Serializable]
    public partial class TaskSeries : Series
    {
        private List<Task> tasks = new();
        public TaskSeries(string name) : base(name) { }
        public virtual void add(Task task) { tasks.Add(task ?? throw new java.lang.IllegalArgumentException("Null 'task' argument.")); fireSeriesChanged(); }
        public virtual void remove(Task task) { tasks.Remove(task); fireSeriesChanged(); }
        public virtual void removeAll() { tasks.Clear(); fireSeriesChanged(); }
        public override int getItemCount() => tasks.Count;
        public virtual Task get(int index) => tasks[index];
        public virtual Task get(string description) => tasks.FirstOrDefault(t => t.getDescription() == description);
        public virtual java.util.List getTasks() => stubs.host.JavaUtil.NewList(tasks);
        public override object clone() { var c = (TaskSeries)base.clone(); c.tasks = new(tasks); return c; }
    }

    public partial interface GanttCategoryDataset : category.IntervalCategoryDataset
    {
        java.lang.Number getPercentComplete(int row, int column);
        java.lang.Number getPercentComplete(IComparable rowKey, IComparable columnKey);
        int getSubIntervalCount(int row, int column);
        java.lang.Number getStartValue(int row, int column, int subinterval);
        java.lang.Number getEndValue(int row, int column, int subinterval);
    }

    [Serializable]
    public partial class TaskSeriesCollection : AbstractSeriesDataset, GanttCategoryDataset, SeriesChangeListener
    {
        private readonly List<IComparable> keys = new();
        private readonly List<TaskSeries> data = new();
        public TaskSeriesCollection() { }
        public virtual TaskSeries getSeries(IComparable key) => data.FirstOrDefault(s => java.lang.Object.instancehelper_equals(s.getKey(), key));
        public virtual TaskSeries getSeries(int series) => series >= 0 && series < data.Count ? data[series] : throw new java.lang.IllegalArgumentException("Series index out of bounds");
        public override int getSeriesCount() => data.Count;
        public override IComparable getSeriesKey(int series) => data[series].getKey();
        public virtual int getRowCount() => data.Count;
        public virtual java.util.List getRowKeys() => stubs.host.JavaUtil.NewList(data.Select(s => (object)s.getKey()));
        public virtual int getColumnCount() => keys.Count;
        public virtual java.util.List getColumnKeys() => stubs.host.JavaUtil.NewList(keys);
        public virtual IComparable getColumnKey(int index) => keys[index];
        public virtual int getColumnIndex(IComparable columnKey) => keys.FindIndex(k => java.lang.Object.instancehelper_equals(k, columnKey));
        public virtual int getRowIndex(IComparable rowKey) => data.FindIndex(s => java.lang.Object.instancehelper_equals(s.getKey(), rowKey));
        public virtual IComparable getRowKey(int index) => data[index].getKey();
        public virtual void add(TaskSeries series)
        {
            data.Add(series ?? throw new java.lang.IllegalArgumentException("Null 'series' argument."));
            series.addChangeListener(this);
            foreach (Task t in Tasks(series)) if (getColumnIndex(t.getDescription()) < 0) keys.Add(t.getDescription());
            fireDatasetChanged();
        }
        private static IEnumerable<Task> Tasks(TaskSeries s) { for (int i = 0; i < s.getItemCount(); i++) yield return s.get(i); }
        public virtual void remove(TaskSeries series) { if (data.Remove(series)) { series.removeChangeListener(this); RefreshKeys(); fireDatasetChanged(); } }
        public virtual void remove(int series) => remove(getSeries(series));
        public virtual void removeAll() { foreach (var s in data) s.removeChangeListener(this); data.Clear(); keys.Clear(); fireDatasetChanged(); }
        private void RefreshKeys() { keys.Clear(); foreach (var s in data) foreach (var t in Tasks(s)) if (getColumnIndex(t.getDescription()) < 0) keys.Add(t.getDescription()); }
        private Task TaskAt(int row, int column) => data[row].get(java.lang.Object.instancehelper_toString(keys[column]));
        private Task TaskAt(IComparable rowKey, IComparable columnKey) { var s = getSeries(rowKey); return s?.get(java.lang.Object.instancehelper_toString(columnKey)); }
        public virtual java.lang.Number getValue(IComparable rowKey, IComparable columnKey) => getStartValue(rowKey, columnKey);
        public virtual java.lang.Number getValue(int row, int column) => getStartValue(row, column);
        private static java.lang.Number Start(Task t) => t?.getDuration() == null ? null : new java.lang.Long(t.getDuration().getStart().getTime());
        private static java.lang.Number End(Task t) => t?.getDuration() == null ? null : new java.lang.Long(t.getDuration().getEnd().getTime());
        public virtual java.lang.Number getStartValue(IComparable rowKey, IComparable columnKey) => Start(TaskAt(rowKey, columnKey));
        public virtual java.lang.Number getStartValue(int row, int column) => Start(TaskAt(row, column));
        public virtual java.lang.Number getEndValue(IComparable rowKey, IComparable columnKey) => End(TaskAt(rowKey, columnKey));
        public virtual java.lang.Number getEndValue(int row, int column) => End(TaskAt(row, column));
        public virtual java.lang.Number getPercentComplete(int row, int column) => TaskAt(row, column)?.getPercentComplete();
        public virtual java.lang.Number getPercentComplete(IComparable rowKey, IComparable columnKey) => TaskAt(rowKey, columnKey)?.getPercentComplete();
        public virtual int getSubIntervalCount(int row, int column) => TaskAt(row, column)?.getSubtaskCount() ?? 0;
        public virtual java.lang.Number getStartValue(int row, int column, int sub) => Start(TaskAt(row, column)?.getSubtask(sub));
        public virtual java.lang.Number getEndValue(int row, int column, int sub) => End(TaskAt(row, column)?.getSubtask(sub));
        public virtual void seriesChanged(SeriesChangeEvent e) { RefreshKeys(); fireDatasetChanged(); }
    }
}
