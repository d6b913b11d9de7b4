/*
 * Reads an LDAP directory as a report data source. Each call opens a fresh context from the
 * datasource's URL and credentials, works on it, and closes every context and enumeration it
 * opened in finally blocks. getTableSourceInfos lists the entries under the server's naming
 * contexts as tables. getColumns takes the attribute IDs of the first entry under a name as column
 * names, and getTableSourceData returns one row per entry with the requested attributes.
 * CreateContext writes the url field and getTableSourceInfos parses it afterwards, so the context
 * must be created first.
 */
using System;
namespace cytanor.report.database
{
	[global::System.Serializable]
	public class LdapDataFactory : BaseDataFactory
	{
		/// <summary>
		/// Holds the provider URL resolved by the latest CreateContext call; each call overwrites
		/// it.
		/// </summary>
		private string url;

		/// <summary>
		/// Root DSE attribute requested when the URL names no base entry; element 0 is also the key
		/// used to read it back.
		/// </summary>
		private static string[] NamingContextAttributes = new string[]
		{
			"namingContexts"
		};

		public LdapDataFactory()
		{
		}

		protected LdapDataFactory(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Opens an LDAP context with simple authentication using the configured user and password.
		/// It throws IllegalArgumentException when the datasource has no configuration, and wraps
		/// any NamingException from connecting in a report exception.
		/// </summary>
		private javax.naming.ldap.InitialLdapContext CreateContext(Datasource d)
		{
			global::cytanor.report.config.datasource.DataSourceConfiguration b = d.getDataSourceConfiguration();
			if (b == null)
			{
				throw new global::java.lang.IllegalArgumentException();
			}
			this.url = b.getProperty("ldapurl");
			if (this.url.Length == 0)
			{
				string text = global::java.lang.System.getenv("LOGONSERVER");
				if (text != null)
				{
					this.url = "ldap:" + text.Replace('\\', '/');
				}
				else
				{
					this.url = "ldap://localhost:389";
				}
			}
			global::java.util.Hashtable environment = new global::java.util.Hashtable();
			environment.put("java.naming.factory.initial", "com.sun.jndi.ldap.LdapCtxFactory");
			environment.put("java.naming.provider.url", this.url);
			environment.put("java.naming.security.authentication", "simple");
			environment.put("java.naming.security.principal", b.getUser());
			environment.put("java.naming.security.credentials", b.getPassword());
			try
			{
				return new javax.naming.ldap.InitialLdapContext(environment, null);
			}
			catch (javax.naming.NamingException ex)
			{
				throw global::cytanor.report.ReportExceptionFactory.createReportExceptionWithCause(ex);
			}
		}

		/// <summary>
		/// Close errors are swallowed so cleanup in a finally block never hides the exception
		/// already propagating. Null is accepted because finally runs even when the object was
		/// never created.
		/// </summary>
		private static void CloseQuietly(javax.naming.Context context)
		{
			if (context == null)
			{
				return;
			}
			try
			{
				context.close();
			}
			catch (javax.naming.NamingException)
			{
			}
		}

		private static void CloseQuietly(javax.naming.NamingEnumeration enumeration)
		{
			if (enumeration == null)
			{
				return;
			}
			try
			{
				enumeration.close();
			}
			catch (javax.naming.NamingException)
			{
			}
		}

		protected internal override TableData getTableSourceData(TableSource ts, global::java.util.ArrayList columns)
		{
			// The columns' short names serve both as the attribute IDs to return and as the
			// TableData header, so each row's cells follow the order of columns.
			int num = columns.size();
			string[] array = new string[num];
			for (int i = 0; i < num; i++)
			{
				array[i] = ((DatabaseField)columns.get(i)).getShortName();
			}
			string[] array2 = DatabaseUtils.parseSourceName(base.getConfiguration(), ts.getDatabaseIdentifier());
			Datasource datasource = ts.getDatasource();
			javax.naming.directory.DirContext dirContext = this.CreateContext(datasource);
			javax.naming.directory.DirContext rootContext = dirContext;
			javax.naming.NamingEnumeration namingEnumeration = null;
			try
			{
				// When element 1 of the parsed source name is present, it selects a sub-context.
				// Element 2 is the name searched within that context, and with null matching
				// attributes the search yields every object in it.
				if (array2[1] != null)
				{
					dirContext = (javax.naming.directory.DirContext)dirContext.lookup(array2[1]);
				}
				namingEnumeration = dirContext.search(array2[2], null, array);
				global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
				while (namingEnumeration.hasMoreElements())
				{
					javax.naming.directory.SearchResult searchResult = (javax.naming.directory.SearchResult)namingEnumeration.next();
					javax.naming.directory.Attributes attributes = searchResult.getAttributes();
					object[] array4 = new object[num];
					for (int j = 0; j < num; j++)
					{
						javax.naming.directory.Attribute attribute = attributes.get(array[j]);
						// Only single-valued attributes fill a cell; an absent or multi-valued
						// attribute leaves that cell null.
						if (attribute != null && attribute.size() == 1)
						{
							array4[j] = attribute.get(0);
						}
					}
					arrayList.add(array4);
				}
				return new TableData(array, arrayList);
			}
			catch (global::System.Exception ex)
			{
				// MapException converts the .NET exception to its Java form. If it is not a
				// java.lang.Exception it is rethrown unchanged; otherwise it is wrapped as a
				// report exception.
				global::java.lang.Exception ex2 = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (ex2 == null)
				{
					throw;
				}
				throw global::cytanor.report.ReportExceptionFactory.createReportExceptionWithCause(ex2);
			}
			finally
			{
				LdapDataFactory.CloseQuietly(namingEnumeration);
				// After a lookup, dirContext is a second context that needs its own close. Without
				// a lookup both variables hold the same object, which is then closed only once.
				if (dirContext != rootContext)
				{
					LdapDataFactory.CloseQuietly(dirContext);
				}
				LdapDataFactory.CloseQuietly(rootContext);
			}
		}

		protected internal override global::java.util.List getColumns(Datasource ds, string catalog, string schema, string name, int type)
		{
			global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
			javax.naming.directory.DirContext dirContext = this.CreateContext(ds);
			javax.naming.directory.DirContext rootContext = dirContext;
			javax.naming.NamingEnumeration namingEnumeration = null;
			try
			{
				if (schema != null)
				{
					dirContext = (javax.naming.directory.DirContext)dirContext.lookup(schema);
				}
				namingEnumeration = dirContext.search(name, null);
				if (namingEnumeration.hasMoreElements())
				{
					javax.naming.directory.SearchResult searchResult = (javax.naming.directory.SearchResult)namingEnumeration.next();
					javax.naming.NamingEnumeration all = searchResult.getAttributes().getAll();
					try
					{
						while (all.hasMoreElements())
						{
							javax.naming.directory.Attribute attribute = (javax.naming.directory.Attribute)all.next();
							ColumnInfo value = new ColumnInfo(attribute.getID(), 11);
							arrayList.add(value);
						}
					}
					catch (javax.naming.SizeLimitExceededException ex2)
					{
						if (global::cytanor.report.BaseUtils.isDebug())
						{
							global::cytanor.report.BaseUtils.printStackTrace(ex2);
						}
					}
				}
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.Exception ex7 = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (ex7 == null)
				{
					throw;
				}
				throw global::cytanor.report.ReportExceptionFactory.createReportExceptionWithCause(ex7);
			}
			finally
			{
				LdapDataFactory.CloseQuietly(namingEnumeration);
				if (dirContext != rootContext)
				{
					LdapDataFactory.CloseQuietly(dirContext);
				}
				LdapDataFactory.CloseQuietly(rootContext);
			}
			return arrayList;
		}

		public override global::java.util.Map getTableSourceInfos(Datasource ds, string catalog)
		{
			global::java.util.HashMap hashtable = new global::java.util.HashMap();
			javax.naming.ldap.InitialLdapContext initialLdapContext = this.CreateContext(ds);
			try
			{
				global::java.net.URI uRI = new global::java.net.URI(this.url);
				string path = uRI.getPath();
				global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
				// When the URL has no path, the namingContexts values read from the root DSE (the
				// empty name) become the bases to list. Otherwise the URL's own base, reached
				// through "", is the only base.
				if (path == null || path.Length == 0 || path == "/")
				{
					javax.naming.directory.Attributes attributes = initialLdapContext.getAttributes("", LdapDataFactory.NamingContextAttributes);
					javax.naming.directory.Attribute attribute = attributes.get(LdapDataFactory.NamingContextAttributes[0]);
					int size = attribute.size();
					for (int i = 0; i < size; i++)
					{
						object obj = attribute.get(i);
						if (obj != null)
						{
							arrayList.add(obj.ToString());
						}
					}
				}
				else
				{
					arrayList.add("");
				}
				global::java.lang.Exception ex = null;
				// Each child of a base becomes a TableSourceInfo keyed by its name, so a later
				// child with the same name replaces an earlier one.
				for (int j = 0; j < arrayList.size(); j++)
				{
					string text = (string)arrayList.get(j);
					javax.naming.NamingEnumeration namingEnumeration = initialLdapContext.list(text);
					try
					{
						while (namingEnumeration.hasMoreElements())
						{
							javax.naming.NameClassPair nameClassPair = (javax.naming.NameClassPair)namingEnumeration.next();
							TableSourceInfo tableSourceInfo = new TableSourceInfo(null, text, nameClassPair.getName(), 0);
							hashtable.put(tableSourceInfo.getName(), tableSourceInfo);
						}
					}
					catch (global::System.Exception ex5)
					{
						// A NamingException or ClassCastException while listing one base is
						// recorded, and the loop moves on to the next base; any other exception
						// propagates.
						global::java.lang.Exception ex2 = ex5 as javax.naming.NamingException;
						if (ex2 == null)
						{
							ex2 = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.ClassCastException>(ex5, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
						}
						if (ex2 == null)
						{
							throw;
						}
						ex = ex2;
						if (global::cytanor.report.BaseUtils.isDebug())
						{
							global::cytanor.report.BaseUtils.printStackTrace(ex);
						}
					}
					finally
					{
						LdapDataFactory.CloseQuietly(namingEnumeration);
					}
				}
				// The recorded error is thrown only when no table was found at all. It is the last
				// one recorded, so when any tables are returned, failures in other bases stay
				// silent.
				if (hashtable.size() == 0 && ex != null)
				{
					throw ex;
				}
			}
			catch (global::System.Exception ex5)
			{
				global::java.lang.Exception ex6 = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex5, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (ex6 == null)
				{
					throw;
				}
				throw global::cytanor.report.ReportExceptionFactory.createReportExceptionWithCause(ex6);
			}
			finally
			{
				LdapDataFactory.CloseQuietly(initialLdapContext);
			}
			return hashtable;
		}
	}
}
