/*
 * Exposes each report file found on the datasource's paths as a table, so another report can read
 * its output as rows. getTableSourceInfos lists the report files as tables. getColumns and
 * getTableSourceData both build an engine for the named report through CreateReportEngine, copy
 * linked prompt values from the datasource's own engine, then execute it and render the first
 * page. Columns are the collected report fields followed by the report's used prompts, and table
 * data is the blocking result set that the rendering fills.
 */
using System;
using cytanor.report.cache;
using cytanor.report.config.datasource;
using cytanor.report.database;
using cytanor.report.prompt;
using cytanor.report.renderer.csv;
using cytanor.report.servlets;
using cytanor.report.util;
using java.io;
using java.util;

namespace cytanor.report
{
    /// <summary>
    /// Datasource to extract data from a report and use these as database for another report.
    /// </summary>
    [Serializable]
    public partial class DatabaseReportData : RelativePathDataFactory
    {
        /// <summary>
        /// Sets the values of the prompts of the engine from the prompts of the datasource's engine that are linked by name.
        /// </summary>
        /// <param name="d"> the datasource </param>
        /// <param name="e"> the engine </param>
        private void CopyPromptValues(Datasource d, Engine e)
        {
            // Each target prompt takes its value from every source prompt whose stored-procedure
            // parameter name equals its name, ignoring case. When several match, the last one in
            // the source array wins because the inner loop keeps overwriting. A null array on
            // either side copies nothing.
            PromptField[] array = e.ReportModel.GetPromptFields();
            PromptField[] array2 = d.getEngine().ReportModel.GetPromptFields();
            for (int i = 0; array != null && i < array.Length; i++)
            {
                PromptField field = array[i];
                for (int j = 0; array2 != null && j < array2.Length; j++)
                {
                    PromptField field2 = array2[j];
                    if (field2.storedProcParameterName != null && java.lang.String.instancehelper_equalsIgnoreCase(field2.storedProcParameterName, field.getName()))
                    {
                        field.value = field2.value;
                        field.valueSet = true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the columninfos for the reports. This are the fields and prompts of the report.
        /// </summary>
        /// <param name="str">     the string with the reportname </param>
        /// <param name="parr">    the prompts </param>
        /// <param name="i">       the number of columns </param>
        /// <param name="strarr">  the array names </param>
        /// <param name="iarr">    the array types </param>
        /// <returns> the columns </returns>
        private List CreateColumnInfos(string str, Prompt[] parr, int i, string[] strarr, int[] iarr)
        {
            // strarr holds i field entries followed by one slot per prompt, so num - i is the
            // prompt count. With 3 fields and 2 prompts, strarr.Length is 5 and two prompts are
            // looked at.
            int num = strarr.Length;
            ArrayList arrayList = new ArrayList(num);
            for (int i2 = 0; i2 < i; i2++)
            {
                arrayList.add(new ColumnInfo(strarr[i2], iarr[i2]));
            }
            int num2 = num - i;
            for (int j = 0; j < num2; j++)
            {
                Prompt prompt = parr[j];
                // Unused prompts are skipped, so the result can be shorter than strarr.
                if (prompt.isNotUsed())
                {
                    continue;
                }
                int valueType = prompt.getValueType();
                // The SQL type comes from the plain value type before the range and multi flags
                // are toggled into valueType, so those flags never change it.
                int num3 = GetSqlType(valueType);
                if (prompt.isRange())
                {
                    valueType ^= 128;
                }
                if (prompt.isMulti())
                {
                    valueType ^= 256;
                }
                arrayList.add(new ColumnInfo(prompt.getName(), valueType, 1, num3, 0));
            }
            return arrayList;
        }

        private int GetSqlType(int i)
        {
            // Maps value-type codes to type codes: 6 and 7 both give 2, and any code not listed
            // gives 12.
            switch (i)
            {
                case 6:
                case 7:
                    return 2;
                case 8:
                    return 16;
                case 9:
                    return 91;
                case 10:
                    return 92;
                case 14:
                    return -2;
                case 15:
                    return 93;
                default:
                    return 12;
            }
        }

        /// <summary>
        /// Returns the report engine to an specific report based on a report name and datasource.
        /// </summary>
        /// <param name="d">   the datasource </param>
        /// <param name="str"> the name of the report </param>
        /// <returns> the report engine </returns>
        private ReportDataEngine CreateReportEngine(Datasource d, string str)
        {
            string text = null;
            // Paths are tried in order and the first that holds the name plus .rpt is used. When
            // none does, the file name in the first path is used even though no file was found
            // there.
            ArrayList arrayList = GetReportPaths(d);
            for (int i = 0; i < arrayList.size(); i++)
            {
                File file = new File((string)arrayList.get(i), new java.lang.StringBuilder().append(str).append(".rpt").ToString());
                if (file.exists())
                {
                    text = file.getPath();
                    break;
                }
            }
            if (text == null)
            {
                text = new File((string)arrayList.get(0), new java.lang.StringBuilder().append(str).append(".rpt").ToString()).getPath();
            }
            Properties properties = new Properties();
            // The cast on the return relies on this export format making the engine's ReportModel
            // a ReportDataEngine.
            properties.setProperty("export_fmt", "database_report_data");
            properties.setProperty("report", text);
            properties.setProperty("encoding", "UTF8");
            Engine engine = EngineUtils.createEngine(properties, (PropertiesChecker)PropertiesCheckerConfig.checkerValue.@get(), Cache.getEngineFactory(), null);
            return (ReportDataEngine)engine.ReportModel;
        }

        /// <summary>
        /// Returns all filepaths where the reports are located.
        /// </summary>
        /// <param name="d"> the datasource </param>
        /// <returns> the paths </returns>
        private ArrayList GetReportPaths(Datasource d)
        {
            DataSourceConfiguration dataSourceConfiguration = d.getDataSourceConfiguration();
            // Without a configuration, the current directory is searched.
            string text = dataSourceConfiguration != null ? dataSourceConfiguration.getProperty("path") : ".";
            return getPathNames(d, text);
        }

        public DatabaseReportData()
        {
        }

        public override Map getTableSourceInfos(Datasource ds, string catalog)
        {
            HashMap hashMap = new HashMap();
            ArrayList arrayList = GetReportPaths(ds);
            // Paths are read from last to first. For a name present in several paths, the entry
            // from the earliest path is put last and stays in the map, which matches the order
            // CreateReportEngine prefers.
            for (int num = arrayList.size() - 1; num >= 0; num--)
            {
                string path = (string)arrayList.get(num);
                File file = new File(path);
                string[] array = file.list();
                // File.list returns null for a path that is not a readable directory, and such a
                // path is skipped.
                if (array == null)
                {
                    continue;
                }
                string[] array2 = array;
                foreach (string text in array2)
                {
                    if (java.lang.String.instancehelper_endsWith(text, ".rpt"))
                    {
                        // Dropping the four characters of .rpt turns Sales.rpt into the table name
                        // Sales.
                        string text2 = java.lang.String.instancehelper_substring(text, 0, java.lang.String.instancehelper_length(text) - 4);
                        hashMap.put(text2, new TableSourceInfo(catalog, null, text2, 20));
                    }
                }
            }
            return hashMap;
        }

        protected internal override List getColumns(Datasource ds, string catalog, string schema, string name, int type)
        {
            ReportDataEngine dataFactory = CreateReportEngine(ds, name);
            Engine engine = dataFactory.getEngine();
            Properties properties = new Properties();
            // A PromptRequestWarning from this validation carries the report's prompts. They are
            // kept for the columns even when the run below succeeds.
            properties.setProperty("promptonrefresh", "1");
            Prompt[] array = null;
            try
            {
                PromptRefresh.ValidatePromptValues(dataFactory, properties, true);
            }
            catch (PromptRequestWarning ex)
            {
                array = ex.getPrompts();
            }
            engine.setSF("false");
            // Linked prompt values are applied before execute so the run sees them.
            CopyPromptValues(ds, engine);
            try
            {
                engine.execute();
                engine.getPageData(1);
            }
            catch (PromptRequestWarning ex2)
            {
                // If prompts still lack values, the columns are only the prompts. With i at zero,
                // no field slots are read, and the arrays of nulls and zeros only set the prompt
                // count.
                if (array == null)
                {
                    array = ex2.getPrompts();
                }
                return CreateColumnInfos(name, array, 0, new string[array.Length], new int[array.Length]);
            }
            ArrayList uL = dataFactory.GetRows();
            int size = uL.size();
            // The name and type arrays get one extra slot per prompt, so CreateColumnInfos can
            // derive the prompt count as length minus field count.
            int num = size + ((array != null) ? array.Length : 0);
            string[] array2 = new string[num];
            int[] array3 = new int[num];
            for (int num2 = 0; num2 < size; num2++)
            {
                CsvField obj = (CsvField)uL.get(num2);
                array2[num2] = obj.GetName();
                array3[num2] = obj.getValueType();
            }
            return CreateColumnInfos(name, array, size, array2, array3);
        }

        public override TableData getTableSourceData(TableSource ts)
        {
            Datasource datasource = ts.getDatasource();
            ReportDataEngine dataFactory = CreateReportEngine(datasource, ts.getDatabaseIdentifier());
            Engine engine = dataFactory.getEngine();
            CopyPromptValues(datasource, engine);
            engine.execute();
            engine.getPageData(1);
            // The returned data reads from the BlockingResultSet that FlushRows fills and
            // WriteOutputFile completes, so its next waits for rows instead of ending early.
            return new TableData(dataFactory.GetResultSet());
        }
    }
}
