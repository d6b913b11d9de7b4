/*
 * Keeps a table of report-name patterns, each holding per-user and per-role permission bitmasks,
 * and computes the combined access the current login has for a report. The add and remove methods
 * route through addEntry and removeEntry into the nested PermissionEntry, where grants are OR-ed
 * into stored Integer values and removals mask bits out. getAccess reads the current
 * LoginProcessor and tests every stored pattern against the lowercased report name, or against the
 * path when the pattern contains a slash. It then ORs together the wildcard, user and role grants
 * of each matching pattern. checkAccess and the one-argument getAccess build on that result, while
 * equals, toString and isEmpty inspect the same table.
 */
using System.Runtime.CompilerServices;
using cytanor.authentication;
using cytanor.authentication.@base;
using cytanor.lib.util;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace cytanor.permissions.url.legacy
{
    /// <summary>
    /// Permission values are treated as bit flags throughout: grants combine with |, removals clear
    /// bits with &amp; ~, and 0 means no access.
    /// </summary>
    [SourceFile("SourceFile")]
    public class OldPermissionUrlObject : java.lang.Object
    {
        /// <summary>
        /// Selector for addEntry and removeEntry; a value other than this or ENTRY_TYPE_USER leaves
        /// both user and role tables untouched.
        /// </summary>
        internal const int ENTRY_TYPE_ROLE = 1;

        internal const int ENTRY_TYPE_USER = 2;

        /// <summary>
        /// Maps each pattern string, exactly as given, to its PermissionEntry. getAccess lowercases
        /// keys only while matching, so storage and lookups such as containsPattern stay
        /// case-sensitive.
        /// </summary>
        [Signature("Ljava/util/Hashtable<Ljava/lang/String;Lcom/solrivik/permissions/url/legacy/OldPermissionUrlObject$a;>;")]
        private Hashtable patternEntries;

        /// <summary>
        /// Copies the keys into a fresh array sized from the table, so callers can hold the result
        /// while the table changes; order follows Hashtable key iteration.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 89, 66, 114, 115 })]
        public virtual string[] getPatterns()
        {
            string[] array = new string[patternEntries.size()];
            patternEntries.keySet().toArray(array);
            return array;
        }

        /// <summary>
        /// An unknown pattern gets a temporary empty entry that is never stored, so the result is
        /// an empty array rather than null and the table is not changed.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 78, 130, 115, 100, 136, 104, 109 })]
        public virtual string[] getRoleNames(string reportPattern)
        {
            OldPermissionUrlObject.PermissionEntry entry = (OldPermissionUrlObject.PermissionEntry)patternEntries.get(reportPattern);
            if (entry == null)
            {
                entry = new OldPermissionUrlObject.PermissionEntry(null);
            }
            Set set = entry.getRoleNames();
            string[] array = new string[set.size()];
            return (string[])set.toArray(array);
        }

        /// <summary>
        /// Returns 0 both for an unknown pattern and for a role missing from a known pattern, so
        /// the value alone does not tell the two cases apart.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 82, 130, 115, 100, 131
        })]
        public virtual int getRolePermission(string reportPattern, string roleName)
        {
            OldPermissionUrlObject.PermissionEntry entry = (OldPermissionUrlObject.PermissionEntry)patternEntries.get(reportPattern);
            if (entry == null)
            {
                return 0;
            }
            return entry.getRolePermission(roleName);
        }

        /// <summary>
        /// Same as getRoleNames but for the user table: an unknown pattern yields an empty array.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 74, 130, 115, 100, 136, 136, 109 })]
        public virtual string[] getUserNames(string reportPattern)
        {
            OldPermissionUrlObject.PermissionEntry entry = (OldPermissionUrlObject.PermissionEntry)patternEntries.get(reportPattern);
            if (entry == null)
            {
                entry = new OldPermissionUrlObject.PermissionEntry(null);
            }
            Set set = entry.getUserNames();
            string[] array = new string[set.size()];
            return (string[])set.toArray(array);
        }

        /// <summary>
        /// Returns 0 for an unknown pattern; otherwise the entry returns 0 for a user it does not
        /// hold.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 86, 130, 115, 100, 131 })]
        public virtual int getUserPermission(string reportPattern, string userName)
        {
            OldPermissionUrlObject.PermissionEntry entry = (OldPermissionUrlObject.PermissionEntry)patternEntries.get(reportPattern);
            if (entry == null)
            {
                return 0;
            }
            return entry.getUserPermission(userName);
        }

        /// <summary>
        /// Creates and stores the pattern's entry before checking entryType. A call with permission
        /// 0 or an unknown entryType therefore still registers the pattern, holding an empty entry.
        /// Grants are OR-ed into existing bits by PermissionEntry.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 115, 98, 100, 172, 115, 100, 104,
            175, 133, 108, 101, 172
        })]
        internal virtual void addEntry(string reportPattern, int entryType, string name, int permissionType)
        {
            if (reportPattern == null)
            {
                throw new java.lang.IllegalArgumentException();
            }
            OldPermissionUrlObject.PermissionEntry entry = (OldPermissionUrlObject.PermissionEntry)patternEntries.get(reportPattern);
            if (entry == null)
            {
                entry = new OldPermissionUrlObject.PermissionEntry(null);
                patternEntries.put(reportPattern, entry);
            }
            if (entryType == ENTRY_TYPE_ROLE)
            {
                entry.addRolePermission(name, permissionType);
                return;
            }
            if (entryType == ENTRY_TYPE_USER)
            {
                entry.addUserPermission(name, permissionType);
            }
        }

        /// <summary>
        /// Does nothing for an unknown pattern. After clearing bits, a pattern whose entry holds no
        /// users and no roles is dropped. This also drops an empty pattern added by
        /// addReportPattern once any remove call reaches it, whatever the entryType.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 103, 98, 147, 100, 162, 101, 108,
            101, 170, 105, 142
        })]
        internal virtual void removeEntry(string reportPattern, int entryType, string name, int permissionType)
        {
            OldPermissionUrlObject.PermissionEntry entry = (OldPermissionUrlObject.PermissionEntry)patternEntries.get(reportPattern);
            if (entry == null)
            {
                return;
            }
            if (entryType == ENTRY_TYPE_ROLE)
            {
                entry.removeRolePermission(name, permissionType);
            }
            else if (entryType == ENTRY_TYPE_USER)
            {
                entry.removeUserPermission(name, permissionType);
            }
            if (entry.size() == 0)
            {
                patternEntries.remove(reportPattern);
            }
        }

        /// <summary>
        /// Exact key check; no pattern matching or lowercasing is applied here.
        /// </summary>
        [LineNumberTable(69)]
        public virtual bool containsPattern(string reportPattern)
        {
            return patternEntries.containsKey(reportPattern);
        }

        /// <summary>
        /// Result is a bitmask OR-ed over every stored pattern that matches the report. Example:
        /// one matching pattern with user "*" = 1 and role "admin" = 4, caller in admin. The first
        /// pass gives 1, the second adds 4, result 5.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 10, 98, 103, 99, 103, 163, 105,
            105, 104, 195, 109, 167, 114, 104, 117,
            146, 101, 113, 107, 133, 241, 50, 236,
            82, 101, 131, 132, 109, 135, 114, 104,
            117, 114, 104, 105, 136, 106, 142, 107,
            107, 109, 108, 241, 61, 233, 72, 139,
            101, 107, 104, 107, 131, 238, 59, 233,
            38, 236, 100
        })]
        public virtual int getAccess(string reportName, string reportPath)
        {
            LoginProcessor current = LoginProcessor.getCurrent();
            int num = 0;

            // A missing current login or a null report name yields 0, even for patterns granted to
            // "*".
            if (current == null || reportName == null)
                return 0;

            // The name and path are lowercased once here, and each pattern is lowercased at match
            // time, so both sides of every match are lowercase.
            reportName = java.lang.String.instancehelper_toLowerCase(reportName);
            reportPath = java.lang.String.instancehelper_toLowerCase(reportPath);
            string[] patterns = getPatterns();

            for (int i = 0; i < patterns.Length; i++)
            {
                string text = patterns[i];
                // A pattern containing character 47, the ASCII slash, is matched against the path;
                // otherwise it is matched against the bare report name.
                int flag = (java.lang.String.instancehelper_indexOf(text, 47) >= 0) ? 1 : 0;
                int flag2 = ((flag == 0)
                    ? StringFunctions.likeCaseSensitive(reportName, java.lang.String.instancehelper_toLowerCase(text)).booleanValue()
                    : StringFunctions.likeCaseSensitive(reportPath, java.lang.String.instancehelper_toLowerCase(text)).booleanValue()) ? 1 : 0;

                if (flag2 != 0)
                {
                    // The "*" user and "*" role entries apply to every logged-in caller, so this
                    // first pass collects only those.
                    num |= getUserPermission(text, "*");
                    string[] roleNames = getRoleNames(text);
                    if (roleNames != null)
                    {
                        num |= getRolePermission(text, "*");
                    }
                }
            }

            // Once the wildcard bits already equal ReportPermissions.TYPE_ALL, further OR-ing
            // cannot add anything, so the per-user and per-role pass is skipped.
            if (num == ReportPermissions.TYPE_ALL)
            {
                return num;
            }

            // The second pass repeats the same match for each pattern and adds grants specific to
            // this caller.
            for (int j = 0; j < patterns.Length; j++)
            {
                string text2 = patterns[j];
                int flag3 = (java.lang.String.instancehelper_indexOf(text2, 47) >= 0) ? 1 : 0;
                int flag4 = ((flag3 == 0)
                    ? StringFunctions.likeCaseSensitive(reportName, java.lang.String.instancehelper_toLowerCase(text2)).booleanValue()
                    : StringFunctions.likeCaseSensitive(reportPath, java.lang.String.instancehelper_toLowerCase(text2)).booleanValue()) ? 1 : 0;

                if (flag4 != 0)
                {
                    // The login ID is read for each matching pattern. With no login ID, user
                    // grants are skipped, but the role checks below still run.
                    string loginID = current.getLoginID();
                    if (loginID != null)
                    {
                        // The login ID is passed through LoginManager.normalizeSlashes, then
                        // looked up by exact key. The loop below also adds grants from stored
                        // names that equal it after normalizing both sides and ignoring case.
                        string text3 = LoginManager.normalizeSlashes(loginID);
                        num |= getUserPermission(text2, text3);

                        string[] userNames = getUserNames(text2);
                        for (int k = 0; k < userNames.Length; k++)
                        {
                            string strB = LoginManager.normalizeSlashes(userNames[k]);
                            if (java.lang.String.instancehelper_equalsIgnoreCase(strB, text3))
                            {
                                num |= getUserPermission(text2, userNames[k]);
                            }
                        }
                    }

                    string[] roleNames2 = getRoleNames(text2);
                    if (roleNames2 != null)
                    {
                        for (int l = 0; l < roleNames2.Length; l++)
                        {
                            string text4 = roleNames2[l];
                            // Each stored role name is tested with isWebUserInRole; only roles the
                            // caller belongs to contribute bits.
                            if (!current.isWebUserInRole(text4))
                            {
                                continue;
                            }
                            num |= getRolePermission(text2, text4);
                        }
                    }
                }
            }

            return num;
        }

        /// <summary>
        /// Starts with no patterns, so isEmpty is true and getAccess returns 0 until grants are
        /// added.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 138, 130, 233, 75
        })]
        public OldPermissionUrlObject()
        {
            patternEntries = new Hashtable();
        }

        /// <summary>
        /// Registers a pattern with an empty entry; an existing pattern keeps its grants untouched.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 132, 98, 100, 177, 111, 104, 143
        })]
        public virtual void addReportPattern(string reportPattern)
        {
            if (reportPattern == null)
            {
                throw new java.lang.IllegalArgumentException("parameter Pattern: Could not be null.");
            }
            if (!patternEntries.containsKey(reportPattern))
            {
                OldPermissionUrlObject.PermissionEntry entry = new OldPermissionUrlObject.PermissionEntry(null);
                patternEntries.put(reportPattern, entry);
            }
        }

        /// <summary>
        /// Drops the pattern together with all of its user and role grants in one step.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 128, 98, 110
        })]
        public virtual void removeReportPattern(string reportPattern)
        {
            patternEntries.remove(reportPattern);
        }

        /// <summary>
        /// Delegates with the role selector; permissionType bits are OR-ed into whatever the role
        /// already has under this pattern.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 122, 130, 141
        })]
        public virtual void addRolePermission(string reportPattern, string roleName, int permissionType)
        {
            addEntry(reportPattern, ENTRY_TYPE_ROLE, roleName, permissionType);
        }

        /// <summary>
        /// Delegates with the user selector; bits merge into any existing grant for that user.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 118, 66, 109
        })]
        public virtual void addUserPermission(string reportPattern, string userName, int permissionType)
        {
            addEntry(reportPattern, ENTRY_TYPE_USER, userName, permissionType);
        }

        /// <summary>
        /// Clears only the given bits. The role disappears when no bits remain, and the pattern
        /// disappears if its entry is then empty.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 109, 162, 109
        })]
        public virtual void removeRolePermission(string reportPattern, string roleName, int permissionType)
        {
            removeEntry(reportPattern, ENTRY_TYPE_ROLE, roleName, permissionType);
        }

        /// <summary>
        /// Clears only the given bits for the user, with the same cleanup of emptied names and
        /// patterns as for roles.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 106, 98, 109
        })]
        public virtual void removeUserPermission(string reportPattern, string userName, int permissionType)
        {
            removeEntry(reportPattern, ENTRY_TYPE_USER, userName, permissionType);
        }

        /// <summary>
        /// Emits one reports line per pattern, followed by one line per user and then one per role
        /// with its stored bitmask. Order follows Hashtable iteration and is not sorted.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 98, 162, 103, 125, 109, 159, 13,
            115, 122, 157, 111, 127, 16, 159, 21,
            134, 122, 157, 111, 127, 16, 159, 21,
            134, 102
        })]
        public override string toString()
        {
            string text = java.lang.String.newhelper();
            Iterator patternIterator = patternEntries.keySet().iterator();
            while (patternIterator.hasNext())
            {
                string pattern = (string)patternIterator.next();
                text = new StringBuilder().append(text).append("<reports pattern=").append(pattern).append(">\n").toString();
                OldPermissionUrlObject.PermissionEntry entry = (OldPermissionUrlObject.PermissionEntry)patternEntries.get(pattern);
                Iterator userIterator = entry.getUserNames().iterator();
                while (userIterator.hasNext())
                {
                    string userName = (string)userIterator.next();
                    text = new StringBuilder().append(text).append("   <type=user ").append("name=").append(userName).append(" ")
                        .append("permission=").append(entry.getUserPermission(userName)).append(">\n").toString();
                }
                Iterator roleIterator = entry.getRoleNames().iterator();
                while (roleIterator.hasNext())
                {
                    string roleName = (string)roleIterator.next();
                    text = new StringBuilder().append(text).append("   <type=role ").append("name=").append(roleName).append(" ")
                        .append("permission=").append(entry.getRolePermission(roleName)).append(">\n").toString();
                }
            }
            return text;
        }

        /// <summary>
        /// Compares pattern counts, then for each of obj's patterns checks that this object has it.
        /// It also checks that the user and role counts match and that each name held here has the
        /// same bitmask in both objects. Because all stored bitmasks are nonzero, a name missing on
        /// obj's side reads as 0 and fails the comparison.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 32, 162, 108, 136, 104, 136, 103,
            163, 107, 108, 131, 108, 140, 105, 163,
            150, 107, 116, 131, 127, 0, 227, 59,
            233, 73, 108, 140, 105, 163, 107, 116,
            131, 127, 0, 227, 59, 233, 35, 234,
            102, 131
        })]
        public override bool equals(object obj)
        {
            if (obj is OldPermissionUrlObject)
            {
                OldPermissionUrlObject oldPermissionUrlObject = (OldPermissionUrlObject)obj;
                string[] patterns = oldPermissionUrlObject.getPatterns();
                string[] patterns2 = getPatterns();

                if (patterns.Length != patterns2.Length)
                {
                    return false;
                }

                for (int i = 0; i < patterns.Length; i++)
                {
                    if (!containsPattern(patterns[i]))
                    {
                        return false;
                    }

                    string[] userNames = oldPermissionUrlObject.getUserNames(patterns[i]);
                    string[] userNames2 = getUserNames(patterns[i]);
                    if (userNames.Length != userNames2.Length)
                    {
                        return false;
                    }

                    OldPermissionUrlObject.PermissionEntry entry = (OldPermissionUrlObject.PermissionEntry)patternEntries.get(patterns[i]);
                    for (int j = 0; j < userNames2.Length; j++)
                    {
                        if (!OldPermissionUrlObject.PermissionEntry.userTable(entry).containsKey(userNames2[j]))
                        {
                            return false;
                        }
                        if (getUserPermission(patterns[i], userNames2[j]) != oldPermissionUrlObject.getUserPermission(patterns[i], userNames2[j]))
                        {
                            return false;
                        }
                    }

                    string[] roleNames = oldPermissionUrlObject.getRoleNames(patterns[i]);
                    string[] roleNames2 = getRoleNames(patterns[i]);
                    if (roleNames.Length != roleNames2.Length)
                    {
                        return false;
                    }

                    for (int k = 0; k < roleNames2.Length; k++)
                    {
                        if (!OldPermissionUrlObject.PermissionEntry.roleTable(entry).containsKey(roleNames2[k]))
                        {
                            return false;
                        }
                        if (getRolePermission(patterns[i], roleNames2[k]) != oldPermissionUrlObject.getRolePermission(patterns[i], roleNames2[k]))
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// True only if every requested bit is present. Access 5 with rights 4 gives 5 &amp; 4 = 4,
        /// so true; rights 6 gives 4, not 6, so false. rightsToCheck 0 is always true.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 15, 66, 106 })]
        public virtual bool checkAccess(string reportName, string reportPath, int rightsToCheck)
        {
            int access = getAccess(reportName, reportPath);
            return (access & rightsToCheck) == rightsToCheck;
        }

        /// <summary>
        /// Passes an empty path, so patterns containing a slash are matched against "" rather than
        /// a real path.
        /// </summary>
        [LineNumberTable(519)]
        public virtual int getAccess(string reportName)
        {
            return getAccess(reportName, "");
        }

        /// <summary>
        /// True only when no pattern is stored. A pattern with an empty entry, such as one added by
        /// addReportPattern alone, makes this false.
        /// </summary>
        [LineNumberTable(new byte[] { 158, 246, 98, 104 })]
        public virtual bool isEmpty()
        {
            string[] array = getPatterns();

            return (array == null || array.Length == 0) ? 1 != 0 : 0 != 0;
        }

        [SpecialName]
        [InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
        [EnclosingMethod(null, null, null)]
        [Modifiers(Modifiers.Super | Modifiers.Synthetic)]
        internal class SyntheticAccess : java.lang.Object
        {
        }

        /// <summary>
        /// Holds two independent tables for one pattern, each mapping a name to an Integer bitmask:
        /// one for users and one for roles. A name can appear in both tables with separate bits.
        /// </summary>
        [InnerClass(null, Modifiers.Private | Modifiers.Static)]
        internal class PermissionEntry : java.lang.Object
        {
            /// <summary>
            /// Delegates to the private constructor; every caller in the outer class passes null.
            /// </summary>
            [LineNumberTable(287)]
            [Modifiers(Modifiers.Synthetic)]
            internal PermissionEntry(OldPermissionUrlObject.SyntheticAccess opuo)
                : this()
            {
            }

            /// <summary>
            /// Returns the Hashtable's live key view, not a copy, so later changes to the entry
            /// show through it.
            /// </summary>
            [LineNumberTable(396)]
            [Signature("()Ljava/util/Set<Ljava/lang/String;>;")]
            public virtual Set getUserNames()
            {
                return userPermissions.keySet();
            }

            /// <summary>
            /// Static accessor that hands out the internal user table itself; equals uses it for
            /// its containsKey checks.
            /// </summary>
            [LineNumberTable(287)]
            [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
            internal static Hashtable userTable(OldPermissionUrlObject.PermissionEntry opuo)
            {
                return opuo.userPermissions;
            }

            /// <summary>
            /// A missing role yields 0. Stored values are never 0, because adding skips i = 0 and
            /// removal deletes keys whose bits reach 0.
            /// </summary>
            [LineNumberTable(new byte[]
            {
                159, 55, 98, 111, 131
            })]
            public virtual int getRolePermission(string str)
            {
                if (rolePermissions.get(str) == null)
                {
                    return 0;
                }
                return ((java.lang.Integer)rolePermissions.get(str)).intValue();
            }

            /// <summary>
            /// Merges bits: with 1 stored, i = 4 stores 5. i = 0 returns early, so no zero-valued
            /// entry is ever created.
            /// </summary>
            [LineNumberTable(new byte[]
            {
                159, 66, 162, 100, 130, 99, 111, 152,
                106, 143
            })]
            public virtual void addUserPermission(string str, int i)
            {
                if (i == 0)
                {
                    return;
                }
                int num = 0;
                if (userPermissions.containsKey(str))
                {
                    num = ((java.lang.Integer)userPermissions.get(str)).intValue();
                }
                java.lang.Integer value = new java.lang.Integer(i | num);
                userPermissions.put(str, value);
            }

            /// <summary>
            /// Live key view of the role table, as with getUserNames.
            /// </summary>
            [LineNumberTable(404)]
            [Signature("()Ljava/util/Set<Ljava/lang/String;>;")]
            public virtual Set getRoleNames()
            {
                return rolePermissions.keySet();
            }

            /// <summary>
            /// Static accessor returning the internal role table itself, used by equals.
            /// </summary>
            [LineNumberTable(287)]
            [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
            internal static Hashtable roleTable(OldPermissionUrlObject.PermissionEntry opuo)
            {
                return opuo.rolePermissions;
            }

            /// <summary>
            /// Missing user yields 0; otherwise the stored nonzero bitmask is returned.
            /// </summary>
            [LineNumberTable(new byte[]
            {
                159, 52, 130, 111, 131
            })]
            public virtual int getUserPermission(string str)
            {
                if (userPermissions.get(str) == null)
                {
                    return 0;
                }
                return ((java.lang.Integer)userPermissions.get(str)).intValue();
            }

            /// <summary>
            /// Same merge as addUserPermission, applied to the role table: existing bits OR i, with
            /// i = 0 ignored.
            /// </summary>
            [LineNumberTable(new byte[]
            {
                159, 61, 162, 100, 194, 131, 111, 184,
                118
            })]
            public virtual void addRolePermission(string str, int i)
            {
                if (i == 0)
                {
                    return;
                }
                int num = 0;
                if (rolePermissions.containsKey(str))
                {
                    num = ((java.lang.Integer)rolePermissions.get(str)).intValue();
                }
                java.lang.Integer value = new java.lang.Integer(i | num);
                rolePermissions.put(str, value);
            }

            /// <summary>
            /// Counts users plus roles; removeEntry treats 0 as the signal to drop the whole
            /// pattern.
            /// </summary>
            [LineNumberTable(413)]
            public virtual int size()
            {
                return userPermissions.size() + rolePermissions.size();
            }

            /// <summary>
            /// Clears bits with &amp; ~i: with 5 stored, i = 1 leaves 4, which is stored back; a
            /// later i = 4 leaves 0 and the key is removed. i = 0 or an unknown role is a no-op.
            /// </summary>
            [LineNumberTable(new byte[]
            {
                159, 48, 98, 114, 130, 115, 140, 100,
                144, 180
            })]
            public virtual void removeRolePermission(string str, int i)
            {
                if (i == 0 || !rolePermissions.containsKey(str))
                {
                    return;
                }
                java.lang.Integer integer = (java.lang.Integer)rolePermissions.get(str);
                int num = integer.intValue() & ~i;
                if (num == 0)
                {
                    rolePermissions.remove(str);
                    return;
                }
                rolePermissions.put(str, new java.lang.Integer(num));
            }

            /// <summary>
            /// Same masking and key removal as removeRolePermission, applied to the user table.
            /// </summary>
            [LineNumberTable(new byte[]
            {
                159, 37, 130, 114, 130, 115, 140, 100,
                144, 180
            })]
            public virtual void removeUserPermission(string str, int i)
            {
                if (i == 0 || !userPermissions.containsKey(str))
                {
                    return;
                }
                java.lang.Integer integer = (java.lang.Integer)userPermissions.get(str);
                int num = integer.intValue() & ~i;
                if (num == 0)
                {
                    userPermissions.remove(str);
                    return;
                }
                userPermissions.put(str, new java.lang.Integer(num));
            }

            /// <summary>
            /// Both tables start empty, so a new entry has size 0.
            /// </summary>
            [LineNumberTable(new byte[]
            {
                159, 71, 162, 105, 140
            })]
            private PermissionEntry()
            {
                userPermissions = new Hashtable();
                rolePermissions = new Hashtable();
            }

            /// <summary>
            /// User name to Integer bitmask; names are stored exactly as passed, without slash
            /// normalization.
            /// </summary>
            [Signature("Ljava/util/Hashtable<Ljava/lang/String;Ljava/lang/Integer;>;")]
            private Hashtable userPermissions;

            /// <summary>
            /// Role name to Integer bitmask; getAccess checks each key with isWebUserInRole.
            /// </summary>
            [Signature("Ljava/util/Hashtable<Ljava/lang/String;Ljava/lang/Integer;>;")]
            private Hashtable rolePermissions;
        }
    }
}
