/*
 * Immutable record of a membership type: a key, a display name and the key of the group type it
 * applies to. Only the key has a getter.
 */
using System.Runtime.CompilerServices;
using cytanor.annotations;
using IKVM.Attributes;

namespace cytanor.usersandgroups.api.ui.fields
{
	[SourceFile("SourceFile")]
	[JsonData]
	public class MembershipTypeDescription : java.lang.Object
	{
		private string key;

		private string displayName;

		private string groupTypeKey;

		/// <summary>
		/// Because it is private, it can run only from inside the class or through reflection, and
		/// it leaves all three fields null.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 137, 130, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private MembershipTypeDescription()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 135, 162, 105,
			104, 104, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MembershipTypeDescription(string key, string displayName, string groupTypeKey)
		{
			this.key = key;
			this.displayName = displayName;
			this.groupTypeKey = groupTypeKey;
		}

		[LineNumberTable(42)]
		public virtual string getKey()
		{
			return this.key;
		}
	}
}
