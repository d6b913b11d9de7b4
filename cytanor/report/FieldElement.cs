/*
 * A report field element: it binds one data field to a layout box and carries text, paragraph,
 * hyperlink and border settings, each as a plain value plus an optional formula. Each property
 * pairs a plain setter with a formula setter, and both kinds are found by a shared numeric
 * property token: ApplyTextStyleProperty routes text values by token, and StoreFormulaField routes
 * formulas by token. Loading runs through parseElement, parseEndElement and the SwitchMaps tables,
 * which turn parser enums into case numbers. Saving runs through WriteElementXml. copy raises a
 * flag so that a bound formula field is written inline while the element is duplicated.
 */
namespace cytanor.report {
    [System.Serializable]
public class FieldElement : AbstractValueElement, BorderProperties, HyperlinkProperties, ParagraphProperties, ReferenceHolder, TextInterpretationProperties, TextProperties
{
    /// <summary>
    /// Has an empty body; calling it is enough to make the runtime run the static constructor
    /// before first use.
    /// </summary>
    public static void EnsureTypeInitialized() {}
    
    /// <summary>
    /// Plain value checked by TextPropertiesCodec.ValidateGlyphOrientation in setGlyphOrientation;
    /// glyphOrientationFormula may override it.
    /// </summary>
    private int glyphOrientation;
    
    private int textRotation;
    
    private FormulaField glyphOrientationFormula;
    
    private FormulaField textRotationFormula;
    
    private FormulaField leftIndentFormula;
    
    private FormulaField rightIndentFormula;
    
    private FormulaField firstLineIndentFormula;
    
    private FormulaField lineSpacingAbsoluteFormula;
    
    private FormulaField lineSpacingRelativeFormula;
    
    private FormulaField baseUrlFormula;
    
    private string baseUrl;
    
    private int leftIndent;
    
    private int firstLineIndent;
    
    private int rightIndent;
    
    /// <summary>
    /// Absolute and relative line spacing exclude each other: int.MinValue here means relative
    /// spacing is in force, and the setters keep the pair in step.
    /// </summary>
    private int lineSpacingAbsolute;
    
    private double lineSpacingRelative;
    
    /// <summary>
    /// Not serialized; it is set only through SetLayoutNode and is null after construction or
    /// deserialization.
    /// </summary>
    [System.NonSerialized]
    private cytanor.report.layout.LayoutHandler layoutNode;
    
    /// <summary>
    /// True only inside copy, where it tells WriteElementXml to write a bound formula field inline.
    /// </summary>
    [System.NonSerialized]
    private bool copying;
    
    /// <summary>
    /// Holds the formula created for a Field tag of type "FormulaField" until the next Reference
    /// tag decides whether to bind it.
    /// </summary>
    [System.NonSerialized]
    private FormulaField pendingFormula;
    
    public virtual string getBaseUrl()
    {
        return baseUrl;
    }
    
    /// <summary>
    /// Each get…Formula method passes its stored formula and the current plain value to
    /// PropertyConstants.setPropertyDefault, so a caller gets a result even when no formula was
    /// set.
    /// </summary>
    public virtual FormulaField getBaseUrlFormula()
    {
        return PropertyConstants.setPropertyDefault(baseUrlFormula, getBaseUrl());
    }
    
    public virtual int getFirstLineIndent()
    {
        return firstLineIndent;
    }
    
    public virtual FormulaField getFirstLineIndentFormula()
    {
        return PropertyConstants.setPropertyDefault(firstLineIndentFormula, (long)getFirstLineIndent());
    }
    
    public virtual int getGlyphOrientation()
    {
        return glyphOrientation;
    }
    
    public virtual FormulaField getGlyphOrientationFormula()
    {
        return PropertyConstants.setPropertyDefault(glyphOrientationFormula, (long)getGlyphOrientation());
    }
    
    public virtual int getLeftIndent()
    {
        return leftIndent;
    }
    
    public virtual FormulaField getLeftIndentFormula()
    {
        return PropertyConstants.setPropertyDefault(leftIndentFormula, (long)getLeftIndent());
    }
    
    public virtual int getLineSpacingAbsolute()
    {
        return lineSpacingAbsolute;
    }
    
    public virtual FormulaField getLineSpacingAbsoluteFormula()
    {
        return PropertyConstants.setPropertyDefault(lineSpacingAbsoluteFormula, (long)getLineSpacingAbsolute());
    }
    
    public virtual double getLineSpacingRelative()
    {
        return lineSpacingRelative;
    }
    
    public virtual FormulaField getLineSpacingRelativeFormula()
    {
        return PropertyConstants.setPropertyDefault(lineSpacingRelativeFormula, getLineSpacingRelative());
    }
    
    public virtual int getRightIndent()
    {
        return rightIndent;
    }
    
    public virtual FormulaField getRightIndentFormula()
    {
        return PropertyConstants.setPropertyDefault(rightIndentFormula, (long)getRightIndent());
    }
    
    /// <summary>
    /// Text interpretation keeps no field of its own; it reads and writes the inherited
    /// ColumnIndex, and its formula lives in DataFormula.
    /// </summary>
    public virtual int getTextInterpretation()
    {
        return ColumnIndex;
    }
    
    public virtual FormulaField getTextInterpretationFormula()
    {
        return PropertyConstants.setPropertyDefault(DataFormula, (long)getTextInterpretation());
    }
    
    public virtual int getTextRotation()
    {
        return textRotation;
    }
    
    public virtual FormulaField getTextRotationFormula()
    {
        return PropertyConstants.setPropertyDefault(textRotationFormula, (long)getTextRotation());
    }
    
    public virtual void setBaseUrl(string @base)
    {
        baseUrl = @base;
    }
    
    /// <summary>
    /// Each formula setter hands the old formula to ResetAndDetach first and then binds the new one
    /// under the same token that StoreFormulaField switches on, so the save and load paths stay in
    /// step.
    /// </summary>
    public virtual void setBaseUrlFormula(FormulaField newFormula)
    {
        FormulaField.ResetAndDetach(baseUrlFormula);
        baseUrlFormula = BindFormula(newFormula, 121214, "base url");
    }
    
    /// <summary>
    /// For value types 6 and 7 only 0 and 1 are accepted. For example, a limit of 2 or -1 throws,
    /// while a limit of 0 passes to the base. Other value types pass any limit straight to the
    /// base.
    /// </summary>
    public override void setCanGrowCount(int limit)
    {
        int valueType = getField().valueType;
        if (valueType == 6 || valueType == 7)
        {
            if (limit > 1 || limit < 0)
            {
                throw new java.lang.IllegalArgumentException("Number or Currency Fields can only have a 'can grow' limit of 0 or 1");
            }
        }
        base.setCanGrowCount(limit);
    }
    
    public virtual void setFirstLineIndent(int newValue)
    {
        firstLineIndent = newValue;
    }
    
    public virtual void setFirstLineIndentFormula(FormulaField formula)
    {
        FormulaField.ResetAndDetach(firstLineIndentFormula);
        firstLineIndentFormula = BindFormula(formula, 1062, "indent first line");
    }
    
    public virtual void setGlyphOrientationFormula(FormulaField formula)
    {
        FormulaField.ResetAndDetach(glyphOrientationFormula);
        glyphOrientationFormula = BindFormula(formula, 1110, "glyph orientation");
    }
    
    public virtual void setLeftIndent(int newLeftIndent)
    {
        // Zero is allowed; only values below zero are rejected. setRightIndent applies the same
        // rule.
        if (newLeftIndent < 0)
        {
            throw ExceptionFactory.NegativeParameterException("leftIndent", newLeftIndent, null);
        }
        leftIndent = newLeftIndent;
    }
    
    public virtual void setLeftIndentFormula(FormulaField formula)
    {
        FormulaField.ResetAndDetach(leftIndentFormula);
        leftIndentFormula = BindFormula(formula, 1063, "left indent");
    }
    
    public virtual void setLineSpacingAbsolute(int lineSpacingAbsolute)
    {
        // int.MinValue is let through even though it is negative, because it is the value that
        // switches back to relative spacing.
        if (lineSpacingAbsolute < 0 && lineSpacingAbsolute != int.MinValue)
        {
            throw ExceptionFactory.NegativeParameterException("lineSpacingAbsolute", lineSpacingAbsolute, null);
        }
        this.lineSpacingAbsolute = lineSpacingAbsolute;
        // Setting one spacing mode clears the other. For example, 240 stores 240 and sets the
        // relative value to double.MinValue, while int.MinValue restores the relative value to
        // 1.0.
        if (lineSpacingAbsolute == int.MinValue)
        {
            this.lineSpacingRelative = 1.0;
        }
        else
        {
            this.lineSpacingRelative = double.MinValue;
        }
    }
    
    public virtual void setLineSpacingAbsoluteFormula(FormulaField formula)
    {
        FormulaField.ResetAndDetach(lineSpacingAbsoluteFormula);
        lineSpacingAbsoluteFormula = BindFormula(formula, 121213, "line spacing absolute");
    }
    
    public virtual void setLineSpacingRelative(double lineSpacingRelative)
    {
        // Negative values throw unless they lie within 0.001 of double.MinValue, the marker
        // setLineSpacingAbsolute leaves behind. For example, -2 throws, but passing the marker
        // back in is accepted.
        if (lineSpacingRelative < 0.0 && global::System.Math.Abs(lineSpacingRelative - double.MinValue) > 0.001)
        {
            throw ExceptionFactory.InvalidArgumentException(java.lang.Double.toString(lineSpacingRelative), "lineSpacingRelative", null);
        }
        // The marker value is stored as 1.0, so the relative value read back is never the marker
        // after this call.
        if (global::System.Math.Abs(lineSpacingRelative - double.MinValue) < 0.001)
        {
            this.lineSpacingRelative = 1.0;
        }
        else
        {
            this.lineSpacingRelative = lineSpacingRelative;
        }
        // Any relative setting, 1.5 for example, clears absolute spacing to int.MinValue.
        this.lineSpacingAbsolute = int.MinValue;
    }
    
    public virtual void setLineSpacingRelativeFormula(FormulaField formula)
    {
        FormulaField.ResetAndDetach(lineSpacingRelativeFormula);
        lineSpacingRelativeFormula = BindFormula(formula, 121212, "line spacing relative");
    }
    
    public virtual void setRightIndent(int newRightIndent)
    {
        if (newRightIndent < 0)
        {
            throw ExceptionFactory.NegativeParameterException("rightIndent", newRightIndent, null);
        }
        rightIndent = newRightIndent;
    }
    
    public virtual void setRightIndentFormula(FormulaField formula)
    {
        FormulaField.ResetAndDetach(rightIndentFormula);
        rightIndentFormula = BindFormula(formula, 1064, "right indent");
        rightIndentFormula = formula;
    }
    
    public virtual void setTextInterpretation(int interpretation)
    {
        ColumnIndex = interpretation;
    }
    
    public virtual void setTextInterpretationFormula(FormulaField newFormula)
    {
        FormulaField.ResetAndDetach(DataFormula);
        DataFormula = BindFormula(newFormula, 1061, "text interpretation");
    }
    
    public virtual void setTextRotationFormula(FormulaField formula)
    {
        FormulaField.ResetAndDetach(textRotationFormula);
        textRotationFormula = BindFormula(formula, 1009, "text rotation");
    }
    
    /// <summary>
    /// Settings a field element made through the API takes from its field: number and currency
    /// fields (value types 6 and 7) are right-aligned (3), as a value column is; others keep the
    /// default alignment.
    /// </summary>
    internal virtual void ApplyFieldDefaults()
    {
        Field field = getField();
        if (field != null && (field.getValueType() == 6 || field.getValueType() == 7))
        {
            setHorAlign(3);
        }
    }

    /// <summary>
    /// The line-spacing pair starts as int.MinValue with 1.0, which is the same state
    /// setLineSpacingAbsolute(int.MinValue) produces. The indents keep their field default of 0.
    /// </summary>
    internal FieldElement(ReportRendererBase renderer, Section parentSection) : base(Element.FIELD, renderer, parentSection)
    {
        glyphOrientation = 0;
        glyphOrientationFormula = null;
        textRotationFormula = null;
        leftIndentFormula = null;
        rightIndentFormula = null;
        firstLineIndentFormula = null;
        lineSpacingAbsoluteFormula = null;
        lineSpacingRelativeFormula = null;
        baseUrlFormula = null;
        baseUrl = null;
        lineSpacingAbsolute = int.MinValue;
        lineSpacingRelative = 1.0;
        layoutNode = null;
    }
    
    /// <summary>
    /// Locked on the instance so that one copy's finally block cannot clear the flag while another
    /// copy of the same element is still running. The finally block resets the flag even when
    /// base.copy throws.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public override object copy()
    {
        try
        {
            copying = true;
            return base.copy();
        }
        finally
        {
            copying = false;
        }
    }
    
    /// <summary>
    /// Both branches use the "withField" message. With no field bound,
    /// java.lang.String.valueOf(null) supplies the text "null".
    /// </summary>
    public override string paramString()
    {
        java.lang.StringBuilder builder = new java.lang.StringBuilder(base.paramString());
        builder.append("\n\t");
        if (BoundField != null)
        {
            builder.append(cytanor.report.i18n.Msg.getMsg("withField", new object[] { BoundField.paramString() }));
        }
        else
        {
            builder.append(cytanor.report.i18n.Msg.getMsg("withField", new object[] { java.lang.String.valueOf(BoundField) }));
        }
        return builder.toString();
    }
    
    internal virtual cytanor.report.layout.LayoutHandler GetLayoutNode()
    {
        return layoutNode;
    }
    
    internal virtual void SetLayoutNode(cytanor.report.layout.LayoutHandler node)
    {
        layoutNode = node;
    }
    
    public override java.util.List getPropertyFormulas()
    {
        java.util.List formulas = base.getPropertyFormulas();
        formulas.add(getBaseUrlFormula());
        formulas.add(getFirstLineIndentFormula());
        formulas.add(getGlyphOrientationFormula());
        formulas.add(getLeftIndentFormula());
        formulas.add(getLineSpacingAbsoluteFormula());
        formulas.add(getLineSpacingRelativeFormula());
        formulas.add(getRightIndentFormula());
        formulas.add(getTextInterpretationFormula());
        formulas.add(getTextRotationFormula());
        return formulas;
    }
    
    /// <summary>
    /// After the base reset, a bound field gets a refresh event with code 2 from the renderer's
    /// field list. Without a field, only a warning naming the element's X and Y position is logged.
    /// </summary>
    public override void resetReferences()
    {
        base.resetReferences();
        if (getField() != null)
        {
            Renderer.getFields().RaiseRefreshEvent(getField(), 2);
        }
        else
        {
            BaseUtils.warning(new java.lang.StringBuilder().append("Warning! ").append(this).append(" at ").append(getX()).append(", ").append(getY()).append(" has a null field!").toString());
        }
    }
    
    /// <summary>
    /// Rebinding happens only for an SQL field whose old alias is empty. The new alias and the
    /// field name are joined, for example "Orders" and "Amount" give "Orders.Amount", and that name
    /// is looked up among the engine's database fields. If no match is found, a report exception is
    /// thrown with the name and the alias. The base call runs in every case that does not throw.
    /// </summary>
    internal override void changeAllAliases(string oldAlias, string newAlias, Datasource dc)
    {
        if (BoundField is SQLField && oldAlias.Length == 0)
        {
            string qualifiedName = new java.lang.StringBuilder().append(newAlias).append(".").append(BoundField.getName()).toString();
            DatabaseField databaseField = Renderer.getEngine().getFields().getDatabaseField(qualifiedName);
            if (databaseField == null)
            {
                object[] args = new object[] { BoundField.getName(), newAlias };
                throw ReportExceptionFactory.createReportException(cytanor.report.i18n.ReportErrorCode.fqa, args);
            }
            setField(databaseField);
        }
        base.changeAllAliases(oldAlias, newAlias, dc);
    }
    
    public virtual void setGlyphOrientation(int orientation)
    {
        TextPropertiesCodec.ValidateGlyphOrientation(orientation);
        glyphOrientation = orientation;
    }
    
    public virtual void setTextRotation(int rotation)
    {
        TextPropertiesCodec.ValidateTextRotation(rotation);
        textRotation = rotation;
    }
    
    /// <summary>
    /// After the base call, number and currency fields (types 6 and 7) are forced to a grow count
    /// of 1, a value setCanGrowCount accepts for them. This reads getField() with no null check.
    /// </summary>
    public override void setCanGrow(bool canGrow)
    {
        base.setCanGrow(canGrow);
        int valueType = getField().valueType;
        if (valueType == 6 || valueType == 7)
        {
            setCanGrowCount(1);
        }
    }
    
    /// <summary>
    /// Values arrive as strings and are parsed per token, so non-numeric text for a numeric token
    /// throws NumberFormatException. The base method still runs afterward for every token, matched
    /// or not.
    /// </summary>
    internal override void ApplyTextStyleProperty(int i, string str)
    {
        switch (i)
        {
            case 1061:
                setTextInterpretation(java.lang.Integer.parseInt(str));
                break;
            case 1062:
                setFirstLineIndent(java.lang.Integer.parseInt(str));
                break;
            case 1063:
                setLeftIndent(java.lang.Integer.parseInt(str));
                break;
            case 1064:
                setRightIndent(java.lang.Integer.parseInt(str));
                break;
            case 121212:
                setLineSpacingRelative(java.lang.Double.parseDouble(str));
                break;
            case 121213:
                setLineSpacingAbsolute(java.lang.Integer.parseInt(str));
                break;
            case 121214:
                setBaseUrl(str);
                break;
        }
        base.ApplyTextStyleProperty(i, str);
    }
    
    internal override void ApplyStringProperty(string str1, string str2)
    {
        // An unknown option name makes valueOf throw. The catch keeps DefaultAttributeInstance,
        // whose map slot is 0, so no case matches and the value is dropped without reaching the
        // base.
        Element.ElementOption option = Element.ElementOption.DefaultAttributeInstance;
        try
        {
            option = Element.ElementOption.valueOf(str1);
        }
        catch (java.lang.IllegalArgumentException)
        {
        }
        switch (SwitchMaps.ElementKindMap[option.ordinal()])
        {
            case 1:
                setTextInterpretation(java.lang.Integer.parseInt(str2));
                break;
            case 2:
                setBaseUrl(str2);
                break;
        }
    }
    
    internal override void AppendStringProperties(java.lang.StringBuilder sb, int i)
    {
        ParagraphPropertiesCodec.WriteParagraphAttributes(this, sb, i);
        TextInterpretationHelper.WriteTextInterpretation(this, sb, i);
    }
    
    /// <summary>
    /// Tokens not listed here fall to the base class, so a formula for a property this class does
    /// not own is still kept.
    /// </summary>
    internal override void StoreFormulaField(FormulaField ff)
    {
        switch (ff.propertyToken)
        {
            case 1009:
                setTextRotationFormula(ff);
                break;
            case 1061:
                setTextInterpretationFormula(ff);
                break;
            case 1062:
                setFirstLineIndentFormula(ff);
                break;
            case 1063:
                setLeftIndentFormula(ff);
                break;
            case 1064:
                setRightIndentFormula(ff);
                break;
            case 1110:
                setGlyphOrientationFormula(ff);
                break;
            case 121212:
                setLineSpacingRelativeFormula(ff);
                break;
            case 121213:
                setLineSpacingAbsoluteFormula(ff);
                break;
            case 121214:
                setBaseUrlFormula(ff);
                break;
            default:
                base.StoreFormulaField(ff);
                break;
        }
    }
    
    public override cytanor.report.parser.NodeParser parseElement(cytanor.report.parser.XMLTag group, string tag, org.xml.sax.Attributes atts, java.util.Map parserMap)
    {
        // A non-null group is tried first. Groups mapped 1 to 9 go to the base parser. Group 10
        // parses text properties itself, except for nested property formulas. Group 11 needs a
        // "value" attribute and ignores the tag without one. A group that maps to no case falls
        // through to the tag-based switch below.
        if (group != null)
        {
            switch (SwitchMaps.XmlTagMap[group.ordinal()])
            {
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
                return base.parseElement(group, tag, atts, parserMap);
            case 10:
                if (tag.Equals(cytanor.report.parser.XMLTag.PropertyFormula.name()))
                {
                    return base.parseElement(group, tag, atts, parserMap);
                }
                TextPropertiesCodec.ParseTextProperty(this, tag, atts);
                return null;
            case 11:
                if (tag.Equals(cytanor.report.parser.XMLTag.PropertyFormula.name()))
                {
                    return base.parseElement(group, tag, atts, parserMap);
                }
                string value = atts.getValue("value");
                if (value == null)
                {
                    return null;
                }
                ParagraphPropertiesCodec.SetParagraphAttribute(this, tag, value);
                return null;
            }
        }
        cytanor.report.parser.XMLTag tagType = cytanor.report.parser.XMLTag.getValueOf(tag);
        switch (SwitchMaps.XmlTagMap[tagType.ordinal()])
        {
        // A Field tag with type "GroupNameField" inside a cross-tab marks the bound field compact
        // and sets its value type, -1 when the attribute is absent. It also sets FieldId to 1 or 2
        // depending on the owner header kind and returns the field's group to parse the nested
        // content.
        case 12:
        {
            string type = atts.getValue("type");
            if (type != null)
            {
                string valueTypeText = atts.getValue("valueType");
                int valueType = -1;
                if (valueTypeText != null)
                {
                    valueType = java.lang.Integer.valueOf(valueTypeText).intValue();
                }
                switch (type)
                {
                case "GroupNameField":
                    if (InCrossTab)
                    {
                        BoundField.IsCompact = true;
                        BoundField.setValueType(valueType);
                        if (OwnerElement is CrossTabHeaderElement)
                        {
                            BoundField.FieldId = 1;
                        }
                        else if (OwnerElement is CrossTabHeaderElement2)
                        {
                            BoundField.FieldId = 2;
                        }
                        return BoundField.getGroup();
                    }
                    break;
                case "FormulaField":
                    FormulaField.InitializeFormulaFieldStatics();
                    // The new formula becomes the parser for the nested content and is remembered,
                    // so the following Reference tag can adopt it.
                    pendingFormula = new FormulaField(Renderer);
                    return pendingFormula;
                }
            }
            break;
        }
        case 13:
        {
            // The pending formula is adopted only when the reference resolves to UnknownField. In
            // that case it is appended to the renderer's formula list, and a refresh event with
            // code 0 is raised. The pending formula is cleared either way, so it never carries
            // over to a later reference.
            if (!InCrossTab)
            {
                Field field = Fields.ParseFieldElement(atts, Renderer);
                if (pendingFormula != null)
                {
                    if (field is Fields.UnknownField)
                    {
                        Renderer.formulaFields = (FormulaField[])Fields.AppendField(Renderer.formulaFields, pendingFormula);
                        Renderer.getFields().RaiseRefreshEvent(pendingFormula, 0);
                        field = pendingFormula;
                    }
                    pendingFormula = null;
                }
                // The element is removed as a reference holder of the old field before it is added
                // to the new one, so a field does not keep pointing at an element that no longer
                // uses it.
                if (BoundField != null)
                {
                    BoundField.removeReferenceHolder(this);
                }
                BoundField = field;
                if (BoundField != null)
                {
                    BoundField.addReferenceHolder(this);
                }
            }
            break;
        }
        case 14:
        {
            try
            {
                // The formula text is "0" only while BindFormula runs with token 3 and is set to
                // empty text afterward. Any exception while building the formula makes the tag
                // return no parser.
                FormulaField.InitializeFormulaFieldStatics();
                FormulaField formula = new FormulaField(Renderer);
                formula.setFormulaType(3);
                formula.SetFormulaText("0");
                BindFormula(formula, 3, "");
                formula.SetFormulaText("");
                return formula;
            }
            catch (System.Exception)
            {
                return null;
            }
        }
        }
        return null;
    }
    
    /// <summary>
    /// Guarantees that BoundField is non-null once any element ends, by falling back to an
    /// UnknownField instance.
    /// </summary>
    public override void parseEndElement(cytanor.report.parser.XMLTag group, string tag, java.util.Map parserMap)
    {
        if (BoundField == null)
        {
            BoundField = new Fields.UnknownField();
        }
        base.parseEndElement(group, tag, parserMap);
    }
    
    /// <summary>
    /// Text content between tags carries nothing for this element and is ignored.
    /// </summary>
    public override void parseText(string text, java.util.Map parserMap)
    {
    }
    
    internal override void WriteElementXml(java.io.PrintWriter pw, int i)
    {
        string indent = BaseUtils.getIndent(i);
        // Child tags are written one indent level deeper than the opening Element tag.
        i = i + 1;
        pw.print(indent + "<" + "Element" + XmlHelper.FormatAttribute("type", getTypeAsString()) + BuildPositionProperties() + ">\n");
        // Inside a cross-tab the field is always written inline, just as parseElement reads it
        // back for GroupNameField.
        if (BoundField != null && InCrossTab)
        {
            BoundField.IsCompact = true;
        }
        // During copy, a bound formula field writes its own definition ahead of the properties, so
        // the formula itself travels with the copy.
        if (copying && BoundField is FormulaField)
        {
            BoundField.WriteXml(pw, i);
        }
        WriteCommonProperties(pw, i, Element.DefaultProperties);
        WriteBorderProperties(pw, i, Element.DefaultProperties);
        WriteXml(pw, i);
        WriteValueFormulas(pw, i);
        WriteHyperlinkProperties(pw, i);
        TextPropertiesCodec.WriteTextProperties(this, pw, i);
        // A field that is not compact is written as a "field" property reference. A compact field
        // is written inline with its own XML, so each bound field takes exactly one of the two
        // forms.
        if (BoundField != null && !BoundField.IsCompact)
        {
            java.lang.StringBuilder fieldXml = new java.lang.StringBuilder();
            XmlHelper.AppendProperty(fieldXml, i, BoundField, "field");
            pw.print(fieldXml);
        }
        if (BoundField != null && BoundField.IsCompact)
        {
            BoundField.WriteXml(pw, i);
        }
        pw.print(indent + "<" + "/" + "Element" + ">\n");
    }
    
    /// <summary>
    /// The element reports no child components.
    /// </summary>
    public override java.util.List getSubComponents()
    {
        return null;
    }
    
    /// <summary>
    /// Makes sure AbstractValueElement's statics are initialized before this type is first used.
    /// </summary>
    static FieldElement()
    {
        AbstractValueElement.InitializeValueElementStatics();
    }
    
    /// <summary>
    /// Deserialization constructor. The three NonSerialized fields come back at their defaults:
    /// null, false and null.
    /// </summary>
    protected FieldElement(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
    {
    }
    
    /// <summary>
    /// Converts parser enum constants into the fixed case numbers used by the switches above. Any
    /// constant left unmapped keeps slot 0, which matches no case.
    /// </summary>
    internal class SwitchMaps : java.lang.Object
    {
        internal static int[] ElementKindMap;
        
        internal static int[] XmlTagMap;
        
        public static void EnsureMapsInitialized() {}
        
        static SwitchMaps()
        {
            XmlTagMap = new int[cytanor.report.parser.XMLTag.values().Length];
            // A NoSuchFieldError for a missing constant is swallowed, so its slot stays 0 and its
            // tag is skipped rather than failing type initialization.
            try { XmlTagMap[cytanor.report.parser.XMLTag.CommonProperties.ordinal()] = 1; } catch (java.lang.NoSuchFieldError) { }
            try { XmlTagMap[cytanor.report.parser.XMLTag.BorderProperties.ordinal()] = 2; } catch (java.lang.NoSuchFieldError) { }
            try { XmlTagMap[cytanor.report.parser.XMLTag.HyperlinkProperties.ordinal()] = 3; } catch (java.lang.NoSuchFieldError) { }
            try { XmlTagMap[cytanor.report.parser.XMLTag.FontProperties.ordinal()] = 4; } catch (java.lang.NoSuchFieldError) { }
            try { XmlTagMap[cytanor.report.parser.XMLTag.eul.ordinal()] = 5; } catch (java.lang.NoSuchFieldError) { }
            try { XmlTagMap[cytanor.report.parser.XMLTag.eum.ordinal()] = 6; } catch (java.lang.NoSuchFieldError) { }
            try { XmlTagMap[cytanor.report.parser.XMLTag.eun.ordinal()] = 7; } catch (java.lang.NoSuchFieldError) { }
            try { XmlTagMap[cytanor.report.parser.XMLTag.euo.ordinal()] = 8; } catch (java.lang.NoSuchFieldError) { }
            try { XmlTagMap[cytanor.report.parser.XMLTag.euc.ordinal()] = 9; } catch (java.lang.NoSuchFieldError) { }
            try { XmlTagMap[cytanor.report.parser.XMLTag.TextProperties.ordinal()] = 10; } catch (java.lang.NoSuchFieldError) { }
            try { XmlTagMap[cytanor.report.parser.XMLTag.eup.ordinal()] = 11; } catch (java.lang.NoSuchFieldError) { }
            try { XmlTagMap[cytanor.report.parser.XMLTag.Field.ordinal()] = 12; } catch (java.lang.NoSuchFieldError) { }
            try { XmlTagMap[cytanor.report.parser.XMLTag.Reference.ordinal()] = 13; } catch (java.lang.NoSuchFieldError) { }
            try { XmlTagMap[cytanor.report.parser.XMLTag.PropertyFormula.ordinal()] = 14; } catch (java.lang.NoSuchFieldError) { }
            // Only the text interpretation and base URL options get cases. Every other option maps
            // to 0 and is ignored by ApplyStringProperty.
            ElementKindMap = new int[Element.ElementOption.values().Length];
            try { ElementKindMap[Element.ElementOption.TextInterpretationInstance.ordinal()] = 1; } catch (java.lang.NoSuchFieldError) { }
            try { ElementKindMap[Element.ElementOption.BaseUrlInstance.ordinal()] = 2; } catch (java.lang.NoSuchFieldError) { }
        }
    }
}
}
