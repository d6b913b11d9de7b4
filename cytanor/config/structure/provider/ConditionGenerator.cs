/*
 * Builds configuration conditions and the actions attached to them through a fluent chain.
 * createCondition returns a ConditionBuilderEmpty, whose property(key) returns a
 * ConditionBuilderLeft; an operator on that (contains, equals, gt, lt) returns a
 * ConditionBuilderNeedsRight, and its value(x) produces a ConfigCondition with the operands [key,
 * value]. ConditionBuilderEmpty also combines existing conditions with and, or and not. The action
 * factories pair a condition with an action kind, a key and an optional value in a
 * ConfigConditionAction. Every ConfigKey overload reduces to its string key through getKey.
 */
using System.Runtime.CompilerServices;
using cytanor.config.structure.model;
using IKVM.Attributes;
using java.lang;

namespace cytanor.config.structure.provider
{
	[SourceFile("SourceFile")]
	public class ConditionGenerator : Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConditionGenerator()
		{
		}

		/// <summary>
		/// ConditionBuilderEmpty has no fields, so the returned builder can start any number of
		/// independent conditions.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ConditionBuilderEmpty createCondition()
		{
			return new ConditionBuilderEmpty();
		}

		/// <summary>
		/// Enable and Visible actions always pass a null value; only the SetValue overloads supply
		/// one.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ConfigConditionAction enableActionFor(ConfigCondition c, ConfigKey propKey)
		{
			return conditionActionFor(c, propKey, ConfigConditionAction.Action.Enable, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ConfigConditionAction enableActionFor(ConfigCondition c, string propKey)
		{
			return conditionActionFor(c, propKey, ConfigConditionAction.Action.Enable, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ConfigConditionAction setValueActionFor(ConfigCondition c, string propKey, string value)
		{
			return conditionActionFor(c, propKey, ConfigConditionAction.Action.SetValue, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ConfigConditionAction visibleActionFor(ConfigCondition c, string propKey)
		{
			return conditionActionFor(c, propKey, ConfigConditionAction.Action.Visible, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ConfigConditionAction setValueActionFor(ConfigCondition c, ConfigKey propKey, string value)
		{
			return conditionActionFor(c, propKey, ConfigConditionAction.Action.SetValue, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ConfigConditionAction visibleActionFor(ConfigCondition c, ConfigKey propKey)
		{
			return conditionActionFor(c, propKey, ConfigConditionAction.Action.Visible, null);
		}

		/// <summary>
		/// propKey must be non-null here, because getKey is called before the null checks in the
		/// string overload run.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ConfigConditionAction conditionActionFor(ConfigCondition c, ConfigKey propKey, ConfigConditionAction.Action a, string value)
		{
			return conditionActionFor(c, propKey.getKey(), a, value);
		}

		/// <summary>
		/// The value is not checked and may be null. For example, setValueActionFor(c, "k", "x")
		/// arrives here with Action.SetValue and builds an action holding a, "k", c and "x".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ConfigConditionAction conditionActionFor(ConfigCondition c, string propKey, ConfigConditionAction.Action a, string value)
		{
			if (c == null || propKey == null || a == null)
			{
				throw new IllegalArgumentException("null not allowed");
			}
			return new ConfigConditionAction(a, propKey, c, value);
		}

		/// <summary>
		/// Returns the shared constant, so every call yields the same instance.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ConfigCondition alwaysFalse()
		{
			return ConfigCondition.FALSE;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ConfigCondition alwaysTrue()
		{
			return ConfigCondition.TRUE;
		}

		/// <summary>
		/// Holds only the key. Each operator method returns a new ConditionBuilderNeedsRight, so
		/// one left builder can branch into several comparisons on the same key.
		/// </summary>
		public class ConditionBuilderLeft : Object
		{
			private string key;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual ConditionBuilderNeedsRight contains()
			{
				return new ConditionBuilderNeedsRight(key, ConfigCondition.Operation.Contains, null);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual ConditionBuilderNeedsRight equals()
			{
				return new ConditionBuilderNeedsRight(key, ConfigCondition.Operation.Equals, null);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual ConditionBuilderNeedsRight gt()
			{
				return new ConditionBuilderNeedsRight(key, ConfigCondition.Operation.GT, null);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual ConditionBuilderNeedsRight lt()
			{
				return new ConditionBuilderNeedsRight(key, ConfigCondition.Operation.LT, null);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private ConditionBuilderLeft(string key)
			{
				this.key = key;
			}

			/// <summary>
			/// Package-level constructor that takes a AccessMarker marker, always passed as null, so
			/// ConditionBuilderEmpty can reach the private constructor.
			/// </summary>
			[Modifiers(Modifiers.Synthetic)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ConditionBuilderLeft(string key, AccessMarker marker)
				: this(key)
			{
			}
		}

		public class ConditionBuilderEmpty : Object
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual ConfigCondition and(params ConfigCondition[] args)
			{
				if (args == null || args.Length == 0)
				{
					throw new IllegalArgumentException("must contain at least one element");
				}
				if (args.Length == 1)
				{
					return args[0];
				}
				return new ConfigCondition(ConfigCondition.Operation.And, args);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual ConfigCondition not(ConfigCondition c)
			{
				if (c == null)
				{
					throw new IllegalArgumentException("null not allowed");
				}
				// The single operand is wrapped in an object array, which matches the
				// array-of-operands form the other nodes use.
				return new ConfigCondition(ConfigCondition.Operation.Not, new object[] { c });
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual ConfigCondition or(params ConfigCondition[] args)
			{
				if (args == null || args.Length == 0)
				{
					throw new IllegalArgumentException("must contain at least one element");
				}
				if (args.Length == 1)
				{
					return args[0];
				}
				return new ConfigCondition(ConfigCondition.Operation.Or, args);
			}

			/// <summary>
			/// The null check comes before getKey, so a null ConfigKey gives the same
			/// IllegalArgumentException as a null string.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual ConditionBuilderLeft property(ConfigKey key)
			{
				if (key == null)
				{
					throw new IllegalArgumentException("null not allowed");
				}
				return property(key.getKey());
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public ConditionBuilderEmpty()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual ConditionBuilderLeft property(string key)
			{
				if (key == null)
				{
					throw new IllegalArgumentException("null not allowed");
				}
				return new ConditionBuilderLeft(key, null);
			}
		}

		/// <summary>
		/// An empty type with no state. It only gives the internal constructors of the nested
		/// builders a signature distinct from their private ones.
		/// </summary>
		[SpecialName]
		[EnclosingMethod(null, null, null)]
		[InnerClass(null, Modifiers.Synthetic | Modifiers.Static)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Super)]
		internal class AccessMarker : Object
		{
		}

		/// <summary>
		/// The last step of the chain, holding the key and operator chosen by ConditionBuilderLeft
		/// until value supplies the right-hand operand.
		/// </summary>
		public class ConditionBuilderNeedsRight : Object
		{
			private ConfigCondition.Operation op;

			private string key;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual ConfigCondition value(object value)
			{
				// Non-string values are turned into text with String.valueOf, so 5 becomes "5",
				// true becomes "true", and null becomes "null". As a result, the right-hand
				// operand stored in the condition is always a string.
				if (!(value is string))
				{
					value = String.valueOf(value);
				}
				// The operand order is key first, then value, e.g. property("size").gt().value(3)
				// builds a GT node over ["size", "3"].
				return new ConfigCondition(op, new object[] { key, value });
			}

			[Modifiers(Modifiers.Synthetic)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ConditionBuilderNeedsRight(string key, ConfigCondition.Operation op, AccessMarker marker)
				: this(key, op)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private ConditionBuilderNeedsRight(string key, ConfigCondition.Operation op)
			{
				this.key = key;
				this.op = op;
			}
		}
	}
}
