/*
 * Holds, in memory, a map from PermissionHolder to its set of granted Permission objects. The sets
 * are stored and returned by reference, so changes made through getPermissions act on this object
 * directly. hasPermission grants a permission only when every ancestor along its parent-key chain
 * is held too. getHoldersWithAnyPermissions filters the holders of one type through HolderFilter,
 * which calls hasAnyPermission and hence hasPermission.
 */
using System;
using java.util;
using java.util.function;
using java.util.stream;

namespace cytanor.permissions.legacy
{
    [Serializable]
    [Obsolete]
    public partial class SystemPermissions : java.io.Serializable.__Interface
    {
        /// <summary>
        /// Values are HashSets; setPermissions with null removes the entry instead of storing null.
        /// </summary>
        private readonly HashMap holderPermissions = new HashMap();

        /// <summary>
        /// Returns a new set, so adding to or removing from it leaves the map unchanged.
        /// </summary>
        public virtual Set getHolder(PermissionHolder.TYPE type)
        {
            Set keySet = holderPermissions.keySet();
            HashSet hashSet = new HashSet();
            Iterator iterator = keySet.iterator();
            while (iterator.hasNext())
            {
                PermissionHolder permissionHolder = (PermissionHolder)iterator.next();
                if (permissionHolder.getType().Equals(type))
                {
                    hashSet.add(permissionHolder);
                }
            }
            return hashSet;
        }

        /// <summary>
        /// A permission counts only if it and each ancestor are in the holder's set. For example, a
        /// key whose parent key is P and which is held without P yields false. Recursion stops at a
        /// key whose getParentKey is null.
        /// </summary>
        public virtual bool hasPermission(PermissionHolder holder, Permission permission)
        {
            HashSet holders = (HashSet)holderPermissions.get(holder);
            if (holders == null)
            {
                return false;
            }
            if (!holders.contains(permission))
            {
                return false;
            }

            // a granted permission also requires its parent
            string parentKey = permission.getParentKey();
            if (parentKey == null)
            {
                return true;
            }

            // valueOfExistingOrCreate yields a Permission even for a parent key that is not a
            // known constant, so the check does not throw.
            Permission permissionParent = Permission.valueOfExistingOrCreate(parentKey);
            return hasPermission(holder, permissionParent);
        }

        /// <summary>
        /// Stores the given set itself, so later changes by the caller show up here.
        /// </summary>
        public virtual void setPermissions(PermissionHolder holder, HashSet permissions)
        {
            if (permissions == null)
            {
                holderPermissions.remove(holder);
            }
            else
            {
                holderPermissions.put(holder, permissions);
            }
        }

        public SystemPermissions()
        {
        }

        /// <summary>
        /// Returns the map's own key set, which changes along with the map.
        /// </summary>
        public virtual Set getHolder()
        {
            return holderPermissions.keySet();
        }

        /// <summary>
        /// Creates and stores a set on first use for a holder.
        /// </summary>
        public virtual void addPermission(PermissionHolder holder, Permission permission)
        {
            HashSet holders = (HashSet)holderPermissions.get(holder);
            if (holders == null)
            {
                holders = new HashSet();
                setPermissions(holder, holders);
            }
            holders.add(permission);
        }

        /// <summary>
        /// Does nothing for an unknown holder; a holder whose set becomes empty stays in the map.
        /// </summary>
        public virtual void removePermission(PermissionHolder holder, Permission permission)
        {
            HashSet holders = (HashSet)holderPermissions.get(holder);
            if (holders == null)
            {
                return;
            }
            holders.remove(permission);
        }

        /// <summary>
        /// Null when the holder has no entry.
        /// </summary>
        public virtual HashSet getPermissions(PermissionHolder holder)
        {
            return (HashSet)holderPermissions.get(holder);
        }

        public virtual HashMap getPermissions()
        {
            return holderPermissions;
        }

        public virtual void removeHolder(PermissionHolder holder)
        {
            holderPermissions.remove(holder);
        }

        public virtual bool containsHolder(PermissionHolder holder)
        {
            return holderPermissions.containsKey(holder);
        }

        /// <summary>
        /// Keeps holders of the given type that pass hasPermission for at least one listed
        /// permission. An empty permissions array gives an empty result.
        /// </summary>
        public virtual Set getHoldersWithAnyPermissions(PermissionHolder.TYPE role,
            params Permission[] permissions)
        {
            Set ownHolder = getHolder(role);
            List listPermission = Arrays.asList(permissions);
            return (Set)ownHolder.stream()
                .filter(new HolderFilter(this, listPermission))
                .collect(Collectors.toSet());
        }

        // True when the holder has at least one of the permissions.
        private bool hasAnyPermission(List permissions, PermissionHolder holder)
        {
            Iterator iterator = permissions.iterator();
            while (iterator.hasNext())
            {
                if (hasPermission(holder, (Permission)iterator.next()))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adapts hasAnyPermission to Predicate for the stream filter; and, negate and or use the
        /// interface's default methods.
        /// </summary>
        private sealed class HolderFilter : Predicate
        {
            private readonly SystemPermissions owner;
            private readonly List permissions;

            internal HolderFilter(SystemPermissions owner, List permissions)
            {
                this.owner = owner;
                this.permissions = permissions;
            }

            public bool test(object obj)
            {
                return owner.hasAnyPermission(permissions, (PermissionHolder)obj);
            }

            public Predicate @and(Predicate other)
            {
                return Predicate.__DefaultMethods.and(this, other);
            }

            public Predicate negate()
            {
                return Predicate.__DefaultMethods.negate(this);
            }

            public Predicate @or(Predicate other)
            {
                return Predicate.__DefaultMethods.or(this, other);
            }
        }
    }
}
