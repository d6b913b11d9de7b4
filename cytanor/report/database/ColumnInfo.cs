/*
 * Holds a fixed description of one column: a name marked non-null, plus integer data type, column
 * type, SQL type and scale. All five values are set once by a constructor and read back through
 * getters. The short constructor fills the last three values with fixed defaults.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using cytanor.report.util;

namespace cytanor.report.database
{
	public class ColumnInfo : object
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})]
		private string name;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int dataType;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int columnType;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int sqlType;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int scale;

		/// <summary>
		/// Delegates to the full constructor with column type 3 and both SQL type and scale 0; e.g.
		/// ("A", 12) yields dataType 12, columnType 3, sqlType 0, scale 0.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			133,
			98,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ColumnInfo([DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})] string name, int dataType) : this(name, dataType, 3, 0, 0)
		{
		}

		[LineNumberTable(83)]
		public virtual int getColumnType()
		{
			return this.columnType;
		}

		[LineNumberTable(73)]
		public virtual int getDataType()
		{
			return this.dataType;
		}

		[LineNumberTable(64)]
		[DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})]
		public virtual string getName()
		{
			return this.name;
		}

		[LineNumberTable(92)]
		public virtual int getSqlType()
		{
			return this.sqlType;
		}

		[LineNumberTable(new byte[]
		{
			159,
			130,
			98,
			105,
			104,
			104,
			104,
			105,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ColumnInfo([DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})] string name, int dataType, int colType, int sqlType, int scale)
		{
			// Stores each argument as given, with no range check; name is marked non-null but is
			// not tested here.
			this.name = name;
			this.dataType = dataType;
			this.columnType = colType;
			this.sqlType = sqlType;
			this.scale = scale;
		}

		[LineNumberTable(101)]
		public virtual int getScale()
		{
			return this.scale;
		}
	}
}
