/*
 * List of TableSource entries whose add and remove variants also notify the report model of the
 * table's engine to refresh, through Fields.NotifyRefreshSafely with the value 3. The plain
 * ArrayList methods inherited from the base send no notification.
 */
using System;
using ikvm.@internal;
using IKVM.Attributes;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.report;
using java.util;

namespace cytanor.report
{
	[Serializable]
	[Signature("Ljava/util/ArrayList<Lcom/solrivik/report/TableSource;>;")]
	[SourceFile("SourceFile")]
	public class TablesourceList : ArrayList
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(10)]
        public TablesourceList() : base()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 138, 98, 105, 117})]
        public virtual void addWithRefreshEvent(TableSource table)
        {
            @add(table);
            Fields.NotifyRefreshSafely(table.datasource.getEngine().ReportModel, null, 3);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
                                              {
                                                  159, 136, 130, 105, 101, 130, 142, 103, 
                                                  117
                                              })]
        public virtual void removeWithRefreshEvent(TableSource table)
        {
            // A table not in the list is ignored and no notification is sent. Otherwise the
            // removed entry's references are reset before the refresh, and that entry's own
            // datasource supplies the model.
            var i = indexOf(table);
            if (i < 0)
            {
                return;
            }
            var t = (TableSource) @remove(i);
            t.resetReferences();
            Fields.NotifyRefreshSafely(t.datasource.getEngine().ReportModel, null, 3);
        }
        [HideFromJava]
        protected TablesourceList(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
