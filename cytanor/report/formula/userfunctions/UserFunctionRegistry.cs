/*
 * Keeps an ordered, serializable list of formula user functions and lets callers create, add, look
 * up, iterate and remove them. Functions made by CreateFunction receive this registry, and
 * TrackReference forwards reference registrations to a separate compile context held in the
 * registry. That context is not serialized, so SetReferenceTracker must be called again after
 * deserialization before TrackReference is used. Lookup is by list position or by case-insensitive
 * name, and the registry's Java and .NET enumeration both go through the same wrapping iterator.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.report.formula.userfunctions
{
	[Signature("Ljava/lang/Object;Ljava/io/Serializable;Ljava/lang/Iterable<Lcom/solrivik/report/formula/userfunctions/UserFunction;>;")]
	[SourceFile("SourceFile")]
	[Implements(new string[]
	{
		"java.io.Serializable",
		"java.lang.Iterable"
	})]
	[Serializable]
	public class UserFunctionRegistry : global::java.lang.Object, global::java.io.Serializable.__Interface, global::java.lang.Iterable, global::System.Collections.IEnumerable, global::System.Runtime.Serialization.ISerializable
	{
		// Appends without checking for duplicates, so the same function or a second function with
		// the same name can be listed twice.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			134,
			130,
			110
		})]
		public virtual void AddFunction(FormulaUserFunction userFunction)
		{
			this.functions.add(userFunction);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			139,
			130,
			137
		})]
		public UserFunctionRegistry()
		{
			// Starts empty, so getFunctionsCount is 0 and name lookups return null until functions
			// are added.
			this.functions = new global::java.util.ArrayList();
		}

		[LineNumberTable(new byte[]
		{
			159,
			122,
			98,
			104
		})]
		public virtual void SetReferenceTracker(IFormulaCompileContext referenceTracker)
		{
			this.referenceTracker = referenceTracker;
		}

		// Builds the function with this registry as its owner, appends it, and returns it so the
		// caller can fill it in.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			136,
			66,
			106,
			110
		})]
		public virtual FormulaUserFunction CreateFunction(string name, int modificationCounter)
		{
			FormulaUserFunction userFunction = new FormulaUserFunction(this, name, modificationCounter);
			this.functions.add(userFunction);
			return userFunction;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(42)]
		public virtual int getFunctionsCount()
		{
			return this.functions.size();
		}

		// Uses the list's insertion order, and an index outside 0 to count minus one makes the
		// java.util.List throw IndexOutOfBoundsException.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(50)]
		public virtual UserFunction getFunction(int index)
		{
			return (UserFunction)this.functions.get(index);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			128,
			130,
			114,
			127,
			2,
			116,
			131,
			99
		})]
		public virtual UserFunction getFunction(string name)
		{
			// A null name is replaced before lowercasing so the toLowerCase call never receives
			// null.
			string actName = (name == null) ? "" : global::java.lang.String.instancehelper_toLowerCase(name);
			global::java.util.Iterator enumer = this.functions.iterator();
			while (enumer.hasNext())
			{
				FormulaUserFunction userFunction = (FormulaUserFunction)enumer.next();
				// Both sides are lowercased, so "Total" and "TOTAL" match the same function.
				if (actName.Equals(global::java.lang.String.instancehelper_toLowerCase(userFunction.getName())))
				{
					return userFunction;
				}
			}
			// A null result means no name matched; when names repeat, the loop returns the
			// earliest added match.
			return null;
		}

		// The wrapper passes every call through to the list iterator, so removing through it
		// changes this registry.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()Ljava/util/Iterator<Lcom/solrivik/report/formula/userfunctions/UserFunction;>;")]
		[LineNumberTable(72)]
		public virtual global::java.util.Iterator iterator()
		{
			return new UserFunctionRegistry.UserFunctionIterator(this.functions.iterator());
		}

		[LineNumberTable(89)]
		public virtual IFormulaCompileContext GetReferenceTracker()
		{
			return this.referenceTracker;
		}

		// Removes the first equal entry, and references are reset even when the function was not
		// in the list.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			106,
			130,
			110,
			105
		})]
		public virtual void RemoveFunction(FormulaUserFunction userFunction)
		{
			this.functions.remove(userFunction);
			userFunction.resetReferences();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			103,
			130,
			113
		})]
		public virtual void TrackReference(string functionName, string referenceName, ReferencedObject ro)
		{
			// Throws if no compile context has been set, which includes any registry that was just
			// deserialized.
			this.referenceTracker.RegisterReference(functionName, referenceName, ro);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual void forEach(global::java.util.function.Consumer action)
		{
			global::java.lang.Iterable.__DefaultMethods.forEach(this, action);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual global::java.util.Spliterator spliterator()
		{
			return global::java.lang.Iterable.__DefaultMethods.spliterator(this);
		}

		[HideFromJava]
		public static implicit operator global::java.io.Serializable(UserFunctionRegistry registry)
		{
			return global::java.io.Serializable.Cast(registry);
		}

		// Lets .NET foreach walk the same iterator that Java code gets.
		[HideFromJava]
		global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator()
		{
			return new global::ikvm.lang.IterableEnumerator(this);
		}

		[global::System.Security.SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes the serializable fields, which carries the function list but not the compile
			// context.
			global::ikvm.@internal.Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		[HideFromJava]
		protected UserFunctionRegistry(SerializationInfo info, StreamingContext context)
		{
			// Reads the state back without running the normal constructor, so the compile context
			// is still null afterwards.
			global::ikvm.@internal.Serialization.readObject(this, info);
		}

		// Marked non-serialized, so it lives only for the current session and must be restored by
		// the owner.
		[NonSerialized]
		private IFormulaCompileContext referenceTracker;

		// Holds FormulaUserFunction instances in insertion order, and getFunction(string) casts
		// each entry to that type.
		[Signature("Ljava/util/List<Lcom/solrivik/report/formula/userfunctions/FormulaUserFunction;>;")]
		private global::java.util.List functions;

		[Signature("Ljava/lang/Object;Ljava/util/Iterator<Lcom/solrivik/report/formula/userfunctions/UserFunction;>;")]
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class UserFunctionIterator : global::java.lang.Object, global::java.util.Iterator
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Signature("(Ljava/util/Iterator<Lcom/solrivik/report/formula/userfunctions/FormulaUserFunction;>;)V")]
			[LineNumberTable(new byte[]
			{
				159,
				115,
				162,
				105,
				104
			})]
			public UserFunctionIterator(global::java.util.Iterator functionIterator)
			{
				this.functionIterator = functionIterator;
			}

			/// <summary>
			/// Casts each element to UserFunction, so callers see the interface and not the
			/// concrete function class.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(128)]
			public virtual UserFunction NextFunction()
			{
				return (UserFunction)this.functionIterator.next();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(120)]
			public virtual bool hasNext()
			{
				return this.functionIterator.hasNext();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159,
				108,
				66,
				110
			})]
			public virtual void remove()
			{
				// Removes the last returned element from the registry's own list.
				this.functionIterator.remove();
			}

			[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
			public virtual void forEachRemaining(global::java.util.function.Consumer action)
			{
				global::java.util.Iterator.__DefaultMethods.forEachRemaining(this, action);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Synthetic | Modifiers.Public)]
			[LineNumberTable(103)]
			public virtual object next()
			{
				// Java's untyped next runs through NextFunction, so both calls advance the same
				// underlying iterator.
				return this.NextFunction();
			}

			[Modifiers(Modifiers.Private | Modifiers.Final)]
			[Signature("Ljava/util/Iterator<Lcom/solrivik/report/formula/userfunctions/FormulaUserFunction;>;")]
			private global::java.util.Iterator functionIterator;
		}
	}
}
