/*
 * A validated, case-normalized cache key that maps one-to-one onto prefixed file names. A key must
 * be non-empty ASCII letters and digits, short enough that prefix plus key fits in 200 characters.
 * It is stored lowercased, so equality and hashing ignore the input's case. fromFileName reverses
 * toFileName and returns null for names that do not qualify, and the class also carries Java and
 * .NET serialization hooks.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using ikvm.@internal;
using java.io;
using java.lang;
using cytanor.annotations;

namespace cytanor.cache
{
	[System.Serializable]
	[JsonData(new object[] { (byte)64, "Lcom/solrivik/annotations/JsonData;" })]
	[SourceFile("SourceFile")]
	[Implements(new string[] { "java.io.Serializable" })]
	public class PersistenceKey : global::java.lang.Object, Serializable.__Interface, ISerializable
	{
		public const string FILE_NAME_PREFIX = "solrivik_";

		public const int FILE_NAME_LENGTH_LIMIT = 200;

		// The static initializer sets this to 200 minus the prefix length, which is 191 here, so
		// the longest possible file name is exactly 200 characters.
		internal static int keyValueLengthLimit;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string key;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static int KEY_VALUE_LENGTH_LIMIT
		{
			[HideFromJava]
			get
			{
				return keyValueLengthLimit;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 133, 130, 105, 105, 159, 7, 109 })]
		private PersistenceKey(string keyValue)
		{
			// Validation runs before lowercasing, so mixed-case input is accepted and then
			// normalized: "AbC1" is stored as "abc1".
			if (!isValidKeyValue(keyValue))
			{
				throw new IllegalArgumentException(new StringBuilder().append("given key is invalid: ").append(keyValue).toString());
			}
			key = keyValue.ToLowerInvariant();
		}

		[LineNumberTable(50)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static PersistenceKey create(string key)
		{
			return new PersistenceKey(key);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 121, 130, 113, 131, 114 })]
		public static bool isValidFileNameOfManageableResource(string fileName)
		{
			// The prefix match is ordinal and case-sensitive, and a null name returns false rather
			// than throwing.
			if (fileName == null || !fileName.StartsWith(FILE_NAME_PREFIX, StringComparison.Ordinal))
			{
				return false;
			}
			// The rest after the prefix must itself be a valid key, so "solrivik_" alone is
			// rejected.
			string text = fileName.Substring(FILE_NAME_PREFIX.Length);
			return isValidKeyValue(text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(98)]
		public static bool isValidKeyValue(string keyValue)
		{
			// Null, empty (the pattern needs at least one character), overlong, and any
			// non-alphanumeric input all fail. Java's matches requires the whole string to match.
			return keyValue != null && keyValue.Length <= keyValueLengthLimit && global::java.lang.String.instancehelper_matches(keyValue, "^[a-zA-Z0-9]+$");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 135, 98, 105, 104 })]
		private PersistenceKey()
		{
			// Leaves the key null, and equals and hashCode treat a null key as a value of its own.
			key = null;
		}

		[LineNumberTable(57)]
		public virtual string keyValue()
		{
			return key;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(64)]
		public virtual string toFileName()
		{
			return new StringBuilder().append(FILE_NAME_PREFIX).append(key).toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 124, 98, 105, 114, 138 })]
		public static PersistenceKey fromFileName(string fileName)
		{
			if (isValidFileNameOfManageableResource(fileName))
			{
				string text = fileName.Substring(FILE_NAME_PREFIX.Length);
				// The key goes through create and is lowercased, so a prefixed "ABC" yields key
				// "abc", whose toFileName differs from the input name.
				return create(text);
			}
			return null;
		}

		[LineNumberTable(106)]
		public override string toString()
		{
			return key;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 114, 130, 100, 99, 125 })]
		public override int hashCode()
		{
			int num2 = 1;
			// The result is 31 plus the Java string hash of key, or 31 when key is null. This
			// matches equals, which compares the stored lowercased strings.
			return 31 * num2 + ((key == null) ? 0 : global::java.lang.String.instancehelper_hashCode(key));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			111,
			98,
			101,
			131,
			100,
			131,
			111,
			131,
			104,
			105,
			105,
			131,
			116,
			131
		})]
		public override bool equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			if (obj == null)
			{
				return false;
			}
			// Requires an exact runtime type match, so a subclass instance never equals a base
			// instance.
			if (GetType() != obj.GetType())
			{
				return false;
			}
			cytanor.cache.PersistenceKey persistenceKey = (cytanor.cache.PersistenceKey)obj;
			if (key == null)
			{
				if (persistenceKey.key != null)
				{
					return false;
				}
			}
			else if (!key.Equals(persistenceKey.key))
			{
				return false;
			}
			return true;
		}

		[LineNumberTable(24)]
		static PersistenceKey()
		{
			keyValueLengthLimit = FILE_NAME_LENGTH_LIMIT - FILE_NAME_PREFIX.Length;
		}

		[HideFromJava]
		public static implicit operator Serializable(cytanor.cache.PersistenceKey perkey)
		{
			Serializable result = default(Serializable);
			result.__ref__ = perkey;
			return result;
		}

		[SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Serialization.writeObject(this, info);
		}

		[HideFromJava]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}

		[HideFromJava]
		protected PersistenceKey(SerializationInfo info, StreamingContext context)
		{
			Serialization.readObject(this, info);
		}
	}
}
