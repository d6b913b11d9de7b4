/*
 * Serves report data from stored core files and records what is needed to write them.
 * PrepareCoreData turns the engine's prompts into properties and registers a CoreFileWriter for
 * the renderer. SaveTableDefinitions then looks that writer up and writes the binary core plus one
 * column-type file per table. fetchData and getColumns read through GetTableReader, which caches
 * one ITableReader per root renderer and closes it when the engine finishes.
 */
using System;
using System.Runtime.Serialization;
using cytanor.report.database;
using cytanor.report.database.coredata;
using cytanor.report.database.fetch;
using cytanor.report.@event;
using cytanor.report.prompt;
using java.io;
using java.lang;
using java.net;
using java.util;

namespace cytanor.report
{

    [Serializable]
    public class DatabaseCore : BaseDataFactory
    {

        /// <summary>
        /// Holds writers keyed by renderer. Because it is a WeakHashMap, an entry can vanish once
        /// its renderer is no longer strongly referenced, so a lookup may return null.
        /// </summary>
        private static WeakHashMap coreFileWriters;

        /// <summary>
        /// Holds readers keyed by root renderer. GetTableReader fills it, and CacheCleanupListener
        /// empties it one root at a time.
        /// </summary>
        private static WeakHashMap tableReaders;

        /// <summary>
        /// Calling this empty method makes the runtime run the static constructor, so both maps
        /// exist afterwards.
        /// </summary>
        public static void EnsureCoreLoaded()
        {
        }

        public DatabaseCore()
        {
        }

        public override bool getReportDataPerInstance()
        {
            return true;
        }

        /// <summary>
        /// Returns early, storing nothing, when the first datasource is configured as "Core" or the
        /// document is a ReportDataEngine; SaveTableDefinitions then finds no writer. Each prompt
        /// becomes an entry such as "promptRegion" → "formula:North" in the given Properties, or in
        /// a new one if none was given.
        /// </summary>
        internal static void PrepareCoreData(Engine e, Properties p)
        {
            if (string.Equals("Core", e.getDatabaseTables().getDatasource(0).getDataSourceConfigurationName()) || e.GetReportDocument() is DatabaseReportData.ReportDataEngine)
            {
                return;
            }
            ReportRendererBase renderer = ReportRuntimeSupport.GetEngineHolder(e);

            Prompt[] prompts = Engine.BuildPrompts(renderer);

            if (p == null)
            {
                p = new Properties();
            }
            for (int i = 0; i < prompts.Length; i++)
            {
                Prompt prompt = prompts[i];
                p.put("prompt" + prompt.getName(), "formula:" + prompt.getValue());
            }
            try
            {
                // The writer is registered only after its properties are saved, so an IOException
                // leaves no entry behind.
                CoreFileWriter writer = new CoreFileWriter(renderer);
                writer.SaveUserProperties(p);

                coreFileWriters.put(renderer, writer);
            }
            catch (IOException ex)
            {
                throw ReportExceptionFactory.createReportExceptionWithCause(ex);
            }
        }

        /// <summary>
        /// Needs PrepareCoreData to have run for this renderer, or for its parent when the renderer
        /// is not on demand; with no registered writer it returns without writing.
        /// </summary>
        internal static void SaveTableDefinitions(ReportRendererBase renderer)
        {
            if (renderer is DatabaseReportData.ReportDataEngine)
            {
                return;
            }
            try
            {
                CoreFileWriter writer = DatabaseCore.GetCoreFileWriter(renderer);
                if (writer == null)
                {
                    return;
                }
                writer.WriteBinaryCore(renderer);
                TablesourceList tables = renderer.getEngine().getDatabaseTables().GetTableSources();
                for (int i = 0; i < tables.size(); i++)
                {
                    TableSource table = (TableSource)tables.get(i);

                    // A table file that already exists is left as it is, so of several table
                    // sources sharing one identifier only the first is written.
                    string fileName = CoreData.createTableFileName(table.getDatabaseIdentifier());
                    if (writer.CoreFileExists(fileName))
                    {
                        continue;
                    }
                    Properties columnTypes = new Properties();

                    DatabaseField[] fields = table.getDatabaseFields();
                    foreach (DatabaseField field in fields)
                    {
                        // Each value is the field's value type as a decimal string; a type of 12
                        // is stored as "12".
                        columnTypes.put(field.getShortName(), Integer.toString(field.getValueType()));
                    }
                    writer.SaveProperties(fileName, columnTypes);
                }
            }
            catch (IOException ex)
            {
                throw ReportExceptionFactory.createReportExceptionWithCause(ex);
            }
        }

        /// <summary>
        /// A renderer that is not on demand and has a parent uses the parent's writer, so
        /// sub-renderers share the main renderer's entry. An on-demand renderer uses its own entry.
        /// </summary>
        private static CoreFileWriter GetCoreFileWriter(ReportRendererBase renderer)
        {
            ReportRendererBase parent = !renderer.isOnDemand() ? renderer.GetParentRenderer() : null;

            return (CoreFileWriter)coreFileWriters.get(parent != null ? (parent) : renderer);
        }

        /// <summary>
        /// Here the parent is used whenever one exists. The report file path is URL-decoded as
        /// UTF-8 before the core-data check, so "%20" becomes a space.
        /// </summary>
        private static ITableReader GetTableReader(ReportRendererBase renderer)
        {
            ReportRendererBase root = renderer.GetParentRenderer() != null ? renderer.GetParentRenderer() : renderer;

            ITableReader reader = (ITableReader)tableReaders.get(root);
            if (reader == null)
            {
                try
                {
                    File reportFile = new File(URLDecoder.decode(root.getEngine().getReportFile().getFile(), "UTF-8"));
                    if (CoreData.isCoreDataFile(reportFile))
                    {
                        reader = new cytanor.report.database.coredata.CoreDataSource(reportFile);
                    }
                    else
                    {
                        reader = new CoreDataSource(renderer);
                    }
                    root.getEngine().addFinishListener(new DatabaseCore.CacheCleanupListener(root));

                    tableReaders.put(root, reader);
                }
                catch (IOException ex)
                {
                    throw ReportExceptionFactory.createReportExceptionWithCause(ex);
                }
            }
            return reader;
        }

        internal static WeakHashMap GetAccessorCache()
        {
            return tableReaders;
        }

        public override void fetchData(Engine engine, FetchTables fetchTables, DataCollector collector)
        {
            ReportRendererBase renderer = engine.ReportModel;

            // The record list is logged (in debug mode) before data is fetched.
            renderer.GetRecordList().DebugDump();
            DatabaseCore.GetTableReader(renderer).fetchData(engine, fetchTables, collector);
        }

        public override List getColumns(TableSource ts)
        {
            try
            {
                // The reader comes from the report document of the table's engine, and columns are
                // read by database identifier.
                return DatabaseCore.GetTableReader(ts.getDatasource().getEngine().GetReportDocument()).ReadColumns(ts.getDatabaseIdentifier());
            }
            catch (IOException ex)
            {
                throw ReportExceptionFactory.createReportExceptionWithCause(ex);
            }
        }

        public override Map getTableSourceInfos(Datasource ds, string catalog)
        {
            // Returns an empty map for every datasource and catalog.
            return Collections.emptyMap();
        }

        static DatabaseCore()
        {
            coreFileWriters = new WeakHashMap();
            tableReaders = new WeakHashMap();
        }

        protected DatabaseCore(SerializationInfo info, StreamingContext context) : 
                base(info, context)
        {
        }

        internal sealed class CacheCleanupListener : java.lang.Object, EngineFinishListener
        {

            internal readonly ReportRendererBase report;

            internal CacheCleanupListener(ReportRendererBase report)
            {
                this.report = report;
            }

            public void engineFinish(EngineFinishEvent @event)
            {
                // The reader is removed before it is closed, so a later GetTableReader for this
                // report builds a fresh reader instead of returning the closed one.
                ITableReader reader = (ITableReader)DatabaseCore.GetAccessorCache().remove(report);
                if (reader != null)
                {
                    reader.close();
                }
            }

            /// <summary>Progress is of no interest here: closing the reader waits for the finish.</summary>
            public void updateProgress(int progress)
            {
            }

        }

    }
}
