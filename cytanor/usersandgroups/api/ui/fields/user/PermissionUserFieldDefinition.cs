/*
 * A user field of type fieldtype_permission that shows and saves an account's permissions.
 * getFieldValue has PermissionDefinitionHelper build descriptions and selected names from the
 * account's permissions. save lets matching PermissionPatcher plugins edit the submitted names,
 * then compares the result against the account's current permissions. Additions and removals are
 * recorded in the UserUpdateData. The field is available only when SystemPermissionChecker grants
 * the users-and-groups manager permission.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using cytanor.permissions;
using cytanor.plugin;
using cytanor.usersandgroups.api.ui.fields.values;
using cytanor.usersandgroups.api.user;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java;
using java.util;

namespace cytanor.usersandgroups.api.ui.fields.user
{
  [SourceFile("SourceFile")]
  public class PermissionUserFieldDefinition : StringListUserFieldDefinition
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {159, 133, 162, 103, 100, 136, 103, 135, 159, 13, 127, 0})]
    public override PermissionFieldValue getFieldValue(UserAccount userAccount)
    {
      // A null account is treated as holding no permissions.
      Set permissions = new HashSet();
      if (userAccount != null)
        permissions = userAccount.getPermissions();
      ArrayList descriptions = new ArrayList();
      ArrayList selectedPermissions = new ArrayList();
      // The helper fills both lists, which start empty here.
      PermissionDefinitionHelper.createPermissionDefinition(permissions, this.getGroupKey(), descriptions, selectedPermissions);
      // The sized array lets toArray return PermissionDescription elements that the cast accepts.
      return new PermissionFieldValue(selectedPermissions, (PermissionDescription[]) descriptions.toArray(new PermissionDescription[descriptions.size()]));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {159, 135, 162, 113})]
    public PermissionUserFieldDefinition(string groupKey, string fieldKey, int prio)
      : base(groupKey, fieldKey, "fieldtype_permission", prio)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {159, 128, 98, 114, 167, 136, 113, 127, 1, 106, 116, 137, 131, 127, 1, 106, 106, 131, 127, 1, 127, 13, 137, 127, 13, 233, 59, 236, 72})]
    public override void save(UserAccount userAccount, UserUpdateData userUpdateData, object value)
    {
      // A null account counts as having no permissions, so every selected one is recorded as
      // added.
      Set oldPermissions = userAccount == null ? new HashSet() : userAccount.getPermissions();
      HashSet hashSet = new HashSet();
      // value must be an ArrayList of permission name strings, or the cast throws.
      ArrayList selectedPermissions = (ArrayList) value;
      List patchers = ServerPluginManager.getInstance().get(ClassLiteral<PermissionPatcher>.Value);
      Iterator patcherIterator = patchers.iterator();
      while (patcherIterator.hasNext())
      {
        PermissionPatcher patcher = (PermissionPatcher) patcherIterator.next();
        string patcherGroupKey = patcher.getGroupKey();
        // A patcher with a null group key applies to every permission field. Patchers edit the
        // list in place before the names are parsed.
        if (patcherGroupKey == null || patcherGroupKey.Equals((object) this.getGroupKey()))
          patcher.patchSaveFields(selectedPermissions);
      }
      Iterator permissionIterator = selectedPermissions.iterator();
      while (permissionIterator.hasNext())
      {
        string permissionName = (string) permissionIterator.next();
        Permission selected = Permission.valueOf(permissionName);
        hashSet.add(selected);
      }
      // Only permissions listed by Permission.values() are compared. For example, old {A, B} and
      // selected {B, C} record A as removed and C as added, and leave B untouched.
      Permission[] permissionArray = Permission.values();
      int length = permissionArray.Length;
      for (int index = 0; index < length; ++index)
      {
        Permission permission = permissionArray[index];
        if (oldPermissions.contains(permission) && !hashSet.contains(permission))
          userUpdateData.addRemovedPermission(permission);
        if (!oldPermissions.contains(permission) && hashSet.contains(permission))
          userUpdateData.addAddedPermission(permission);
      }
    }

    [LineNumberTable(91)]
    public override string getLabel()
    {
      // This field supplies a null label.
      return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(99)]
    public override bool isAvailable(UserAccount userAccount)
    {
      // The account argument is ignored, so the result is the same for every account.
      return SystemPermissionChecker.checkAccess(UsersAndGroups.PERMISSION_USERS_AND_GROUPS_MANAGER);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
    [LineNumberTable(22)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual FieldValue __na4cab722c7fc3095fb0cd52c(UserAccount ua)
    {
      // Forwards to getFieldValue and returns the same result typed as FieldValue.
      return this.getFieldValue(ua);
    }
  }
}
