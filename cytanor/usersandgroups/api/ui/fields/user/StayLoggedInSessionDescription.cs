/*
 * Describes one stay-logged-in session for JSON transfer: hash token, client id, provider,
 * operating system and browser with their ids, last use time, and whether the session is the
 * current one and whether it is active. All values are set by the public constructor; there are no
 * setters, and only the client id and hash token have getters.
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
    public class StayLoggedInSessionDescription : Object
    {
        [LineNumberTable(68)]
        public virtual string getClientID()
        {
            return this.clientID;
        }

        [LineNumberTable(76)]
        public virtual string getHashToken()
        {
            return this.hashToken;
        }

        [LineNumberTable(new byte[]
        {
            159, 134, 130,
            105
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private StayLoggedInSessionDescription()
        {
        }

        /// <summary>
        /// Seven string parameters come in a row, so the argument order must match exactly; a swap
        /// such as os with osID compiles without error.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 130, 129,
            71, 105, 104,
            104, 104, 105,
            105, 105, 105,
            105, 104, 104
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StayLoggedInSessionDescription(string hashToken, string clientID, string provider, string os, string osID,
            string browser, string browserID, long lastUse, bool current, bool active)
        {
            // current and active each pass through an int and back, ending as the same bool that
            // was passed in.
            int num = current ? 1 : 0;
            int num2 = active ? 1 : 0;
            this.hashToken = hashToken;
            this.clientID = clientID;
            this.provider = provider;
            this.os = os;
            this.osID = osID;
            this.browser = browser;
            this.browserID = browserID;
            this.lastUse = lastUse;
            this.current = num != 0;
            this.active = num2 != 0;
        }

        private string hashToken;

        private string clientID;

        private string provider;

        private string os;

        private string browser;

        private long lastUse;

        private string osID;

        private string browserID;

        private bool current;

        private bool active;
    }
}
