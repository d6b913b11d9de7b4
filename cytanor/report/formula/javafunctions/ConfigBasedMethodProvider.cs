/*
 * Builds lookup tables of callable methods and constants that formulas can use, from a list of
 * configured class names plus the plugin manager's UserDefinedFunction instances. The tables are
 * filled lazily by EnsureInitialized on the first call to getMethods, getFields or getMethodNames.
 * parse adds each class's usable members to those tables. Method and field keys are lower-cased,
 * so lookups ignore case. The table fields are not serialized, so a deserialized instance rebuilds
 * them from configuredClasses on first access.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.report;
using cytanor.report.formula;
using cytanor.report.formula.javafunctions;
using java.io;
using java.lang;
using java.lang.reflect;
using java.net;
using java.util;

namespace cytanor.report.formula.javafunctions
{
	[Implements(new string[] { "cytanor.report.formula.javafunctions.MethodProvider" })]
	[Serializable]
	[SourceFile("SourceFile")]
	public class ConfigBasedMethodProvider : java.lang.Object, MethodProvider, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable
	{
		// Lower-cased method name mapped to every usable method signature with that name, across
		// all parsed classes and overloads; null until EnsureInitialized runs, and that null is
		// the "not yet loaded" marker.
		[System.NonSerialized]
		[Signature("Ljava/util/HashMap<Ljava/lang/String;Ljava/util/List<Lcom/solrivik/report/formula/javafunctions/Signature;>;>;")]
		private HashMap methods;

		// Lower-cased name of a public static field mapped to its signatures; only fields declared
		// directly on a parsed class are included, not inherited ones.
		[System.NonSerialized]
		[Signature("Ljava/util/HashMap<Ljava/lang/String;Ljava/util/List<Lcom/solrivik/report/formula/javafunctions/Signature;>;>;")]
		private HashMap fields;

		// Full class name mapped to all method and field signatures taken from that class; sorted
		// by class name, and only classes that gave at least one signature appear.
		[System.NonSerialized]
		[Signature("Ljava/util/TreeMap<Ljava/lang/String;Ljava/util/List<Lcom/solrivik/report/formula/javafunctions/Signature;>;>;")]
		private TreeMap methodNames;

		// Class names separated by commas or semicolons.
		private string configuredClasses;

		[Signature("Ljava/util/Set<Ljava/lang/Class<*>;>;")]
		private Set injectableTypes;

		[SpecialName]
		private static ikvm.@internal.CallerID callerId;

		[LineNumberTable(new byte[]
		{
			159,
			129,
			66,
			105,
			104,
			104
		}), MethodImpl(MethodImplOptions.NoInlining), Signature("(Ljava/lang/String;Ljava/util/Set<Ljava/lang/Class<*>;>;)V")]
		public ConfigBasedMethodProvider(string configuredClasses, Set injectableTypes)
		{
			this.configuredClasses = configuredClasses;
			this.injectableTypes = injectableTypes;
		}

		[Signature("(Ljava/lang/Class<*>;Ljava/lang/String;)Ljava/net/URL;"), LineNumberTable(new byte[]
		{
			159,
			90,
			98,
			127,
			15
		}), MethodImpl(MethodImplOptions.NoInlining)]
		private URL getURL(java.lang.Class c, string method)
		{
			// For class Foo and method bar the name is "Foo.bar.html", resolved relative to Foo's
			// package; the result is null when no such resource exists.
			string name = new StringBuilder().append(c.getSimpleName()).append('.').append(method).append(".html").toString();
			return c.getResource(name);
		}

		[LineNumberTable(new byte[]
		{
			159,
			114,
			130,
			104,
			107,
			104,
			159,
			11,
			130,
			116,
			132,
			255,
			18,
			69,
			227,
			60,
			99,
			163,
			3,
			99,
			163,
			107,
			191,
			11,
			142,
			136,
			125,
			108,
			134,
			112,
			134,
			111,
			134,
			175,
			134,
			106,
			106,
			99,
			117,
			106,
			104,
			214,
			122,
			107,
			127,
			3,
			104,
			255,
			27,
			70,
			227,
			60,
			99,
			104,
			255,
			24,
			31,
			236,
			102,
			133,
			127,
			7,
			143,
			134,
			106,
			106,
			115,
			139,
			99,
			117,
			106,
			104,
			150,
			255,
			3,
			48,
			236,
			82,
			107,
			144
		}), Signature("(Ljava/lang/Class<*>;Ljava/lang/Object;)V"), MethodImpl(MethodImplOptions.NoInlining)]
		private void parse(java.lang.Class cls, object injectable)
		{
			string name = cls.getName();
			// Java modifier bits are used here: 1 is public, 1024 abstract, 8 static.
			if ((cls.getModifiers() & 1) == 0)
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(new StringBuilder().append("Formula expander class \"").append(name).append("\" is not public and will be ignored.").toString());
				}
				return;
			}
			bool staticOnly = (cls.getModifiers() & 1024) != 0;
			// A class with no public no-argument constructor cannot be instantiated, so only its
			// static methods are offered. When an instance is supplied, a missing constructor does
			// not matter.
			if (injectable == null)
			{
				try
				{
					cls.getConstructor(new java.lang.Class[0], GetCallerId());
				}
				catch (SecurityException)
				{
					staticOnly = true;
				}
				catch (NoSuchMethodException)
				{
					staticOnly = true;
				}
			}
			if (staticOnly && BaseUtils.isDebug())
			{
				BaseUtils.debug(new StringBuilder().append("Formula expander class \"").append(name).append("\" is abstract or has no default constructor. Only static mathods will be allowed for this class.").toString());
			}
			// getMethods includes inherited public methods, so members inherited from
			// java.lang.Object are filtered out below.
			Method[] methods = cls.getMethods(GetCallerId());
			ArrayList signatures = new ArrayList();
			for (int i = 0; i < methods.Length; i++)
			{
				Method method = methods[i];
				if ((method.getModifiers() & 1) == 0)
				{
					continue;
				}
				if ((method.getModifiers() & 1024) != 0 || (staticOnly && (method.getModifiers() & 8) == 0) || method.getDeclaringClass() == ikvm.@internal.ClassLiteral<java.lang.Object>.Value)
				{
					continue;
				}
				string methodName = method.getName();
				string lowerCase = java.lang.String.instancehelper_toLowerCase(methodName);
				// The list is stored before the signature is built, so a failure below can leave
				// an empty list under this name and getMethods then returns an empty list rather
				// than null.
				List list = (List)this.methods.@get(lowerCase);
				if (list == null)
				{
					list = new ArrayList();
					this.methods.put(lowerCase, list);
				}
				try
				{
					MethodBasedSignature item = new MethodBasedSignature(method, this.getURL(cls, methodName), this.injectableTypes, injectable);
					signatures.add(item);
					list.add(item);
					if (BaseUtils.isDebug())
					{
						BaseUtils.debug(new StringBuilder().append("\t").append(lowerCase).toString());
					}
				}
				catch (System.Exception ex)
				{
					// Only a NoClassDefFoundError, such as a parameter type missing from the
					// classpath, drops the method; any other exception is rethrown and stops
					// loading.
					NoClassDefFoundError error = ByteCodeHelper.MapException<NoClassDefFoundError>(ex, ByteCodeHelper.MapFlags.None);
					if (error == null)
					{
						throw;
					}
					if (BaseUtils.isDebug())
					{
						BaseUtils.debug(new StringBuilder().append("\t NOT USED: ").append(lowerCase).append(" due to Exception: ").append(Throwable.instancehelper_getMessage(error)).toString());
					}
				}
			}
			// Public (1) plus static (8); both bits must be set.
			int publicStatic = 9;
			java.lang.reflect.Field[] declaredFields = cls.getDeclaredFields(GetCallerId());
			for (int j = 0; j < declaredFields.Length; j++)
			{
				java.lang.reflect.Field field = declaredFields[j];
				if ((field.getModifiers() & publicStatic) == publicStatic)
				{
					string fieldName = field.getName();
					string lowerCase2 = java.lang.String.instancehelper_toLowerCase(fieldName);
					FieldBasedSignature item2 = new FieldBasedSignature(field, this.getURL(cls, fieldName));
					signatures.add(item2);
					List fieldList = (List)this.fields.@get(lowerCase2);
					if (fieldList == null)
					{
						fieldList = new ArrayList();
						this.fields.put(lowerCase2, fieldList);
					}
					fieldList.add(item2);
				}
			}
			if (signatures.size() > 0)
			{
				// If a class is parsed twice, this entry is replaced, while the name tables keep
				// both sets of signatures.
				this.methodNames.put(name, signatures);
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			132,
			162,
			107
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public ConfigBasedMethodProvider(string configuredClasses) : this(configuredClasses, null)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining), Signature("(Ljava/lang/String;)Ljava/util/List<Lcom/solrivik/report/formula/javafunctions/Signature;>;"), LineNumberTable(new byte[]
		{
			159,
			88,
			130,
			103
		})]
		public virtual List getMethods(string name)
		{
			this.EnsureInitialized();
			return (List)this.methods.@get(java.lang.String.instancehelper_toLowerCase(name));
		}

		[MethodImpl(MethodImplOptions.NoInlining), Signature("(Ljava/lang/String;)Ljava/util/List<Lcom/solrivik/report/formula/javafunctions/Signature;>;"), LineNumberTable(new byte[]
		{
			159,
			86,
			162,
			103
		})]
		public virtual List getFields(string name)
		{
			this.EnsureInitialized();
			return (List)this.fields.@get(java.lang.String.instancehelper_toLowerCase(name));
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159,
			83,
			66,
			103
		}), Signature("()Ljava/util/Map<Ljava/lang/String;Ljava/util/List<Lcom/solrivik/report/formula/javafunctions/Signature;>;>;")]
		public virtual Map getMethodNames()
		{
			this.EnsureInitialized();
			return this.methodNames;
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized), LineNumberTable(new byte[]
		{
			159,
			127,
			98,
			105,
			130,
			108,
			108,
			140,
			189,
			127,
			2,
			103,
			105,
			213,
			159,
			0,
			106,
			104,
			159,
			11,
			106,
			104,
			159,
			11,
			131,
			255,
			0,
			69,
			227,
			60,
			99,
			104,
			191,
			11,
			198,
			114,
			101,
			127,
			2,
			112,
			131
		})]
		private void EnsureInitialized()
		{
			// The maps are created before any class is parsed, so after an exception escapes from
			// parse, later calls return here with whatever was loaded so far.
			if (this.methods != null)
			{
				return;
			}
			this.methods = new HashMap();
			this.fields = new HashMap();
			this.methodNames = new TreeMap();
			if (this.configuredClasses != null && java.lang.String.instancehelper_length(this.configuredClasses) > 0)
			{
				// Commas become semicolons so both act as separators; "A, B;C" yields "A", "B" and
				// "C" after trimming. StringTokenizer skips empty tokens between adjacent
				// separators.
				StringTokenizer stringTokenizer = new StringTokenizer(java.lang.String.instancehelper_replaceAll(this.configuredClasses, ",", ";"), ";");
				ArrayList classNames = new ArrayList();
				while (stringTokenizer.hasMoreElements())
				{
					classNames.add(java.lang.String.instancehelper_trim(stringTokenizer.nextToken()));
				}
				Iterator iterator = classNames.iterator();
				while (iterator.hasNext())
				{
					string text = (string)iterator.next();
					try
					{
						java.lang.Class @class = cytanor.classloader.LoaderUtils.classForName(text, this);
						if (BaseUtils.isDebug())
						{
							BaseUtils.debug(new StringBuilder().append("Formula expander class \"").append(text).append("\" found...").toString());
						}
						if (@class.isInterface())
						{
							if (BaseUtils.isWarning())
							{
								BaseUtils.warning(new StringBuilder().append("Formula expander class \"").append(text).append("\" is an interface and will therefore be skipped.").toString());
							}
							continue;
						}
						this.parse(@class, null);
					}
					catch (java.lang.ClassNotFoundException)
					{
						if (BaseUtils.isWarning())
						{
							BaseUtils.warning(new StringBuilder().append("Formula expander class \"").append(text).append("\" could not be found please add the class to the classpath of solrivik Clear Reports.").toString());
						}
					}
				}
			}
			// Plugin functions are parsed with their existing instance, so their instance methods
			// are usable without a default constructor.
			List injectables = cytanor.plugin.ServerPluginManager.getInstance().get(ikvm.@internal.ClassLiteral<UserDefinedFunction>.Value);
			if (injectables != null)
			{
				Iterator iterator2 = injectables.iterator();
				while (iterator2.hasNext())
				{
					UserDefinedFunction injectable = (UserDefinedFunction)iterator2.next();
					this.parse(java.lang.Object.instancehelper_getClass(injectable), injectable);
				}
			}
		}

		// Created on first use and cached in the static field for all later reflection calls.
		internal static ikvm.@internal.CallerID GetCallerId()
		{
			if (callerId == null)
			{
				callerId = new ConfigBasedMethodProvider.DefaultCallerId();
			}
			return callerId;
		}

		[HideFromJava]
		public static implicit operator java.io.Serializable(ConfigBasedMethodProvider obj)
		{
			java.io.Serializable serializable;
			serializable.__ref__ = obj;
			return serializable;
		}

		[System.Security.SecurityCritical, HideFromJava]
		protected virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		// Restores configuredClasses and injectableTypes; the tables stay null until first access.
		[HideFromJava]
		protected ConfigBasedMethodProvider(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}

		private sealed class DefaultCallerId : ikvm.@internal.CallerID
		{
			internal DefaultCallerId()
			{
			}
		}
	}
}
