/*
 * Models a join between a source and a target table source as an ordered list of conditions.
 * Condition i is held in three parallel sequences: source field i, target field i and link type i.
 * Conditions are added from fields, from column names resolved against the two tables, or from
 * parsed Link elements. They are removed by index. The join registers itself as a reference holder
 * on each condition field, and a ReferenceTracker records the objects that refer to the join.
 * setJoinType converts values below 20 into a join type plus a link type for every condition, and
 * swapJoin reverses the direction of the whole join.
 */
using System;
using System.Runtime.Serialization;
using System.Security;
using cytanor.report.i18n;
using cytanor.report.list;
using cytanor.report.parser;
using ikvm.@internal;
using java.io;
using java.lang;
using java.util;
using org.w3c.dom;
using org.xml.sax;

namespace cytanor.report
{
	[Serializable]
	public class Join : java.lang.Object, ReferenceHolder, NodeParser, Serializable.__Interface, ISerializable
	{
		/// <summary>
		/// Enum of the XML element names that parseElement accepts; Link is its only constant.
		/// </summary>
		[Serializable]
		internal sealed class JoinType : java.lang.Enum
		{
			public static Join.JoinType Link;

			private static Join.JoinType[] AllValues;

			public static void InitializeStatics()
			{
			}

			public static Join.JoinType valueOf(string name)
			{
				return (Join.JoinType)java.lang.Enum.valueOf(ClassLiteral<Join.JoinType>.Value, name);
			}

			private JoinType(string str, int i) : base(str, i)
			{
			}

			public static Join.JoinType[] values()
			{
				// Returns a clone, so callers cannot change the shared array of constants.
				return (Join.JoinType[])Join.JoinType.AllValues.Clone();
			}

			static JoinType()
			{
				Join.JoinType.Link = new Join.JoinType("Link", 0);
				Join.JoinType.AllValues = new Join.JoinType[]
				{
					Join.JoinType.Link
				};
			}
		}

		private TableSource sourceTable;

		private TableSource targetTable;

		private DatabaseFieldList sourceFields;

		private DatabaseFieldList targetFields;

		/// <summary>
		/// Parallel to sourceFields and targetFields; entry i is the link type of condition i.
		/// </summary>
		private int[] linkTypes;

		private int joinType;

		private ReportRendererBase renderer;

		private ReferenceTracker references;

		/// <summary>
		/// Resolves both aliases through the renderer's database tables, then validates them in the
		/// main constructor.
		/// </summary>
		internal Join(ReportRendererBase renderer, int type, string sourceAliasName, string targetAliasName) : this(renderer, type, renderer.GetDatabaseTables().getTablesource(sourceAliasName), renderer.GetDatabaseTables().getTablesource(targetAliasName))
		{
		}

		public void resetReferences()
		{
			this.references.resetReferences();
		}

		public void setReferences()
		{
			// Does nothing without a renderer or an engine. Otherwise it registers this join as
			// holder on every target field and then on every source field.
			if (this.renderer == null || this.renderer.getEngine() == null)
			{
				return;
			}
			int i = 0;
			while (i < this.targetFields.Size())
			{
				DatabaseField o = this.targetFields.GetField(i);
				o.addReferenceHolder(this);
				i++;
			}
			int j = 0;
			while (j < this.sourceFields.Size())
			{
				DatabaseField o2 = this.sourceFields.GetField(j);
				o2.addReferenceHolder(this);
				j++;
			}
		}

		public virtual TableSource getSourceTableSource()
		{
			return this.sourceTable;
		}

		public virtual int getConditionCount()
		{
			return this.sourceFields.Size();
		}

		public virtual string getConditionSourceColumn(int i)
		{
			return this.sourceFields.GetField(i).getShortName();
		}

		public virtual DatabaseField[] getConditionSourceFields()
		{
			return this.sourceFields.ToArray();
		}

		public virtual string getConditionTargetColumn(int i)
		{
			return this.targetFields.GetField(i).getShortName();
		}

		public virtual DatabaseField[] getConditionTargetFields()
		{
			return this.targetFields.ToArray();
		}

		public virtual string getSourceAlias()
		{
			return this.sourceTable.getAlias();
		}

		public virtual string getTargetAlias()
		{
			return this.targetTable.getAlias();
		}

		public virtual TableSource getTargetTableSource()
		{
			return this.targetTable;
		}

		public virtual void removeCondition(int i)
		{
			// Bounds are checked against the source list only; the exception message is just the
			// index.
			if (i < 0 || i >= this.sourceFields.Size())
			{
				throw new ArrayIndexOutOfBoundsException(new java.lang.StringBuilder().append("").append(i).toString());
			}
			DatabaseField o = this.targetFields.GetField(i);
			DatabaseField o2 = this.sourceFields.GetField(i);
			o.removeReferenceHolder(this);
			o2.removeReferenceHolder(this);
			// Removed by index, because with duplicates allowed an equal entry may stand earlier.
			this.targetFields.RemoveAt(i);
			this.sourceFields.RemoveAt(i);
			// Rebuilds linkTypes without entry i. For example, [1,2,3] with i = 1 copies [1], then
			// [3], giving [1,3].
			int[] array = new int[this.linkTypes.Length - 1];
			Array.Copy(this.linkTypes, 0, array, 0, i);
			Array.Copy(this.linkTypes, i + 1, array, i, this.linkTypes.Length - i - 1);
			this.linkTypes = array;
		}

		internal Join(ReportRendererBase renderer, int type, TableSource sourceTableSource, TableSource targetTableSource)
		{
			this.sourceTable = null;
			this.targetTable = null;
			this.sourceFields = new DatabaseFieldList(1);
			this.targetFields = new DatabaseFieldList(1);
			this.linkTypes = new int[0];
			// Starts as 21 until setJoinType runs below.
			this.joinType = 21;
			this.renderer = null;
			this.references = new ReferenceTracker(this);
			this.sourceFields.SetAllowDuplicates(true);
			this.targetFields.SetAllowDuplicates(true);
			// Both table sources must belong to the renderer's engine. Otherwise a report
			// exception with code fqi is thrown, naming the table source that failed.
			if (sourceTableSource.getDatasource().getEngine() != renderer.getEngine())
			{
				throw ReportExceptionFactory.createReportException(ReportErrorCode.fqi, new object[]
				{
					sourceTableSource
				});
			}
			if (targetTableSource.getDatasource().getEngine() != renderer.getEngine())
			{
				throw ReportExceptionFactory.createReportException(ReportErrorCode.fqi, new object[]
				{
					targetTableSource
				});
			}
			// Runs while there are no conditions yet, so any link type it sets touches an empty
			// array; only the join type takes effect.
			this.setJoinType(type);
			this.sourceTable = sourceTableSource;
			this.targetTable = targetTableSource;
			this.renderer = renderer;
		}

		public virtual void addCondition(DatabaseField sourceColumn, DatabaseField targetColumn, int linkType)
		{
			// If the same pair of short names already sits at one index, the call returns with no
			// change. The lists allow duplicates, so this check is what keeps each pair once. It
			// is skipped when either column is null.
			for (int i = 0; i < this.sourceFields.Size(); i++)
			{
				if (sourceColumn != null && targetColumn != null && this.sourceFields.GetField(i).getShortName().Equals(sourceColumn.getShortName()) && this.targetFields.GetField(i).getShortName().Equals(targetColumn.getShortName()))
				{
					return;
				}
			}
			// Grows the array by one and stores linkType last, at the same index the new fields
			// receive.
			int[] array = new int[this.linkTypes.Length + 1];
			Array.Copy(this.linkTypes, 0, array, 0, this.linkTypes.Length);
			this.linkTypes = array;
			this.linkTypes[this.linkTypes.Length - 1] = linkType;
			if (targetColumn != null)
			{
				this.targetFields.Add(targetColumn);
				targetColumn.addReferenceHolder(this);
			}
			if (sourceColumn != null)
			{
				this.sourceFields.Add(sourceColumn);
				sourceColumn.addReferenceHolder(this);
			}
		}

		public virtual int getConditionLinkType(int i)
		{
			return this.linkTypes[i];
		}

		public virtual int getJoinType()
		{
			return this.joinType;
		}

		public virtual void setJoinType(int newJoinType)
		{
			// Values of 20 and up are stored as given. Listed smaller values become a join type
			// and overwrite every existing link type: for example, 4 gives join type 23 with all
			// link types set to 1, and 8 gives 21 with all set to 4. Other values below 20 are
			// stored unchanged.
			if (newJoinType < 20)
			{
				switch (newJoinType)
				{
				case 3:
					newJoinType = 21;
					this.SetAllLinkTypes(1);
					break;
				case 4:
					newJoinType = 23;
					this.SetAllLinkTypes(1);
					break;
				case 5:
					newJoinType = 22;
					this.SetAllLinkTypes(1);
					break;
				case 7:
					newJoinType = 21;
					this.SetAllLinkTypes(2);
					break;
				case 8:
					newJoinType = 21;
					this.SetAllLinkTypes(4);
					break;
				case 9:
					newJoinType = 21;
					this.SetAllLinkTypes(3);
					break;
				case 10:
					newJoinType = 21;
					this.SetAllLinkTypes(5);
					break;
				case 11:
					newJoinType = 21;
					this.SetAllLinkTypes(6);
					break;
				}
			}
			this.joinType = newJoinType;
		}

		/// <summary>
		/// Resolves names in the matching table. An unknown name throws IllegalArgumentException
		/// before any change is made.
		/// </summary>
		public virtual void addCondition(string sourceColumn, string targetColumn, int linkType)
		{
			DatabaseField databaseField = this.sourceTable.getDatabaseField(sourceColumn);
			DatabaseField databaseField2 = this.targetTable.getDatabaseField(targetColumn);
			if (databaseField == null)
			{
				throw new IllegalArgumentException(new java.lang.StringBuilder().append("Could not find a DatabaseField for sourceColumn \"").append(sourceColumn).append("\"").toString());
			}
			if (databaseField2 == null)
			{
				throw new IllegalArgumentException(new java.lang.StringBuilder().append("Could not find a DatabaseField for targetColumn \"").append(targetColumn).append("\"").toString());
			}
			this.addCondition(databaseField, databaseField2, linkType);
		}

		private void SetAllLinkTypes(int linkType)
		{
			// Also handles a null array by running no iterations.
			for (int j = 0; this.linkTypes != null && j < this.linkTypes.Length; j++)
			{
				this.linkTypes[j] = linkType;
			}
		}

		public virtual string[] getConditionSourceColumns()
		{
			string[] array = new string[this.sourceFields.Size()];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = this.sourceFields.GetField(i).getShortName();
			}
			return array;
		}

		public virtual string[] getConditionTargetColumns()
		{
			string[] array = new string[this.targetFields.Size()];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = this.targetFields.GetField(i).getShortName();
			}
			return array;
		}

		public virtual int[] getConditionLinkTypes()
		{
			int[] array = new int[this.linkTypes.Length];
			Array.Copy(this.linkTypes, 0, array, 0, this.linkTypes.Length);
			return array;
		}

		public virtual string paramString()
		{
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			stringBuilder.append("Join[");
			stringBuilder.append(this.joinType);
			stringBuilder.append(',');
			stringBuilder.append(this.sourceTable.getAlias());
			stringBuilder.append(',');
			stringBuilder.append(this.targetTable.getAlias());
			// Produces text such as Join[21,a,b,x->y], with one source->target pair per condition.
			for (int i = 0; i < this.sourceFields.Size(); i++)
			{
				stringBuilder.append(',');
				stringBuilder.append(this.sourceFields.GetField(i).getShortName());
				stringBuilder.append("->");
				stringBuilder.append(this.targetFields.GetField(i).getShortName());
			}
			stringBuilder.append(']');
			return stringBuilder.toString();
		}

		/// <summary>
		/// Exchanges the tables and, per index, the source and target field. It mirrors link types
		/// 2↔4 and 3↔5 and leaves others as they are. Join types 22 and 23 are swapped; other join
		/// types stay.
		/// </summary>
		public virtual void swapJoin()
		{
			TableSource tableSource = this.sourceTable;
			this.sourceTable = this.targetTable;
			this.targetTable = tableSource;
			for (int i = 0; i < this.sourceFields.Size(); i++)
			{
				DatabaseField o = this.sourceFields.GetField(i);
				this.sourceFields.SetField(this.targetFields.GetField(i), i);
				this.targetFields.SetField(o, i);
				switch (this.linkTypes[i])
				{
				case 2:
					this.linkTypes[i] = 4;
					break;
				case 3:
					this.linkTypes[i] = 5;
					break;
				case 4:
					this.linkTypes[i] = 2;
					break;
				case 5:
					this.linkTypes[i] = 3;
					break;
				}
			}
			switch (this.joinType)
			{
			case 22:
				this.joinType = 23;
				break;
			case 23:
				this.joinType = 22;
				break;
			}
		}

		public virtual bool isDOMParser()
		{
			return false;
		}

		public virtual void parseDOM(Node node, Map parserMap)
		{
		}

		public virtual NodeParser parseElement(XMLTag group, string tag, Attributes atts, Map parserMap)
		{
			// Enum.valueOf throws IllegalArgumentException for any tag other than Link. The from,
			// to and type attributes go through the name-based addCondition, so unknown columns
			// throw as well.
			if (Join.JoinType.valueOf(tag) == Join.JoinType.Link)
			{
				string value = atts.getValue("from");
				string value2 = atts.getValue("to");
				string value3 = atts.getValue("type");
				this.addCondition(value, value2, DatabaseTables.ParseLinkType(value3));
			}
			// Returning null means no child parser handles nested elements.
			return null;
		}

		public virtual void parseEndElement(XMLTag group, string tag, Map parserMap)
		{
		}

		public virtual void parseText(string text, Map parserMap)
		{
		}

		public void addReferencedObject(ReferencedObject reference)
		{
			this.references.addReferencedObject(reference);
		}

		public void removeReferencedObject(ReferencedObject reference)
		{
			this.references.removeReferencedObject(reference);
		}

		public int getRealReferencedObjectCount()
		{
			return this.references.getRealReferencedObjectCount();
		}

		public int getReferencedObjectCount()
		{
			return this.references.getRealReferencedObjectCount();
		}

		public ReferencedObject[] getReferencedObjects()
		{
			return this.references.getReferencedObjects();
		}

		/// <summary>
		/// Wraps the join reference in a Serializable value.
		/// </summary>
		public static implicit operator Serializable(Join join)
		{
			Serializable result;
			result.__ref__ = join;
			return result;
		}

		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes this object's state through the runtime Serialization helper; the protected
			// constructor below reads it back.
			Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		protected Join(SerializationInfo info, StreamingContext context)
		{
			Serialization.readObject(this, info);
		}
	}
}
