/*
 * Declares storage for user accounts. It covers loading single accounts or lists of them,
 * iterating account IDs with an optional filter, creating accounts, and updating their data,
 * permissions, login settings, active flag and timestamps. It also covers deleting accounts and
 * keeping binary data per user and key as streams. The nested __DefaultMethods supplies the
 * no-argument iterator by passing a null filter to the filtered one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using cytanor.id;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.util;
using javax.annotation;

namespace cytanor.usersandgroups.api.user.persistence
{
  [SourceFile("SourceFile")]
  public interface UserPersistence
  {
    UserAccount load(GUID userId);

    InputStream loadBinaryData(GUID userId, string key);

    [Modifiers(Modifiers.Public)]
    [Signature("()Ljava/util/Iterator<Lcom/solrivik/id/GUID;>;")]
    Iterator getUserAccountIdIterator();

    [Signature("(Ljava/util/List<Lcom/solrivik/id/GUID;>;I)Ljava/util/List<Lcom/solrivik/usersandgroups/api/user/UserAccount;>;")]
    List load(List userIds, int count);

    [Signature("(Ljava/lang/String;)Ljava/util/Iterator<Lcom/solrivik/id/GUID;>;")]
    Iterator getUserAccountIdIterator([DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nullable;"})] string filter);

    [Signature("(Ljava/util/List<Lcom/solrivik/usersandgroups/api/UserField<Ljava/lang/Object;>;>;)V")]
    void init(List fields);

    UserAccount saveNew(GUID userId, UserAccountType type, long created, long lastModified, bool active, MutableUserData data);

    UserAccount updateData(GUID userId, long lastModified, MutableUserData data);

    /// <summary>
    /// Permissions travel here as sets of name strings, per the signature.
    /// </summary>
    [Signature("(Lcom/solrivik/id/GUID;JLjava/util/Set<Ljava/lang/String;>;Ljava/util/Set<Ljava/lang/String;>;)Lcom/solrivik/usersandgroups/api/user/UserAccount;")]
    UserAccount updatePermissions(GUID userId, long lastModified, Set addedPermissions, Set removedPermissions);

    /// <summary>
    /// The added and removed login settings come as lists of LoginSettings, per the signature.
    /// </summary>
    [Signature("(Lcom/solrivik/id/GUID;JLjava/util/List<Lcom/solrivik/usersandgroups/api/user/LoginSettings;>;Ljava/util/List<Lcom/solrivik/usersandgroups/api/user/LoginSettings;>;)Lcom/solrivik/usersandgroups/api/user/UserAccount;")]
    UserAccount updateLoginSettings(GUID userId, long lastModified, List addedSettings, List removedSettings);

    UserAccount setAccountActive(GUID userId, long lastModified, bool active);

    UserAccount setLastModified(GUID userId, long lastModified);

    UserAccount setLastAccess(GUID userId, long lastAccess);

    void delete(GUID userId);

    void deleteAll();

    [Signature("(Ljava/util/List<Lcom/solrivik/id/GUID;>;)Ljava/util/List<Lcom/solrivik/usersandgroups/api/user/UserAccount;>;")]
    List load(List userIds);

    bool hasUserDataFor(GUID userId);

    /// <summary>
    /// size is an int, so a single stored item can declare at most 2,147,483,647 bytes.
    /// </summary>
    void saveBinaryData(GUID userId, string key, InputStream data, int size);

    void deleteBinaryData(GUID userId, string key);

    long getAccountFileSize(GUID userId);

    /// <summary>
    /// The no-argument overload relies on getUserAccountIdIterator(string) accepting the null
    /// filter that its annotation allows.
    /// </summary>
    [HideFromJava]
    public static class __DefaultMethods
    {
      // The default lists every account: no filter.
      public static Iterator getUserAccountIdIterator(UserPersistence self) => self.getUserAccountIdIterator(null);
    }
  }
}
