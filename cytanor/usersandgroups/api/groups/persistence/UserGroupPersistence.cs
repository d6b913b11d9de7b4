/*
 * Declares the storage contract for user groups: creating, loading and iterating groups, renaming
 * them, re-parenting them, changing their data, members and permissions, deactivating them and
 * deleting them. Every changing call except delete and deleteAll takes the group's GUID and a
 * timestamp and returns a UserGroupInfo. init receives the set of GroupTypeDef values and the
 * field and group type association map.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.id;
using cytanor.persistence;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;
using javax.annotation;

namespace cytanor.usersandgroups.api.groups.persistence
{
  [SourceFile("SourceFile")]
  public interface UserGroupPersistence
  {
    UserGroupInfo deactivate(GUID groupId, bool flag, long timestamp);

    void delete(GUID groupId);

    [Signature("()Ljava/util/Iterator<Lcom/solrivik/usersandgroups/api/groups/UserGroupInfo;>;")]
    Iterator getUserGroupInfoIterator();

    [Signature("(Ljava/util/Set<Lcom/solrivik/usersandgroups/api/groups/GroupTypeDef;>;Lcom/solrivik/usersandgroups/api/FieldAndGroupTypeAssociationMap;)V")]
    void init(Set groupTypes, FieldAndGroupTypeAssociationMap associations);

    /// <summary>
    /// The annotations require a non-null groupId and allow a null parentId.
    /// </summary>
    UserGroupInfo saveNew([DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})] GUID groupId, [DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nullable;"})] GUID parentId, string name, GroupType type, long timestamp, MutableUserGroupData data);

    UserGroupInfo setGroupName(GUID groupId, string name, long timestamp);

    /// <summary>
    /// Per the annotations, parentId may be null while groupId may not.
    /// </summary>
    UserGroupInfo setParentGroup([DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})] GUID groupId, [DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nullable;"})] GUID parentId, long timestamp);

    UserGroupInfo updateGroupData(GUID groupId, long timestamp, MutableUserGroupData data);

    /// <summary>
    /// Both maps go from a member's GUID to the set of MembershipType values being added or
    /// removed, per the signature.
    /// </summary>
    [Signature("(Lcom/solrivik/id/GUID;JLjava/util/Map<Lcom/solrivik/id/GUID;Ljava/util/Set<Lcom/solrivik/usersandgroups/api/groups/MembershipType;>;>;Ljava/util/Map<Lcom/solrivik/id/GUID;Ljava/util/Set<Lcom/solrivik/usersandgroups/api/groups/MembershipType;>;>;)Lcom/solrivik/usersandgroups/api/groups/UserGroupInfo;")]
    UserGroupInfo updateMembers(GUID groupId, long timestamp, Map addedMembers, Map removedMembers);

    /// <summary>
    /// Permissions travel here as sets of name strings, per the signature.
    /// </summary>
    [Signature("(Lcom/solrivik/id/GUID;JLjava/util/Set<Ljava/lang/String;>;Ljava/util/Set<Ljava/lang/String;>;)Lcom/solrivik/usersandgroups/api/groups/UserGroupInfo;")]
    UserGroupInfo updatePermissions(GUID groupId, long timestamp, Set addedPermissions, Set removedPermissions);

    void deleteAll();

    /// <summary>
    /// Annotated Nullable, so callers must handle a null result.
    /// </summary>
    [DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nullable;"})]
    UserGroupInfo load(GUID groupId);
  }
}
