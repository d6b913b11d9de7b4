/*
 * Turns a permission value into search tokens: a plain string becomes one token, and a set of
 * Permission objects becomes the set of their keys. Tokens are produced only when the SEARCH bit
 * of type is set, and unlike the text tokenizers the result is not trimmed, lowercased or given
 * variants.
 */
using IKVM.Attributes;
using java.util;
using System.Runtime.CompilerServices;
using cytanor.permissions;
using java.lang;

namespace cytanor.search.tokenizers
{
    [SourceFile("SourceFile")]
    public class PermissionsTokenizer : Object, SearchTokenizer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(16)]
        public PermissionsTokenizer()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/lang/Object;I)Ljava/util/Set<Ljava/lang/String;>;")]
        [LineNumberTable(new byte[] {
            159, 136, 66, 100, 137, 106, 116, 143, 110, 137,
            103, 127, 2, 110, 99, 131
        })]
        [DynamicAnnotation(new object[] {
            (byte)64, "Ljavax/annotation/Nonnull;"
        })]
        public virtual Set tokens([DynamicAnnotation(new object[] {
            (byte)64, "Ljavax/annotation/Nullable;"
        })] object value, int type)
        {
            if (value == null)
            {
                return Collections.emptySet();
            }
            if ((type & SearchTokenizer.SEARCH) <= 0)
            {
                return Collections.emptySet();
            }
            // An exact type check; the string is returned as it is, without splitting or
            // lowercasing.
            if (value.GetType() == typeof(string))
            {
                return Collections.singleton((string)value);
            }
            // Any value that is not a string is cast to a Set whose elements are cast to
            // Permission.
            if (((Set)value).isEmpty())
            {
                return Collections.emptySet();
            }
            // Keys shared by several permissions collapse into one entry of the HashSet.
            HashSet hashSet = new HashSet();
            Iterator iterator = ((Set)value).iterator();

            while (iterator.hasNext())
            {
                Permission permission = (Permission)iterator.next();
                hashSet.add(permission.getKey());
            }
            return hashSet;
        }
    }
}
