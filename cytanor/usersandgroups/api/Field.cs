/*
 * Defines a keyed field whose value type is taken from the generic type argument of the concrete
 * subclass. Construction takes the key from the search tag when one is given, checks it with
 * throwIfInvalidKey, lowercases it, then resolves the value type by reflection. validate checks a
 * value against that type. getValidOrDefaultValue runs validate and, on failure, logs and returns
 * a copy of the default from getDefaultValue. copyValue passes null, strings, numbers and booleans
 * through and throws for any other value unless a subclass overrides it.
 */
using System.Runtime.CompilerServices;
using cytanor.search;
using IKVM.Attributes;
using java.lang;

namespace cytanor.usersandgroups.api
{
	[Signature("<VALUE:Ljava/lang/Object;>Ljava/lang/Object;")]
	[SourceFile("Field.java")]
	public abstract class Field : Object
	{
		/// <summary>
		/// Always stored in lower case, so "Dept" and "dept" give the same key.
		/// </summary>
		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private string key;
		/// <summary>
		/// The only field that can change after construction, through setDefaultValue.
		/// </summary>
		[Signature("TVALUE;")]
		private object defaultValue;
		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private SearchTag searchTag;
		[Modifiers(Modifiers.Final | Modifiers.Private)]
		[Signature("Ljava/lang/Class<TVALUE;>;")]
		private Class valueType;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;Lcom/solrivik/search/SearchTag;TVALUE;)V")]
		[LineNumberTable(new byte[] { 159, 128, 66, 105, 100, 137, 114, 104, 104, 109 })]
		private Field(string key, SearchTag searchTag, object defaultValue)
		{
			// A tag replaces the key argument; for example, a tag whose getTag returns "Dept"
			// yields the key "dept".
			if (searchTag != null)
			{
				key = searchTag.getTag();
			}
			this.key = String.instancehelper_toLowerCase(Field.throwIfInvalidKey(key));
			this.defaultValue = defaultValue;
			this.searchTag = searchTag;
			// Runs inside the base constructor and reads only the runtime class, so a subclass
			// that names no type argument fails here.
			valueType = resolveValueType();
		}

		[Signature("()Ljava/lang/Class<TVALUE;>;")]
		[LineNumberTable(new byte[]
		{
			159, 125, 162, 109, 105, 109, 105, 101, 105, 141,
			168
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Class resolveValueType()
		{
			// Only the runtime class's direct generic superclass is read, and its first type
			// argument is taken as the value type.
			java.lang.reflect.Type genericSuperclass = Object.instancehelper_getClass(this).getGenericSuperclass();
			if (genericSuperclass is java.lang.reflect.ParameterizedType)
			{
				java.lang.reflect.Type[] actualTypeArguments = ((java.lang.reflect.ParameterizedType)genericSuperclass).getActualTypeArguments();
				if (actualTypeArguments != null && actualTypeArguments.Length > 0)
				{
					java.lang.reflect.Type type = actualTypeArguments[0];
					// For example, List<String> becomes List, because isAssignableFrom in validate
					// needs a plain Class.
					if (type is java.lang.reflect.ParameterizedType)
					{
						type = ((java.lang.reflect.ParameterizedType)type).getRawType();
					}
					// A type variable or wildcard argument is not a Class, so this cast throws
					// ClassCastException.
					return (Class)type;
				}
			}
			throw new IllegalArgumentException("Wrong generic type declaration");
		}

		[Signature("(TVALUE;)TVALUE;")]
		[LineNumberTable(new byte[] { 159, 93, 98, 124, 131 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object copyValue(object value)
		{
			// Other value types need an overriding copyValue. Otherwise getDefaultValue and
			// getValueForPrivilegedUser throw whenever the default is a non-null value of such a
			// type.
			if (value == null || value is string || value is Number || value is Boolean)
			{
				return value;
			}
			throw new IllegalArgumentException("You need to implement copyValue");
		}

		[Signature("()TVALUE;")]
		[LineNumberTable(171)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public object getDefaultValue()
		{
			return copyValue(defaultValue);
		}

		[LineNumberTable(111)]
		public string getKey()
		{
			return key;
		}

		[LineNumberTable(new byte[]
		{
			159, 120, 162, 131, 100, 105, 126, 105, 110, 167,
			100, 141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string throwIfInvalidKey(string key)
		{
			string text = null;
			if (key == null)
			{
				text = "key must not be null";
			}
			else
			{
				// The space check runs before the empty check, so " " reports the space message. A
				// key made only of tabs passes this check, trims to empty and fails as empty.
				if (key.Contains(" "))
				{
					text = "key must not contain space characters";
				}
				else if (String.instancehelper_isEmpty(String.instancehelper_trim(key)))
				{
					text = "key must not be empty";
				}
			}
			if (text != null)
			{
				throw new IllegalArgumentException(text);
			}
			return key;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 102, 130, 119, 159, 11 })]
		[Signature("(TVALUE;)V")]
		public virtual void validate(object value)
		{
			// Null always passes. Otherwise the value's runtime class must be valueType or a
			// subtype; for example, an Integer passes for Number but fails for String.
			if (value != null && !valueType.isAssignableFrom(Object.instancehelper_getClass(value)))
			{
				string msg = UsersAndGroups.MSG.getMsg("fieldvalidation.invalidvaluetype", new object[]
				{
					Object.instancehelper_getClass(value)
				});
				throw new FieldValidationException(msg);
			}
		}

		[Signature("(Ljava/lang/String;TVALUE;)V")]
		[LineNumberTable(new byte[] { 159, 134, 66, 108 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Field(string key, object defaultValue) : this(key, null, defaultValue)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 132, 98, 106, 100, 145
		})]
		[Signature("(Lcom/solrivik/search/SearchTag;TVALUE;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Field(SearchTag searchTag, object defaultValue) : this(null, searchTag, defaultValue)
		{
			if (searchTag == null)
			{
				throw new IllegalArgumentException("search tag must not be null");
			}
		}

		[LineNumberTable(118)]
		public SearchTag getSearchTag()
		{
			return searchTag;
		}

		[Signature("()Ljava/lang/Class<TVALUE;>;")]
		[LineNumberTable(125)]
		public Class getValueType()
		{
			return valueType;
		}

		[Signature("(TVALUE;Lcom/solrivik/id/GUID;)TVALUE;")]
		[LineNumberTable(new byte[]
		{
			159, 108, 130, 104, 120, 130, 100, 159, 11, 159,
			5, 100, 142, 140
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object getValidOrDefaultValue(object value, [DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nullable;"
		})] cytanor.id.GUID entryID)
		{
			try
			{
				validate(value);
				return value;
			}
			catch (FieldValidationException ex)
			{
				string t;
				if (entryID != null)
				{
					t = String.format("Value of the field \"%s\" defined for entry with ID \"%s\" is invalid. Default value will be used instead. Reason: %s", new object[]
					{
						getKey(),
						entryID,
						Throwable.instancehelper_getMessage(ex)
					});
				}
				else
				{
					t = String.format("Value of the field \"%s\" is invalid. Default value will be used instead. Reason: %s", new object[]
					{
						getKey(),
						Throwable.instancehelper_getMessage(ex)
					});
				}
				// An invalid null value is logged only at debug level; an invalid non-null value
				// is logged as a warning.
				if (value == null)
				{
					UsersAndGroups.LOGGER.debug(t);
				}
				else
				{
					UsersAndGroups.LOGGER.warn(t);
				}
				// The caller gets a copy made by copyValue, not the stored default.
				return getDefaultValue();
			}
		}

		[Signature("()TVALUE;")]
		[LineNumberTable(179)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object getValueForPrivilegedUser()
		{
			// Gives the same copy of the default as getDefaultValue unless a subclass overrides
			// it.
			return copyValue(defaultValue);
		}

		[Signature("(TVALUE;)V")]
		[LineNumberTable(new byte[] { 159, 96, 162, 104 })]
		protected internal virtual void setDefaultValue(object value)
		{
			// Stored without copyValue; copies are made only when the default is read.
			defaultValue = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(208)]
		public override string toString()
		{
			return getKey();
		}

		/// <summary>
		/// Always true here; subclasses can override it.
		/// </summary>
		[LineNumberTable(216)]
		public virtual bool isValueChangeLoggable()
		{
			return true;
		}
	}
}
