/*
 * Represents a field reference placed among a paragraph's elements. Alignment reads and writes are
 * forwarded to the owning paragraph. The element's position is found by an identity search of that
 * paragraph's element array. It writes itself as an XML "Element" carrying its bound field, and
 * when parsing it reads a Reference tag into the field, substituting an unknown field at the end
 * tag if none was read.
 */
using cytanor.report;
using cytanor.report.parser;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.util;
using org.xml.sax;

namespace cytanor.report
{
  /**
   * A field reference within a text. Is used in the list of {@link Paragraph#getElements()}.
   */
  [System.Serializable]
  [SourceFile("SourceFile")]
  public class FieldPart : AbstractValueElement
  {
        /// <summary>Class initialisation hook its users call before creating instances (as Text.InitializeStatics6).</summary>
        public static void InitStatics()
        {
        }

    /// <summary>
    /// Owning paragraph, set at construction. indexOf tolerates null here, but the alignment
    /// accessors and paramString require it to be set.
    /// </summary>
    internal Paragraph OwnerParagraph;

    [IKVM.Attributes.Signature("(Lcom/solrivik/report/Paragraph;Lcom/solrivik/report/r/bc;)")]
    [LineNumberTable(new byte[]
    {
      159, 133, 98, 114, 104, 104
    })]
    internal FieldPart(Paragraph parent, ReportRendererBase renderer) : base(Element.FIELDPART, renderer, parent.ParentSection)
    {
      IsLocked = true;
      OwnerParagraph = parent;
    }

    /// <summary>
    /// returns the index of the FieldPart in the parent Paragraph.
    /// </summary>
    /// <returns>idx or -1 if not present anymore.</returns>
    /// <since>11.0</since>
    [LineNumberTable(new byte[]
    {
      159, 126, 162, 105, 163, 110, 163, 114, 145, 227,
      61, 231, 70
    })]
    public override int indexOf()
    {
      if (OwnerParagraph == null)
        return -1;
      if (OwnerParagraph.Elements == null)
        return -1;
      // The comparison is by reference, so an equal but distinct element does not match. Once this
      // part has been removed from the array, the search returns -1.
      var index = 0;
      while (true)
      {
        if (index >= OwnerParagraph.Elements.Length)
          break;
        if (OwnerParagraph.Elements[index] == this)
          return index;

        ++index;
      }

      return -1;
    }

    [LineNumberTable(new byte[]
    {
      159, 119, 98, 104, 134, 159, 43, 105, 169, 105,
      103, 115, 168, 127, 34
    })]
    internal override void WriteXml(PrintWriter pw, int i)
    {
      // The indent is taken at the current level and i is then incremented, so everything nested
      // is one level deeper. The output order is: opening tag with the type attribute, base
      // content, value formulas, the field property if one is bound, and the closing tag.
      var indent = BaseUtils.getIndent(i);
      ++i;
      pw.print(new StringBuilder().append(indent).append("<").append("Element").append(XmlHelper.FormatAttribute("type", getTypeAsString())).append(">\n").toString());
      base.WriteXml(pw, i);
      this.WriteValueFormulas(pw, i);
      if (BoundField != null)
      {
        var tagContent = new StringBuilder();
        XmlHelper.AppendProperty(tagContent, i, BoundField, "field");
        pw.print(tagContent);
      }

      pw.print(new StringBuilder().append(indent).append("<").append("/").append("Element").append(">\n").toString());
    }

    [LineNumberTable(new byte[]
    {
      159, 112, 66, 103, 122
    })]
    public override void resetReferences()
    {
      base.resetReferences();
      // After the base reset, the field collection raises a refresh event for this part's field.
      Renderer.getFields().RaiseRefreshEvent(this.getField(), 2);
    }

    /**
     * Returns the parent paragraph.
     *
     * @return the currently parent paragraph object. This may not exist any more if the FielPart is removed.
     */
    [LineNumberTable(49)]
    public virtual Paragraph getParentParagraph()
    {
      return OwnerParagraph;
    }

    [LineNumberTable(57)]
    public override string paramString()
    {
      return new StringBuilder().append(base.paramString()).append("\n@ index ").append(String.valueOf(indexOf())).append(" of ").append(OwnerParagraph.paramString()).toString();
    }

    [IKVM.Attributes.Signature("(Lcom/solrivik/report/parser/XMLTag;Ljava/lang/String;Lorg/xml/sax/Attributes;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)Lcom/solrivik/report/parser/NodeParser;")]
    [Throws(new string[]
    {
      "cytanor.report.parser.FatalParserException"
    })]
    [LineNumberTable(new byte[]
    {
      159, 110, 162, 103, 104, 151, 115, 131, 143, 100,
      109, 100, 131, 144, 173
    })]
    public override NodeParser parseElement(XMLTag group, string tag, Attributes atts, Map parserMap)
    {
      var xmlTag = XMLTag.getValueOf(tag);
      // Only XMLTag.Reference maps to 1 in the switch table; any other tag is passed to the base
      // parser. A Reference tag sets the field from its attributes.
      if (FieldPart.XmlTagSwitchMap.TagOrdinals[xmlTag.ordinal()] == 1)
        setField(Fields.ParseFieldElement(atts, Renderer));
      else
        return base.parseElement(group, tag, atts, parserMap);

      // After a Reference tag inside a group, base parsing also runs, but only when a "value"
      // attribute is present. Every Reference path returns null.
      if (group != null)
      {
        var value = atts.getValue("value");
        if (value == null)
          return null;
        base.parseElement(group, tag, atts, parserMap);
      }

      return null;
    }

    [LineNumberTable(new byte[]
    {
      159, 103, 130, 105, 140, 108
    })]
    [IKVM.Attributes.Signature("(Lcom/solrivik/report/parser/XMLTag;Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
    [Throws(new string[]
    {
      "cytanor.report.parser.FatalParserException"
    })]
    public override void parseEndElement(XMLTag group, string tag, Map parserMap)
    {
      // Ensures BoundField is non-null after parsing ends, even when no Reference tag was read.
      if (BoundField == null)
        BoundField = new Fields.UnknownField();
      base.parseEndElement(group, tag, parserMap);
    }

    [LineNumberTable(170)]
    public override int getHorAlign()
    {
      return OwnerParagraph.getHorAlign();
    }

    [LineNumberTable(179)]
    public override FormulaField getHorAlignFormula()
    {
      return OwnerParagraph.getHorAlignFormula();
    }

    [LineNumberTable(new byte[]
    {
      159, 95, 66, 111
    })]
    public override void setHorAlign(int value)
    {
      OwnerParagraph.setHorAlign(value);
    }

    [LineNumberTable(new byte[]
    {
      159, 93, 98, 111
    })]
    public override void setHorAlignFormula(FormulaField newFormula)
    {
      OwnerParagraph.setHorAlignFormula(newFormula);
    }

    [LineNumberTable(205)]
    [IKVM.Attributes.Signature("()Ljava/util/List<+Lcom/solrivik/report/ReportComponent;>;")]
    public override List getSubComponents()
    {
      // Returns null rather than an empty list, so callers must handle null.
      return null;
    }

    /// <summary>
    /// Lookup table from an XMLTag ordinal to a switch case number, where 0 means no case.
    /// </summary>
    [InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
    [Modifiers(Modifiers.Super | Modifiers.Synthetic)]
    internal class XmlTagSwitchMap : Object
    {
      [Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
      internal static int[] TagOrdinals;

      [LineNumberTable(133)]
      static XmlTagSwitchMap()
      {
        // The array is sized to all tag values, so any ordinal can index it. If the Reference
        // constant is missing, NoSuchFieldError is swallowed and its entry stays 0.
        TagOrdinals = new int[XMLTag.values().Length];
        try
        {
          TagOrdinals[XMLTag.Reference.ordinal()] = 1;
        }
        catch (NoSuchFieldError)
        {
        }
      }
    }
  }
}
