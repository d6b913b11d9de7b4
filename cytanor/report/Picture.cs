/*
 * Picture is a report element that keeps an embedded image under an "embedding N" key in the
 * renderer's encoder map, where N is ImageId. When parsed, the element's Reference tag either
 * loads the bytes through the RFReader in the parser map, or sets copyState to 2 so the next text
 * content is read as hex image data. When written, it emits a Reference naming "N.png" and stores
 * the bytes in the report package, or writes them inline as hex while copy() runs. The copyState
 * field ties these paths together: 1 during copy, 2 while waiting for inline hex, 0 otherwise.
 */
using cytanor.report.encode;
using cytanor.report.parser;
using java.awt;
using java.io;
using org.xml.sax;

namespace cytanor.report
{
    [System.Serializable]
    public class Picture : AbstractPictureElement
    {
        /// <summary>Class initialisation hook its users call before creating instances (as Text.InitializeStatics6).</summary>
        public static void InitializeStatics5()
        {
        }

        internal int ImageId;

        /// <summary>
        /// Passing a formula to setImageLocationFormula detaches the old formula before the new one
        /// is bound.
        /// </summary>
        private FormulaField imageLocationFormula;

        /// <summary>
        /// The field is not serialized, so a deserialized instance starts at 0 and is neither
        /// copying nor awaiting inline hex.
        /// </summary>
        [System.NonSerialized]
        private int copyState = 0;

        internal Picture(ReportRendererBase ren, Section parentSection) : base(Element.PICTURE, ren, parentSection)
        {
        }

        /// <summary>
        /// The element tag comes first, then common, border, picture and hyperlink properties, then
        /// the image itself, and the closing tag last.
        /// </summary>
        internal override void WriteElementXml(PrintWriter pw, int i)
        {
            string indent = BaseUtils.getIndent(i);
            i++;
            pw.print(indent + "<" + "Element" + XmlHelper.FormatAttribute("type", getTypeAsString()) + BuildPositionProperties() + ">\n");
            WriteCommonProperties(pw, i, Element.DefaultProperties);
            WriteBorderProperties(pw, i, Element.DefaultProperties);
            WriteProperties(pw, i);
            WriteHyperlinkProperties(pw, i);
            WriteEmbeddedImage(pw);
            pw.print(indent + "<" + "/" + "Element" + ">\n");
        }

        public virtual FormulaField getImageLocationFormula()
        {
            return this.imageLocationFormula;
        }

        public virtual void setImageLocationFormula(FormulaField newFormula)
        {
            FormulaField.ResetAndDetach(this.imageLocationFormula);
            this.imageLocationFormula = BindFormula(newFormula, 1810, "image location");
        }

        /// <summary>
        /// Handles tags in the picture group: a Reference loads or defers the image bytes, a
        /// property formula is stored, and any other named tag is applied as a plain property.
        /// </summary>
        private NodeParser ParsePictureElement(XMLTag xmlt, string str, Attributes attributes, java.util.Map m)
        {
            if (XMLTag.Reference.name().Equals(str))
            {
                string iStr = attributes.getValue("value");
                string strType = attributes.getValue("type");
                // A type attribute is written only during copy(), where it carries the identity
                // hash of the copying engine. If it names a different engine, the bytes are
                // expected inline and parseText decodes them. If it is absent or matches this
                // engine, they are read through the reader.
                if (strType != null && !strType.Equals(java.lang.String.valueOf(java.lang.System.identityHashCode(getEngine()))))
                {
                    this.copyState = 2;
                }
                else
                {
                    // The id is the part of the value before the first dot, so "12.png" gives
                    // ImageId 12 and key "embedding 12".
                    this.ImageId = java.lang.Integer.parseInt(iStr.Substring(0, iStr.IndexOf('.')));
                    string key = "embedding " + this.ImageId;
                    RFReader reader = (RFReader)m.get("KEY_RF_READER");
                    if (reader == null)
                    {
                        this.copyState = 2;
                        return null;
                    }
                    byte[] bytes;
                    // A subreport id of 0 reads from the main report's images. Otherwise a copy
                    // sub-id in the parser map takes precedence over the renderer's own subreport
                    // id.
                    if (Renderer.subreportId == 0)
                    {
                        bytes = reader.getImage(iStr);
                    }
                    else
                    {
                        java.lang.Integer copySubID = (java.lang.Integer)m.get("KEY_COPY_SUB_ID");
                        if (copySubID != null)
                        {
                            bytes = reader.getImage(iStr, copySubID.intValue());
                        }
                        else
                        {
                            bytes = reader.getImage(iStr, Renderer.subreportId);
                        }
                    }
                    // Missing bytes leave a null decoder under the key; parseEndElement later
                    // replaces it with an ErrDecoder.
                    IPictureData decode = bytes == null ? null : DecoderFactory.getDecoder(bytes, 0, bytes.Length);
                    // If the key is already taken, a fresh embedding index is used so an earlier
                    // picture's decoder is not overwritten.
                    if (Renderer.GetEncoders().containsKey(key))
                    {
                        this.ImageId = SectionElementBuilder.NextEmbeddingIndex(Renderer);
                        key = "embedding " + this.ImageId;
                    }
                    Renderer.GetEncoders().put(key, decode);
                }
            }
            else if (XMLTag.PropertyFormula.name().Equals(str))
            {
                FormulaField forf = (FormulaField)base.parseElement(xmlt, str, attributes, null);
                if (forf != null)
                {
                    StoreFormulaField(forf);
                    return forf;
                }
            }
            else if (str != null)
            {
                SetPropertyByName(str, attributes.getValue("value"));
            }
            return null;
        }

        /// <summary>
        /// Any exception is printed and swallowed, so an image that cannot be written never aborts
        /// the rest of the element XML.
        /// </summary>
        private void WriteEmbeddedImage(PrintWriter pw)
        {
            try
            {
                IPictureData decoder = PictureImageHelper.GetPictureDecoder(this);
                if (decoder == null)
                {
                    // With no decoder, a placeholder ErrDecoder supplies the bytes, so something
                    // is still written.
                    decoder = new ErrDecoder("Picture not found");
                }
                byte[] jpg = decoder.getBuffer();
                string name = this.ImageId + ".png";
                // During copy the bytes go inline as hex. Otherwise they go into the package under
                // "N.png", once per name, for either the main report or the current subreport.
                if (this.copyState == 1)
                {
                    pw.write("<" + XMLTag.eqm.name() + ">");
                    pw.write(BytesToHex(jpg));
                    pw.write("</" + XMLTag.eqm.name() + ">");
                }
                else if (Renderer.subreportId == 0)
                {
                    if (!ReportPackageWriter.HasPicture(Renderer.getEngine(), name))
                    {
                        ReportPackageWriter.WritePicture(Renderer.getEngine(), name, new ByteArrayInputStream(jpg));
                    }
                }
                else if (!ReportPackageWriter.HasSubPicture(Renderer.getEngine(), Renderer.subreportId, name))
                {
                    ReportPackageWriter.WriteSubPicture(Renderer.getEngine(), Renderer.subreportId, name, new ByteArrayInputStream(jpg));
                }
            }
            catch (java.lang.Exception ex)
            {
                BaseUtils.printStackTrace(ex);
            }
        }

        /// <summary>
        /// This reverses BytesToHex. Each pair of hex digits gives a value from 0 to 255, which is
        /// shifted down by 128. For example, "00" becomes -128 and is stored as byte 128, and "80"
        /// becomes 0. An odd trailing digit would make Substring throw.
        /// </summary>
        private byte[] HexToBytes(string line)
        {
            byte[] bytes = new byte[(line.Length / 2)];
            int pos = 0;
            while (pos < line.Length)
            {
                bytes[pos / 2] = (byte)(java.lang.Integer.parseInt(line.Substring(pos, 2), 16) - 128);
                pos += 2;
            }
            return bytes;
        }

        /// <summary>
        /// Each byte is read as signed (-128..127) and shifted up by 128 into 0..255, then written
        /// as two lowercase hex digits. For example, byte 128 (signed -128) gives "00", byte 0
        /// gives "80", and byte 127 gives "ff".
        /// </summary>
        private string BytesToHex(byte[] barr)
        {
            java.lang.StringBuilder sb = new java.lang.StringBuilder(barr.Length * 2);
            byte[] bytes = barr;
            int length = bytes.Length;
            int i = 0;
            while (i < length)
            {
                string hex = java.lang.Integer.toHexString((sbyte)bytes[i] + 128);
                // toHexString drops leading zeros, so values below 16 are padded to keep exactly
                // two digits per byte.
                if (hex.Length == 1)
                {
                    sb.append('0');
                }
                sb.append(hex);
                i++;
            }
            return sb.toString();
        }

        /// <summary>
        /// Synchronized locks on the instance, so two concurrent copies cannot interleave their
        /// changes to copyState. The finally block restores 0 even if base.copy throws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public override object copy()
        {
            try
            {
                this.copyState = 1;
                return base.copy();
            }
            finally
            {
                this.copyState = 0;
            }
        }

        /// <summary>
        /// The image's horizontal resolution scale is applied only when a decoder exists and the
        /// paper is not standard. For example, a width scaling factor of 2.0 with a resolution
        /// scale of 0.5 gives 1.0.
        /// </summary>
        public override double getWidthRenderingFactor()
        {
            double pageSizeScalingFactor = 1.0d;
            if (!(PictureImageHelper.GetPictureDecoder(this) == null || Renderer.HasStandardPaper()))
            {
                pageSizeScalingFactor = (double)PictureImageHelper.GetPictureDecoder(this).getResolutionScaleX();
            }
            return getWidthScalingFactor() * pageSizeScalingFactor;
        }

        /// <summary>
        /// Same rule as the width factor, using the decoder's vertical resolution scale.
        /// </summary>
        public override double getHeightRenderingFactor()
        {
            double pageSizeScalingFactor = 1.0d;
            if (!(PictureImageHelper.GetPictureDecoder(this) == null || Renderer.HasStandardPaper()))
            {
                pageSizeScalingFactor = (double)PictureImageHelper.GetPictureDecoder(this).getResolutionScaleY();
            }
            return getHeightScalingFactor() * pageSizeScalingFactor;
        }

        /// <summary>
        /// Returns null when there is no decoder or when image creation throws; the exception is
        /// only printed.
        /// </summary>
        public virtual Image getImage()
        {
            IPictureData encoder = PictureImageHelper.GetPictureDecoder(this);
            if (encoder != null)
            {
                try
                {
                    return CreateImage(encoder);
                }
                catch (System.Exception e)
                {
                    BaseUtils.printStackTrace(e);
                }
            }
            return null;
        }

        /// <summary>
        /// The reference names "N.png" to match the file WriteEmbeddedImage stores, and during copy
        /// it adds the engine's identity hash as type.
        /// </summary>
        internal override void WriteContent(java.lang.StringBuilder sb, int i)
        {
            string imageName = this.ImageId + ".png";
            string indent = BaseUtils.getIndent(i);
            sb.append(indent + "<");
            sb.append(XMLTag.Reference.name());
            XmlHelper.AppendAttribute(sb, "value", imageName);
            if (this.copyState == 1)
            {
                XmlHelper.AppendAttribute(sb, "type", java.lang.String.valueOf(java.lang.System.identityHashCode(getEngine())));
            }
            sb.append("/>\n");
        }

        internal sealed override void ApplyProperty(int tag, string val)
        {
            switch (tag)
            {
                // A value of -1 asks for a newly allocated embedding index instead of a fixed id.
                case 214:
                    this.ImageId = java.lang.Integer.parseInt(val);
                    if (this.ImageId == -1)
                    {
                        this.ImageId = SectionElementBuilder.NextEmbeddingIndex(Renderer);
                        return;
                    }
                    return;
                default:
                    base.ApplyProperty(tag, val);
                    return;
            }
        }

        /// <summary>
        /// Common, border and hyperlink groups go to the base parser, the eug group to
        /// ParsePictureElement, and any other group is ignored with a null result.
        /// </summary>
        public override NodeParser parseElement(XMLTag group, string tag, Attributes atts, java.util.Map parserMap)
        {
            if (group == XMLTag.CommonProperties || group == XMLTag.BorderProperties || group == XMLTag.HyperlinkProperties)
            {
                return base.parseElement(group, tag, atts, parserMap);
            }
            if (group == XMLTag.eug)
            {
                return ParsePictureElement(group, tag, atts, parserMap);
            }
            return null;
        }

        public override void parseText(string textData, java.util.Map parserMap)
        {
            // Inline hex is decoded only after ParsePictureElement has set copyState to 2. The
            // picture always gets a new embedding index, and the state is reset even if decoding
            // throws.
            if (this.copyState == 2)
            {
                try
                {
                    byte[] data = HexToBytes(textData);
                    IPictureData decoder = DecoderFactory.getDecoder(data, 0, data.Length);
                    this.ImageId = SectionElementBuilder.NextEmbeddingIndex(Renderer);
                    string key = "embedding " + this.ImageId;
                    Renderer.GetEncoders().put(key, decoder);
                }
                finally
                {
                    this.copyState = 0;
                }
            }
        }

        /// <summary>
        /// At the element's end tag, a missing or null decoder under the picture's key is replaced
        /// by an ErrDecoder, so later lookups find an entry.
        /// </summary>
        public override void parseEndElement(XMLTag group, string tag, java.util.Map parserMap)
        {
            if (XMLTag.Element.name().Equals(tag))
            {
                string key = "embedding " + this.ImageId;
                IPictureData decoder = (IPictureData)Renderer.GetEncoders().get(key);
                if (decoder == null)
                {
                    Renderer.GetEncoders().put(key, new ErrDecoder("Picture not found"));
                }
            }
        }

        public override PictureMetaData createPictureMetaData()
        {
            return PictureImageHelper.GetPictureDecoder(this);
        }

        /// <summary>
        /// A picture reports no sub-components and returns null rather than an empty list.
        /// </summary>
        public override java.util.List getSubComponents()
        {
            return null;
        }
    }
}
