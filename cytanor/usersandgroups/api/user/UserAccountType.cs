/*
 * Defines the three user account kinds as a closed set of Java-style enum constants and turns each
 * one into localized labels. The static initializer builds Administrator, Guest and Standard with
 * ordinals 0, 1 and 2 and stores them in VALUES, which values() and valueOf read. All label
 * lookups use the same ConfigStructure message bundle, with keys built from "useraccounttype."
 * plus the constant name. getCreateLabel falls back to getDisplayName for any type other than
 * Standard.
 */
using System;
using System.Runtime.CompilerServices;

namespace cytanor.usersandgroups.api.user {

	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Super)]
	[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lcom/solrivik/usersandgroups/api/user/UserAccountType;>;")]
	[global::System.Serializable]
	public sealed class UserAccountType : global::java.lang.Enum
	{
		
		/// <summary>
		/// Backing field for Administrator; it is assigned once in the static initializer and read
		/// through the public property below.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::cytanor.usersandgroups.api.user.UserAccountType administrator;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::cytanor.usersandgroups.api.user.UserAccountType guest;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::cytanor.usersandgroups.api.user.UserAccountType standard;
		
		/// <summary>
		/// Holds the constants in ordinal order; it stays private, so callers only ever get the
		/// copy that values() returns.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static readonly global::cytanor.usersandgroups.api.user.UserAccountType[] VALUES;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::cytanor.usersandgroups.api.user.UserAccountType Administrator
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return administrator;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::cytanor.usersandgroups.api.user.UserAccountType Guest
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return guest;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::cytanor.usersandgroups.api.user.UserAccountType Standard
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return standard;
			}
		}
		
		/// <summary>
		/// Looks up the constant by its exact declared name through the Java Enum machinery, so
		/// "Guest" matches while "guest" or an unknown name throws IllegalArgumentException instead
		/// of returning null.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(11)]
		public static global::cytanor.usersandgroups.api.user.UserAccountType valueOf(string name)
		{
			return (global::cytanor.usersandgroups.api.user.UserAccountType) global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::cytanor.usersandgroups.api.user.UserAccountType>.Value, name);
		}
		
		/// <summary>
		/// Only the static initializer calls this, passing the constant name and its ordinal to the
		/// Enum base, so no instances exist beyond the three constants.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.SignatureAttribute("()V")]
		[global::IKVM.Attributes.LineNumberTable(12)]
		private UserAccountType(string str, int i) : base(str, i)
		{
			global::System.GC.KeepAlive(this);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 136, 66, 127, 28, 105, 118, 109, 159, 3 })]
		public string getDisplayName()
		{
			// Builds a key such as "useraccounttype.Guest" and resolves it from the
			// ConfigStructure bundle; a new message lookup object is created on every call.
			string text = new global::cytanor.classloader.I18nMessages("com/solrivik/usersandgroups/structure/i18n/ConfigStructure", global::ikvm.@internal.ClassLiteral<global::cytanor.usersandgroups.api.user.UserAccountType>.Value).getMsg(new global::java.lang.StringBuilder().append("useraccounttype.").append(this.name()).toString(), new object[0]);
			// Only Standard gets a prefix: the product title from the ApplicationDescription
			// plugin followed by a space, so title T and message M give "T M".
			if (this == Standard)
			{
				global::cytanor.plugin.ApplicationDescription applicationDescription = (global::cytanor.plugin.ApplicationDescription) global::cytanor.plugin.ServerPluginManager.getInstance().getSingleInstance(global::ikvm.@internal.ClassLiteral<global::cytanor.plugin.ApplicationDescription>.Value);
				string productTitle = applicationDescription.getRemoteGuiInformation().getProductTitle();
				text = new global::java.lang.StringBuilder().append(productTitle).append(" ").append(text).toString();
			}
			return text;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(11)]
		public static global::cytanor.usersandgroups.api.user.UserAccountType[] values()
		{
			// Returns a clone so a caller that changes the array cannot alter VALUES or the order
			// that other callers see.
			return (global::cytanor.usersandgroups.api.user.UserAccountType[]) global::cytanor.usersandgroups.api.user.UserAccountType.VALUES.Clone();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 133, 162, 105, 159, 40 })]
		public string getCreateLabel()
		{
			// Standard reads its own ".createlabel" key, which carries no product-title prefix;
			// Administrator and Guest reuse their display names unchanged.
			if (this == Standard)
			{
				return new global::cytanor.classloader.I18nMessages("com/solrivik/usersandgroups/structure/i18n/ConfigStructure", global::ikvm.@internal.ClassLiteral<global::cytanor.usersandgroups.api.user.UserAccountType>.Value).getMsg(new global::java.lang.StringBuilder().append("useraccounttype.").append(this.name()).append(".createlabel").toString(), new object[0]);
			}
			return getDisplayName();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 130, 162, 113, 159, 40 })]
		public string getDescription()
		{
			// Only Administrator and Guest have a ".description" message; Standard yields null, so
			// callers must handle a missing description.
			if (this == Administrator || this == Guest)
			{
				return new global::cytanor.classloader.I18nMessages("com/solrivik/usersandgroups/structure/i18n/ConfigStructure", global::ikvm.@internal.ClassLiteral<global::cytanor.usersandgroups.api.user.UserAccountType>.Value).getMsg(new global::java.lang.StringBuilder().append("useraccounttype.").append(this.name()).append(".description").toString(), new object[0]);
			}
			else
			{
				return null;
			}
		}
		
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 138, 66, 255, 18, 59 })]
		static UserAccountType()
		{
			// The order here fixes the ordinals 0, 1, 2 and the order of values(), and the names
			// passed become name(), from which every message key is built.
			administrator = new global::cytanor.usersandgroups.api.user.UserAccountType("Administrator", 0);
			guest = new global::cytanor.usersandgroups.api.user.UserAccountType("Guest", 1);
			standard = new global::cytanor.usersandgroups.api.user.UserAccountType("Standard", 2);
			VALUES = new global::cytanor.usersandgroups.api.user.UserAccountType[] { administrator, guest, standard };
		}
		
		/// <summary>
		/// Lists the same three constants in the same order as the ordinals above, as a plain .NET
		/// enum.
		/// </summary>
		[global::System.Serializable]
		[global::IKVM.Attributes.HideFromJava]
		public enum __Enum
		{
			Administrator,
			Guest,
			Standard
		}
	}
}
