/*
 * Models one paragraph of a report text: an ordered array of text and field parts, plus indent and
 * line-spacing settings that can each also hold a formula. Parts are added through the add and
 * insert methods, which all go through InsertPart, and removed through removePart. Every change
 * builds a new Elements array rather than editing the old one in place. normalize prunes and
 * merges text parts, and can first turn prompt fields into plain text through ReplacePrompts.
 * moveParts shifts a run of parts within one paragraph or into another. The XML overrides write
 * the paragraph out and rebuild its parts while parsing, sending property tokens to the matching
 * setters.
 */
using System.Runtime.Serialization;

using IKVM.Attributes;
using IKVM.Runtime;

using cytanor.font.layout;
using cytanor.report.list;
using cytanor.report.parser;
using cytanor.report.renderer;

using java.io;
using java.lang;
using java.util;

using org.xml.sax;

namespace cytanor.report
{
    [System.Serializable]
    [Implements(new string[] { "cytanor.report.ParagraphProperties" })]
    public class Paragraph : Element, ParagraphProperties
    {
        public static void ResetStaticFields()
        {
        }
        // Deserialization constructor; it restores nothing itself and leaves that to the base
        // constructor.
        [HideFromJava]
        protected Paragraph(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        // Ordered parts of the paragraph, each a TextPart or a FieldPart. It is null before the
        // first insert and can become an empty array after parts are removed or moved away;
        // getPartCount treats both cases as zero.
        internal AbstractFontElement[] Elements;

        // Owning Text. indexOf searches its paragraphs array to tell whether this paragraph is
        // attached, and insertFieldPart locks it.
        internal Text OwnerText;

        private ArrayList childList;

        private int leftIndent;

        private int firstLineIndent;

        private int rightIndent;

        // Absolute line spacing, with Integer.MIN_VALUE meaning unset. It is set in turn with
        // lineSpacingRel, so at most one of the two is in force.
        private int lineSpacingAbs;

        // Relative line spacing factor, 1.0 by default. It holds double.MinValue as a marker while
        // an absolute spacing is set.
        private double lineSpacingRel;

        // Formula counterparts of the plain properties, stored on their own; the setters of the
        // plain values never read or clear them.
        private FormulaField firstLineIndentFormula;

        private FormulaField leftIndentFormula;

        private FormulaField lineSpacingAbsoluteFormula;

        private FormulaField lineSpacingRelativeFormula;

        private FormulaField rightIndentFormula;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static TypedValueMap defaultValues;
        // Appends a text part by inserting it at position getPartCount(), which is one past the
        // last part.
        public virtual TextPart addTextPart(string newText)
        {
            return insertTextPart(getPartCount(), newText);
        }

        public virtual int getPartCount()
        {
            if (Elements == null)
            {
                return 0;
            }
            return Elements.Length;
        }

        // No bounds or null check here: idx must lie in 0 to getPartCount() - 1, or the array
        // access throws.
        public virtual Element getPart(int idx)
        {
            return Elements[idx];
        }

        internal Paragraph(Text parent)
            : base(Element.PARAGRAPH, parent.Renderer)
        {
            childList = null;
            // MIN_VALUE marks absolute spacing as unset, so the paragraph starts with relative
            // spacing of 1.0.
            lineSpacingAbs = Integer.MIN_VALUE;
            lineSpacingRel = 1.0d;
            OwnerText = parent;
        }

        public virtual void setFirstLineIndent(int newValue)
        {
            ParagraphPropertiesCodec.ValidateFirstLineIndent(newValue);
            firstLineIndent = newValue;
        }

        public virtual void setLeftIndent(int newLeftIndent)
        {
            ParagraphPropertiesCodec.ValidateLeftIndent(newLeftIndent);
            leftIndent = newLeftIndent;
        }

        // Absolute and relative spacing are kept mutually exclusive. Passing Integer.MIN_VALUE
        // clears absolute spacing and restores relative spacing to 1.0. Any other value makes
        // relative spacing the double.MinValue marker, so a caller reading both can tell which one
        // applies.
        public virtual void setLineSpacingAbsolute(int lineSpacingAbsolute)
        {
            ParagraphPropertiesCodec.ValidateLineSpacingAbsolute(lineSpacingAbsolute);
            lineSpacingAbs = lineSpacingAbsolute;
            if (lineSpacingAbsolute == Integer.MIN_VALUE)
            {
                lineSpacingRel = 1.0d;
                return;
            }
            lineSpacingRel = double.MinValue;
        }

        // The reverse of setLineSpacingAbsolute: the relative value is stored and absolute spacing
        // is cleared to MIN_VALUE. Passing the double.MinValue marker itself (tested with a 0.001
        // tolerance) stores the default 1.0 instead. For example, 1.5 stores 1.5 and sets absolute
        // spacing to MIN_VALUE.
        public virtual void setLineSpacingRelative(double lineSpacingRelative)
        {
            ParagraphPropertiesCodec.ValidateLineSpacingRelative(lineSpacingRelative);
            if (Math.abs(lineSpacingRelative - double.MinValue) < 0.001d)
            {
                lineSpacingRel = 1.0d;
            }
            else
            {
                lineSpacingRel = lineSpacingRelative;
            }
            lineSpacingAbs = Integer.MIN_VALUE;
        }

        public virtual void setRightIndent(int newRightIndent)
        {
            ParagraphPropertiesCodec.ValidateRightIndent(newRightIndent);
            rightIndent = newRightIndent;
        }

        internal virtual void SetChildList(ArrayList al)
        {
            childList = al;
        }

        // Tidies the parts in one pass. The index only moves forward when nothing changed, so a
        // removal or merge makes the same index be checked again. Trace with three parts of one
        // font, "a", "" and "b": "a" absorbs "", then absorbs "b", leaving a single "ab". A
        // paragraph reduced to one part keeps that part even when its text is empty.
        public virtual void normalize(bool replacePrompts)
        {
            if (replacePrompts)
            {
                ReplacePrompts();
            }
            int i = 0;
            while (i < getPartCount())
            {
                // Parts with type code 59 are the ones this method casts to TextPart.
                if (getPart(i).getType() == 59)
                {
                    string text = ((TextPart)(Object)getPart(i)).getText();
                    // An empty or null text part is dropped only while other parts remain, so the
                    // paragraph is never emptied by this step.
                    if (getPartCount() > 1)
                    {
                        if (text == null || String.instancehelper_equals(text, ""))
                        {
                            removePart(i);
                            continue;
                        }
                    }
                    if (i < getPartCount() - 1 && getPart(i + 1).getType() == 59)
                    {
                        TextPart firstTextPart = (TextPart)(Object)getPart(i);
                        TextPart nextTextPart = (TextPart)(Object)getPart(i + 1);
                        // Merging needs equal fonts and a non-null next text. A null next text is
                        // not merged here; it is removed once the loop reaches it, provided the
                        // paragraph still has more than one part.
                        if (FontFormulas.AreFontsEqual(firstTextPart, nextTextPart) && nextTextPart.getText() != null)
                        {
                            firstTextPart.setText(new StringBuilder().append(firstTextPart.getText()).append(nextTextPart.getText()).toString());
                            removePart(i + 1);
                            continue;
                        }
                    }
                }
                i++;
            }
        }

        public virtual FieldPart addFieldPart(Field newField)
        {
            return insertFieldPart(getPartCount(), newField);
        }

        // A null text becomes an empty string before it is stored as the part's Label. pos must
        // lie in 0 to getPartCount(), as InsertPart requires.
        public virtual TextPart insertTextPart(int pos, string newtext)
        {
            TextPart.InitializeStatics7();
            TextPart textpart = new TextPart(this, Renderer);
            if (newtext == null)
            {
                newtext = "";
            }
            textpart.Label = newtext;
            InsertPart(pos, textpart);
            return textpart;
        }

        // Moves length parts starting at srcPos to destPos in dest. Within one paragraph, destPos
        // counts positions in the array before the move. Across paragraphs, it is an index into
        // dest's current parts, from 0 to dest's part count.
        [ThrowsAttribute(new string[] { "java.lang.IndexOutOfBoundsException", "java.lang.IllegalArgumentException" })]
        public virtual void moveParts(int srcPos, Paragraph dest, int destPos, int length)
        {
            // A zero length, or a start at the end of the array, has nothing to move, so the
            // method returns before any other check.
            if (length == 0 || srcPos == Elements.Length)
            {
                return;
            }
            if (Renderer != dest.Renderer)
            {
                throw new IllegalArgumentException("Paragraphs come from different Engines.");
            }
            if (Elements == null || srcPos < 0 || srcPos > Elements.Length)
            {
                throw new IndexOutOfBoundsException(String.valueOf(srcPos));
            }
            if (srcPos + length > Elements.Length || length < 0)
            {
                throw new IndexOutOfBoundsException(new StringBuilder().append("length: ").append(length).toString());
            }
            if (dest == this)
            {
                // A destPos inside the moved run, or just past it, leaves the order as it is, so
                // nothing is copied. Trace moving forward: parts A B C D E, srcPos 0, length 2,
                // destPos 4. A B is saved, C D shift down to 0, and A B are copied to 4 - 2 = 2,
                // giving C D A B E.
                if (destPos < srcPos || srcPos + length < destPos)
                {
                    AbstractFontElement[] abstractfontelement = new AbstractFontElement[length];
                    ByteCodeHelper.arraycopy(Elements, srcPos, abstractfontelement, 0, length);
                    if (destPos > srcPos)
                    {
                        ByteCodeHelper.arraycopy(Elements, srcPos + length, Elements, srcPos, destPos - srcPos - length);
                        ByteCodeHelper.arraycopy(abstractfontelement, 0, Elements, destPos - length, length);
                    }
                    else
                    {
                        // Moving backward: A B C D E, srcPos 3, length 1, destPos 1. D is saved, B
                        // C shift up by one, and D is written at 1, giving A D B C E.
                        ByteCodeHelper.arraycopy(Elements, destPos, Elements, destPos + length, srcPos - destPos);
                        ByteCodeHelper.arraycopy(abstractfontelement, 0, Elements, destPos, length);
                    }
                }
                return;
            }
            // Across paragraphs, both arrays are rebuilt: the source without the run, and dest
            // with the run placed at destPos between its old parts.
            int j = dest.Elements != null ? dest.Elements.Length
                : 0;
            AbstractFontElement[] removeComments = new AbstractFontElement[Elements.Length - length];
            AbstractFontElement[] copyCell = new AbstractFontElement[j + length];
            ByteCodeHelper.arraycopy(Elements, 0, removeComments, 0, srcPos);
            ByteCodeHelper.arraycopy(Elements, srcPos + length, removeComments, srcPos, removeComments.Length - srcPos);
            ByteCodeHelper.arraycopy(Elements, srcPos, copyCell, destPos, length);
            if (j > 0)
            {
                ByteCodeHelper.arraycopy(dest.Elements, 0, copyCell, 0, destPos);
                ByteCodeHelper.arraycopy(dest.Elements, destPos, copyCell, destPos + length, j - destPos);
            }
            // Attachment is read before the arrays are swapped, since indexOf only looks at
            // OwnerText's paragraph list. It is used below to decide whether field references must
            // be set or reset.
            bool flag = dest.indexOf() >= 0;
            bool flag1 = indexOf() >= 0;
            Elements = removeComments;
            dest.Elements = copyCell;
            AbstractFontElement[] copyRow = copyCell;
            int i = copyRow.Length;
            // The loop visits every part now in dest, not only the moved ones. Each part gets dest
            // as its paragraph and dest's section. A FieldPart gets setReferences when it moves
            // from a detached paragraph to an attached one, and resetReferences when it moves the
            // other way.
            for (int k = 0; k < i; k++)
            {
                AbstractFontElement abstractfontelement1 = copyRow[k];
                if (abstractfontelement1 is TextPart)
                {
                    TextPart textpart = (TextPart)(Object)abstractfontelement1;
                    textpart.parentParagraph = dest;
                    textpart.ParentSection = dest.ParentSection;
                    continue;
                }
                FieldPart fieldpart = (FieldPart)(Object)abstractfontelement1;
                fieldpart.OwnerParagraph = dest;
                fieldpart.ParentSection = dest.ParentSection;
                if (!flag1 && flag)
                {
                    fieldpart.setReferences();
                }
                if (flag1 && !flag)
                {
                    fieldpart.resetReferences();
                }
            }

        }

        // Field references are reset before the part leaves the array. The refresh notice is sent
        // only after Elements holds the shorter array, so anything it triggers no longer sees the
        // removed field.
        public virtual void removePart(int idx)
        {
            if (Elements == null || idx < 0 || idx >= Elements.Length)
            {
                throw new IndexOutOfBoundsException(String.valueOf(idx));
            }
            AbstractFontElement part = Elements[idx];
            if (part is FieldPart)
            {
                FieldPart fp = (FieldPart)(Object)part;
                fp.resetReferences();
            }
            AbstractFontElement[] tmp = new AbstractFontElement[Elements.Length - 1];
            ByteCodeHelper.arraycopy(Elements, 0, tmp, 0, idx);
            ByteCodeHelper.arraycopy(Elements, idx + 1, tmp, idx, tmp.Length - idx);
            Elements = tmp;
            if (part is FieldPart)
            {
                Fields.NotifyRefreshSafely(Renderer, ((FieldPart)(Object)part).getField(), 2);
            }
        }

        // Writes an opening Element tag with type and count attributes, then the common and string
        // properties and the label, each part one level deeper, and finally the closing tag. A
        // part that is neither a TextPart nor a FieldPart is not written.
        internal override void WriteElementXml(PrintWriter pw, int i)
        {
            string s = BaseUtils.getIndent(i);
            i++;
            pw.print(new StringBuilder().append(s).append("<").append("Element").append(XmlHelper.FormatAttribute("type", getTypeAsString())).append(XmlHelper.FormatAttribute("count", Elements != null ? XmlHelper.IntToString(Elements.Length) : XmlHelper.IntToString(0))).append(">\n").toString());
            WriteCommonProperties(pw, i, DefaultProperties);
            WriteStringProperties(pw, i);
            if (Label != null)
            {
                // The label is printed at the paragraph's own indent s, not at the deeper level i
                // used for the parts.
                pw.print(new StringBuilder().append(s).append(XmlHelper.FormatTextElement(Label)).append("\n").toString());
            }
            if (Elements != null)
            {
                for (int j = 0; j < Elements.Length; j++)
                {
                    if (Elements[j] is TextPart)
                    {
                        ((TextPart)(Object)Elements[j]).WriteElementXml(pw, i);
                        continue;
                    }
                    if (Elements[j] is FieldPart)
                    {
                        ((FieldPart)(Object)Elements[j]).WriteXml(pw, i);
                    }
                }

            }
            pw.print(new StringBuilder().append(s).append("<").append("/").append("Element").append(">\n").toString());
        }

        // Resets references on the base element first, then on every part. setReferences below
        // keeps the same order.
        public override void resetReferences()
        {
            base.resetReferences();
            if (Elements != null && Elements.Length > 0)
            {
                for (int i = 0; i < Elements.Length; i++)
                {
                    Elements[i].resetReferences();
                }

            }
        }

        public override void setReferences()
        {
            base.setReferences();
            if (Elements != null && Elements.Length > 0)
            {
                for (int i = 0; i < Elements.Length; i++)
                {
                    (Elements[i]).setReferences();
                }

            }
        }

        internal ArrayList GetChildList()
        {
            return childList;
        }

        // Inserts afe at index i by copying into an array one longer. On a null or empty array the
        // index is ignored and afe becomes the only part. Otherwise i must be between 0 and the
        // current length, or arraycopy throws.
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private void InsertPart(int i, AbstractFontElement afe)
        {
            if (Elements == null || Elements.Length < 1)
            {
                Elements = new AbstractFontElement[1] { afe
                    };
                return;
            }
            AbstractFontElement[] copyspdt = new AbstractFontElement[Elements.Length + 1];
            ByteCodeHelper.arraycopy(Elements, 0, copyspdt, 0, i);
            ByteCodeHelper.arraycopy(Elements, i, copyspdt, i + 1, Elements.Length - i);
            copyspdt[i] = afe;
            Elements = copyspdt;
        }

        // Returns this paragraph's position among OwnerText's paragraphs, matched by reference, or
        // -1 when there is no owner or this paragraph is not in the list. moveParts treats -1 as
        // detached.
        public override int indexOf()
        {
            if (OwnerText == null)
            {
                return -1;
            }
            if (OwnerText.paragraphs == null)
            {
                return -1;
            }
            for (int i = 0; i < OwnerText.paragraphs.Length; i++)
            {
                if (OwnerText.paragraphs[i] == this)
                {
                    return i;
                }
            }

            return -1;
        }

        // Marks both this paragraph and its owning Text as locked before inserting, then sends a
        // refresh notice for the new field.
        public virtual FieldPart insertFieldPart(int pos, Field newfield)
        {
            FieldPart.InitStatics();
            FieldPart xrfp = new FieldPart(this, Renderer);
            xrfp.setField(newfield);
            IsLocked = true;
            OwnerText.IsLocked = true;
            InsertPart(pos, xrfp);
            Fields.NotifyRefreshSafely(Renderer, newfield, 2);
            return xrfp;
        }

        // Replaces every FieldPart whose field is a PromptField with a TextPart holding the
        // prompt's resolved value. The removal and the insert happen at the same index, so the
        // part count stays the same and the loop index stays valid. Type code 60 is the one this
        // method casts to FieldPart.
        private void ReplacePrompts()
        {
            for (int i = 0; i < getPartCount(); i++)
            {
                if (getPart(i).getType() != 60)
                {
                    continue;
                }
                FieldPart fp = (FieldPart)(Object)getPart(i);
                Field field = fp.getField();
                if (!(field is PromptField))
                {
                    continue;
                }
                string newText = ElementUtil.ResolveValue(fp, Renderer, ((PromptField)(Object)field).getValue());
                removePart(i);
                TextPart tp = insertTextPart(i, newText);
                // When the field part has a layout, that layout is copied as a whole. Otherwise
                // each font property and its formula is copied one by one, so the text looks the
                // same as the prompt did.
                FontLayout zb = fp.GetLayout();
                if (zb != null)
                {
                    tp.SetLayout(zb);
                    continue;
                }
                tp.setBold(fp.isBold());
                tp.setFontColor(fp.getFontColor());
                tp.setFontColorFormula(fp.getFontColorFormula());
                tp.setFontName(fp.getFontName());
                tp.setFontNameFormula(fp.getFontNameFormula());
                tp.setFontSizeFormula(fp.getFontSizeFormula());
                tp.setFontSizeTwips(fp.getFontSizeTwips());
                tp.setFontStyle(fp.getFontStyle());
                tp.setFontStyleFormula(fp.getFontStyleFormula());
                tp.setItalic(fp.isItalic());
                tp.setStrikeout(fp.isStrikeout());
                tp.setStrikeoutFormula(fp.getStrikeoutFormula());
                tp.setUnderline(fp.isUnderline());
                tp.setUnderlineFormula(fp.getUnderlineFormula());
            }
        }

        public virtual void setFirstLineIndentFormula(FormulaField formula)
        {
            firstLineIndentFormula = formula;
        }

        public virtual void setLeftIndentFormula(FormulaField formula)
        {
            leftIndentFormula = formula;
        }

        public virtual void setLineSpacingAbsoluteFormula(FormulaField formula)
        {
            lineSpacingAbsoluteFormula = formula;
        }

        public virtual void setLineSpacingRelativeFormula(FormulaField formula)
        {
            lineSpacingRelativeFormula = formula;
        }

        public virtual void setRightIndentFormula(FormulaField formula)
        {
            rightIndentFormula = formula;
        }

        public virtual Text getText()
        {
            return OwnerText;
        }

        // Adds this paragraph's index, -1 when detached, and the owning Text's description to the
        // base text.
        public override string paramString()
        {
            return new StringBuilder().append(base.paramString()).append("\n@ index ").append(String.valueOf(indexOf())).append(" of ").append(OwnerText.paramString()).toString();
        }

        internal override void AppendStringProperties(StringBuilder sb, int i)
        {
            ParagraphPropertiesCodec.WriteParagraphAttributes(this, sb, i);
        }

        public virtual int getFirstLineIndent()
        {
            return firstLineIndent;
        }

        public virtual int getLeftIndent()
        {
            return leftIndent;
        }

        public virtual int getRightIndent()
        {
            return rightIndent;
        }

        public virtual int getLineSpacingAbsolute()
        {
            return lineSpacingAbs;
        }

        public virtual double getLineSpacingRelative()
        {
            return lineSpacingRel;
        }

        // Parses the string for the matching token and passes it to the validating setter, so a
        // malformed number throws from Integer.parseInt or Double.parseDouble. Tokens 121212 and
        // 121213 route to relative and absolute spacing. The base handler is called for every
        // token, including those handled here.
        internal override void ApplyTextStyleProperty(int i, string str)
        {
            int j = i;
            if (j == 1062)
            {
                setFirstLineIndent(Integer.parseInt(str));
            }
            else
            {
                if (j == 1063)
                {
                    setLeftIndent(Integer.parseInt(str));
                }
                else
                {
                    if (j == 1064)
                    {
                        setRightIndent(Integer.parseInt(str));
                    }
                    else
                    {
                        if (j == 121212)
                        {
                            setLineSpacingRelative(Double.parseDouble(str));
                        }
                        else
                        {
                            if (j == 121213)
                            {
                                setLineSpacingAbsolute(Integer.parseInt(str));
                            }
                        }
                    }
                }
            }
            base.ApplyTextStyleProperty(i, str);
        }

        // Routes a formula to the slot matching its property token, using the same tokens as
        // ApplyTextStyleProperty. Unlike that method, only unmatched tokens reach the base class.
        internal override void StoreFormulaField(FormulaField ff)
        {
            int j = ff.propertyToken;
            if (j == 1062)
            {
                setFirstLineIndentFormula(ff);
            }
            else
            {
                if (j == 1063)
                {
                    setLeftIndentFormula(ff);
                }
                else
                {
                    if (j == 1064)
                    {
                        setRightIndentFormula(ff);
                    }
                    else
                    {
                        if (j == 121213)
                        {
                            setLineSpacingAbsoluteFormula(ff);
                        }
                        else
                        {
                            if (j == 121212)
                            {
                                setLineSpacingRelativeFormula(ff);
                            }
                            else
                            {
                                base.StoreFormulaField(ff);
                            }
                        }
                    }
                }
            }
        }

        public virtual FormulaField getFirstLineIndentFormula()
        {
            return firstLineIndentFormula;
        }

        public virtual FormulaField getLeftIndentFormula()
        {
            return leftIndentFormula;
        }

        public virtual FormulaField getLineSpacingAbsoluteFormula()
        {
            return lineSpacingAbsoluteFormula;
        }

        public virtual FormulaField getLineSpacingRelativeFormula()
        {
            return lineSpacingRelativeFormula;
        }

        public virtual FormulaField getRightIndentFormula()
        {
            return rightIndentFormula;
        }

        [Signature("(Lcom/solrivik/report/parser/XMLTag;Ljava/lang/String;Lorg/xml/sax/Attributes;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)Lcom/solrivik/report/parser/NodeParser;")]
        [ThrowsAttribute(new string[] { "cytanor.report.parser.FatalParserException" })]
        public override NodeParser parseElement(XMLTag group, string tag, Attributes atts, Map parserMap)
        {
            // The group's ordinal is mapped through XmlTagOrdinalMap. The three property groups
            // mapped to 1 to 3 go to the base parser. Group 4 (eup) sets one paragraph attribute
            // from the tag name and its value attribute, and returns null because it has no
            // children. Groups that are not mapped fall through to the tag check.
            if (group != null)
            {
                switch (XmlTagOrdinalMap.OrdinalMap[group.ordinal()])
                {
                default: break;
                case 1:
                case 2:
                case 3:
                    return base.parseElement(group, tag, atts, parserMap);
                case 4:
                    ParagraphPropertiesCodec.SetParagraphAttribute(this, tag, atts.getValue("value"));
                    return null;
                }
            }
            // An Element tag of type TextPart or FieldPart appends a new empty part and returns
            // it, so the parser fills in that part's content. Other tags or types return null.
            if (String.instancehelper_equals(tag, "Element"))
            {
                string attType = atts.getValue("type");
                if (attType != null)
                {
                    if (String.instancehelper_equals(attType, "TextPart"))
                    {
                        TextPart.InitializeStatics7();
                        TextPart textpart = new TextPart(this, Renderer);
                        textpart.setText("");
                        InsertPart(getPartCount(), textpart);
                        return textpart;
                    }
                    if (String.instancehelper_equals(attType, "FieldPart"))
                    {
                        FieldPart.InitStatics();
                        FieldPart fieldpart = new FieldPart(this, Renderer);
                        fieldpart.ResetFontCache();
                        InsertPart(getPartCount(), fieldpart);
                        return fieldpart;
                    }
                }
            }
            return null;
        }

        [Signature("(Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
        public override void parseText(string text, Map parserMap)
        {
        }

        [Signature("()Ljava/util/List<+Lcom/solrivik/report/ReportComponent;>;")]
        public override List getSubComponents()
        {
            // The parts are returned as a list view of the Elements array.
            return Arrays.asList((java.lang.Object[])Elements);
        }

        // Maps each XMLTag ordinal to a small case number for the switch in parseElement. Slots
        // not assigned stay 0 and reach the default case.
        internal class XmlTagOrdinalMap : java.lang.Object
        {
            public static void ResetOrdinalMap()
            {
            }
            internal static int[] OrdinalMap;

            static XmlTagOrdinalMap()
            {
                // Each assignment is wrapped on its own, so a missing enum constant only leaves
                // its slot at 0 and does not stop the other slots from being filled.
                OrdinalMap = new int[XMLTag.values().Length];
                try
                {
                    OrdinalMap[XMLTag.CommonProperties.ordinal()] = 1;
                }
                catch (NoSuchFieldError)
                {
                }
                try
                {
                    OrdinalMap[XMLTag.BorderProperties.ordinal()] = 2;
                }
                catch (NoSuchFieldError)
                {
                }
                try
                {
                    OrdinalMap[XMLTag.HyperlinkProperties.ordinal()] = 3;
                }
                catch (NoSuchFieldError)
                {
                }
                try
                {
                    OrdinalMap[XMLTag.eup.ordinal()] = 4;
                }
                catch (NoSuchFieldError)
                {
                }
            }
        }
        // Runs Element's static setup before building the default value map.
        static Paragraph()
        {
            Element.InitializeStatics();
            defaultValues = new TypedValueMap();
            defaultValues.put(1003, new Integer(0));
        }
    }
}
