/*
 * Text entry that stores a label and any number of strings exactly as given, and reports the text
 * type for every instance through a static field set by the static constructor.
 * LoginsTakeoutDataProvider creates one of these per matched login, with the display name as label
 * and the login ID as the sole value.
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
    /// Data entry for simple text.
    /// </summary>
	[SourceFile("SourceFile")]
	public class TextTakeoutDataEntry : AbstractTakeoutDataEntry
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

        /// <summary>
        /// Creates a new instance with the given values.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="data">The data to show.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			138,
			162,
			105,
			104,
			104
		})]
		public TextTakeoutDataEntry([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nullable;"
		})] string label, [DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nullable;"
		})] params string[] data)
		{
			TextTakeoutDataEntry textTakeoutDataEntry = this;
			this.label = label;
			// The array is stored as is: a caller passing its own array shares it with this entry,
			// calling with no values stores an empty array, and an explicit null stays null.
			this.data = data;
		}

        /// <inheritdoc />
        [LineNumberTable(37)]
		public virtual string[] getData()
		{
			return this.data;
		}

        /// <inheritdoc />
        [LineNumberTable(29)]
		public override string getLabel()
		{
			return this.label;
		}

        /// <inheritdoc />
        [LineNumberTable(45)]
		public override TakeoutDataEntry.TakeoutDataType getType()
		{
			return TextTakeoutDataEntry.type;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(8), Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge), EditorBrowsable(EditorBrowsableState.Never)]
		public virtual object[] __n33a9eacbfdfa776d261b968e()
		{
			// Returns the same array as getData, typed as object[].
			return this.getData();
		}

		[LineNumberTable(11)]
		static TextTakeoutDataEntry()
		{
			// Runs before the first instance is created, so every entry reports the text constant.
			global::cytanor.usersandgroups.api.takeout.TextTakeoutDataEntry.type = TakeoutDataEntry.TakeoutDataType.textValue;
		}
	}
}
