/*
 * Gives one formula field its own view of the global, local and shared variable scopes. Each
 * ScopeMap layers a private override map over a parent map. Reads fall back to the parent, writes
 * and removals stay in the overrides, and a null entry hides a parent variable. On the first read
 * of a parent variable, the map caches a copy whose formula-field list leaves out the owning
 * field. It returns null when no other field uses that variable.
 */
using cytanor.report.formula.ast;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Versioning;

namespace cytanor.report.formula
{
	[SourceFile("SourceFile")]
	public class FormulaBindings : java.lang.Object, IVariableScopes
	{
		/// <summary>
		/// Overlay map keyed by variable name: override entries win over the parent scope, and a
		/// name mapped to null counts as removed.
		/// </summary>
		[Serializable]
		[InnerClass(null, Modifiers.Private)]
		internal class ScopeMap : VariableMap
		{
			[Signature("Ljava/util/Map<Ljava/lang/String;Lcom/solrivik/report/formula/ast/x;>;")]
			private Map overrides;

			[Modifiers(Modifiers.Final | Modifiers.Private)]
			private VariableMap parentScope;

			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal FormulaBindings owner;

			[LineNumberTable(new byte[]
			{
				159, 122, 162, 110, 111, 147, 115, 103, 104, 127,
				7, 131, 127, 1, 109, 111, 111, 105, 106, 117,
				148, 111, 131
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual VariableNode Lookup(object obj)
			{
				string key = (obj == null) ? null : java.lang.Object.instancehelper_toString(obj);
				// containsKey is used rather than get because a key present with a null value must
				// hide the parent entry instead of falling through to it.
				if (this.overrides.containsKey(key))
				{
					VariableNode result = (VariableNode)this.overrides.get(key);
					if (result == null)
					{
						return null;
					}
					return result;
				}
				else
				{
					// The parent lookup receives the stringified key, so any key object is matched
					// by its toString.
					VariableNode variable = (VariableNode)this.parentScope.get(key);
					if (variable == null)
					{
						return null;
					}
					ArrayList arrayList = variable.GetFormulaFields();
					// Variables used by no formula field, or only by this owner's field, are
					// reported as absent and not cached, so a later lookup asks the parent again.
					// For example, fields [own] give null, while fields [own, other] go on to be
					// copied.
					if (arrayList.size() == 0 || ((arrayList.size() == 1 && arrayList.get(0) == FormulaBindings.GetFormulaField(this.owner))))
					{
						return null;
					}
					// The copy keeps the type, name, array flag, scope, position, child evaluable
					// and value of the parent's variable. Changes made to the copy therefore do
					// not reach the parent scope.
					VariableNode result = new VariableNode(variable.getValueType(null), variable.getName(), variable.IsArray(), variable.getScope());
					result.setPosition(variable.getPosition());
					result.SetNodeEvaluable(variable.GetChildNode(null), null);
					result.SetNodeValue(variable.GetNodeValue(null), null);
					ArrayList arrayList2 = result.GetFormulaFields();
					arrayList2.addAll(arrayList);
					// With fields [own, other], the copy ends up with [other], so the owner never
					// sees its own field in the list.
					if (arrayList2.contains(FormulaBindings.GetFormulaField(this.owner)))
					{
						arrayList2.remove(FormulaBindings.GetFormulaField(this.owner));
					}
					// Caching the copy means later lookups of this name return the same object
					// without reading the parent.
					this.overrides.put(key, result);
					return result;
				}
			}

			[LineNumberTable(new byte[] { 159, 112, 130, 110 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual VariableNode RemoveEntry(object obj)
			{
				string key = (obj == null) ? null : java.lang.Object.instancehelper_toString(obj);
				// Stores null rather than deleting, so the parent's variable of that name stays
				// hidden. The previous override, possibly null, is returned.
				return (VariableNode)this.overrides.put(key, null);
			}

			[LineNumberTable(new byte[]
			{
				159, 124, 130, 240, 57, 236, 72, 104
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public ScopeMap(FormulaBindings owner, VariableMap parentScope)
			{
				this.owner = owner;
				this.overrides = new HashMap();
				this.parentScope = parentScope;
			}

			[LineNumberTable(114)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override object AddVariable(VariableNode variable)
			{
				// Adding puts the variable into the overrides under its name, which replaces a
				// cached copy or unmasks a hidden name.
				return this.overrides.put(variable.getName(), variable);
			}

			[LineNumberTable(new byte[]
			{
				159, 110, 162, 108, 127, 7, 116, 99
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void clear()
			{
				// After clear, every parent name is masked with null, so lookups and values()
				// yield nothing until variables are added again.
				this.overrides.clear();
				Iterator iterator = this.parentScope.values().iterator();
				while (iterator.hasNext())
				{
					VariableNode variable = (VariableNode)iterator.next();
					this.overrides.put(variable.getName(), null);
				}
			}

			[LineNumberTable(new byte[]
			{
				159, 107, 130, 103, 127, 7, 116, 137, 99, 127,
				8, 101, 138, 99
			})]
			[Signature("()Ljava/util/Collection<Lcom/solrivik/report/formula/ast/x;>;")]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override Collection values()
			{
				// Parent variables without any override entry come first, then all non-null
				// overrides; masked names appear in neither part.
				ArrayList arrayList = new ArrayList();
				Iterator iterator = this.parentScope.values().iterator();
				while (iterator.hasNext())
				{
					VariableNode variable = (VariableNode)iterator.next();
					if (!this.overrides.containsKey(variable.getName()))
					{
						arrayList.add(variable);
					}
				}
				Iterator iterator2 = this.overrides.values().iterator();
				while (iterator2.hasNext())
				{
					VariableNode variable2 = (VariableNode)iterator2.next();
					if (variable2 != null)
					{
						arrayList.add(variable2);
					}
				}
				return arrayList;
			}

			[LineNumberTable(65)]
			[Modifiers(Modifiers.Synthetic | Modifiers.Public)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override object remove(object obj)
			{
				return this.RemoveEntry(obj);
			}

			[LineNumberTable(65)]
			[Modifiers(Modifiers.Synthetic | Modifiers.Public)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override object get(object obj)
			{
				return this.Lookup(obj);
			}

			[HideFromJava]
			protected ScopeMap(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}

		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private FormulaField formulaField;

		private FormulaBindings.ScopeMap globalVariables;

		private FormulaBindings.ScopeMap localScope;

		private FormulaBindings.ScopeMap sharedVariables;

		[LineNumberTable(new byte[] { 159, 135, 130, 105, 104, 115, 115, 115 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FormulaBindings(IVariableScopes scopes, FormulaField formulaField)
		{
			this.formulaField = formulaField;
			// Each scope gets its own overlay, and all three share this instance as owner, so the
			// owner's formula field is filtered out of every scope.
			this.globalVariables = new ScopeMap(this, scopes.GetGlobalVariables());
			this.localScope = new ScopeMap(this, scopes.GetLocalScope());
			this.sharedVariables = new ScopeMap(this, scopes.GetSharedVariables());
		}

		[LineNumberTable(42)]
		public virtual VariableMap GetGlobalVariables()
		{
			return this.globalVariables;
		}

		[LineNumberTable(58)]
		public virtual VariableMap GetSharedVariables()
		{
			return this.sharedVariables;
		}

		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(17)]
		internal static FormulaField GetFormulaField(FormulaBindings bindings)
		{
			return bindings.formulaField;
		}

		[LineNumberTable(50)]
		public virtual VariableMap GetLocalScope()
		{
			return this.localScope;
		}
	}
}
