/*
 * Compares a user account's stored values with a set of edited user data and grades the difference
 * in three levels. check walks only the fields that the MutableUserData reports as included, reads
 * each field's value from both sides and compares them with Objects.equals, so two nulls count as
 * equal. A difference on a field that carries a search tag ends the walk at once with
 * DIFFERENT_INDEXED_DATA, while differences on untagged fields only raise the result to
 * DIFFERENT_DATA. The nested enum-style class holds the three results as fixed instances built
 * once in its static constructor.
 */
using System.Runtime.CompilerServices;
using cytanor.usersandgroups.api;
using cytanor.usersandgroups.api.user;
using ikvm.@internal;
using java.lang;
using java.util;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.usersandgroups.user
{
    [SourceFile("SourceFile")]
	public class UserDataDifferenceChecker : Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(11)]
		public UserDataDifferenceChecker()
		{
			
		}

		/// <summary>
		/// The result starts at noDifferences and can only rise: an untagged difference sets
		/// differentData, and a tagged difference returns differentIndexedData at once, so field
		/// order never changes the outcome. Example: with field A (untagged, changed) before field
		/// B (tagged, changed), the result becomes differentData at A and then differentIndexedData
		/// is returned at B. If only A changed, the result is differentData. An empty
		/// included-field set returns noDifferences.
		/// </summary>
		[LineNumberTable(new byte[] {159, 134, 98, 135, 127, 2, 105, 138, 139, 105, 135, 135, 131})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static UserDataDifferenceChecker.UserDataCheckResult check(UserAccount info, MutableUserData data)
		{
			UserDataDifferenceChecker.UserDataCheckResult userDataCheckResult = UserDataDifferenceChecker.UserDataCheckResult.noDifferences;
			Iterator iterator = data.getIncludedFields().iterator();

			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}

				UserField userField = (UserField) iterator.next();
			
				// Only fields in data's included set reach this point, so no other field of the
				// account ever affects the result.
				object obj = info.getValue(userField);
				object obj2 = data.@get(userField);

				if (!Objects.equals(obj, obj2))
				{
					// A non-null search tag marks an indexed field. Once such a field differs, no
					// later field can raise the result further, which is why the method returns
					// without finishing the loop.
					if (userField.getSearchTag() != null)
					{
						return UserDataDifferenceChecker.UserDataCheckResult.differentIndexedData;
					}

					userDataCheckResult = UserDataDifferenceChecker.UserDataCheckResult.differentData;
				}
			}

			return userDataCheckResult;
		}

		
		/// <summary>
		/// Result type of check, built like a Java enum: three fixed instances with ordinals 0 to
		/// 2, compared by reference.
		/// </summary>
		[System.Serializable]
		[InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		[Signature("Ljava/lang/Enum<Lcom/solrivik/usersandgroups/user/UserDataDifferenceChecker$UserDataCheckResult;>;")]
		[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
		public sealed class UserDataCheckResult : Enum
		{
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static UserDataDifferenceChecker.UserDataCheckResult noDifferences;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static UserDataDifferenceChecker.UserDataCheckResult differentIndexedData;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static UserDataDifferenceChecker.UserDataCheckResult differentData;

			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			
			private static UserDataDifferenceChecker.UserDataCheckResult[] allValues;

			[Signature("()V")]
			[LineNumberTable(15)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private UserDataCheckResult(string str, int i) : base(str, i)
			{
				System.GC.KeepAlive(this);
			}

			[LineNumberTable(15)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static UserDataDifferenceChecker.UserDataCheckResult[] values()
			{
				// Returns a copy, so a caller that writes into the array cannot change allValues
				// or the order that later calls see.
				return (UserDataDifferenceChecker.UserDataCheckResult[]) UserDataDifferenceChecker.UserDataCheckResult.allValues.Clone();
			}

			[LineNumberTable(15)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static UserDataDifferenceChecker.UserDataCheckResult valueOf(string name)
			{
				// Looks the constant up by its exact name, such as "DIFFERENT_DATA". The names are
				// the upper-case strings given in the static constructor, not the lower-case field
				// names.
				return (UserDataDifferenceChecker.UserDataCheckResult) Enum.valueOf(ClassLiteral<UserDataDifferenceChecker.UserDataCheckResult>.Value, name);
			}

			/// <summary>
			/// Creates each instance exactly once, in ordinal order, and fills allValues in the
			/// same order, so values() lists NO_DIFFERENCES, DIFFERENT_INDEXED_DATA,
			/// DIFFERENT_DATA.
			/// </summary>
			[LineNumberTable(new byte[] {159, 138, 98, 177, 177, 241, 56})]
			static UserDataCheckResult()
			{
				UserDataDifferenceChecker.UserDataCheckResult.noDifferences = new UserDataDifferenceChecker.UserDataCheckResult("NO_DIFFERENCES", 0);
				UserDataDifferenceChecker.UserDataCheckResult.differentIndexedData = new UserDataDifferenceChecker.UserDataCheckResult("DIFFERENT_INDEXED_DATA", 1);
				UserDataDifferenceChecker.UserDataCheckResult.differentData = new UserDataDifferenceChecker.UserDataCheckResult("DIFFERENT_DATA", 2);
				UserDataDifferenceChecker.UserDataCheckResult.allValues = new UserDataDifferenceChecker.UserDataCheckResult[]{UserDataDifferenceChecker.UserDataCheckResult.noDifferences, UserDataDifferenceChecker.UserDataCheckResult.differentIndexedData, UserDataDifferenceChecker.UserDataCheckResult.differentData};
			}

			
			/// <summary>
			/// These read-only public views return the same instances that check returns, so
			/// comparing them by reference works.
			/// </summary>
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static UserDataDifferenceChecker.UserDataCheckResult NO_DIFFERENCES
			{
			
				[HideFromJava]
				get { return UserDataDifferenceChecker.UserDataCheckResult.noDifferences; }
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]

			public static UserDataDifferenceChecker.UserDataCheckResult DIFFERENT_INDEXED_DATA
			{
				[HideFromJava]
				get { return UserDataDifferenceChecker.UserDataCheckResult.differentIndexedData; }
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static UserDataDifferenceChecker.UserDataCheckResult DIFFERENT_DATA
			{
			
				[HideFromJava]
				get { return UserDataDifferenceChecker.UserDataCheckResult.differentData; }
			}
		}
	}
}
