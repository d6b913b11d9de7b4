/*
 * Url entry that stores a label, an absolute flag and any number of strings exactly as given;
 * getType reports the url constant for every instance. The flag is only kept and read back through
 * isAbsolut, and nothing in this class interprets it or the strings.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;


namespace cytanor.usersandgroups.api.takeout
{
    /// <summary>
    /// Data entry for data and path.
    /// </summary>
	[SourceFile("SourceFile")]
	public class UrlTakeoutDataEntry : AbstractTakeoutDataEntry
	{
		private string label;

		[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Static)]
		private static TakeoutDataEntry.TakeoutDataType type;

		private string[] data;

		private bool absolute;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void __clinit__()
		{
		}

		[LineNumberTable(40)]
		public virtual string[] getData()
		{
			return this.data;
		}

		[LineNumberTable(new byte[]
		{
			159,
			137,
			97,
			67,
			105,
			104,
			104,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UrlTakeoutDataEntry([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nullable;"
		})] string label, bool absolute, [DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nullable;"
		})] params string[] data)
		{
			UrlTakeoutDataEntry urlTakeoutDataEntry = this;
			this.label = label;
			this.absolute = absolute;
			// Stored as passed: calling with no values gives an empty array, an explicit null
			// stays null, and a caller's own array is shared with this entry.
			this.data = data;
		}

		[LineNumberTable(32)]
		public override string getLabel()
		{
			return this.label;
		}

		[LineNumberTable(48)]
		public override TakeoutDataEntry.TakeoutDataType getType()
		{
			return UrlTakeoutDataEntry.type;
		}

		[LineNumberTable(56)]
		public virtual bool isAbsolut()
		{
			return this.absolute;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(8), Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge), EditorBrowsable(EditorBrowsableState.Never)]
		public virtual object[] __n33a9eacbfdfa776d261b968e()
		{
			// Returns the same array as getData, typed as object[].
			return this.getData();
		}

		[LineNumberTable(11)]
		static UrlTakeoutDataEntry()
		{
			// Set once by the static constructor before the first instance exists and shared by
			// all instances.
			global::cytanor.usersandgroups.api.takeout.UrlTakeoutDataEntry.type = TakeoutDataEntry.TakeoutDataType.urlValue;
		}
	}
}
