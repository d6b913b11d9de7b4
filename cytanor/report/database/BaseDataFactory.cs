#pragma warning disable 1591

namespace cytanor.report.database
{
	#region Imports

	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.Serialization;
	using System.Security;

	using global::cytanor.report;
	using global::cytanor.report.database.fetch;
	using IKVM.Attributes;
	using IKVM.Runtime;
	using global::java.io;
	using global::java.lang;
	using global::java.util;

	#endregion

	/// <summary>
	/// Base for custom data sources: subclasses must override getColumns and one of the
	/// getTableSourceData overloads, otherwise a ReportException is thrown.
	/// </summary>
	[Implements(new string[]
	{
		"cytanor.report.database.DataFactory"
	})]
	[global::System.Serializable]
	[SourceFile("SourceFile")]
	public abstract class BaseDataFactory : global::java.lang.Object, DataFactory, Serializable.__Interface, ISerializable
	{
		public abstract Map getTableSourceInfos(Datasource paramDatasource, string paramString);

		[LineNumberTable(new byte[] { 159, 129, 162, 104 })]
		public virtual void setConfiguration([DynamicAnnotation(new object[]
		{
			(byte)64, "Ljavax/annotation/Nonnull;"
		})] DatabaseConfiguration configuration)
		{
			this.configuration = configuration;
		}

		/// <returns>
		/// all column infos required for the given standard data table/view
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 115, 130, 115 })]
		[DynamicAnnotation(new object[]
		{
			(byte)64, "Ljavax/annotation/Nonnull;"
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[Signature("(Lcom/solrivik/report/TableSource;)Ljava/util/List<Lcom/solrivik/report/database/ColumnInfo;>;")]
		public virtual List getColumns([DynamicAnnotation(new object[]
		{
			(byte)64, "Ljavax/annotation/Nonnull;"
		})] TableSource ts)
		{
			// The database identifier is split into catalog, schema and name in that order, taken
			// from the first three array entries.
			var obj = DatabaseUtils.parseSourceName(this.getConfiguration(), ts.getDatabaseIdentifier());
			return this.getColumns(ts.getDatasource(), obj[0], obj[1], obj[2], ts.getType());
		}

		/// <returns>
		/// the {@link DatabaseConfiguration} for the underlying database, never NULL
		/// </returns>
		[LineNumberTable(47)]
		public virtual DatabaseConfiguration getConfiguration()
		{
			return this.configuration;
		}

		/// <returns>
		/// the default value for "reportDataPerInstance"
		/// </returns>
		[LineNumberTable(39)]
		public virtual bool getReportDataPerInstance()
		{
			return false;
		}

		/// <returns>
		/// the table data for the given TableSource
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 127, 162, 103, 104, 116, 107, 10, 233, 69
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		public virtual TableData getTableSourceData([DynamicAnnotation(new object[]
		{
			(byte)64, "Ljavax/annotation/Nonnull;"
		})] TableSource ts)
		{
			var arrayList = new ArrayList();
			var databaseFields = ts.getDatabaseFields();
			var array = databaseFields;
			int length = array.Length;
			int num = 0;
			while (true)
			{
				if (num < length)
				{
					var databaseField = array[num];
					// Only fields that something references are requested, so unused columns are
					// never fetched.
					if (databaseField.getReferenceHolderCount() > 0)
					{
						arrayList.add(databaseField);
					}

					num++;
					continue;
				}

				break;
			}

			// The list overload delegates to the deprecated ArrayList overload, so a subclass may
			// override either one; this cast requires the list to be an ArrayList, which holds for
			// the list built here.
			return this.getTableSourceData(ts, (List)arrayList);
		}

		/// <returns>
		/// the table data for the given source as the given columns with the column names as data field names
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(102)]
		[java.lang.Deprecated(new object[]
		{
			(byte)64, "Ljava/lang/Deprecated;"
		})]
		[Obsolete]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[Signature("(Lcom/solrivik/report/TableSource;Ljava/util/ArrayList<Lcom/solrivik/report/DatabaseField;>;)Lcom/solrivik/report/database/TableData;")]
		protected internal virtual TableData getTableSourceData([DynamicAnnotation(new object[]
		{
			(byte)64, "Ljavax/annotation/Nonnull;"
		})] TableSource ts, [DynamicAnnotation(new object[]
		{
			(byte)64, "Ljavax/annotation/Nonnull;"
		})] ArrayList columns)
		{
			// Reached only when a subclass overrides neither getTableSourceData overload.
			var text = "You need to implement getTableSourceData";
			int num = 0;
			throw new ReportException(text, num);
		}

		/// <returns>
		/// the table data for the given source as the given columns with the column names as data field names
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lcom/solrivik/report/TableSource;Ljava/util/List<Lcom/solrivik/report/DatabaseField;>;)Lcom/solrivik/report/database/TableData;")]
		[LineNumberTable(85)]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		protected internal virtual TableData getTableSourceData([DynamicAnnotation(new object[]
		{
			(byte)64, "Ljavax/annotation/Nonnull;"
		})] TableSource ts, [DynamicAnnotation(new object[]
		{
			(byte)64, "Ljavax/annotation/Nonnull;"
		})] List columns)
		{
			// The cast only succeeds for ArrayList instances; callers passing another List type
			// get a cast failure before any subclass code runs.
			return this.getTableSourceData(ts, (ArrayList)(object)columns);
		}

		/// <summary>
		/// Internally fetches database data to be merged and joined in another method call. Should only be relevant for factories using the fetch logic in the superclass, which is the default.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(new byte[] { 159, 109, 66, 127, 2, 111, 99 })]
		public virtual void fetchData(Engine engine, FetchTables fetchTables, DataCollector collector)
		{
			var iterator = fetchTables.getTableSources().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}

				var tableSource = (TableSource)iterator.next();
				// Each table source is fetched on its own and handed over unjoined; joining and
				// merging happen later in the collector.
				collector.addUnjoinedData(tableSource, this.getTableSourceData(tableSource));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 135, 130, 233, 58, 236, 72 })]
		protected internal BaseDataFactory()
		{
			// Starts with the default configuration so getConfiguration does not return null
			// before setConfiguration is called.
			this.configuration = DatabaseConfiguration.getDefault();
		}

		[HideFromJava]
		protected BaseDataFactory(SerializationInfo info, StreamingContext context)
		{
			// Serialization goes through the IKVM Java serialization bridge so the configuration
			// field is restored as it would be in Java.
			global::ikvm.@internal.Serialization.readObject(this, info);
		}

		[SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		/// <summary>
		/// Returns the column information for the given database object, where the object is accessed in a the connection catalog and schema passed from the context. The catalog and schema do not need to be incorporated into the name parameters.
		/// </summary>
		/// <param name="catalog">
		/// the database catalog, may be NULL (as in any other parameter as well)
		/// </param>
		/// <param name="schema">
		/// the database schema
		/// </param>
		/// <param name="name">
		/// the database object name
		/// </param>
		/// <param name="type">
		/// the database object type, see {@link TableSource#TABLE_TYPE_TABLE},{@link TableSource#TABLE_TYPE_VIEW},{@link TableSource#TABLE_TYPE_PROCEDURE}
		/// </param>
		/// <returns>
		/// the list of {@link ColumnInfo} for the table or TableSource or an empty List
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(126)]
		[Signature("(Lcom/solrivik/report/Datasource;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;I)Ljava/util/List<Lcom/solrivik/report/database/ColumnInfo;>;")]
		[DynamicAnnotation(new object[]
		{
			(byte)64, "Ljavax/annotation/Nonnull;"
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		protected internal virtual List getColumns([DynamicAnnotation(new object[]
		{
			(byte)64, "Ljavax/annotation/Nonnull;"
		})] Datasource datasource, string catalog, string schema, string name, int type)
		{
			// Reached only when a subclass does not override this method; the public getColumns
			// overload ends here.
			var text = "You need to implement getColumns";
			int num = 0;
			throw new ReportException(text, num);
		}

		private DatabaseConfiguration configuration;
	}
}
