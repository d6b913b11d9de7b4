/*
 * Reads the default values for a dynamic prompt by running a subclass-supplied SQL query against a
 * subclass-supplied datasource. Each distinct value/description pair from the result set goes to a
 * caller callback, and the callback can end the scan early. The connection, statement and result
 * set are closed in reverse order of opening, with close failures attached to any earlier
 * exception in the style of try-with-resources. Parser hooks are empty defaults. Serialization
 * delegates to IKVM's helpers so the Java-side fields round-trip through .NET serialization.
 */
using System;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using java.util;
using java.sql;
using cytanor.lib.list;
using cytanor.report.parser;
using cytanor.report.database;
using cytanor.report.rowsource;
namespace cytanor.report
{

    [Implements(new string[]
    {
        "cytanor.report.DynamicValueProvider"
    })]
    [Serializable]
    public abstract class SQLValueProvider : java.lang.Object, DynamicValueProvider, NodeParser, java.io.Serializable.__Interface, ISerializable
    {
        public const int MAX_RECORDS = 1000;

        // Supplies the datasource that getDefaultValues opens a connection from, once per call.
        public abstract Datasource getDatasource();

        [HideFromJava]
        public abstract NodeParser parseElement(XMLTag group, string tag, org.xml.sax.Attributes attributes, Map parserMap);

        internal SQLValueProvider()
        {
        }

        // Query run once per getDefaultValues call; its result must have one or two columns, or
        // the read fails.
        [ThrowsAttribute(new string[]
        {
            "cytanor.report.ReportException",
            "java.sql.SQLException"
        })]
        public abstract string getSQL();

        // Streams distinct DefaultValue entries to func while it keeps returning true. All
        // failures are printed and swallowed here, so callers only see the values delivered before
        // the error.
        [Signature("(Ljava/util/function/Function<Lcom/solrivik/report/DefaultValue;Ljava/lang/Boolean;>;)V")]
        public virtual void getDefaultValues(java.util.function.Function func)
        {
            Datasource datasource = this.getDatasource();
            try
            {
                Connection connection = datasource.getConnection();
                Exception connectionException = null;
                try
                {
                    // A null connection is turned into an exception so it reaches the same logging
                    // path as SQL errors.
                    if (connection == null)
                    {
                        throw new java.lang.IllegalStateException(new java.lang.StringBuilder().append("Connection for datasource ").append(datasource.getDataSourceConfigurationName()).append(" could not be established").toString());
                    }
                    string sQL = this.getSQL();
                    if (BaseUtils.isDebug())
                    {
                        BaseUtils.debug(new java.lang.StringBuilder().append("[DynamicPrompt] ").append(this.getClass().getName()).append(" is fetching the default values with the query: ").toString());
                    }
                    // Counts every row read, duplicates included, for the debug summary after the
                    // statement closes.
                    int num = 0;
                    Statement statement = connection.createStatement();
                    Exception statementException = null;
                    try
                    {
                        ResultSet resultSet = DatabaseUtils.executeQuery(statement, sQL, null);
                        Exception resultSetException = null;
                        try
                        {
                            ResultSetMetaData metaData = resultSet.getMetaData();
                            int columnCount = metaData.getColumnCount();
                            // Only shapes of value alone, or value plus description, are accepted.
                            if (columnCount == 0 || columnCount > 2)
                            {
                                throw new java.lang.IllegalStateException("Query for default values returned either 0 columns or more than 2");
                            }
                            // By default column 1 holds the value and column 2 the description.
                            int num2 = 1;
                            int num3 = 2;
                            if (columnCount == 2)
                            {
                                string columnName = metaData.getColumnName(1);
                                string columnName2 = metaData.getColumnName(2);
                                // Headers are matched case-insensitively: columns named
                                // "DESCRIPTION","VALUE" set num2=2 and num3=1, so the value is
                                // read from column 2. Any other pair of names keeps the default
                                // order.
                                if (java.lang.String.instancehelper_equalsIgnoreCase("description", columnName) && java.lang.String.instancehelper_equalsIgnoreCase("value", columnName2))
                                {
                                    num2 = 2;
                                    num3 = 1;
                                }
                            }
                            // The SQL type is taken from the value column only, because
                            // descriptions are always read with getString.
                            int columnType = metaData.getColumnType(num2);
                            PairList pairList = new PairList();
                            // Declared outside the loop; with one column it stays null, so every
                            // DefaultValue then has a null description.
                            string text = null;
                            while (resultSet.next())
                            {
                                num++;
                                object obj = RowReader.ReadColumnValue(columnType, resultSet, num2, false);
                                // A value or description longer than 10000 characters aborts the
                                // whole read. Values already passed to func stay delivered.
                                if (obj != null && java.lang.String.instancehelper_length(java.lang.Object.instancehelper_toString(obj)) > 10000)
                                {
                                    throw new java.lang.IllegalStateException("Query for default values returned a value which was longer than 10000 characters");
                                }
                                if (columnCount == 2)
                                {
                                    text = resultSet.getString(num3);
                                    if (text != null && java.lang.String.instancehelper_length(text) > 10000)
                                    {
                                        throw new java.lang.IllegalStateException("Query for default values returned a description which was longer than 10000 characters");
                                    }
                                }
                                // Rows repeating an earlier value/description pair are skipped
                                // without calling func, so the caller sees each pair once.
                                if (!pairList.contains(obj, text))
                                {
                                    pairList.add(obj, text);
                                    DefaultValue defaultValue = new DefaultValue(obj, text);
                                    // A false result from func stops reading; the resources are
                                    // still closed by the finally blocks.
                                    if (!((java.lang.Boolean)func.apply(defaultValue)).booleanValue())
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        catch (Exception exception)
                        {
                            // Kept so closeResource can attach a failure from close as suppressed
                            // instead of replacing this exception.
                            resultSetException = exception;
                            throw;
                        }
                        finally
                        {
                            // Closing runs from the innermost resource outward: result set here,
                            // then statement, then connection.
                            closeResource(resultSet, resultSetException);
                        }
                    }
                    catch (Exception exception)
                    {
                        statementException = exception;
                        throw;
                    }
                    finally
                    {
                        closeResource(statement, statementException);
                    }
                    if (BaseUtils.isDebug())
                    {
                        BaseUtils.debug(new java.lang.StringBuilder().append("number of records from query: ").append(num).toString());
                    }
                }
                catch (Exception exception)
                {
                    connectionException = exception;
                    throw;
                }
                finally
                {
                    closeResource(connection, connectionException);
                }
            }
            catch (Exception exception)
            {
                // Every exception ends here, including the size checks and null-connection errors,
                // and is logged rather than rethrown.
                BaseUtils.printStackTrace(exception);
            }
        }

        // Closes resource the way try-with-resources would. With no earlier exception, a failure
        // in close propagates. Otherwise that failure is added as suppressed to primaryException,
        // and the original exception keeps propagating from the caller's rethrow.
        private static void closeResource(java.lang.AutoCloseable resource, Exception primaryException)
        {
            // A null resource, for example a null result set from executeQuery, is simply ignored.
            if (resource == null)
            {
                return;
            }
            if (primaryException == null)
            {
                resource.close();
                return;
            }
            try
            {
                resource.close();
            }
            catch (Exception closeException)
            {
                java.lang.Throwable.instancehelper_addSuppressed(primaryException, closeException);
            }
        }

        // Returning false means the element callbacks are used instead of parseDOM; the parse
        // hooks below are no-ops that subclasses may override.
        public virtual bool isDOMParser()
        {
            return false;
        }

        [Throws(new string[]
        {
            "cytanor.report.parser.FatalParserException"
        })]
        [Signature("(Lcom/solrivik/report/parser/XMLTag;Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
        public virtual void parseEndElement(XMLTag group, string tag, Map parserMap)
        {
        }

        [Signature("(Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
        public virtual void parseText(string text, Map parserMap)
        {
        }

        [Signature("(Lorg/w3c/dom/Node;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
        [Throws(new string[]
        {
            "cytanor.report.parser.FatalParserException"
        })]
        public virtual void parseDOM(org.w3c.dom.Node node, Map parserMap)
        {
        }

        // Array form of the default values, built by DynamicValueProvider.CollectDefaultValues
        // from this provider.
        [HideFromJava]
        public virtual DefaultValue[] getDefaultValues() {
            return DynamicValueProvider.CollectDefaultValues(this);
        }

        // Writes the Java-side state through IKVM's serialization helper; subclasses overriding
        // this should keep calling the base.
        [SecurityCritical]
        [HideFromJava]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ikvm.@internal.Serialization.writeObject(this, info);
        }

        // Lets the provider be passed where a java.io.Serializable is expected.
        [HideFromJava]
        public static implicit operator java.io.Serializable(SQLValueProvider provider)
        {
            return java.io.Serializable.Cast(provider);
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            GetObjectData(info, context);
        }

        // Deserialization constructor that restores the Java-side fields written by GetObjectData.
        [HideFromJava]
        protected SQLValueProvider(SerializationInfo info, StreamingContext context)
        {
            ikvm.@internal.Serialization.readObject(this, info);
        }
    }
}
