/*
 * Checks user names and handles an optional domain prefix. Each public helper first runs
 * throwIfInvalid, which throws IllegalArgumentException for null or whitespace-only names.
 * normalizeSlashChars then turns backslashes into forward slashes, so containsDomain and
 * removeDomain only have to search for '/'. isValid applies the same check but returns false
 * instead of throwing.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
namespace cytanor.usersandgroups.api.user
{
    /// <summary>
    /// Static helpers for user names that may carry a domain prefix separated by a slash or
    /// backslash.
    /// </summary>
    [SourceFile("UserNameUtils.java")]
    public class UserNameUtils : Object
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 138, 98, 103 })]
        public static string normalizeSlashChars([In] string userName)
        {
            throwIfInvalid(userName);
            return String.instancehelper_replace(userName, '\\', '/');
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 126, 98, 100, 145, 110, 145 })]
        public static void throwIfInvalid([In] string userName)
        {
            if (userName == null)
            {
                throw new IllegalArgumentException("user name must not be null");
            }

            // The trim is used only for this check, so " bob" passes and keeps its spaces in any
            // later result.
            if (String.instancehelper_isEmpty(String.instancehelper_trim(userName)))
            {
                throw new IllegalArgumentException("user name must not be empty after trim");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(8)]
        public UserNameUtils()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 135, 66, 104 })]
        public static bool containsDomain([In] string userName)
        {
            string text = normalizeSlashChars(userName);
            // Any slash counts, even at the start or end, so "/bob" and "bob/" both report a
            // domain.
            return String.instancehelper_indexOf(text, '/') > -1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 133, 162, 104, 106, 101, 141 })]
        public static string removeDomain([In] string userName)
        {
            // Cuts at the first slash only: "a/b/c" gives "b/c". Without a slash the original
            // input is returned unchanged.
            string text = normalizeSlashChars(userName);
            int num = String.instancehelper_indexOf(text, '/');
            if (num > -1)
            {
                // The cut is taken from the normalized text, so later backslashes come back as
                // slashes: "a\\b\\c" gives "b/c".
                return String.instancehelper_substring(text, num + 1);
            }

            return userName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 129, 98, 103, 120, 98 })]
        public static bool isValid([In] string userName)
        {
            // Turns the throwing check into a boolean, so null or whitespace-only names give
            // false.
            try
            {
                throwIfInvalid(userName);
                return true;
            }
            catch (IllegalArgumentException)
            {
                return false;
            }
        }
    }
}
