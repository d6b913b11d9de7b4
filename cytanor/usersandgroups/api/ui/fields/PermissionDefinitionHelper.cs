/*
 * Builds the data a permissions field needs: a sorted list describing every known permission and a
 * list of the keys a given user holds. createPermissionDefinition fills two caller-owned lists in
 * three passes. First it adds every Permission constant, then the held keys, then it lets each
 * PermissionPatcher from the server plugin manager that targets this group key, or every group,
 * edit both lists. The nested comparator orders by category sort id, then permission sort id, then
 * key ignoring case. Sorting runs last, so entries added by patchers are ordered too.
 */
using System;
using cytanor.permissions;
using cytanor.plugin;
using System.Collections;
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;

namespace cytanor.usersandgroups.api.ui.fields
{
    [IKVM.Attributes.SourceFile("SourceFile")]
    public class PermissionDefinitionHelper : java.lang.Object
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(18)]
        public PermissionDefinitionHelper()
        {
        }

        /// <summary>
        /// Appends to permissions and value without clearing them, so entries already present stay
        /// and can be duplicated. userPermissions must not be null, and its iteration order sets
        /// the order of keys in value, which is never sorted. groupKey is used only to choose
        /// patchers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Signature("(Ljava/util/Set<Lcom/solrivik/permissions/Permission;>;Ljava/lang/String;Ljava/util/ArrayList<Lcom/solrivik/usersandgroups/api/ui/fields/PermissionDescription;>;Ljava/util/ArrayList<Ljava/lang/String;>;)V")]
        [LineNumberTable(new byte[]
        {
            159,
            135,
            98,
            119,
            105,
            127,
            31,
            234,
            61,
            234,
            70,
            127,
            1,
            111,
            131,
            114,
            127,
            2,
            106,
            111,
            138,
            131,
            238,
            81
        })]
        public static void createPermissionDefinition(java.util.Set userPermissions, string groupKey, java.util.ArrayList permissions, java.util.ArrayList value)
        {
            // Every defined permission gets a description, whether the user holds it or not;
            // holding is recorded separately in the key list.
            Permission[] array = Permission.values();
            int num = array.Length;
            int i = 0;
            Permission permission;
            PermissionDescription permissionDescription;
            while (true)
            {
                if (i >= num)
                {
                    break;
                }
                permission = array[i];
                PermissionCategory category = permission.getCategory();
                // A permission with no category gets category sort id 10000, so it sorts after
                // every category whose sort id is below that.
                permissionDescription = new PermissionDescription(permission.getCategoryKey(), permission.getCategoryDisplayName(), (category != null) ? category.getSortId() : 10000, permission.getParentKey(), permission.getKey(), permission.getDisplayName(), permission.getSortId());
                permissions.add(permissionDescription);
                i++;
            }
            java.util.Iterator iterator = userPermissions.iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                Permission permission2 = (Permission)iterator.next();
                // Only the key of each held permission is recorded, and value keeps the set's
                // iteration order because it is not sorted afterwards.
                value.add(permission2.getKey());
            }
            // Patchers are looked up again on every call rather than cached.
            java.util.List list = ServerPluginManager.getInstance().get(ClassLiteral<PermissionPatcher>.Value);
            java.util.Iterator iterator2 = list.iterator();
            while (true)
            {
                if (!iterator2.hasNext())
                {
                    break;
                }
                PermissionPatcher permissionPatcher = (PermissionPatcher)iterator2.next();
                string groupKey2 = permissionPatcher.getGroupKey();
                // A patcher with a null group key applies to every group. Otherwise its key must
                // equal groupKey exactly, with case counting. A null groupKey therefore matches
                // only the null-key patchers.
                if (groupKey2 == null || java.lang.String.instancehelper_equals(groupKey2, groupKey))
                {
                    // Patchers see the still unsorted list and may add, remove or change entries
                    // in either list; they run in the plugin manager's list order.
                    permissionPatcher.patchGetFields(permissions, value);
                }
            }
            // Sorting after patching places patcher-added descriptions like the rest.
            // Collections.sort is stable, so entries the comparator rates equal keep their
            // insertion order.
            java.util.Collections.sort(permissions, new PermissionDescriptionComparator());
        }

        /// <summary>
        /// Orders descriptions for the permissions list by category sort id, then permission sort
        /// id, then key.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        [Signature("Ljava/lang/Object;Ljava/util/Comparator<Lcom/solrivik/usersandgroups/api/ui/fields/PermissionDescription;>;")]
        [EnclosingMethod(null, "createPermissionDefinition", "(Ljava.util.Set;Ljava.lang.String;Ljava.util.ArrayList;Ljava.util.ArrayList;)V")]
        internal sealed class PermissionDescriptionComparator : java.lang.Object, java.util.Comparator
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[]
            {
                159,
                130,
                130,
                104,
                104,
                101,
                170,
                104,
                104,
                101,
                138
            })]
            public int comparePermissionDescriptions(PermissionDescription pd1, PermissionDescription pd2)
            {
                // Uses explicit branches rather than subtraction, so sort ids far apart cannot
                // overflow the int result. Example: category ids 20 and 10000 give -1, which puts
                // the first description earlier.
                int categorySortId = pd1.getCategorySortId();
                int categorySortId2 = pd2.getCategorySortId();
                if (categorySortId != categorySortId2)
                {
                    return (categorySortId >= categorySortId2) ? 1 : (-1);
                }
                int sortId = pd1.getSortId();
                int sortId2 = pd2.getSortId();
                if (sortId != sortId2)
                {
                    return (sortId >= sortId2) ? 1 : (-1);
                }
                // With equal category and permission sort ids, keys decide without regard to case:
                // "b.read" sorts before "B.write", and keys that differ only in case compare as 0.
                return java.lang.String.instancehelper_compareToIgnoreCase(pd1.getKey(), pd2.getKey());
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [LineNumberTable(47)]
            internal PermissionDescriptionComparator()
            {
            }

            /// <summary>
            /// Entry point used by Collections.sort; the casts throw if the list holds anything
            /// other than PermissionDescription.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [Modifiers(Modifiers.Public | Modifiers.Synthetic)]
            [LineNumberTable(47)]
            public int compare(object obj1, object obj2)
            {
                return comparePermissionDescriptions((PermissionDescription)obj1, (PermissionDescription)obj2);
            }

            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public java.util.Comparator thenComparing(java.util.Comparator b)
            {
                return java.util.Comparator.__n992a14a2cb15bee3f22bad92(this, b);
            }

            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public java.util.Comparator reversed()
            {
                return java.util.Comparator.__n0fc25931f46fc65a052dbe47(this);
            }

            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public java.util.Comparator thenComparing(java.util.function.Function b, java.util.Comparator c)
            {
                return java.util.Comparator.__n992a14a2cb15bee3f22bad92(this, b, c);
            }

            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public java.util.Comparator thenComparing(java.util.function.Function b)
            {
                return java.util.Comparator.__n992a14a2cb15bee3f22bad92(this, b);
            }

            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public java.util.Comparator thenComparingInt(java.util.function.ToIntFunction b)
            {
                return java.util.Comparator.__nb04b953c84fde04b7646fdaf(this, b);
            }

            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public java.util.Comparator thenComparingLong(java.util.function.ToLongFunction b)
            {
                return java.util.Comparator.__na9863834c1fecd6e3862a9ac(this, b);
            }

            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public java.util.Comparator thenComparingDouble(java.util.function.ToDoubleFunction b)
            {
                return java.util.Comparator.__nf585929e0bbd59de4c59f838(this, b);
            }

            /// <summary>
            /// Equality is identity, so two separate comparator instances never count as equal.
            /// </summary>
            bool java.util.Comparator.equals(object b)
            {
                return java.lang.Object.instancehelper_equals(this, b);
            }
        }
    }
}
