/*
 * Builds, loads and saves report engines. createEmptyEngine and the two InitializeXxxLayout
 * methods wire up empty groups and areas, then run PrepareEngine. The loadEngine overloads either
 * parse a packaged report (an RFReader plus ReportXmlHandler) into such an engine or pass the data
 * to the Engine or ReportParser. The saveEngine methods write through ReportPackageWriter, then
 * stamp the XML load flags. A static certificate factory is shared by every caller, and
 * SignPdfConfigValue installs or clears a config-based factory whenever its setting is assigned.
 */
#nullable disable
using cytanor.lib.io;
using cytanor.lib.util;
using cytanor.report.certificate;
using cytanor.report.formula.debug;
using cytanor.report.parser;
using cytanor.report.translation;

namespace cytanor.report;

[System.Serializable]
public class RenderDataCache : java.lang.Object, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable
{
    /// <summary>
    /// Fallback base URL for loadEngine when the caller gives none; it stays null if the static
    /// constructor could not build it.
    /// </summary>
    private static java.net.URL defaultUrl;

    /// <summary>
    /// Holds 27 entries that are a reordering of 0 to 26, the same length as SpecialFieldKinds.
    /// </summary>
    internal static int[] ColumnOrder;

    /// <summary>
    /// Kind codes for the special fields, in placement order. EnsureSpecialFields gives the field
    /// at index i the kind at index i, so the array's length sets how many special fields a model
    /// has.
    /// </summary>
    internal static int[] SpecialFieldKinds;
    public const int COLOR_AQUA = 16776960;
    public const int COLOR_BLACK = 0;
    public const int COLOR_BLUE = 16711680;
    public const int COLOR_FUCHSIA = 16711935;
    public const int COLOR_GRAY = 8421504;
    public const int COLOR_GREEN = 32768;
    public const int COLOR_LIME = 65280;
    public const int COLOR_MAROON = 128;
    public const int COLOR_NAVY = 8388608;
    /// <summary>
    /// This is the only negative value among the color constants; the others lie between 0 and
    /// 16777215, so it cannot clash with a real color.
    /// </summary>
    public const int COLOR_NO_COLOR = -1;
    public const int COLOR_OLIVE = 32896;
    public const int COLOR_PURPLE = 8388736;
    public const int COLOR_RED = 255;
    public const int COLOR_SILVER = 12632256;
    public const int COLOR_TEAL = 8421376;
    public const int COLOR_WHITE = 16777215;
    public const int COLOR_YELLOW = 65535;
    public const int COLOR_PINK = 13355263;
    public const int COLOR_BROWN = 2763429;

    private static CertificateInfoFactory certificateFactory;

    private static cytanor.config.ConfigValue signPdfConfig;

    /// <summary>
    /// Fills an engine from a report stored as a directory. The order matters: the reader and
    /// summary come first, then the parsed content, then the relocation to the directory's URL, and
    /// the caller's properties last, so that those properties override whatever the file held.
    /// </summary>
    internal static void LoadReportFile(Engine e, java.io.File f, java.util.Properties p) 
    {
        // A missing path or a plain file is rejected before any reader is opened.
        if (f == null || !f.isDirectory())
        {
            throw new java.lang.IllegalArgumentException("parameter 'dir' is null or not a directory file");
        }
        RFReader rFReader;
        try
        {
            rFReader = new RFReader(f);
        }
        catch (java.io.FileNotFoundException ex)
        {
            throw ReportExceptionFactory.createReportExceptionWithCause(ex, cytanor.report.i18n.ReportErrorCode.fkx, new object[]
            {
                f,
                ex.getMessage()
            });
        }

        rFReader.initSummaryInfo(e.getSummaryInfo());
        e.setMetaProperties(rFReader.readMetaProperties());
        var handler = ReportXmlHandler.Create();
        // The handler finds the reader in its shared data under this key while parsing, so it must
        // be stored before Parse.
        handler.GetSharedData().put("KEY_RF_READER", rFReader);
        // Auto-update is on only for the parse; the finally block turns it off even if parsing
        // throws, so the engine is not left in that mode.
        e.SetFieldsAutoUpdate(true);
        try
        {
            handler.Parse(e, XMLTag.Report, rFReader.getContent());
        }
        finally
        {
            e.SetFieldsAutoUpdate(false);
        }

        var thumbnail = rFReader.getThumbnail();
        if (thumbnail != null)
        {
            e.getSummaryInfo().setThumbnailData(thumbnail);
        }
        // The engine is relocated only after a successful parse, so a failed load keeps its former
        // location.
        e.relocateFile(f.toURI().toURL());
        e.ReportModel.SetTranslations(TranslationFactory.Create(rFReader));
        GenericBreakPointProvider.checkJson(e);
        if (p != null)
        {
            ReportRuntimeSupport.ApplyReportProperties(null, e, p, null, null, true);
        }
    }

    /// <summary>
    /// Builds the default three-group layout: group 0 holds the page header and footer, group 1 the
    /// report header and footer, and group 2 the detail area as its header only. Each non-null area
    /// then gets one section that spans the printable width.
    /// </summary>
    internal static void InitializeReportLayout(Engine e)
    {
        var model = e.ReportModel;
        // If reading the configured paper size fails, the failure is logged and the layout goes on
        // with the model's existing paper size.
        try
        {
            var paperWidth = ((java.lang.Integer)ReportProperties.DefaultPaperWidth.get()).intValue();
            var paperHeight = ((java.lang.Integer)ReportProperties.DefaultPaperHeight.get()).intValue();
            model.getReportProperties().setPaperSize(paperWidth, paperHeight);
        }
        catch (System.Exception)
        {
            BaseUtils.info("Could not read default paper size from the Contoso Clear Reports configuration.");
        }

        try
        {
            var summaryInfo = model.getSummaryInfo();
            summaryInfo.setCreated(new java.util.Date(java.lang.System.currentTimeMillis()));
            // Clearing groupFields and replacing the groups array drops any previous group layout
            // before the fixed groups are built.
            model.groupFields = null;
            model.SetGroups(new Group[3]);
            var groups = e.ReportModel.GetGroups();
            groups[0] = new Group(model);
            groups[0].setAreaPairType(24);
            groups[1] = new Group(model);
            groups[1].setAreaPairType(27);
            groups[2] = new Group(model);
            groups[2].setAreaPairType(33);
            model.pageHeaderArea = new Area(25, model);
            model.pageFooterArea = new Area(26, model);
            model.reportHeaderArea = new Area(28, model);
            model.reportFooterArea = new Area(29, model);
            model.detailArea = new Area(34, model);
            groups[0].Header = model.pageHeaderArea;
            groups[0].Footer = model.pageFooterArea;
            groups[1].Header = model.reportHeaderArea;
            groups[1].Footer = model.reportFooterArea;
            groups[2].Header = model.detailArea;
            PrepareEngine(e);
            for (var i = 0; i < e.getAreaCount(); i++)
            {
                var area = e.getArea(i);
                if (area != null)
                {
                    var section = area.addSection();
                    section.XPosition = model.getReportProperties().getMarginLeft();
                    // The section width is the paper width less both margins. For example, a paper
                    // width of 12240 with left and right margins of 1440 gives 9360, and the
                    // section starts at the left margin, 1440.
                    section.width = model.getReportProperties().getPaperWidth() - model.getReportProperties().getMarginRight() - model.getReportProperties().getMarginLeft();
                }
            }
        }
        catch (System.Exception ex)
        {
            BaseUtils.printStackTrace(ex);
        }
    }

    /// <summary>
    /// Makes sure the model has one special field per entry of SpecialFieldKinds. An existing array
    /// with the right length is kept as it is; any other array is thrown away and rebuilt from
    /// scratch.
    /// </summary>
    internal static void EnsureSpecialFields(Engine e)
    {
        if (e.ReportModel.specialFields != null && e.ReportModel.specialFields.Length == SpecialFieldKinds.Length)
            return;

        var count = SpecialFieldKinds.Length;
        var model = e.ReportModel;
        var array = model.specialFields = new SpecialField[count];
        for (var i = 0; i < count; i++)
        {
            array[i] = new SpecialField(e.ReportModel);
            array[i].PlacementIndex = i;
            array[i].SpecialType = SpecialFieldKinds[i];
            // For example, index 6 gets kind 10, which AssignValueType maps to value type 11.
            AssignValueType(array[i]);
        }
    }

    public static CertificateInfoFactory getCertificateFactory() => certificateFactory;

    public static java.awt.Color toJavaColor(int abgr) => ColorUtils.toJavaColor(abgr);

    /// <summary>
    /// Maps a special field's kind to its value type. Kinds 0, 2, 4 and 16 give 9; kinds 1, 3 and 5
    /// give 10; kinds 6 to 9, 18 and 19 give 6; and kinds 10 to 15, 17, 20 and 22 to 26 give 11.
    /// Any other kind, 21 among them, matches no case and keeps the value type it already had.
    /// </summary>
    internal static void AssignValueType(SpecialField sf)
    {
        switch (sf.SpecialType)
        {
            case 0:
            case 2:
            case 4:
            case 16:
                sf.valueType = 9;
                break;
            case 1:
            case 3:
            case 5:
                sf.valueType = 10;
                break;
            case 6:
            case 7:
            case 8:
            case 9:
            case 18:
            case 19:
                sf.valueType = 6;
                break;
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 17:
            case 20:
            case 22:
            case 23:
            case 24:
            case 25:
            case 26:
                sf.valueType = 11;
                break;
        }
    }

    /// <summary>
    /// Chooses a load path. A directory is read as an unpacked report. Any other file becomes an
    /// engine that only points at the file's URL. A null file, or a file whose URL cannot be
    /// formed, goes to ReportParser with the reader, properties and format.
    /// </summary>
    private static Engine LoadEngineInternal(java.io.File f, java.io.BufferedReader br, java.util.Properties p, string str)
    {
        if (f != null)
        {
            try
            {
                if (f.isDirectory())
                {
                    return LoadFromDirectory(f, p, str);
                }
            }
            catch (java.io.IOException ex)
            {
                // Both the directory check and the directory load are inside this try, so their
                // IOExceptions reach the caller as report exceptions.
                throw ReportExceptionFactory.createReportExceptionWithCause(ex);
            }

            try
            {
                var fileURL = IOFunctions.getFileURL(f);
                var engine = new Engine(str);
                engine.setReportFile(fileURL);
                if (p != null)
                {
                    ReportRuntimeSupport.ApplyReportProperties(null, engine, p, null, null, true);
                }
                else if (engine.GetReferenceState() == 0)
                {
                    engine.InitializeReferences();
                }

                return engine;
            }
            catch (java.net.MalformedURLException ex2)
            {
                // A malformed URL is only logged; control then falls through to the ReportParser
                // path with the same file.
                BaseUtils.printStackTrace(ex2);
            }
        }

        return ReportParser.OpenReportWithProperties(f, br, p, str);
    }

    private static Engine LoadFromDirectory(java.io.File f, java.util.Properties p, string str)
    {
        var engine = createEmptyEngine(str);
        LoadReportFile(engine, f, p);
        return engine;
    }

    /// <summary>
    /// Returns an engine with the default layout that is marked as loaded and set not to save its
    /// datasource. Any exception is printed and null is returned, so callers must check for null.
    /// </summary>
    public static Engine createEmptyEngine(string export_fmt)
    {
        try
        {
            var engine = new Engine(export_fmt);
            InitializeReportLayout(engine);
            engine.ReportModel.getReportProperties().setSaveDatasource(false);
            engine.ReportModel.GetRenderState().MarkLoadingComplete();
            return engine;
        }
        catch (java.lang.Exception ex)
        {
            BaseUtils.printStackTrace(ex);
            return null;
        }
    }

    /// <summary>
    /// Shared last step of both layout builders: it stamps the current major version, sets a
    /// placeholder report URL, clears the error message, ensures the special fields, starts with no
    /// sort fields, stamps the last-saved time and sets up references.
    /// </summary>
    internal static void PrepareEngine(Engine e)
    {
        e.ReportModel.getReportProperties().SetMajorVersion(Engine.getMajorVersion());
        e.ReportModel.reportUrl = new java.net.URL("file://");
        e.setErrorMsg(null);
        EnsureSpecialFields(e);
        e.ReportModel.sortFields = new SortField[0];
        var summaryInfo = e.ReportModel.getSummaryInfo();
        summaryInfo.setLastSaved(new java.util.Date(java.lang.System.currentTimeMillis()));
        e.InitializeReferences();
    }

    /// <summary>
    /// With a private constructor, instances come only from the serialization constructor; all
    /// other members are static.
    /// </summary>
    private RenderDataCache()
    {
    }

    /// <summary>
    /// Turns the engine into a user-defined label layout. Each field in the list is placed at the
    /// origin of its own section of area "D": the first uses the existing section 0 and every later
    /// one gets a new section. Each section is set to the full paper width. An empty list changes
    /// only the label properties.
    /// </summary>
    public static Engine createMailingLabel(Engine eng, int labelWidth, int labelHeight, int labelHorizontalDistance, int labelVerticalDistance, bool acrossThenDown, java.util.List fields)
    {
        var model = eng.ReportModel;
        var reportProperties = model.getReportProperties();
        reportProperties.labelAcrossThenDown = acrossThenDown;
        reportProperties.Xz = true;
        reportProperties.labelName = "User-Defined Label";
        reportProperties.labelDescription = "User-Defined Label";
        reportProperties.XC = labelHeight;
        reportProperties.Ou = labelWidth;
        reportProperties.XD = labelHorizontalDistance;
        reportProperties.XE = labelVerticalDistance;
        var area = model.getArea("D");
        for (var i = 0; i < fields.size(); i++)
        {
            var field = (Field) fields.get(i);
            // Half the vertical gap is taken from the label height and the rest is split evenly.
            // For example, height 1440, gap 200 and 3 fields give (1440 - 100) / 3 = 446 after
            // integer division.
            var fieldHeight = (labelHeight - labelVerticalDistance / 2) / fields.size();
            if (i == 0)
            {
                // Section 0 must already exist, as it does after createEmptyEngine adds one
                // section to each area.
                var section = area.getSection(0);
                section.addFieldElement(field, 0, 0, labelWidth, fieldHeight);
                section.setWidth(reportProperties.getPaperWidth());
            }
            else
            {
                var section2 = area.addSection();
                section2.setWidth(reportProperties.getPaperWidth());
                section2.addFieldElement(field, 0, 0, labelWidth, fieldHeight);
            }
        }

        return eng;
    }

    [System.Obsolete]
    public static Engine createEmptyEngine()
    {
        cytanor.logging.LogManager.deprecatedMessage();
        return createEmptyEngine("java");
    }

    public static java.awt.Font getFont(string name, int style, int size) => cytanor.font.FontManager.getFont(name, style, size);

    /// <summary>
    /// Builds a two-group layout with no page header or footer: group 0 is the report header and
    /// footer, and group 1 has the detail area as its header. Unlike InitializeReportLayout, it
    /// adds sections before PrepareEngine and gives them no position or width.
    /// </summary>
    internal static void InitializeEngineLayout(Engine e, ReportRendererBase renderer)
    {
        try
        {
            var model = e.GetReportDocument();
            model.groupFields = null;
            model.SetGroups(new Group[2]);
            var groups = model.GetGroups();
            groups[0] = new Group(model);
            groups[0].setAreaPairType(27);
            groups[1] = new Group(model);
            groups[1].setAreaPairType(33);
            model.reportHeaderArea = new Area(28, model);
            model.reportFooterArea = new Area(29, model);
            model.detailArea = new Area(34, model);
            groups[0].Header = model.reportHeaderArea;
            groups[0].Footer = model.reportFooterArea;
            groups[1].Header = model.detailArea;
            // Areas not made here (the page header and footer) are null and skipped by the null-conditional call.
            for (var i = 0; i < e.getAreaCount(); i++)
            {
                var area = e.getArea(i);
                area?.addSection();
            }

            PrepareEngine(e);
            if (model.sortFields == null)
            {
                model.sortFields = new SortField[0];
            }
        }
        catch (System.Exception ex)
        {
            BaseUtils.printStackTrace(ex);
        }
    }

    public static void setEngineParams(Engine engine, java.util.Properties props, PropertiesChecker checker, object req) => ReportRuntimeSupport.ApplyReportProperties(null, engine, props, checker, req, true);

    /// <summary>
    /// Writes a directory as an unpacked export and anything else as a single package file. The XML
    /// flags are set only after the write succeeds; an IOException leaves them unchanged and is
    /// rethrown as a report exception.
    /// </summary>
    public static void saveEngine(java.io.File file, Engine engine)
    {
        try
        {
            if (file.isDirectory())
            {
                ReportPackageWriter.ExportToDirectory(engine, file);
            }
            else
            {
                ReportPackageWriter.SaveToFile(engine, file);
            }
        }
        catch (java.io.IOException ex)
        {
            throw ReportExceptionFactory.createReportExceptionWithCause(ex);
        }

        engine.getReportProperties().SetLoadedFromXml(true);
        engine.getReportProperties().SetXmlMajorVersion(Engine.getMajorVersion());
    }

    public static void saveEngineToDir(java.io.File dir, Engine engine)
    {
        try
        {
            ReportPackageWriter.ExportToDirectory(engine, dir);
        }
        catch (java.io.FileNotFoundException ex)
        {
            throw ReportExceptionFactory.createReportExceptionWithCause(ex, cytanor.error.BaseErrorCode.AccessDeniedOrFileNotExists, new object[]
            {
                dir.getName()
            });
        }
        catch (java.io.IOException ex2)
        {
            throw ReportExceptionFactory.createReportExceptionWithCause(ex2);
        }

        engine.getReportProperties().SetLoadedFromXml(true);
        engine.getReportProperties().SetXmlMajorVersion(Engine.getMajorVersion());
    }

    /// <summary>
    /// The engine's current report file is passed as the location for the package; any exception
    /// from the writer passes through unwrapped and skips the flag updates.
    /// </summary>
    public static void saveEngine(java.io.OutputStream @out, Engine engine)
    {
        ReportPackageWriter.WritePackage(engine, @out, engine.getReportFile());
        engine.getReportProperties().SetLoadedFromXml(true);
        engine.getReportProperties().SetXmlMajorVersion(Engine.getMajorVersion());
    }

    public static Engine loadEngine(java.io.File file) => LoadEngineInternal(file, null, null, null);

    /// <summary>
    /// Loads from a stream. The stream is buffered so that its zip signature can be checked, and a
    /// zip is treated as a packaged report. Any other data is read whole and passed to
    /// Engine.LoadReport. Caller properties, the JSON check and MarkLoadingComplete come last for
    /// both kinds.
    /// </summary>
    public static Engine loadEngine(java.net.URL reportURL, java.io.InputStream @in, string exportFormat, java.util.Properties props)
    {
        if (reportURL == null)
        {
            reportURL = defaultUrl;
        }

        if (@in == null)
        {
            throw new java.lang.IllegalArgumentException("InputStream is null");
        }

        var fastBufferedInputStream = new FastBufferedInputStream(@in);
        Engine engine;
        if (IOFunctions.isZipFile(fastBufferedInputStream))
        {
            var rFReader = new RFReader(fastBufferedInputStream);
            var mimetype = rFReader.getMimetype();
            // The test is reversed: the reader's MIME type must be a prefix of the fixed string,
            // not the other way round. So a shorter type such as "application/" also passes, while
            // a longer one fails.
            if (mimetype != null && "application/crystalclear.report".StartsWith(mimetype, System.StringComparison.Ordinal))
            {
                engine = new Engine(exportFormat);
                InitializeReportLayout(engine);
                // Unlike LoadReportFile, this path relocates before parsing and also sets current
                // index 0 and sets up references itself.
                engine.relocateFile(reportURL);
                rFReader.initSummaryInfo(engine.getSummaryInfo());
                engine.setMetaProperties(rFReader.readMetaProperties());
                var handler = ReportXmlHandler.Create();
                handler.GetSharedData().put("KEY_RF_READER", rFReader);
                engine.SetFieldsAutoUpdate(true);
                try
                {
                    handler.Parse(engine, XMLTag.Report, rFReader.getContent());
                }
                finally
                {
                    engine.SetFieldsAutoUpdate(false);
                }

                var thumbnail = rFReader.getThumbnail();
                if (thumbnail != null)
                {
                    engine.getSummaryInfo().setThumbnailData(thumbnail);
                }

                engine.ReportModel.SetTranslations(TranslationFactory.Create(rFReader));
                engine.SetCurrentIndex(0);
                engine.InitializeReferences();
                // Core data packed into the report is handed over only after references have been
                // set up.
                if (rFReader.isContainingCoreData())
                {
                    cytanor.report.database.coredata.CoreData.onLoadingReportWithCoreData(engine, rFReader, reportURL);
                }
            }
            else
            {
                // A zip whose MIME type is absent or does not match is rejected with that MIME
                // type in the error, before any engine is kept.
                throw ReportExceptionFactory.createReportException(cytanor.report.i18n.ReportErrorCode.ffb, new object[]
                {
                    mimetype
                });
            }
        }
        else
        {
            var reportData = IOFunctions.readBytes(fastBufferedInputStream);
            engine = new Engine(exportFormat);
            engine.relocateFile(reportURL);
            engine.LoadReport(reportURL, reportData, false);
        }

        if (props != null)
        {
            ReportRuntimeSupport.ApplyReportProperties(null, engine, props, null, null, true);
        }

        GenericBreakPointProvider.checkJson(engine);
        engine.ReportModel.GetRenderState().MarkLoadingComplete();
        return engine;
    }

    public static Engine loadEngine(java.io.File file, string export_fmt) => LoadEngineInternal(file, null, null, export_fmt);

    /// <summary>
    /// The properties must not be null, because the export format is read from them first; with no
    /// file given, loading always goes through ReportParser.
    /// </summary>
    public static Engine loadEngine(java.util.Properties properties) => LoadEngineInternal(null, null, properties, properties.getProperty("export_fmt"));

    public static string encrypt(string value) => Encryption.encrypt(value);

    public static int toCcColor(java.awt.Color color) => ColorUtils.toCcColor(color);

    /// <summary>
    /// The factory is a single static shared by every engine. Setting it replaces any factory that
    /// SignPdfConfigValue installed, and later config changes keep this one unless it is a
    /// ConfigCertificateInfoFactory.
    /// </summary>
    public static void setCertificateInfoFactory(CertificateInfoFactory factory)
    {
        certificateFactory = factory;
    }

    internal static CertificateInfoFactory GetCertificateFactoryInternal() => certificateFactory;

    internal static CertificateInfoFactory SetCertificateFactory(CertificateInfoFactory cif) => certificateFactory = cif;

    static RenderDataCache()
    {
        // If the placeholder URL cannot be built, the error is printed and defaultUrl stays null.
        java.net.URL url = null;
        try
        {
            url = new java.net.URL("file://");
        }
        catch (java.net.MalformedURLException ex)
        {
            BaseUtils.printStackTrace(ex);
        }

        defaultUrl = url;
        ColumnOrder = new[]
        {
            0,
            1,
            2,
            3,
            4,
            5,
            13,
            17,
            14,
            15,
            6,
            7,
            8,
            9,
            10,
            11,
            12,
            16,
            18,
            19,
            20,
            21,
            22,
            23,
            24,
            25,
            26
        };
        SpecialFieldKinds = new[]
        {
            0,
            1,
            2,
            3,
            4,
            5,
            10,
            11,
            12,
            13,
            14,
            15,
            16,
            6,
            8,
            9,
            17,
            7,
            18,
            19,
            20,
            21,
            22,
            23,
            24,
            25,
            26
        };
        // This is created last, after the arrays, so its setting code can run once the rest of the
        // static state exists.
        signPdfConfig = new SignPdfConfigValue(cytanor.config.ConfigKey.SIGN_PDF_ENABLED);
    }

    /// <summary>
    /// The explicit interface method forwards to a virtual method so that subclasses can override
    /// what gets serialized.
    /// </summary>
    void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        GetObjectData(info, context);
    }

    [System.Security.SecurityCritical]
    protected virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) => ikvm.@internal.Serialization.writeObject(this, info);

    protected RenderDataCache(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) => ikvm.@internal.Serialization.readObject(this, info);

    /// <summary>
    /// Tells listeners that a field was added, deleted or updated, or that all fields were updated;
    /// Cause holds one of the four constants below.
    /// </summary>
    public class FieldsRefreshEvent : java.lang.Object
    {
        internal Field Field;
        internal int Cause;
        internal Engine Engine;

        public const int ADD = 0;
        public const int DELETE = 1;
        public const int UPDATE = 2;
        public const int UPDATE_ALL = 3;

        private static string[] CauseNames;

        public virtual int getCause() => Cause;

        public virtual Field getField() => Field;

        internal FieldsRefreshEvent(Engine e, Field f, int cause)
        {
            Engine = e;
            Cause = cause;
            Field = f;
        }

        public virtual Engine getEngine() => Engine;

        /// <summary>
        /// Gives the class name followed by the field and a short cause name in brackets. For
        /// example, cause 2 gives "…[field,UPD]". A cause outside 0 to 3 indexes past CauseNames
        /// and throws.
        /// </summary>
        public virtual string paramString() => new java.lang.StringBuilder().append(java.lang.Object.instancehelper_getClass(this).getName())
            .append("[")
            .append(getField())
            .append(",")
            .append(CauseNames[getCause()])
            .append("]")
            .toString();

        /// <summary>Class initialisation hook its users call before creating instances (as Text.InitializeStatics6).</summary>
        public static void InitializeCauseNames()
        {
        }

        /// <summary>
        /// CauseNames is indexed by the cause constants, so its order must match ADD, DELETE,
        /// UPDATE and UPDATE_ALL. Because this class has an explicit static constructor, any call
        /// to a static member, even the empty InitializeCauseNames, runs it first.
        /// </summary>
        static FieldsRefreshEvent()
        {
            CauseNames = new[]
            {
                "ADD",
                "DEL",
                "UPD",
                "ALL"
            };
        }
    }

    public interface FieldsRefreshListener : java.util.EventListener
    {
        void refresh(FieldsRefreshEvent rdcfre);
    }

    public interface MsgListener
    {
        public const int YES = 2;

        public const int NO = 1;

        public const int CANCEL = 0;

        int query(string str);
    }

    /// <summary>
    /// Config value for PDF signing that keeps the shared certificate factory in step with the
    /// setting every time the value is assigned.
    /// </summary>
    internal sealed class SignPdfConfigValue : cytanor.config.ConfigValue
    {
        internal SignPdfConfigValue(cytanor.config.ConfigKey ck) : base(ck)
        {
        }

        protected internal override void setValue(string strValue)
        {
            base.setValue(strValue);
            if (((java.lang.Boolean) base.get()).booleanValue())
            {
                // Turning signing on replaces only a missing factory or one this class made, using
                // a fresh config-based factory built from the current configuration. A factory the
                // caller set by other means is kept.
                if (GetCertificateFactoryInternal() == null || GetCertificateFactoryInternal() is ConfigCertificateInfoFactory)
                {
                    try
                    {
                        SetCertificateFactory(new ConfigCertificateInfoFactory(cytanor.config.ConfigurationManager.getInstance().getCurrent()));
                    }
                    catch (System.Exception ex)
                    {
                        // If building the factory fails, the error is printed and the previous
                        // factory stays in place.
                        BaseUtils.printStackTrace(ex);
                    }
                }
            }
            else
            {
                // Turning signing off removes only a config-based factory; a factory the caller
                // set stays in place.
                if (GetCertificateFactoryInternal() is ConfigCertificateInfoFactory)
                {
                    SetCertificateFactory(null);
                }
            }
        }
    }

    public interface ElementRemoveListener
    {
        void remove(Element e);
    }
}
