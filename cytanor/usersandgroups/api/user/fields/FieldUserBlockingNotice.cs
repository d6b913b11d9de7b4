/*
 * Defines the user blocking notice field, a free-text value indexed with the default text
 * tokenizer at priority 905 and passed false for includeInTextSearch. Unlike the name and email
 * fields, validate accepts null: it substitutes an empty string before applying the 1000-character
 * limit. The object overload of validate casts to string and forwards.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using cytanor.search;
using cytanor.search.tokenizers;
using IKVM.Attributes;

namespace cytanor.usersandgroups.api.user.fields
{
	[Signature("Lcom/solrivik/usersandgroups/api/UserField<Ljava/lang/String;>;")]
	[SourceFile("SourceFile")]
	public partial class FieldUserBlockingNotice : UserField
	{
		public const string KEY = "blockingnotice";

		private const int MAX_VALUE_LENGTH = 1000;

		/// <summary>
		/// Passes null as the second base argument, where the email and name fields pass an empty
		/// string.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 138, 162, 111 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FieldUserBlockingNotice() : base(createSearchTag(), null)
		{
		}

		[LineNumberTable(26)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static SearchTag createSearchTag()
		{
			return new BlockingNoticeSearchTag(KEY, TextSearchTokenizer.DEFAULT, 905, KEY, false);
		}

		[LineNumberTable(new byte[] { 159, 132, 66, 104, 110, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void validate(string value)
		{
			base.validate(value);
			// With the empty-string substitution, a missing notice always passes the limit check,
			// since its length is zero.
			value = value != null ? value : "";
			BasicFieldValidation.throwIfLengthExceedsLimit(value, MAX_VALUE_LENGTH);
		}

		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(11)]
		public override void validate(object obj)
		{
			validate((string)obj);
		}

		internal sealed partial class BlockingNoticeSearchTag : SearchTag
		{
			internal BlockingNoticeSearchTag(string tag, SearchTokenizer tokenizer, int priority, string displayName, bool includeInTextSearch)
				: base(tag, tokenizer, priority, displayName, includeInTextSearch)
			{
			}

			/// <summary>
			/// The display name comes from UsersAndGroups by KEY on every call.
			/// </summary>
			[LineNumberTable(30)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override string getDisplayName()
			{
				return UsersAndGroups.getFieldDisplayName(FieldUserBlockingNotice.KEY);
			}
		}
	}
}
