/*
 * Builds a tree of named fields, each keeping its subfields in insertion order, and works out each
 * field's value type from the text values given to it. While the type is open, SetValue feeds each
 * value to a DataTypes scanner and also keeps it in a list. The first getType call runs
 * DetectType, which tries the converters in a fixed order against every kept value and then drops
 * the list, so later values are no longer scanned. A field nested two levels deep gets an alias of
 * its parent's counting id column before its first subfield, and FlushIdColumn advances that
 * counter.
 */
#pragma warning disable 1591

namespace cytanor.report.database.xml
{
	#region Imports

	using System;
	using System.Runtime.CompilerServices;

	using global::cytanor.report.database.csvdata;
	using IKVM.Attributes;
	using IKVM.Runtime;
	using global::java.lang;
	using global::java.util;

	#endregion

	[SourceFile("SourceFile")]
	public class ColumnNode : global::java.lang.Object
	{
		/// <summary>
		/// Returns the subfield with the given name. A missing subfield is created; before the first subfield of a nested field is created, the alias of the parent's id column is added.
		/// </summary>
		/// <param name="str">
		/// the subfield name
		/// </param>
		[LineNumberTable(new byte[] { 159, 115, 66, 115, 103, 127, 4, 127, 4, 148, 116, 143 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DynamicAnnotation(new object[]
		{
			(byte)64, "Ljavax/annotation/Nonnull;"
		})]
		internal virtual ColumnNode GetChild([DynamicAnnotation(new object[]
		{
			(byte)64, "Ljavax/annotation/Nonnull;"
		})] string str)
		{
			var child = (ColumnNode)this.children.get(str);
			if (object.ReferenceEquals(child, null))
			{
				// The alias is added only while this node has no children yet, and only when both
				// a parent and a grandparent exist. For root -> a -> b, the first b.GetChild("x")
				// adds the alias of a's id column and then x.
				if (this.children.size() == 0 && !object.ReferenceEquals(this.parent, null) && !object.ReferenceEquals(this.parent.GetParent(), null))
				{
					var alias = new AliasedData(this.parent, this.parent.GetOrCreateIdColumn(), this.dataTypes.getLocale());
					this.children.put(alias.getName(), alias);
				}

				// The new child uses the same locale as this node's scanner.
				child = new ColumnNode(this, str, this.dataTypes.getLocale());
				this.children.put(str, child);
			}

			return child;
		}

		/// <summary>
		/// Sets the current value of this field. As long as the type is not yet determined, the value is scanned and collected for the type detection.
		/// </summary>
		/// <param name="str">
		/// the value
		/// </param>
		/// <param name="flag">
		/// TRUE if a value that is neither a date nor a time should also rule out the purely numeric types
		/// </param>
		[LineNumberTable(new byte[] { 159, 99, 129, 67, 104, 105, 109, 126, 145, 142 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetValue([DynamicAnnotation(new object[]
		{
			(byte)64, "Ljavax/annotation/Nonnull;"
		})] string str, bool flag)
		{
			this.value = str;
			if (!object.ReferenceEquals(this.scannedValues, null))
			{
				this.dataTypes.scanValue(str);
				// This tests the scanner state built from all values so far, not just this one.
				// Once date and time are both ruled out, every later call with flag set also does
				// the extra scan.
				if (flag && !this.dataTypes.isDatePossible() && !this.dataTypes.isTimePossible())
				{
					this.dataTypes.scanValue("'");
				}

				// The raw strings are kept so that CanConvertAll can test each candidate converter
				// against all of them.
				this.scannedValues.add(str);
			}
		}

		[LineNumberTable(new byte[] { 159, 124, 130, 105, 142 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void FlushIdColumn()
		{
			// The id column exists only after GetOrCreateIdColumn has run for this node; otherwise
			// this does nothing.
			if (!object.ReferenceEquals(this.idColumn, null))
			{
				this.idColumn.IncrementCount();
			}
		}

		[LineNumberTable(86)]
		[DynamicAnnotation(new object[]
		{
			(byte)64, "Ljavax/annotation/Nullable;"
		})]
		internal virtual ColumnNode GetParent()
		{
			return this.parent;
		}

		[LineNumberTable(162)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int GetChildCount()
		{
			return this.children.size();
		}

		/// <summary>
		/// Returns the name of this field, never NULL.
		/// </summary>
		[DynamicAnnotation(new object[]
		{
			(byte)64, "Ljavax/annotation/Nonnull;"
		})]
		[LineNumberTable(96)]
		public virtual string getName()
		{
			return this.name;
		}

		[LineNumberTable(new byte[] { 159, 87, 98, 106, 109, 136 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int getType()
		{
			// The constructor sets -1 to mean not yet determined. Setting scannedValues to null
			// also makes SetValue stop scanning.
			if (this.type == -1)
			{
				this.type = this.DetectType();
				this.scannedValues = null;
			}

			return this.type;
		}

		/// <returns>
		/// the subfields of this field, never NULL
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 107, 162, 127, 8, 113, 117, 149, 111, 241,
			59, 231, 73
		})]
		[DynamicAnnotation(new object[]
		{
			(byte)64, "Ljavax/annotation/Nonnull;"
		})]
		[Signature("()Ljava/util/Collection<Lcom/solrivik/report/database/xml/ColumnNode;>;")]
		internal virtual java.util.Collection GetChildren()
		{
			// The keys are copied into an array first, so the map can be changed inside the loop.
			var obj = (string[])this.children.keySet().toArray(new string[this.children.size()]);
			var array = obj;
			int length = array.Length;
			int num = 0;
			while (true)
			{
				if (num < length)
				{
					var key = array[num];
					var child = (ColumnNode)this.children.get(key);
					// Children of a subclass type are removed and put back, which moves them to
					// the end of the LinkedHashMap. Plain ColumnNodes keep their order, so keys
					// [alias, x, y] become [x, y, alias].
					if (child.GetType() != typeof(ColumnNode))
					{
						this.children.remove(key);
						this.children.put(key, child);
					}

					num++;
					continue;
				}

				break;
			}

			return this.children.values();
		}

		[LineNumberTable(new byte[] { 159, 95, 130, 137, 127, 14, 98, 167 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual object getValue()
		{
			// If the conversion throws a Java exception, the stack trace is printed and the raw
			// string is returned. Any other exception is rethrown.
			if (!object.ReferenceEquals(this.converter, null))
			{
				try
				{
					return this.converter.convert(this.value);
				}
				catch (global::System.Exception ex)
				{
					var exception = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, (ByteCodeHelper.MapFlags)0);
					if (!object.ReferenceEquals(exception, null))
					{
						var ex2 = exception;
						BaseUtils.printStackTrace(ex2);
					}
					else
					{
						throw;
					}
				}
			}

			return this.value;
		}

		[LineNumberTable(new byte[] { 159, 91, 66, 104 })]
		internal virtual void ClearValue()
		{
			this.value = null;
		}

		/// <returns>
		/// the value converter for the field type, may be NULL
		/// </returns>
		[LineNumberTable(new byte[]
		{
			159, 70, 66, 108, 159, 28, 113, 244, 69, 110,
			212, 110, 206, 110, 242, 70
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()Lcom/solrivik/report/database/csvdata/ValueConverter<*>;")]
		internal virtual cytanor.report.database.csvdata.ValueConverter GetValueConverter()
		{
			// The converter is cached. A new one is built only if DetectType or an earlier call
			// left none, for example after SetType. Each type code gets its converter only if the
			// scanner still allows that kind; any other code, including -1 and 11, leaves it null.
			if (object.ReferenceEquals(this.converter, null))
			{
				switch (this.type)
				{
					case 6:
						if (this.dataTypes.isNumberPossible())
						{
							this.converter = new NumberValueConverter(this.dataTypes);
						}

						break;

					case 9:
					case 15:
						if (this.dataTypes.isDatePossible())
						{
							this.converter = new DateValueConverter(this.dataTypes);
						}

						break;

					case 8:
						if (this.dataTypes.isBooleanPossible())
						{
							this.converter = new BooleanValueConverter();
						}

						break;

					case 10:
						if (this.dataTypes.isTimePossible())
						{
							this.converter = new TimeValueConverter(this.dataTypes);
						}

						break;
				}
			}

			return this.converter;
		}

		[LineNumberTable(new byte[] { 159, 89, 66, 104, 104 })]
		internal virtual void SetType(int i)
		{
			// The type is fixed without detection. A converter that DetectType built earlier is
			// not cleared here.
			this.type = i;
			this.scannedValues = null;
		}

		[LineNumberTable(new byte[] { 159, 129, 162, 108 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ColumnNode([DynamicAnnotation(new object[]
		{
			(byte)64, "Ljavax/annotation/Nonnull;"
		})] string str, java.util.Locale l)
			: this(null, str, l)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 126, 66, 233, 31, 236, 72, 200, 236, 86,
			104, 104, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ColumnNode([DynamicAnnotation(new object[]
{
			(byte)64, "Ljavax/annotation/Nullable;"
		})] ColumnNode j, [DynamicAnnotation(new object[]
{
			(byte)64, "Ljavax/annotation/Nonnull;"
		})] string str, java.util.Locale l)
		{
			// The children map keeps insertion order, which GetChildren relies on. A non-null
			// scannedValues list is what turns on value scanning.
			this.children = new java.util.LinkedHashMap();
			this.type = -1;
			this.scannedValues = new java.util.ArrayList();
			this.parent = j;
			this.name = str;
			this.dataTypes = new global::cytanor.report.database.csvdata.DataTypes(l);
		}

		/// <summary>
		/// Creates or returns the 'Id' subfield of this field, which is used to mark the main table rows during parsing.
		/// </summary>
		[DynamicAnnotation(new object[]
		{
			(byte)64, "Ljavax/annotation/Nonnull;"
		})]
		[LineNumberTable(new byte[]
		{
			159, 111, 162, 105, 127, 2, 126, 148
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ColumnNode GetOrCreateIdColumn()
		{
			if (object.ReferenceEquals(this.idColumn, null))
			{
				// The id name is this node's name plus "_Id", so "order" gives "order_Id". The
				// counter is given this node's parent as its parent but is stored among this
				// node's own children.
				var str = new global::java.lang.StringBuilder().append(this.name).append("_Id").toString();
				this.idColumn = new CounterData(this.parent, str, this.dataTypes.getLocale());
				this.children.put(str, this.idColumn);
			}

			return this.idColumn;
		}

		[LineNumberTable(new byte[] { 159, 84, 130, 155, 132, 142, 116, 105, 176, 110, 114, 105, 163, 110, 108, 105, 163, 110, 114, 105, 164, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int DetectType()
		{
			// The candidates are tried in this order: date (9, or 15 when the converter reports
			// date-time), number (6), boolean (8), time (10). A candidate is accepted only if its
			// converter converts every scanned value, and that converter is left in place. 11 is
			// returned at once when IPv4 is possible or the maximum length is zero.
			if (this.dataTypes.isIPv4Possible() || this.dataTypes.getMaxLength() == 0)
			{
				return 11;
			}

			if (this.dataTypes.isDatePossible())
			{
				DateValueConverter c;
				this.converter = c = new DateValueConverter(this.dataTypes);
				if (this.CanConvertAll())
				{
					return !c.isDateTime() ? 9 : 15;
				}
			}

			if (this.dataTypes.isNumberPossible())
			{
				this.converter = new NumberValueConverter(this.dataTypes);
				if (this.CanConvertAll())
				{
					return 6;
				}
			}

			if (this.dataTypes.isBooleanPossible())
			{
				this.converter = new BooleanValueConverter();
				if (this.CanConvertAll())
				{
					return 8;
				}
			}

			if (this.dataTypes.isTimePossible())
			{
				this.converter = new TimeValueConverter(this.dataTypes);
				if (this.CanConvertAll())
				{
					return 10;
				}
			}

			// When no candidate fits, the converter is cleared so getValue returns the raw text.
			this.converter = null;
			return 11;
		}

		[LineNumberTable(new byte[] { 159, 74, 98, 113, 51, 252, 69, 3, 98, 131 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CanConvertAll()
		{
			try
			{
				// The check stops at the first failure. A Java exception gives false; any other
				// exception is rethrown. With no scanned values it returns true.
				var num = 0;
				while (num < this.scannedValues.size())
				{
					this.converter.convert((string)this.scannedValues.get(num));
					num++;
				}
			}
			catch (global::System.Exception ex)
			{
				var exception = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, (ByteCodeHelper.MapFlags)0);
				if (!object.ReferenceEquals(exception, null))
				{
					return false;
				}

				throw;
			}

			return true;
		}

		[LineNumberTable(new byte[] { 159, 62, 130, 105, 136 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// Builds a slash-separated path from the root, such as "root/a/b", by calling toString
			// on the parent recursively.
			if (object.ReferenceEquals(this.parent, null))
			{
				return this.name;
			}

			return new global::java.lang.StringBuilder().append(this.parent).append("/").append(this.name).toString();
		}

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[DynamicAnnotation(new object[]
		{
			(byte)64, "Ljavax/annotation/Nullable;"
		})]
		private ColumnNode parent;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[DynamicAnnotation(new object[]
		{
			(byte)64, "Ljavax/annotation/Nonnull;"
		})]
		private string name;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[DynamicAnnotation(new object[]
		{
			(byte)64, "Ljavax/annotation/Nonnull;"
		})]
		[Signature("Ljava/util/LinkedHashMap<Ljava/lang/String;Lcom/solrivik/report/database/xml/ColumnNode;>;")]
		private java.util.LinkedHashMap children;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[DynamicAnnotation(new object[]
		{
			(byte)64, "Ljavax/annotation/Nonnull;"
		})]
		private cytanor.report.database.csvdata.DataTypes dataTypes;

		/// <summary>
		/// The current raw text, replaced by SetValue and set to null by ClearValue.
		/// </summary>
		private string value;

		/// <summary>
		/// The type code, -1 until DetectType or SetType sets it.
		/// </summary>
		private int type;

		/// <summary>
		/// Set by DetectType while it tests candidates, or later by GetValueConverter. It may be
		/// null.
		/// </summary>
		[Signature("Lcom/solrivik/report/database/csvdata/ValueConverter<*>;")]
		private cytanor.report.database.csvdata.ValueConverter converter;

		/// <summary>
		/// Null once the type is fixed. After that, SetValue only stores the value.
		/// </summary>
		[Signature("Ljava/util/ArrayList<Ljava/lang/String;>;")]
		private java.util.ArrayList scannedValues;

		/// <summary>
		/// Created lazily by GetOrCreateIdColumn and incremented by FlushIdColumn.
		/// </summary>
		private CounterData idColumn;
	}
}
