/*
 * Pairs one group type with a set of field keys. Both arguments are checked for null, and every
 * key goes through Field.throwIfInvalidKey before anything is stored. The keys are then copied
 * into a new HashSet and wrapped read-only, so later changes to the caller's set don't show up
 * here and duplicate keys collapse to one.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.usersandgroups.api.groups;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using java.util.function;

namespace cytanor.usersandgroups.api
{
	[SourceFile("FieldAndGroupTypeAssociation.java")]
	public class FieldAndGroupTypeAssociation : java.lang.Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lcom/solrivik/usersandgroups/api/groups/GroupType;Ljava/util/Set<Ljava/lang/String;>;)V")]
		[LineNumberTable(new byte[]
		{
			159,
			135,
			162,
			105,
			100,
			145,
			100,
			145,
			113,
			104,
			114
		})]
		public FieldAndGroupTypeAssociation(GroupType groupType, Set fieldKeys)
		{
			if (groupType == null)
			{
				throw new IllegalArgumentException("group type must not be null");
			}
			if (fieldKeys == null)
			{
				throw new IllegalArgumentException("list of field keys must not be null");
			}
			// Keys are checked before either field is assigned, so a single bad key makes the
			// constructor throw and no association is created.
			fieldKeys.forEach(new KeyValidator());
			this.grouptype = groupType;
			this.fields = Collections.unmodifiableSet(new HashSet(fieldKeys));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(38)]
		private static void validateKey(string key)
		{
			Field.throwIfInvalidKey(key);
		}

		[LineNumberTable(47)]
		public virtual GroupType getGroupType()
		{
			return this.grouptype;
		}

		[Signature("()Ljava/util/Set<Ljava/lang/String;>;")]
		[LineNumberTable(54)]
		public virtual Set getFieldKeys()
		{
			return this.fields;
		}

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private GroupType grouptype;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/Set<Ljava/lang/String;>;")]
		private Set fields;

		/// <summary>
		/// Consumer handed to forEach. It casts each element to string, so a non-string element
		/// fails with a cast exception before any key check runs.
		/// </summary>
		private sealed class KeyValidator : Consumer
		{
			internal KeyValidator()
			{
			}

			public void accept(object key)
			{
				FieldAndGroupTypeAssociation.validateKey((string)key);
			}

			public Consumer andThen(Consumer after)
			{
				return Consumer.__DefaultMethods.andThen(this, after);
			}
		}
	}
}
