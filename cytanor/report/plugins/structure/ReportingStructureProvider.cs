/*
 * Builds the report part of the configuration screens: a fixed tree of groups, categories,
 * property groups and properties, plus the conditions, validation, button actions, value saving
 * and select lists that go with it. The framework walks the tree downward, and each level must
 * emit exactly the string keys the next level compares against. The advanced flag, isDesigner()
 * and settings.isPlus() hide or add whole branches. Table values reach save as JSON arrays of rows
 * and are stored as comma-joined text, which SplitMultiValue splits on commas or semicolons when
 * the value is shown or validated again. The two signing passwords are stored encrypted and
 * decrypted for display and for the keystore check.
 */
using System;
using System.Text;
using cytanor.cache.@internal;
using cytanor.classloader;
using cytanor.config;
using cytanor.config.structure;
using cytanor.config.structure.model;
using cytanor.config.structure.provider;
using cytanor.font;
using cytanor.lib.json;
using cytanor.lib.util;
using cytanor.logging;
using cytanor.plugin;
using cytanor.report;
using cytanor.report.cache;
using cytanor.report.config.util;
using cytanor.report.renderer.pdf;
using ikvm.@internal;
using java.io;
using java.net;
using java.util;
using javax.servlet;
using Boolean = java.lang.Boolean;

namespace cytanor.report.plugins.structure
{

    /// <summary>
    /// Every public override picks its behaviour by comparing a key with string literals, and an
    /// unknown key yields nothing, null or SaveState.NONE. A new key therefore has to be added at
    /// each level that should react to it: category, icon, property group, condition, property,
    /// validation and save.
    /// </summary>
    public class ReportingStructureProvider : AbstractStructureProvider
    {
        /// <summary>
        /// Adds an Invalid message for ck when its value names no available font family. Nothing is
        /// reported when the value is empty or when the font manager returns no list at all, so the
        /// check is skipped rather than failing.
        /// </summary>
        private void ValidateFontName(ConfigKey ck, ArrayList al, ConfigStructureSettings css)
        {
            string str = css.getValue(ck);
            // An empty value means no font is chosen, so there is nothing to check.
            if (str.Length != 0)
            {
                FontManager fontManager = FontManager.getInstance();
                List availableFonts = fontManager.getAvailableFonts();
                // A null list means the available fonts are unknown, and no message is added in
                // that case.
                if (availableFonts != null)
                {
                    Iterator iterator = availableFonts.iterator();
                    while (true)
                    {
                        if (!iterator.hasNext())
                        {
                            break;
                        }
                        FontFamily fontFamily = (FontFamily)iterator.next();
                        // The match ignores case, so "arial" is accepted for a family named
                        // "Arial". The first match returns at once, and no message is added.
                        if (string.Equals(str, fontFamily.getName(), StringComparison.OrdinalIgnoreCase))
                        {
                            return;
                        }
                    }
                    // Reached only after the loop has seen every family without a match. The
                    // rejected value is passed into the translated "fontmapping.unknown" text.
                    al.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, translate(css, "fontmapping.unknown", new object[1] { str }), ck));
                }
            }
        }

        /// <summary>
        /// Unit choices for values kept in minutes. Each factor is how many of that unit make one
        /// minute: 1/60 hour, 1 minute, 60 seconds, so Minutes is the base unit with factor 1.0. A
        /// new list is built on every call, with labels translated for these settings.
        /// </summary>
        private List GetMinuteUnits(ConfigStructureSettings css)
        {
            ArrayList arrayList = new ArrayList();
            arrayList.add(new UnitConfigProperty.Unit(0.016666666666666666, translate(css, "Hours")));
            arrayList.add(new UnitConfigProperty.Unit(1.0, translate(css, "Minutes")));
            arrayList.add(new UnitConfigProperty.Unit(60.0, translate(css, "Seconds")));
            return arrayList;
        }

        /// <summary>
        /// Checks the library directory table and adds at most one message. It stops at the first
        /// entry holding a separator character; otherwise it lists together every entry that is
        /// neither an existing directory, nor an existing archive-type file, nor an archive-type
        /// name that java.net.URL accepts.
        /// </summary>
        private void ValidateLibDirectories(ArrayList al, ConfigStructureSettings css)
        {
            // The set drops duplicates of the same trimmed path, so each path is checked once.
            // Names are reported in the set's iteration order, which need not be the table order.
            HashSet hashSet = new HashSet();
            // Rows edited in this session are checked first. When this yields null, the stored
            // value is split into rows the same way the table was filled.
            string[][] array = (string[][])css.getChangedValue(ConfigKey.LIB_DIRECTORY, ClassLiteral<string[][]>.Value);
            if (array != null)
            {
                string[][] array2 = array;
                for (int i = 0; i < array2.Length; i++)
                {
                    string[] array3 = array2[i];
                    string text = array3[0].Trim();
                    // Blank rows are skipped, so an empty row in the editor never produces a
                    // message.
                    if (text.Length > 0)
                    {
                        hashSet.add(text);
                    }
                }
            }
            else
            {
                string value = css.getValue(ConfigKey.LIB_DIRECTORY);
                Iterator entries = SplitMultiValue(value).iterator();
                while (entries.hasNext())
                {
                    string[] item = (string[])entries.next();
                    string text = item[0].Trim();
                    if (text.Length > 0)
                    {
                        hashSet.add(text);
                    }
                }
            }

            StringBuilder stringBuilder = new StringBuilder();
            Iterator iterator = hashSet.iterator();
            while (iterator.hasNext())
            {
                string item = (string)iterator.next();
                // A comma or semicolon inside one entry would split it into two on the next read,
                // because the value is saved comma-joined and split on both characters. The early
                // return leaves the remaining entries unchecked and suppresses the not-found
                // message.
                if (item.Contains(","))
                {
                    al.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, translate(css, "error.validator.libDirectories.invalidChar", new object[2] { ",", item }), ConfigKey.LIB_DIRECTORY));
                    return;
                }
                if (item.Contains(";"))
                {
                    al.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, translate(css, "error.validator.libDirectories.invalidChar", new object[2] { ";", item }), ConfigKey.LIB_DIRECTORY));
                    return;
                }
                File file = new File(item);
                // An existing file passes only if it ends in .jar, .zip, .dll or .exe. The
                // comparison is ordinal and case-sensitive, so an existing "LIB.JAR" is listed as
                // not found.
                if (file.isFile())
                {
                    if (!item.EndsWith(".jar", StringComparison.Ordinal) && !item.EndsWith(".zip", StringComparison.Ordinal) && !item.EndsWith(".dll", StringComparison.Ordinal) && !item.EndsWith(".exe", StringComparison.Ordinal))
                    {
                        if (stringBuilder.Length > 0)
                        {
                            stringBuilder.Append(", ");
                        }
                        stringBuilder.Append(item);
                    }
                    continue;
                }
                // Existing directories are accepted without any further check.
                if (file.isDirectory())
                {
                    continue;
                }
                // A path that exists neither as file nor directory is still accepted when it has
                // an archive extension and parses as a java.net.URL. A parse failure falls through
                // and lists it with the other missing entries.
                if (item.EndsWith(".jar", StringComparison.Ordinal) || item.EndsWith(".zip", StringComparison.Ordinal) || item.EndsWith(".dll", StringComparison.Ordinal) || item.EndsWith(".exe", StringComparison.Ordinal))
                {
                    try
                    {
                        new URL(item);
                        continue;
                    }
                    catch (MalformedURLException)
                    {
                    }
                }
                // Collects every rejected entry into one ", "-separated list. For example, "a.txt"
                // (an existing file) and "missing" (absent) give "a.txt, missing".
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append(", ");
                }
                stringBuilder.Append(item);
            }
            if (stringBuilder.Length > 0)
            {
                // One message carries the whole list, so several bad entries still produce a
                // single validation line.
                al.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, translate(css, "error.validator.libDirectories.notfound", new object[1] { stringBuilder }), ConfigKey.LIB_DIRECTORY));
            }
        }

        /// <summary>
        /// Adds a checkbox whose sort order is the set's current size times 100, so its position
        /// follows the call order: the first of four calls on an empty set gets 0 and the last gets
        /// 300. The label is the translation of the key, and the tooltip is the translation of the
        /// key plus ".tooltip".
        /// </summary>
        private void AddBooleanProperty(Set s, ConfigKey ck, ConfigStructureSettings css)
        {
            s.add(new BooleanConfigProperty(s.size() * 100, ck.getKey(), "Boolean", translate(css, ck.getKey()), null, translate(css, ck.getKey() + ".tooltip"), css.getValue(ck)));
        }

        /// <summary>
        /// Shows a multi-value setting as a one-column table. The stored text is split by
        /// SplitMultiValue into rows, and the column template carries the column type str1 and the
        /// caller's translated text str2. The caarr actions are the buttons passed on to
        /// addTableTo.
        /// </summary>
        private void AddTableProperty(Set s, ConfigStructureSettings css, ConfigKey ck, string str1, string str2, ConfigAction[] caarr)
        {
            List lista = SplitMultiValue(css.getValue(ck));
            ConfigProperty configProperty = new ConfigProperty(0, "", str1, null, null, null, str2);
            addTableTo(s, ck.getKey(), str1, css, lista, caarr, configProperty);
        }

        /// <summary>
        /// Builds a one-column table from the given font names, one row each; a null list gives an
        /// empty table. The column type is "SelectEdit", so its choices come from getSelectValues
        /// for the same key. The single add button is labelled by the translation of key plus
        /// ".add".
        /// </summary>
        private void AddFontListProperty(Set s, ConfigStructureSettings css, ConfigKey ck, List l)
        {
            ArrayList arrayList = new ArrayList();
            if (l != null)
            {
                Iterator iterator = l.iterator();
                while (iterator.hasNext())
                {
                    string text = (string)iterator.next();
                    arrayList.add(new string[1] { text });
                }
            }
            ConfigProperty configProperty = new ConfigProperty(100, ck.getKey(), "SelectEdit", null, "", null, null);
            ConfigAction[] acarr = new ConfigAction[1] { new ConfigAction(translate(css, ck.getKey() + ".add")) };
            addTableTo(s, ck.getKey(), "SimpleText", css, arrayList, acarr, configProperty);
        }

        /// <summary>
        /// Unit choices for values kept in seconds. Each factor is how many of that unit make one
        /// second: 1/3600 hour, 1/60 minute, 1 second, so Seconds is the base unit.
        /// </summary>
        private List GetSecondUnits(ConfigStructureSettings css)
        {
            ArrayList arrayList = new ArrayList();
            arrayList.add(new UnitConfigProperty.Unit(0.0002777777777777778, translate(css, "Hours")));
            arrayList.add(new UnitConfigProperty.Unit(0.016666666666666666, translate(css, "Minutes")));
            arrayList.add(new UnitConfigProperty.Unit(1.0, translate(css, "Seconds")));
            return arrayList;
        }

        /// <summary>
        /// Turns the table JSON sent by the editor into a flat JSON list of names, keeping only the
        /// first column of each row. For example, [["Arial"],["Courier"]] becomes
        /// ["Arial","Courier"]. save uses it for the three PDF font list keys.
        /// </summary>
        private string ToFontListJson(string str)
        {
            string[][] array = (string[][])new Json().fromJson(str, ClassLiteral<string[][]>.Value);
            ArrayList arrayList = new ArrayList();
            string[][] array2 = array;
            for (int i = 0; i < array2.Length; i++)
            {
                string[] array3 = array2[i];
                arrayList.add(array3[0]);
            }
            Json json = new Json();
            return json.toJson((object)arrayList);
        }

        /// <summary>
        /// Splits stored text on both ',' and ';' into one-column rows. StringTokenizer skips empty
        /// tokens and does not trim, so "a,b;;c" gives [["a"],["b"],["c"]] and " a" keeps its
        /// leading space.
        /// </summary>
        private List SplitMultiValue(string str)
        {
            ArrayList arrayList = new ArrayList();
            StringTokenizer stringTokenizer = new StringTokenizer(str, ",;");
            while (stringTokenizer.hasMoreTokens())
            {
                arrayList.add(new string[1] { stringTokenizer.nextToken() });
            }
            return arrayList;
        }

        /// <summary>
        /// Reverses the table JSON into the comma-joined form that SplitMultiValue reads back,
        /// keeping only the first column. For example, [["x"],["y"]] becomes "x,y". With toFileUrl
        /// set, entries naming an existing path are replaced by their file URL; entries that do not
        /// exist are kept unchanged.
        /// </summary>
        private string JoinEntries(string str, bool toFileUrl)
        {
            string[][] array = (string[][])new Json().fromJson(str, ClassLiteral<string[][]>.Value);
            StringBuilder stringBuilder = new StringBuilder();
            string[][] array2 = array;
            for (int i = 0; i < array2.Length; i++)
            {
                string[] array3 = array2[i];
                string text = array3[0];
                if (toFileUrl && new File(text).exists())
                {
                    try
                    {
                        // If the URL cannot be built, the error is logged and the raw path is
                        // still saved, so one bad entry does not stop the rest of the list.
                        text = IOFunctions.getFileURL(text).toString();
                    }
                    catch (MalformedURLException ex)
                    {
                        LogManager.getConfigLogger().error(ex);
                    }
                }
                if (stringBuilder.Length > 0)
                {
                    // The separator is added only between entries, so an empty array gives an
                    // empty string and one row gives that row's text alone.
                    stringBuilder.Append(',');
                }
                stringBuilder.Append(text);
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Declares one top-level group at order 300, whatever the advanced flag is.
        /// </summary>
        public override void addGroupsTo(Set groups, bool advanced, ConfigStructureSettings settings)
        {
            groups.add(new ConfigGroup(300, "categorygroup.report", translate(settings, "categorygroup.report")));
        }

        /// <summary>
        /// Adds categories to the report group and to the security group. The categories are only
        /// ever added for these two group keys, so any other group key gets nothing.
        /// </summary>
        public override void addCategoriesTo(Set categories, string groupKey, bool advanced, ConfigStructureSettings settings)
        {
            bool flag = advanced;
            string text = groupKey;
            if (!(text == "categorygroup.report"))
            {
                // The security group is filled here but not declared by addGroupsTo, and its two
                // categories appear only in advanced mode.
                if (text == "categorygroup.security")
                {
                    if (flag)
                    {
                        categories.add(new ConfigCategory(400, "category.reportLocations", translate(settings, "category.reportLocations"), "security-report-locations"));
                        categories.add(new ConfigCategory(500, "category.urlParameter", translate(settings, "category.urlParameter"), "security-report-url-parameter"));
                    }
                }
            }
            else
            {
                // Font and behavior are always shown. The other nine report categories need the
                // advanced flag, with orders rising in steps of 100 from 300 to 1100.
                categories.add(new ConfigCategory(100, "category.font", translate(settings, "category.font"), "report-font"));
                categories.add(new ConfigCategory(200, "category.behavior", translate(settings, "category.behavior"), "report-behavior"));
                if (flag)
                {
                    categories.add(new ConfigCategory(300, "category.layout", translate(settings, "category.layout"), "report-layout"));
                    categories.add(new ConfigCategory(400, "category.performance", translate(settings, "category.performance"), "report-performance"));
                    categories.add(new ConfigCategory(500, "category.custom", translate(settings, "category.custom"), "report-customization"));
                    categories.add(new ConfigCategory(600, "category.cache", translate(settings, "category.cache"), "report-cache-index"));
                    categories.add(new ConfigCategory(700, "category.pdfExport", translate(settings, "category.pdfExport"), "report-export-pdf"));
                    categories.add(new ConfigCategory(800, "category.postScriptExport", translate(settings, "category.postScriptExport"), "report-export-ps"));
                    categories.add(new ConfigCategory(900, "category.richTextFormatExport", translate(settings, "category.richTextFormatExport"), "report-export-rtf"));
                    categories.add(new ConfigCategory(1000, "category.msExcel", translate(settings, "category.msExcel"), "report-export-xls"));
                    categories.add(new ConfigCategory(1100, "category.textExport", translate(settings, "category.textExport"), "report-export-txt"));
                }
            }
        }

        /// <summary>
        /// Maps a category key to a 48-pixel PNG image. getResource resolves the name relative to
        /// the runtime class of this instance, so the images have to sit beside it. Unknown keys
        /// return null.
        /// </summary>
        public override URL getCategoryIcon(string categoryKey)
        {
            string text = categoryKey;
            if (!(text == "category.font"))
            {
                if (text == "category.layout")
                {
                    return ikvm.runtime.Util.getClassFromObject(this).getResource("layout_48.png");
                }
                if (text == "category.behavior")
                {
                    return ikvm.runtime.Util.getClassFromObject(this).getResource("behavior_48.png");
                }
                if (text == "category.performance")
                {
                    return ikvm.runtime.Util.getClassFromObject(this).getResource("performance_48.png");
                }
                if (text == "category.custom")
                {
                    return ikvm.runtime.Util.getClassFromObject(this).getResource("custom_48.png");
                }
                if (text == "category.cache")
                {
                    return ikvm.runtime.Util.getClassFromObject(this).getResource("cache_48.png");
                }
                if (text == "category.pdfExport")
                {
                    return ikvm.runtime.Util.getClassFromObject(this).getResource("export_pdf_48.png");
                }
                if (text == "category.postScriptExport")
                {
                    return ikvm.runtime.Util.getClassFromObject(this).getResource("export_ps_48.png");
                }
                if (text == "category.richTextFormatExport")
                {
                    return ikvm.runtime.Util.getClassFromObject(this).getResource("export_rtf_48.png");
                }
                if (text == "category.msExcel")
                {
                    return ikvm.runtime.Util.getClassFromObject(this).getResource("export_xls_48.png");
                }
                if (text == "category.textExport")
                {
                    return ikvm.runtime.Util.getClassFromObject(this).getResource("export_txt_48.png");
                }
                if (text == "category.reportLocations")
                {
                    return ikvm.runtime.Util.getClassFromObject(this).getResource("reportLocation_48.png");
                }
                if (text == "category.urlParameter")
                {
                    return ikvm.runtime.Util.getClassFromObject(this).getResource("urlparam_48.png");
                }
                return null;
            }
            // The font category is tested first because the if chain is inverted; every other
            // known key is handled inside the first branch.
            return ikvm.runtime.Util.getClassFromObject(this).getResource("font_48.png");
        }

        /// <summary>
        /// Adds the property groups for one category. Groups built with two arguments get no
        /// translated title. The keys produced here are the ones addPropertiesTo and
        /// addConditionsTo compare against.
        /// </summary>
        public override void addPropertyGroupsTo(Set propertyGroups, string categoryKey, bool advanced, ConfigStructureSettings settings)
        {
            bool flag = advanced;
            string text = categoryKey;
            if (!(text == "category.font"))
            {
                if (text == "category.layout")
                {
                    propertyGroups.add(new ConfigPropertyGroup(200, "group.layout"));
                    return;
                }
                if (text == "category.behavior")
                {
                    propertyGroups.add(new ConfigPropertyGroup(100, "group.generalBehavior", translate(settings, "group.generalBehavior")));
                    // These two groups exist only in advanced mode. The condition that
                    // tolerate-errors controls maximum-errors is added by addConditionsTo under
                    // the same flag.
                    if (flag)
                    {
                        propertyGroups.add(new ConfigPropertyGroup(200, "group.CompatibilitySettings", translate(settings, "group.CompatibilitySettings")));
                        propertyGroups.add(new ConfigPropertyGroup(300, "group.ErrorHandling", translate(settings, "group.ErrorHandling")));
                    }
                    return;
                }
                if (text == "category.performance")
                {
                    propertyGroups.add(new ConfigPropertyGroup(300, "group.performance.database", translate(settings, "group.performance.database")));
                    propertyGroups.add(new ConfigPropertyGroup(400, "group.performance.report", translate(settings, "group.performance.report")));
                    return;
                }
                if (text == "category.custom")
                {
                    propertyGroups.add(new ConfigPropertyGroup(100, "group.custom"));
                    // The collation settings are offered only when no Collator plugin is
                    // registered with the server plugin manager.
                    if (ServerPluginManager.getInstance().get(ClassLiteral<java.text.Collator>.Value).size() == 0)
                    {
                        propertyGroups.add(new ConfigPropertyGroup(200, "group.collation", translate(settings, "group.collation")));
                    }
                    return;
                }
                if (text == "category.cache")
                {
                    // The clear-cache button is attached only when the settings being edited are
                    // the current configuration. For any other configuration the action is null,
                    // and the report cache group has no button.
                    ConfigAction configAction = ((settings.getConfiguration() != ConfigurationManager.getInstance().getCurrent()) ? null : new ConfigAction("action.clear.cache", translate(settings, "action.clear.cache")));
                    // In the designer only the row source cache group is shown, so the report,
                    // database and disk cache properties are never built there.
                    if (!isDesigner())
                    {
                        propertyGroups.add(new ConfigPropertyGroup(100, "group.cache.report", translate(settings, "group.cache.report"), configAction));
                        // The "action.db.validate" key on this button is the one handled in
                        // action.
                        propertyGroups.add(new ConfigPropertyGroup(200, "group.cache.db", translate(settings, "group.cache.db"), new ConfigAction("action.db.validate", translate(settings, "validate"))));
                        propertyGroups.add(new ConfigPropertyGroup(300, "group.cache.hd", translate(settings, "group.cache.hd")));
                    }
                    propertyGroups.add(new ConfigPropertyGroup(400, "group.cache.rowsource", translate(settings, "group.cache.rowsource")));
                    return;
                }
                if (text == "category.pdfExport")
                {
                    propertyGroups.add(new ConfigPropertyGroup(100, "group.pdfExport"));
                    propertyGroups.add(new ConfigPropertyGroup(200, "group.pdf.fontReplace", translate(settings, "group.pdf.fontReplace")));
                    // Signing needs isPlus(). The "action.pdf.keystroke" key here must match the
                    // one in action and in addConditionsTo.
                    if (settings.isPlus())
                    {
                        propertyGroups.add(new ConfigPropertyGroup(300, "group.pdfSigning", translate(settings, "group.pdfSigning"), new ConfigAction("action.pdf.keystroke", translate(settings, "validate"))));
                    }
                    return;
                }
                if (text == "category.postScriptExport")
                {
                    propertyGroups.add(new ConfigPropertyGroup(100, "group.ps"));
                    propertyGroups.add(new ConfigPropertyGroup(200, "group.fontmapping.ps", translate(settings, "group.fontmapping.ps")));
                    return;
                }
                if (text == "category.richTextFormatExport")
                {
                    propertyGroups.add(new ConfigPropertyGroup(100, "group.fontmapping.rtf", translate(settings, "group.fontmapping.rtf")));
                    return;
                }
                if (text == "category.msExcel")
                {
                    propertyGroups.add(new ConfigPropertyGroup(100, "group.fontmapping.xls", translate(settings, "group.fontmapping.xls")));
                    propertyGroups.add(new ConfigPropertyGroup(200, "group.xls", translate(settings, "xls.cells")));
                    return;
                }
                if (text == "category.textExport")
                {
                    propertyGroups.add(new ConfigPropertyGroup(100, "group.textExport"));
                    return;
                }
                if (text == "category.reportLocations")
                {
                    propertyGroups.add(new ConfigPropertyGroup(100, "group.reportLocations"));
                    propertyGroups.add(new ConfigPropertyGroup(200, "reportlocations.group.permitted", translate(settings, "reportlocations.group.permitted")));
                    return;
                }
                if (text == "category.urlParameter")
                {
                    // URL parameter toggles are split over two groups, both set to the two-column
                    // layout. Their properties come from the column1 and column2 branches of
                    // addPropertiesTo.
                    ConfigPropertyGroup configPropertyGroup = new ConfigPropertyGroup(100, "group.urlParameter.column1");
                    configPropertyGroup.setColumnSet(ConfigPropertyGroup.COLUMN_SET.twoColumns);
                    propertyGroups.add(configPropertyGroup);
                    ConfigPropertyGroup configPropertyGroup2 = new ConfigPropertyGroup(200, "group.urlParameter.column2");
                    configPropertyGroup2.setColumnSet(ConfigPropertyGroup.COLUMN_SET.twoColumns);
                    propertyGroups.add(configPropertyGroup2);
                }
            }
            else
            {
                propertyGroups.add(new ConfigPropertyGroup(100, "group.font"));
            }
        }

        /// <summary>
        /// Adds rules that enable properties or show groups depending on another property's value.
        /// The target keys must match those emitted by addPropertyGroupsTo and addPropertiesTo, and
        /// categories not listed get no rules.
        /// </summary>
        public override void addConditionsTo(List actions, string categoryKey, bool advanced, ConfigStructureSettings settings)
        {
            bool flag = advanced;
            ConditionGenerator conditionGenerator = new ConditionGenerator();
            string text = categoryKey;
            if (!(text == "category.behavior"))
            {
                if (text == "category.performance")
                {
                    ConfigCondition configCondition = conditionGenerator.createCondition().property(ConfigKey.METADATACACHE_ENABLED).equals()
                        .value(Boolean.TRUE);
                    // The metadata cache timeout is editable only while the metadata cache is
                    // switched on.
                    actions.add(conditionGenerator.enableActionFor(configCondition, ConfigKey.METADATACACHE_TIMEOUT));
                }
                else if (text == "category.custom")
                {
                    // Locale and strength take effect only when the default collation is turned
                    // off. validate checks the locale only when these conditions leave it
                    // validatable.
                    ConfigCondition configCondition = conditionGenerator.createCondition().property(ConfigKey.COLLATION_DEFAULTCOLLATION).equals()
                            .value(Boolean.FALSE);
                    actions.add(conditionGenerator.enableActionFor(configCondition, ConfigKey.COLLATION_LOCALE));
                    actions.add(conditionGenerator.enableActionFor(configCondition, ConfigKey.COLLATION_STRENGTH));
                }
                else if (text == "category.cache")
                {
                    // The values "1" and "2" are the database and disk options of the cache type
                    // select in the report cache group. Any other value, such as memory "0" or
                    // "3", shows neither extra group.
                    ConfigCondition configCondition = conditionGenerator.createCondition().property(ConfigKey.CACHE_TYPE).equals()
                        .value("1");
                    actions.add(conditionGenerator.visibleActionFor(configCondition, "group.cache.db"));
                    ConfigCondition configCondition2 = conditionGenerator.createCondition().property(ConfigKey.CACHE_TYPE).equals()
                        .value("2");
                    actions.add(conditionGenerator.visibleActionFor(configCondition2, "group.cache.hd"));
                    ConfigCondition configCondition3 = conditionGenerator.createCondition().property(ConfigKey.ROWSOURCE_CACHE_ENABLED).equals()
                        .value(Boolean.TRUE);
                    actions.add(conditionGenerator.enableActionFor(configCondition3, ConfigKey.ROWSOURCE_CACHE_TIME_TO_LIVE));
                }
                else if (text == "category.pdfExport")
                {
                    // Same isPlus() gate as the signing group. Without it, the conditions would
                    // target properties that were never built.
                    if (settings.isPlus())
                    {
                        ConfigCondition configCondition = conditionGenerator.createCondition().property(ConfigKey.SIGN_PDF_ENABLED).equals()
                            .value(Boolean.TRUE);
                        actions.add(conditionGenerator.enableActionFor(configCondition, ConfigKey.SIGN_KEYSTORE_TYPE));
                        actions.add(conditionGenerator.enableActionFor(configCondition, ConfigKey.SIGN_KEYSTORE_FILE));
                        actions.add(conditionGenerator.enableActionFor(configCondition, ConfigKey.SIGN_KEYSTORE_PASSWORD));
                        actions.add(conditionGenerator.enableActionFor(configCondition, ConfigKey.SIGN_KEY_NAME));
                        actions.add(conditionGenerator.enableActionFor(configCondition, ConfigKey.SIGN_KEY_PASSWORD));
                        actions.add(conditionGenerator.enableActionFor(configCondition, "action.pdf.keystroke"));
                    }
                    // The three font lists can be edited only while replacing non-embedded fonts
                    // is switched on.
                    ConfigCondition configCondition4 = conditionGenerator.createCondition().property(ConfigKey.PDF_REPLACE_NOT_EMBEDDED_FONTS).equals()
                        .value(Boolean.TRUE);
                    actions.add(conditionGenerator.enableActionFor(configCondition4, ConfigKey.PDF_SANSSERIF_FONT_LIST));
                    actions.add(conditionGenerator.enableActionFor(configCondition4, ConfigKey.PDF_SERIF_FONT_LIST));
                    actions.add(conditionGenerator.enableActionFor(configCondition4, ConfigKey.PDF_MONOSPACED_FONT_LIST));
                }
                else if (text == "category.reportLocations")
                {
                    // Every permitted-location toggle and the repository list depend on the master
                    // switch. validate also skips the repository list when the switch is off.
                    ConfigCondition configCondition = conditionGenerator.createCondition().property(ConfigKey.REPOSITORY_ENABLED).equals()
                        .value(Boolean.TRUE);
                    actions.add(conditionGenerator.enableActionFor(configCondition, ConfigKey.FILELOCATION_ENABLED));
                    actions.add(conditionGenerator.enableActionFor(configCondition, ConfigKey.JNDILOCATION_ENABLED));
                    actions.add(conditionGenerator.enableActionFor(configCondition, ConfigKey.REPOLOCATION_ENABLED));
                    actions.add(conditionGenerator.enableActionFor(configCondition, ConfigKey.LOCALHOST_ENABLED));
                    actions.add(conditionGenerator.enableActionFor(configCondition, ConfigKey.REPOSITORY));
                }
            }
            else if (flag)
            {
                // Only in advanced mode, because the error handling group exists only there.
                ConfigCondition configCondition = conditionGenerator.createCondition().property(ConfigKey.TOLERATE_ERRORS).equals()
                    .value(Boolean.FALSE);
                actions.add(conditionGenerator.enableActionFor(configCondition, ConfigKey.MAXIMUM_ERRORS));
            }
        }

        /// <summary>
        /// Adds the properties of one property group. The order of the calls inside a branch is the
        /// order in which they are added.
        /// </summary>
        public override void addPropertiesTo(Set configProperties, string propertyGroupKey, bool advanced, ConfigStructureSettings settings)
        {
            bool flag = advanced;
            string text = propertyGroupKey;
            if (!(text == "group.font"))
            {
                if (text == "group.layout")
                {
                    // Orientation is stored as "1" or "2"; only the labels are translated.
                    List list = new ArrayList();
                    list.add(new LocalizedKey("1", translate(settings, "Portrait")));
                    list.add(new LocalizedKey("2", translate(settings, "Landscape")));
                    addSelectTo(configProperties, ConfigKey.DEFAULT_ORIENTATION, settings, list);
                    ArrayList arrayList = new ArrayList();
                    // Paper sizes are stored as "1" to "13". The labels are translation keys
                    // formed from this prefix plus a size name.
                    string text2 = "default_PaperSize.";
                    arrayList.add(new LocalizedKey("1", translate(settings, text2 + "Letter_8_1/2_x_11_in")));
                    arrayList.add(new LocalizedKey("2", translate(settings, text2 + "Letter_Small_8_1/2_x_11_in")));
                    arrayList.add(new LocalizedKey("3", translate(settings, text2 + "Tabloid_11_x_17_in")));
                    arrayList.add(new LocalizedKey("4", translate(settings, text2 + "Ledger_17_x_11_in")));
                    arrayList.add(new LocalizedKey("5", translate(settings, text2 + "Legal_8_1/2_x_14_in")));
                    arrayList.add(new LocalizedKey("6", translate(settings, text2 + "Statement_5_1/2_x_8_1/2_in")));
                    arrayList.add(new LocalizedKey("7", translate(settings, text2 + "Executive_7_1/4_x_10_1/2_in")));
                    arrayList.add(new LocalizedKey("8", translate(settings, text2 + "A3_297_x_420_mm")));
                    arrayList.add(new LocalizedKey("9", translate(settings, text2 + "A4_210_x_297_mm")));
                    arrayList.add(new LocalizedKey("10", translate(settings, text2 + "A4_Small_210_x_297_mm")));
                    arrayList.add(new LocalizedKey("11", translate(settings, text2 + "A5_148_x_210_mm")));
                    arrayList.add(new LocalizedKey("12", translate(settings, text2 + "B4_(JIS)_257_x_364_mm")));
                    arrayList.add(new LocalizedKey("13", translate(settings, text2 + "B5_(JIS)_182_x_257_mm")));
                    addSelectTo(configProperties, ConfigKey.DEFAULT_PAPERSIZE, settings, arrayList);
                    return;
                }
                if (text == "group.generalBehavior")
                {
                    // The designer gets neither the rendering format choice nor the client locale
                    // and time zone options.
                    if (!isDesigner())
                    {
                        ArrayList arrayList = new ArrayList();
                        arrayList.add(new LocalizedKey("htm", "HTML"));
                        arrayList.add(new LocalizedKey("java", "Java"));
                        arrayList.add(new LocalizedKey("pdf", "PDF"));
                        addSelectTo(configProperties, ConfigKey.DEFAULT_RENDERING_FORMAT, settings, arrayList);
                    }
                    addTo(configProperties, ConfigKey.PERMISSION_ALLOW_UNKNOWN_DATASOURCE, settings);
                    if (!isDesigner())
                    {
                        addTo(configProperties, ConfigKey.USE_CLIENT_LOCALE, settings);
                    }
                    if (flag)
                    {
                        if (!isDesigner())
                        {
                            addTo(configProperties, ConfigKey.USE_CLIENT_TIMEZONE, settings);
                        }
                        addTo(configProperties, ConfigKey.HAS_GROUP_TREE, settings);
                        addTo(configProperties, ConfigKey.ONERROR_EXECUTESQL_WITHOUTSF, settings);
                    }
                    return;
                }
                if (text == "group.CompatibilitySettings")
                {
                    ArrayList arrayList = new ArrayList();
                    arrayList.add(new LocalizedKey("VALUES_MUST_BE_EXPLICITLY_SET", translate(settings, "VALUES_MUST_BE_EXPLICITLY_SET")));
                    arrayList.add(new LocalizedKey("TAKE_VALUE_FROM_DEFAULT_VALUES", translate(settings, "TAKE_VALUE_FROM_DEFAULT_VALUES")));
                    arrayList.add(new LocalizedKey("NEVER_PROMPT", translate(settings, "NEVER_PROMPT")));
                    addSelectTo(configProperties, ConfigKey.PROMPT_BEHAVIOR, settings, arrayList);
                    ArrayList arrayList2 = new ArrayList();
                    // The default compatibility level is stored as the text of int.MaxValue,
                    // "2147483647", and listed before the numbered levels.
                    arrayList2.add(new LocalizedKey(int.MaxValue.ToString(), translate(settings, "compatibilityLevel.default")));
                    arrayList2.add(new LocalizedKey("12", translate(settings, "compatibilityLevel.12_x_compliant")));
                    arrayList2.add(new LocalizedKey("9", translate(settings, "compatibilityLevel.9_x_compliant")));
                    arrayList2.add(new LocalizedKey("8", translate(settings, "compatibilityLevel.8_x_compliant")));
                    arrayList2.add(new LocalizedKey("7", translate(settings, "compatibilityLevel.7_x_compliant")));
                    addSelectTo(configProperties, ConfigKey.COMPATIBILITY_LEVEL, settings, arrayList2);
                }
                else if (text == "group.ErrorHandling")
                {
                    addTo(configProperties, ConfigKey.TOLERATE_ERRORS, settings);
                    addTo(configProperties, ConfigKey.MAXIMUM_ERRORS, settings);
                }
                else if (text == "group.performance.database")
                {
                    addTo(configProperties, ConfigKey.MAX_CONNECTIONS, settings);
                    // The connection pool timeout and the metadata cache timeout use minute units;
                    // the login and query timeouts use second units.
                    addUnitTo(configProperties, ConfigKey.CONNECTION_POOL_TIMEOUT, settings, GetMinuteUnits(settings));
                    addUnitTo(configProperties, ConfigKey.LOGIN_TIMEOUT, settings, GetSecondUnits(settings));
                    addUnitTo(configProperties, ConfigKey.QUERY_TIMEOUT, settings, GetSecondUnits(settings));
                    addTo(configProperties, ConfigKey.METADATACACHE_ENABLED, settings);
                    addUnitTo(configProperties, ConfigKey.METADATACACHE_TIMEOUT, settings, GetMinuteUnits(settings));
                }
                else if (text == "group.performance.report")
                {
                    addTo(configProperties, ConfigKey.STOP_AFTER_PAGE, settings);
                    addTo(configProperties, ConfigKey.ROW_LIMIT, settings);
                    addTo(configProperties, ConfigKey.CROSSTAB_CELL_LIMIT, settings);
                }
                else if (text == "group.custom")
                {
                    if (!isDesigner())
                    {
                        // The library directory and servlet filter tables are hidden in the
                        // designer, and validate skips their checks there too. The formula
                        // expander table is always shown.
                        ConfigAction[] acarr = new ConfigAction[1]
                        {
                        new ConfigAction(translate(settings, ConfigKey.LIB_DIRECTORY.getKey() + ".add"))
                        };
                        AddTableProperty(configProperties, settings, ConfigKey.LIB_DIRECTORY, "Directory", translate(settings, ConfigKey.LIB_DIRECTORY.getKey() + ".placeholder"), acarr);
                    }
                    ConfigAction[] acarr2 = new ConfigAction[1]
                    {
                    new ConfigAction(translate(settings, ConfigKey.FORMULA_EXPANDER_CLASS.getKey() + ".add"))
                    };
                    AddTableProperty(configProperties, settings, ConfigKey.FORMULA_EXPANDER_CLASS, "SimpleText", translate(settings, ConfigKey.FORMULA_EXPANDER_CLASS.getKey() + ".placeholder"), acarr2);
                    if (!isDesigner())
                    {
                        addTo(configProperties, ConfigKey.PROPERTY_CHECKER, settings);
                    }
                    if (!isDesigner())
                    {
                        ConfigAction[] acarr3 = new ConfigAction[1]
                        {
                        new ConfigAction(translate(settings, ConfigKey.SERVLET_FILTER.getKey() + ".add"))
                        };
                        AddTableProperty(configProperties, settings, ConfigKey.SERVLET_FILTER, "SimpleText", translate(settings, ConfigKey.SERVLET_FILTER.getKey() + ".placeholder"), acarr3);
                    }
                    addTo(configProperties, ConfigKey.LANGUAGE_RESOURCE, settings);
                }
                else if (text == "group.collation")
                {
                    addTo(configProperties, ConfigKey.COLLATION_DEFAULTCOLLATION, settings);
                    addTo(configProperties, ConfigKey.COLLATION_LOCALE, settings);
                    ArrayList arrayList = new ArrayList();
                    // The strength labels are fixed English text, not translations.
                    arrayList.add(new LocalizedKey("PRIMARY", "Primary"));
                    arrayList.add(new LocalizedKey("SECONDARY", "Secondary"));
                    arrayList.add(new LocalizedKey("TERTIARY", "Tertiary"));
                    arrayList.add(new LocalizedKey("IDENTICAL", "Identical"));
                    addSelectTo(configProperties, ConfigKey.COLLATION_STRENGTH, settings, arrayList);
                }
                else if (text == "group.cache.report")
                {
                    // Memory cache "0" is always offered. The other types are offered only under
                    // isPlus() outside the designer.
                    ArrayList arrayList = new ArrayList();
                    arrayList.add(new LocalizedKey("0", translate(settings, "MemoryCache")));
                    string text2 = settings.getValue(ConfigKey.CACHE_TYPE);
                    if (settings.isPlus() && !isDesigner())
                    {
                        arrayList.add(new LocalizedKey("1", translate(settings, "DBCache")));
                        arrayList.add(new LocalizedKey("2", translate(settings, "HDCache")));
                        arrayList.add(new LocalizedKey("3", translate(settings, "ExtDBCache")));
                    }
                    else if (!(text2 == "0") && !settings.keySet().contains(ConfigKey.CACHE_TYPE.getKey()))
                    {
                        text2 = "0";
                    }
                    else
                    {
                        // Otherwise a saved non-memory type stays selectable, labelled with the
                        // translated "disabledNeedPlus" suffix. A current value of "0" adds
                        // nothing here.
                        string arg = ", " + translate(settings, "disabledNeedPlus");
                        string text3 = text2;
                        if (text3 == "1")
                        {
                            arrayList.add(new LocalizedKey("1", translate(settings, "DBCache") + arg));
                        }
                        else if (text3 == "2")
                        {
                            arrayList.add(new LocalizedKey("2", translate(settings, "HDCache") + arg));
                        }
                        else if (text3 == "3")
                        {
                            arrayList.add(new LocalizedKey("3", translate(settings, "ExtDBCache") + arg));
                        }
                    }
                    // This overload passes text2, so the displayed value may differ from the
                    // stored one.
                    addSelectTo(configProperties, ConfigKey.CACHE_TYPE, text2, settings, arrayList);
                    addUnitTo(configProperties, ConfigKey.ENGINE_CACHE_TIMEOUT, settings, GetMinuteUnits(settings));
                    addTo(configProperties, ConfigKey.RELOAD_ON_NEW_REQUEST, settings);
                }
                else if (text == "group.cache.db")
                {
                    addTo(configProperties, ConfigKey.CACHE_DB_URL, settings);
                    addTo(configProperties, ConfigKey.CACHE_DB_USERNAME, settings);
                    // Shown as a password field. save encrypts only the two signing passwords, so
                    // this value is stored and read back as entered.
                    addTo(configProperties, ConfigKey.CACHE_DB_PASSWORD, "Password", settings);
                    addTo(configProperties, ConfigKey.CACHE_DB_DRIVERCLASS, settings);
                }
                else if (text == "group.cache.hd")
                {
                    // The disk cache directory defaults to the directory reported by the hard disk
                    // data writer factory.
                    addTo(configProperties, ConfigKey.CACHE_HD_ROOT_DIRECTORY, "Directory", settings, HardDiskExternalDataWriterFactory.getDefaultDir().toString());
                }
                else if (text == "group.cache.rowsource")
                {
                    addTo(configProperties, ConfigKey.ROWSOURCE_CACHE_ENABLED, settings);
                    addUnitTo(configProperties, ConfigKey.ROWSOURCE_CACHE_TIME_TO_LIVE, settings, GetSecondUnits(settings));
                }
                else if (text == "group.pdfExport")
                {
                    // The encoding is stored as the numeric key; only the labels are translated.
                    ArrayList arrayList = new ArrayList();
                    arrayList.add(new LocalizedKey("932", translate(settings, "japanese")));
                    arrayList.add(new LocalizedKey("936", translate(settings, "simplifiedChinese")));
                    arrayList.add(new LocalizedKey("950", translate(settings, "traditionalChinese")));
                    addSelectTo(configProperties, ConfigKey.PDF_ASIAN_FONT_ENCODING, settings, arrayList);
                    addTo(configProperties, ConfigKey.MAP_TO_ADOBE_FONTS, settings);
                    addTo(configProperties, ConfigKey.PDF_REPLACE_MISSING_CHAR, settings);
                    addTo(configProperties, ConfigKey.COMPRESSED_PDF, settings);
                    addTo(configProperties, ConfigKey.TAGGED_PDF, settings);
                }
                else if (text == "group.pdf.fontReplace")
                {
                    addTo(configProperties, ConfigKey.PDF_REPLACE_NOT_EMBEDDED_FONTS, settings);
                    // The rows of the three font tables come from PdfFontOptions, not from the
                    // saved setting text.
                    AddFontListProperty(configProperties, settings, ConfigKey.PDF_SANSSERIF_FONT_LIST, new PdfFontOptions().GetSansSerifFontList());
                    AddFontListProperty(configProperties, settings, ConfigKey.PDF_SERIF_FONT_LIST, new PdfFontOptions().GetSerifFontList());
                    AddFontListProperty(configProperties, settings, ConfigKey.PDF_MONOSPACED_FONT_LIST, new PdfFontOptions().GetMonospacedFontList());
                }
                else if (text == "group.pdfSigning")
                {
                    addTo(configProperties, ConfigKey.SIGN_PDF_ENABLED, settings);
                    ArrayList arrayList = new ArrayList();
                    // The keystore types carry no localized label.
                    arrayList.add(new LocalizedKey("JKS", null));
                    arrayList.add(new LocalizedKey("JCEKS", null));
                    arrayList.add(new LocalizedKey("PKCS12", null));
                    addSelectTo(configProperties, ConfigKey.SIGN_KEYSTORE_TYPE, settings, arrayList);
                    addTo(configProperties, ConfigKey.SIGN_KEYSTORE_FILE, "File", settings);
                    // Both passwords are decrypted for display. save encrypts them again, and
                    // action decrypts them for the keystore check.
                    addPasswordTo(configProperties, ConfigKey.SIGN_KEYSTORE_PASSWORD, Encryption.decrypt(settings.getValue(ConfigKey.SIGN_KEYSTORE_PASSWORD)), settings);
                    addTo(configProperties, ConfigKey.SIGN_KEY_NAME, settings);
                    addPasswordTo(configProperties, ConfigKey.SIGN_KEY_PASSWORD, Encryption.decrypt(settings.getValue(ConfigKey.SIGN_KEY_PASSWORD)), settings);
                }
                else if (text == "group.ps")
                {
                    addTo(configProperties, ConfigKey.USE_SET_PAGE_DEVICE, settings);
                    addTo(configProperties, ConfigKey.USE_IMAGE_COMPRESSION, settings);
                }
                else if (text == "group.fontmapping.ps")
                {
                    // Each font mapping is an editable select filled by getSelectValues, with the
                    // key's own default passed in.
                    addTo(configProperties, ConfigKey.FONTMAPPING_PS_SERIF, "SelectEdit", settings, ConfigKey.FONTMAPPING_PS_SERIF.getDefault());
                    addTo(configProperties, ConfigKey.FONTMAPPING_PS_SANSSERIF, "SelectEdit", settings, ConfigKey.FONTMAPPING_PS_SANSSERIF.getDefault());
                    addTo(configProperties, ConfigKey.FONTMAPPING_PS_MONOSPACED, "SelectEdit", settings, ConfigKey.FONTMAPPING_PS_MONOSPACED.getDefault());
                }
                else if (text == "group.fontmapping.rtf")
                {
                    addTo(configProperties, ConfigKey.FONTMAPPING_RTF_SERIF, "SelectEdit", settings, ConfigKey.FONTMAPPING_RTF_SERIF.getDefault());
                    addTo(configProperties, ConfigKey.FONTMAPPING_RTF_SANSSERIF, "SelectEdit", settings, ConfigKey.FONTMAPPING_RTF_SANSSERIF.getDefault());
                    addTo(configProperties, ConfigKey.FONTMAPPING_RTF_MONOSPACED, "SelectEdit", settings, ConfigKey.FONTMAPPING_RTF_MONOSPACED.getDefault());
                }
                else if (text == "group.fontmapping.xls")
                {
                    addTo(configProperties, ConfigKey.FONTMAPPING_XLS_SERIF, "SelectEdit", settings, ConfigKey.FONTMAPPING_XLS_SERIF.getDefault());
                    addTo(configProperties, ConfigKey.FONTMAPPING_XLS_SANSSERIF, "SelectEdit", settings, ConfigKey.FONTMAPPING_XLS_SANSSERIF.getDefault());
                    addTo(configProperties, ConfigKey.FONTMAPPING_XLS_MONOSPACED, "SelectEdit", settings, ConfigKey.FONTMAPPING_XLS_MONOSPACED.getDefault());
                }
                else if (text == "group.xls")
                {
                    ArrayList arrayList = new ArrayList();
                    // The label keys are the cell distribution key, a '.', and the option name.
                    string text2 = ConfigKey.XLS_CELLDISTRIBUTION.getKey() + '.';
                    arrayList.add(new LocalizedKey("staticlayout", translate(settings, text2 + "staticlayout")));
                    arrayList.add(new LocalizedKey("oneline", translate(settings, text2 + "oneline")));
                    arrayList.add(new LocalizedKey("linebreak", translate(settings, text2 + "linebreak")));
                    arrayList.add(new LocalizedKey("multicells", translate(settings, text2 + "multicells")));
                    arrayList.add(new LocalizedKey("mergecells", translate(settings, text2 + "mergecells")));
                    arrayList.add(new LocalizedKey("singlecell", translate(settings, text2 + "singlecell")));
                    addSelectTo(configProperties, ConfigKey.XLS_CELLDISTRIBUTION, settings, arrayList);
                    addTo(configProperties, ConfigKey.XLS_CELLTRUNCATE, settings);
                }
                else if (text == "group.textExport")
                {
                    addTo(configProperties, ConfigKey.TXT_FONTNAME, "SelectEdit", settings, ConfigKey.TXT_FONTNAME.getDefault());
                    ArrayList arrayList = new ArrayList();
                    // Each factor is the amount of that unit in one pixel: 1/96 inch, 1/37.8 cm,
                    // 1/3.78 mm, 0.75 points, 1 pixel, 15 twips. So pixel is the base unit, and 12
                    // pixels correspond to 9 points. validate checks this value against 3 to 600
                    // in pixel units.
                    arrayList.add(new UnitConfigProperty.Unit(0.010416666666666666, translate(settings, "inch")));
                    arrayList.add(new UnitConfigProperty.Unit(0.026455026455026454, translate(settings, "cm")));
                    arrayList.add(new UnitConfigProperty.Unit(0.26455026455026454, translate(settings, "mm")));
                    arrayList.add(new UnitConfigProperty.Unit(0.75, translate(settings, "points")));
                    arrayList.add(new UnitConfigProperty.Unit(1.0, translate(settings, "pixel")));
                    arrayList.add(new UnitConfigProperty.Unit(15.0, translate(settings, "twips")));
                    addUnitTo(configProperties, ConfigKey.TXT_FONTSIZE, settings, arrayList);
                }
                else if (text == "group.reportLocations")
                {
                    addTo(configProperties, ConfigKey.REPOSITORY_ENABLED, settings);
                }
                else if (text == "reportlocations.group.permitted")
                {
                    addTo(configProperties, ConfigKey.FILELOCATION_ENABLED, settings);
                    addTo(configProperties, ConfigKey.JNDILOCATION_ENABLED, settings);
                    // The repository location toggle appears only with isPlus() and when the
                    // plugin named "repository" is loaded.
                    if (settings.isPlus() && ServerPluginManager.getInstance().isPluginLoaded("repository"))
                    {
                        addTo(configProperties, ConfigKey.REPOLOCATION_ENABLED, settings);
                    }
                    addTo(configProperties, ConfigKey.LOCALHOST_ENABLED, settings);
                    ConfigAction[] acarr4 = new ConfigAction[1]
                    {
                    new ConfigAction(translate(settings, "repository.add"))
                    };
                    // The repository list is saved by save through JoinEntries with file-URL
                    // conversion, and validated by the report locations part of validate.
                    AddTableProperty(configProperties, settings, ConfigKey.REPOSITORY, "SimpleText", translate(settings, "repository.placeholder"), acarr4);
                }
                else if (text == "group.urlParameter.column1")
                {
                    // These toggles are numbered by AddBooleanProperty from the set's size, so
                    // their order follows these calls.
                    AddBooleanProperty(configProperties, ConfigKey.ALLOW_PARAM_DATASOURCE, settings);
                    AddBooleanProperty(configProperties, ConfigKey.ALLOW_PARAM_PASSWORD, settings);
                    AddBooleanProperty(configProperties, ConfigKey.ALLOW_PARAM_PROMPT, settings);
                    AddBooleanProperty(configProperties, ConfigKey.ALLOW_PARAM_INIT, settings);
                }
                else if (text == "group.urlParameter.column2")
                {
                    AddBooleanProperty(configProperties, ConfigKey.ALLOW_PARAM_SF, settings);
                    AddBooleanProperty(configProperties, ConfigKey.ALLOW_PARAM_GF, settings);
                    AddBooleanProperty(configProperties, ConfigKey.ALLOW_PARAM_STOPAFTERPAGE, settings);
                }
            }
            else
            {
                // This is the font group, the first key tested by the inverted if. Compressing the
                // font viewer is offered only in advanced mode.
                addTo(configProperties, ConfigKey.USE_NATIVE_FONTS, settings);
                addTo(configProperties, ConfigKey.FONT_AUTO_SCALING, settings);
                if (flag)
                {
                    addTo(configProperties, ConfigKey.COMPRESS_FONT_VIEWER, settings);
                }
                ConfigAction[] acarr = new ConfigAction[1]
                {
                new ConfigAction(translate(settings, ConfigKey.FONT_PATH.getKey() + ".add"))
                };
                AddTableProperty(configProperties, settings, ConfigKey.FONT_PATH, "Directory", translate(settings, ConfigKey.FONT_PATH.getKey() + ".placeholder"), acarr);
            }
        }

        /// <summary>
        /// Adds validation messages for one category. A null categoryKey runs every block, which
        /// validates the whole report configuration.
        /// </summary>
        public override void validate(string categoryKey, ArrayList messages, ArrayList conditions, ConfigStructureSettings settings)
        {
            ConfigValidator configValidator = new ConfigValidator(messages, settings);
            if (categoryKey == null || categoryKey == "category.performance")
            {
                string unit = translate(settings, "Minutes");
                string unit2 = translate(settings, "Seconds");
                // Ranges are inclusive bounds passed to ConfigValidator. The unit-aware checks
                // name the base unit: minutes for the pool and metadata timeouts, seconds for the
                // login and query timeouts.
                configValidator.validateNumberRange(ConfigKey.MAX_CONNECTIONS, 0L, 1000L);
                configValidator.validateUnitNumberRange(ConfigKey.CONNECTION_POOL_TIMEOUT, 0.0, 1000.0, unit);
                configValidator.validateUnitNumberRange(ConfigKey.LOGIN_TIMEOUT, 0.0, 10000.0, unit2);
                configValidator.validateUnitNumberRange(ConfigKey.QUERY_TIMEOUT, 0.0, 10000.0, unit2);
                configValidator.validateUnitNumberRange(ConfigKey.METADATACACHE_TIMEOUT, 0.0, 10000.0, unit);
                configValidator.validateNumberRange(ConfigKey.STOP_AFTER_PAGE, 0L, 100000L);
                configValidator.validateNumberRange(ConfigKey.ROW_LIMIT, 0L, int.MaxValue);
                configValidator.validateNumberRange(ConfigKey.CROSSTAB_CELL_LIMIT, 0L, 10000L);
            }
            if (categoryKey == null || categoryKey == "category.font")
            {
                // Only font path rows changed in this session are checked. An unchanged value is
                // not checked again, and each row is trimmed first.
                string[][] array = (string[][])settings.getChangedValue(ConfigKey.FONT_PATH, ClassLiteral<string[][]>.Value);
                if (array != null)
                {
                    string[][] array2 = array;
                    for (int i = 0; i < array2.Length; i++)
                    {
                        string[] array3 = array2[i];
                        configValidator.checkDirectoryExists(ConfigKey.FONT_PATH, array3[0].Trim());
                    }
                }
            }
            // In C#, == on strings compares values. Maximum errors is range-checked only when
            // tolerate-errors is exactly "false", the state in which addConditionsTo enables it.
            if ((categoryKey == null || categoryKey == "category.behavior") && "false" == settings.getValue(ConfigKey.TOLERATE_ERRORS))
            {
                configValidator.validateNumberRange(ConfigKey.MAXIMUM_ERRORS, 0L, 10000L);
            }
            if (categoryKey == null || categoryKey == "category.custom")
            {
                if (!isDesigner())
                {
                    // The restart check and the library directory check are skipped in the
                    // designer, where the table is not shown.
                    configValidator.checkNeedRestart(ConfigKey.LIB_DIRECTORY);
                    ValidateLibDirectories(messages, settings);
                }
                configValidator.validateClassName(ConfigKey.FORMULA_EXPANDER_CLASS, true);
                if (!isDesigner())
                {
                    configValidator.validateClassName(ConfigKey.PROPERTY_CHECKER, false, ClassLiteral<PropertiesChecker>.Value);
                    configValidator.validateClassName(ConfigKey.SERVLET_FILTER, true, ClassLiteral<Filter>.Value);
                }
                string value = settings.getValue(ConfigKey.LANGUAGE_RESOURCE);
                // A non-empty language resource must load as a bundle for the default locale. Any
                // exception from the load becomes one Invalid message naming the value.
                if (value.Length != 0)
                {
                    try
                    {
                        LoaderUtils.getBundle(value, Locale.getDefault(), this);
                    }
                    catch (Exception)
                    {
                        messages.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, translate(settings, "error.validator.resourcebundle.notfound", new object[1] { value }), ConfigKey.LANGUAGE_RESOURCE));
                    }
                }
                // The collation locale is checked only when the conditions passed in leave it
                // validatable, so a disabled field does not raise errors.
                if (settings.isValidatable(ConfigKey.COLLATION_LOCALE, conditions))
                {
                    configValidator.validateLocale(ConfigKey.COLLATION_LOCALE);
                }
            }
            if (categoryKey == null || categoryKey == "category.cache")
            {
                // The disk cache directory must exist only outside the designer and while the
                // current conditions make it validatable.
                if (!isDesigner() && settings.isValidatable(ConfigKey.CACHE_HD_ROOT_DIRECTORY, conditions))
                {
                    configValidator.checkDirectoryExists(ConfigKey.CACHE_HD_ROOT_DIRECTORY);
                }
                configValidator.validateUnitNumberRange(ConfigKey.ENGINE_CACHE_TIMEOUT, 0.0, 10000.0, translate(settings, "Minutes"));
                if (settings.isValidatable(ConfigKey.ROWSOURCE_CACHE_TIME_TO_LIVE, conditions))
                {
                    // The row source time to live may reach int.MaxValue seconds, and is checked
                    // only when its rows-source switch leaves it validatable.
                    configValidator.validateUnitNumberRange(ConfigKey.ROWSOURCE_CACHE_TIME_TO_LIVE, 0.0, 2147483647.0, translate(settings, "Seconds"));
                }
            }
            if (categoryKey == null || categoryKey == "category.pdfExport")
            {
                if (settings.isPlus() && settings.isValidatable(ConfigKey.SIGN_KEYSTORE_FILE, conditions))
                {
                    // The keystore file is checked as a file or HTTP URL only under isPlus() and
                    // while signing leaves the field validatable.
                    configValidator.validateFileOrHttpURL(ConfigKey.SIGN_KEYSTORE_FILE);
                }
            }
            if (categoryKey == null || categoryKey == "category.textExport")
            {
                // The text export font must name an installed family, and its size must lie
                // between 3 and 600 pixels.
                ValidateFontName(ConfigKey.TXT_FONTNAME, messages, settings);
                configValidator.validateUnitNumberRange(ConfigKey.TXT_FONTSIZE, 3.0, 600.0, translate(settings, "pixel"));
            }
            // The remaining checks belong to report locations, so any other category stops here.
            if (categoryKey != null && categoryKey != "category.reportLocations")
            {
                return;
            }
            // Boolean.parseBoolean is true only for "true" in any case, so a null or other value
            // skips the repository checks.
            if (!Boolean.parseBoolean(settings.getValue(ConfigKey.REPOSITORY_ENABLED)))
            {
                return;
            }
            // Edited rows are preferred. Otherwise the stored value is split into rows, so both
            // paths feed the same loop.
            string[][] array4 = (string[][])settings.getChangedValue(ConfigKey.REPOSITORY, ClassLiteral<string[][]>.Value);
            if (array4 == null)
            {
                List list = SplitMultiValue(settings.getOriginalValue(ConfigKey.REPOSITORY));
                array4 = (string[][])list.toArray(new string[0][]);
            }
            string[][] array6 = array4;
            foreach (string[] array7 in array6)
            {
                string text = array7[0];
                // An existing local path is accepted as is. Anything else, including entries saved
                // earlier as file URLs, must pass validateURL.
                if (!new File(text).exists())
                {
                    configValidator.validateURL(text, ConfigKey.REPOSITORY);
                }
            }
        }

        /// <summary>
        /// Runs a button action by key and reports the outcome as a Valid or Invalid message.
        /// Unknown keys add nothing.
        /// </summary>
        public override void action(string actionKey, ArrayList messages, ConfigStructureSettings settings)
        {
            string text = actionKey;
            if (text == "action.pdf.keystroke")
            {
                string text2 = settings.getValue(ConfigKey.SIGN_KEYSTORE_TYPE);
                string text3 = settings.getValue(ConfigKey.SIGN_KEYSTORE_FILE);
                // The passwords are stored encrypted by save, so both are decrypted before the
                // keystore check.
                string password = Encryption.decrypt(settings.getValue(ConfigKey.SIGN_KEYSTORE_PASSWORD));
                string text4 = settings.getValue(ConfigKey.SIGN_KEY_NAME);
                string text5 = Encryption.decrypt(settings.getValue(ConfigKey.SIGN_KEY_PASSWORD));
                // A null result means the keystore, key name and passwords were accepted; any
                // other string is shown as the error text.
                string text6 = BaseUtils.validateKeyStore(text2, text3, password, text4, text5);
                if (text6 != null)
                {
                    messages.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, text6, (string)null));
                }
                else
                {
                    messages.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Valid, translate(settings, "pdfKeystoreValidateValid"), (string)null));
                }
            }
            else if (text == "action.clear.cache")
            {
                // Clears the process-wide report cache. A ReportException is logged and turned
                // into a user-facing message instead of escaping.
                Cache cache = Cache.getCache();
                try
                {
                    cache.clear();
                    messages.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Valid, translate(settings, "action.clear.cache.ok"), "action.clear.cache"));
                }
                catch (ReportException ex)
                {
                    LogManager.getConfigLogger().error(ex);
                    messages.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, StringFunctions.getUserFriendlyErrorMessage(ex), "action.clear.cache"));
                }
            }
            else if (text == "action.db.validate")
            {
                string text7 = settings.getValue(ConfigKey.CACHE_DB_URL);
                string text8 = settings.getValue(ConfigKey.CACHE_DB_USERNAME);
                // The database cache password is passed as stored, since save does not encrypt it.
                string text9 = settings.getValue(ConfigKey.CACHE_DB_PASSWORD);
                string text10 = settings.getValue(ConfigKey.CACHE_DB_DRIVERCLASS);
                // A null result means the database settings were accepted; otherwise the returned
                // text is the error message.
                string text11 = new RepoDatabaseValidator(text7, text8, text9, text10, null).validateSettings();
                if (text11 == null)
                {
                    messages.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Valid, translate(settings, "cacheDbValidateValid"), "action.db.validate"));
                }
                else
                {
                    messages.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, text11, "action.db.validate"));
                }
            }
        }

        /// <summary>
        /// Stores values that need conversion and returns SAVE for them. A null key or any other
        /// key returns NONE, so this provider leaves that value unstored.
        /// </summary>
        public override ConfigStructure.SaveState save(string key, string value, ConfigStructureSettings settings)
        {
            string text = key;
            if (text != null)
            {
                // The inverted test sends the four plain list keys to the final else, where they
                // are comma-joined without URL conversion.
                if (!(text == "FontPath") && !(text == "libDirectory") && !(text == "formulaExpanderClass") && !(text == "servlet.filter"))
                {
                    if (!(text == "repository"))
                    {
                        if (text == "sign.keystore.password" || text == "sign.key.password")
                        {
                            // Only these two keys are encrypted on save; they are decrypted again
                            // in addPropertiesTo and action.
                            settings.save(key, Encryption.encrypt(value));
                            return ConfigStructure.SaveState.SAVE;
                        }
                        if (text == "fontmapping.pdf.sansserifFontList" || text == "fontmapping.pdf.serifFontList" || text == "fontmapping.pdf.monospacedFontList")
                        {
                            // The PDF font lists are stored as a flat JSON name list, not as
                            // comma-joined text.
                            settings.save(key, ToFontListJson(value));
                            return ConfigStructure.SaveState.SAVE;
                        }
                    }
                    else
                    {
                        // Repository entries that exist as local paths are saved as file URLs; all
                        // others are saved as entered.
                        settings.save(key, JoinEntries(value, true));
                        return ConfigStructure.SaveState.SAVE;
                    }
                }
                else
                {
                    // FontPath, libDirectory, formulaExpanderClass and servlet.filter are saved
                    // comma-joined from the table's first column. SplitMultiValue turns them back
                    // into rows.
                    settings.save(key, JoinEntries(value, false));
                    return ConfigStructure.SaveState.SAVE;
                }
            }
            return ConfigStructure.SaveState.NONE;
        }

        /// <summary>
        /// Supplies choices for the SelectEdit font fields. Only font families whose name contains
        /// the filter are returned. For the three PDF font list keys, only embedded families are
        /// offered.
        /// </summary>
        public override List getSelectValues(string key, string filter, ConfigStructureSettings settings)
        {
            string text = key;
            if (text == "txt.fontname"
                || text == "fontmapping.ps.serif" || text == "fontmapping.ps.sansserif" || text == "fontmapping.ps.monospaced"
                || text == "fontmapping.rtf.serif" || text == "fontmapping.rtf.sansserif" || text == "fontmapping.rtf.monospaced"
                || text == "fontmapping.xls.serif" || text == "fontmapping.xls.sansserif" || text == "fontmapping.xls.monospaced"
                || text == "fontmapping.pdf.sansserifFontList" || text == "fontmapping.pdf.serifFontList" || text == "fontmapping.pdf.monospacedFontList")
            {
                FontManager fontManager = FontManager.getInstance();
                List availableFonts = fontManager.getAvailableFonts();
                List list = new ArrayList();
                // Both the filter and the names are lower-cased, so the match ignores case; an
                // empty filter matches every family.
                filter = filter.ToLower();
                // A null font list gives an empty result, not null.
                if (availableFonts != null)
                {
                    Iterator iterator = availableFonts.iterator();
                    while (iterator.hasNext())
                    {
                        FontFamily fontFamily = (FontFamily)iterator.next();
                        string text2 = fontFamily.getName().ToLower();
                        if (!text2.Contains(filter))
                        {
                            continue;
                        }
                        // For the PDF replacement lists, a family that is not embedded is skipped
                        // even when its name matches.
                        if ((key == "fontmapping.pdf.sansserifFontList" || key == "fontmapping.pdf.serifFontList" || key == "fontmapping.pdf.monospacedFontList") && !fontFamily.isEmbedded())
                        {
                            continue;
                        }
                        // The stored value is the family name. The label is the localized name
                        // when the family has one, and null otherwise.
                        list.add(new LocalizedKey(fontFamily.getName(), (!fontFamily.hasLocalizedName()) ? null : fontFamily.getLocalizedName()));
                    }
                }
                return list;
            }
            // Keys other than the font fields get null, which is the same result as any key this
            // provider does not handle.
            return null;
        }
    }
}
