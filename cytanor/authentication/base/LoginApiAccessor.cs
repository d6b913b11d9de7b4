/*
 * Holds a replaceable process-wide LoginApiAccessor and the authentication message bundle, both
 * set by the static initializer. setInstance swaps the instance, and createUserAccount hands
 * account creation to UserManager with empty user data.
 */
using System.Runtime.CompilerServices;
using cytanor.classloader;
using cytanor.usersandgroups.api.user;
using ikvm.@internal;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace cytanor.authentication.@base
{
	[SourceFile("SourceFile")]
	public class LoginApiAccessor : Object
	{
		/// <summary>
		/// Messages from the authentication bundle, exposed through the I18N property.
		/// </summary>
		internal static I18nMessages i18nMessages;

		/// <summary>
		/// Set by the static initializer, and setInstance rejects null, so getInstance never
		/// returns null.
		/// </summary>
		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})]
		private static LoginApiAccessor instance;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static I18nMessages I18N
		{
			[HideFromJava]
			get
			{
				return i18nMessages;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[]
		{
			"java.lang.IllegalArgumentException"
		})]
		[LineNumberTable(69)]
		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nullable;"
		})]
		public virtual UserAccount createUserAccount([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] UserAccountType accountType, [DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] LoginSettings settings)
		{
			// Each call passes a new, empty MutableUserData; exceptions from UserManager, such as
			// IllegalArgumentException, reach the caller.
			return UserManager.getInstance().createUserAccount(accountType, new MutableUserData(), settings);
		}

		[LineNumberTable(45)]
		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})]
		public static LoginApiAccessor getInstance()
		{
			return LoginApiAccessor.instance;
		}

		[SpecialName]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void EnsureStaticInit()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			129,
			130,
			104,
			103
		})]
		internal static void setInstance([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] LoginApiAccessor accessor)
		{
			// A null argument throws before the assignment, so the previous instance stays in
			// place.
			Objects.requireNonNull(accessor);
			LoginApiAccessor.instance = accessor;
		}

		[LineNumberTable(78)]
		public virtual bool isAddSignUpMode()
		{
			// The base accessor never reports sign-up mode; the method is virtual, so subclasses
			// may change this.
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			134,
			130,
			137
		})]
		internal LoginApiAccessor()
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			136,
			130,
			181
		})]
		static LoginApiAccessor()
		{
			// The bundle is loaded before the default instance is created.
			LoginApiAccessor.i18nMessages = new I18nMessages("cytanor.authentication.i18n.Authentication", ClassLiteral<LoginApiAccessor>.Value);
			LoginApiAccessor.instance = new LoginApiAccessor();
		}
	}
}
