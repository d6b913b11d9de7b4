/*
 * Builds and saves the permission field of a user group. getFieldValue lists every known
 * permission as a PermissionDescription and marks the group's current permissions by key. It then
 * lets matching PermissionPatcher plugins adjust both lists and sorts the descriptions with the
 * nested comparator. save takes the chosen keys back, runs the same patchers, maps the keys to
 * permissions and records only the difference from the group's current set in the update data.
 * Both paths pick patchers the same way: those with no group key, or with one equal to this
 * definition's group key.
 */
using ikvm.@internal;
using IKVM.Attributes;
using java.lang;
using java.util;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using cytanor.usersandgroups.api.groups;
using cytanor.usersandgroups.api.ui.fields.values;

namespace cytanor.usersandgroups.api.ui.fields.group
{
    [SourceFile("SourceFile")]
    public class PermissionGroupFieldDefinition : StringListGroupFieldDefinition
    {
        /// <summary>
        /// A null group gives an empty selection, but the full list of permission descriptions is
        /// still returned, so a group with no info yet can be shown with the same field.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {  
        159, 132, 130, 103, 100, 136, 103, 103, 125, 106, 
        127, 37, 234, 61, 236, 70, 127, 20, 111, 131, 
        114, 127, 2, 106, 116, 138, 131, 237, 82, 127, 
        0, 119
    })]
        public override PermissionFieldValue getFieldValue(UserGroupInfo groupInfo)
        {
			Set set = new HashSet();
			if (groupInfo != null)
			{
				set = groupInfo.getPermissions();
			}
			ArrayList arrayList = new ArrayList();
			ArrayList arrayList2 = new ArrayList();
			cytanor.permissions.Permission[] array = cytanor.permissions.Permission.values();
			int num = array.Length;
			int num3;
            
			for (int i = 0; i < num; i = num3 + 1)
			{
				cytanor.permissions.Permission permission = array[i];
				cytanor.permissions.PermissionCategory category = permission.getCategory();
				// A permission without a category gets category sort id 10000, which places it
				// after categories with smaller sort ids; for example, categories with ids 10 and
				// 20 come first, then the uncategorized permissions.
				PermissionDescription o = new PermissionDescription(permission.getCategoryKey(), permission.getCategoryDisplayName(), (category != null) ? category.getSortId() : 10000, permission.getParentKey(), permission.getKey(), permission.getDisplayName(), permission.getSortId());
				arrayList.add(o);
				num3 = i;
			}
			// The selection is kept as key strings rather than Permission objects, which is the
			// same form that save receives back and resolves with Permission.valueOf.
			Iterator iterator = set.iterator();
			while (iterator.hasNext())
			{
				cytanor.permissions.Permission permission2 = (cytanor.permissions.Permission)iterator.next();
				arrayList2.add(permission2.getKey());
			}
            // Patchers run after both lists are built and before sorting, so any descriptions they
            // add are sorted with the rest; a patcher whose group key is null applies to every
            // group.
            java.util.List list = cytanor.plugin.ServerPluginManager.getInstance().get(ClassLiteral<PermissionPatcher>.Value);
			Iterator iterator2 = list.iterator();
			while (iterator2.hasNext())
			{
				PermissionPatcher permissionPatcher = (PermissionPatcher)iterator2.next();
				string groupKey = permissionPatcher.getGroupKey();
				if (groupKey == null || String.instancehelper_equals(groupKey, getGroupKey()))
				{
					permissionPatcher.patchGetFields(arrayList, arrayList2);
				}
			}
			Collections.sort(arrayList, new PermissionGroupFieldDefinition.PermissionDescriptionComparator(this));
			// The descriptions are copied into an array here, so later changes to arrayList do not
			// reach the returned value.
			PermissionFieldValue permissionFieldValue = new PermissionFieldValue(arrayList2, (PermissionDescription[])arrayList.toArray(new PermissionDescription[arrayList.size()]));
			// The field is shown in a preview only when at least one key is still selected after
			// patching.
			permissionFieldValue.setVisibleInPreview(arrayList2 != null && !arrayList2.isEmpty());
			return permissionFieldValue;
		}

        /// <summary>
        /// Fixes the field type to fieldtype_permission; the group key, field key and priority go
        /// to the base unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 134, 130, 113 })]
        public PermissionGroupFieldDefinition(string groupKey, string fieldKey, int prio) : base(groupKey, fieldKey, "fieldtype_permission", prio)
        {
		}

        /// <summary>
        /// value must be an ArrayList of key strings, as produced for this field, and each entry
        /// must be accepted by Permission.valueOf. Patchers receive the list before it is parsed,
        /// so the entries present after patching are the ones that get saved.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 
        159, 119, 130, 114, 167, 136, 113, 127, 1, 106, 
        116, 137, 131, 127, 1, 106, 106, 131, 127, 1, 
        127, 13, 137, 127, 13, 233, 59, 236, 72
    })]
        public override void save(UserGroupInfo userGroup, UserGroupUpdateData userGroupUpdateData, object value)
        {
			Set set = (userGroup == null) ? new HashSet() : userGroup.getPermissions();
			HashSet hashSet = new HashSet();
            java.util.ArrayList arrayList = (java.util.ArrayList)value;
			java.util.List list = cytanor.plugin.ServerPluginManager.getInstance().get(ClassLiteral<PermissionPatcher>.Value);
			Iterator iterator = list.iterator();
			while (iterator.hasNext())
			{
				PermissionPatcher permissionPatcher = (PermissionPatcher)iterator.next();
				string groupKey = permissionPatcher.getGroupKey();
				if (groupKey == null || String.instancehelper_equals(groupKey, getGroupKey()))
				{
					permissionPatcher.patchSaveFields(arrayList);
				}
			}
			Iterator iterator2 = arrayList.iterator();
			while (iterator2.hasNext())
			{
				string text = (string)iterator2.next();
				cytanor.permissions.Permission value2 = cytanor.permissions.Permission.valueOf(text);
				hashSet.add(value2);
			}
			// Only changes are recorded. With a current set {A, B} and chosen keys for {B, C}, A
			// is added as removed, C as added, and B is left out. Permissions outside
			// Permission.values() are never compared.
			cytanor.permissions.Permission[] array = cytanor.permissions.Permission.values();
			int num = array.Length;
			int num3;
			for (int i = 0; i < num; i = num3 + 1)
			{
				cytanor.permissions.Permission permission = array[i];
				if (set.contains(permission) && !hashSet.contains(permission))
				{
					userGroupUpdateData.addRemovedPermission(permission);
				}
				if (!set.contains(permission) && hashSet.contains(permission))
				{
					userGroupUpdateData.addAddedPermission(permission);
				}
				num3 = i;
			}
		}
        [LineNumberTable(128)]
        public override string getLabel()
        {
            return null;
        }

        /// <summary>
        /// The group argument is not consulted; availability depends only on the current check for
        /// the users-and-groups manager permission.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(136)]
        public override bool isAvailable(UserGroupInfo userGroup)
        {
            return cytanor.permissions.SystemPermissionChecker.checkAccess(UsersAndGroups.PERMISSION_USERS_AND_GROUPS_MANAGER);
        }

        /// <summary>
        /// Returns the same object as getFieldValue, for callers that reach the method through its
        /// FieldValue return type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(25)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        public virtual FieldValue __na4cab722c7fc3095fb0cd52c(UserGroupInfo ugi)
		{
			return this.getFieldValue(ugi);
		}

        /// <summary>
        /// Orders descriptions by category sort id, then by permission sort id, then by key
        /// ignoring case; getFieldValue uses it to sort the description list before building the
        /// value.
        /// </summary>
        [SpecialName]
        [InnerClass(null, 0)]
        [Signature("Ljava/lang/Object;Ljava/util/Comparator<Lcom/solrivik/usersandgroups/api/ui/fields/PermissionDescription;>;")]
        [EnclosingMethod(null, "getFieldValue", "(Lcytanor.usersandgroups.api.groups.UserGroupInfo;)Lcytanor.usersandgroups.api.ui.fields.values.PermissionFieldValue;")]
        internal class PermissionDescriptionComparator : Object, Comparator
		{
			private readonly PermissionGroupFieldDefinition fieldDefinition;

			[MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 159, 125, 98, 104, 104, 101, 170, 104, 104, 101, 138 })]
			public virtual int comparePermissions(PermissionDescription pd1, PermissionDescription pd2)
			{
				// Example: category ids 5 and 10 decide at once and give -1; with equal
				// categories, sort ids 3 and 1 give 1; only when both pairs match are the keys
				// compared, so admin and Admin compare as 0.
				int categorySortId = pd1.getCategorySortId();
				int categorySortId2 = pd2.getCategorySortId();
				if (categorySortId != categorySortId2)
				{
					return (categorySortId < categorySortId2) ? -1 : 1;
				}
				int sortId = pd1.getSortId();
				int sortId2 = pd2.getSortId();
				if (sortId != sortId2)
				{
					return (sortId < sortId2) ? -1 : 1;
				}
				return String.instancehelper_compareToIgnoreCase(pd1.getKey(), pd2.getKey());
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(66)]
            internal PermissionDescriptionComparator(PermissionGroupFieldDefinition pgfd)
			{
				this.fieldDefinition = pgfd;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(66)]
            [Modifiers(Modifiers.Synthetic | Modifiers.Public)]
			public virtual int compare(object obj1, object obj2)
			{
				return this.comparePermissions((PermissionDescription)obj1, (PermissionDescription)obj2);
			}

			/// <summary>
			/// The default comparator methods from here on delegate to the Comparator interface
			/// helpers, with this comparator as the base ordering.
			/// </summary>
			[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
			public virtual Comparator thenComparing(Comparator f)
			{
				return Comparator.__n992a14a2cb15bee3f22bad92(this, f);
			}

			[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
			public virtual Comparator reversed()
			{
				return Comparator.__n0fc25931f46fc65a052dbe47(this);
			}

			[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
			public virtual Comparator thenComparing(java.util.function.Function f, Comparator g)
			{
				return Comparator.__n992a14a2cb15bee3f22bad92(this, f, g);
			}

			[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
			public virtual Comparator thenComparing(java.util.function.Function f)
			{
				return Comparator.__n992a14a2cb15bee3f22bad92(this, f);
			}

			[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
			public virtual Comparator thenComparingInt(java.util.function.ToIntFunction f)
			{
				return Comparator.__nb04b953c84fde04b7646fdaf(this, f);
			}

			[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
			public virtual Comparator thenComparingLong(java.util.function.ToLongFunction f)
			{
				return Comparator.__na9863834c1fecd6e3862a9ac(this, f);
			}

			[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
			public virtual Comparator thenComparingDouble(java.util.function.ToDoubleFunction f)
			{
				return Comparator.__nf585929e0bbd59de4c59f838(this, f);
			}

            /// <summary>
            /// Uses Object equality, so two comparators are equal only when they are the same
            /// instance.
            /// </summary>
            bool Comparator.equals(object f) => Object.instancehelper_equals(this, f);
		}
	}
}
