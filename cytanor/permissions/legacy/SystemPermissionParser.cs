/*
 * Converts between the legacy XML text and a SystemPermissions object. readPermissions SAX-parses
 * into a fresh object through startElement. writePermissions first runs the merge subclass over
 * the original XML, which adds unknown granted keys to the caller's object, and then serializes
 * that object. The XML has a systempermissions root holding user and role elements, each named by
 * a name attribute. Each of those holds permission elements with name and value attributes.
 */
using System;
using cytanor.logging;
using java.util;
using org.xml.sax;
using org.xml.sax.helpers;

namespace cytanor.permissions.legacy
{
    [Obsolete]
    public class SystemPermissionParser : DefaultHandler
    {
        internal const string KEY_NAME = "name";
        internal const string KEY_VALUE = "value";
        internal const string KEY_USER = "user";
        internal const string KEY_ROLE = "role";
        private const string KEY_SYSTEMPERMISSIONS = "systempermissions";
        internal const string KEY_PERMISSION = "permission";

        /// <summary>
        /// Set by parse before any SAX event arrives; startElement here and in the merge subclass
        /// writes into it.
        /// </summary>
        internal SystemPermissions target;

        /// <summary>
        /// Set of the user or role opened last; it is already stored in target, so adds go straight
        /// into target.
        /// </summary>
        private HashSet currentPermissions;

        /// <summary>
        /// When true, unknown keys are created through valueOfExistingOrCreate instead of being
        /// dropped.
        /// </summary>
        private bool allPermissions = false;

        private void parse(SystemPermissions sp, string str)
        {
            this.target = sp;
            // Null or empty input leaves target as passed in, so readPermissions returns an empty
            // object and writePermissions merges nothing.
            if ((str == null) || str.Length == 0)
            {
                return;
            }

            InputSource input = new InputSource(new java.io.StringReader(str));
            javax.xml.parsers.SAXParserFactory saxParserFactory = cytanor.classloader.LoaderUtils.newSaxParserFactory();
            // External general and parameter entities are switched off, so the parser reads only
            // the given string.
            saxParserFactory.setFeature("http://xml.org/sax/features/external-general-entities", false);
            saxParserFactory.setFeature("http://xml.org/sax/features/external-parameter-entities", false);
            javax.xml.parsers.SAXParser saxParser = saxParserFactory.newSAXParser();

            // ParserAdapter wraps the SAX1 Parser so that this handler receives SAX2
            // ContentHandler events such as startElement.
            ParserAdapter parserAdapter = new ParserAdapter(saxParser.getParser());

            parserAdapter.setContentHandler(this);
            parserAdapter.parse(input);
        }

        /// <summary>
        /// Emits the whole document in one pass of SAX events into a transformer writing UTF-8 with
        /// indentation. All users come before all roles; order within each group follows the map's
        /// key iteration.
        /// </summary>
        private static void write(java.io.Writer w, SystemPermissions sp)
        {
            javax.xml.transform.sax.SAXTransformerFactory transformerFactory = (javax.xml.transform.sax.SAXTransformerFactory)javax.xml.transform.TransformerFactory.newInstance();
            javax.xml.transform.stream.StreamResult result = new javax.xml.transform.stream.StreamResult(w);
            javax.xml.transform.sax.TransformerHandler handler = transformerFactory.newTransformerHandler();
            javax.xml.transform.Transformer transformer = handler.getTransformer();
            transformer.setOutputProperty("encoding", "UTF-8");
            transformer.setOutputProperty("indent", "yes");
            handler.setResult(result);
            handler.startDocument();

            HashMap permissions = sp.getPermissions();
            ArrayList userList = new ArrayList();
            ArrayList roleList = new ArrayList();
            Iterator iterator = permissions.keySet().iterator();
            while (iterator.hasNext())
            {
                PermissionHolder holder = (PermissionHolder)iterator.next();
                if (holder.getType() == PermissionHolder.TYPE.USER)
                {
                    userList.add(holder);
                }
                else
                {
                    roleList.add(holder);
                }
            }

            // The root element wraps both groups.
            handler.startElement("", "", KEY_SYSTEMPERMISSIONS, new AttributesImpl());
            writeHolders(handler, userList, true, sp);
            writeHolders(handler, roleList, false, sp);
            handler.endElement("", "", KEY_SYSTEMPERMISSIONS);
            handler.endDocument();
        }

        /// <summary>
        /// Writes one element per holder with a non-empty set and one permission element per entry,
        /// each with value "true". A holder with an empty set produces no output, so it is gone
        /// after a round trip.
        /// </summary>
        private static void writeHolders(ContentHandler ch, ArrayList al, bool isUser, SystemPermissions sp)
        {
            AttributesImpl attr = new AttributesImpl();
            string type = isUser ? KEY_USER : KEY_ROLE;
            for (int i = 0; i < al.size(); i++)
            {
                HashSet permissions = sp.getPermissions((PermissionHolder)al.get(i));
                if (!permissions.isEmpty())
                {
                    // The same attributes object is reused for every holder, so it must be cleared
                    // first.
                    attr.clear();
                    attr.addAttribute("", "", KEY_NAME, "CDATA", ((PermissionHolder)al.get(i)).getName());
                    ch.startElement("", "", type, attr);
                    Iterator iterator = permissions.iterator();
                    while (iterator.hasNext())
                    {
                        Permission permission = (Permission)iterator.next();
                        AttributesImpl permAttr = new AttributesImpl();
                        permAttr.addAttribute("", "", KEY_NAME, "CDATA", permission.getKey());
                        permAttr.addAttribute("", "", KEY_VALUE, "CDATA", "true");
                        ch.startElement("", "", KEY_PERMISSION, permAttr);
                        ch.endElement("", "", KEY_PERMISSION);
                    }
                    ch.endElement("", "", type);
                }
            }
        }

        /// <summary>
        /// Any failure is logged and an empty SystemPermissions is returned, dropping whatever was
        /// parsed before the error.
        /// </summary>
        public static SystemPermissions readPermissions(string xmlString, bool allPermissions)
        {
            try
            {
                SystemPermissionParser spp = new SystemPermissionParser();
                spp.allPermissions = allPermissions;
                spp.parse(new SystemPermissions(), xmlString);
                return spp.target;
            }
            catch (Exception ex)
            {
                LogManager.getConfigLogger().error(ex);
                return new SystemPermissions();
            }
        }

        /// <summary>
        /// Unknown keys are dropped in this form.
        /// </summary>
        public static SystemPermissions readPermissions(string xmlString)
        {
            return readPermissions(xmlString, false);
        }

        /// <summary>
        /// A user or role element registers a new empty set in target at once, so a holder with no
        /// granted entries is still present. Permission elements add to the set of the holder
        /// opened last.
        /// </summary>
        public override void startElement(string uri, string localName, string name, Attributes attributes)
        {
            string key = attributes.getValue(KEY_NAME);
            switch (localName)
            {
                case KEY_USER:
                    currentPermissions = new HashSet();
                    target.setPermissions(new PermissionHolder(key, PermissionHolder.TYPE.USER), currentPermissions);
                    break;
                case KEY_ROLE:
                    currentPermissions = new HashSet();
                    target.setPermissions(new PermissionHolder(key, PermissionHolder.TYPE.ROLE), currentPermissions);
                    break;
                case KEY_PERMISSION:
                    try
                    {
                        // parseBoolean is true only for "true" in any letter case; a missing or
                        // other value skips the entry.
                        if (java.lang.Boolean.parseBoolean(attributes.getValue(KEY_VALUE)))
                        {
                            // valueOf throws IllegalArgumentException for an unknown key, which
                            // the catch below swallows.
                            Permission permission = allPermissions ? Permission.valueOfExistingOrCreate(key) : Permission.valueOf(key);
                            currentPermissions.add(permission);
                        }
                    }
                    catch (java.lang.IllegalArgumentException)
                    {
                        // unknown permissions are ignored
                    }
                    break;
            }
        }

        /// <summary>
        /// Modifies the caller's permissions object: unknown granted keys from originalXml are
        /// added to it before it is written. Merge failures are only logged. Write failures are
        /// logged and rethrown, with non-runtime exceptions wrapped in RuntimeException.
        /// </summary>
        public static string writePermissions(SystemPermissions permissions, string originalXml)
        {
            java.io.StringWriter stringWriter = new java.io.StringWriter();
            try
            {
                SystemPermissionMergeParser spmp = new SystemPermissionMergeParser();
                spmp.parse(permissions, originalXml);
            }
            catch (Exception ex)
            {
                LogManager.getConfigLogger().error(ex);
            }
            try
            {
                write(stringWriter, permissions);
            }
            catch (java.lang.RuntimeException ex)
            {
                LogManager.getConfigLogger().error(ex);
                throw;
            }
            catch (Exception ex)
            {
                LogManager.getConfigLogger().error(ex);
                throw new java.lang.RuntimeException(ex);
            }
            // Flushes before the buffer is read into the returned string.
            stringWriter.flush();
            return stringWriter.toString();
        }
    }
}
