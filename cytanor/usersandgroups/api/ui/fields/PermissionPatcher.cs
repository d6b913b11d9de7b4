/*
 * Lets a plugin adjust permission lists for the field group named by getGroupKey.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;

namespace cytanor.usersandgroups.api.ui.fields
{
  [SourceFile("SourceFile")]
  public interface PermissionPatcher
  {
    [Modifiers(Modifiers.Public)]
    string getGroupKey();

    [Signature("(Ljava/util/ArrayList<Lcom/solrivik/usersandgroups/api/ui/fields/PermissionDescription;>;Ljava/util/ArrayList<Ljava/lang/String;>;)V")]
    void patchGetFields(ArrayList descriptions, ArrayList selectedPermissions);

    /// <summary>
    /// PermissionUserFieldDefinition.save calls this on every patcher whose group key is null or
    /// matches the field's, before the names are turned into permissions.
    /// </summary>
    [Signature("(Ljava/util/ArrayList<Ljava/lang/String;>;)V")]
    void patchSaveFields(ArrayList selectedPermissions);
  }
}
