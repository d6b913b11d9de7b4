/*
 * Carries a list of stay-logged-in sessions and a second list named deleted, both of
 * StayLoggedInSessionDescription items, for JSON transfer. Each constructor starts deleted as a
 * new empty list, so it is never null after construction. sessions is null after the private
 * constructor and holds the caller's list otherwise.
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
    public class StayLoggedInSessionDefinition : Object
    {
        [Signature("()Ljava/util/ArrayList<Lcom/solrivik/usersandgroups/api/ui/fields/user/StayLoggedInSessionDescription;>;")]
        [LineNumberTable(36)]
        public virtual ArrayList getDeleted()
        {
            // Returns the stored list itself, so entries a caller adds to it are kept in this
            // object.
            return this.deleted;
        }

        [Signature("()Ljava/util/ArrayList<Lcom/solrivik/usersandgroups/api/ui/fields/user/StayLoggedInSessionDescription;>;")]
        [LineNumberTable(44)]
        public virtual ArrayList getSessions()
        {
            // Returns null when the object was made through the private constructor.
            return this.sessions;
        }

        [LineNumberTable(new byte[]
        {
            159, 137, 66, 233,
            58, 236, 71
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private StayLoggedInSessionDefinition()
        {
            // Only deleted is initialized here; sessions stays null.
            deleted = new ArrayList();
        }

        [Signature("(Ljava/util/ArrayList<Lcom/solrivik/usersandgroups/api/ui/fields/user/StayLoggedInSessionDescription;>;)V")]
        [LineNumberTable(new byte[]
        {
            159, 136, 162,
            233, 51, 236,
            78, 104
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StayLoggedInSessionDefinition(ArrayList sessions)
        {
            deleted = new ArrayList();
            // Stores the caller's list object, not a copy.
            this.sessions = sessions;
        }

        [Signature("Ljava/util/ArrayList<Lcom/solrivik/usersandgroups/api/ui/fields/user/StayLoggedInSessionDescription;>;"
            )]
        private ArrayList sessions;

        [Signature("Ljava/util/ArrayList<Lcom/solrivik/usersandgroups/api/ui/fields/user/StayLoggedInSessionDescription;>;"
            )]
        private ArrayList deleted;
    }
}
