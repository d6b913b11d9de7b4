/*
 * Defines the first-name user field, indexed with the default text tokenizer at priority 950 and
 * included in text search. validate rejects null and values longer than 50 characters after the
 * base rules run. getValidOrDefaultValue turns null into an empty string and otherwise defers to
 * the base class. The object overloads cast to string and forward to these typed methods, so a
 * non-string argument throws InvalidCastException.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using cytanor.id;
using cytanor.search;
using cytanor.search.tokenizers;
using IKVM.Attributes;

namespace cytanor.usersandgroups.api.user.fields
{
	[Signature("Lcom/solrivik/usersandgroups/api/UserField<Ljava/lang/String;>;")]
	[SourceFile("SourceFile")]
	public partial class FieldFirstName : UserField
	{
		public const string KEY = "firstname";

		[LineNumberTable(new byte[] { 159, 137, 98, 115 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FieldFirstName() : base(createSearchTag(), "")
		{
		}

		[LineNumberTable(28)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static SearchTag createSearchTag()
		{
			return new FirstNameSearchTag(KEY, TextSearchTokenizer.DEFAULT, 950, KEY, true);
		}

		/// <summary>
		/// Null returns an empty string without reaching the base implementation; for any other
		/// value the base result is cast back to string.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 132, 98, 100, 135 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getValidOrDefaultValue(string value, GUID entryID)
		{
			if (value == null)
			{
				return "";
			}
			return (string)base.getValidOrDefaultValue(value, entryID);
		}

		/// <summary>
		/// Null is checked before length, so the 50-character limit check never receives null; the
		/// first failing check throws.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 129, 66, 104, 103, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void validate(string value)
		{
			base.validate(value);
			BasicFieldValidation.throwIfNull(value);
			BasicFieldValidation.throwIfLengthExceedsLimit(value, 50);
		}

		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(13)]
		public override void validate(object obj)
		{
			validate((string)obj);
		}

		[LineNumberTable(13)]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override object getValidOrDefaultValue(object obj, GUID guid)
		{
			return getValidOrDefaultValue((string)obj, guid);
		}

		internal sealed partial class FirstNameSearchTag : SearchTag
		{
			internal FirstNameSearchTag(string tag, SearchTokenizer tokenizer, int priority, string displayName, bool includeInTextSearch)
				: base(tag, tokenizer, priority, displayName, includeInTextSearch)
			{
			}

			/// <summary>
			/// The display name is looked up from UsersAndGroups by KEY on every call, not taken
			/// from the displayName constructor argument.
			/// </summary>
			[LineNumberTable(31)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override string getDisplayName()
			{
				return UsersAndGroups.getFieldDisplayName(FieldFirstName.KEY);
			}
		}
	}
}
