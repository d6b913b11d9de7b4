/*
 * Represents a report text element that holds an ordered array of paragraphs, along with glyph
 * orientation and text rotation values and an optional formula for each. Adding or removing a
 * paragraph builds a new array and copies the old entries into it. Horizontal alignment is pushed
 * down to each paragraph and read back as their shared value. XML output writes a Text element,
 * then its common, border, hyperlink and text properties, then each paragraph. XML parsing routes
 * property groups through a tag-ordinal map, and reference setup and reset pass from the element
 * down to its paragraphs.
 */
using cytanor.report.parser;
using java.io;
using java.util;
using System;
using System.Runtime.Serialization;

namespace cytanor.report
{
    [Serializable]
    public class Text : Element, BorderProperties, HyperlinkProperties, ReferenceHolder, TextProperties
    {
        /// <summary>
        /// Runs the base static initialization the first time the Text type is touched.
        /// </summary>
        static Text()
        {
            Element.InitializeStatics();
        }

        public static void InitializeStatics6()
        {
        }

        /// <summary>
        /// Appends by inserting at the current count, so with 3 paragraphs the new one goes to
        /// index 3.
        /// </summary>
        public virtual Paragraph addParagraph()
            => insertParagraph(getParagraphCount());

        /// <summary>
        /// A null array counts as zero paragraphs, the same as the empty array left by
        /// removeAllParagraphs.
        /// </summary>
        public virtual int getParagraphCount()
        {
            if (this.paragraphs == null)
            {
                return 0;
            }
            return this.paragraphs.Length;
        }

        /// <summary>
        /// The rotation is stored only after ValidateTextRotation returns.
        /// </summary>
        public virtual void setTextRotation(int rotation)
        {
            TextPropertiesCodec.ValidateTextRotation(rotation);
            this.textRotation = rotation;
        }

        /// <summary>
        /// textRotation is not set here, so it keeps the int default of 0.
        /// </summary>
        internal Text(ReportRendererBase renderer, Section parentSection)
            : base(Element.TEXT, renderer, parentSection)
        {
            this.glyphOrientation = 0;
            this.glyphOrientationFormula = null;
            this.textRotationFormula = null;
        }

        /// <summary>
        /// The index is not checked here, so an index out of range or a null array fails on the
        /// array access.
        /// </summary>
        public virtual Paragraph getParagraph(int idx)
        {
            return this.paragraphs[idx];
        }

        /// <summary>
        /// The count is read once before the loop, and each paragraph receives the same
        /// replacePrompts value.
        /// </summary>
        internal virtual void normalize(bool replacePrompts)
        {
            int flag = replacePrompts ? 1 : 0;
            int paragraphCount = getParagraphCount();
            int i = 0;
            while (true)
            {
                if (i >= paragraphCount)
                {
                    break;
                }
                getParagraph(i).normalize(flag != 0);
                i++;
            }
        }

        public virtual void setGlyphOrientation(int orientation)
        {
            TextPropertiesCodec.ValidateGlyphOrientation(orientation);
            this.glyphOrientation = orientation;
        }

        public virtual int getTextRotation()
        {
            return this.textRotation;
        }

        /// <summary>
        /// Child content is written one level deeper than the opening and closing tags. The count
        /// attribute is 0 when no array exists.
        /// </summary>
        internal override void WriteElementXml(PrintWriter pw, int i)
        {
            string indent = BaseUtils.getIndent(i);
            i++;
            pw.print(new java.lang.StringBuilder().append(indent).append("<").append("Element").append(XmlHelper.FormatAttribute("type", "Text")).append(XmlHelper.FormatAttribute("count", this.paragraphs != null ? XmlHelper.IntToString(this.paragraphs.Length) : XmlHelper.IntToString(0))).append(BuildPositionProperties()).append(">\n").toString());
            WriteCommonProperties(pw, i, Element.DefaultProperties);
            WriteBorderProperties(pw, i, Element.DefaultProperties);
            WriteHyperlinkProperties(pw, i);
            TextPropertiesCodec.WriteTextProperties(this, pw, i);
            if (this.paragraphs != null)
            {
                int len = this.paragraphs.Length;
                int j = 0;
                while (true)
                {
                    if (j >= len)
                    {
                        break;
                    }
                    this.paragraphs[j].WriteElementXml(pw, i);
                    j++;
                }
            }
            pw.print(new java.lang.StringBuilder().append(indent).append("<").append("/").append("Element").append(">\n").toString());
        }

        /// <summary>
        /// Nothing is stored on the Text itself and the base is not called, so with no paragraphs
        /// this has no effect.
        /// </summary>
        public override void setHorAlign(int value)
        {
            if (this.paragraphs != null)
            {
                int len = this.paragraphs.Length;
                int i = 0;
                while (true)
                {
                    if (i >= len)
                    {
                        break;
                    }
                    this.paragraphs[i].setHorAlign(value);
                    i++;
                }
            }
        }

        /// <summary>
        /// The new paragraph gets this element as owner, the same parent section and no font
        /// elements. With a null or empty array, pos is ignored and the paragraph becomes index 0.
        /// Otherwise, for 3 paragraphs and pos 1, entry 0 is copied, entries 1 and 2 move to 2 and
        /// 3, and the new one fills 1. pos must lie from 0 to the count.
        /// </summary>
        public virtual Paragraph insertParagraph(int pos)
        {
            Paragraph para = new Paragraph(this);
            para.ParentSection = this.ParentSection;
            para.Elements = new AbstractFontElement[0];
            if ((this.paragraphs == null) || (this.paragraphs.Length < 1))
            {
                this.paragraphs = new Paragraph[1];
                this.paragraphs[0] = para;
            }
            else
            {
                Paragraph[] newData = new Paragraph[this.paragraphs.Length + 1];
                System.Array.Copy(this.paragraphs, 0, newData, 0, pos);
                System.Array.Copy(this.paragraphs, pos, newData, pos + 1, newData.Length - pos - 1);
                newData[pos] = para;
                this.paragraphs = newData;
            }
            return para;
        }

        /// <summary>
        /// The element's own references are reset first, then those of each paragraph, mirroring
        /// setReferences.
        /// </summary>
        public override void resetReferences()
        {
            base.resetReferences();
            if (this.paragraphs != null && this.paragraphs.Length > 0)
            {
                int len = this.paragraphs.Length;
                int i = 0;
                while (true)
                {
                    if (i >= len)
                    {
                        break;
                    }
                    this.paragraphs[i].resetReferences();
                    i++;
                }
            }
        }

        /// <summary>
        /// The previous formula is detached before the new one is bound. Token 1110 is the one
        /// StoreFormulaField routes here.
        /// </summary>
        public virtual void setGlyphOrientationFormula(FormulaField formula)
        {
            FormulaField.ResetAndDetach(glyphOrientationFormula);
            glyphOrientationFormula = BindFormula(formula, 1110, "glyph orientation");
        }

        public override void setReferences()
        {
            base.setReferences();
            if (this.paragraphs != null && this.paragraphs.Length > 0)
            {
                int len = this.paragraphs.Length;
                int i = 0;
                while (true)
                {
                    if (i >= len)
                    {
                        break;
                    }
                    this.paragraphs[i].setReferences();
                    i++;
                }
            }
        }

        /// <summary>
        /// Detaches the old formula, then binds the new one under token 1009, the token
        /// StoreFormulaField routes here.
        /// </summary>
        public virtual void setTextRotationFormula(FormulaField formula)
        {
            FormulaField.ResetAndDetach(textRotationFormula);
            textRotationFormula = BindFormula(formula, 1009, "text rotation");
        }

        /// <summary>
        /// The removed paragraph's references are reset before it leaves the array. For 4
        /// paragraphs and idx 1, entry 0 is kept and entries 2 and 3 shift to 1 and 2. A null or
        /// empty array throws, and the message includes the current count.
        /// </summary>
        public virtual void removeParagraph(int idx)
        {
            if (this.paragraphs != null && this.paragraphs.Length > 0)
            {
                this.paragraphs[idx].resetReferences();
                Paragraph[] newData = new Paragraph[this.paragraphs.Length - 1];
                System.Array.Copy(this.paragraphs, 0, newData, 0, idx);
                System.Array.Copy(this.paragraphs, idx + 1, newData, idx, newData.Length - idx);
                this.paragraphs = newData;
            }
            else
            {
                throw new java.lang.IndexOutOfBoundsException(new java.lang.StringBuilder().append("remove Paragraph with Index ").append(idx).append(" from ").append(getParagraphCount()).append("is impossible").toString());
            }
        }

        /// <summary>
        /// Resetting before clearing detaches every paragraph. setReferences afterwards can only
        /// restore the element's own references, since no paragraphs remain.
        /// </summary>
        public virtual void removeAllParagraphs()
        {
            resetReferences();
            this.paragraphs = new Paragraph[0];
            setReferences();
        }

        /// <summary>
        /// Formulas are dispatched by property token: 1009 goes to text rotation, 1110 to glyph
        /// orientation, and any other token to the base.
        /// </summary>
        internal override void StoreFormulaField(FormulaField ff)
        {
            int fft = ff.propertyToken;
            switch (fft)
            {
                case 1009:
                    setTextRotationFormula(ff);
                    break;
                case 1110:
                    setGlyphOrientationFormula(ff);
                    break;
                default:
                    base.StoreFormulaField(ff);
                    break;
            }
        }

        /// <summary>
        /// Returns the alignment only when all paragraphs agree. For alignments 2,2,2 it returns 2,
        /// and for 2,1 it returns 0. No paragraphs also gives 0.
        /// </summary>
        public override int getHorAlign()
        {
            if (this.paragraphs == null || this.paragraphs.Length == 0)
            {
                return 0;
            }
            int firstAlign = this.paragraphs[0].getHorAlign();
            int len = this.paragraphs.Length;
            int i = 1;
            while (true)
            {
                if (i >= len)
                {
                    break;
                }
                if (this.paragraphs[i].getHorAlign() != firstAlign)
                {
                    return 0;
                }
                i++;
            }
            return firstAlign;
        }

        /// <summary>
        /// Mapped groups 1 to 3 (common, border, hyperlink) are handled by the base. Group 4 parses
        /// text properties here, except PropertyFormula tags, which go to the base. Returning null
        /// yields no child parser.
        /// </summary>
        public override NodeParser parseElement(XMLTag group, string tag, org.xml.sax.Attributes atts, Map parserMap)
        {
            NodeParser obj2;
            if (group != null)
            {
                switch (XmlTagSwitchMap.ordinalMap[group.ordinal()])
                {
                    case 1:
                    case 2:
                    case 3:
                        obj2 = base.parseElement(group, tag, atts, parserMap);
                        return obj2;
                    case 4:
                        if (tag.Equals(XMLTag.PropertyFormula.name()))
                        {
                            return base.parseElement(group, tag, atts, parserMap);
                        }
                        TextPropertiesCodec.ParseTextProperty(this, tag, atts);
                        return null;
                }
            }
            // With no group, or a group the map leaves at 0, only an Element tag is passed to the
            // base.
            XMLTag valueOf = XMLTag.getValueOf(tag);
            if (valueOf == XMLTag.Element)
            {
                return base.parseElement(group, tag, atts, parserMap);
            }
            return null;
        }

        /// <summary>
        /// Character content of a Text element is ignored.
        /// </summary>
        public override void parseText(string text, Map parserMap)
        {
        }

        public virtual int getGlyphOrientation()
        {
            return this.glyphOrientation;
        }

        public virtual FormulaField getGlyphOrientationFormula()
        {
            return this.glyphOrientationFormula;
        }

        public virtual FormulaField getTextRotationFormula()
        {
            return this.textRotationFormula;
        }

        public override List getSubComponents()
        {
            // The returned list is backed by the current array. It reflects later in-place changes
            // but not a later replacement of the array. A null array gives an empty list.
            return Arrays.asList(this.paragraphs != null ? this.paragraphs : new object[0]);
        }

        /// <summary>
        /// Serialization constructor that only restores base state.
        /// </summary>
        protected Text(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// The array is null until the first insert and is replaced rather than resized on each
        /// change.
        /// </summary>
        internal Paragraph[] paragraphs;

        /// <summary>
        /// Set through setGlyphOrientation, which validates before storing.
        /// </summary>
        private int glyphOrientation;

        /// <summary>
        /// Set through setTextRotation, which validates before storing.
        /// </summary>
        private int textRotation;

        /// <summary>
        /// Bound under token 1110, and detached when it is replaced.
        /// </summary>
        private FormulaField glyphOrientationFormula;

        /// <summary>
        /// Bound under token 1009, and detached when it is replaced.
        /// </summary>
        private FormulaField textRotationFormula;

        /// <summary>
        /// Maps XMLTag ordinals to the case numbers 1 to 4 used in parseElement. Every other
        /// ordinal maps to 0 and falls to the default handling.
        /// </summary>
        internal class XmlTagSwitchMap : java.lang.Object
        {
            internal static int[] ordinalMap;

            public static void InitializeMappings()
            {
            }

            static XmlTagSwitchMap()
            {
                // The array is sized to all XMLTag values so that any ordinal indexes it. An entry
                // whose assignment raises NoSuchFieldError stays 0.
                ordinalMap = new int[XMLTag.values().Length];
                try
                {
                    ordinalMap[XMLTag.CommonProperties.ordinal()] = 1;
                }
                catch (java.lang.NoSuchFieldError)
                {
                }
                try
                {
                    ordinalMap[XMLTag.BorderProperties.ordinal()] = 2;
                }
                catch (java.lang.NoSuchFieldError)
                {
                }
                try
                {
                    ordinalMap[XMLTag.HyperlinkProperties.ordinal()] = 3;
                }
                catch (java.lang.NoSuchFieldError)
                {
                }
                try
                {
                    ordinalMap[XMLTag.TextProperties.ordinal()] = 4;
                }
                catch (java.lang.NoSuchFieldError)
                {
                }
            }
        }
    }
}
