/*
 * A Database subclass whose table listing marks every entry as a table. getTables copies the base
 * listing into a ListResultSet and overwrites the fourth value of each row with "TABLE"; in the
 * standard JDBC getTables layout, that position is TABLE_TYPE.
 */
using System.Runtime.CompilerServices;
using System;
using System.Runtime.Serialization;
using cytanor.report.database;
using IKVM.Attributes;
using java.lang;
using java.sql;
using java.util;

namespace cytanor.report
{
	[Serializable]
	[SourceFile("SourceFile")]
	public class DatabaseExcel : Database
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void Initialize()
		{
		}

		[LineNumberTable(20)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DatabaseExcel()
		{
		}

		[LineNumberTable(new byte[] { 159, 136, 162, 170, 104, 104, 108, 111, 10, 231, 69 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new[] { "java.sql.SQLException", "cytanor.report.ReportException" })]
		protected internal override ResultSet getTables(Datasource ds, string catalog)
		{
			ResultSet crsTables = base.getTables(ds, catalog);
			ListResultSet tables = new ListResultSet(crsTables);
			List rows = tables.GetRows();
			for (var i = 0; i < rows.size(); i++)
			{
				var row = (object[]) rows.get(i);
				row[3] = "TABLE";
			}

			return tables;
		}

		/// <summary>
		/// The static constructor makes sure the Database base type is loaded before this class is
		/// used.
		/// </summary>
		[HideFromJava]
		static DatabaseExcel() => Database.EnsureLoaded();

		[HideFromJava]
		protected DatabaseExcel(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
