/*
 * Defines what a help provider must supply: the path and resolved URL of its help set, its package
 * folder, a priority, and whether a given page is visible. Providers are Comparable so they can be
 * sorted. The nested ConfigMode class has exactly three fixed instances. ConfigMode.getCurrent
 * chooses one of them from the current user's stored view configuration.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.lib.json;
using cytanor.usersandgroups;
using cytanor.usersandgroups.api.user;
using ikvm.@internal;
using IKVM.Attributes;
using java.lang;
using java.net;
using java.util;

namespace cytanor.plugin.help
{
	[Signature("Ljava/lang/Object;Ljava/lang/Comparable<Lcom/solrivik/plugin/help/HelpProvider;>;")]
	[Implements(new string[] {"java.lang.Comparable"})]
	[SourceFile("HelpProvider.java")]
	public interface HelpProvider : Comparable
	{
		// May return null, so callers must check before opening the help set.
		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nullable;"
		})]
		URL getHelpSet();

		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})]
		string getHelpSetPath();

		bool isVisible([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] HelpPage helpPage);

		// HelpProviderImpl sorts by this value, so lower numbers come first.
		int getPriority();

		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})]
		string getHelpPackage();

		[Serializable]
		[Signature("Ljava/lang/Enum<Lcom/solrivik/plugin/help/HelpProvider$ConfigMode;>;")]
		[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
		[InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public sealed class ConfigMode : java.lang.Enum
		{
			[Serializable]
			[HideFromJava]
			public enum __Enum
			{
				NoConfig,
				Normal,
				Advanced
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static ConfigMode noConfig;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static ConfigMode normal;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static ConfigMode advanced;

			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			private static ConfigMode[] enumValues;

			[LineNumberTable(new byte[]
			{
				159, 133, 162, 108, 100, 135, 114, 100, 135, 159,
				2
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static ConfigMode getCurrent()
			{
				// If no user account is current, configuration is treated as unavailable.
				UserAccount currentUserAccount = UserManager.getInstance().getCurrentUserAccount();
				if (currentUserAccount == null)
				{
					return ConfigMode.noConfig;
				}
				// A stored value that is not a string makes this cast throw InvalidCastException.
				string config = (string)currentUserAccount.getValue(UsersAndGroups.USERFIELD_CONFIG_VIEWCONFIG);
				// An account with no stored view configuration falls back to Normal rather than
				// NoConfig.
				if (config == null)
				{
					return ConfigMode.normal;
				}
				// The stored JSON is parsed into ConfigViewConfig, and its isAdvanced flag alone
				// selects Advanced or Normal.
				ConfigViewConfig viewConfig = (ConfigViewConfig)new Json().fromJson(config, ClassLiteral<ConfigViewConfig>.Value, new HashMap());
				return viewConfig.isAdvanced() ? ConfigMode.advanced : ConfigMode.normal;
			}

			[Signature("()V")]
			[LineNumberTable(25)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private ConfigMode(string str, int i) : base(str, i)
			{
				GC.KeepAlive(this);
			}

			[LineNumberTable(25)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static ConfigMode[] values()
			{
				// Returns a copy, so callers cannot reorder or replace entries in the shared
				// array.
				return (ConfigMode[])ConfigMode.enumValues.Clone();
			}

			[LineNumberTable(25)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static ConfigMode valueOf(string text)
			{
				// Matches names exactly, so "Normal" works but "normal" makes Enum.valueOf throw
				// IllegalArgumentException.
				return (ConfigMode)java.lang.Enum.valueOf(ClassLiteral<ConfigMode>.Value, text);
			}

			[LineNumberTable(new byte[]
			{
				159, 136, 162, 145, 145, 241, 58
			})]
			static ConfigMode()
			{
				// Ordinals 0, 1 and 2 follow this order, which matches the order of __Enum and of
				// enumValues.
				ConfigMode.noConfig = new ConfigMode("NoConfig", 0);
				ConfigMode.normal = new ConfigMode("Normal", 1);
				ConfigMode.advanced = new ConfigMode("Advanced", 2);
				ConfigMode.enumValues = new ConfigMode[]
				{
					ConfigMode.noConfig,
					ConfigMode.normal,
					ConfigMode.advanced
				};
			}

			/// <summary>
			/// These properties return the same instances as the static fields, so reference
			/// comparison works across both.
			/// </summary>
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static ConfigMode NoConfig
			{
				[HideFromJava]
				get
				{
					return ConfigMode.noConfig;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static ConfigMode Normal
			{
				[HideFromJava]
				get
				{
					return ConfigMode.normal;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static ConfigMode Advanced
			{
				[HideFromJava]
				get
				{
					return ConfigMode.advanced;
				}
			}
		}
	}
}
