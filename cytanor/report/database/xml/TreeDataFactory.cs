/*
 * Loads a tree-shaped data file into a ColumnNode tree and answers schema and data queries from
 * it. LoadTree tries each configured file name in turn, treating it as a URL or else as a file
 * path, parses it with the builder the caller passes, and returns the first tree that parses.
 * getTableSourceInfos and getColumns load a tree with a CountingWalker and search it, treating
 * nodes with children as tables, leaves as columns and the root's name as the schema.
 * getTableSourceData instead parses with an XmlTableBuilder to collect rows. Subclasses supply
 * CreateReader to turn a connection into parser input.
 */
using cytanor.report;
using cytanor.report.config.datasource;
using cytanor.report.database;
using cytanor.report.database.csvdata;
using cytanor.report.i18n;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.net;
using java.util;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;


namespace cytanor.report.database.xml
{
    [Serializable]
    [SourceFile("SourceFile")]
    public abstract class TreeDataFactory : RelativePathDataFactory
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 117, 98, 105, 114, 99, 223, 0, 191, 20,
            7, 99, 159, 33, 116, 127, 8, 99, 100, 198,
            100, 173
        })]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        private ColumnNode LoadTree(Datasource datasource, XmlTreeBuilder builder)
        {
            // Throws a report exception before any parsing if the datasource has no configuration
            // or an empty file property.
            ArrayList list = GetFileNames(datasource);
            builder.setLocale(ReportHelpers.getEngine(datasource).getLocale());
            // Holds only the most recent failure, overwriting earlier ones; it is rethrown wrapped
            // only when no name could be loaded.
            java.lang.Exception ex = null;
            Iterator iterator = list.iterator();
            while (iterator.hasNext())
            {
                string text = (string)iterator.next();
                try
                {
                    java.net.URL url;
                    try
                    {
                        // A name without a scheme raises MalformedURLException and is retried with
                        // a file: prefix, so data/orders.xml becomes file:data/orders.xml.
                        url = new java.net.URL(text);
                    }
                    catch (MalformedURLException)
                    {
                        url = new java.net.URL(new StringBuilder().append("file:").append(text).toString());
                    }
                    // Returns on the first name that opens and parses, and later names are not
                    // tried.
                    builder.SetReader(CreateReader(url.openConnection()));
                    return builder.ParseDocument();
                }
                catch (System.Exception _ex)
                {
                    // Any exception that maps to a java.lang.Exception is remembered and the loop
                    // moves on to the next name; anything else is rethrown unchanged.
                    java.lang.Exception mapped = ByteCodeHelper.MapException<java.lang.Exception>(_ex, ByteCodeHelper.MapFlags.None);
                    if (mapped == null)
                    {
                        throw;
                    }
                    ex = mapped;
                }
            }
            if (ex != null)
            {
                throw ReportExceptionFactory.createReportExceptionWithCause(ex);
            }
            // Reached only when the name list was empty, because every name that is tried either
            // returns or records an exception.
            string text2 = "No data file found.";
            throw new IllegalStateException(text2);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 94, 98, 114, 103, 127, 2, 105, 104, 111,
            138, 99, 131, 127, 6, 107, 108, 101, 164, 99
        })]
        [Signature("(Lcom/solrivik/report/database/xml/d;Ljava/lang/String;)Ljava/util/ArrayList<Lcom/solrivik/report/database/ColumnInfo;>;")]
        private ArrayList FindColumns(ColumnNode node, string tableName)
        {
            // Depth-first search for the first node whose name equals tableName exactly
            // (case-sensitive). Its leaf children become the columns, each with the leaf's name
            // and type, and children that have children of their own are left out.
            if (java.lang.String.instancehelper_equals(tableName, node.getName()))
            {
                ArrayList arrayList = new ArrayList();
                Iterator iterator = node.GetChildren().iterator();
                while (iterator.hasNext())
                {
                    ColumnNode child = (ColumnNode)iterator.next();
                    if (child.GetChildCount() == 0)
                    {
                        int type = child.getType();
                        ColumnInfo columnInfo = new ColumnInfo(child.getName(), type);
                        arrayList.add(columnInfo);
                    }
                }
                return arrayList;
            }
            // Only nodes with children are searched, in child order, and the first match wins.
            // Null means no container node has that name; a leaf with the table's name is never
            // matched.
            Iterator iterator2 = node.GetChildren().iterator();
            while (iterator2.hasNext())
            {
                ColumnNode child2 = (ColumnNode)iterator2.next();
                if (child2.GetChildCount() > 0)
                {
                    ArrayList arrayList2 = FindColumns(child2, tableName);
                    if (arrayList2 != null)
                    {
                        return arrayList2;
                    }
                }
            }
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 100, 98, 99, 127, 2, 105, 100, 112, 177,
            138, 99
        })]
        [Signature("(Ljava/lang/String;Lcom/solrivik/report/database/xml/d;Ljava/util/HashMap<Ljava/lang/String;Lcom/solrivik/report/database/TableSourceInfo;>;)V")]
        private void CollectTableSources(string schema, ColumnNode node, HashMap hashMap)
        {
            // Created at most once per node, on its first leaf child, so a node with several
            // leaves yields one entry and a node with only container children yields none.
            TableSourceInfo tableSourceInfo = null;
            Iterator iterator = node.GetChildren().iterator();
            while (iterator.hasNext())
            {
                ColumnNode child = (ColumnNode)iterator.next();
                if (child.GetChildCount() == 0)
                {
                    if (tableSourceInfo == null)
                    {
                        // Entries are keyed by the TableSourceInfo's name, so a later node that
                        // gives the same key replaces the earlier entry.
                        tableSourceInfo = new TableSourceInfo(null, schema, node.getName(), 0);
                        hashMap.put(tableSourceInfo.getName(), tableSourceInfo);
                        continue;
                    }
                    continue;
                }
                // Container children are recursed into with the same schema, so tables nested at
                // any depth are all collected under the root's name.
                CollectTableSources(schema, child, hashMap);
            }
        }
        /// <summary>
        /// Turns an opened URL connection into the reader the builder parses; anything it throws is
        /// caught in LoadTree, which then tries the next file.
        /// </summary>
        [Throws(new string[] { "java.lang.Exception" })]
        internal abstract IXmlReader CreateReader(java.net.URLConnection uRLConnection);
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 106, 162, 104, 100, 159, 1, 109, 108, 159,
            1
        })]
        [Signature("(Lcom/solrivik/report/Datasource;)Ljava/util/ArrayList<Ljava/lang/String;>;")]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        private ArrayList GetFileNames(Datasource datasource)
        {
            // A missing configuration and a missing or empty file property both fail with the same
            // error code, differing only in the name passed along.
            DataSourceConfiguration dataSourceConfiguration = datasource.getDataSourceConfiguration();
            if (dataSourceConfiguration == null)
            {
                throw ReportExceptionFactory.createReportException(ReportErrorCode.fqx, datasource.getDataSourceConfigurationName());
            }
            string property = dataSourceConfiguration.getProperty("file");
            if (property == null || java.lang.String.instancehelper_isEmpty(property))
            {
                throw ReportExceptionFactory.createReportException(ReportErrorCode.fqx, dataSourceConfiguration.getConfigurationName());
            }
            // getPathNames turns the property into the candidate list that LoadTree walks in
            // order.
            return getPathNames(datasource, property);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(31)]
        public TreeDataFactory()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 133, 162, 135, 110, 143
        })]
        [Signature("(Lcom/solrivik/report/Datasource;Ljava/lang/String;)Ljava/util/Map<Ljava/lang/String;Lcom/solrivik/report/database/TableSourceInfo;>;")]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public override Map getTableSourceInfos(Datasource ds, string catalog)
        {
            HashMap hashMap = new HashMap();
            ColumnNode root = LoadTree(ds, new CountingWalker());
            // The root's name is the schema for every table beneath it, and the root itself
            // becomes an entry if it has leaf children.
            CollectTableSources(root.getName(), root, hashMap);
            return hashMap;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 129, 98, 142, 114, 159, 28, 107, 100, 156
        })]
        [Signature("(Lcom/solrivik/report/Datasource;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;I)Ljava/util/List<Lcom/solrivik/report/database/ColumnInfo;>;")]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        protected internal override List getColumns(Datasource ds, string catalog, string schema, string name, int type)
        {
            // A schema that differs from the root name, ignoring case, is rejected with
            // schema.name in the error, while a null schema skips this check.
            ColumnNode root = LoadTree(ds, new CountingWalker());
            if (schema != null && !java.lang.String.instancehelper_equalsIgnoreCase(schema, root.getName()))
            {
                throw ReportExceptionFactory.createReportException(ReportErrorCode.fqw, new StringBuilder().append(schema).append(".").append(name).toString());
            }
            // Unlike the schema check, the table name must match exactly, so Orders and orders are
            // different tables.
            ArrayList arrayList = FindColumns(root, name);
            if (arrayList == null)
            {
                throw ReportExceptionFactory.createReportException(ReportErrorCode.fqw, name);
            }
            return arrayList;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 125, 162, 104, 104, 103, 53, 231, 69, 147,
            105, 106, 172, 127, 14, 99
        })]
        [Signature("(Lcom/solrivik/report/TableSource;Ljava/util/ArrayList<Lcom/solrivik/report/DatabaseField;>;)Lcom/solrivik/report/database/TableData;")]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        protected internal override TableData getTableSourceData(TableSource ts, ArrayList columns)
        {
            // The requested fields' short names, in column order, are passed to XmlTableBuilder.
            int size = columns.size();
            string[] array = new string[size];
            for (int i = 0; i < size; i++)
            {
                array[i] = ((DatabaseField)columns.get(i)).getShortName();
            }
            // The table source's identifier is split according to the factory configuration into
            // the name parts given to the builder.
            string[] array2 = DatabaseUtils.parseSourceName(getConfiguration(), ts.getDatabaseIdentifier());
            Datasource datasource = ts.getDatasource();
            XmlTableBuilder builder = new XmlTableBuilder(array2, array);
            // The returned root is not needed here; the result set is read from the builder after
            // parsing.
            LoadTree(datasource, builder);
            try
            {
                return new TableData(builder.getResultSet());
            }
            catch (System.Exception _ex)
            {
                // Failures while wrapping the result set are rethrown as report exceptions with
                // the original as the cause, and non-Java exceptions pass through unchanged.
                java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(_ex, ByteCodeHelper.MapFlags.None);
                if (ex == null)
                {
                    throw;
                }
                java.lang.Exception exception = ex;
                throw ReportExceptionFactory.createReportExceptionWithCause(exception);
            }
        }

        [HideFromJava]
        protected TreeDataFactory(SerializationInfo info, StreamingContext context)
    : base(info, context)
        {
        }
    }
}
