/*
 * Defines the email user field: its search tag, its tokenizer and its value checks. Values are
 * limited to 100 characters and must pass the EmailAddressUtils checks. validate rejects a null
 * value, while getValidOrDefaultValue maps null to an empty string. Search tokens come from an
 * EmailAddressTokenizer wrapped in EmailSearchTokenizer, which routes each call through tokenize.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using cytanor.id;
using cytanor.mail;
using cytanor.search;
using cytanor.search.tokenizers;
using IKVM.Attributes;

namespace cytanor.usersandgroups.api.user.fields
{
	[Signature("Lcom/solrivik/usersandgroups/api/UserField<Ljava/lang/String;>;")]
	[SourceFile("SourceFile")]
	public partial class FieldEmail : UserField
	{
		public const string KEY = "email";

		private const int VALUE_LENGTH_LIMIT = 100;

		[LineNumberTable(new byte[] { 159, 135, 98, 115 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FieldEmail() : base(createSearchTag(), "")
		{
		}

		[LineNumberTable(36)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static SearchTag createSearchTag()
		{
			return new EmailSearchTag(KEY, createSearchTokenizer(), 1000, KEY, true);
		}

		/// <summary>
		/// Passes the tokenizer result through unchanged, except that an empty result in mode 3
		/// becomes a one-element set holding null. This way callers in that mode never receive an
		/// empty set.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 130, 130, 106, 109, 138 })]
		private static global::java.util.Set tokenize(EmailAddressTokenizer tokenizer, object value, int mode)
		{
			global::java.util.Set tokens = tokenizer.tokens(value, mode);
			if (tokens.isEmpty() && mode == 3)
			{
				return global::java.util.Collections.singleton(null);
			}
			return tokens;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 130, 66, 103 })]
		private static SearchTokenizer createSearchTokenizer()
		{
			EmailAddressTokenizer tokenizer = new EmailAddressTokenizer();
			return new EmailSearchTokenizer(tokenizer);
		}

		/// <summary>
		/// Null short-circuits to an empty string before EmailAddressUtils is reached. Every other
		/// value goes to EmailAddressUtils with the 100-character limit and the entry id, which may
		/// be null.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 127, 162, 100, 135 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getValidOrDefaultValue(string value, [global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })] GUID entryID)
		{
			if (value == null)
			{
				return "";
			}
			return EmailAddressUtils.getValidOrDefaultValue(this, value, VALUE_LENGTH_LIMIT, entryID);
		}

		/// <summary>
		/// Checks run in order: base rules, then null, then length, then the email address check.
		/// This order means the length and address checks never see null, and the first failing
		/// check throws.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 124, 130, 104, 103, 105, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void validate(string value)
		{
			base.validate(value);
			BasicFieldValidation.throwIfNull(value);
			BasicFieldValidation.throwIfLengthExceedsLimit(value, VALUE_LENGTH_LIMIT);
			EmailAddressUtils.throwIfContainsInvalidEmailAddresses(value);
		}

		/// <summary>
		/// The object overloads cast to string and forward to the typed methods, so a non-string
		/// argument throws InvalidCastException.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(20)]
		public override void validate(object obj)
		{
			validate((string)obj);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(20)]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object getValidOrDefaultValue(object obj, [global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })] GUID guid)
		{
			return getValidOrDefaultValue((string)obj, guid);
		}

		internal sealed partial class EmailSearchTag : SearchTag
		{
			internal EmailSearchTag(string tag, SearchTokenizer tokenizer, int priority, string displayName, bool includeInTextSearch)
				: base(tag, tokenizer, priority, displayName, includeInTextSearch)
			{
			}

			/// <summary>
			/// Answers with the field display name that UsersAndGroups looks up for KEY on each
			/// call.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(39)]
			public override string getDisplayName()
			{
				return UsersAndGroups.getFieldDisplayName(FieldEmail.KEY);
			}
		}

		/// <summary>
		/// Holds one EmailAddressTokenizer for the tag's lifetime and hands each tokens call to
		/// FieldEmail.tokenize.
		/// </summary>
		[SourceFile("SourceFile")]
		private sealed class EmailSearchTokenizer : SearchTokenizer
		{
			private readonly EmailAddressTokenizer emailTokenizer;

			internal EmailSearchTokenizer(EmailAddressTokenizer tokenizer)
			{
				emailTokenizer = tokenizer;
			}

			public global::java.util.Set tokens(object value, int mode)
			{
				return FieldEmail.tokenize(emailTokenizer, value, mode);
			}

		}
	}
}
