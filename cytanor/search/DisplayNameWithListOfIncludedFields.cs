/*
 * Holds a display name together with the list of field names it covers; the constructor stores
 * both references as given and the getters return those same references, so later changes to the
 * passed list are visible through getIncludedFields.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace cytanor.search
{
	[SourceFile("SourceFile")]
	public class DisplayNameWithListOfIncludedFields : java.lang.Object
	{
		private string name;

		[Signature("Ljava/util/List<Ljava/lang/String;>;")]
		private List includedFields;

		[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		[LineNumberTable(39)]
		public virtual List getIncludedFields()
		{
			return this.includedFields;
		}

		[LineNumberTable(32)]
		public virtual string getName()
		{
			return this.name;
		}

		[Signature("(Ljava/lang/String;Ljava/util/List<Ljava/lang/String;>;)V")]
		[LineNumberTable(new byte[]
		{
			159,
			137,
			66,
			105,
			103,
			145,
			104,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.IllegalArgumentException"
		})]
		public DisplayNameWithListOfIncludedFields(string name, List includedFields)
		{
			// Only null is rejected: an empty name or an empty list passes. The check runs before
			// either field is set, so a null argument never yields a half-filled instance.
			if (name == null || includedFields == null)
			{
				throw new IllegalArgumentException("At least one of constructor's args is null.");
			}
			this.name = name;
			this.includedFields = includedFields;
		}
	}
}
