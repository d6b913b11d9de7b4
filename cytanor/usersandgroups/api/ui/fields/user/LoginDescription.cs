/*
 * Holds one login of a user for JSON transfer: provider, login type, display names, color, login
 * id, a uid and whether the login may be deleted. The public constructor sets every field except
 * uid, which is set afterwards through setUid. The private no-argument constructor leaves every
 * field at its default, null or false.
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
    public sealed class LoginDescription : Object
    {
        /// <summary>
        /// Stays null until setUid is called.
        /// </summary>
        [LineNumberTable(63)]
        public String getUid()
        {
            return uid;
        }

        [LineNumberTable(71)]
        public String getColor()
        {
            return color;
        }

        [LineNumberTable(79)]
        public String getDisplayName()
        {
            return displayName;
        }

        [LineNumberTable(87)]
        public String getLoginID()
        {
            return loginID;
        }

        [LineNumberTable(95)]
        public String getLogintype()
        {
            return logintype;
        }

        [LineNumberTable(103)]
        public String getLoginDisplayName()
        {
            return loginDisplayName;
        }

        [LineNumberTable(111)]
        public String getProvider()
        {
            return provider;
        }

        [LineNumberTable(new byte[]
        {
            159, 136, 98,
            105
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private LoginDescription()
        {
        }

        /// <summary>
        /// Six string parameters come in a row (provider, logintype, displayName, color, loginID,
        /// loginDisplayName), so a swapped pair still compiles. Note that displayName comes before
        /// color here.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 132, 65, 68,
            105, 104, 104, 104,
            105, 105, 105, 104
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LoginDescription(string provider, string logintype, string displayName, string color, string loginID,
            string loginDisplayName, bool deletable)
        {
            // deletable passes through an int and back, ending as the same bool that was passed
            // in.
            int num = deletable ? 1 : 0;
            this.provider = provider;
            this.logintype = logintype;
            this.displayName = displayName;
            this.color = color;
            this.loginID = loginID;
            this.loginDisplayName = loginDisplayName;
            this.deletable = num != 0;
        }

        [LineNumberTable(new byte[]
        {
            159, 129, 162,
            104
        })]
        public void setUid(string uid)
        {
            // Each call replaces the previous uid; null is accepted.
            this.uid = uid;
        }

        private string provider;

        private string logintype;

        private string color;

        private string displayName;

        private string loginID;

        private string loginDisplayName;

        private string uid;

        private bool deletable;
    }
}
