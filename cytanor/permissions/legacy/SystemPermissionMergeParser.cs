/*
 * Reads the original permission XML a second time and copies into the target only the granted
 * entries whose keys Permission.valueOf rejects. Each one is attached to the user or role opened
 * most recently. Entries with known keys are left alone, so the target's own grants for them
 * stand. The base class parse must set target first, and a user or role element must come before
 * its permission elements.
 */
using System;
using java.util;
using org.xml.sax;

namespace cytanor.permissions.legacy
{
    [Obsolete]
    public class SystemPermissionMergeParser : SystemPermissionParser
    {
        /// <summary>
        /// Holder of the most recent user or role element; the permission elements that follow are
        /// added under it.
        /// </summary>
        private PermissionHolder currentHolder;

        public override void startElement(string uri, string localName, string name, Attributes attributes)
        {
            string key = attributes.getValue(KEY_NAME);
            switch (localName)
            {
                case KEY_USER:
                    currentHolder = new PermissionHolder(key, PermissionHolder.TYPE.USER);
                    break;
                case KEY_ROLE:
                    currentHolder = new PermissionHolder(key, PermissionHolder.TYPE.ROLE);
                    break;
                case KEY_PERMISSION:
                    try
                    {
                        // Called only to test whether the key is known; a known key returns
                        // normally and nothing is merged.
                        Permission.valueOf(key);
                    }
                    catch (java.lang.IllegalArgumentException)
                    {
                        // keep granted permissions of the original data that are not known here
                        if (java.lang.Boolean.parseBoolean(attributes.getValue(KEY_VALUE)))
                        {
                            // The holder may have no set in the target yet, for example when the
                            // caller removed it, so a new set is created and stored before the
                            // add.
                            HashSet temp = target.getPermissions(currentHolder);
                            if (temp == null)
                            {
                                temp = new HashSet();
                                target.setPermissions(currentHolder, temp);
                            }
                            temp.add(new Permission(key));
                        }
                    }
                    break;
            }
        }
    }
}
