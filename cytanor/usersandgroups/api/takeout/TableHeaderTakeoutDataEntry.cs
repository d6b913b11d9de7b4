/*
 * Table-header entry that holds a label and wraps one data string into a one-element array. Its
 * type is the tableheader constant for every instance, set once by the static constructor, while
 * getLabel and getType override the base versions that return null.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.usersandgroups.api.takeout
{
	[SourceFile("SourceFile")]
	public class TableHeaderTakeoutDataEntry : AbstractTakeoutDataEntry
	{
		private string label;

		[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Static)]
		private static TakeoutDataEntry.TakeoutDataType type;

		private string[] data;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void __clinit__()
		{
		}

		[LineNumberTable(36)]
		public virtual string[] getData()
		{
			return this.data;
		}

		[LineNumberTable(new byte[]
		{
			159,
			138,
			98,
			105,
			104,
			108,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TableHeaderTakeoutDataEntry(string label, string data)
		{
			TableHeaderTakeoutDataEntry tableHeaderTakeoutDataEntry = this;
			this.label = label;
			// Wrapping the single value means getData always returns an array of length one; a
			// null data argument gives an array holding null, not an empty array.
			string[] array = new string[]
			{
				data
			};
			this.data = array;
		}

		[LineNumberTable(28)]
		public override string getLabel()
		{
			return this.label;
		}

		[LineNumberTable(44)]
		public override TakeoutDataEntry.TakeoutDataType getType()
		{
			return TableHeaderTakeoutDataEntry.type;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(6), Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge), EditorBrowsable(EditorBrowsableState.Never)]
		public virtual object[] __n33a9eacbfdfa776d261b968e()
		{
			// Returns the same array getData returns, typed as object[].
			return this.getData();
		}

		[LineNumberTable(9)]
		static TableHeaderTakeoutDataEntry()
		{
			// Shared by all instances; the static constructor runs before the first instance is
			// created, so getType never sees this field unset.
			global::cytanor.usersandgroups.api.takeout.TableHeaderTakeoutDataEntry.type = TakeoutDataEntry.TakeoutDataType.tableheaderValue;
		}
	}
}
