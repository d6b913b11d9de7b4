/*
 * Records one rule tied to a configuration condition: which Action to apply, the key of the
 * property it targets, the ConfigCondition that governs it, and a value string. Instances are
 * built fully in a constructor and exposed only through getters, so nothing here can change them
 * afterwards. The nested Action type is a fixed set of three enum-style instances created once in
 * its static constructor. A plain __Enum mirror carries numbers that match their ordinals.
 */
using System;

namespace cytanor.config.structure.model
{
	[global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
	[global::cytanor.annotations.JsonDataAttribute(new object[] { (byte)64, "Lcom/solrivik/annotations/JsonData;" })]
	public class ConfigConditionAction : global::java.lang.Object
	{
		// One of Action.Enable, Visible or SetValue; a null is not rejected.
		private global::cytanor.config.structure.model.ConfigConditionAction.Action action;

		// Key of the targeted property, taken from the propertyKey constructor argument.
		private string key;

		private global::cytanor.config.structure.model.ConfigCondition condition;

		// Differs from key only when the four-argument constructor is given a different string.
		private string value;

		[global::IKVM.Attributes.LineNumberTableAttribute(86)]
		public virtual global::cytanor.config.structure.model.ConfigCondition getCondition()
		{
			return condition;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(70)]
		public virtual string getKey()
		{
			return key;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 130, 130, 105, 104, 104, 104, 105 })]
		public ConfigConditionAction(global::cytanor.config.structure.model.ConfigConditionAction.Action action, string propertyKey, global::cytanor.config.structure.model.ConfigCondition condition, string value)
		{
			// Arguments are stored exactly as given, with no null checks.
			this.action = action;
			key = propertyKey;
			this.condition = condition;
			this.value = value;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(62)]
		public virtual global::cytanor.config.structure.model.ConfigConditionAction.Action getAction()
		{
			return action;
		}

		// Reuses the property key as the value, so new ConfigConditionAction(Action.SetValue,
		// "mode", c) reports "mode" from both getKey() and getValue().
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 133, 162, 109 })]
		public ConfigConditionAction(global::cytanor.config.structure.model.ConfigConditionAction.Action action, string propertyKey, global::cytanor.config.structure.model.ConfigCondition condition) : this(action, propertyKey, condition, propertyKey)
		{
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(78)]
		public virtual string getValue()
		{
			return value;
		}

		// Enum-style type with a private constructor, so its only instances are the three created
		// in the static constructor, and comparing them by reference is meaningful.
		[Serializable]
		[global::IKVM.Attributes.InnerClassAttribute(null, (global::IKVM.Attributes.Modifiers)16409)]
		[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lcom/solrivik/config/structure/model/ConfigConditionAction$Action;>;")]
		[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)16433)]
		public sealed class Action : global::java.lang.Enum
		{
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)16409)]
			internal static global::cytanor.config.structure.model.ConfigConditionAction.Action enable;

			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)16409)]
			internal static global::cytanor.config.structure.model.ConfigConditionAction.Action visible;

			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)16409)]
			internal static global::cytanor.config.structure.model.ConfigConditionAction.Action setValue;

			/// <summary>
			/// Backing array in declaration order; it stays private so callers only ever see copies
			/// returned by values().
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)4122)]
			private static global::cytanor.config.structure.model.ConfigConditionAction.Action[] allValues;

			[global::System.Runtime.CompilerServices.SpecialName]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public static void triggerStaticInit()
			{
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(22)]
			public static global::cytanor.config.structure.model.ConfigConditionAction.Action[] values()
			{
				// Clones the array so a caller that writes into the returned array cannot alter
				// the shared list or the results of later values() calls.
				return (global::cytanor.config.structure.model.ConfigConditionAction.Action[])allValues.Clone();
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.SignatureAttribute("()V")]
			[global::IKVM.Attributes.LineNumberTableAttribute(22)]
			private Action(string str, int i) : base(str, i)
			{
				global::System.GC.KeepAlive(this);
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(22)]
			public static global::cytanor.config.structure.model.ConfigConditionAction.Action valueOf(string name)
			{
				// Looks the name up through the Java enum machinery, matching the exact constant
				// name: "SetValue" resolves, but "setValue" or "SETVALUE" does not. An unknown
				// name throws IllegalArgumentException.
				return (global::cytanor.config.structure.model.ConfigConditionAction.Action)(object)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::cytanor.config.structure.model.ConfigConditionAction.Action>.Value, name);
			}

			[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 136, 66, 145, 145, 241, 58 })]
			static Action()
			{
				// Ordinals follow creation order: Enable 0, Visible 1, SetValue 2, which matches
				// __Enum below.
				enable = new global::cytanor.config.structure.model.ConfigConditionAction.Action("Enable", 0);
				visible = new global::cytanor.config.structure.model.ConfigConditionAction.Action("Visible", 1);
				setValue = new global::cytanor.config.structure.model.ConfigConditionAction.Action("SetValue", 2);
				// Built after all three instances exist, so values() returns them in ordinal
				// order.
				allValues = new global::cytanor.config.structure.model.ConfigConditionAction.Action[] { enable, visible, setValue };
			}

			/// <summary>
			/// These properties return the same instances held in the internal static fields.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)16409)]
			public static global::cytanor.config.structure.model.ConfigConditionAction.Action Enable
			{
				[global::IKVM.Attributes.HideFromJavaAttribute]
				get
				{
					return enable;
				}
			}

			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)16409)]
			public static global::cytanor.config.structure.model.ConfigConditionAction.Action Visible
			{
				[global::IKVM.Attributes.HideFromJavaAttribute]
				get
				{
					return visible;
				}
			}

			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)16409)]
			public static global::cytanor.config.structure.model.ConfigConditionAction.Action SetValue
			{
				[global::IKVM.Attributes.HideFromJavaAttribute]
				get
				{
					return setValue;
				}
			}

			/// <summary>
			/// Numeric mirror of the three instances; if constants are added, its values must stay
			/// in step with the ordinals assigned in the static constructor.
			/// </summary>
			[Serializable]
			[global::IKVM.Attributes.HideFromJavaAttribute]
			public enum __Enum
			{
				Enable = 0,
				Visible = 1,
				SetValue = 2
			}
		}
	}
}
