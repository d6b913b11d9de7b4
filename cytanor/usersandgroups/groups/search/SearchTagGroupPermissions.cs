/*
 * Reuses the user permissions search tag for groups. The class adds no behaviour of its own and
 * only makes sure the parent's static setup has run before it is used.
 */
namespace cytanor.usersandgroups.groups.search
{
    [IKVM.Attributes.SourceFile("SourceFile")]
    public class SearchTagGroupPermissions : cytanor.usersandgroups.user.search.SearchTagUserPermissions
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public static void EnsureStaticInit()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(8)]
        public SearchTagGroupPermissions()
        {
        }

        [IKVM.Attributes.HideFromJava]
        static SearchTagGroupPermissions()
        {
			// Runs the parent's static initialization whenever this class is first initialized.
			cytanor.usersandgroups.user.search.SearchTagUserPermissions.EnsureStaticInit();
        }
    }
}
