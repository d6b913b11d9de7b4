/*
 * Holds one validation result: a kind from the nested Type, a message text and an optional setting
 * key, all set by a constructor and then only read through getters. The ConfigKey constructor
 * hands off to the string-key constructor, so both paths store the same three fields. Type is
 * built on java.lang.Enum, and its static constructor creates all eight constants before any of
 * them can be read. Code reaches those constants through the static properties, values() or
 * valueOf, and __Enum gives the same eight kinds as plain .NET enum numbers.
 */
using System;

namespace cytanor.config.structure.model
{
	/// <summary>
	/// A message produced while validating a setting, with a kind that tells the screen how to
	/// react (for example a confirm, a restart prompt or a warning).
	/// </summary>
	[global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
	[global::cytanor.annotations.JsonDataAttribute(new object[] { (byte)64, "Lcom/solrivik/annotations/JsonData;" })]
	public class ConfigValidationMsg : global::java.lang.Object
	{
		// Type, msg and key are all assigned once in the constructor and never changed afterwards.
		[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)18)]
		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		private global::cytanor.config.structure.model.ConfigValidationMsg.Type type;

		// The text is stored and returned unchanged, with no trimming or formatting, and it is
		// never rebuilt from the key or the type.
		[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)18)]
		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		private string msg;

		// Optional key of the setting the message refers to; null means it applies to no
		// particular setting.
		[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)18)]
		private string key;

		// Stores the three arguments exactly as given and checks none of them, so a null type or
		// msg is kept despite the annotations and comes back later from getType or getMsg.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 122, 130, 105, 104, 104, 104 })]
		public ConfigValidationMsg([global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::cytanor.config.structure.model.ConfigValidationMsg.Type type, [global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] string msg, [global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })] string key)
		{
			this.type = type;
			this.msg = msg;
			this.key = key;
		}

		// Convenience form that stores only the ConfigKey's string key, so a null key object
		// throws here, before any field is set.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 124, 66, 113 })]
		public ConfigValidationMsg([global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::cytanor.config.structure.model.ConfigValidationMsg.Type type, [global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] string msg, [global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::cytanor.config.ConfigKey key) : this(type, msg, key.getKey())
		{
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(95)]
		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public virtual string getMsg()
		{
			return msg;
		}

		// Returns the instance passed to the constructor, which is one of the eight shared
		// constants unless null was given, so callers can compare it by reference with
		// Type.Warning and the other constants.
		[global::IKVM.Attributes.LineNumberTableAttribute(105)]
		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public virtual global::cytanor.config.structure.model.ConfigValidationMsg.Type getType()
		{
			return type;
		}

		// With the ConfigKey constructor, this returns the string that key.getKey() gave at
		// construction time; the ConfigKey object itself is not kept, so this class does not call
		// it again.
		[global::IKVM.Attributes.LineNumberTableAttribute(115)]
		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
		public virtual string getKey()
		{
			return key;
		}

		// Message kinds. Ordinals follow declaration order from Confirmation = 0 to Reload = 7,
		// and __Enum mirrors them.
		[Serializable]
		[global::IKVM.Attributes.InnerClassAttribute(null, (global::IKVM.Attributes.Modifiers)16409)]
		[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lcom/solrivik/config/structure/model/ConfigValidationMsg$Type;>;")]
		[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)16433)]
		public sealed class Type : global::java.lang.Enum
		{
			/// <summary>
			/// These lower-case fields hold the constants, and the capitalized properties further
			/// down return them. The static constructor assigns each field before any static member
			/// of Type can be used, so code that reads them through the type never sees null.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)16409)]
			internal static global::cytanor.config.structure.model.ConfigValidationMsg.Type confirmation;

			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)16409)]
			internal static global::cytanor.config.structure.model.ConfigValidationMsg.Type restart;

			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)16409)]
			internal static global::cytanor.config.structure.model.ConfigValidationMsg.Type askRestart;

			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)16409)]
			internal static global::cytanor.config.structure.model.ConfigValidationMsg.Type valid;

			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)16409)]
			internal static global::cytanor.config.structure.model.ConfigValidationMsg.Type invalid;

			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)16409)]
			internal static global::cytanor.config.structure.model.ConfigValidationMsg.Type warning;

			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)16409)]
			internal static global::cytanor.config.structure.model.ConfigValidationMsg.Type popup;

			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)16409)]
			internal static global::cytanor.config.structure.model.ConfigValidationMsg.Type reload;

			/// <summary>
			/// Master copy of all constants; values() hands out a clone so callers cannot reorder
			/// or replace it.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)4122)]
			private static global::cytanor.config.structure.model.ConfigValidationMsg.Type[] allValues;

			/// <summary>
			/// The body is empty. Calling it is still a reference to a static member, and in C#
			/// that makes the static constructor run first, so a call forces all eight constants
			/// and allValues to exist.
			/// </summary>
			[global::System.Runtime.CompilerServices.SpecialName]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public static void triggerStaticInit()
			{
			}

			/// <summary>
			/// Only the static initializer creates instances, so each kind exists exactly once and
			/// can be compared by reference.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.SignatureAttribute("()V")]
			[global::IKVM.Attributes.LineNumberTableAttribute(18)]
			private Type(string str, int i) : base(str, i)
			{
				global::System.GC.KeepAlive(this);
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(18)]
			public static global::cytanor.config.structure.model.ConfigValidationMsg.Type[] values()
			{
				// The clone is shallow: it is a new array that holds the same constant objects.
				// Writing into the returned array leaves allValues unchanged, while values()[0] is
				// still the very object that Confirmation returns.
				return (global::cytanor.config.structure.model.ConfigValidationMsg.Type[])allValues.Clone();
			}

			/// <summary>
			/// Matches the constant name exactly as declared ("AskRestart", not "askRestart"); an
			/// unknown name throws.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(18)]
			public static global::cytanor.config.structure.model.ConfigValidationMsg.Type valueOf(string name)
			{
				// The lookup searches this type's constants by name, so valueOf("Warning") returns
				// the same instance as the Warning property, while "warning" or "Warn" throws. A
				// null name also throws, as java.lang.Enum.valueOf does.
				return (global::cytanor.config.structure.model.ConfigValidationMsg.Type)(object)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::cytanor.config.structure.model.ConfigValidationMsg.Type>.Value, name);
			}

			/// <summary>
			/// Ordinals must stay equal to the numbers in __Enum. Appending a kind needs a new
			/// ordinal, an entry in allValues and an __Enum member; inserting one in the middle
			/// shifts every later ordinal.
			/// </summary>
			[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 137, 130, 241, 69, 241, 69, 241, 69, 241, 69, 241, 69, 177, 177, 241, 29 })]
			static Type()
			{
				// The first argument is the name that valueOf matches and that name() and
				// toString() report, and the second is the ordinal. For example, Invalid gets the
				// name "Invalid" and ordinal 4, which equals __Enum.Invalid.
				confirmation = new global::cytanor.config.structure.model.ConfigValidationMsg.Type("Confirmation", 0);
				restart = new global::cytanor.config.structure.model.ConfigValidationMsg.Type("Restart", 1);
				askRestart = new global::cytanor.config.structure.model.ConfigValidationMsg.Type("AskRestart", 2);
				valid = new global::cytanor.config.structure.model.ConfigValidationMsg.Type("Valid", 3);
				invalid = new global::cytanor.config.structure.model.ConfigValidationMsg.Type("Invalid", 4);
				warning = new global::cytanor.config.structure.model.ConfigValidationMsg.Type("Warning", 5);
				popup = new global::cytanor.config.structure.model.ConfigValidationMsg.Type("Popup", 6);
				// Reload is the last constant, with ordinal 7, so values() returns an array of
				// length 8 whose last element is Reload.
				reload = new global::cytanor.config.structure.model.ConfigValidationMsg.Type("Reload", 7);
				// Array order gives the order values() returns, and it matches the ordinals.
				allValues = new global::cytanor.config.structure.model.ConfigValidationMsg.Type[] { confirmation, restart, askRestart, valid, invalid, warning, popup, reload };
			}

			/// <summary>
			/// Each property returns the same stored instance on every call, so Type.Confirmation
			/// == Type.Confirmation holds by reference. The getters add no logic beyond reading the
			/// field.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)16409)]
			public static global::cytanor.config.structure.model.ConfigValidationMsg.Type Confirmation
			{
				[global::IKVM.Attributes.HideFromJavaAttribute]
				get
				{
					return confirmation;
				}
			}

			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)16409)]
			public static global::cytanor.config.structure.model.ConfigValidationMsg.Type Restart
			{
				[global::IKVM.Attributes.HideFromJavaAttribute]
				get
				{
					return restart;
				}
			}

			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)16409)]
			public static global::cytanor.config.structure.model.ConfigValidationMsg.Type AskRestart
			{
				[global::IKVM.Attributes.HideFromJavaAttribute]
				get
				{
					return askRestart;
				}
			}

			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)16409)]
			public static global::cytanor.config.structure.model.ConfigValidationMsg.Type Valid
			{
				[global::IKVM.Attributes.HideFromJavaAttribute]
				get
				{
					return valid;
				}
			}

			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)16409)]
			public static global::cytanor.config.structure.model.ConfigValidationMsg.Type Invalid
			{
				[global::IKVM.Attributes.HideFromJavaAttribute]
				get
				{
					return invalid;
				}
			}

			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)16409)]
			public static global::cytanor.config.structure.model.ConfigValidationMsg.Type Warning
			{
				[global::IKVM.Attributes.HideFromJavaAttribute]
				get
				{
					return warning;
				}
			}

			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)16409)]
			public static global::cytanor.config.structure.model.ConfigValidationMsg.Type Popup
			{
				[global::IKVM.Attributes.HideFromJavaAttribute]
				get
				{
					return popup;
				}
			}

			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)16409)]
			public static global::cytanor.config.structure.model.ConfigValidationMsg.Type Reload
			{
				[global::IKVM.Attributes.HideFromJavaAttribute]
				get
				{
					return reload;
				}
			}

			/// <summary>
			/// Numeric mirror for .NET callers; each value must equal the matching ordinal above.
			/// </summary>
			[Serializable]
			[global::IKVM.Attributes.HideFromJavaAttribute]
			public enum __Enum
			{
				/// <summary>
				/// To map an __Enum value to its constant, index values() with it:
				/// values()[(int)__Enum.Popup] is values()[6], which is the Popup instance. This
				/// works only while these numbers, the ordinals and the order of allValues all stay
				/// the same.
				/// </summary>
				Confirmation = 0,
				Restart = 1,
				AskRestart = 2,
				Valid = 3,
				Invalid = 4,
				Warning = 5,
				Popup = 6,
				Reload = 7
			}
		}
	}
}
