/*
 * Keeps a fixed set of formula signatures in three maps: functions and fields keyed by exact name,
 * and every signature keyed by its source class name in a sorted TreeMap. Both public constructors
 * create empty maps and then feed signatures through addSignatures, which files each one by
 * whether it has parameter classes and also under its class. getMethods and getFields read the
 * first two maps directly, while getMethodNames hands out the class map that equals and toString
 * also rely on. The maps are not marked NonSerialized, so they take part in serialization.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.report.formula;
using cytanor.report.formula.javafunctions;
using java.io;
using java.lang;
using java.util;

namespace cytanor.report.formula.javafunctions
{
	/// <summary>
	/// Holds a fixed set of signatures, for example ones read from JSON or copied from another
	/// provider. Unlike ConfigBasedMethodProvider, lookups here are exact-case.
	/// </summary>
	[Implements(new string[]
	{
		"cytanor.report.formula.javafunctions.MethodProvider",
		"java.io.Serializable"
	}), Serializable]
	[SourceFile("SourceFile")]
	public class JSONBasedMethodProvider : java.lang.Object, MethodProvider, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable
	{
		// Keyed by getName exactly as returned; one key can hold overloads and same-named entries
		// from several classes.
		[Signature("Ljava/util/Map<Ljava/lang/String;Ljava/util/List<Lcom/solrivik/report/formula/javafunctions/Signature;>;>;")]
		private Map userDefinedFunctions;

		// Holds the signatures whose getParameterClasses returned null.
		[Signature("Ljava/util/Map<Ljava/lang/String;Ljava/util/List<Lcom/solrivik/report/formula/javafunctions/Signature;>;>;")]
		private Map userDefinedFields;

		// Keyed by getSourceClassName; because it is a TreeMap, getMethodNames and toString see
		// class names in sorted order.
		[Signature("Ljava/util/Map<Ljava/lang/String;Ljava/util/List<Lcom/solrivik/report/formula/javafunctions/Signature;>;>;")]
		private Map userDefinedFunctionsByClass;

		[Signature("(Ljava/util/List<Lcom/solrivik/report/formula/javafunctions/Signature;>;)V"), LineNumberTable(new byte[]
		{
			159,
			129,
			98,
			127,
			0,
			110,
			141,
			123,
			127,
			12,
			112,
			127,
			14,
			102
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addSignatures(List signatures)
		{
			// Signatures that are not JSON-based are wrapped, so every stored entry is a
			// JSONBasedSignature.
			Iterator iterator = signatures.iterator();
			// Later calls add to the existing maps; the same signature given twice is stored
			// twice, since no isSignatureInList check is made here.
			while (iterator.hasNext())
			{
				// Typed object so the wrapper can replace the original in place; each later use
				// casts back to Signature.
				object obj = (Signature)iterator.next();
				if (!((obj) is JSONBasedSignature))
				{
					obj = new JSONBasedSignature((Signature)obj);
				}
				string name = ((Signature)obj).getName();
				// A null parameter-class array marks a field (constant). Anything else, including
				// an empty array, is a function.
				Map map = ((((Signature)obj).getParameterClasses() == null) ? this.userDefinedFields : this.userDefinedFunctions);
				this.getOrCreate(name, map).add((Signature)obj);
				// Every signature is also grouped by its source class. Entries with the same name
				// are appended, never replaced.
				this.getOrCreate(((Signature)obj).getSourceClassName(), this.userDefinedFunctionsByClass).add((Signature)obj);
			}
		}

		[Signature("()Ljava/util/Map<Ljava/lang/String;Ljava/util/List<Lcom/solrivik/report/formula/javafunctions/Signature;>;>;"), LineNumberTable(101)]
		public virtual Map getMethodNames()
		{
			// Returns the live map, not a copy, so its lists are the same objects that the name
			// maps hold.
			return this.userDefinedFunctionsByClass;
		}

		[Signature("(Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/util/List<Lcom/solrivik/report/formula/javafunctions/Signature;>;>;)Ljava/util/List<Lcom/solrivik/report/formula/javafunctions/Signature;>;"), LineNumberTable(new byte[]
		{
			159,
			124,
			66,
			110,
			105,
			103,
			143
		}), MethodImpl(MethodImplOptions.NoInlining)]
		private List getOrCreate(string key, Map map)
		{
			// Returns the stored list itself, so callers add straight into the map entry; a new
			// empty list is put in the map before it is returned.
			List list = (List)map.@get(key);
			if (list == null)
			{
				list = new ArrayList();
				map.put(key, list);
			}
			return list;
		}

		[Signature("(Lcom/solrivik/report/formula/javafunctions/Signature;Ljava/util/List<Lcom/solrivik/report/formula/javafunctions/Signature;>;)Z"), LineNumberTable(new byte[]
		{
			159,
			105,
			98,
			124,
			116,
			131,
			127,
			3,
			131,
			131
		}), MethodImpl(MethodImplOptions.NoInlining)]
		private bool isSignatureInList(Signature toCheck, List signatures)
		{
			// Linear scan that stops at the first match. Arrays.equals compares element by
			// element, so two distinct signature objects with the same name and parameter types
			// still match.
			Iterator iterator = signatures.iterator();
			while (iterator.hasNext())
			{
				Signature signature = (Signature)iterator.next();
				// Compares name, parameter types and return type. The return types are compared by
				// reference.
				if (java.lang.String.instancehelper_equals(toCheck.getName(), signature.getName()) && Arrays.equals(toCheck.getParameterTypes(), signature.getParameterTypes()) && toCheck.getReturnType() == signature.getReturnType())
				{
					return true;
				}
			}
			return false;
		}

		[LineNumberTable(new byte[]
		{
			159,
			134,
			130,
			233,
			51,
			140,
			140,
			236,
			74,
			106
		}), MethodImpl(MethodImplOptions.NoInlining), Signature("(Ljava/util/List<Lcom/solrivik/report/formula/javafunctions/Signature;>;)V")]
		public JSONBasedMethodProvider(List signatures)
		{
			// The maps must exist before addSignatures runs, because it writes into them.
			this.userDefinedFunctions = new HashMap();
			this.userDefinedFields = new HashMap();
			this.userDefinedFunctionsByClass = new TreeMap();
			this.addSignatures(signatures);
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159,
			132,
			130,
			233,
			43,
			140,
			140,
			236,
			82,
			127,
			7,
			104,
			99
		})]
		public JSONBasedMethodProvider(MethodProvider source)
		{
			// Same setup as the list constructor, done before the copy loop fills the maps.
			this.userDefinedFunctions = new HashMap();
			this.userDefinedFields = new HashMap();
			this.userDefinedFunctionsByClass = new TreeMap();
			// Copies every signature grouped by class. This calls getMethodNames, which forces a
			// ConfigBasedMethodProvider to initialize.
			Iterator iterator = source.getMethodNames().values().iterator();
			while (iterator.hasNext())
			{
				// Each value is one class's list. addSignatures files its entries again by name
				// and by getSourceClassName, not by the source map's key.
				List signatures = (List)iterator.next();
				this.addSignatures(signatures);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining), Signature("(Ljava/lang/String;)Ljava/util/List<Lcom/solrivik/report/formula/javafunctions/Signature;>;"), LineNumberTable(85)]
		public virtual List getMethods(string name)
		{
			// Exact-case lookup: after adding a function named "Sum", getMethods("sum") returns
			// null.
			return (List)this.userDefinedFunctions.@get(name);
		}

		[MethodImpl(MethodImplOptions.NoInlining), Signature("(Ljava/lang/String;)Ljava/util/List<Lcom/solrivik/report/formula/javafunctions/Signature;>;"), LineNumberTable(93)]
		public virtual List getFields(string name)
		{
			// Returns null when no constant has this exact name.
			return (List)this.userDefinedFields.@get(name);
		}

		// Equal if the other provider has the same class keys, and each class list has the same
		// size with every signature of this list found in the other one. Order and the other
		// object's concrete type are ignored.
		[LineNumberTable(new byte[]
		{
			159,
			115,
			98,
			105,
			131,
			104,
			104,
			104,
			111,
			131,
			127,
			6,
			111,
			117,
			117,
			163,
			127,
			2,
			109,
			131,
			99,
			102
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			if (!(obj is MethodProvider))
			{
				return false;
			}
			MethodProvider methodProvider = (MethodProvider)obj;
			Map methodNames = methodProvider.getMethodNames();
			Map methodNames2 = this.getMethodNames();
			// With equal sizes, finding every key of this map in the other proves that both hold
			// the same key set.
			if (methodNames.size() != methodNames2.size())
			{
				return false;
			}
			Iterator iterator = methodNames2.entrySet().iterator();
			while (iterator.hasNext())
			{
				Map.Entry entry = (Map.Entry)iterator.next();
				List list = (List)entry.getValue();
				List list2 = (List)methodNames.@get(entry.getKey());
				// A missing class key or a different list length ends the comparison at once.
				if (list2 == null || list.size() != list2.size())
				{
					return false;
				}
				Iterator iterator2 = list.iterator();
				while (iterator2.hasNext())
				{
					Signature toCheck = (Signature)iterator2.next();
					// Only this side is checked against the other. For example, this list [A, A]
					// and the other list [A, B] have equal sizes and A is found twice, so they
					// count as equal.
					if (!this.isSignatureInList(toCheck, list2))
					{
						return false;
					}
				}
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(139)]
		public override string toString()
		{
			// For classes a.B and c.D this gives "JSON-Method-Provider for: [a.B, c.D]".
			return new StringBuilder().append("JSON-Method-Provider for: ").append(Arrays.toString(this.getMethodNames().keySet().toArray())).toString();
		}

		[HideFromJava]
		public static implicit operator java.io.Serializable(JSONBasedMethodProvider obj)
		{
			// The struct just stores this reference, so the conversion allocates nothing.
			java.io.Serializable serializable;
			serializable.__ref__ = obj;
			return serializable;
		}

		[System.Security.SecurityCritical, HideFromJava]
		protected virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Hands the object to IKVM's serialization helper; the explicit interface method below
			// forwards here so subclasses can override it.
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		[HideFromJava]
		protected JSONBasedMethodProvider(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Restores state through the matching IKVM helper instead of running the public
			// constructors, so the maps come from the stream.
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
