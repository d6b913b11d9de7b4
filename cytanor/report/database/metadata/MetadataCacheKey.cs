/*
 * Identifies a cached metadata lookup by connection configuration name, connection URL, catalog,
 * schema and table. Create fills the key from a Datasource, opening a connection only to read its
 * URL and then closing it. equals and hashCode use all five fields, with nulls matching nulls, so
 * keys built from the same inputs find the same entry.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using cytanor.report.util;

namespace cytanor.report.database.metadata
{
	public class MetadataCacheKey : java.lang.Object
	{
		private string connectionName;
		private string url;
		private string catalog;
		private string schema;
		private string table;

		[LineNumberTable(new byte[]
		{
			159,
			125,
			130,
			103,
			109,
			104,
			104,
			104,
			106,
			100,
			159,
			12,
			255,
			125,
			60,
			223,
			18,
			191,
			116,
			227,
			61,
			99,
			107,
			136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static MetadataCacheKey Create(Datasource datasource, string catalog, string schema, string table)
		{
			MetadataCacheKey key = new MetadataCacheKey();
			key.connectionName = datasource.getDataSourceConfigurationName();
			key.catalog = catalog;
			key.schema = schema;
			key.table = table;
			// If getting the connection or its URL fails, the error is logged and the key is still
			// returned with url left null, so it will not equal a key that holds the URL.
			try
			{
				java.sql.Connection connection = datasource.getConnection();
				try
				{
					if (connection != null)
					{
						key.url = connection.getMetaData().getURL();
					}
				}
				catch (Exception ex)
				{
					// Closes the connection before rethrowing, attaching any close failure to the
					// original exception as suppressed; the outer catch then logs it.
					if (connection != null)
					{
						try
						{
							connection.close();
						}
						catch (Exception closeEx)
						{
							java.lang.Throwable.instancehelper_addSuppressed(ex, closeEx);
						}
					}
					throw;
				}
				// Closed on the normal path too; a null connection leaves url null without error.
				if (connection != null)
				{
					connection.close();
				}
			}
			catch (Exception ex)
			{
				BaseUtils.warning("[METADATACACHE] get connection URL failed.");
				BaseUtils.printStackTrace(ex);
			}
			return key;
		}

		[LineNumberTable(new byte[]
		{
			159,
			136,
			162,
			233,
			71,
			232,
			70,
			232,
			70,
			232,
			69,
			232,
			69
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MetadataCacheKey()
		{
			this.connectionName = null;
			this.url = null;
			this.catalog = null;
			this.schema = null;
			this.table = null;
		}

		[LineNumberTable(new byte[]
		{
			159,
			113,
			162,
			100,
			137
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool AreEqual(string str1, string str2)
		{
			// Null-safe comparison: two nulls are equal, a null and a non-null are not, and
			// otherwise String.equals decides.
			return (str1 != null) ? java.lang.String.instancehelper_equals(str1, str2) : (str2 == null);
		}

		[LineNumberTable(new byte[]
		{
			159,
			118,
			130,
			105,
			131,
			104,
			127,
			1,
			116,
			116,
			116,
			104,
			131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			// Also returns false for null, since the type test fails on null.
			if (!(obj is MetadataCacheKey))
			{
				return false;
			}
			MetadataCacheKey other = (MetadataCacheKey)obj;
			return AreEqual(this.connectionName, other.connectionName) && AreEqual(this.url, other.url) && AreEqual(this.catalog, other.catalog) && AreEqual(this.schema, other.schema) && AreEqual(this.table, other.table);
		}

		[LineNumberTable(new byte[]
		{
			159,
			110,
			130,
			99,
			105,
			143,
			105,
			143,
			105,
			143,
			105,
			143,
			105,
			143
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			// Sums the hash codes of non-null fields, with null adding 0, so equal keys give equal
			// sums. Swapped values, e.g. schema "a" with table "b" versus schema "b" with table
			// "a", collide.
			int num = 0;
			if (this.catalog != null)
			{
				num += java.lang.String.instancehelper_hashCode(this.catalog);
			}
			if (this.schema != null)
			{
				num += java.lang.String.instancehelper_hashCode(this.schema);
			}
			if (this.table != null)
			{
				num += java.lang.String.instancehelper_hashCode(this.table);
			}
			if (this.url != null)
			{
				num += java.lang.String.instancehelper_hashCode(this.url);
			}
			if (this.connectionName != null)
			{
				num += java.lang.String.instancehelper_hashCode(this.connectionName);
			}
			return num;
		}

		[LineNumberTable(new byte[]
		{
			159,
			104,
			98,
			103,
			109,
			110,
			106,
			105,
			109,
			110,
			138,
			105,
			109,
			110,
			138,
			105,
			109,
			110,
			138,
			109,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// Connection and table are always written, even as "null"; url, catalog and schema
			// appear only when set, each followed by a tab, e.g. "connection=X\ttable=T".
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			stringBuilder.append("connection=");
			stringBuilder.append(this.connectionName);
			stringBuilder.append('\t');
			if (this.url != null)
			{
				stringBuilder.append("url=");
				stringBuilder.append(this.url);
				stringBuilder.append('\t');
			}
			if (this.catalog != null)
			{
				stringBuilder.append("catalog=");
				stringBuilder.append(this.catalog);
				stringBuilder.append('\t');
			}
			if (this.schema != null)
			{
				stringBuilder.append("schema=");
				stringBuilder.append(this.schema);
				stringBuilder.append('\t');
			}
			stringBuilder.append("table=");
			stringBuilder.append(this.table);
			return stringBuilder.toString();
		}
	}
}
