/*
 * Represents a key for binary data that pairs a case-normalised name with a flag saying whether
 * storing under it should update a last-modified value. The constructor validates the name and
 * lowercases it. Equality and hashing then cover both parts, so two keys match only when their
 * lowercased names and their flags both agree.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
namespace cytanor.usersandgroups.api.user
{
    [SourceFile("BinaryDataKey.java")]
    public class BinaryDataKey : Object
    {
        private readonly string key;
        private readonly bool updateLastModified;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 137, 65, 67, 105, 100, 145, 110, 145, 109, 104 })]
        public BinaryDataKey(string key, bool updateLastModified)
        {
            // The flag is staged as an int and converted back to a bool when assigned below; the
            // value is unchanged.
            var up2 = updateLastModified ? 1 : 0;
            if (key == null)
            {
                throw new IllegalArgumentException("key must not be null");
            }

            // The null check must come first because trim would fail on null; a whitespace-only
            // name such as "   " is rejected here.
            if (String.instancehelper_isEmpty(String.instancehelper_trim(key)))
            {
                throw new IllegalArgumentException("key must not be empty after trim");
            }

            // Only the case is normalised, not the whitespace: " Photo " passes the check above
            // and is stored as " photo ", so "Photo" and "PHOTO" produce equal keys.
            this.key = String.instancehelper_toLowerCase(key);
            this.updateLastModified = (up2 != 0);
        }

        [LineNumberTable(35)]
        public virtual string getKey()
        {
            return key;
        }

        [LineNumberTable(43)]
        public virtual bool shouldUpdateLastModified()
        {
            return updateLastModified;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 130, 162, 100, 99, 125, 123 })]
        public override int hashCode()
        {
            int num2 = 1;
            int num3 = 31 * num2 + ((key != null) ? String.instancehelper_hashCode(key) : 0);
            // 1231 and 1237 are the same constants Java's Boolean.hashCode uses for true and
            // false. If the key's hash is h and the flag is true, the result is 31 * (31 + h) +
            // 1231.
            return 31 * num3 + (updateLastModified ? 1231 : 1237);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 127, 162, 101, 99, 100, 99, 111, 99, 104, 105, 105, 99, 116,
			99, 111, 99 })]
        public override bool equals([In] object obj)
        {
            if (this == obj)
            {
                return true;
            }

            if (obj == null)
            {
                return false;
            }

            // Comparing exact runtime types means a subclass instance never equals a
            // BinaryDataKey, even when both fields match.
            if (GetType() != obj.GetType())
            {
                return false;
            }

            BinaryDataKey binaryDataKey = (BinaryDataKey)obj;
            if (key == null)
            {
                if (binaryDataKey.key != null)
                {
                    return false;
                }
            }
            else
            {
                if (!String.instancehelper_equals(key, binaryDataKey.key))
                {
                    return false;
                }
            }

            if (updateLastModified != binaryDataKey.updateLastModified)
            {
                return false;
            }

            return true;
        }
    }
}
