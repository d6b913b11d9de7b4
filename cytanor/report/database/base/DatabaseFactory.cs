/*
 * Chooses the Database subclass that handles a particular database product. getInstance lazily
 * creates one shared factory, which may be a subclass named by the system property
 * "extension.databaseFactory". For a Datasource, a database class named in its configuration is
 * tried first. Otherwise a connection is opened only to read its metadata, and the lowercased
 * product name is matched against known names. If none match, CSV handling is used when each table
 * lives in a local file, else the base Database.
 */
using System;
using cytanor.classloader;
using cytanor.report.config.datasource;
using ikvm.@internal;
using java.sql;
using Throwable = java.lang.Throwable;

namespace cytanor.report.database.@base
{
	public class DatabaseFactory : java.lang.Object
	{
		/// <summary>
		/// Set on the first getInstance call and reused after that.
		/// </summary>
		private static DatabaseFactory instance;
		private static CallerID callerId;

		public DatabaseFactory()
		{
		}

		public static DatabaseFactory getInstance()
		{
			if (instance == null)
			{
				instance = CreateFactory();
			}
			return instance;
		}

		public virtual Database createDatabaseClass(Connection con)
		{
			Database database = null;
			// Kept when metadata fails, so it matches no branch and shows up in the final log
			// message.
			string text = "unknown database";
			try
			{
				try
				{
					// A failure here is logged only in debug mode and detection goes on.
					text = con.getMetaData().getDatabaseProductName();
				}
				catch (Exception ex)
				{
					if (BaseUtils.isDebug())
					{
						BaseUtils.debug("DatabaseMetaData did not return info about database product name, caused by: " + Throwable.instancehelper_toString(ex));
					}
				}
				// Lowercasing lets the lowercase patterns match names such as "Oracle" or "MySQL".
				text = text.ToLower();
				// Checked before the plain "oracle" prefix, so a name such as "oracle xml" gets
				// DatabaseSunopsis and not DatabaseOracle.
				if (text.Contains("oracle") && text.Contains("xml"))
				{
					database = new DatabaseSunopsis();
				}
				else if (text.StartsWith("oracle", StringComparison.Ordinal))
				{
					database = new DatabaseOracle();
				}
				else if (text.StartsWith("informix", StringComparison.Ordinal))
				{
					database = new DatabaseInformix();
				}
				else if (text.StartsWith("mysql", StringComparison.Ordinal))
				{
					database = new DatabaseMysql();
				}
				else if (text.StartsWith("access", StringComparison.Ordinal))
				{
					database = new DatabaseAccess();
				}
				else if (text.StartsWith("versant", StringComparison.Ordinal))
				{
					database = new DatabaseVersant();
				}
				else if (text.StartsWith("microsoft sql server", StringComparison.Ordinal))
				{
					database = new DatabaseSqlServer();
				}
				else if (text.StartsWith("adaptive server", StringComparison.Ordinal) || text.StartsWith("sql server", StringComparison.Ordinal) || text.StartsWith("sybase", StringComparison.Ordinal))
				{
					database = new DatabaseSybase();
				}
				else if (text.StartsWith("sap db", StringComparison.Ordinal))
				{
					database = new DatabaseSAPDB();
				}
				else if (text.StartsWith("db2", StringComparison.Ordinal) || text.StartsWith("qdb2", StringComparison.Ordinal))
				{
					database = new DatabaseDB2();
				}
				else if (text.StartsWith("postgresql", StringComparison.Ordinal))
				{
					database = new DatabasePostgreSql();
				}
				else if (text.IndexOf("derby", StringComparison.Ordinal) != -1)
				{
					database = new DatabaseCloudscape();
				}
				else if (text.StartsWith("sunopsis", StringComparison.Ordinal))
				{
					database = new DatabaseSunopsis();
				}
				else if (text.StartsWith("interbase", StringComparison.Ordinal))
				{
					database = new DatabaseInterbase();
				}
				else if (text.StartsWith("excel", StringComparison.Ordinal))
				{
					database = new DatabaseExcel();
				}
				else if (text.StartsWith("smallsql", StringComparison.Ordinal))
				{
					database = new DatabaseSmallSQL();
				}
				else if (text.StartsWith("hsql", StringComparison.Ordinal))
				{
					database = new DatabaseHSQL();
				}
				else if (text.StartsWith("openedge", StringComparison.Ordinal))
				{
					database = new DatabaseOpenEdge();
				}
				// Reached only when no product name matched.
				if (database == null)
				{
					bool usesLocalFilePerTable = false;
					try
					{
						// If this call fails, the stack trace is printed and the value stays
						// false.
						usesLocalFilePerTable = con.getMetaData().usesLocalFilePerTable();
					}
					catch (Exception ex)
					{
						BaseUtils.printStackTrace(ex);
					}
					if (usesLocalFilePerTable)
					{
						database = new DatabaseCSV();
						BaseUtils.info("UseLocalFilePerTable: " + java.lang.String.valueOf(usesLocalFilePerTable));
					}
				}
			}
			catch (Exception ex)
			{
				BaseUtils.printStackTrace(ex);
			}
			// Final fallback, so this method never returns null.
			if (database == null)
			{
				database = new Database();
				BaseUtils.info("No database class defined for database product:" + text);
			}
			return database;
		}

		private static DatabaseFactory CreateFactory()
		{
			// The property must hold a class name; when it is absent the default factory is used.
			string text = java.lang.System.getProperty("extension.databaseFactory");
			if (text == null)
			{
				return new DatabaseFactory();
			}
			DatabaseFactory databaseFactory;
			try
			{
				// A load failure or a failed cast is caught below and falls back to the default
				// factory.
				databaseFactory = (DatabaseFactory)LoaderUtils.classForName(text, ClassLiteral<DatabaseFactory>.Value).newInstance(GetCallerId());
			}
			catch (Exception ex)
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug("Could not load databaseFactory : " + text);
					BaseUtils.debug(ex);
				}
				databaseFactory = new DatabaseFactory();
			}
			if (BaseUtils.isDebug())
			{
				BaseUtils.debug("Using databaseFactory: " + databaseFactory.getClass().getName());
			}
			return databaseFactory;
		}

		/// <summary>
		/// A database class configured on the data source is used first; product detection happens
		/// only when none is configured or it cannot be loaded.
		/// </summary>
		public virtual Database createDatabaseClass(Datasource datasource)
		{
			DataSourceConfiguration configuration = datasource.getDataSourceConfiguration();
			if (configuration != null)
			{
				string databaseClassname = configuration.getDatabaseClassname();
				// A name that is empty or only whitespace counts as not configured.
				if (databaseClassname != null && databaseClassname.Trim().Length != 0)
				{
					try
					{
						Database database = (Database)LoaderUtils.classForName(databaseClassname, this).newInstance(GetCallerId());
						return database;
					}
					catch (Exception ex)
					{
						// A load failure is reported only in debug mode, then product detection
						// runs instead.
						if (BaseUtils.isDebug())
						{
							BaseUtils.debug("Could not load database class: " + databaseClassname);
							BaseUtils.debug(ex);
						}
					}
				}
			}
			try
			{
				// The connection is used only to read metadata and is closed in the finally block,
				// even if detection throws.
				Connection connection = datasource.getConnection();
				try
				{
					return createDatabaseClass(connection);
				}
				finally
				{
					if (connection != null)
					{
						connection.close();
					}
				}
			}
			catch (SQLException ex)
			{
				// SQLException from opening or closing the connection is rethrown as a report
				// exception.
				throw ReportExceptionFactory.createReportExceptionWithCause(ex);
			}
		}

		/// <summary>
		/// Created on first use and shared by every reflective newInstance call in this class.
		/// </summary>
		internal static CallerID GetCallerId()
		{
			if (callerId == null)
			{
				callerId = new CallerIdentity();
			}
			return callerId;
		}

		private sealed class CallerIdentity : CallerID
		{
			internal CallerIdentity()
			{
			}
		}
	}
}
