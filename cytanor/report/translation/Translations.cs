/*
 * Keeps a report's translations as raw property-file bytes keyed by locale suffix, together with
 * two options: a paragraph flag and the name of an extra resource bundle. The reader constructor
 * collects every "Resources/translation*.properties" entry and then parses the options XML.
 * getResourceBundle stacks the best-matching stored translation, the named bundle and the language
 * bundle into a chain, and each lookup tries them in that order. ApplyToEngine writes each stored
 * translation and a rebuilt options document back through the engine. The public getters and
 * setters edit the same map and fields between loading and writing.
 */
namespace cytanor.report.translation
{
    using global::System;
    using global::System.Runtime.Serialization;
    using global::System.Security;
    using global::cytanor.classloader;
    using global::cytanor.lib.io;
    using global::cytanor.lib.util;
    using global::cytanor.report.parser;
    using global::java.io;
    using global::java.util;
    using global::javax.xml.parsers;
    using global::javax.xml.transform;
    using global::javax.xml.transform.dom;
    using global::javax.xml.transform.stream;
    using global::org.w3c.dom;
    
    [Serializable]
    public class Translations : java.lang.Object, ISerializable, Serializable.__Interface
    {
        
        public virtual bool isUseParagraph()
        {
            return this.useParagraph;
        }
        
        /// <summary>
        /// Builds a fallback chain whose order sets precedence: stored translation first, then the
        /// named bundle, then the runtime language bundle. If the stored bytes cannot be read, the
        /// whole method returns null instead of falling back, while a failure in the named bundle
        /// is only printed.
        /// </summary>
        public virtual ResourceBundle getResourceBundle(Locale locale)
        {
            ResourceBundleChain tBundle = new ResourceBundleChain();
            // The key found may belong to a less specific locale than the one requested (see
            // FindTranslationKey).
            string key = this.FindTranslationKey(locale);
            if (key != null)
            {
                try
                {
                    // The bundle's locale is parsed from the matched key, not taken from the
                    // request, so asking for de_DE and matching "_de" reports de.
                    tBundle.AddBundle(new LocalizedPropertyBundle(new FastByteArrayInputStream((byte[])this.translationData.get(key)), this.ParseLocale(key)));
                }
                catch (IOException ex)
                {
                    BaseUtils.printStackTrace(ex);
                    return null;
                }
            }
            if (this.resourceBundleName != null && java.lang.String.instancehelper_length(this.resourceBundleName) > 0)
            {
                try
                {
                    tBundle.AddBundle(LoaderUtils.getBundle(this.resourceBundleName, locale, this));
                }
                catch (java.lang.Exception ex)
                {
                    BaseUtils.printStackTrace(ex);
                }
            }
            // AddBundle ignores null, so a missing language bundle just leaves the chain shorter.
            tBundle.AddBundle(ReportRuntimeSupport.LoadLanguageBundle(locale));
            // Nothing matched at all, so callers get null rather than an empty chain that would
            // echo keys back.
            if (tBundle.Size() == 0)
            {
                return null;
            }
            return tBundle;
        }
        
        /// <summary>
        /// A null reader leaves an empty map and default options, which are false and null.
        /// </summary>
        internal Translations(RFReader reader)
        {
            this.translationData = new Hashtable();
            if (reader == null)
            {
                return;
            }
            Hashtable hashtable = reader.getNameToData();
            Set set = hashtable.entrySet();
            Iterator iterator = set.iterator();
            while (iterator.hasNext())
            {
                Map.Entry entry = (Map.Entry)iterator.next();
                string text = (string)entry.getKey();
                // Entries whose paths do not match the translation pattern return null and are
                // skipped, so other package contents never enter the map.
                string text2 = this.ExtractLocaleSuffix(text);
                if (text2 != null)
                {
                    this.translationData.put(text2, entry.getValue());
                }
            }
            // Options are read after the translations and do not depend on them.
            this.ReadOptions(reader);
        }
        
        /// <summary>
        /// Each map entry becomes one translation written through the engine; an IO failure on one
        /// entry is printed and the loop goes on with the rest.
        /// </summary>
        internal virtual void ApplyToEngine(Engine engine)
        {
            Set set = this.translationData.entrySet();
            Iterator iterator = set.iterator();
            while (iterator.hasNext())
            {
                Map.Entry entry = (Map.Entry)iterator.next();
                string text = (string)entry.getKey();
                if (text != null)
                {
                    try
                    {
                        ReportPackageWriter.WriteTranslation(engine, text, (byte[])entry.getValue());
                    }
                    catch (IOException ex)
                    {
                        BaseUtils.printStackTrace(ex);
                    }
                }
            }
            // Options are written last, and only if at least one of them is set.
            this.SaveOptions(engine);
        }
        
        /// <summary>
        /// Reads an XML document whose root's element children carry the options; unknown element
        /// names are ignored.
        /// </summary>
        private void ReadOptions(RFReader rfr)
        {
            byte[] translationOptions = rfr.getTranslationOptions();
            if (translationOptions != null)
            {
                try
                {
                    FastByteArrayInputStream fastByteArrayInputStream = new FastByteArrayInputStream(translationOptions);
                    DocumentBuilder documentBuilder = LoaderUtils.newDocumentBuilderFactory().newDocumentBuilder();
                    Document document = documentBuilder.parse(fastByteArrayInputStream);
                    // Only direct children of the root are looked at, so nested elements are never
                    // read.
                    NodeList childNodes = document.getDocumentElement().getChildNodes();
                    for (int i = 0; i < childNodes.getLength(); i++)
                    {
                        Node node = childNodes.item(i);
                        // Type 1 is the DOM element node type; text and comment nodes between
                        // elements are skipped.
                        if (node.getNodeType() == 1)
                        {
                            string nodeName = node.getNodeName();
                            string textContent = node.getTextContent();
                            if (java.lang.String.instancehelper_equals(nodeName, "UseParagraph"))
                            {
                                // parseBoolean gives true only for "true" in any letter case; any
                                // other text gives false.
                                this.useParagraph = java.lang.Boolean.parseBoolean(textContent);
                            }
                            else if (java.lang.String.instancehelper_equals(nodeName, "ResourceBundle"))
                            {
                                this.resourceBundleName = textContent;
                            }
                        }
                    }
                }
                catch (java.lang.Exception ex)
                {
                    // A parse error is printed and swallowed, and any option already read before
                    // it keeps its value.
                    BaseUtils.printStackTrace(ex);
                }
            }
        }
        
        /// <summary>
        /// Strips every leading underscore so a map key such as "_en_US" becomes "en_US" before
        /// conversion.
        /// </summary>
        private Locale ParseLocale(string str)
        {
            while (java.lang.String.instancehelper_startsWith(str, "_"))
            {
                str = java.lang.String.instancehelper_substring(str, 1);
            }
            return LocaleUtils.valueOf(str);
        }
        
        /// <summary>
        /// Returns the text between the prefix and the extension, e.g.
        /// "Resources/translation_fr.properties" gives "_fr" and "Resources/translation.properties"
        /// gives "".
        /// </summary>
        private string ExtractLocaleSuffix(string path)
        {
            if (java.lang.String.instancehelper_startsWith(path, "Resources/translation") && java.lang.String.instancehelper_endsWith(path, ".properties"))
            {
                return java.lang.String.instancehelper_substring(path, java.lang.String.instancehelper_length("Resources/translation"), java.lang.String.instancehelper_length(path) - java.lang.String.instancehelper_length(".properties"));
            }
            return null;
        }
        
        /// <summary>
        /// Builds an Options element and adds a child only for options that differ from the
        /// defaults; a false paragraph flag is left out, which reads back as false anyway.
        /// </summary>
        private void SaveOptions(Engine engine)
        {
            DocumentBuilder documentBuilder;
            try
            {
                documentBuilder = LoaderUtils.newDocumentBuilderFactory().newDocumentBuilder();
            }
            catch (ParserConfigurationException ex)
            {
                BaseUtils.printStackTrace(ex);
                return;
            }
            Document document = documentBuilder.newDocument();
            Element element = document.createElement("Options");
            document.appendChild(element);
            element.setAttribute("xmlns", "http://www.vendor.example:options:1.0");
            // Used as a flag: it becomes 1 once any child is added, and stays 0 otherwise so
            // nothing is written.
            int num = 0;
            if (this.useParagraph)
            {
                Element element2 = document.createElement("UseParagraph");
                element2.setTextContent(java.lang.Boolean.toString(this.useParagraph));
                element.appendChild(element2);
                num = 1;
            }
            if (this.resourceBundleName != null && java.lang.String.instancehelper_length(this.resourceBundleName) > 0)
            {
                Element element3 = document.createElement("ResourceBundle");
                element3.setTextContent(this.resourceBundleName);
                element.appendChild(element3);
                num = 1;
            }
            if (num == 0)
            {
                return;
            }
            try
            {
                // The default transformer copies the DOM as it is, and the writer encodes the
                // output as UTF-8 before the bytes are handed to the engine.
                Transformer transformer = TransformerFactory.newInstance().newTransformer();
                FastByteArrayOutputStream fastByteArrayOutputStream = new FastByteArrayOutputStream();
                UTF8StreamWriter utf8StreamWriter = new UTF8StreamWriter(fastByteArrayOutputStream);
                transformer.transform(new DOMSource(document), new StreamResult(utf8StreamWriter));
                ReportPackageWriter.WriteOptions(engine, fastByteArrayOutputStream.toByteArray());
            }
            catch (java.lang.Exception ex)
            {
                BaseUtils.printStackTrace(ex);
            }
        }
        
        /// <summary>
        /// Turns a locale into the map key form, an underscore plus the locale's string, e.g. de_DE
        /// gives "_de_DE"; a locale whose string is empty maps to "".
        /// </summary>
        private string GetLocaleSuffix(Locale l)
        {
            string str = l.toString();
            string result;
            if (java.lang.String.instancehelper_length(str) > 0)
            {
                result = "_" + str;
            }
            else
            {
                result = "";
            }
            return result;
        }
        
        /// <summary>
        /// Drops trailing locale parts until a stored key matches: for "_de_DE" it tries "_de_DE",
        /// then "_de" (cut at the last underscore), then "". If "" is not stored either, no
        /// underscore is left and the result is null.
        /// </summary>
        private string FindTranslationKey(Locale l)
        {
            string text = this.GetLocaleSuffix(l);
            while ((byte[])this.translationData.get(text) == null)
            {
                int num = java.lang.String.instancehelper_lastIndexOf(text, 95);
                if (num < 0)
                {
                    return null;
                }
                text = java.lang.String.instancehelper_substring(text, 0, num);
            }
            return text;
        }
        
        /// <summary>
        /// Uses the same fallback as getResourceBundle, so the returned properties may come from a
        /// less specific locale; it returns null when nothing matches or the bytes fail to load.
        /// </summary>
        public virtual Properties getTranslation(Locale locale)
        {
            string key = this.FindTranslationKey(locale);
            if (key == null)
            {
                return null;
            }
            byte[] array = (byte[])this.translationData.get(key);
            if (array != null)
            {
                try
                {
                    Properties properties = new Properties();
                    properties.load(new FastByteArrayInputStream(array));
                    return properties;
                }
                catch (IOException ex)
                {
                    BaseUtils.printStackTrace(ex);
                }
            }
            return null;
        }
        
        /// <summary>
        /// Unlike the getters, this uses the exact suffix with no fallback, so it stores or
        /// replaces the entry for this precise locale only.
        /// </summary>
        public virtual void setTranslation(Locale locale, Properties props)
        {
            try
            {
                string key = this.GetLocaleSuffix(locale);
                if (props == null)
                {
                    // A null props value removes the entry, which lets a lookup fall back to less
                    // specific locales again.
                    this.translationData.remove(key);
                }
                else
                {
                    FastByteArrayOutputStream fastByteArrayOutputStream = new FastByteArrayOutputStream();
                    // Store re-encodes the properties into bytes, so later changes to the props
                    // object do not reach the stored data.
                    props.store(fastByteArrayOutputStream, null);
                    this.translationData.put(key, fastByteArrayOutputStream.toByteArray());
                }
            }
            catch (IOException ex)
            {
                BaseUtils.printStackTrace(ex);
            }
        }
        
        /// <summary>
        /// Returns one locale per stored key, parsed by ParseLocale, in the map's own iteration
        /// order, which is not sorted.
        /// </summary>
        public virtual global::java.util.List getAvailableLocales()
        {
            global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
            Iterator iterator = this.translationData.keySet().iterator();
            while (iterator.hasNext())
            {
                string text = (string)iterator.next();
                if (text != null)
                {
                    arrayList.add(this.ParseLocale(text));
                }
            }
            return arrayList;
        }
        
        public virtual void setUseParagraph(bool useParagraph)
        {
            int obj = useParagraph ? 1 : 0;
            this.useParagraph = (obj != 0);
        }
        
        public virtual void setResourceBundleName(string name)
        {
            this.resourceBundleName = name;
        }
        
        public virtual string getResourceBundleName()
        {
            return this.resourceBundleName;
        }
        
        /// <summary>
        /// Wraps the instance in the Serializable interface struct by setting its reference field.
        /// </summary>
        public static implicit operator Serializable(Translations t)
        {
            Serializable serializable;
            serializable.__ref__ = t;
            return serializable;
        }
        
        [SecurityCritical]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Field state is written by the shared object-serialization helper; the matching
            // constructor below reads it back.
            global::ikvm.@internal.Serialization.writeObject(this, info);
        }
        
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            this.GetObjectData(info, context);
        }
        
        protected Translations(SerializationInfo info, StreamingContext context)
        {
            global::ikvm.@internal.Serialization.readObject(this, info);
        }
        
        private Hashtable translationData;
        
        private bool useParagraph;
        
        private string resourceBundleName;
        
        /// <summary>
        /// A resource bundle that searches an ordered list of bundles, so the first bundle that
        /// holds a key wins.
        /// </summary>
        internal class ResourceBundleChain : java.util.ResourceBundle
        {
            
            private global::java.util.ArrayList bundles;
            
            internal ResourceBundleChain()
            {
                this.bundles = new global::java.util.ArrayList();
            }
            
            /// <summary>
            /// Null bundles are dropped here, which lets callers pass lookup results that may be
            /// null without checking them.
            /// </summary>
            internal virtual void AddBundle(ResourceBundle rb)
            {
                if (rb == null)
                {
                    return;
                }
                this.bundles.add(rb);
            }
            
            internal virtual int Size()
            {
                return this.bundles.size();
            }
            
            /// <summary>
            /// Reports the first non-null locale in chain order, so the stored translation's locale
            /// comes before the others.
            /// </summary>
            public override Locale getLocale()
            {
                Iterator iterator = this.bundles.iterator();
                while (iterator.hasNext())
                {
                    ResourceBundle rb = (ResourceBundle)iterator.next();
                    Locale rLocale = rb.getLocale();
                    if (rLocale != null)
                    {
                        return rLocale;
                    }
                }
                return null;
            }
            
            public override Enumeration getKeys()
            {
                return new Translations.ResourceBundleChain.KeyEnumerator(this);
            }

            /// <summary>
            /// A key that no bundle has is returned as its own value, so lookups never fail with a
            /// missing-resource error; a null key gives null.
            /// </summary>
            protected override object handleGetObject(string key)
            {
                if (key == null)
                {
                    return null;
                }
                Iterator iterator = this.bundles.iterator();
                while (iterator.hasNext())
                {
                    ResourceBundle resourceBundle = (ResourceBundle)iterator.next();
                    try
                    {
                        // getString on a member bundle throws MissingResourceException when the
                        // key is absent, and the catch below moves on to the next bundle.
                        return resourceBundle.getString(key);
                    }
                    catch (MissingResourceException)
                    {
                    }
                }
                return key;
            }
            
            /// <summary>
            /// Walks the keys of every bundle in chain order and yields each key once, skipping any
            /// key already given by an earlier bundle.
            /// </summary>
            internal class KeyEnumerator : java.lang.Object, Enumeration
            {
                
                /// <summary>
                /// Holds one key read ahead of time, so repeated hasMoreElements calls do not use
                /// up any keys.
                /// </summary>
                private string pendingKey;
                
                private HashSet seenKeys;
                
                private Enumeration currentKeys;
                
                /// <summary>
                /// Index of the next bundle whose keys have not been started yet.
                /// </summary>
                private int bundleIndex;
                
                internal Translations.ResourceBundleChain owner;

                internal KeyEnumerator(Translations.ResourceBundleChain owner)
                {
                    this.owner = owner;
                    this.seenKeys = new HashSet();
                }
                
                /// <summary>
                /// Hands out the buffered key and clears the buffer, so the next call reads further
                /// ahead.
                /// </summary>
                public virtual string NextKey()
                {
                    if (this.hasMoreElements())
                    {
                        string result = this.pendingKey;
                        this.pendingKey = null;
                        return result;
                    }
                    throw new NoSuchElementException();
                }
                
                public virtual bool hasMoreElements()
                {
                    // Loops until it either buffers an unseen key or runs out of bundles; each
                    // bundle's key enumeration is opened lazily, only once the one before it is
                    // used up.
                    for (; ; )
                    {
                        if (this.pendingKey != null)
                        {
                            return true;
                        }
                        if (this.currentKeys == null)
                        {
                            if (this.owner.bundles.size() <= this.bundleIndex)
                            {
                                return false;
                            }
                            this.currentKeys = ((ResourceBundle)this.owner.bundles.get(this.bundleIndex++)).getKeys();
                        }
                        while (this.currentKeys.hasMoreElements())
                        {
                            this.pendingKey = (string)this.currentKeys.nextElement();
                            // HashSet.add returns false for a duplicate, and such a key is dropped
                            // before the loop reads on.
                            if (this.seenKeys.add(this.pendingKey))
                            {
                                return true;
                            }
                            this.pendingKey = null;
                        }
                        // The current bundle is used up, so the next pass opens the next bundle's
                        // keys.
                        this.currentKeys = null;
                    }
                }
                
                public virtual object nextElement()
                {
                    return this.NextKey();
                }
            }
        }
        
        /// <summary>
        /// A property bundle read from a stream that reports a locale given by the caller, since
        /// the base class would not know one.
        /// </summary>
        internal class LocalizedPropertyBundle : java.util.PropertyResourceBundle
        {
            
            private Locale locale;

            public LocalizedPropertyBundle(InputStream @is, Locale locale) : base(@is)
            {
                this.locale = locale;
            }
            
            public override Locale getLocale()
            {
                return this.locale;
            }
        }
    }
}
