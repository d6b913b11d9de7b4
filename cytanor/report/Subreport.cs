/*
 * A report element that embeds another report. It holds the id that links it to one of the main
 * report's sub-report renderers, along with on-demand flags, label formulas, text rotation
 * settings and a growable array of field links. getEngine finds that renderer by matching ids and
 * caches it, and copying, parsing and title text reach the sub-report's engine through it.
 * WriteElementXml nests common, border, subreport, link and text properties inside an Element tag,
 * and parseElement reverses this by sending each property group to base code, the text codec,
 * ParseSubreportProperty or a new SubreportLink. copy() writes the element with copyMode set, so
 * the Id property gains a copy attribute, and parsing that attribute reloads the sub-report's
 * content from a separate archive directory.
 */
namespace cytanor.report {

using global::System.Runtime.Serialization;
using global::java.io;
using global::java.lang;
using global::java.net;
using global::java.util;
using cytanor.lib.io;
using cytanor.lib.list;
using cytanor.report.list;
using cytanor.report.parser;
using IKVM.Attributes;
using Attribute = org.xml.sax.Attributes;

/// <summary>
/// Sub-report element with border, text and subreport properties; besides its own state it keeps
/// the links that pair main-report fields with sub-report fields.
/// </summary>
[Implements(new string[]{"cytanor.report.BorderProperties", "cytanor.report.ReferenceHolder", "cytanor.report.SubreportProperties", "cytanor.report.TextProperties"})]
[SourceFile("SourceFile")]
[global::System.Serializable]
public class Subreport : cytanor.report.AbstractFontElement, cytanor.report.BorderProperties, cytanor.report.ReferenceHolder, cytanor.report.SubreportProperties, cytanor.report.TextProperties
{
        /// <summary>Class initialisation hook its users call before creating instances (as Text.InitializeStatics6).</summary>
        public static void InitSubreportStatics()
        {
        }

    // Report this element belongs to; its subReports list is searched by getEngine, and its field
    // collection receives the label formulas created from plain strings.
    internal ReportRendererBase MainReport;
    // Renderer of the embedded report, found lazily by getEngine and kept once found.
    internal ReportRendererBase LinkedReport;

    internal FormulaField OnDemandLinkLabelFormula;
    internal FormulaField OnDemandTabLabelFormula;
    // Key that getEngine compares with each candidate renderer's subreportId; parsing sets it from
    // the Id property, or from attribute token 1085 in SetAttribute.
    internal int SubreportId;
    internal bool OnDemand;

    private bool suppressIfBlank;

    // Null or empty means no links; AppendLink and removeSubreportLink replace the whole array
    // instead of resizing it in place.
    internal SubreportLink[] SubreportLinks;

    [global::System.NonSerialized]
    internal int SavedIndex;

    // Validated by TextPropertiesCodec.ValidateGlyphOrientation before being stored; the
    // constructor starts it at 0.
    private int glyphOrientation;

    private int textRotation;
    private FormulaField glyphOrientationFormula;
    private FormulaField textRotationFormula;

    // Reference values shared by every instance, filled in the static constructor and passed to
    // the common, border and subreport property writers.
    private static readonly TypedValueMap defaultValues;

    [global::System.NonSerialized]
    internal bool PendingCopy;

    // Set to 1 only while copy() runs; WriteAttributes reads it to switch the Id property into its
    // copy form and clears it on first use.
    [global::System.NonSerialized]
    private int copyMode;

    // Resolves the embedded report's engine, searching MainReport.subReports only while no linked
    // report is cached. Every entry whose subreportId equals SubreportId is assigned, so if
    // several match, the last one wins. Returns null when nothing matches, and a later call
    // searches again.
    [IKVM.Attributes.LineNumberTable(new byte[] {159, 105, 66, 121, 118, 120, 111, 232, 61, 231, 71, 105, 131})]
    public override global::cytanor.report.Engine getEngine()
    {
      if (this.LinkedReport == null && this.MainReport.subReports != null)
      {
        for (int index = 0; index < this.MainReport.subReports.size(); ++index)
        {
          ReportRendererBase m = (ReportRendererBase) this.MainReport.subReports.get(index);
          if (m.subreportId == this.SubreportId)
            this.LinkedReport = m;
        }
      }
      return this.LinkedReport == null ? null : this.LinkedReport.getEngine();
    }

    [LineNumberTable(543)]
    public virtual int getGlyphOrientation() => this.glyphOrientation;

    [LineNumberTable(591)]
    public virtual int getTextRotation() => this.textRotation;

    // Base-class setup receives Element.SUBREPORT as the element kind. With defaultProperties
    // true, the element can grow and all four border line styles are set to 1. With false, those
    // properties stay as the base class leaves them.
    [LineNumberTable(new byte[] {159, 117, 161, 67, 237, 30, 232, 90, 232, 74, 132, 104, 104, 104, 104, 136, 104})]
    internal Subreport(ReportRendererBase mainReport, global::cytanor.report.Section parentSection, bool defaultProperties)
      : base(Element.SUBREPORT, mainReport, parentSection)
    {
      int num = defaultProperties ? 1 : 0;
      this.glyphOrientation = 0;
      this.copyMode = 0;
      if (num != 0)
      {
        this.CanGrow = true;
        this.LeftLineStyle = 1;
        this.RightLineStyle = 1;
        this.TopLineStyle = 1;
        this.BottomLineStyle = 1;
      }
      this.MainReport = mainReport;
    }

    [LineNumberTable(369)]
    public virtual global::cytanor.report.FormulaField getOnDemandTabLabel() => this.OnDemandTabLabelFormula;

    [LineNumberTable(306)]
    public virtual bool isOnDemand() => this.OnDemand;

    // Detaches the previous formula before binding the new one under token 1200. StoreFormulaField
    // uses that same token to route a formula back to this setter.
    [LineNumberTable(new byte[] {159, 60, 98, 108, 120})]
    public virtual void setOnDemandLinkLabel(global::cytanor.report.FormulaField lab)
    {
      global::cytanor.report.FormulaField.ResetAndDetach(this.OnDemandLinkLabelFormula);
      this.OnDemandLinkLabelFormula = this.BindFormula(lab, 1200, "on demand link label");
    }

    // Same replace-and-bind steps as the link label, under token 1084, which StoreFormulaField
    // maps back here.
    [LineNumberTable(new byte[] {159, 52, 66, 108, 120})]
    public virtual void setOnDemandTabLabel(global::cytanor.report.FormulaField lab)
    {
      global::cytanor.report.FormulaField.ResetAndDetach(this.OnDemandTabLabelFormula);
      this.OnDemandTabLabelFormula = this.BindFormula(lab, 1084, "on demand tab label");
    }

    // Takes raw attribute text by numeric token. Token 1083 becomes OnDemand through
    // Boolean.valueOf, so any text other than a case-insensitive "true" gives false. Token 1085 is
    // parsed as the sub-report id, and any other token is ignored.
    [LineNumberTable(new byte[] {159, 33, 130, 155, 114, 131, 173})]
    internal virtual void SetAttribute(int i, string str)
    {
      switch (i)
      {
        case 1083:
          this.OnDemand = Boolean.valueOf(str).booleanValue();
          break;
        case 1085:
          this.SubreportId = Integer.parseInt(str);
          break;
      }
    }

    // Gathers the subreport property children into a buffer at indent level i+1, then wraps them
    // in a SubreportProperties block at level i. Nothing is printed if the buffer stays empty.
    [LineNumberTable(new byte[] {159, 43, 98, 104, 102, 135, 109, 104, 109, 127, 3, 114, 119, 114, 109, 99, 189, 120, 189, 105, 147, 105, 179, 105, 221, 109, 127, 22, 109, 191, 34})]
    internal virtual void WriteAttributes(PrintWriter pw, int i)
    {
      string indent = BaseUtils.getIndent(i);
      ++i;
      StringBuilder buffer1 = new StringBuilder();
      // In copy mode the Id line is built by hand, with the engine's identity hash code as the
      // copy attribute. ParseSubreportProperty later passes that number to
      // ReportPackageWriter.GetSubDirectory. copyMode is cleared straight away so any further
      // writes use the normal form.
      if (this.copyMode == 1)
      {
        this.copyMode = 0;
        int num = global::java.lang.System.identityHashCode(this.getEngine());
        buffer1.append(new StringBuilder().append(indent).append("<").toString());
        buffer1.append(PropertyKind.Id.name());
        XmlHelper.AppendAttribute(buffer1, "value", String.valueOf(this.SubreportId));
        XmlHelper.AppendAttribute(buffer1, "copy", String.valueOf(num));
        buffer1.append("/>\n");
      }
      else
      {
        XmlHelper.AppendProperty(buffer1, i, PropertyKind.Id.name(), XmlHelper.IntToString(this.SubreportId));
      }
      // OnDemand is written only when it differs from the default map, while suppressIfBlank is
      // written only when true.
      if (!Subreport.defaultValues.MatchesBool(1083, this.OnDemand))
      {
        XmlHelper.AppendProperty(buffer1, i, PropertyKind.OnDemand.name(), XmlHelper.BoolToString(this.OnDemand));
      }
      if (this.OnDemandLinkLabelFormula != null)
        this.OnDemandLinkLabelFormula.WriteXml(buffer1, i, "on demand link label");
      if (this.OnDemandTabLabelFormula != null)
        this.OnDemandTabLabelFormula.WriteXml(buffer1, i, "on demand tab label");
      if (this.suppressIfBlank)
      {
        XmlHelper.AppendProperty(buffer1, i, PropertyKind.SuppressIfBlank.name(), XmlHelper.BoolToString(this.suppressIfBlank));
      }
      if (buffer1.length() <= 0)
        return;
      pw.print(new StringBuilder().append(indent).append("<").append("SubreportProperties").append(">\n").toString());
      pw.print(buffer1.toString());
      pw.print(new StringBuilder().append(indent).append("<").append("/").append("SubreportProperties").append(">\n").toString());
    }

    // Grows the array by exactly one slot for each added link. For example, with two links it
    // copies both into a new array of length 3 and puts sl at index 2.
    [LineNumberTable(new byte[] {159, 89, 66, 114, 109, 140, 112, 118, 107, 168})]
    private void AppendLink(SubreportLink sl)
    {
      if (this.SubreportLinks == null || this.SubreportLinks.Length == 0)
      {
        this.SubreportLinks = new SubreportLink[1];
        this.SubreportLinks[0] = sl;
      }
      else
      {
        var slArray = new SubreportLink[this.SubreportLinks.Length + 1];
        global::System.Array.Copy(this.SubreportLinks, 0, slArray, 0, this.SubreportLinks.Length);
        slArray[this.SubreportLinks.Length] = sl;
        this.SubreportLinks = slArray;
      }
    }

    // Builds a link owned by this element and sets its main field, passing generatePrompt along,
    // then its sub field. Only after both are set is the link appended and returned.
    [Throws(new string[] {"cytanor.report.ReportException"})]
    [LineNumberTable(new byte[] {159, 94, 161, 67, 136, 106, 136, 168})]
    public virtual global::cytanor.report.SubreportLink addSubreportLink(global::cytanor.report.Field mainRptField, global::cytanor.report.Field subRptField, bool generatePrompt)
    {
      int num = generatePrompt ? 1 : 0;
      var subreportLink = new SubreportLink(this);
      subreportLink.setMainField(mainRptField, num != 0);
      subreportLink.setSubField(subRptField);
      this.AppendLink(subreportLink);
      return subreportLink;
    }

    // Handles one child of a SubreportProperties group. The tag name must equal a PropertyKind
    // name, otherwise valueOf throws, and the catch returns null so unknown tags are skipped. A
    // non-null return is the parser for the child's own content.
    [Throws(new string[] {"cytanor.report.parser.FatalParserException"})]
    [LineNumberTable(new byte[] {158, 221, 66, 191, 0, 3, 98, 131, 159, 10, 141, 110, 105, 110, 136, 111, 111, 138, 113, 113, 108, 104, 117, 122, 113, 102, 127, 0, 116, 113, 113, 204, 106, 106, 255, 20, 70, 227, 60, 99, 124, 99, 182, 134, 110, 142, 134, 114, 101, 110, 111, 107, 111, 137, 196, 131, 110, 206})]
    [Signature("(Lcom/solrivik/report/parser/XMLTag;Ljava/lang/String;Lorg/xml/sax/Attributes;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)Lcom/solrivik/report/parser/NodeParser;")]
    private NodeParser ParseSubreportProperty(XMLTag xmlt, string str, Attribute a, Map m)
    {
      PropertyKind kind;
      try
      {
        kind = PropertyKind.valueOf(str);
      }
      catch (global::java.lang.Exception)
      {
        return null;
      }
      switch (SwitchMaps.PropertyKindOrdinals[kind.ordinal()])
      {
        case 1:
          // Id property: the integer value selects which stored sub-report content to load into
          // the linked engine. This relies on getEngine already resolving a linked report.
          string s1 = a.getValue("value");
          try
          {
            int i1 = Integer.valueOf(s1).intValue();
            Engine engine = this.getEngine();
            string Value;
            // A copy attribute marks XML made by copy(): content is read from the archive
            // directory that the copy number selects. A fresh handler gets that reader and the
            // copied sub-report id in its shared data.
            if ((Value = a.getValue("copy")) != null)
            {
              File directory = ReportPackageWriter.GetSubDirectory(Integer.parseInt(Value));
              URL url = directory.toURI().toURL();
              RFReader rfReader = new RFReader(url);
              rfReader.initSummaryInfo(engine.getSummaryInfo(), i1);
              engine.setMetaProperties(rfReader.readMetaProperties(i1));
              byte[] content = rfReader.getContent(i1);
              ReportXmlHandler handler = ReportXmlHandler.Create();
              handler.GetSharedData().put("KEY_RF_READER", rfReader);
              handler.GetSharedData().put("KEY_COPY_SUB_ID", new Integer(i1));
              handler.Parse(engine, XMLTag.Report, content);
            }
            else
            {
              // Normal load: the id is stored on both this element and the engine's report model.
              // The RFReader must already be in the parser map under KEY_RF_READER. The nested
              // handler gets a copy of the map, so its changes do not reach the outer parser.
              this.SubreportId = engine.ReportModel.subreportId = i1;
              RFReader rfReader = (RFReader) m.get("KEY_RF_READER");
              rfReader.initSummaryInfo(engine.getSummaryInfo(), i1);
              engine.setMetaProperties(rfReader.readMetaProperties(i1));
              byte[] content = rfReader.getContent(i1);
              var handler = new ReportXmlHandler(new HashMap(m));
              handler.Parse(engine, XMLTag.Report, content);
            }
          }
          catch (ReportException ex)
          {
            // Failures while loading become FatalParserException. Report errors keep their error
            // code, while I/O errors use code 0.
            throw new FatalParserException(str, a, ex.getMessage(), ex.getErrorCode());
          }
          catch (IOException ex)
          {
            throw new FatalParserException(str, a, ex.getMessage(), 0);
          }
          break;
        case 2:
          string s2 = a.getValue("value");
          this.OnDemand = Boolean.parseBoolean(s2);
          break;
        case 3:
          // Base parsing builds the formula, and its propertyType attribute decides which label it
          // becomes. The formula is returned even if neither label matches, so its content is
          // still consumed.
          FormulaField formulaField = (FormulaField) base.parseElement(xmlt, str, a, null);
          if (formulaField != null)
          {
            string Value = a.getValue("propertyType");
            if ("on demand link label".Equals(Value))
              this.setOnDemandLinkLabel(formulaField);
            else if ("on demand tab label".Equals(Value))
              this.setOnDemandTabLabel(formulaField);
            return formulaField;
          }
          break;
        case 4:
          string s3 = a.getValue("value");
          this.suppressIfBlank = Boolean.parseBoolean(s3);
          break;
      }
      return null;
    }

    [LineNumberTable(338)]
    public virtual global::cytanor.report.FormulaField getOnDemandLinkLabel() => this.OnDemandLinkLabelFormula;

    // Writes one Element tag typed by getTypeAsString, with position attributes. Its children come
    // in a fixed order: common, border, subreport properties, links, base XML, text properties,
    // then the label text if present.
    [LineNumberTable(new byte[] {159, 28, 98, 104, 134, 191, 8, 113, 250, 60, 230, 71, 110, 110, 105, 105, 105, 137, 105, 191, 18, 159, 34})]
    internal override void WriteElementXml(PrintWriter pw, int i)
    {
      string indent = BaseUtils.getIndent(i);
      ++i;
      pw.print(new StringBuilder().append(indent).append("<").append("Element").append(XmlHelper.FormatAttribute("type", this.getTypeAsString())).append(this.BuildPositionProperties()).append(">\n").toString());
      this.WriteCommonProperties(pw, i, Subreport.defaultValues);
      this.WriteBorderProperties(pw, i, Subreport.defaultValues);
      this.WriteAttributes(pw, i);
      this.WriteSubreportLinks(pw, i);
      this.WriteXml(pw, i);
      TextPropertiesCodec.WriteTextProperties(this, pw, i);
      if (this.Label != null)
        pw.print(new StringBuilder().append(indent).append(XmlHelper.FormatTextElement(this.Label)).append("\n").toString());
      pw.print(new StringBuilder().append(indent).append("<").append("/").append("Element").append(">\n").toString());
    }

    // Replaces the glyph orientation formula under token 1110, the token StoreFormulaField sends
    // here.
    [LineNumberTable(new byte[] {159, 2, 162, 108, 120})]
    public virtual void setGlyphOrientationFormula(global::cytanor.report.FormulaField formula)
    {
      global::cytanor.report.FormulaField.ResetAndDetach(this.glyphOrientationFormula);
      this.glyphOrientationFormula = this.BindFormula(formula, 1110, "glyph orientation");
    }

    // Replaces the text rotation formula under token 1009, the token StoreFormulaField sends here.
    [LineNumberTable(new byte[] {158, 246, 66, 108, 120})]
    public virtual void setTextRotationFormula(global::cytanor.report.FormulaField formula)
    {
      global::cytanor.report.FormulaField.ResetAndDetach(this.textRotationFormula);
      this.textRotationFormula = this.BindFormula(formula, 1009, "text rotation");
    }

    // Writes nothing when there are no links. Otherwise each link writes itself, one indent level
    // deeper, inside a SubreportLinks block.
    [LineNumberTable(new byte[] {159, 75, 162, 110, 104, 102, 127, 22, 109, 48, 167, 159, 34})]
    private void WriteSubreportLinks(PrintWriter pw, int i)
    {
      if (this.SubreportLinks == null || this.SubreportLinks.Length <= 0)
        return;
      string indent = BaseUtils.getIndent(i);
      ++i;
      pw.print(new StringBuilder().append(indent).append("<").append("SubreportLinks").append(">\n").toString());
      for (int index = 0; index < this.SubreportLinks.Length; ++index)
        this.SubreportLinks[index].WriteXml(pw, i);
      pw.print(new StringBuilder().append(indent).append("<").append("/").append("SubreportLinks").append(">\n").toString());
    }

    // Serialises this element into UTF-8 XML bytes with copyMode set to 1, then creates a
    // sub-archive for the linked engine's sub-report id. The XML is written before the archive is
    // created. The finally block resets copyMode even if writing fails, and I/O errors are
    // rethrown as ReportIoException.
    [Throws(new string[] {"cytanor.report.ReportException"})]
    [LineNumberTable(new byte[] {159, 112, 162, 104, 103, 104, 104, 105, 103, 104, 114, 215, 104, 40, 232, 60, 104, 99, 142, 104})]
    public override object copy()
    {
      try
      {
        this.copyMode = 1;
        var byteArrayOutputStream = new ByteArrayOutputStream();
        var writer = new UTF8StreamWriter(byteArrayOutputStream);
        var printWriter = new PrintWriter(writer);
        this.WriteElementXml(printWriter, 0);
        printWriter.flush();
        Engine engine = this.getEngine();
        ReportPackageWriter.CreateSubArchive(engine, engine.ReportModel.subreportId);
        var numArray = byteArrayOutputStream.toByteArray();
        return numArray;
      }
      catch (IOException ex)
      {
        throw new ReportIoException(ex);
      }
      finally
      {
        this.copyMode = 0;
      }
    }

    // Two-field overload that always asks for a prompt to be generated.
    [Throws(new string[] {"cytanor.report.ReportException"})]
    [LineNumberTable(175)]
    public virtual global::cytanor.report.SubreportLink addSubreportLink(
      global::cytanor.report.Field mainRptField,
      global::cytanor.report.Field subRptField) => this.addSubreportLink(mainRptField, subRptField, true);

    // Indexes outside 0..Length-1 are ignored. The removed link first drops its references and
    // prompt field. Example: with length 4 and idx 1, slot 0 is copied, then slots 2 and 3 move
    // into positions 1 and 2 of the new length-3 array.
    [LineNumberTable(new byte[] {159, 85, 130, 111, 162, 138, 103, 136, 112, 112, 117, 136})]
    public virtual void removeSubreportLink(int idx)
    {
      if (idx < 0 || idx >= this.SubreportLinks.Length)
        return;
      SubreportLink subreportLink = this.SubreportLinks[idx];
      subreportLink.resetReferences();
      subreportLink.setPromptField(null);
      SubreportLink[] slArray = new SubreportLink[this.SubreportLinks.Length - 1];
      global::System.Array.Copy(this.SubreportLinks, 0, slArray, 0, idx);
      global::System.Array.Copy(this.SubreportLinks, idx + 1, slArray, idx, slArray.Length - idx);
      this.SubreportLinks = slArray;
    }

    // Indexes straight into the array without a range check.
    [LineNumberTable(253)]
    public virtual global::cytanor.report.SubreportLink getSubreportLink(int idx) => this.SubreportLinks[idx];

    [LineNumberTable(261)]
    public virtual int getSubreportLinkCount() => this.SubreportLinks != null ? this.SubreportLinks.Length : 0;

    // Only sets the flag; labels and links are left unchanged.
    [LineNumberTable(new byte[] {159, 68, 97, 67, 104})]
    public virtual void setOnDemand(bool onDemand)
    {
      int num = onDemand ? 1 : 0;
      this.OnDemand = num != 0;
    }

    // If no label formula exists yet, creates one in the main report's fields, named from the
    // label text plus SubreportId (id 2 gives "on demand link label2"), with value type 3, bound
    // under token 1200. Otherwise it swaps the formula text and puts the earlier valueType back
    // afterwards.
    [LineNumberTable(new byte[] {159, 64, 130, 105, 159, 43, 141, 109, 141})]
    public virtual void setOnDemandLinkLabel(string lab)
    {
      if (this.OnDemandLinkLabelFormula == null)
      {
        this.OnDemandLinkLabelFormula = this.BindFormula(this.MainReport.getFields().addFormulaField("on demand link label" + this.SubreportId, lab, 3), 1200, "on demand link label");
      }
      else
      {
        int num = this.OnDemandLinkLabelFormula.valueType;
        this.OnDemandLinkLabelFormula.setFormula(lab);
        this.OnDemandLinkLabelFormula.valueType = num;
      }
    }

    // Same create-or-update steps as the link label, using the tab label name prefix and token
    // 1084.
    [LineNumberTable(new byte[] {159, 56, 130, 105, 159, 43, 109, 109, 141})]
    public virtual void setOnDemandTabLabel(string lab)
    {
      if (this.OnDemandTabLabelFormula == null)
      {
        this.OnDemandTabLabelFormula = this.BindFormula(this.MainReport.getFields().addFormulaField("on demand tab label" + this.SubreportId, lab, 3), 1084, "on demand tab label");
      }
      else
      {
        int num = this.OnDemandTabLabelFormula.valueType;
        this.OnDemandTabLabelFormula.setFormula(lab);
        this.OnDemandTabLabelFormula.valueType = num;
      }
    }

    // Adds two type names to the caller's name-to-code map.
    [LineNumberTable(new byte[] {159, 49, 162, 114, 114})]
    internal static void RegisterTypeNames(StringIntMap sim)
    {
      sim.put("subreportField", 4127);
      sim.put("subreportFieldType", 41271);
    }

    // Adds both on-demand label formulas to the base list, even when either is null.
    [Signature("()Ljava/util/List<Lcom/solrivik/report/FormulaField;>;")]
    [LineNumberTable(new byte[] {159, 46, 66, 104, 110, 110})]
    public override List getPropertyFormulas()
    {
      List propertyFormulas = base.getPropertyFormulas();
      propertyFormulas.add(this.getOnDemandLinkLabel());
      propertyFormulas.add(this.getOnDemandTabLabel());
      return propertyFormulas;
    }

    // Routes a formula by its propertyToken to the setter that owns that token. Tokens not handled
    // here go to the base class.
    [LineNumberTable(new byte[] {159, 20, 66, 159, 23, 104, 131, 104, 131, 104, 131, 104, 99, 138})]
    internal override void StoreFormulaField(global::cytanor.report.FormulaField ff)
    {
      switch (ff.propertyToken)
      {
        case 1009:
          this.setTextRotationFormula(ff);
          break;
        case 1084:
          this.setOnDemandTabLabel(ff);
          break;
        case 1110:
          this.setGlyphOrientationFormula(ff);
          break;
        case 1200:
          this.setOnDemandLinkLabel(ff);
          break;
        default:
          base.StoreFormulaField(ff);
          break;
      }
    }

    // The base references are set first, then each link's, if any.
    [LineNumberTable(new byte[] {159, 14, 162, 103, 105, 109, 46, 199})]
    public sealed override void setReferences()
    {
      base.setReferences();
      if (this.SubreportLinks == null)
        return;
      for (int index = 0; index < this.SubreportLinks.Length; ++index)
        this.SubreportLinks[index].setReferences();
    }

    // Mirror of setReferences: base first, then every link.
    [LineNumberTable(new byte[] {159, 10, 98, 103, 105, 109, 46, 199})]
    public sealed override void resetReferences()
    {
      base.resetReferences();
      if (this.SubreportLinks == null)
        return;
      for (int index = 0; index < this.SubreportLinks.Length; ++index)
        this.SubreportLinks[index].resetReferences();
    }

    // Validation runs before the value is stored, so a rejected orientation leaves the old value
    // in place.
    [LineNumberTable(new byte[] {159, 4, 66, 103, 104})]
    public virtual void setGlyphOrientation(int orientation)
    {
      TextPropertiesCodec.ValidateGlyphOrientation(orientation);
      this.glyphOrientation = orientation;
    }

    [LineNumberTable(572)]
    public virtual global::cytanor.report.FormulaField getGlyphOrientationFormula() => this.glyphOrientationFormula;

    // Validation runs before the value is stored, so a rejected rotation leaves the old value in
    // place.
    [LineNumberTable(new byte[] {158, 253, 66, 103, 104})]
    public virtual void setTextRotation(int rotation)
    {
      TextPropertiesCodec.ValidateTextRotation(rotation);
      this.textRotation = rotation;
    }

    [LineNumberTable(598)]
    public virtual global::cytanor.report.FormulaField getTextRotationFormula() => this.textRotationFormula;

    [LineNumberTable(new byte[] {158, 242, 97, 67, 104})]
    public virtual void setSuppressIfBlank(bool suppress)
    {
      int num = suppress ? 1 : 0;
      this.suppressIfBlank = num != 0;
    }

    [LineNumberTable(617)]
    public virtual bool isSuppressIfBlank() => this.suppressIfBlank;

    // Picks a handler for a child element by its group tag; a null or unmapped group gives null. A
    // non-null result that is not a NodeParser raises IncompatibleClassChangeError instead of
    // being dropped.
    [Throws(new string[] {"cytanor.report.parser.FatalParserException"})]
    [Signature("(Lcom/solrivik/report/parser/XMLTag;Ljava/lang/String;Lorg/xml/sax/Attributes;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)Lcom/solrivik/report/parser/NodeParser;")]
    [LineNumberTable(new byte[] {158, 237, 66, 99, 103, byte.MaxValue, 22, 69, 109, 134, 115, 143, 138, 131, 109, 131, 115, 104, 242, 69})]
    public override NodeParser parseElement(XMLTag group, string tag, Attribute atts, Map parserMap)
    {
      object obj = null;
      if (group != null)
      {
        switch (SwitchMaps.XmlTagOrdinals[group.ordinal()])
        {
          case 1:
          case 2:
          case 3:
          case 4:
            obj = base.parseElement(group, tag, atts, parserMap);
            break;
          // In text properties, a PropertyFormula tag goes to base parsing, which returns a
          // parser. Any other tag is applied at once by the text codec.
          case 5:
            if (tag.Equals(XMLTag.PropertyFormula.name()))
            {
              obj = base.parseElement(group, tag, atts, parserMap);
              break;
            }
            TextPropertiesCodec.ParseTextProperty(this, tag, atts);
            break;
          case 6:
            obj = this.ParseSubreportProperty(group, tag, atts, parserMap);
            break;
          // Each SubreportLink tag creates and appends an empty link and returns it as the parser
          // for its content. Other tags in the group are ignored.
          case 7:
            if (XMLTag.SubreportLink.name().Equals(tag))
            {
              obj = new SubreportLink(this);
              this.AppendLink((SubreportLink) obj);
              break;
            }
            break;
        }
      }
      return obj != null ? obj as NodeParser ?? throw new IncompatibleClassChangeError() : null;
    }

    // Text content becomes the linked engine's report title. A ReportException is printed rather
    // than thrown.
    [Signature("(Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
    [LineNumberTable(new byte[] {158, 228, 98, 191, 0, 3, 98, 135})]
    public override void parseText(string textData, Map parserMap)
    {
      try
      {
        this.getEngine().setReportTitle(textData);
      }
      catch (ReportException ex)
      {
        BaseUtils.printStackTrace(ex);
      }
    }

    // No finishing work is needed when an element inside this one closes.
    [Throws(new string[] {"cytanor.report.parser.FatalParserException"})]
    [Signature("(Lcom/solrivik/report/parser/XMLTag;Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
    [LineNumberTable(692)]
    public override void parseEndElement(XMLTag group, string tag, Map parserMap)
    {
    }

    // This element exposes no child components.
    [Signature("()Ljava/util/List<+Lcom/solrivik/report/ReportComponent;>;")]
    [LineNumberTable(786)]
    public override List getSubComponents() => null;

    // Builds the shared defaults from Element.DefaultProperties plus five extra tokens: one
    // boolean and four integers equal to 1.
    [LineNumberTable(new byte[] {159, 122, 71, 235, 69, 112, 150, 119, 119, 119, 119})]
    static Subreport()
    {
      global::cytanor.report.Subreport.defaultValues = new TypedValueMap();
      global::cytanor.report.Subreport.defaultValues.put(global::cytanor.report.Element.DefaultProperties);
      global::cytanor.report.Subreport.defaultValues.put(1004, Boolean.TRUE);
      global::cytanor.report.Subreport.defaultValues.put(1069, new Integer(1));
      global::cytanor.report.Subreport.defaultValues.put(1070, new Integer(1));
      global::cytanor.report.Subreport.defaultValues.put(1071, new Integer(1));
      global::cytanor.report.Subreport.defaultValues.put(1072, new Integer(1));
    }

    [HideFromJava]
    protected Subreport(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    // Lookup tables from enum ordinals to the case labels used by the switch statements in this
    // class. Entries left at 0 match no case, so unmapped values are skipped.
    internal class SwitchMaps : Object
    {
      internal static int[] XmlTagOrdinals;
      internal static int[] PropertyKindOrdinals;

      [LineNumberTable(new byte[] {158, 220, 66, byte.MaxValue, 160, 100, 159, 190})]
      static SwitchMaps()
      {
        Subreport.SwitchMaps.PropertyKindOrdinals = new int[Subreport.PropertyKind.values().Length];
        Subreport.SwitchMaps.PropertyKindOrdinals[Subreport.PropertyKind.Id.ordinal()] = 1;
        Subreport.SwitchMaps.PropertyKindOrdinals[Subreport.PropertyKind.OnDemand.ordinal()] = 2;
        Subreport.SwitchMaps.PropertyKindOrdinals[Subreport.PropertyKind.PropertyFormula.ordinal()] = 3;
        Subreport.SwitchMaps.PropertyKindOrdinals[Subreport.PropertyKind.SuppressIfBlank.ordinal()] = 4;
        Subreport.SwitchMaps.XmlTagOrdinals = new int[XMLTag.values().Length];
        Subreport.SwitchMaps.XmlTagOrdinals[XMLTag.CommonProperties.ordinal()] = 1;
        Subreport.SwitchMaps.XmlTagOrdinals[XMLTag.BorderProperties.ordinal()] = 2;
        Subreport.SwitchMaps.XmlTagOrdinals[XMLTag.HyperlinkProperties.ordinal()] = 3;
        Subreport.SwitchMaps.XmlTagOrdinals[XMLTag.FontProperties.ordinal()] = 4;
        Subreport.SwitchMaps.XmlTagOrdinals[XMLTag.TextProperties.ordinal()] = 5;
        Subreport.SwitchMaps.XmlTagOrdinals[XMLTag.SubreportProperties.ordinal()] = 6;
        Subreport.SwitchMaps.XmlTagOrdinals[XMLTag.SubreportLinks.ordinal()] = 7;
      }
    }

    // The four Subreport property kinds. Their names serve both as XML tag names, written through
    // name(), and as the strings that valueOf turns back into kinds.
    [Signature("Ljava/lang/Enum<Lcom/solrivik/report/Subreport$a;>;")]
    [InnerClass(null, Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
    [global::System.Serializable]
    internal sealed class PropertyKind : Enum
    {
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
      public static Subreport.PropertyKind Id;
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
      public static Subreport.PropertyKind OnDemand;
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
      public static Subreport.PropertyKind PropertyFormula;
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
      public static Subreport.PropertyKind SuppressIfBlank;
      [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
      private static Subreport.PropertyKind[] allValues;

      /// <summary>
      /// Returns a clone so callers cannot change the shared array.
      /// </summary>
      [LineNumberTable(631)]
      public static Subreport.PropertyKind[] values()
      {
        return (Subreport.PropertyKind[]) Subreport.PropertyKind.allValues.Clone();
      }

      [LineNumberTable(631)]
      public static Subreport.PropertyKind valueOf(string name)
      {
        return (Subreport.PropertyKind) Enum.valueOf(ikvm.@internal.ClassLiteral<Subreport.PropertyKind>.Value, name);
      }

      [Signature("()V")]
      [LineNumberTable(631)]
      private PropertyKind(string str, int i)
        : base(str, i)
      {
        global::System.GC.KeepAlive(this);
      }

      /// <summary>
      /// Ordinals 0 to 3 follow declaration order, and SwitchMaps indexes by these ordinals.
      /// </summary>
      [LineNumberTable(new byte[] {158, 240, 66, 113, 113, 113, 241, 60})]
      static PropertyKind()
      {
        Subreport.PropertyKind.Id = new Subreport.PropertyKind("Id", 0);
        Subreport.PropertyKind.OnDemand = new Subreport.PropertyKind("OnDemand", 1);
        Subreport.PropertyKind.PropertyFormula = new Subreport.PropertyKind("PropertyFormula", 2);
        Subreport.PropertyKind.SuppressIfBlank = new Subreport.PropertyKind("SuppressIfBlank", 3);
        Subreport.PropertyKind.allValues = new Subreport.PropertyKind[4]
        {
          global::cytanor.report.Subreport.PropertyKind.Id,
          global::cytanor.report.Subreport.PropertyKind.OnDemand,
          global::cytanor.report.Subreport.PropertyKind.PropertyFormula,
          global::cytanor.report.Subreport.PropertyKind.SuppressIfBlank
        };
      }
    }
  }
}
