/*
 * Holds a value object that pairs a user ID with a string key. Its equality and hash code are
 * based on both fields, so two separately created instances with the same pair are interchangeable
 * as map keys or set members. Instances are created only through the static factory and cannot
 * change afterwards, because the fields are final and have no setters.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.id;
using IKVM.Attributes;

namespace cytanor.usersandgroups.user.persistence
{

    [SourceFile("SourceFile")]
    public class BinaryDataSyncObject : java.lang.Object
    {

        /// <summary>
        /// Final, so the hash code of an instance never changes while it sits in a hash-based
        /// collection.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private GUID userID;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string key;

        [LineNumberTable(new byte[]
        {
            159,
            138,
            162,
            105,
            104,
            104
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private BinaryDataSyncObject(GUID userID, string key)
        {
            this.userID = userID;
            this.key = key;
        }

        /// <summary>
        /// Each call creates a new instance. Equal pairs therefore compare equal through equals,
        /// not through reference identity.
        /// </summary>
        [LineNumberTable(30)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BinaryDataSyncObject of(GUID userID, string key)
        {
            return new BinaryDataSyncObject(userID, key);
        }

        [LineNumberTable(new byte[]
        {
            159,
            133,
            130,
            100,
            99,
            125,
            125
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int hashCode()
        {
            // The hash is 31 * (31 * 1 + hash(key)) + hash(userID), which is 961 + 31 * hash(key)
            // + hash(userID). A null field contributes 0, so an instance with both fields null
            // hashes to 961.
            int prime = 31;
            int result = 1;
            result = prime * result + ((key != null) ? java.lang.String.instancehelper_hashCode(key) : 0);
            return prime * result + ((userID != null) ? userID.hashCode() : 0);
        }

        [LineNumberTable(new byte[]
        {
            159,
            130,
            130,
            101,
            99,
            100,
            99,
            111,
            99,
            104,
            105,
            105,
            99,
            116,
            99,
            105,
            105,
            99,
            116,
            99
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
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
            // Compares exact runtime types, so an instance of a subclass is never equal to an
            // instance of this class.
            if (GetType() != obj.GetType())
            {
                return false;
            }
            BinaryDataSyncObject other = (BinaryDataSyncObject)obj;
            // This comparison is null-safe: two null keys count as equal, and a null key never
            // equals a non-null one. The user ID below is compared the same way.
            if (key == null)
            {
                if (other.key != null)
                {
                    return false;
                }
            }
            else
            {
                if (!java.lang.String.instancehelper_equals(key, other.key))
                {
                    return false;
                }
            }
            if (userID == null)
            {
                if (other.userID != null)
                {
                    return false;
                }
            }
            else
            {
                if (!userID.equals(other.userID))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
