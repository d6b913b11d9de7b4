/*
 * Adapts generic database handling to Informix. It splits source names written as
 * catalog:schema.table (or with an "@" after the catalog) and rebuilds them from the datasource's
 * catalog and schema. It also gives unnamed stored-procedure result columns names of the form
 * "(expression):n". getProcedureColumns and getColumnName produce those names, and scanSourceType
 * later treats any table source holding one as a stored procedure. String concatenation is emitted
 * as "||", and the alias length limit is 18.
 */
using cytanor.report;
using cytanor.report.database;
using IKVM.Attributes;
using java.lang;
using java.sql;

namespace cytanor.report
{
  /// <summary>
  /// Handling for <a href="http://www.informix.com">Informix</a> databases.
  /// </summary>
  /// <remarks>
  /// For specific APIs provided by this kind of database connection use instanceof check to access
  /// the special functionalities like this:
  /// <br><code>
  ///   Database database = session.getDatabase();
  ///   if(database instanceof DatabaseInformix)
  ///   {
  ///     DatabaseInformix databaseInformix = (DatabaseInformix)database;
  ///     databaseInformix.someSpecialImplementedFeature();
  ///   }
  /// </code><br>
  /// </remarks>
  
  [System.Serializable]
  [SourceFile("SourceFile")]
  public class DatabaseInformix : Database
  {
    [LineNumberTable(19)]
    public DatabaseInformix()
    {
    }

    [LineNumberTable(new byte[]
    {
      159, 132, 130, 136, 101, 109, 101, 140, 109, 106,
      140, 102, 163, 101, 109, 105, 180, 101, 106, 173
    })]
    protected internal override string[] parseSourceName(string sqlSource)
    {
      // Returns {catalog, schema, table}, with null for a missing part. Traced: "db:owner.tab"
      // gives {"db","owner","tab"}, and "db@srv:owner.tab" gives {"db","owner","tab"} because the
      // text before "@" wins over the colon.
      string[] parts = new string[3];
      parts[0] = null;
      int atIndex = String.instancehelper_indexOf(sqlSource, "@");
      if (atIndex != -1)
        parts[0] = String.instancehelper_substring(sqlSource, 0, atIndex);
      var colonIndex = String.instancehelper_indexOf(sqlSource, ":");
      if (colonIndex != -1 && parts[0] == null)
        parts[0] = String.instancehelper_substring(sqlSource, 0, colonIndex);
      // Without a catalog prefix the schema starts at the beginning of the string, so the colon
      // position is forced to 0 and the ternary below skips the +1. For example, "owner.tab" gives
      // schema "owner".
      if (parts[0] == null)
        colonIndex = 0;
      parts[1] = null;
      var dotIndex = String.instancehelper_indexOf(sqlSource, ".");
      if (dotIndex != -1 && dotIndex > colonIndex)
        parts[1] = String.instancehelper_substring(sqlSource, colonIndex != 0 ? colonIndex + 1 : colonIndex, dotIndex);
      parts[2] = null;
      // Every non-null input passes this check because dotIndex is -1 or inside the string. With
      // no dot, dotIndex + 1 is 0 and the whole string becomes the table part.
      if (String.instancehelper_length(sqlSource) > dotIndex)
        parts[2] = String.instancehelper_substring(sqlSource, dotIndex + 1);
      return parts;
    }

    [LineNumberTable(new byte[]
    {
      159, 123, 98, 104, 159, 34, 109, 105, 107, 141,
      104, 104, 139, 104, 111, 111, 108, 104, 101, 141,
      191, 2, 115, 127, 0, 103, 104, byte.MaxValue, 23, 50,
      234, 83
    })]
    [Throws(new string[] {"java.sql.SQLException", "cytanor.report.ReportException"})]
    protected internal override ResultSet getProcedureColumns(Datasource ds, string catalog, string schema, string procedure)
    {
      if (BaseUtils.isDebug())
        BaseUtils.debug(new StringBuilder().append("[DB] getProcedureColumns ").append(catalog).append(" ").append(schema).append(" ").append(procedure).toString());
      // The first lookup uses the caller's catalog and schema, and only an empty ListResultSet
      // triggers the retry below.
      var resultSet = base.getProcedureColumns(ds, catalog, schema, procedure);
      // An empty ListResultSet from the first call (the failure result) leads to the lookup
      // being repeated with catalog and schema set to null.
      if (resultSet is ListResultSet && ((ListResultSet) resultSet).getRowCount() == 0)
      {
        BaseUtils.error("[DB] getProcedureColumns exception occurs");
        resultSet = base.getProcedureColumns(ds, null, null, procedure);
      }

      // The rows are copied into a ListResultSet so that names can be rewritten in place. Element
      // 3 of each row is the JDBC COLUMN_NAME field.
      var patchedResultSet = new ListResultSet(resultSet);
      if (BaseUtils.isDebug())
        BaseUtils.debug("patch ResultSet of getProcedureColumns.");
      var list = patchedResultSet.GetRows();
      var rowIndex = 0;
      while (true)
      {
        if (rowIndex >= list.size())
          break;
        object[] row = (object[]) list.get(rowIndex);
        var columnName = (string) row[3];
        if (BaseUtils.isDebug())
        {
          if (columnName == null)
          {
            BaseUtils.debug("[DB] row name is null");
          }
          else
          {
            BaseUtils.debug(String.instancehelper_concat("[DB] row name:", columnName));
          }
        }

        // Both a real null and the literal text "null" count as unnamed. The replacement uses the
        // 1-based row position, so the third row (rowIndex 2) becomes "(expression):3".
        if (columnName == null || String.instancehelper_equals(columnName, "null"))
        {
          var newName = String.instancehelper_concat("(expression):", Integer.toString(rowIndex + 1));
          row[3] = newName;
          if (BaseUtils.isDebug())
            BaseUtils.debug(new StringBuilder().append("row ").append(patchedResultSet.getRow()).append("  -> ").append(newName).toString());
        }

        ++rowIndex;
      }

      return patchedResultSet;
    }

    [LineNumberTable(new byte[]
    {
      159, 113, 98, 106, 104, 109, 105, 115, 136, 119,
      95, 29, byte.MaxValue, 40, 56, 238, 72, 127, 23
    })]
    [Throws(new string[] {"java.sql.SQLException", "cytanor.report.ReportException"})]
    protected internal override void scanIdentifierQuoteString(Datasource ds)
    {
      // The connection is closed in the finally block on every path. If the body threw, a failure
      // while closing is attached to the original exception as suppressed, so the original
      // exception is the one that propagates.
      Connection connection = ds.getConnection();
      System.Exception primaryException = null;
      try
      {
        var databaseMetaData = connection.getMetaData();
        // The driver's quote, or a double quote when it gives none, is stored in the configuration.
        DatabaseConfiguration configuration = getConfiguration();
        var str = databaseMetaData.getIdentifierQuoteString();
        // A quote string that is only whitespace counts as none.
        if (str == null || String.instancehelper_length(String.instancehelper_trim(str)) == 0)
          str = "\"";
        configuration.setIdentifierQuoteString(str, true);
        Database.LogDriverInfo(databaseMetaData, true, true);
      }
      catch (System.Exception ex)
      {
        primaryException = ex;
        throw;
      }
      finally
      {
        if (connection != null)
        {
          if (primaryException != null)
          {
            try
            {
              connection.close();
            }
            catch (System.Exception closeException)
            {
              Throwable.instancehelper_addSuppressed(primaryException, closeException);
            }
          }
          else
            connection.close();
        }
      }
    }

    [LineNumberTable(new byte[]
    {
      159, 109, 130, 124, 99, 108, 125, 107, 191, 19,
      107, 104, 191, 17, 131
    })]
    protected internal override string getColumnName(string columnName, string alias, int driverVersion, TableSource ts, int colIdx)
    {
      // Null, empty and "(expression)" (any case) names are replaced, and every other name is
      // returned unchanged.
      if (columnName == null || String.instancehelper_length(columnName) == 0 || String.instancehelper_equalsIgnoreCase(columnName, "(expression)"))
      {
        string name;
        // If colIdx is past the table source's known columns, a synthetic name is built from
        // colIdx itself, not colIdx + 1. For example, with 2 columns and colIdx 2 the name is
        // "(expression):2". Otherwise the name already stored at that index is reused.
        if (ts.getColumnCount() <= colIdx)
        {
          name = String.instancehelper_concat("(expression):", Integer.toString(colIdx));
          if (BaseUtils.isDebug())
            BaseUtils.debug(new StringBuilder().append("New Stored Procedure column \"").append(columnName).append("\" -> ").append(name).toString());
        }
        else
        {
          name = ts.getColumnName(colIdx);
          if (BaseUtils.isDebug())
            BaseUtils.debug(new StringBuilder().append("Stored Procedure column \"").append(columnName).append("\" -> ").append(name).toString());
        }

        return name;
      }

      return columnName;
    }

    [LineNumberTable(158)]
    public override string getAddOp()
    {
      return "||";
    }

    [LineNumberTable(new byte[]
    {
      159, 101, 130, 113, 159, 5
    })]
    public override string sqlConcat(object leftOperant, object rightOperant)
    {
      // If either operand is a string, the two are joined textually, so ("a", 5) yields "a||5".
      // Other operand types fall back to the base behaviour.
      if (leftOperant is string || rightOperant is string)
        return new StringBuilder().append(leftOperant).append("||").append(rightOperant).toString();

      return base.sqlConcat(leftOperant, rightOperant);
    }

    [LineNumberTable(179)]
    public override int getMaxAliasNameLength()
    {
      return 18;
    }

    [LineNumberTable(new byte[]
    {
      159, 94, 129, 67, 107, 100, 103, 108, 106, 108,
      99, 227, 60, 231, 72, 107, 139
    })]
    [Throws(new string[] {"java.sql.SQLException", "cytanor.report.ReportException"})]
    protected internal override bool scanSourceType(TableSource ts, ParameterList dataTypeScale, bool useMetaDataCache)
    {
      // When the base check says the source is not a procedure, a column name containing the
      // "(expression):" marker also marks it as one. The loop stops at the first match.
      var isProcedure = base.scanSourceType(ts, dataTypeScale, useMetaDataCache);
      if (!isProcedure)
      {
        var marker = "(expression):";
        var index = 0;
        while (true)
        {
          if (index >= ts.getColumnCount())
            break;

          var columnName = ts.getColumnName(index);
          if (String.instancehelper_indexOf(columnName, marker) > -1)
          {
            isProcedure = true;
            break;
          }

          ++index;
        }
      }

      if (isProcedure && BaseUtils.isDebug())
        BaseUtils.debug("[DB] is a Informix SP");

      return isProcedure;
    }

    [LineNumberTable(new byte[]
    {
      159, 88, 65, 67, 104, 104, 105, 104, 159, 39,
      148, 168, 105, 102, 202, 105, 138, 102, 140, 107,
      139, 102, 140, 107, 139, 108, 105, 131, 112, 165,
      104, 159, 1
    })]
    protected internal override string getSourceNameWithChange(TableSource ts, bool escapeEverything)
    {
      // The stored identifier is split into its parts and then rewritten before getSqlIdentifier
      // quotes it.
      var datasource = ts.getDatasource();
      var identifier = ts.getDatabaseIdentifier();
      var parts = parseSourceName(identifier);
      if (BaseUtils.isDebug())
        BaseUtils.debug(new StringBuilder().append("[DB] getSourceNameWithChange catalog ").append(parts[0]).append(" schema ").append(parts[1]).append(" table ").append(parts[2]).toString());

      // When the datasource leaves schema or catalog unset, the name is rebuilt from the
      // datasource values. A catalog is substituted only when the identifier already had one. For
      // example, with the catalog unset and datasource catalog c, "db:owner.tab" becomes
      // "c:owner.tab".
      if (datasource.IsSchemaUnset() || datasource.IsCatalogUnset())
      {
        var stringBuilder = new StringBuilder();
        if (datasource.IsCatalogUnset() && parts[0] != null)
          parts[0] = datasource.getCatalog();

        if (datasource.IsSchemaUnset())
          parts[1] = datasource.getSchema();

        if (parts[0] != null)
          stringBuilder.append(parts[0]);

        // The ':' is written only after a catalog. The '.' is written whenever anything precedes
        // the table, so a catalog without a schema yields "c:.tab".
        if (stringBuilder.length() > 0)
          stringBuilder.append(':');

        if (parts[1] != null)
          stringBuilder.append(parts[1]);

        if (stringBuilder.length() > 0)
          stringBuilder.append('.');

        stringBuilder.append(parts[2]);
        identifier = stringBuilder.toString();
      }
      else if (!String.instancehelper_equalsIgnoreCase("informix", parts[1]))
      {
        // With both values set, any schema other than "informix" (compared case-insensitively),
        // including a missing one, reduces the name to the bare table. Names in the "informix"
        // schema keep the full identifier.
        identifier = parts[2];
      }

      if (BaseUtils.isDebug())
        BaseUtils.debug(new StringBuilder().append("[DB] getSourceNameWithChange result: ").append(identifier).toString());

      return getSqlIdentifier(datasource, identifier, escapeEverything);
    }
  }
}
