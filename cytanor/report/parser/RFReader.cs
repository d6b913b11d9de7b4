/*
 * Loads the parts of a packaged report, either from a zip stream (a URL is opened as one) or from
 * an unpacked directory, into one in-memory table. The table maps forward-slash relative paths to
 * byte arrays. Every getter is a lookup in that table, and sub-reports use the same layout under a
 * "Sub_<id>/" prefix. Summary metadata is read on demand: the meta.xml bytes are parsed into a
 * name-to-text table, and its date strings are parsed with the shared date format before being
 * pushed into a SummaryInfo. The archive and directory loaders filter entries differently, and
 * only the archive loader sets the core-data flag.
 */
using System;

namespace cytanor.report.parser
{
    public class RFReader : global::java.lang.Object, IOpenDocumentFilters
    {
        /// <summary>
        /// Same value as the DOM Node.ELEMENT_NODE constant; parseMetaInfo uses it to skip text,
        /// comment and other non-element children.
        /// </summary>
        private const short ElementNodeType = 1;

        public RFReader(global::java.io.InputStream @in)
        {
            // The format uses a 12-hour clock with an AM/PM marker and a US locale, so stored
            // timestamps must carry the English AM/PM text to parse. Both the date format and the
            // table must exist before readArchive runs, because loading writes into the table.
            dateFormat = new global::java.text.SimpleDateFormat("yyyy-MM-dd hh:mm:ss a", global::java.util.Locale.US);
            entries = new global::java.util.Hashtable();
            // The zip wrapper is closed when reading ends, so the caller's stream is closed too.
            // Entries are loaded eagerly, so later getters never touch the stream.
            readArchive(@in);
        }

        public virtual byte[] getContent()
        {
            return getEntryBuffer("content.xml");
        }

        public virtual string getMimetype()
        {
            byte[] f = getEntryBuffer("mimetype");
            // Returns null when the archive or directory had no mimetype entry; otherwise the raw
            // bytes are turned into a string by the helper.
            return f != null ? global::java.lang.String.newhelper(f) : null;
        }

        public virtual byte[] getThumbnail()
        {
            return getEntryBuffer("Thumbnails/thumbnail.png");
        }

        public virtual void initSummaryInfo(SummaryInfo summaryInfo)
        {
            // Reads the top-level meta.xml. If it is absent, parseMetaInfo returns an empty table
            // and the text setters receive null.
            applySummaryInfo(getSummaryMetaInfo(), summaryInfo);
        }

        public virtual bool isContainingCoreData()
        {
            // Only the archive loader sets this flag, so a reader built from a directory always
            // reports false.
            return containsCoreData;
        }

        public virtual global::java.util.Properties readMetaProperties()
        {
            // An absent entry yields an empty Properties rather than null. Bytes that are present
            // must be in the XML properties format, or loadFromXML throws.
            byte[] f = getEntryBuffer("metaproperties.xml");
            global::java.util.Properties g = new global::java.util.Properties();
            if (f != null)
            {
                g.loadFromXML(new global::java.io.ByteArrayInputStream(f));
            }

            return g;
        }

        public RFReader(global::java.io.File dir)
        {
            dateFormat = new global::java.text.SimpleDateFormat("yyyy-MM-dd hh:mm:ss a", global::java.util.Locale.US);
            entries = new global::java.util.Hashtable();
            // Directory loading throws FileNotFoundException when no top-level content.xml is
            // found, so this constructor fails for such directories.
            readDirectory(dir);
        }

        public virtual global::java.util.Hashtable getNameToData()
        {
            // Returns the live table, not a copy, so changes made through it are seen by every
            // getter and by clear.
            return entries;
        }

        public virtual byte[] getTranslationOptions()
        {
            return getEntryBuffer("Resources/options.xml");
        }

        public virtual byte[] getImage(string name)
        {
            // For example, getImage("logo.png") looks up "Pictures/logo.png"; the name is appended
            // without any normalization.
            return getEntryBuffer("Pictures/" + name);
        }

        public virtual byte[] getImage(string name, int sub_ID)
        {
            // For example, name "a.png" with sub_ID 3 looks up "Sub_3/Pictures/a.png".
            return getEntryBuffer("Sub_" + sub_ID + "/Pictures/" + name);
        }

        public RFReader(global::java.net.URL url)
            : this(url.openStream())
        {
            this.url = url;
        }

        public virtual byte[] getContent(int sub_ID)
        {
            return getEntryBuffer("Sub_" + sub_ID + "/content.xml");
        }

        public virtual void initSummaryInfo(SummaryInfo summaryInfo, int sub_ID)
        {
            applySummaryInfo(getSummaryMetaInfo(sub_ID), summaryInfo);
        }

        public virtual global::java.util.Properties readMetaProperties(int subID)
        {
            byte[] f = getEntryBuffer("Sub_" + subID + "/metaproperties.xml");
            global::java.util.Properties g = new global::java.util.Properties();
            if (f != null)
            {
                g.loadFromXML(new global::java.io.ByteArrayInputStream(f));
            }

            return g;
        }

        public virtual byte[] getEntryBuffer(string name)
        {
            // Keys are stored with forward slashes, so callers must pass "/"-separated paths.
            // Missing keys return null, and a null name makes Hashtable throw.
            return (byte[])entries.get(name);
        }

        private static byte[] readStream(global::java.io.InputStream @is, bool close)
        {
            // A null stream gives a null buffer rather than an exception.
            if (@is == null)
            {
                return null;
            }

            try
            {
                // The finally block closes the stream only when asked. Zip entries pass false
                // because closing would end the whole ZipInputStream, not just the current entry.
                return global::cytanor.lib.util.IOFunctions.readBytes(@is);
            }
            finally
            {
                if (close)
                {
                    @is.close();
                }
            }
        }

        private void addFile(string str, global::java.io.File f)
        {
            // Backslashes in the key are turned into slashes so that lookups match the archive
            // layout. toByteArray closes the file stream after reading.
            entries.put(str.Replace('\\', '/'), toByteArray(new global::java.io.FileInputStream(f)));
        }

        private void applySummaryInfo(global::java.util.Hashtable h, SummaryInfo si)
        {
            // Text setters are called even when a key is missing, so those fields are overwritten
            // with null.
            si.setAuthor((string)h.get("Author"));
            si.setKeywords((string)h.get("Keyword"));
            si.setComments((string)h.get("Comments"));
            si.setReportTitle((string)h.get("Title"));
            si.setSubject((string)h.get("Subject"));
            si.setTemplate((string)h.get("Template"));
            global::java.util.Date created = null;
            string createdText = (string)h.get("Created");
            // Created is set only when non-empty text exists; a missing or empty value leaves the
            // SummaryInfo's previous value untouched. A parse failure is printed and then stored
            // as null.
            if (createdText != null && createdText.Length > 0)
            {
                try
                {
                    created = dateFormat.parse(createdText);
                }
                catch (global::java.text.ParseException e)
                {
                    BaseUtils.printStackTrace(e);
                }

                si.setCreated(created);
            }

            global::java.util.Date lastSaved = null;
            string lastSavedText = (string)h.get("LastSaved");
            // Same handling as Created: the setter is skipped for missing or empty text, and it
            // receives null on a parse failure.
            if (lastSavedText != null && lastSavedText.Length > 0)
            {
                try
                {
                    lastSaved = dateFormat.parse(lastSavedText);
                }
                catch (global::java.text.ParseException e)
                {
                    BaseUtils.printStackTrace(e);
                }

                si.setLastSaved(lastSaved);
            }
        }

        private static global::java.util.Hashtable parseMetaInfo(byte[] barr)
        {
            global::java.util.Hashtable result = new global::java.util.Hashtable();
            if (barr != null)
            {
                // IO errors are left to propagate; configuration and SAX errors are rethrown
                // unchecked, so malformed meta.xml surfaces as a RuntimeException.
                try
                {
                    global::java.io.ByteArrayInputStream input = new global::java.io.ByteArrayInputStream(barr);
                    global::javax.xml.parsers.DocumentBuilderFactory factory = global::cytanor.classloader.LoaderUtils.newDocumentBuilderFactory();
                    // These two standard SAX features turn off the resolution of external general
                    // and parameter entities while the meta XML is parsed.
                    factory.setFeature("http://xml.org/sax/features/external-general-entities", false);
                    factory.setFeature("http://xml.org/sax/features/external-parameter-entities", false);
                    global::javax.xml.parsers.DocumentBuilder builder = factory.newDocumentBuilder();
                    global::org.w3c.dom.Document document = builder.parse(input);
                    // Only direct children of the root element are read; each one's full text
                    // content, including nested text, becomes its value.
                    global::org.w3c.dom.NodeList nodes = document.getDocumentElement().getChildNodes();
                    System.Text.StringBuilder keywords = new System.Text.StringBuilder();
                    for (int i = 0; i < nodes.getLength(); i++)
                    {
                        global::org.w3c.dom.Node node = nodes.item(i);
                        if (node.getNodeType() == ElementNodeType)
                        {
                            string name = node.getNodeName();
                            string text = node.getTextContent();
                            // Repeated Keyword elements are joined in document order: children
                            // Keyword "a" and Keyword "b" produce "a,b". Any other repeated name
                            // keeps only its last text, because put overwrites.
                            if (name == "Keyword")
                            {
                                if (keywords.Length > 0)
                                {
                                    keywords.Append(",");
                                }

                                keywords.Append(text);
                            }
                            else
                            {
                                result.put(name, text);
                            }
                        }
                    }

                    // Keyword is stored only when at least one keyword had text, so an absent or
                    // empty keyword set leaves the key missing.
                    if (keywords.Length > 0)
                    {
                        result.put("Keyword", keywords.ToString());
                    }
                }
                catch (global::javax.xml.parsers.ParserConfigurationException e)
                {
                    throw new global::java.lang.RuntimeException(e);
                }
                catch (global::org.xml.sax.SAXException e)
                {
                    throw new global::java.lang.RuntimeException(e);
                }
            }

            return result;
        }

        private void readArchive(global::java.io.InputStream @is)
        {
            global::java.util.zip.ZipInputStream zip = null;
            try
            {
                zip = new global::java.util.zip.ZipInputStream(@is);
                global::java.util.zip.ZipEntry entry;
                while ((entry = zip.getNextEntry()) != null)
                {
                    if (entry.isDirectory())
                    {
                        continue;
                    }

                    string path = entry.getName().Replace('\\', '/');
                    // Any CoreData entry sets the flag, even when it is then skipped; only its
                    // ".properties" files are kept.
                    if (path.StartsWith("CoreData/", StringComparison.Ordinal))
                    {
                        containsCoreData = true;
                        if (!path.EndsWith(".properties", StringComparison.Ordinal))
                        {
                            continue;
                        }
                    }
                    else if (!path.StartsWith("Pictures", StringComparison.Ordinal)
                        && !path.StartsWith("Resources", StringComparison.Ordinal)
                        && !path.StartsWith("Sub", StringComparison.Ordinal))
                    {
                        // Other paths are accepted by their last segment alone, so
                        // "META-INF/manifest.xml" and "Thumbnails/thumbnail.png" are stored under
                        // their full paths. An unrecognized name is logged and skipped.
                        string name = path.Substring(path.LastIndexOf('/') + 1);
                        switch (name)
                        {
                            case "content.xml":
                            case "mimetype":
                            case "meta.xml":
                            case "metaproperties.xml":
                            case "manifest.xml":
                            case "thumbnail.png":
                                break;
                            default:
                                BaseUtils.warning("Unknown rpt content file is ignored: " + name);
                                continue;
                        }
                    }

                    // Reads only the current entry's bytes. The key is the normalized full path,
                    // so a later duplicate path replaces the earlier data.
                    byte[] data = readStream(zip, false);
                    entries.put(path, data);
                }
            }
            finally
            {
                if (zip != null)
                {
                    zip.close();
                }
            }
        }

        private void readDirectory(global::java.io.File dir)
        {
            // Only top-level files whose names are recognized are stored directly, under their
            // bare name. Subdirectories are handled case by case below, and unmatched ones are
            // ignored.
            global::java.io.File[] files = dir.listFiles(IOpenDocumentFilters.PackageFilter);
            bool hasContent = false;
            if (files != null)
            {
                foreach (global::java.io.File file in files)
                {
                    string name = file.getName();
                    if (file.isFile())
                    {
                        addFile(name, file);
                        // Only a top-level content.xml counts; a Sub_ folder's content.xml does
                        // not satisfy the check below.
                        if (name == "content.xml")
                        {
                            hasContent = true;
                        }
                    }
                    else if (file.isDirectory())
                    {
                        string subPrefix = "Sub_";
                        if (name == "Thumbnails")
                        {
                            global::java.io.File thumbnail = new global::java.io.File(file, "thumbnail.png");
                            if (thumbnail.exists())
                            {
                                addFile("Thumbnails/thumbnail.png", thumbnail);
                            }
                        }
                        else if (name == "META-INF")
                        {
                            global::java.io.File manifest = new global::java.io.File(file, "manifest.xml");
                            if (manifest.exists())
                            {
                                addFile("META-INF/manifest.xml", manifest);
                            }
                        }
                        else if (name.StartsWith(subPrefix, StringComparison.Ordinal))
                        {
                            global::java.io.File content = new global::java.io.File(file, "content.xml");
                            if (content.exists())
                            {
                                addFile(name + "/content.xml", content);
                            }

                            global::java.io.File meta = new global::java.io.File(file, "meta.xml");
                            if (meta.exists())
                            {
                                addFile(name + "/meta.xml", meta);
                            }

                            global::java.io.File metaProperties = new global::java.io.File(file, "metaproperties.xml");
                            if (metaProperties.exists())
                            {
                                addFile(name + "/metaproperties.xml", metaProperties);
                            }

                            global::java.io.File pictures = new global::java.io.File(file, "Pictures");
                            if (pictures.exists())
                            {
                                global::java.io.File[] pictureFiles = pictures.listFiles();
                                if (pictureFiles != null)
                                {
                                    foreach (global::java.io.File picture in pictureFiles)
                                    {
                                        if (picture.isFile())
                                        {
                                            addFile(name + "/Pictures/" + picture.getName(), picture);
                                        }
                                    }
                                }
                            }
                        }
                        else if (name.StartsWith("Pictures", StringComparison.Ordinal))
                        {
                            global::java.io.File[] pictureFiles = file.listFiles();
                            if (pictureFiles != null)
                            {
                                foreach (global::java.io.File picture in pictureFiles)
                                {
                                    if (picture.isFile())
                                    {
                                        addFile("Pictures/" + picture.getName(), picture);
                                    }
                                }
                            }
                        }
                        else if (name == "Resources")
                        {
                            global::java.io.File options = new global::java.io.File(file, "options.xml");
                            if (options.exists())
                            {
                                addFile("Resources/options.xml", options);
                            }

                            // Besides options.xml, only files named "translation…properties" are
                            // kept, matching the key that getTranslation builds.
                            global::java.io.File[] resourceFiles = file.listFiles();
                            if (resourceFiles != null)
                            {
                                foreach (global::java.io.File resource in resourceFiles)
                                {
                                    string resourceName = resource.getName();
                                    if (resource.isFile() && resourceName.StartsWith("translation", StringComparison.Ordinal)
                                        && resourceName.EndsWith(".properties", StringComparison.Ordinal))
                                    {
                                        addFile("Resources/" + resourceName, resource);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (!hasContent)
            {
                // The error is logged only when BaseUtils.isError() returns true, but the
                // exception below is thrown in every case.
                if (BaseUtils.isError())
                {
                    BaseUtils.error("No content.xml file found in directory: " + dir.getAbsolutePath());
                }

                string missing = dir.getAbsolutePath() + global::java.io.File.separator + "content.xml";
                throw new global::java.io.FileNotFoundException(missing);
            }
        }

        public virtual global::java.util.Hashtable getSummaryMetaInfo()
        {
            // Reparses the stored bytes on every call; nothing is cached.
            return parseMetaInfo(getEntryBuffer("meta.xml"));
        }

        public virtual global::java.util.Hashtable getSummaryMetaInfo(int sub_ID)
        {
            return parseMetaInfo(getEntryBuffer("Sub_" + sub_ID + "/meta.xml"));
        }

        public static byte[] toByteArray(global::java.io.InputStream @is)
        {
            // Always closes the given stream, including when the read throws.
            return readStream(@is, true);
        }

        public virtual global::java.net.URL getURL()
        {
            return url;
        }

        public virtual void clear()
        {
            // After this, every getter returns null and the metadata methods return empty tables;
            // the reader cannot reload.
            entries.clear();
        }

        public virtual byte[] getManifest()
        {
            return getEntryBuffer("META-INF/manifest.xml");
        }

        public virtual byte[] getTranslation(string locale)
        {
            // The locale text is concatenated as given; for example, "_de" looks up
            // "Resources/translation_de.properties".
            return getEntryBuffer("Resources/translation" + locale + ".properties");
        }

        public virtual global::cytanor.report.translation.Translations getTranslations()
        {
            // Passes this reader itself, so the factory sees whatever entries are currently
            // loaded.
            return global::cytanor.report.translation.TranslationFactory.Create(this);
        }

        /// <summary>
        /// Shared by every metadata date parse.
        /// </summary>
        private global::java.text.DateFormat dateFormat;

        /// <summary>
        /// Maps each normalized relative path to that entry's complete byte contents.
        /// </summary>
        private global::java.util.Hashtable entries;

        /// <summary>
        /// Set only by the URL constructor.
        /// </summary>
        private global::java.net.URL url;

        /// <summary>
        /// Set by readArchive when any entry sits under CoreData/.
        /// </summary>
        private bool containsCoreData;
    }
}
