/*
 * Keeps an ordered, growable array of DatabaseField entries in which only the first count slots
 * are in use. Add, IndexOf and Remove share one idea of sameness: the same instance, or a field
 * name that matches ignoring case. By default, a second field with an existing name is silently
 * dropped unless SetAllowDuplicates(true) was called. Growing and shrinking both go through
 * EnsureCapacity, which picks a size and hands it to TrimCapacity to reallocate. Java
 * externalization writes the list as a count followed by that many objects.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using ikvm.@internal;
using ikvm.lang;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;

namespace cytanor.report.list
{
	[Implements(new string[]
	{
		"java.io.Externalizable",
		"java.lang.Cloneable"
	})]
	[SourceFile("SourceFile")]
	[Serializable]
	public sealed class DatabaseFieldList : java.lang.Object, Externalizable, java.io.Serializable.__Interface, Cloneable.__Interface, ISerializable
	{
		// Starts with room for 10 fields and an increment of 0, which makes EnsureCapacity double
		// the array whenever it fills.
		[LineNumberTable(new byte[]
		{
			159,
			136,
			66,
			107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DatabaseFieldList() : this(10)
		{
		}

		// Returns the first slot whose field name equals str ignoring case, or -1. The loop walks
		// the whole backing array, not just count, and null slots are compared as a null name,
		// which equalsIgnoreCase never matches.
		[LineNumberTable(new byte[]
		{
			159,
			96,
			98,
			100,
			131,
			109,
			127,
			4,
			3,
			231,
			69
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int IndexOfName(string str)
		{
			if (str == null)
			{
				return -1;
			}
			for (int i = 0; i < this.fields.Length; i++)
			{
				if (java.lang.String.instancehelper_equalsIgnoreCase(str, (this.fields[i] == null) ? null : this.fields[i].getName()))
				{
					return i;
				}
			}
			return -1;
		}

		// Same search as IndexOfName but on the short name, so a field can be found by either
		// form; a null argument gives -1.
		[LineNumberTable(new byte[]
		{
			159,
			93,
			98,
			100,
			131,
			109,
			127,
			4,
			3,
			231,
			69
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int IndexOfShortName(string shortName)
		{
			if (shortName == null)
			{
				return -1;
			}
			for (int i = 0; i < this.fields.Length; i++)
			{
				if (java.lang.String.instancehelper_equalsIgnoreCase(shortName, (this.fields[i] == null) ? null : this.fields[i].getShortName()))
				{
					return i;
				}
			}
			return -1;
		}

		// Appends df unless IndexOf already finds it, by identity or by case-insensitive name,
		// while duplicates are disallowed. A null field throws NullPointerException instead of
		// being stored.
		[LineNumberTable(new byte[]
		{
			159,
			116,
			162,
			100,
			108,
			115,
			112,
			143,
			111,
			143
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Add(DatabaseField df)
		{
			if (df == null)
			{
				throw new NullPointerException();
			}
			if (this.IndexOf(df) == -1 || this.allowDuplicates)
			{
				if (this.count >= this.fields.Length)
				{
					// Asks for one more slot; EnsureCapacity decides the actual new size, for
					// example 10 becomes 20 under doubling.
					this.EnsureCapacity(this.count + 1);
				}
				this.fields[this.count++] = df;
			}
		}

		// Only the upper bound is checked against count, so an index past the used slots fails
		// even when the array has room. A negative index fails in the array access itself.
		[LineNumberTable(new byte[]
		{
			159,
			129,
			98,
			106,
			138
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DatabaseField GetField(int i)
		{
			if (i >= this.count)
			{
				throw new ArrayIndexOutOfBoundsException(i);
			}
			return this.fields[i];
		}

		[LineNumberTable(140)]
		public int Size()
		{
			return this.count;
		}

		// Returns null when no name matches, including when str is null.
		[LineNumberTable(new byte[]
		{
			159,
			84,
			130,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DatabaseField GetFieldByName(string str)
		{
			int num = this.IndexOfName(str);
			if (num >= 0)
			{
				return this.GetField(num);
			}
			return null;
		}

		// Looks first for the exact instance across the whole array, then falls back to the name
		// search, so a different object with the same name counts as present. For example, with
		// fields named ID and Total, a new field named id gives 0.
		[LineNumberTable(new byte[]
		{
			159,
			99,
			130,
			100,
			131,
			109,
			108,
			3,
			199
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int IndexOf(DatabaseField df)
		{
			if (df == null)
			{
				return -1;
			}
			for (int i = 0; i < this.fields.Length; i++)
			{
				if (this.fields[i] == df)
				{
					return i;
				}
			}
			return this.IndexOfName(df.getName());
		}

		// Copies the used slots into a new ArrayList sized to count; later adds or removes on this
		// list do not change it.
		[LineNumberTable(new byte[]
		{
			159,
			82,
			130,
			114,
			108,
			47,
			167
		})]
		[Signature("()Ljava/util/List<Lcom/solrivik/report/Field;>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public List ToList()
		{
			ArrayList arrayList = new ArrayList(this.count);
			for (int i = 0; i < this.Size(); i++)
			{
				arrayList.add(this.GetField(i));
			}
			return arrayList;
		}

		[LineNumberTable(new byte[]
		{
			159,
			132,
			66,
			107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DatabaseFieldList(int i) : this(i, 0)
		{
		}

		[LineNumberTable(238)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DatabaseField[] ToArray()
		{
			return this.FillArray(new DatabaseField[this.count]);
		}

		// Overwrites a used slot in place, without the null or duplicate checks that Add applies.
		[LineNumberTable(new byte[]
		{
			159,
			72,
			66,
			106,
			172,
			141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetField(DatabaseField df, int i)
		{
			if (i >= this.count)
			{
				throw new ArrayIndexOutOfBoundsException(i);
			}
			this.fields[i] = df;
		}

		// Reserves room for every entry up front so the loop does not regrow step by step. Each
		// entry then goes through Add, so name duplicates are still filtered and a null element
		// throws after earlier entries were added. A null array does nothing.
		[LineNumberTable(new byte[]
		{
			159,
			74,
			66,
			101,
			112,
			104,
			42,
			167
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddRange(DatabaseField[] dfarr)
		{
			if (dfarr == null)
			{
				return;
			}
			this.EnsureCapacity(this.count + dfarr.Length);
			for (int i = 0; i < dfarr.Length; i++)
			{
				this.Add(dfarr[i]);
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			130,
			97,
			67,
			104
		})]
		public void SetAllowDuplicates(bool b)
		{
			int num = b ? 1 : 0;
			this.allowDuplicates = (num != 0);
		}

		// Truncating to zero also releases a very large array through the shrink rule in
		// EnsureCapacity.
		[LineNumberTable(new byte[]
		{
			159,
			104,
			66,
			106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void clear()
		{
			this.Truncate(0);
		}

		// Removes the first entry IndexOf finds, which may be another instance with the same name.
		// Nothing happens if none matches.
		[LineNumberTable(new byte[]
		{
			159,
			90,
			130,
			105,
			101,
			130,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Remove(DatabaseField df)
		{
			int num = this.IndexOf(df);
			if (num < 0)
			{
				return;
			}
			this.RemoveAt(num);
		}

		// Logs only when debug output is on. Each line shows the index, the name (or the short
		// name when the name is null) and the value type. Errors raised while dumping are passed
		// to info instead of being thrown.
		[LineNumberTable(new byte[]
		{
			159,
			59,
			98,
			139,
			111,
			105,
			104,
			104,
			105,
			100,
			101,
			133,
			255,
			34,
			55,
			252,
			77,
			3,
			99,
			168
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void DebugDump()
		{
			if (BaseUtils.isDebug())
			{
				try
				{
					for (int i = 0; i < this.Size(); i++)
					{
						DatabaseField databaseField = this.GetField(i);
						int num = databaseField.getValueType();
						string text = databaseField.getShortName();
						string text2 = databaseField.getName();
						string str = text;
						if (text2 != null)
						{
							str = text2;
						}
						BaseUtils.debug("FieldList Column: " + i + " name: " + str + " type: " + num);
					}
				}
				catch (System.Exception ex)
				{
					System.Exception exception = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (exception == null)
					{
						throw;
					}
					System.Exception ex2 = exception;
					BaseUtils.info(ex2);
				}
			}
		}

		// Same as the array overload but reads the source list's used entries. Entries already
		// present here by identity or name are skipped unless duplicates are allowed.
		[LineNumberTable(new byte[]
		{
			159,
			76,
			98,
			116,
			108,
			46,
			167
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddRange(DatabaseFieldList c)
		{
			this.EnsureCapacity(this.count + c.count);
			for (int i = 0; i < c.Size(); i++)
			{
				this.Add(c.GetField(i));
			}
		}

		[LineNumberTable(230)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool ContainsName(string fieldName)
		{
			return this.IndexOfName(fieldName) >= 0;
		}

		[LineNumberTable(226)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Contains(DatabaseField df)
		{
			return this.IndexOf(df) >= 0;
		}

		// numberOfFields is the starting array size. An incrementSizeBy above 0 makes the array
		// grow in fixed steps, while 0 or less makes it double.
		[LineNumberTable(new byte[]
		{
			159,
			132,
			162,
			233,
			39,
			232,
			90,
			109,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DatabaseFieldList(int numberOfFields, int incrementSizeBy)
		{
			this.allowDuplicates = false;
			this.fields = new DatabaseField[numberOfFields];
			this.increment = incrementSizeBy;
		}

		// Reuses dfarr only when its length is exactly count; any other array, larger or smaller,
		// is replaced, so callers must use the returned array.
		[LineNumberTable(new byte[]
		{
			159,
			80,
			130,
			110,
			142,
			117
		})]
		public DatabaseField[] FillArray(DatabaseField[] dfarr)
		{
			if (dfarr == null || dfarr.Length != this.count)
			{
				dfarr = new DatabaseField[this.count];
			}
			ByteCodeHelper.arraycopy(this.fields, 0, dfarr, 0, this.count);
			return dfarr;
		}

		// Resizes the array to exactly i and drops entries from i on when i is below count. For
		// example, with 5 fields, TrimCapacity(3) sets count to 3 and keeps the first three fields
		// in a 3-slot array.
		[LineNumberTable(new byte[]
		{
			159,
			126,
			98,
			113,
			107,
			104,
			117,
			136
		})]
		public void TrimCapacity(int i)
		{
			if (i < this.count)
			{
				this.count = i;
			}
			if (i != this.fields.Length)
			{
				DatabaseField[] array = new DatabaseField[i];
				ByteCodeHelper.arraycopy(this.fields, 0, array, 0, this.count);
				this.fields = array;
			}
		}

		// Chooses an array size for iRqNewLength entries. When growing, it adds increment until
		// the size is big enough, or doubles: capacity 10 and a request for 11 gives 20 with
		// increment 0, or 15 with increment 5. An array above 100000 slots that is more than twice
		// the request shrinks. Only a changed size reaches TrimCapacity.
		[LineNumberTable(new byte[]
		{
			159,
			123,
			162,
			105,
			101,
			138,
			106,
			135,
			100,
			131,
			101,
			135,
			111,
			106,
			140,
			165,
			99,
			107,
			138
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private void EnsureCapacity(int iRqNewLength)
		{
			int num = this.fields.Length;
			if (iRqNewLength > num)
			{
				if (this.increment > 0)
				{
					do
					{
						num += this.increment;
					}
					while (num < iRqNewLength);
				}
				else
				{
					// Doubling 0 would stay 0, so an empty array starts the doubling from 1.
					if (num == 0)
					{
						num = 1;
					}
					do
					{
						num = 2 * num;
					}
					while (num < iRqNewLength);
				}
			}
			else if (num > 100000 && num > 2 * iRqNewLength)
			{
				// Shrinks to the request plus increment, or to twice the request. Example: a
				// 200000-slot array truncated to 0 becomes 0 slots with increment 0, or increment
				// slots otherwise.
				if (this.increment > 0)
				{
					num = iRqNewLength + this.increment;
				}
				else
				{
					num = iRqNewLength * 2;
				}
			}
			int num2 = num;
			if (num2 != this.fields.Length)
			{
				this.TrimCapacity(num2);
			}
		}

		// Shifts later entries left by one and nulls the freed last slot, so the whole-array scan
		// in IndexOf cannot find the removed object there. Expects i below count.
		[LineNumberTable(new byte[]
		{
			159,
			110,
			162,
			106,
			108,
			159,
			1,
			124
		})]
		public DatabaseField RemoveAt(int i)
		{
			DatabaseField result = this.fields[i];
			if (i < this.count - 1)
			{
				ByteCodeHelper.arraycopy(this.fields, i + 1, this.fields, i, this.count - i - 1);
			}
			this.count--;
			this.fields[this.count] = null;
			return result;
		}

		// Nulls the slots from i up to count, then sets count to i. EnsureCapacity only resizes
		// here when the array is over 100000 slots or smaller than i.
		[LineNumberTable(new byte[]
		{
			159,
			106,
			66,
			108,
			42,
			167,
			104,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Truncate(int i)
		{
			for (int i2 = i; i2 < this.count; i2++)
			{
				this.fields[i2] = null;
			}
			this.EnsureCapacity(i);
			this.count = i;
		}

		// Writes count and then each used field in order; readExternal reads back exactly this
		// layout.
		[LineNumberTable(new byte[]
		{
			159,
			103,
			130,
			109,
			108,
			47,
			167
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		public void writeExternal(ObjectOutput @out)
		{
			@out.writeInt(this.count);
			for (int i = 0; i < this.count; i++)
			{
				@out.writeObject(this.fields[i]);
			}
		}

		// Reuses the existing array when it is large enough, otherwise allocates exactly count
		// slots. allowDuplicates and increment are not in the stream, so they keep this instance's
		// current values.
		[LineNumberTable(new byte[]
		{
			159,
			101,
			130,
			109,
			127,
			2,
			108,
			52,
			167
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.io.IOException",
			"java.lang.ClassNotFoundException"
		})]
		public void readExternal(ObjectInput @in)
		{
			this.count = @in.readInt();
			if (this.fields.Length < this.count)
			{
				this.fields = new DatabaseField[this.count];
			}
			for (int i = 0; i < this.count; i++)
			{
				this.fields[i] = (DatabaseField)@in.readObject();
			}
		}

		// Copies the object through Object.clone, then gives the copy its own array of the same
		// size holding the first count entries. Adds and removes on one list then leave the other
		// alone, though both share the same DatabaseField objects. CloneNotSupportedException
		// surfaces as IllegalStateException.
		[LineNumberTable(new byte[]
		{
			159,
			69,
			130,
			131,
			223,
			0,
			3,
			98,
			140,
			115,
			122
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override object clone()
		{
			DatabaseFieldList copy;
			try
			{
				copy = (DatabaseFieldList)base.clone();
			}
			catch (CloneNotSupportedException ex)
			{
				ByteCodeHelper.MapException<CloneNotSupportedException>(ex, ByteCodeHelper.MapFlags.NoRemapping);
				throw new IllegalStateException();
			}
			copy.fields = new DatabaseField[this.fields.Length];
			ByteCodeHelper.arraycopy(this.fields, 0, copy.fields, 0, this.count);
			return copy;
		}

		// Formats as a parenthesized, comma-separated list of each field's string form, such as
		// (a, b); an empty list gives ().
		[LineNumberTable(new byte[]
		{
			159,
			64,
			66,
			103,
			106,
			108,
			117,
			16,
			199,
			106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override string toString()
		{
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			stringBuilder.append('(');
			for (int i = 0; i < this.count; i++)
			{
				if (i > 0)
				{
					stringBuilder.append(',').append(' ');
				}
				stringBuilder.append(this.fields[i]);
			}
			stringBuilder.append(')');
			return stringBuilder.toString();
		}

		// Starts from the default 10-slot state, then restores the contents from info through the
		// runtime serialization helper.
		[HideFromJava]
		protected DatabaseFieldList(SerializationInfo info, StreamingContext context) : this()
		{
			Serialization.readObject(this, info);
		}

		[HideFromJava]
		[SecurityCritical]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Serialization.writeObject(this, info);
		}

		// When true, Add keeps a field even if IndexOf already finds it.
		private bool allowDuplicates;

		// Its length is the capacity; only the first count slots hold entries.
		private DatabaseField[] fields;

		private int count;

		// Growth step for EnsureCapacity; a value of 0 or less means doubling.
		private int increment;
	}
}
