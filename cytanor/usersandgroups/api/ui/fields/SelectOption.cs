/*
 * An immutable select choice made of a stored value and the label shown for it, each with a
 * getter.
 */
using System.Runtime.CompilerServices;
using cytanor.annotations;
using IKVM.Attributes;

namespace cytanor.usersandgroups.api.ui.fields
{
	[SourceFile("SourceFile")]
	[JsonData]
	public class SelectOption : java.lang.Object
	{
		private string value;

		private string label;

		[LineNumberTable(new byte[]
		{
			159, 136, 162, 105,
			104, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SelectOption(string value, string label)
		{
			this.value = value;
			this.label = label;
		}

		[LineNumberTable(45)]
		public virtual string getValue()
		{
			return this.value;
		}

		/// <summary>
		/// Because it is private, only reflection or code inside the class can use it, and it
		/// leaves value and label null.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 138, 130, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private SelectOption()
		{
		}

		[LineNumberTable(37)]
		public virtual string getLabel()
		{
			return this.label;
		}
	}
}
