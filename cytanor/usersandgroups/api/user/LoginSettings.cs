/*
 * Holds a user's login identity: a required source and login ID, plus optional additional data and
 * an optional display name. The public constructors check the source and ID with the two static
 * throwIf methods before storing anything, and callers can use those same methods on their own.
 * The login ID is treated without regard to case: equals compares it ignoring case, and hashCode
 * hashes its lowercased form, so equal objects get equal hashes. The other fields are compared
 * exactly.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.lib.util;
using cytanor.annotations;
using java.lang;
namespace cytanor.usersandgroups.api.user
{
    [SourceFile("LoginSettings.java")]
    [JsonData]
    public class LoginSettings : Object
    {
        private string loginSource;
        private string loginID;
        private string additionalData;
        private string displayName;

        /// <summary>
        /// Passes a null display name, so getDisplayName reports whatever the fallback rule below
        /// yields for it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 135, 162, 109 })]
        public LoginSettings([In] string loginSource, [In] string loginID, [In] string additionalData)
            : this(loginSource, loginID, additionalData, default(string))
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(82)]
        public virtual string getDisplayName()
        {
            // Falls back to the login ID whenever StringFunctions.isEmpty reports the display name
            // empty. For example, if the ID is "jdoe" and the display name is empty, the result is
            // "jdoe".
            return !StringFunctions.isEmpty(displayName) ? displayName : loginID;
        }

        [LineNumberTable(66)]
        public virtual string getLoginID()
        {
            return loginID;
        }

        [LineNumberTable(59)]
        public virtual string getLoginSource()
        {
            return loginSource;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 117, 162, 100, 145, 110, 145 })]
        public static void throwIfInvalidLoginID([In] string loginID)
        {
            // The null test runs before trim, which would otherwise throw on null. "  " fails the
            // second test, while " jdoe " passes and is kept untrimmed.
            if (loginID == null)
            {
                throw new IllegalArgumentException("login ID must not be null");
            }

            if (String.instancehelper_isEmpty(String.instancehelper_trim(loginID)))
            {
                throw new IllegalArgumentException("login ID must not be empty after trim");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 120, 130, 100, 145, 110, 145 })]
        public static void throwIfInvalidLoginSource([In] string loginSource)
        {
            // Applies the same two rules as the login ID check: not null, and not empty after
            // trimming.
            if (loginSource == null)
            {
                throw new IllegalArgumentException("login source must not be null");
            }

            if (String.instancehelper_isEmpty(String.instancehelper_trim(loginSource)))
            {
                throw new IllegalArgumentException("login source must not be empty after trim");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 131, 130, 105, 103, 103, 104, 104, 104, 105 })]
        public LoginSettings([In] string loginSource, [In] string loginID, [In] string additionalData, [In] string displayName)
        {
            // Both checks run before any field is assigned, so invalid input throws without
            // storing anything. The additional data and display name are not checked and may be
            // null.
            throwIfInvalidLoginSource(loginSource);
            throwIfInvalidLoginID(loginID);
            this.loginSource = loginSource;
            this.loginID = loginID;
            this.additionalData = additionalData;
            this.displayName = displayName;
        }

        /// <summary>
        /// Leaves every field null, so equals and hashCode below both handle null fields.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 138, 162, 137 })]
        private LoginSettings()
        {
        }

        [LineNumberTable(73)]
        public virtual string getAdditionalData()
        {
            return additionalData;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 113, 66, 100, 99, 125, 127, 3, 126 })]
        public override int hashCode()
        {
            int num2 = 1;
            int num3 = 31 * num2 + ((additionalData != null) ? String.instancehelper_hashCode(additionalData) : 0);
            // The login ID is lowercased before hashing so that IDs equal under equalsIgnoreCase
            // collide. For example, "JDoe" and "jdoe" both hash as "jdoe".
            int num4 = 31 * num3 + ((loginID != null) ? String.instancehelper_hashCode(String.instancehelper_toLowerCase(loginID)) : 0);
            return 31 * num4 + ((loginSource != null) ? String.instancehelper_hashCode(loginSource) : 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 110, 98, 101, 131, 114, 131, 104, 105, 105, 131, 116, 131, 105, 105, 131,
			116, 131, 105, 105, 131, 116, 163 })]
        public override bool equals([In] object obj)
        {
            if (this == obj)
            {
                return true;
            }

            if (obj == null || (GetType() != obj.GetType()))
            {
                return false;
            }

            LoginSettings loginSettings = (LoginSettings)obj;
            if (additionalData == null)
            {
                if (loginSettings.additionalData != null)
                {
                    return false;
                }
            }
            else
            {
                if (!String.instancehelper_equals(additionalData, loginSettings.additionalData))
                {
                    return false;
                }
            }

            if (loginID == null)
            {
                if (loginSettings.loginID != null)
                {
                    return false;
                }
            }
            else
            {
                // Only the login ID ignores case here. The source and the additional data must
                // match exactly, and the display name is not compared at all.
                if (!String.instancehelper_equalsIgnoreCase(loginID, loginSettings.loginID))
                {
                    return false;
                }
            }

            if (loginSource == null)
            {
                if (loginSettings.loginSource != null)
                {
                    return false;
                }
            }
            else
            {
                if (!String.instancehelper_equals(loginSource, loginSettings.loginSource))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
