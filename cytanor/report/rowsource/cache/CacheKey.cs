/*
 * Identifies a cached row set by the report settings that shape its rows. Populate walks the data
 * view's engine and flattens these settings into strings and lists: the used sources and their
 * connections, the joins, the filter formula, grouping and sorting, the used fields, the prompts
 * and three report flags. equals compares every captured part, order included. hashCode mixes only
 * a subset and caches the result. Populate resets that cached hash, so a key must be populated
 * before it is hashed or stored in a map.
 */
using System;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;
using java.util;
namespace cytanor.report.rowsource.cache
{
	[Serializable]
	public class CacheKey : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		/// <summary>
		/// Cached hash; zero means not yet computed, so hashCode fills it on first use.
		/// </summary>
		[NonSerialized]
		private int hash;

		private List datasourceNames;

		private List connectionProperties;

		private string joins;

		private List tableSources;

		private string recordSelection;

		private List groups;

		private List sortFields;

		private List databaseFields;

		private List promptValues;

		private List sqlExpressions;

		private bool distinct;

		private bool ignoreSorting;

		private bool ignoreFiltering;

		/// <summary>
		/// Writes the properties in sorted key order so the text does not depend on the iteration
		/// order of Properties; e.g. {b=2, a=1} gives "[a=1,b=2,]", with a trailing comma before
		/// the bracket.
		/// </summary>
		private static void AppendProperties(StringBuilder stringBuilder, Properties properties)
		{
			string[] keys = (string[])properties.keySet().toArray(new string[properties.size()]);
			Arrays.sort(keys);
			stringBuilder.append('[');
			int count = keys.Length;
			for (int i = 0; i < count; i++)
			{
				string key = keys[i];
				stringBuilder.append(key).append('=').append(properties.getProperty(key)).append(',');
			}
			stringBuilder.append(']');
		}

		/// <summary>
		/// Every list starts empty and both strings start empty, so equals and hashCode never meet
		/// a null field, even on a key that was never populated.
		/// </summary>
		public CacheKey()
		{
			datasourceNames = new ArrayList();
			connectionProperties = new ArrayList();
			joins = "";
			tableSources = new ArrayList();
			recordSelection = "";
			groups = new ArrayList();
			sortFields = new ArrayList();
			databaseFields = new ArrayList();
			promptValues = new ArrayList();
			sqlExpressions = new ArrayList();
		}

		internal virtual void Populate(IReportDataView tableGrouper)
		{
			Engine engine = tableGrouper.getEngine();
			DatabaseTables databaseTables = engine.getDatabaseTables();
			int datasourceCount = databaseTables.getDatasourceCount();
			for (int i = 0; i < datasourceCount; i++)
			{
				Datasource datasource = databaseTables.getDatasource(i);
				// Unused datasources are skipped entirely, so they add nothing to any list and
				// cannot make two keys differ.
				if (!datasource.isUsed())
				{
					continue;
				}
				datasourceNames.add(datasource.getDataSourceConfigurationName());
				cytanor.report.config.datasource.DataSourceConfiguration dataSourceConfiguration = datasource.getDataSourceConfiguration();
				StringBuilder stringBuilder = new StringBuilder();
				// Connection properties come first and configuration properties second, all in one
				// string per used datasource, kept in the same order as datasourceNames.
				AppendProperties(stringBuilder, datasource.getConnectionProperties());
				if (dataSourceConfiguration != null)
				{
					AppendProperties(stringBuilder, dataSourceConfiguration.getProperties());
				}
				connectionProperties.add(stringBuilder.toString());
				int tableSourceCount = datasource.getTableSourceCount();
				for (int j = 0; j < tableSourceCount; j++)
				{
					TableSource tableSource = datasource.getTableSource(j);
					// A table source is keyed by its alias plus its SQL when it has SQL, otherwise
					// by its alias plus its database identifier, e.g. "t1/orders".
					if (tableSource.getSql() != null)
					{
						tableSources.add(new StringBuilder().append(tableSource.getAlias()).append("/").append(tableSource.getSql()).toString());
					}
					else
					{
						tableSources.add(new StringBuilder().append(tableSource.getAlias()).append("/").append(tableSource.getDatabaseIdentifier()).toString());
					}
				}
			}
			// Each join becomes its type, a space, its conditions run together with no separator,
			// then a comma; e.g. join type J with one condition gives "J a.c1 L b.c2,", where L is
			// the condition's link type.
			StringBuilder stringBuilder2 = new StringBuilder();
			Iterator iterator = ReportHelpers.GetJoins(databaseTables).iterator();
			while (iterator.hasNext())
			{
				Join join = (Join)iterator.next();
				stringBuilder2.append(join.getJoinType());
				stringBuilder2.append(" ");
				int conditionCount = join.getConditionCount();
				for (int k = 0; k < conditionCount; k++)
				{
					stringBuilder2.append(new StringBuilder().append(join.getSourceAlias()).append(".").append(join.getConditionSourceColumn(k)).append(" ").append(join.getConditionLinkType(k)).append(" ").append(join.getTargetAlias()).append(".").append(join.getConditionTargetColumn(k))
						.toString());
				}
				stringBuilder2.append(",");
			}
			joins = stringBuilder2.toString();
			// The record selection formula and every formula it references are reduced to one
			// sorted text by CacheKeyBuilder; the text is empty when there is no such formula.
			recordSelection = CacheKeyBuilder.BuildFormulaKey(engine.getSFField());
			int groupCount = engine.getGroupCount();
			// Groups and sort fields are added by index, so their order is part of the key.
			for (int l = 0; l < groupCount; l++)
			{
				groups.add(CacheKeyBuilder.DescribeGroup(tableGrouper, l));
			}
			Fields fields = engine.getFields();
			int sortFieldsCount = fields.getSortFieldsCount();
			for (int index = 0; index < sortFieldsCount; index++)
			{
				sortFields.add(CacheKeyBuilder.DescribeSortField(tableGrouper, index));
			}
			Fields fields2 = engine.getFields();
			int databaseFieldsCount = fields2.getDatabaseFieldsCount();
			for (int index = 0; index < databaseFieldsCount; index++)
			{
				DatabaseField databaseField = fields2.getDatabaseField(index);
				// A used field is added at most once because of the break below, and only when one
				// of its reference holders qualifies.
				if (!databaseField.isUsed())
				{
					continue;
				}
				ReferenceHolder[] referenceHolders = databaseField.getReferenceHolders();
				int holderCount = referenceHolders.Length;
				for (int holderIndex = 0; holderIndex < holderCount; holderIndex++)
				{
					ReferenceHolder referenceHolder = referenceHolders[holderIndex];
					// Holders that are formula fields of type 13 with formula type 1 are passed
					// over, and any other holder adds the field. A field whose holders are all
					// such formulas, or that has no holders, is left out.
					if (referenceHolder is Field)
					{
						int type = ((Field)referenceHolder).getType();
						if (type == 13)
						{
							FormulaField formulaField = (FormulaField)referenceHolder;
							if (formulaField.getFormulaType() == 1)
							{
								continue;
							}
						}
					}
					databaseFields.add(databaseField.getName());
					break;
				}
			}
			int sqlexpressionFieldsCount = fields2.getSQLExpressionFieldsCount();
			for (int index = 0; index < sqlexpressionFieldsCount; index++)
			{
				SQLField sQLField = fields2.getSQLExpressionField(index);
				if (sQLField.isUsed())
				{
					// Stored as "name:expression", so a change to either part changes the key.
					sqlExpressions.add(new StringBuilder().append(sQLField.getName()).append(":").append(sQLField.getSQLExpression()).toString());
				}
			}
			// The three report flags come from the column metadata, not from the engine.
			ReportRendererBase reportOptions = tableGrouper.GetColumnMetadata();
			ReportProperties reportProperties = reportOptions.getReportProperties();
			distinct = reportProperties.isDistinct();
			ignoreSorting = reportProperties.isIgnoreSorting();
			ignoreFiltering = reportProperties.isIgnoreFiltering();
			int promptFieldsCount = fields2.getPromptFieldsCount();
			for (int index = 0; index < promptFieldsCount; index++)
			{
				PromptField promptField = fields2.getPromptField(index);
				if (promptField.isUsed())
				{
					promptValues.add(promptField.getPromptValueAsFormula());
				}
			}
			// Clears the cached hash so the next hashCode call reflects the newly filled lists.
			hash = 0;
		}

		/// <summary>
		/// Mixes only the datasource names, table sources and database fields, multiplying by 17 at
		/// each step. equals also compares all of these, so equal keys always hash alike; any field
		/// added here must also be compared in equals. Example: names ["a"] with no table sources
		/// and no database fields gives 97, then 97*17 + 1 = 1650, because the hash of an empty
		/// array is 1. A result of zero is recomputed on every call.
		/// </summary>
		public override int hashCode()
		{
			if (hash == 0)
			{
				Iterator iterator = datasourceNames.iterator();
				while (iterator.hasNext())
				{
					string text = (string)iterator.next();
					hash = hash * 17 + java.lang.String.instancehelper_hashCode(text);
				}
				Iterator iterator2 = tableSources.iterator();
				while (iterator2.hasNext())
				{
					string text2 = (string)iterator2.next();
					hash = hash * 17 + java.lang.String.instancehelper_hashCode(text2);
				}
				hash = hash * 17 + Arrays.hashCode(databaseFields.toArray());
			}
			return hash;
		}

		public override bool equals(object obj)
		{
			// Requires exactly the same runtime type, so an instance of a subclass never equals a
			// plain CacheKey.
			if (obj == null || obj.GetType() != GetType())
			{
				return false;
			}
			CacheKey other = (CacheKey)obj;
			// Each list comparison goes element by element and depends on order.
			if (!datasourceNames.equals(other.datasourceNames))
			{
				return false;
			}
			if (!connectionProperties.equals(other.connectionProperties))
			{
				return false;
			}
			if (!tableSources.equals(other.tableSources))
			{
				return false;
			}
			if (!joins.Equals(other.joins))
			{
				return false;
			}
			if (!recordSelection.Equals(other.recordSelection))
			{
				return false;
			}
			if (!groups.equals(other.groups))
			{
				return false;
			}
			if (!sortFields.equals(other.sortFields))
			{
				return false;
			}
			if (!databaseFields.equals(other.databaseFields))
			{
				return false;
			}
			if (!sqlExpressions.equals(other.sqlExpressions))
			{
				return false;
			}
			if (!promptValues.equals(other.promptValues))
			{
				return false;
			}
			if (distinct != other.distinct)
			{
				return false;
			}
			if (ignoreFiltering != other.ignoreFiltering)
			{
				return false;
			}
			if (ignoreSorting != other.ignoreSorting)
			{
				return false;
			}
			return true;
		}

		[HideFromJava]
		public static implicit operator java.io.Serializable(CacheKey value)
		{
			// Wraps the key in the java.io.Serializable value type by setting its reference, so it
			// can be passed where Java code expects that interface.
			java.io.Serializable result = default(java.io.Serializable);
			result.__ref__ = value;
			return result;
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Delegates the writing of fields to the IKVM serialization helper.
			Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}

		/// <summary>
		/// Does not chain to the default constructor, so the list initialization there does not
		/// run; the helper fills the fields instead.
		/// </summary>
		[HideFromJava]
		protected CacheKey(SerializationInfo info, StreamingContext context)
		{
			Serialization.readObject(this, info);
		}
	}
}
