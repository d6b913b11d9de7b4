/*
 * Supplies prompt values from an SQL query run against a report datasource, and can be linked to a
 * parent prompt field for cascading. The query text and datasource can be set through the public
 * constructor or the setters, which both reject null. They can also be set while reading report
 * XML, where parseElement fills them in tag by tag using the engine stored in the parser map.
 * getSQL rewrites the stored query, replacing prompt placeholders using the database's SQL syntax
 * and the report model's fields. The nested ParseTag type names the recognised XML tags, and
 * OrdinalMapHolder turns each tag's ordinal into the case number parseElement switches on.
 */
using System;
using System.Runtime.Serialization;
using cytanor.report;
using cytanor.report.database;
using cytanor.report.database.sql;
using cytanor.report.parser;

namespace cytanor.report
{
    [Serializable]
    public class QueryValueProvider : SQLValueProvider, cytanor.report.CascadingSource, cytanor.report.HasCascadingParent
    {
        /// <summary>
        /// Prompt field this provider cascades from; it may stay null, since setParent accepts
        /// null.
        /// </summary>
        private cytanor.report.PromptField parent;
        private string query;
        private cytanor.report.Datasource datasource;
        private string fieldRefName;

        public override cytanor.report.Datasource getDatasource() => this.datasource;

        public virtual void setDatasource(cytanor.report.Datasource datasource)
        {
            if (datasource == null)
            {
                throw new java.lang.IllegalArgumentException("datasource was null");
            }
            this.datasource = datasource;
        }

        public virtual void setFieldRefName(string refName) => this.fieldRefName = refName;

        public virtual void setParent(cytanor.report.PromptField parent) => this.parent = parent;

        public virtual void setQuery(string query)
        {
            if ((object) query == null)
            {
                throw new java.lang.IllegalArgumentException("query was null");
            }
            this.query = query;
        }

        public QueryValueProvider(string query, cytanor.report.Datasource datasource)
        {
            if ((object) query == null)
            {
                throw new java.lang.IllegalArgumentException("query was null");
            }
            if (datasource == null)
            {
                throw new java.lang.IllegalArgumentException("datasource was null");
            }
            this.query = query;
            this.datasource = datasource;
        }

        /// <summary>
        /// Leaves query and datasource null, so they must be filled, for example by parseElement,
        /// before getSQL is called.
        /// </summary>
        internal QueryValueProvider()
        {
        }

        [Obsolete]
        public virtual void setSQL(string query)
        {
            // Logs a deprecation message, then delegates so that the same null check on the query
            // applies.
            cytanor.logging.LogManager.deprecatedMessage();
            this.setQuery(query);
        }

        public virtual string getQuery() => this.query;

        public override string getSQL()
        {
            // Requires a datasource: with none set, ds is null and the next call fails.
            cytanor.report.Datasource ds = this.getDatasource();
            cytanor.report.database.DataFactory factory = ds.getDataFactory();
            // The data factory must be a Database; any other factory type makes this cast throw
            // InvalidCastException.
            SqlSyntax syntax = ((cytanor.report.Database)factory).getSqlSyntax();
            // Placeholders are resolved against the report model's fields on every call, so the
            // SQL is rebuilt each time rather than cached.
            return new PromptPlaceholderReplacer(syntax).replace(this.query, ds.getEngine().ReportModel.getFields());
        }

        public virtual string getFieldRefName() => this.fieldRefName;

        public override parser.NodeParser parseElement(
          parser.XMLTag group,
          string tag,
          org.xml.sax.Attributes atts,
          java.util.Map parserMap)
        {
            // The engine is expected in parserMap under the CurrentEngine key; it is needed to
            // look up datasources and the cascading parent field.
            cytanor.report.Engine engine = (cytanor.report.Engine)parserMap.get(PromptField.ParserKey.CurrentEngine.name());
            // Each tag carries its payload in the value attribute; a missing attribute gives null.
            string value = atts.getValue("value");
            // valueOf throws for a tag name that is not a ParseTag constant. SortType has no entry
            // in ordinalMap, so it maps to 0, matches no case and is ignored.
            switch (QueryValueProvider.OrdinalMapHolder.ordinalMap[QueryValueProvider.ParseTag.valueOf(tag).ordinal()])
            {
                case 1:
                    try
                    {
                        // Linear search by configuration name: the first matching datasource wins
                        // and ends handling of this tag, and no match leaves the current
                        // datasource unchanged.
                        int count = engine.getDatabaseTables().getDatasourceCount();
                        for (int i = 0; i < count; ++i)
                        {
                            cytanor.report.Datasource ds = engine.getDatabaseTables().getDatasource(i);
                            if (java.lang.String.instancehelper_equals(ds.getDataSourceConfigurationName(), value))
                            {
                                this.setDatasource(ds);
                                return null;
                            }
                        }
                        break;
                    }
                    catch (cytanor.report.ReportException ex)
                    {
                        BaseUtils.printStackTrace(ex);
                        break;
                    }
                case 2:
                    // setQuery throws if the value attribute was absent.
                    this.setQuery(value);
                    break;
                case 3:
                    this.setFieldRefName(value);
                    break;
                case 4:
                    string name = atts.getValue("name");
                    // Only a Reference tag whose name is cascading parent is handled; other names
                    // are ignored.
                    if (java.lang.String.instancehelper_equals("cascading parent", name))
                    {
                        try
                        {
                            string parentName = atts.getValue("value");
                            cytanor.report.Field field = engine.GetReportDocument().FindField(false, parentName);
                            // The found field is cast to PromptField, so a field of another type
                            // throws InvalidCastException, which the ReportException handler does
                            // not catch; a null field becomes a null parent.
                            this.setParent((cytanor.report.PromptField)field);
                            break;
                        }
                        catch (cytanor.report.ReportException ex)
                        {
                            BaseUtils.error(ex);
                            break;
                        }
                    }
                    break;
            }
            // Always returns null, so no nested element parser is handed back for any tag.
            return null;
        }

        public virtual cytanor.report.PromptField getParent() => this.parent;

        protected QueryValueProvider(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
        }

        internal class OrdinalMapHolder : java.lang.Object
        {
            /// <summary>
            /// Indexed by ParseTag ordinal; entries left at 0 mark tags that parseElement ignores.
            /// </summary>
            internal static int[] ordinalMap;

            static OrdinalMapHolder()
            {
                // Sized from values() so that every ordinal, including SortType's, is a valid
                // index.
                ordinalMap = new int[QueryValueProvider.ParseTag.values().Length];
                ordinalMap[QueryValueProvider.ParseTag.DataSourceName.ordinal()] = 1;
                ordinalMap[QueryValueProvider.ParseTag.Query.ordinal()] = 2;
                ordinalMap[QueryValueProvider.ParseTag.ReferenceName.ordinal()] = 3;
                ordinalMap[QueryValueProvider.ParseTag.Reference.ordinal()] = 4;
            }
        }

        [Serializable]
        internal sealed class ParseTag : java.lang.Enum
        {
            public static QueryValueProvider.ParseTag Query;
            public static QueryValueProvider.ParseTag ReferenceName;
            public static QueryValueProvider.ParseTag DataSourceName;
            public static QueryValueProvider.ParseTag SortType;
            public static QueryValueProvider.ParseTag Reference;
            private static QueryValueProvider.ParseTag[] allValues;

            /// <summary>
            /// Returns a copy so callers cannot change the shared allValues array.
            /// </summary>
            public static QueryValueProvider.ParseTag[] values() => (QueryValueProvider.ParseTag[]) QueryValueProvider.ParseTag.allValues.Clone();

            public static QueryValueProvider.ParseTag valueOf(string name) => (QueryValueProvider.ParseTag) java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<QueryValueProvider.ParseTag>.Value, name);

            private ParseTag(string str, int i)
              : base(str, i)
            {
                GC.KeepAlive(this);
            }

            static ParseTag()
            {
                // These ordinals, Query 0 through Reference 4, are what ordinalMap is indexed by,
                // so the switch case numbers stay independent of them.
                QueryValueProvider.ParseTag.Query = new QueryValueProvider.ParseTag("Query", 0);
                QueryValueProvider.ParseTag.ReferenceName = new QueryValueProvider.ParseTag("ReferenceName", 1);
                QueryValueProvider.ParseTag.DataSourceName = new QueryValueProvider.ParseTag("DataSourceName", 2);
                QueryValueProvider.ParseTag.SortType = new QueryValueProvider.ParseTag("SortType", 3);
                QueryValueProvider.ParseTag.Reference = new QueryValueProvider.ParseTag("Reference", 4);
                QueryValueProvider.ParseTag.allValues = new QueryValueProvider.ParseTag[5]
                {
          QueryValueProvider.ParseTag.Query,
          QueryValueProvider.ParseTag.ReferenceName,
          QueryValueProvider.ParseTag.DataSourceName,
          QueryValueProvider.ParseTag.SortType,
          QueryValueProvider.ParseTag.Reference
                };
            }
        }
    }
}
