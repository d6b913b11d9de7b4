/*
 * Exposes JavaBean classes as report table sources. Class names come from a BeanDataSource built
 * from the datasource configuration, and each class is offered both as a plain table and as an
 * "SP_"-prefixed variant that takes one input parameter. getColumns derives the columns by
 * introspecting bean properties through CollectPropertyPaths, and getTableSourceData fetches bean
 * instances and flattens each one into a row with ReadBeanValues. Both walks visit properties in
 * the same introspection order, skip Class-typed properties and descend into property types that
 * are not supported, down to the configured countOfSubBeans depth, so row values line up with
 * column positions. The static supportedTypes table, filled once in the static constructor,
 * decides which property types become columns.
 */
using System;

namespace cytanor.report
{
	[Serializable]
	public sealed class DatabaseBean : global::cytanor.report.database.BaseDataFactory
	{
		/// <summary>
		/// Fills supportedTypes once, when the type is first used. Order within the array does not
		/// matter because IsSupportedType scans all of it, but an entry with no matching case in
		/// GetFieldType yields columns of type -1.
		/// </summary>
		static DatabaseBean()
		{
			global::java.lang.Class[] array = new global::java.lang.Class[24];
			array[0] = global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value;
			array[1] = global::ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value;
			array[2] = global::ikvm.@internal.ClassLiteral<global::java.lang.Byte>.Value;
			array[3] = global::ikvm.@internal.ClassLiteral<global::java.lang.Character>.Value;
			array[4] = global::ikvm.@internal.ClassLiteral<global::java.lang.Short>.Value;
			array[5] = global::ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value;
			array[6] = global::ikvm.@internal.ClassLiteral<global::java.lang.Long>.Value;
			array[7] = global::ikvm.@internal.ClassLiteral<global::java.lang.Float>.Value;
			array[8] = global::ikvm.@internal.ClassLiteral<global::java.lang.Double>.Value;
			array[9] = global::ikvm.@internal.ClassLiteral<global::java.math.BigInteger>.Value;
			array[10] = global::ikvm.@internal.ClassLiteral<global::java.math.BigDecimal>.Value;
			// The primitive TYPE classes sit beside the wrapper classes because a getter returning
			// int reports Integer.TYPE, not Integer, as its property type.
			array[11] = global::java.lang.Boolean.TYPE;
			array[12] = global::java.lang.Byte.TYPE;
			array[13] = global::java.lang.Character.TYPE;
			array[14] = global::java.lang.Short.TYPE;
			array[15] = global::java.lang.Integer.TYPE;
			array[16] = global::java.lang.Long.TYPE;
			array[17] = global::java.lang.Float.TYPE;
			array[18] = global::java.lang.Double.TYPE;
			array[19] = global::ikvm.@internal.ClassLiteral<global::java.util.Date>.Value;
			array[20] = global::ikvm.@internal.ClassLiteral<global::java.sql.Date>.Value;
			array[21] = global::ikvm.@internal.ClassLiteral<global::java.sql.Time>.Value;
			array[22] = global::ikvm.@internal.ClassLiteral<global::java.sql.Timestamp>.Value;
			// byte[] properties become single column values rather than nested beans.
			array[23] = global::ikvm.@internal.ClassLiteral<byte[]>.Value;
			supportedTypes = array;
		}

		/// <summary>
		/// Deserialization constructor; this class adds no instance fields, so it only hands info
		/// and context to the base class.
		/// </summary>
		protected DatabaseBean(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		public DatabaseBean()
		{
		}

		/// <summary>
		/// Returns the stored-procedure parameter name for a table source. It uses the first table
		/// source whose identifier equals database_identifier and that has input parameters, and
		/// takes the storedProcParameterName of that source's first parameter. A matching source
		/// with no parameters does not end the search, and when nothing matches the fixed name
		/// "parameter" is returned.
		/// </summary>
		private string GetParameterName(Datasource datasource, string database_identifier)
		{
			for (int i = 0; i < datasource.getTableSourceCount(); i++)
			{
				if (database_identifier.Equals(datasource.getTableSource(i).getDatabaseIdentifier()))
				{
					global::java.util.List inputParameters = datasource.getTableSource(i).getInputParameters();
					if (inputParameters.size() > 0)
					{
						PromptField promptField = (PromptField)inputParameters.get(0);
						return promptField.storedProcParameterName;
					}
				}
			}
			return "parameter";
		}

		/// <summary>
		/// Registers every bean class name twice: once under its own name with type 0, and once
		/// with the "SP_" prefix and type 20. For a class a.B the map holds the keys "a.B" and
		/// "SP_a.B". The prefixed entry is the one that gets an extra parameter column in
		/// getColumns and whose first input parameter is passed on in ReadBeanRows.
		/// </summary>
		public override global::java.util.Map getTableSourceInfos(Datasource ds, string catalog)
		{
			global::java.util.HashMap hashMap = new global::java.util.HashMap();
			string[] array = this.GetBeanClassNames(ds);
			string[] array2 = array;
			foreach (string text in array2)
			{
				hashMap.put(text, new global::cytanor.report.database.TableSourceInfo(catalog, null, text, 0));
				hashMap.put("SP_" + text, new global::cytanor.report.database.TableSourceInfo(catalog, null, "SP_" + text, 20));
			}
			return hashMap;
		}

		/// <summary>
		/// Flattens one bean into column values in introspection order, recursing into unsupported
		/// property types while depth is above zero. One tracker is shared by the whole recursion,
		/// so its index counts supported leaf properties across nested beans in the same order
		/// CollectPropertyPaths produces columns.
		/// </summary>
		private global::java.util.ArrayList ReadBeanValues(string className, object bean, int depth, ColumnUsageTracker tracker)
		{
			global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
			global::java.lang.Class type;
			try
			{
				type = global::cytanor.classloader.LoaderUtils.classForName(className, this);
			}
			catch (global::java.lang.ClassNotFoundException ex)
			{
				throw global::cytanor.report.ReportExceptionFactory.createReportExceptionWithCause(ex, global::cytanor.report.i18n.ReportErrorCode.fqp, new object[] { ex.getMessage() });
			}
			global::java.beans.BeanInfo beanInfo;
			try
			{
				beanInfo = global::java.beans.Introspector.getBeanInfo(type);
			}
			catch (global::java.beans.IntrospectionException ex2)
			{
				throw global::cytanor.report.ReportExceptionFactory.createReportExceptionWithCause(ex2, global::cytanor.report.i18n.ReportErrorCode.fqq, new object[] { ex2.getMessage() });
			}
			// Values are placed by position only, so this descriptor order must match the order
			// used by CollectPropertyPaths.
			global::java.beans.PropertyDescriptor[] propertyDescriptors = beanInfo.getPropertyDescriptors();
			int num = 0;
			while (num < propertyDescriptors.Length)
			{
				global::java.beans.PropertyDescriptor propertyDescriptor = propertyDescriptors[num];
				global::java.lang.Class propertyType = propertyDescriptor.getPropertyType();
				// Skips Class-typed properties, as CollectPropertyPaths does, so they neither
				// yield a value nor advance the tracker.
				if (!(propertyType == global::ikvm.@internal.ClassLiteral<global::java.lang.Class>.Value))
				{
					if (DatabaseBean.IsSupportedType(propertyType))
					{
						// The flag is read before advancing so it refers to this property's
						// column. Advancing on every supported property, used or not, keeps later
						// indices aligned.
						bool flag = ColumnUsageTracker.IsCurrentColumnUsed(tracker);
						ColumnUsageTracker.AdvanceColumn(tracker);
						if (flag)
						{
							object value = null;
							// Getters run only for columns the report references; unreferenced
							// columns get null without touching the bean. A null bean still yields
							// one null per column.
							if (bean != null)
							{
								value = propertyDescriptor.getReadMethod().invoke(bean, new object[0], GetCallerId());
							}
							arrayList.add(value);
						}
						else
						{
							arrayList.add(null);
						}
					}
					else if (depth != 0)
					{
						// At depth 0 an unsupported property is dropped without advancing the
						// tracker. CollectPropertyPaths keeps such a property, but
						// FilterSupportedPaths removes it again, so the two stay aligned.
						object subBean = null;
						if (bean != null)
						{
							// If the parent bean or this getter's result is null, the recursion
							// still walks the nested type with a null bean. It emits nulls, so the
							// row keeps its full column count.
							subBean = propertyDescriptor.getReadMethod().invoke(bean, new object[0], GetCallerId());
						}
						// Example: at depth 1, a property address of type Addr whose only property
						// is a String city adds one value, the city, at the current position.
						global::java.util.ArrayList arrayList2 = this.ReadBeanValues(propertyType.getCanonicalName(), subBean, depth - 1, tracker);
						arrayList.addAll(arrayList2);
					}
				}
				num++;
			}
			return arrayList;
		}

		/// <summary>
		/// Fetches the bean instances for a table source and turns each one into an object row.
		/// Connection settings come from the datasource configuration. The "SP_" prefix is stripped
		/// to get the bean class name, and referenced columns are gathered as indices so that
		/// getters of unreferenced columns are never called.
		/// </summary>
		private object[][] ReadBeanRows(TableSource tableSource)
		{
			Datasource datasource = tableSource.getDatasource();
			global::cytanor.report.config.datasource.DataSourceConfiguration dataSourceConfiguration = datasource.getDataSourceConfiguration();
			string property = dataSourceConfiguration.getProperty("servletPath");
			string property2 = dataSourceConfiguration.getProperty("beanDataSourceManager");
			string user = dataSourceConfiguration.getUser();
			string password = dataSourceConfiguration.getPassword();
			global::cytanor.report.database.beans.BeanDataSource beanDataSource = new global::cytanor.report.database.beans.BeanDataSource(property, property2, user, password);
			// Everything after the first "SP_" is taken as the class name, so "SP_a.B" becomes
			// "a.B"; an identifier without the prefix is used as is.
			int num = tableSource.getDatabaseIdentifier().IndexOf("SP_", global::System.StringComparison.Ordinal);
			string text;
			if (num != -1)
			{
				text = tableSource.getDatabaseIdentifier().Substring(num + "SP_".Length);
			}
			else
			{
				text = tableSource.getDatabaseIdentifier();
			}
			global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
			// Collects the indices of columns with at least one reference holder. If only columns
			// 0 and 3 are referenced, the list is [0, 3] and every other position is read as null.
			for (int i = 0; i < tableSource.getColumnCount(); i++)
			{
				DatabaseField databaseField = tableSource.getDatabaseField(i);
				if (databaseField.getReferenceHolderCount() > 0)
				{
					arrayList.add(global::java.lang.Integer.valueOf(i));
				}
			}
			global::java.util.List inputParameters = tableSource.getInputParameters();
			global::java.util.List list;
			try
			{
				// Only the first input parameter is passed on, converted with ToString, or as null
				// when it has no value.
				if (inputParameters == null || inputParameters.size() == 0)
				{
					list = beanDataSource.GetBeanData(text);
				}
				else
				{
					PromptField promptField = (PromptField)inputParameters.get(0);
					list = beanDataSource.GetBeanDataWithParameter(text, (promptField.getValue() == null) ? null : promptField.getValue().ToString());
				}
			}
			catch (global::java.io.IOException ex)
			{
				throw global::cytanor.report.ReportExceptionFactory.createReportExceptionWithCause(ex, global::cytanor.report.i18n.ReportErrorCode.fqn, new object[] { ex.getMessage() });
			}
			catch (global::java.lang.ClassNotFoundException ex2)
			{
				throw global::cytanor.report.ReportExceptionFactory.createReportExceptionWithCause(ex2, global::cytanor.report.i18n.ReportErrorCode.fqp, new object[] { ex2.getMessage() });
			}
			catch (global::cytanor.report.database.beans.TransferServletException ex3)
			{
				throw global::cytanor.report.ReportExceptionFactory.createReportExceptionWithCause(ex3, global::cytanor.report.i18n.ReportErrorCode.fqo, new object[] { ex3.getMessage() });
			}
			// One row per returned bean, in list order.
			object[][] array = new object[list.size()][];
			try
			{
				for (int i = 0; i < list.size(); i++)
				{
					// Each row gets a new tracker because its column index starts at zero and
					// advances across the whole row.
					array[i] = this.ReadBeanValues(text, list.get(i), GetSubBeanDepth(datasource), new ColumnUsageTracker(this, arrayList, null)).toArray();
				}
			}
			catch (global::java.lang.IllegalArgumentException ex4)
			{
				// Failures while invoking getters reflectively all map to the same error code.
				throw global::cytanor.report.ReportExceptionFactory.createReportExceptionWithCause(ex4, global::cytanor.report.i18n.ReportErrorCode.fqr, new object[] { ex4.getMessage() });
			}
			catch (global::java.lang.IllegalAccessException ex5)
			{
				throw global::cytanor.report.ReportExceptionFactory.createReportExceptionWithCause(ex5, global::cytanor.report.i18n.ReportErrorCode.fqr, new object[] { ex5.getMessage() });
			}
			catch (global::java.lang.reflect.InvocationTargetException ex6)
			{
				throw global::cytanor.report.ReportExceptionFactory.createReportExceptionWithCause(ex6, global::cytanor.report.i18n.ReportErrorCode.fqr, new object[] { ex6.getMessage() });
			}
			return array;
		}

		/// <summary>
		/// Builds one PropertyPath per leaf property of the class, descending into unsupported
		/// property types until depth reaches zero. Each path's descriptor is the leaf property.
		/// Its path list holds the enclosing properties from innermost to outermost, because each
		/// level appends its own descriptor after the recursive call returns.
		/// </summary>
		private global::java.util.ArrayList CollectPropertyPaths(string className, int depth)
		{
			global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
			global::java.lang.Class type;
			try
			{
				type = global::cytanor.classloader.LoaderUtils.classForName(className, this);
			}
			catch (global::java.lang.ClassNotFoundException ex)
			{
				throw global::cytanor.report.ReportExceptionFactory.createReportExceptionWithCause(ex, global::cytanor.report.i18n.ReportErrorCode.fqp, new object[] { ex.getMessage() });
			}
			global::java.beans.BeanInfo beanInfo;
			try
			{
				beanInfo = global::java.beans.Introspector.getBeanInfo(type);
			}
			catch (global::java.beans.IntrospectionException ex2)
			{
				throw global::cytanor.report.ReportExceptionFactory.createReportExceptionWithCause(ex2, global::cytanor.report.i18n.ReportErrorCode.fqq, new object[] { ex2.getMessage() });
			}
			global::java.beans.PropertyDescriptor[] propertyDescriptors = beanInfo.getPropertyDescriptors();
			int num = 0;
			while (num < propertyDescriptors.Length)
			{
				global::java.beans.PropertyDescriptor propertyDescriptor = propertyDescriptors[num];
				global::java.lang.Class propertyType = propertyDescriptor.getPropertyType();
				if (!(propertyType == global::ikvm.@internal.ClassLiteral<global::java.lang.Class>.Value))
				{
					// At depth 0 an unsupported property becomes a path instead of being recursed
					// into; GetColumnSchema later filters it out.
					if (DatabaseBean.IsSupportedType(propertyType) || depth == 0)
					{
						PropertyPath propertyPath = new PropertyPath(this, null);
						PropertyPath.SetDescriptor(propertyPath, propertyDescriptor);
						arrayList.add(propertyPath);
					}
					else
					{
						global::java.util.ArrayList arrayList2 = this.CollectPropertyPaths(propertyType.getCanonicalName(), depth - 1);
						global::java.util.Iterator it = arrayList2.iterator();
						while (it.hasNext())
						{
							PropertyPath propertyPath2 = (PropertyPath)it.next();
							// For A.address of type Addr with leaf city at depth 1, the inner call
							// returns city with an empty list, and this line appends address,
							// giving [address].
							PropertyPath.GetPath(propertyPath2).add(propertyDescriptor);
							arrayList.add(propertyPath2);
						}
					}
				}
				num++;
			}
			return arrayList;
		}

		/// <summary>
		/// Turns the leaf paths of a class into parallel arrays of column names and type codes, in
		/// the same order as the values from ReadBeanValues.
		/// </summary>
		private ColumnSchema GetColumnSchema(string className, int depth)
		{
			global::java.util.ArrayList arrayList = this.CollectPropertyPaths(className, depth);
			PropertyPath[] array = (PropertyPath[])arrayList.toArray(new PropertyPath[arrayList.size()]);
			PropertyPath[] array2 = DatabaseBean.FilterSupportedPaths(array);
			ColumnSchema columnSchema = new ColumnSchema();
			int num = array2.Length;
			ColumnSchema.SetNames(columnSchema, new string[num]);
			ColumnSchema.SetTypes(columnSchema, new int[num]);
			for (int i = 0; i < array2.Length; i++)
			{
				ColumnSchema.GetNames(columnSchema)[i] = PropertyPath.ReadDisplayName(array2[i]);
				// The type code comes from the leaf property alone; see GetFieldType.
				ColumnSchema.GetTypes(columnSchema)[i] = DatabaseBean.GetFieldType(PropertyPath.GetDescriptor(array2[i]).getPropertyType());
			}
			return columnSchema;
		}

		/// <summary>
		/// Keeps only paths whose leaf type is supported, preserving their order. This removes the
		/// unsupported leaves that CollectPropertyPaths emits at depth 0.
		/// </summary>
		private static PropertyPath[] FilterSupportedPaths(PropertyPath[] paths)
		{
			global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
			for (int i = 0; i < paths.Length; i++)
			{
				if (DatabaseBean.IsSupportedType(PropertyPath.GetDescriptor(paths[i]).getPropertyType()))
				{
					arrayList.add(paths[i]);
				}
			}
			return (PropertyPath[])arrayList.toArray(new PropertyPath[arrayList.size()]);
		}

		/// <summary>
		/// Builds the column list for a bean table source from GetColumnSchema. A prefixed name
		/// gets one more column, named by GetParameterName, appended after all bean columns, so the
		/// bean column indices are unchanged.
		/// </summary>
		protected internal override global::java.util.List getColumns(Datasource datasource, string catalog, string schema, string name, int type)
		{
			// The name checked below is the one TableSourceInfo reports for these arguments, not
			// the raw name parameter.
			name = new global::cytanor.report.database.TableSourceInfo(catalog, schema, name, type).getName();
			int num = name.IndexOf("SP_", global::System.StringComparison.Ordinal);
			string text;
			bool flag;
			if (num != -1)
			{
				text = name.Substring(num + "SP_".Length);
				flag = true;
			}
			else
			{
				text = name;
				flag = false;
			}
			ColumnSchema columnSchema = this.GetColumnSchema(text, DatabaseBean.GetSubBeanDepth(datasource));
			string[] names = ColumnSchema.GetNames(columnSchema);
			int[] types = ColumnSchema.GetTypes(columnSchema);
			global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
			for (int i = 0; i < names.Length; i++)
			{
				arrayList.add(new global::cytanor.report.database.ColumnInfo(names[i], types[i]));
			}
			if (flag)
			{
				// The full prefixed name is passed because GetParameterName compares it with table
				// source database identifiers.
				string text2 = this.GetParameterName(datasource, name);
				arrayList.add(new global::cytanor.report.database.ColumnInfo(text2, 11, 1, 12, 0));
			}
			return arrayList;
		}

		/// <summary>
		/// Row values arrive in schema order from ReadBeanRows and are paired with the table
		/// source's own column names.
		/// </summary>
		public override global::cytanor.report.database.TableData getTableSourceData(TableSource ts)
		{
			object[][] array = this.ReadBeanRows(ts);
			string[] columnNames = ts.getColumnNames();
			return new global::cytanor.report.database.TableData(columnNames, array);
		}

		public override bool getReportDataPerInstance()
		{
			return false;
		}

		/// <summary>
		/// Uses isAssignableFrom, so subclasses of a listed type also count; java.sql.Timestamp,
		/// for example, also matches java.util.Date.
		/// </summary>
		private static bool IsSupportedType(global::java.lang.Class type)
		{
			for (int i = 0; i < DatabaseBean.supportedTypes.Length; i++)
			{
				if (DatabaseBean.supportedTypes[i].isAssignableFrom(type))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Reads the nesting depth from countOfSubBeans. An empty value gives 0 and a negative
		/// number is clamped to 0, so "2" gives 2 and "-1" gives 0. Depth 0 means nested bean
		/// properties produce no columns.
		/// </summary>
		private static int GetSubBeanDepth(Datasource datasource)
		{
			global::cytanor.report.config.datasource.DataSourceConfiguration dataSourceConfiguration = datasource.getDataSourceConfiguration();
			string property = dataSourceConfiguration.getProperty("countOfSubBeans");
			int result = 0;
			if (property.Length > 0)
			{
				result = global::java.lang.Integer.parseInt(property);
				if (result < 0)
				{
					result = 0;
				}
			}
			return result;
		}

		/// <summary>
		/// Maps a property type to a column type code by exact class identity, not assignability,
		/// so an unlisted subclass of a supported type yields -1. Strings and chars give 11,
		/// booleans 8, numeric wrappers and primitives 6, java.sql.Date 9, Time 10, Timestamp and
		/// java.util.Date 15, and byte[] 14.
		/// </summary>
		private static int GetFieldType(global::java.lang.Class type)
		{
			if (global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value == type || global::ikvm.@internal.ClassLiteral<global::java.lang.Character>.Value == type || global::java.lang.Character.TYPE == type)
			{
				return 11;
			}
			if (global::ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value == type || global::java.lang.Boolean.TYPE == type)
			{
				return 8;
			}
			if (global::ikvm.@internal.ClassLiteral<global::java.lang.Byte>.Value == type || global::ikvm.@internal.ClassLiteral<global::java.lang.Short>.Value == type || global::ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value == type || global::ikvm.@internal.ClassLiteral<global::java.lang.Long>.Value == type || global::ikvm.@internal.ClassLiteral<global::java.lang.Float>.Value == type || global::ikvm.@internal.ClassLiteral<global::java.lang.Double>.Value == type || global::ikvm.@internal.ClassLiteral<global::java.math.BigInteger>.Value == type || global::ikvm.@internal.ClassLiteral<global::java.math.BigDecimal>.Value == type || global::java.lang.Byte.TYPE == type || global::java.lang.Short.TYPE == type || global::java.lang.Integer.TYPE == type || global::java.lang.Long.TYPE == type || global::java.lang.Float.TYPE == type || global::java.lang.Double.TYPE == type)
			{
				return 6;
			}
			if (global::ikvm.@internal.ClassLiteral<global::java.sql.Date>.Value == type)
			{
				return 9;
			}
			if (global::ikvm.@internal.ClassLiteral<global::java.sql.Time>.Value == type)
			{
				return 10;
			}
			if (global::ikvm.@internal.ClassLiteral<global::java.sql.Timestamp>.Value == type || global::ikvm.@internal.ClassLiteral<global::java.util.Date>.Value == type)
			{
				return 15;
			}
			if (global::ikvm.@internal.ClassLiteral<byte[]>.Value == type)
			{
				return 14;
			}
			return -1;
		}

		/// <summary>
		/// Asks the bean data source for every bean class name, using the servlet path, manager and
		/// user from the configuration. I/O and transfer failures become report exceptions, and a
		/// ClassNotFoundException leaves the initial empty array as the result.
		/// </summary>
		private string[] GetBeanClassNames(Datasource datasource)
		{
			global::cytanor.report.config.datasource.DataSourceConfiguration dataSourceConfiguration = datasource.getDataSourceConfiguration();
			string property = dataSourceConfiguration.getProperty("servletPath");
			string property2 = dataSourceConfiguration.getProperty("beanDataSourceManager");
			string user = dataSourceConfiguration.getUser();
			string password = datasource.getPassword();
			global::cytanor.report.database.beans.BeanDataSource beanDataSource = new global::cytanor.report.database.beans.BeanDataSource(property, property2, user, password);
			string[] result = new string[0];
			try
			{
				result = beanDataSource.GetAllBeanClassNames();
			}
			catch (global::java.io.IOException ex)
			{
				throw global::cytanor.report.ReportExceptionFactory.createReportExceptionWithCause(ex, global::cytanor.report.i18n.ReportErrorCode.fqn, new object[] { ex.getMessage() });
			}
			catch (global::java.lang.ClassNotFoundException)
			{
			}
			catch (global::cytanor.report.database.beans.TransferServletException ex3)
			{
				throw global::cytanor.report.ReportExceptionFactory.createReportExceptionWithCause(ex3, global::cytanor.report.i18n.ReportErrorCode.fqo, new object[] { ex3.getMessage() });
			}
			return result;
		}

		/// <summary>
		/// Creates one shared CallerIdentity on first use and passes it to the reflective getter
		/// invocations in ReadBeanValues.
		/// </summary>
		internal static global::ikvm.@internal.CallerID GetCallerId()
		{
			if (DatabaseBean.callerId == null)
			{
				DatabaseBean.callerId = new CallerIdentity();
			}
			return DatabaseBean.callerId;
		}

		private static global::java.lang.Class[] supportedTypes;

		private static global::ikvm.@internal.CallerID callerId;

		/// <summary>
		/// Steps through the column positions of one row. columnIndex counts the supported leaf
		/// properties visited so far, and usedColumns holds the Integer indices of referenced
		/// columns. Nothing resets the index, so each row needs its own instance.
		/// </summary>
		internal class ColumnUsageTracker : global::java.lang.Object
		{
			/// <summary>
			/// A null usedColumns list is rejected with IllegalArgumentException.
			/// </summary>
			private ColumnUsageTracker(global::cytanor.report.DatabaseBean owner, global::java.util.List usedColumns)
			{
				this.owner = owner;
				if (usedColumns == null)
				{
					string text = "Parameter 'usedColumns' is null";
					throw new global::java.lang.IllegalArgumentException(text);
				}
				this.usedColumns = usedColumns;
			}

			private void Advance()
			{
				this.columnIndex++;
			}

			private bool IsUsed()
			{
				// contains compares by value, matching the Integer.valueOf entries built in
				// ReadBeanRows.
				return this.usedColumns.contains(global::java.lang.Integer.valueOf(this.columnIndex));
			}

			/// <summary>
			/// The tag argument is ignored; this constructor only forwards to the private one.
			/// </summary>
			internal ColumnUsageTracker(global::cytanor.report.DatabaseBean owner, global::java.util.List usedColumns, AccessTag tag)
				: this(owner, usedColumns)
			{
			}

			internal static bool IsCurrentColumnUsed(ColumnUsageTracker tracker)
			{
				return tracker.IsUsed();
			}

			internal static void AdvanceColumn(ColumnUsageTracker tracker)
			{
				tracker.Advance();
			}

			private global::java.util.List usedColumns;

			private int columnIndex;

			internal global::cytanor.report.DatabaseBean owner;
		}

		/// <summary>
		/// Holds parallel name and type arrays for the columns of a bean class; index i in both
		/// arrays describes the same column.
		/// </summary>
		internal class ColumnSchema : global::java.lang.Object
		{
			private string[] names;

			private int[] types;

			internal ColumnSchema()
			{
			}

			internal static string[] GetNames(ColumnSchema schema)
			{
				return schema.names;
			}

			internal static int[] SetTypes(ColumnSchema schema, int[] types)
			{
				return schema.types = types;
			}

			internal static string[] SetNames(ColumnSchema schema, string[] names)
			{
				return schema.names = names;
			}

			internal static int[] GetTypes(ColumnSchema schema)
			{
				return schema.types;
			}
		}

		internal class AccessTag : global::java.lang.Object
		{
		}

		/// <summary>
		/// One leaf column: descriptor is the leaf property, and path lists its enclosing
		/// properties from innermost to outermost.
		/// </summary>
		internal class PropertyPath : global::java.lang.Object
		{
			private global::java.util.List path;

			private global::java.beans.PropertyDescriptor descriptor;

			internal global::cytanor.report.DatabaseBean owner;

			internal PropertyPath(global::cytanor.report.DatabaseBean owner, AccessTag tag)
				: this(owner)
			{
			}

			internal static global::java.beans.PropertyDescriptor GetDescriptor(PropertyPath propertyPath)
			{
				return propertyPath.descriptor;
			}

			internal static global::java.beans.PropertyDescriptor SetDescriptor(PropertyPath propertyPath, global::java.beans.PropertyDescriptor descriptor)
			{
				return propertyPath.descriptor = descriptor;
			}

			internal static string ReadDisplayName(PropertyPath propertyPath)
			{
				return propertyPath.getDisplayName();
			}

			internal static global::java.util.List GetPath(PropertyPath propertyPath)
			{
				return propertyPath.path;
			}

			private PropertyPath(global::cytanor.report.DatabaseBean owner)
			{
				this.owner = owner;
				this.path = new global::java.util.ArrayList();
			}

			/// <summary>
			/// Builds the column name by walking path backwards, outermost first, joining with
			/// spaces and ending with the leaf name. A path [loc, address] with leaf x gives
			/// "address loc x".
			/// </summary>
			private string getDisplayName()
			{
				global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
				for (int i = this.path.size() - 1; i >= 0; i--)
				{
					stringBuilder.append(((global::java.beans.PropertyDescriptor)this.path.get(i)).getName()).append(" ");
				}
				stringBuilder.append(this.descriptor.getName());
				return stringBuilder.toString();
			}
		}

		/// <summary>
		/// Empty CallerID subclass whose single shared instance is passed to the invoke calls.
		/// </summary>
		private sealed class CallerIdentity : global::ikvm.@internal.CallerID
		{
			internal CallerIdentity()
			{
			}
		}
	}
}
