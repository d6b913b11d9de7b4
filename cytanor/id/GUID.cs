/*
 * Wraps an identifier string made only of 0-9 and a-z and at least 25 characters long. New
 * identifiers come from a UUID, either random or name-based from an int. The UUID's hex digits are
 * read as one number through BigInteger, rendered in base 36 and left-padded with zeros to 25
 * characters. Caller-supplied strings go through checkID and are right-padded instead. Equality,
 * hashing and toString rely only on the id string, and .NET serialization delegates to the IKVM
 * Serialization helpers.
 */
using cytanor.annotations;
using cytanor.error;
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;
using IKVM.Runtime;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;

namespace cytanor.id
{
    /// <summary>
    /// Identifier of at least 25 characters drawn only from 0-9 and a-z.
    /// </summary>
    [Implements(new string[] {
  "java.io.Serializable"})]
    [Serializable]
    [SourceFile("SourceFile")]
    [JsonData(new object[] {
  (byte) 64,
  "Lcom/solrivik/annotations/JsonData;"})]
    public class GUID : java.lang.Object, java.io.Serializable.__Interface, ISerializable
    {
        // A 128-bit value written in base 36 has at most 25 digits.
        public const int MINIMUM_LENGTH = 25;
        // After the public constructor, this holds only 0-9 and a-z and has at least 25
        // characters. It is the only state used by equals, hashCode and toString.
        private string id;

        // Uses a random UUID, so each call yields a different value, always exactly 25 characters
        // long.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 111, 130, 103
        })]
        [DynamicAnnotation(new object[] {
    (byte) 64,
    "Ljavax/annotation/Nonnull;"})]
        public static GUID generateNew()
        {
            java.util.UUID uuid = java.util.UUID.randomUUID();
            return GUID.generateBasedOn(uuid);
        }

        // Returns the already padded id, so valueOf(g.toString()) rebuilds a GUID equal to g
        // without any further padding.
        [LineNumberTable(75)]
        public override string toString()
        {
            return this.id;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(113)]
        [DynamicAnnotation(new object[] {
    (byte) 64,
    "Ljavax/annotation/Nonnull;"})]
        public static GUID valueOf(string value)
        {
            // Behaves exactly like the constructor and throws IllegalArgumentException for null or
            // for any character outside 0-9 and a-z.
            return new GUID(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 119, 130, 101, 131, 100, 131, 111, 131
        })]
        public override bool equals(object obj)
        {
            if (this == obj)
                return true;
            if (obj == null)
                return false;
            // Compares exact runtime types, so an instance of a subclass never equals a plain GUID
            // with the same id.
            if (this.GetType() != obj.GetType())
                return false;
            // Compares the id strings by content, treating two null ids as equal.
            return java.util.Objects.equals(this.id, ((GUID) obj).id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 122, 162, 100, 99, 125
        })]
        public override int hashCode()
        {
            // Produces 31 * 1 + id.hashCode(), so two GUIDs with equal ids always get equal
            // hashes.
            int prime = 31;
            int result = 1;
            // Hash depends only on id, matching equals.
            result = prime * result + (this.id != null ? java.lang.String.instancehelper_hashCode(this.id) : 0);
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 135, 162, 105, 103, 107, 159, 20, 104
        })]
        public GUID(string id)
        {
            // Validation runs on the unpadded input. Padding then builds a char array of the
            // missing length, whose elements start as '\0', and replaces each with '0'.
            GUID.checkID(id);
            // Shorter ids are padded with trailing '0's to 25 characters, so "abc" and
            // "abc0000000000000000000000" become the same GUID; longer ids are kept whole.
            if (java.lang.String.instancehelper_length(id) < MINIMUM_LENGTH)
                id = new java.lang.StringBuilder().append(id).append(java.lang.String.instancehelper_replace(java.lang.String.newhelper(new char[MINIMUM_LENGTH - java.lang.String.instancehelper_length(id)]), char.MinValue, '0')).toString();
            this.id = id;
        }

        // Accepts only lowercase ASCII letters and digits; an empty string passes and is later
        // padded to 25 zeros.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 131, 98, 100, 145, 117, 117, 31, 17, 234,
            69
        })]
        public static void checkID(string id)
        {
            // Checked first because toCharArray below would fail on null.
            if (id == null)
            {
                throw new java.lang.IllegalArgumentException("GUID can not be null");
            }
            char[] charArray = java.lang.String.instancehelper_toCharArray(id);
            int length = charArray.Length;
            for (int index = 0; index < length; ++index)
            {
                // Codes 48-57 are '0'-'9' and 97-122 are 'a'-'z'. Uppercase, punctuation and
                // whitespace are rejected, so "ABC" throws, with the full id quoted in the
                // message.
                int num = charArray[index];
                if (num < 48 || num > 57)
                {
                    if (num < 97 || num > 122)
                    {
                        throw new java.lang.IllegalArgumentException(new java.lang.StringBuilder().append("Invalid GUID: '").append(id).append("'").toString());
                    }
                }
            }
        }

        // Turns a UUID into a base-36 id. Because 36^25 exceeds 2^128, any UUID fits in 25 digits,
        // so the result is never longer than 25 characters.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 106, 162, 127, 45, 107, 159, 19
        })]
        [DynamicAnnotation(new object[] {
    (byte) 64,
    "Ljavax/annotation/Nonnull;"})]
        private static GUID generateBasedOn(java.util.UUID uuid)
        {
            // The UUID's 32 hex digits form one unsigned number, rendered in base 36.
            string str1 = uuid.toString().Replace("-", "");
            // The hex string has no sign, so it parses as a non-negative number. BigInteger writes
            // base-36 digits in lowercase, so the result always passes checkID.
            string str2 = new java.math.BigInteger(str1, 16).toString(36);
            // Leading zeros are added here, unlike the constructor's trailing ones, so the numeric
            // value is preserved; for example a result of 24 digits gets one '0' in front.
            if (java.lang.String.instancehelper_length(str2) < MINIMUM_LENGTH)
                str2 = new java.lang.StringBuilder().append(java.lang.String.instancehelper_replace(java.lang.String.newhelper(new char[MINIMUM_LENGTH - java.lang.String.instancehelper_length(str2)]), char.MinValue, '0')).append(str2).toString();
            // The string already has 25 characters, so the constructor only validates it and adds
            // no trailing zeros.
            return GUID.valueOf(str2);
        }

        // Returns a new, modifiable list of exactly 36 characters, '0' to '9' followed by 'a' to
        // 'z', matching the ranges accepted by checkID.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("()Ljava/util/List<Ljava/lang/Character;>;")]
        [LineNumberTable(new byte[]
        {
            159, 128, 162, 135, 105, 46, 168, 105, 46, 168
        })]
        public static java.util.List getAllValidCharacters()
        {
            java.util.ArrayList arrayList = new java.util.ArrayList();
            for (int index = 48; index <= 57; ++index)
                arrayList.add(java.lang.Character.valueOf((char)index));
            for (int index = 97; index <= 122; ++index)
                arrayList.add(java.lang.Character.valueOf((char)index));
            return arrayList;
        }

        // Deterministic: the same int always yields the same GUID, via a name-based UUID of its
        // decimal text.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 108, 66, 119
        })]
        [DynamicAnnotation(new object[] {
    (byte) 64,
    "Ljavax/annotation/Nonnull;"})]
        public static GUID generateFor(int value)
        {
            // Hashes the UTF-8 bytes of the decimal text, so 42 becomes "42" and -5 becomes "-5",
            // each giving a fixed name-based UUID.
            java.util.UUID uuid = java.util.UUID.nameUUIDFromBytes(java.lang.String.instancehelper_getBytes(java.lang.String.valueOf(value), java.nio.charset.StandardCharsets.UTF_8));
            return GUID.generateBasedOn(uuid);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Obsolete]
        [java.lang.DeprecatedAttribute(new object[] {
    (byte) 64,
    "Ljava/lang/Deprecated;"})]
        [LineNumberTable(162)]
        public virtual string toSQLString()
        {
            // Wraps the id in single quotes. checkID admits no quote characters, so the id itself
            // cannot end the quoted text.
            return new java.lang.StringBuilder().append("'").append(this.toString()).append("'").toString();
        }

        [HideFromJava]
        public static implicit operator java.io.Serializable(GUID guid)
        {
            // Lets a GUID be passed where the java.io.Serializable interface type is expected.
            return java.io.Serializable.Cast(guid);
        }

        [HideFromJava]
        [SecurityCritical]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes the object's fields into the .NET SerializationInfo through the IKVM helper.
            Serialization.writeObject(this, info);
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            this.GetObjectData(info, context);
        }

        [HideFromJava]
        protected GUID(SerializationInfo info, StreamingContext context)
        {
            // Restores fields through the IKVM helper. This constructor does not call checkID or
            // pad the id.
            Serialization.readObject(this, info);
        }
    }
}
