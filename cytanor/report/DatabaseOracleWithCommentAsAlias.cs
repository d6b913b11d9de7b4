/*
 * Extends the Oracle database support so that column labels of a table source come from Oracle
 * column comments. For table sources of type 1, it splits an optional owner prefix from the
 * identifier, queries ALL_COL_COMMENTS by table name, and sets each matching field's label to the
 * comment. Failures are logged in debug mode and otherwise dropped, so labels may be left partly
 * set.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using java.sql;
using cytanor.report.database;

namespace cytanor.report
{
	[Serializable]
	[SourceFile("SourceFile")]
	public class DatabaseOracleWithCommentAsAlias : DatabaseOracle
	{
		[SpecialName]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Initialize2()
		{
		}

		[LineNumberTable(13)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DatabaseOracleWithCommentAsAlias()
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			138,
			162,
			111,
			255,
			8,
			99,
			255,
			160,
			66,
			30,
			130,
			105,
			104,
			109,
			116,
			156,
			106,
			238,
			69,
			98,
			159,
			20,
			138,
			104,
			139,
			109,
			104,
			159,
			44,
			117,
			113,
			101,
			144,
			190,
			255,
			160,
			77,
			28,
			255,
			23,
			100,
			223,
			160,
			72,
			227,
			60,
			99,
			104,
			168
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void findColumnLabels(TableSource ts)
		{
			try
			{
				Connection connection = ts.getDatasource().getConnection();
				try
				{
					// Other source types return at once; the finally block still closes the
					// connection.
					bool flag = ts.getType() != 1;
					if (flag)
					{
						return;
					}
					string tableName = ts.getDatabaseIdentifier();
					string owner = "";
					// Owner is the text before the first dot and the table is the text after the
					// last dot: "A.B.C" gives owner "A" and table "C".
					bool flag2 = java.lang.String.instancehelper_indexOf(tableName, '.') != -1;
					if (flag2)
					{
						owner = java.lang.String.instancehelper_substring(tableName, 0, java.lang.String.instancehelper_indexOf(tableName, '.'));
						tableName = java.lang.String.instancehelper_substring(tableName, java.lang.String.instancehelper_lastIndexOf(tableName, '.') + 1, java.lang.String.instancehelper_length(tableName));
					}
					bool flag3 = java.lang.String.instancehelper_length(owner) == 0;
					if (flag3)
					{
						// Without a prefix, the datasource's user name is used as the owner.
						owner = ts.getDatasource().getUsername();
					}
					// Filters by table name only; the owner is matched case-insensitively in the
					// loop, since the same table name can exist under several owners.
					PreparedStatement statement = connection.prepareStatement("SELECT OWNER, COLUMN_NAME, COMMENTS from ALL_COL_COMMENTS where TABLE_NAME = ?");
					statement.setString(1, tableName);
					ResultSet resultSet = statement.executeQuery();
					ListResultSet rows = new ListResultSet(resultSet);
					bool flag4 = BaseUtils.isDebug();
					if (flag4)
					{
						BaseUtils.debug("search column labels OWNER\t\tCOLUMN_NAME\t\tCOMMENTS");
					}
					while (rows.next())
					{
						bool flag5 = BaseUtils.isDebug();
						if (flag5)
						{
							BaseUtils.debug(rows.getString(1) + "\t\t" + rows.getString(2) + "\t\t" + rows.getString(3));
						}
						bool flag6 = java.lang.String.instancehelper_equalsIgnoreCase(rows.getString(1), owner);
						if (flag6)
						{
							DatabaseField databaseField = ts.getDatabaseField(rows.getString(2));
							// Comments for columns the table source does not know are skipped.
							bool flag7 = databaseField != null;
							if (flag7)
							{
								databaseField.setColumnLabel(rows.getString(3));
							}
						}
					}
				}
				finally
				{
					if (connection != null)
					{
						connection.close();
					}
				}
			}
			catch (System.Exception ex)
			{
				java.lang.Exception exception = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				// Exceptions that do not map to java.lang.Exception are rethrown; the rest are
				// swallowed.
				if (exception == null)
				{
					throw;
				}
				bool flag8 = BaseUtils.isDebug();
				if (flag8)
				{
					BaseUtils.debug(exception);
				}
			}
		}

		[HideFromJava]
		static DatabaseOracleWithCommentAsAlias()
		{
			// Runs the base class's static initialization first.
			DatabaseOracle.Initialize();
		}

		[HideFromJava]
		protected DatabaseOracleWithCommentAsAlias(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
