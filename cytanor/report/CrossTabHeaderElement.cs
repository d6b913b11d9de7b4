/*
 * Wraps a CrossTabHeader in an Element so the report engine can read and write the header's
 * position, size, back color, field, text and suppression settings through the element's usual
 * accessors, and each call passes straight through to the header. The constructor fixes the header
 * and cross-tab once. Suppression values arrive either as strings through SetSuppressFlag or as
 * formulas through StoreFormulaField, and both route by the same property tokens. Position cannot
 * be set through setX or setY; the header's bounds come from SetIndexes instead.
 */
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using java.lang;
using java.util;

#nullable disable
namespace cytanor.report;

[Obsolete]
[Deprecated]
[Serializable]
[SourceFile("SourceFile")]
internal class CrossTabHeaderElement : Element
{
  /// <summary>
  /// Every delegating accessor reads this field and none checks it for null, so a null header
  /// passed to the constructor makes each of those calls fail.
  /// </summary>
  [Modifiers(Modifiers.Private | Modifiers.Final)]
  private CrossTabHeader header;
  [Modifiers(Modifiers.Private | Modifiers.Final)]
  private CrossTab crossTab;

  [MethodImpl(MethodImplOptions.NoInlining)]
  [SpecialName]
  public static void InitializeStatics9()
  {
  }

  [Obsolete]
  [MethodImpl(MethodImplOptions.NoInlining)]
  [LineNumberTable(125)]
  [Deprecated]
  private FormulaField getSuppressGroupLabelFormula()
  {
    return this.header.getSuppressGroupLabelFormula();
  }

  [Obsolete]
  [MethodImpl(MethodImplOptions.NoInlining)]
  [LineNumberTable(47)]
  [Deprecated]
  private FormulaField getSuppressTotalFormula() => this.header.getSuppressTotalFormula();

  [Deprecated]
  [Obsolete]
  [MethodImpl(MethodImplOptions.NoInlining)]
  [LineNumberTable(new byte[] {159, 128, 161, 67, 111})]
  internal virtual void SetSuppressTotal(bool suppressTotal)
  {
    this.header.setSuppressTotal(suppressTotal);
  }

  [LineNumberTable(new byte[] {159, 121, 97, 67, 111})]
  [Deprecated]
  [Obsolete]
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal virtual void setSuppressGroupLabel(bool suppressGroupLabel)
  {
    this.header.setSuppressGroupLabel(suppressGroupLabel);
  }

  /// <summary>
  /// The 52 is passed to the base Element unchanged; the header and cross-tab are kept as given,
  /// with no copy or validation.
  /// </summary>
  [LineNumberTable(new byte[] {159, 134, 98, 109, 104, 105})]
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal CrossTabHeaderElement(CrossTabHeader cth, ReportRendererBase renderer, Section section, CrossTab ct)
    : base(52, renderer, section)
  {
    this.header = cth;
    this.crossTab = ct;
  }

  [Deprecated]
  [Obsolete]
  [MethodImpl(MethodImplOptions.NoInlining)]
  [LineNumberTable(139)]
  internal virtual Group getGroup() => this.header.getGroup();

  [LineNumberTable(new byte[] {159, 106, 162, 111})]
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal virtual void AddText(Text text) => this.header.SetText(text);

  [MethodImpl(MethodImplOptions.NoInlining)]
  [Obsolete]
  [Deprecated]
  [LineNumberTable(158)]
  internal virtual FieldElement getFieldElement() => this.header.getFieldElement();

  [LineNumberTable(new byte[] {159, 100, 66, 111})]
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal virtual void AddFieldElement(FieldElement fe) => this.header.SetFieldElement(fe);

  /// <summary>
  /// Left empty on purpose: getX reads from the header, so an X stored on the element would never
  /// be read back; to move the header, call SetIndexes.
  /// </summary>
  [LineNumberTable(180)]
  public override void setX(int x)
  {
  }

  /// <summary>
  /// Left empty for the same reason as setX, because getY reads the header's Y.
  /// </summary>
  [LineNumberTable(191)]
  public override void setY(int y)
  {
  }

  /// <summary>
  /// The whole index array goes to the header's SetBounds, which turns it into bounds, so getX,
  /// getY, getWidth and getHeight then read back what those indexes produced.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  [LineNumberTable(new byte[] {159, 93, 130, 111})]
  internal virtual void SetIndexes(params int[] indexes) => this.header.SetBounds(indexes);

  [MethodImpl(MethodImplOptions.NoInlining)]
  [Deprecated]
  [Obsolete]
  [LineNumberTable(new byte[] {159, 90, 66, 111})]
  public override void setBackColor(int backColor) => this.header.setBackColor(backColor);

  [LineNumberTable(218)]
  [Obsolete]
  [Deprecated]
  [MethodImpl(MethodImplOptions.NoInlining)]
  public override int getBackColor() => this.header.getBackColor();

  [Deprecated]
  [MethodImpl(MethodImplOptions.NoInlining)]
  [Obsolete]
  [LineNumberTable(new byte[] {159, 85, 66, 111})]
  public override void setBackColorFormula(FormulaField backColorFormula)
  {
    this.header.setBackColorFormula(backColorFormula);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  [Obsolete]
  [Deprecated]
  [LineNumberTable(238)]
  public override FormulaField getBackColorFormula() => this.header.getBackColorFormula();

  [MethodImpl(MethodImplOptions.NoInlining)]
  [Deprecated]
  [Obsolete]
  [LineNumberTable(248)]
  public override int getX() => this.header.getX();

  [LineNumberTable(258)]
  [Deprecated]
  [MethodImpl(MethodImplOptions.NoInlining)]
  [Obsolete]
  public override int getY() => this.header.getY();

  [MethodImpl(MethodImplOptions.NoInlining)]
  [Obsolete]
  [Deprecated]
  [LineNumberTable(268)]
  public override int getWidth() => this.header.getWidth();

  [MethodImpl(MethodImplOptions.NoInlining)]
  [Deprecated]
  [Obsolete]
  [LineNumberTable(278)]
  public override int getHeight() => this.header.getHeight();

  [MethodImpl(MethodImplOptions.NoInlining)]
  [LineNumberTable(288)]
  [Deprecated]
  [Obsolete]
  public override Field getField() => this.header.getField();

  [LineNumberTable(new byte[] {159, 68, 130, 111})]
  [Obsolete]
  [Deprecated]
  [MethodImpl(MethodImplOptions.NoInlining)]
  public override void setField(Field field) => this.header.setField(field);

  /// <summary>
  /// java.lang.Boolean.valueOf yields true only for "true" in any letter case, and false for
  /// anything else, null included. For example, token 451 with "TRUE" sets suppress group label on,
  /// while 452 with "yes" sets suppress total off. Any other token is ignored.
  /// </summary>
  [LineNumberTable(new byte[] {159, 67, 162, 155, 114, 131, 180})]
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal virtual void SetSuppressFlag(int i, string str)
  {
    int num = i;
    if (num == 451)
    {
      this.setSuppressGroupLabel(java.lang.Boolean.valueOf(str).booleanValue());
    }
    else
    {
      if (num != 452)
        return;
      this.SetSuppressTotal(java.lang.Boolean.valueOf(str).booleanValue());
    }
  }

  /// <summary>
  /// Tokens 451 and 452 match SetSuppressFlag, so a group-label or total setting can come either as
  /// a fixed value or as a formula. Token 1073 stores a back-color formula on the header, and any
  /// other token falls through to the base Element.
  /// </summary>
  [LineNumberTable(new byte[] {159, 63, 130, 159, 12, 109, 131, 109, 131, 109, 131, 138})]
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal override void StoreFormulaField(FormulaField ff)
  {
    int ft = ff.propertyToken;
    if (ft != 451)
    {
      if (ft != 452)
      {
        if (ft != 1073)
        {
          base.StoreFormulaField(ff);
          return;
        }
        this.header.setBackColorFormula(ff);
      }
      else
        this.header.setSuppressTotalFormula(ff);
    }
    else
      this.header.setSuppressGroupLabelFormula(ff);
  }

  /// <summary>
  /// The suppress-total formula is appended before the group-label formula, and a null one is
  /// skipped. The list comes from the base call and is added to directly.
  /// </summary>
  [LineNumberTable(new byte[] {159, 58, 130, 104, 105, 174, 105, 174})]
  [Signature("()Ljava/util/List<Lcom/solrivik/report/FormulaField;>;")]
  [MethodImpl(MethodImplOptions.NoInlining)]
  public override List getPropertyFormulas()
  {
    List propertyFormulas = base.getPropertyFormulas();
    if (this.getSuppressTotalFormula() != null)
      propertyFormulas.add(this.getSuppressTotalFormula());
    if (this.getSuppressGroupLabelFormula() != null)
      propertyFormulas.add(this.getSuppressGroupLabelFormula());
    return propertyFormulas;
  }

  /// <summary>
  /// Returns null, not an empty list, so a caller that walks sub-components must check for null.
  /// </summary>
  [LineNumberTable(356)]
  [Signature("()Ljava/util/List<+Lcom/solrivik/report/ReportComponent;>;")]
  public override List getSubComponents() => null;

  [HideFromJava]
  static CrossTabHeaderElement() => Element.InitializeStatics();

  [HideFromJava]
  protected CrossTabHeaderElement(SerializationInfo info, StreamingContext context)
    : base(info, context)
  {
  }
}
