/*
 * Builds and caches reflection data that a JSON mapper needs for each java.lang.reflect.Type. Get
 * returns one shared JsonTypeInfo per type, holding the raw class, a type code, the field list,
 * the type arguments, and the means to create or parse instances. FieldsLoader builds field lists
 * by dropping static and transient fields and putting the superclass's list first. GetField checks
 * a name cache before FieldLookup walks up the class hierarchy. NewInstance uses a no-argument
 * constructor found once by ConstructorLoader, with ArrayList, HashSet or HashMap as fallbacks,
 * while ConvertValue parses strings by a mode that InitValueOfMode sets on first use.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.lib.util;
using ikvm.@internal;
using java.lang;
using java.lang.reflect;
using java.security;
using java.util;
using java.util.concurrent;

namespace cytanor.lib.json
{
	[SourceFile("SourceFile")]
	internal class JsonTypeInfo : Object
	{
		private sealed class TypeInfoCallerId : CallerID
		{
			internal TypeInfoCallerId()
			{
			}
		}

		/// <summary>
		/// Privileged action that NewInstance runs when no constructor is known yet; it finds the
		/// owner's no-argument constructor, makes one instance and records the constructor for
		/// later calls.
		/// </summary>
		[EnclosingMethod(null, "c", "()Ljava.lang.Object;")]
		[Signature("Ljava/lang/Object;Ljava/security/PrivilegedExceptionAction<Ljava/lang/Object;>;")]
		internal class ConstructorLoader : Object, PrivilegedExceptionAction
		{
			internal sealed class ConstructorCallerId : CallerID
			{
				internal ConstructorCallerId()
				{
				}
			}

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal JsonTypeInfo owner;

			private static CallerID callerId;

			[LineNumberTable(267)]
			internal ConstructorLoader(JsonTypeInfo owner)
				: base()
			{
				this.owner = owner;
			}

			[Throws(new string[] { "java.lang.Exception" })]
			[LineNumberTable(new byte[]
			{
				159, 75, 130, 125, 104, 115, 110
			})]
			public virtual object run()
			{
				// getDeclaredConstructor also finds non-public constructors, and setAccessible
				// below is what lets newInstance call a private one.
				Constructor declaredConstructor = owner.rawClass.getDeclaredConstructor(new Class[0], CallerId());
				declaredConstructor.setAccessible(true);
				object obj = declaredConstructor.newInstance(new object[0], CallerId());
				// The constructor is stored only after an instance was built, so a failed attempt
				// leaves owner.constructor null and NewInstance falls back to its collection
				// defaults.
				owner.constructor = declaredConstructor;
				return obj;
			}

			/// <summary>
			/// Creates the CallerID on first use and reuses it for every reflective call this
			/// nested class makes.
			/// </summary>
			internal static CallerID CallerId()
			{
				return callerId ?? (callerId = new ConstructorCallerId());
			}
		}

		/// <summary>
		/// Privileged action behind GetFields that computes the owner's field list and stores it in
		/// owner.fields rather than returning it.
		/// </summary>
		[Signature("Ljava/lang/Object;Ljava/security/PrivilegedAction<Ljava/lang/Object;>;")]
		[EnclosingMethod(null, "d", "()[Ljava.lang.reflect.Field;")]
		internal class FieldsLoader : Object, PrivilegedAction
		{
			internal sealed class FieldsCallerId : CallerID
			{
				internal FieldsCallerId()
				{
				}
			}

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal JsonTypeInfo owner;

			private static CallerID callerId;

			[LineNumberTable(322)]
			internal FieldsLoader(JsonTypeInfo owner)
				: base()
			{
				this.owner = owner;
			}

			[LineNumberTable(new byte[]
			{
				159, 61, 98, 114, 127, 26, 159, 17, 131, 127,
				3, 191, 17, 3, 163, 100, 151, 109, 103, 113,
				114, 117, 100, 231, 58, 236, 73, 106, 43, 201,
				115, 101, 111, 135, 102, 116, 110, 164, 115, 104,
				121, 113, 31, 29, 233, 70, 110
			})]
			public virtual object run()
			{
				// The class name is read only for the package test in the debug check below.
				string name = owner.rawClass.getName();
				// When DebugUtils.DEBUG is set, every type outside the java. and javax. packages
				// must carry the JsonData annotation before its fields can be read.
				if (DebugUtils.DEBUG && !name.StartsWith("java.", System.StringComparison.Ordinal) && !name.StartsWith("javax.", System.StringComparison.Ordinal) && owner.rawClass.getAnnotation(ClassLiteral<cytanor.annotations.JsonData>.Value) == null)
				{
					throw new JsonException(owner.rawClass + " has no JsonData annotation");
				}
				// A public static no-argument getDeclaredFields method on the class, if present
				// and returning Field[], supplies the list; any failure to find or invoke it is
				// swallowed, and plain reflection is used instead.
				Field[] array = null;
				try
				{
					Method method = owner.rawClass.getMethod("getDeclaredFields", new Class[0], CallerId());
					array = (Field[])method.invoke(null, new object[0], CallerId());
				}
				catch (System.Exception)
				{
				}
				if (array == null)
				{
					array = owner.rawClass.getDeclaredFields(CallerId());
				}
				for (int i = 0; i < array.Length; i++)
				{
					Field field = array[i];
					// Mask 0x88 is the Java STATIC (0x8) plus TRANSIENT (0x80) modifier bits, so
					// static and transient fields are removed from the list.
					if ((field.getModifiers() & 0x88) > 0)
					{
						// Removal shrinks the array by one and shifts the tail left: with four
						// fields and i = 1, array2 holds copies of 0..2, then elements 2..3
						// overwrite positions 1..2; i-- makes the loop re-check the element now at
						// i.
						Field[] array2 = (Field[])Arrays.copyOf(array, array.Length - 1);
						ByteCodeHelper.arraycopy_fast(array, i + 1, array2, i, array2.Length - i);
						array = array2;
						i--;
					}
				}
				for (int j = 0; j < array.Length; j++)
				{
					array[j].setAccessible(true);
				}
				// Recursing through Get(superclass).GetFields() makes each class's list start with
				// all inherited fields, root class first, followed by this class's own.
				Class superclass = owner.rawClass.getSuperclass();
				if (superclass != null)
				{
					Field[] array3 = JsonTypeInfo.Get(superclass).GetFields();
					if (array3.Length > 0)
					{
						int num = array3.Length;
						Field[] array4 = (Field[])Arrays.copyOf(array3, num + array.Length);
						ByteCodeHelper.arraycopy_fast(array, 0, array4, num, array.Length);
						array = array4;
					}
				}
				// The duplicate-name check runs only when DebugUtils.DEBUG is set, and it spans the
				// merged list, so a subclass field with the same name as a superclass field fails
				// here.
				if (DebugUtils.DEBUG && array.Length > 0)
				{
					HashSet hashSet = new HashSet();
					Field[] array5 = array;
					for (int k = 0; k < array5.Length; k++)
					{
						Field field2 = array5[k];
						if (!hashSet.add(field2.getName()))
						{
							throw new JsonException(owner.rawClass + " has a duplicate field: " + field2.getName());
						}
					}
				}
				// fields is set only when the whole run succeeds; a JsonException above leaves it
				// null, so the next GetFields tries again.
				owner.fields = array;
				return null;
			}

			internal static CallerID CallerId()
			{
				return callerId ?? (callerId = new FieldsCallerId());
			}
		}

		/// <summary>
		/// Privileged action used by GetField for names absent from the field list, such as static
		/// or transient fields.
		/// </summary>
		[Signature("Ljava/lang/Object;Ljava/security/PrivilegedAction<Ljava/lang/reflect/Field;>;")]
		[EnclosingMethod(null, "a", "(Ljava.lang.String;)Ljava.lang.reflect.Field;")]
		internal class FieldLookup : Object, PrivilegedAction
		{
			internal sealed class FieldLookupCallerId : CallerID
			{
				internal FieldLookupCallerId()
				{
				}
			}

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal string fieldName;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal JsonTypeInfo owner;

			private static CallerID callerId;

			[LineNumberTable(149)]
			internal FieldLookup(JsonTypeInfo owner, string fieldName)
				: base()
			{
				this.owner = owner;
				this.fieldName = fieldName;
			}

			[LineNumberTable(new byte[]
			{
				159, 104, 66, 109, 135, 115, 104, 121, 120, 99,
				104, 134
			})]
			public virtual Field Lookup()
			{
				// The search goes from the class itself up to the root, so a subclass field hides
				// a same-named superclass field.
				for (Class current = owner.rawClass; current != null; current = current.getSuperclass())
				{
					try
					{
						Field declaredField = current.getDeclaredField(fieldName, CallerId());
						declaredField.setAccessible(true);
						// Found fields are added to the owner's name cache so later GetField calls
						// return them without another search.
						owner.fieldCache.put(fieldName, declaredField);
						return declaredField;
					}
					catch (NoSuchFieldException)
					{
					}
				}
				// An unknown name yields null and nothing is cached for it.
				return null;
			}

			[Modifiers(Modifiers.Public | Modifiers.Synthetic)]
			[LineNumberTable(149)]
			public virtual object run()
			{
				return Lookup();
			}

			internal static CallerID CallerId()
			{
				return callerId ?? (callerId = new FieldLookupCallerId());
			}
		}

		/// <summary>
		/// Type info for Void, whose instances are never built: NewInstance returns null instead of
		/// looking for a constructor.
		/// </summary>
		[EnclosingMethod(null, "a", "(Ljava.lang.reflect.Type;)Lcytanor.lib.json.d;")]
		internal sealed class VoidTypeInfo : JsonTypeInfo
		{
			[LineNumberTable(111)]
			internal VoidTypeInfo(java.lang.reflect.Type type)
				: base(type)
			{
			}

			[Throws(new string[] { "cytanor.lib.json.JsonException" })]
			[LineNumberTable(114)]
			internal override object NewInstance()
			{
				return null;
			}
		}

		/// <summary>
		/// Shared map from Type to its JsonTypeInfo, filled by Get.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[Signature("Ljava/util/Map<Ljava/lang/reflect/Type;Lcom/solrivik/lib/json/d;>;")]
		private static Map cache;

		/// <summary>
		/// Shared empty array that marks type arguments as computed but absent, which is different
		/// from a null that means not yet computed.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static java.lang.reflect.Type[] emptyTypes;

		/// <summary>
		/// Type codes that GetJsonType stores in jsonType; 0 is not among them and means the code
		/// has not been computed yet.
		/// </summary>
		internal const int JSON_NON_QUOTE = 1;

		internal const int JSON_QUOTE = 2;

		internal const int JSON_COLLECTION = 3;

		internal const int JSON_MAP = 4;

		internal const int JSON_ARRAY = 5;

		internal const int JSON_ENUM = 6;

		internal const int JSON_OBJECT = 7;

		internal const int JSON_DATE = 8;

		internal const int JSON_BOOLEAN = 9;

		internal const int JSON_BYTE = 10;

		internal const int JSON_SHORT = 11;

		internal const int JSON_INTEGER = 12;

		internal const int JSON_LONG = 13;

		internal const int JSON_FLOAT = 14;

		internal const int JSON_DOUBLE = 15;

		internal const int JSON_CHAR = 16;

		internal const int JSON_BYTES = 17;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/lang/Class<*>;")]
		private Class rawClass;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private java.lang.reflect.Type type;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/reflect/Field;>;")]
		private Map fieldCache;

		/// <summary>
		/// Set by ConstructorLoader, or by a NewInstance fallback, and reused by every later
		/// NewInstance call.
		/// </summary>
		[Signature("Ljava/lang/reflect/Constructor<*>;")]
		private Constructor constructor;

		/// <summary>
		/// 0 means not yet decided; InitValueOfMode sets 1 for a static valueOf(String), 2 for
		/// characters, 3 for strings and the default case, and 4 for enums.
		/// </summary>
		private int valueOfMode;

		private Method valueOfMethod;

		[Signature("Lcom/solrivik/lib/json/JsonSubTypeResolver<*>;")]
		private JsonSubTypeResolver subTypeResolver;

		/// <summary>
		/// Field list built by FieldsLoader, with superclass fields first and no static or
		/// transient fields.
		/// </summary>
		private Field[] fields;

		private int jsonType;

		/// <summary>
		/// Null until GetTypeArguments first runs; after that it is either the arguments or
		/// emptyTypes.
		/// </summary>
		private java.lang.reflect.Type[] typeArguments;

		private static CallerID callerId;

		[LineNumberTable(new byte[]
		{
			159, 134, 162, 139
		})]
		static JsonTypeInfo()
		{
			cache = new ConcurrentHashMap();
			emptyTypes = new java.lang.reflect.Type[0];
		}

		/// <summary>
		/// Creates the CallerID on first use; it is passed to the reflective calls made directly by
		/// this class.
		/// </summary>
		internal static CallerID CallerId()
		{
			return callerId ?? (callerId = new TypeInfoCallerId());
		}

		/// <summary>
		/// Looks the name up in the cache, and on a miss loads the whole field list into the cache
		/// before trying again. The list runs superclass first, so a later subclass field
		/// overwrites a same-named inherited one in the map.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 108, 162, 118, 131, 118, 54, 167, 119, 164
		})]
		internal virtual Field GetField(string name)
		{
			Field field = (Field)fieldCache.get(name);
			if (field != null)
			{
				return field;
			}
			Field[] array = GetFields();
			int num = array.Length;
			for (int i = 0; i < num; i++)
			{
				Field val = array[i];
				fieldCache.put(val.getName(), val);
			}
			Field field2 = (Field)fieldCache.get(name);
			if (field2 != null)
			{
				return field2;
			}
			// Fields not in the list, like static or transient ones, are found here by walking the
			// hierarchy; the result is null if no class declares the name.
			return (Field)AccessController.doPrivileged(new FieldLookup(this, name), CallerId());
		}

		/// <summary>
		/// Returns the cached info for a type, or builds one and stores it in the shared map on a
		/// miss.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 115, 130, 117, 248, 70, 142
		})]
		internal static JsonTypeInfo Get(java.lang.reflect.Type type)
		{
			JsonTypeInfo obj;
			if ((obj = (JsonTypeInfo)cache.get(type)) == null)
			{
				// Void.class gets a VoidTypeInfo so that NewInstance yields null for it.
				obj = ((type != ClassLiteral<Void>.Value) ? new JsonTypeInfo(type) : new VoidTypeInfo(type));
				cache.put(type, obj);
			}
			return obj;
		}

		/// <summary>
		/// Requires SetSubTypeResolver to have been called first, since it calls the stored
		/// resolver directly; HasSubTypeResolver tells whether one is set.
		/// </summary>
		[Throws(new string[] { "cytanor.lib.json.JsonException" })]
		[LineNumberTable(488)]
		[Signature("(Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/Object;>;)Ljava/lang/reflect/Type;")]
		internal virtual java.lang.reflect.Type GetTypeFor(Map values, HashMap properties)
		{
			return subTypeResolver.getTypeFor(values, properties);
		}

		/// <summary>
		/// Creates an instance through the cached constructor and wraps any failure in a
		/// JsonException.
		/// </summary>
		[Throws(new string[] { "cytanor.lib.json.JsonException" })]
		[LineNumberTable(new byte[]
		{
			159, 76, 98, 137, 255, 48, 74, 99, 115, 126,
			115, 126, 115, 158, 223, 1, 127, 21, 99
		})]
		internal virtual object NewInstance()
		{
			try
			{
				if (constructor == null)
				{
					try
					{
						// On a successful first call, ConstructorLoader's instance is returned as
						// is, and its constructor serves the calls that follow.
						return AccessController.doPrivileged(new ConstructorLoader(this), CallerId());
					}
					catch (Exception)
					{
						// isAssignableFrom asks whether ArrayList fits the requested type, so
						// List, Collection or Iterable get an ArrayList, Set gets a HashSet, and
						// Map gets a HashMap.
						if (rawClass.isAssignableFrom(ClassLiteral<ArrayList>.Value))
						{
							constructor = ClassLiteral<ArrayList>.Value.getConstructor(new Class[0], CallerId());
						}
						else if (rawClass.isAssignableFrom(ClassLiteral<Set>.Value))
						{
							constructor = ClassLiteral<HashSet>.Value.getConstructor(new Class[0], CallerId());
						}
						else if (rawClass.isAssignableFrom(ClassLiteral<Map>.Value))
						{
							constructor = ClassLiteral<HashMap>.Value.getConstructor(new Class[0], CallerId());
						}
						else
						{
							// A type with no usable constructor and no fallback rethrows the
							// original failure, which the outer catch then wraps.
							throw;
						}
					}
				}
				return constructor.newInstance(new object[0], CallerId());
			}
			catch (Exception ex)
			{
				throw JsonException.create(ex);
			}
		}

		[Signature("()Ljava/lang/Class<*>;")]
		[LineNumberTable(127)]
		internal virtual Class GetRawClass()
		{
			return rawClass;
		}

		/// <summary>
		/// Turns a string into a value of this type according to valueOfMode; keepString matters
		/// only in mode 3.
		/// </summary>
		[Throws(new string[] { "cytanor.lib.json.JsonException" })]
		[LineNumberTable(new byte[]
		{
			159, 88, 97, 67, 159, 1, 103, 170, 127, 24,
			130, 191, 39, 147, 100, 131, 159, 63, 135, 167,
			127, 3, 195, 127, 3, 163, 191, 28
		})]
		internal virtual object ConvertValue(string value, bool keepString)
		{
			switch (valueOfMode)
			{
			// Mode 0 is not decided yet; InitValueOfMode always sets a mode from 1 to 4 or throws,
			// so the recursive call lands in one of the cases below.
			default:
				InitValueOfMode();
				return ConvertValue(value, keepString);
			case 1:
				try
				{
					// Calls the class's static valueOf(String) and wraps any failure in a
					// JsonException, keeping the original as its cause.
					return valueOfMethod.invoke(null, new object[1] { value }, CallerId());
				}
				catch (Exception ex)
				{
					throw new JsonException("Value '" + value + "' can't convert to type: " + rawClass).initCause(ex);
				}
			case 2:
				// Only the first character is used, so "xyz" becomes 'x'; an empty string has no
				// index 0 and throws.
				return new Character(value[0]);
			case 3:
				if (keepString)
				{
					return value;
				}
				// Without keepString the text is read as a literal in this order: "true" or
				// "false" becomes a Boolean, then an int is tried, then a long, so "42" gives
				// Integer 42 and "3000000000" gives Long 3000000000.
				switch (value)
				{
				case "false":
					return Boolean.FALSE;
				case "true":
					return Boolean.TRUE;
				}
				try
				{
					return Integer.valueOf(value);
				}
				catch (NumberFormatException)
				{
				}
				try
				{
					return Long.valueOf(value);
				}
				catch (NumberFormatException)
				{
				}
				// Text that is neither boolean nor integral, such as "1.5", ends here.
				throw new JsonException("Value '" + value + "' can't convert to type: " + rawClass);
			case 4:
				// Enum.valueOf needs an exact constant name and throws IllegalArgumentException
				// for any other text.
				return Enum.valueOf(rawClass, value);
			}
		}

		/// <summary>
		/// Works out the JSON_* code on first call and caches it in jsonType; the order of the
		/// tests decides the code for types that match more than one.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 46, 66, 108, 123, 110, 123, 110, 123, 110,
			123, 110, 123, 110, 123, 110, 123, 110, 115, 109,
			115, 109, 115, 109, 110, 109, 123, 110, 110, 110,
			110, 109, 115, 106, 110, 106, 105, 106, 115, 138,
			168
		})]
		internal virtual int GetJsonType()
		{
			if (jsonType == 0)
			{
				if (ClassLiteral<Boolean>.Value == rawClass || Boolean.TYPE == rawClass)
				{
					jsonType = 9;
				}
				else if (ClassLiteral<Byte>.Value == rawClass || Byte.TYPE == rawClass)
				{
					jsonType = 10;
				}
				else if (ClassLiteral<Short>.Value == rawClass || Short.TYPE == rawClass)
				{
					jsonType = 11;
				}
				else if (ClassLiteral<Integer>.Value == rawClass || Integer.TYPE == rawClass)
				{
					jsonType = 12;
				}
				else if (ClassLiteral<Long>.Value == rawClass || Long.TYPE == rawClass)
				{
					jsonType = 13;
				}
				else if (ClassLiteral<Float>.Value == rawClass || Float.TYPE == rawClass)
				{
					jsonType = 14;
				}
				else if (ClassLiteral<Double>.Value == rawClass || Double.TYPE == rawClass)
				{
					jsonType = 15;
				}
				else if (ClassLiteral<Number>.Value.isAssignableFrom(this.rawClass))
				{
					jsonType = 1;
				}
				else if (ClassLiteral<Collection>.Value.isAssignableFrom(this.rawClass))
				{
					jsonType = 3;
				}
				else if (ClassLiteral<Map>.Value.isAssignableFrom(this.rawClass))
				{
					jsonType = 4;
				}
				else if (ClassLiteral<String>.Value == rawClass)
				{
					jsonType = 2;
				}
				else if (ClassLiteral<Character>.Value == rawClass || Character.TYPE == rawClass)
				{
					jsonType = 16;
				}
				else if (ClassLiteral<byte[]>.Value == rawClass)
				{
					jsonType = 17;
				}
				else if (rawClass.isArray())
				{
					jsonType = 5;
				}
				else if (ClassLiteral<Enum>.Value.isAssignableFrom(this.rawClass))
				{
					jsonType = 6;
				}
				else if (ClassLiteral<Date>.Value == rawClass)
				{
					jsonType = 8;
				}
				else if (HasStaticValueOf())
				{
					jsonType = 2;
				}
				else if (ClassLiteral<CharSequence>.Value.isAssignableFrom(this.rawClass))
				{
					jsonType = 2;
				}
				else
				{
					jsonType = 7;
				}
			}
			return jsonType;
		}

		/// <summary>
		/// Returns the type's generic arguments, or null when there are none, and caches the
		/// answer.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 34, 98, 140, 113, 146, 113, 41, 254, 69,
			3, 99, 103, 131, 110, 101, 106, 105, 100, 135,
			99, 167, 136, 106, 131
		})]
		internal virtual java.lang.reflect.Type[] GetTypeArguments()
		{
			if (typeArguments == null)
			{
				java.lang.reflect.Type[] array;
				if (type is ParameterizedType)
				{
					// Get is called on each argument to check that it can be resolved; a type
					// variable or wildcard fails the Class cast in ToRawClass, so List<T> ends up
					// with no arguments.
					array = ((ParameterizedType)type).getActualTypeArguments();
					try
					{
						java.lang.reflect.Type[] array2 = array;
						int num = array2.Length;
						for (int i = 0; i < num; i++)
						{
							java.lang.reflect.Type val = array2[i];
							Get(val);
						}
					}
					catch (System.Exception)
					{
						array = emptyTypes;
					}
				}
				else
				{
					// A plain class takes over the arguments of its generic superclass, so a class
					// extending ArrayList<String> reports [String]; the ?? is needed because the
					// recursive call returns null instead of an empty array.
					java.lang.reflect.Type genericSuperclass = rawClass.getGenericSuperclass();
					if (genericSuperclass != null)
					{
						array = Get(genericSuperclass).GetTypeArguments() ?? emptyTypes;
					}
					else
					{
						array = emptyTypes;
					}
				}
				typeArguments = array;
			}
			// The emptyTypes sentinel stays cached, but callers see null for it.
			return (typeArguments.Length != 0) ? typeArguments : null;
		}

		[Signature("(Lcom/solrivik/lib/json/JsonSubTypeResolver<*>;)V")]
		[LineNumberTable(new byte[]
		{
			159, 23, 98, 104
		})]
		internal virtual void SetSubTypeResolver(JsonSubTypeResolver resolver)
		{
			subTypeResolver = resolver;
		}

		[LineNumberTable(469)]
		internal virtual bool HasSubTypeResolver()
		{
			return subTypeResolver != null;
		}

		/// <summary>
		/// Builds the field list on the first call through FieldsLoader, which writes fields
		/// itself; if that run throws, the field stays null.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 62, 98, 105, 242, 118
		})]
		internal virtual Field[] GetFields()
		{
			if (fields == null)
			{
				AccessController.doPrivileged(new FieldsLoader(this), CallerId());
			}
			return fields;
		}

		/// <summary>
		/// Triggers InitValueOfMode if needed and reports whether mode 1, a static valueOf(String),
		/// was chosen.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 92, 66, 137, 135
		})]
		internal virtual bool HasStaticValueOf()
		{
			if (valueOfMode == 0)
			{
				InitValueOfMode();
			}
			return valueOfMode == 1;
		}

		/// <summary>
		/// Reduces a generic type to its erased Class. For example, List&lt;String&gt;[] becomes
		/// List[] by making a zero-length array of the component's raw class and taking its class.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 67, 130, 105, 104, 109, 105, 104, 104, 150
		})]
		[Signature("(Ljava/lang/reflect/Type;)Ljava/lang/Class<*>;")]
		private Class ToRawClass(java.lang.reflect.Type type)
		{
			if (type is ParameterizedType)
			{
				ParameterizedType parameterizedType = (ParameterizedType)type;
				return (Class)parameterizedType.getRawType();
			}
			if (type is GenericArrayType)
			{
				GenericArrayType genericArrayType = (GenericArrayType)type;
				java.lang.reflect.Type genericComponentType = genericArrayType.getGenericComponentType();
				return Object.instancehelper_getClass(Array.newInstance(ToRawClass(genericComponentType), 0));
			}
			// Any other Type, such as a type variable or wildcard, fails this cast with
			// ClassCastException.
			return (Class)type;
		}

		/// <summary>
		/// Chooses how ConvertValue parses strings; Character, String and Enum are tested before
		/// any valueOf lookup.
		/// </summary>
		[Throws(new string[] { "cytanor.lib.json.JsonException" })]
		[LineNumberTable(new byte[]
		{
			159, 99, 98, 123, 109, 110, 109, 147, 205, 127,
			11, 113, 138, 223, 0, 3, 98, 168
		})]
		private void InitValueOfMode()
		{
			if (ClassLiteral<Character>.Value == rawClass || Character.TYPE == rawClass)
			{
				valueOfMode = 2;
				return;
			}
			if (ClassLiteral<String>.Value == rawClass)
			{
				valueOfMode = 3;
				return;
			}
			if (ClassLiteral<Enum>.Value.isAssignableFrom(this.rawClass))
			{
				valueOfMode = 4;
				return;
			}
			try
			{
				// getMethod finds only public methods, including inherited ones; when none exists,
				// the catch below falls back to mode 3.
				valueOfMethod = rawClass.getMethod("valueOf", new Class[1] { ClassLiteral<String>.Value }, CallerId());
				// Bit 8 is the Java STATIC modifier; an instance valueOf cannot be called without
				// an object, so it is treated like mode 3.
				if ((valueOfMethod.getModifiers() & 8) > 0)
				{
					valueOfMode = 1;
				}
				else
				{
					valueOfMode = 3;
				}
			}
			catch (Exception)
			{
				valueOfMode = 3;
			}
		}

		/// <summary>
		/// Instances come only from Get and VoidTypeInfo, so each type is meant to have one cached
		/// info; the raw class is worked out once here.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 118, 66, 233, 45, 236, 84, 110, 104
		})]
		private JsonTypeInfo(java.lang.reflect.Type type)
			: base()
		{
			fieldCache = new ConcurrentHashMap();
			rawClass = ToRawClass(type);
			this.type = type;
		}
	}
}
