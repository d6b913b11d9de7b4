/*
 * Defines five fixed cardinality rules, each a singleton subclass that answers whether a given
 * count of types assigned to a member is acceptable. The class is a java.lang.Enum whose ordinals
 * 0 to 4 are set in the static constructor. That constructor builds the five instances first and
 * then the shared allValues array that values() copies. Each instance overrides
 * isAcceptableNumberOfTypes with its own check on the count. Callers pick a rule through the Zero,
 * One, ZeroOrOne, ZeroOrMany and OneOrMany properties, or by name through valueOf, and then ask it
 * about a count. The nested __Enum mirrors the same names and ordinals as plain integers.
 */
namespace cytanor.usersandgroups.api.groups
{
	/// <summary>
	/// Abstract base of the five rules. Code outside this assembly cannot create further instances,
	/// because the constructors are private or internal. Each concrete rule is a sealed nested
	/// class instantiated once in the static constructor.
	/// </summary>
	[global::System.Serializable]
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lcom/solrivik/usersandgroups/api/groups/MemberToTypeCardinality;>;")]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Abstract | global::IKVM.Attributes.Modifiers.Enum)]
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public abstract class MemberToTypeCardinality : global::java.lang.Enum
	{

		/// <summary>
		/// Backing fields for the five singletons. Each is assigned once in the static constructor
		/// and exposed through the matching public property further down.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality zero;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality one;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality zeroOrOne;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality zeroOrMany;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality oneOrMany;

		/// <summary>
		/// Holds the five instances in ordinal order, from Zero at index 0 to OneOrMany at index 4.
		/// It is not handed out directly, only copied by values().
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality[] allValues;

		/// <summary>
		/// Each rule decides from the count alone. Every rule rejects negative counts, and the two
		/// "many" rules have no upper bound, so they accept even int.MaxValue.
		/// </summary>
		public abstract bool isAcceptableNumberOfTypes(int i);

		/// <summary>
		/// Passes the constant name and ordinal to java.lang.Enum, which keeps them for name(),
		/// ordinal() and valueOf lookups.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("()V")]
		[global::IKVM.Attributes.LineNumberTable(8)]
		private MemberToTypeCardinality(string str, int i)
			: 
			base(str, i)
		{
			global::System.GC.KeepAlive(this);
		}

		/// <summary>
		/// Returns a fresh copy of allValues on each call, so a caller that writes into the
		/// returned array does not change what later callers see. The order matches the ordinals.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(7)]
		public static global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality[] values()
		{
			return (global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality[])global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality.allValues.Clone();
		}

		/// <summary>
		/// Looks up a constant by the exact name given in the static constructor, such as
		/// "ZeroOrOne". java.lang.Enum.valueOf throws IllegalArgumentException for an unknown name,
		/// for example "zeroOrOne" in lower camel case, and NullPointerException for null.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(7)]
		public static global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality valueOf(string name)
		{
			return (global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality>.Value, name);
		}

		/// <summary>
		/// Constructor used by the nested subclasses, each of which passes a null marker. The
		/// marker is never read; it only makes this signature differ from the private two-argument
		/// constructor it forwards to.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::IKVM.Attributes.LineNumberTable(8)]
		internal MemberToTypeCardinality(string name, int ordinal, global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality.ZeroCardinality marker)
			: this(name, ordinal)
		{
			global::System.GC.KeepAlive(this);
		}

		/// <summary>
		/// Builds the constants in ordinal order. The name strings given here are the ones valueOf
		/// accepts and name() returns.
		/// </summary>
		static MemberToTypeCardinality()
		{
			global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality.zero = new global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality.ZeroCardinality("Zero", 0);
			global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality.one = new global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality.OneCardinality("One", 1);
			global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality.zeroOrOne = new global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality.ZeroOrOneCardinality("ZeroOrOne", 2);
			global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality.zeroOrMany = new global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality.ZeroOrManyCardinality("ZeroOrMany", 3);
			global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality.oneOrMany = new global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality.OneOrManyCardinality("OneOrMany", 4);
			// allValues must be built after the five assignments above; building it earlier would
			// fill the array with nulls.
			global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality.allValues = new global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality[5]
			{
				global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality.zero,
				global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality.one,
				global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality.zeroOrOne,
				global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality.zeroOrMany,
				global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality.oneOrMany
			};
		}

		/// <summary>
		/// Read-only accessor for the Zero constant. The four properties below follow the same
		/// pattern for their own constants.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality Zero
		{
			[global::IKVM.Attributes.HideFromJava]
			get { return global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality.zero; }
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality One
		{
			[global::IKVM.Attributes.HideFromJava]
			get { return global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality.one; }
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality ZeroOrOne
		{
			[global::IKVM.Attributes.HideFromJava]
			get { return global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality.zeroOrOne; }
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality ZeroOrMany
		{
			[global::IKVM.Attributes.HideFromJava]
			get { return global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality.zeroOrMany; }
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality OneOrMany
		{
			[global::IKVM.Attributes.HideFromJava]
			get { return global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality.oneOrMany; }
		}

		/// <summary>
		/// Rule accepting any non-negative number of types.
		/// </summary>
		[global::System.Serializable]
		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Enum)]
		[global::IKVM.Attributes.EnclosingMethod(null, null, null)]
		internal sealed class ZeroOrManyCardinality : global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality
		{

			/// <summary>
			/// Each subclass constructor hands its name and ordinal up through the marker
			/// constructor of the base class.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(30)]
			internal ZeroOrManyCardinality(string str, int i)
				: 
				base(str, i, default(global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality.ZeroCardinality))
			{
				global::System.GC.KeepAlive(this);
			}

			[global::IKVM.Attributes.LineNumberTable(34)]
			public override bool isAcceptableNumberOfTypes(int numberOfTypesAssignedToMember)
			{
				// For example, 0 and 50 pass while -1 fails; there is no upper limit.
				return numberOfTypesAssignedToMember >= 0;
			}
		}

		[global::System.Serializable]
		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Enum)]
		[global::IKVM.Attributes.EnclosingMethod(null, null, null)]
		internal sealed class ZeroOrOneCardinality : global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality
		{

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(23)]
			internal ZeroOrOneCardinality(string str, int i)
				: 
				base(str, i, default(global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality.ZeroCardinality))
			{
				global::System.GC.KeepAlive(this);
			}

			[global::IKVM.Attributes.LineNumberTable(27)]
			public override bool isAcceptableNumberOfTypes(int numberOfTypesAssignedToMember)
			{
				// Only the two exact values pass: 0 and 1 return true, while 2 and -1 return
				// false.
				return numberOfTypesAssignedToMember == 0 || numberOfTypesAssignedToMember == 1;
			}
		}

		[global::System.Serializable]
		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Enum)]
		[global::IKVM.Attributes.EnclosingMethod(null, null, null)]
		internal sealed class OneOrManyCardinality : global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality
		{

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(37)]
			internal OneOrManyCardinality(string str, int i)
				: 
				base(str, i, default(global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality.ZeroCardinality))
			{
				global::System.GC.KeepAlive(this);
			}

			[global::IKVM.Attributes.LineNumberTable(41)]
			public override bool isAcceptableNumberOfTypes(int numberOfTypesAssignedToMember)
			{
				// At least one type is needed: 1 and 50 pass, while 0 and any negative count fail.
				return numberOfTypesAssignedToMember >= 1;
			}
		}

		/// <summary>
		/// Rule for a member that must have no types at all. It is also the type of the unused
		/// marker parameter of the base constructor.
		/// </summary>
		[global::System.Serializable]
		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Enum)]
		[global::IKVM.Attributes.EnclosingMethod(null, null, null)]
		internal sealed class ZeroCardinality : global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality
		{

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(9)]
			internal ZeroCardinality(string str, int i)
				: 
				base(str, i, default(global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality.ZeroCardinality))
			{
				global::System.GC.KeepAlive(this);
			}

			[global::IKVM.Attributes.LineNumberTable(13)]
			public override bool isAcceptableNumberOfTypes(int numberOfTypesAssignedToMember)
			{
				// Only an exact count of 0 passes; 1 and -1 both fail.
				return numberOfTypesAssignedToMember == 0;
			}
		}

		[global::System.Serializable]
		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Enum)]
		[global::IKVM.Attributes.EnclosingMethod(null, null, null)]
		internal sealed class OneCardinality : global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality
		{

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(16)]
			internal OneCardinality(string str, int i)
				: 
				base(str, i, default(global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality.ZeroCardinality))
			{
				global::System.GC.KeepAlive(this);
			}

			[global::IKVM.Attributes.LineNumberTable(20)]
			public override bool isAcceptableNumberOfTypes(int numberOfTypesAssignedToMember)
			{
				// Only an exact count of 1 passes; 0 and 2 both fail.
				return numberOfTypesAssignedToMember == 1;
			}
		}

		/// <summary>
		/// Plain integer mirror of the five constants. Each value must stay equal to the ordinal
		/// given in the static constructor; for example, ZeroOrMany is 3 in both places.
		/// </summary>
		[global::System.Serializable]
		[global::IKVM.Attributes.HideFromJava]
		public enum __Enum : int
		{
			Zero = 0,
			One = 1,
			ZeroOrOne = 2,
			ZeroOrMany = 3,
			OneOrMany = 4,
		}
	}

}
