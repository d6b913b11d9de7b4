/*
 * Carries a user's list of LoginDescription entries, together with the display name of the system
 * authentication, for JSON transfer. Only the list has a getter; the display name is kept in a
 * field.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.annotations;
using java.util;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.usersandgroups.api.ui.fields.user
{
    [SourceFile("SourceFile")]
    [JsonData]
    public class LoginSettingsDescription : Object
    {
        [LineNumberTable(new byte[]
        {
            159, 137, 130,
            105
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private LoginSettingsDescription()
        {
        }

        /// <summary>
        /// The list is expected to hold LoginDescription items, but its contents are not checked.
        /// </summary>
        [Signature("(Ljava/util/List<Lcom/solrivik/usersandgroups/api/ui/fields/user/LoginDescription;>;Ljava/lang/String;)V")]
        [LineNumberTable(new byte[]
        {
            159, 135, 162,
            105, 104, 104
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LoginSettingsDescription(List logins, string systemAuthDisplayName)
        {
            // Keeps the caller's list object itself, so later changes the caller makes to it show
            // through getLogins.
            this.logins = logins;
            this.systemAuthDisplayName = systemAuthDisplayName;
        }

        [Signature("()Ljava/util/List<Lcom/solrivik/usersandgroups/api/ui/fields/user/LoginDescription;>;")]
        [LineNumberTable(41)]
        public virtual List getLogins()
        {
            // Returns the stored list object, not a copy; after the private constructor it is
            // null.
            return this.logins;
        }

        [Signature("Ljava/util/List<Lcom/solrivik/usersandgroups/api/ui/fields/user/LoginDescription;>;")]
        private List logins;
        private string systemAuthDisplayName;
    }
}
