/*
 * Holds the settings of a chart legend (placement, label font and colour, background colour, and
 * outline colour, style, width and visibility) and moves them to and from XML. The constructor
 * sets defaults, and the setters check their values before storing them. saveProperties writes
 * only the values that differ from those defaults and writes nothing when every value is at its
 * default. readProperties does the reverse by walking an Element's attributes and child elements
 * and sending each value through the same setters, so invalid input raises the setters'
 * exceptions. Binary serialization is passed to the IKVM serialization helpers.
 */
namespace cytanor.report.chart
{
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    using System.Security;
    using IKVM.Attributes;
    using java.awt;
    using java.io;
    using java.lang;
    using org.w3c.dom;

    /// <summary>
    /// Each instance owns its settings, but every legend built by the constructor shares one static
    /// default Font object.
    /// </summary>
    [Implements(new string[] { "java.io.Serializable" })]
    [global::System.Serializable]
    [SourceFile("SourceFile")]
    public class Legend : Object, Serializable.__Interface, ISerializable
    {
        // Set once in the static constructor to plain SansSerif at size 12; DEFAULT_FONT exposes
        // this same instance.
        internal static Font DefaultLegendFont;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitializeClass()
        {
        }

        public virtual LegendPlacement getLegendPlacement()
        {
            return placement;
        }

        // These defaults are the same values saveProperties compares against (label colour 0,
        // outline colour 0, style 1, width 20, back colour -1, placement Right, outline drawn), so
        // changing one here without changing it there leaves non-default values unsaved or writes
        // defaults needlessly.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Legend()
        {
            backColor = -1;
            placement = LegendPlacement.RightInstance;
            labelFont = Legend.DefaultLegendFont;
            labelColor = 0;
            borderColor = 0;
            borderStyle = 1;
            borderWidth = 20;
            outlineVisible = true;
        }

        // Rejects -1, though -1 is the default and accepted value for the background colour.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setLegendColor(int legendColor)
        {
            if (legendColor == -1)
            {
                throw cytanor.report.chart.axis.ArgumentChecks.CreateInvalidValueException("legendColor");
            }

            labelColor = legendColor;
        }

        // The null check keeps labelFont non-null, which saveProperties relies on when it calls
        // equals on getLegendFont().
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setLegendFont(Font legendFont)
        {
            if (legendFont == null)
            {
                throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("legendFont");
            }

            labelFont = legendFont;
        }

        // A null placement is rejected, so readProperties uses NoneInstance rather than null when
        // no placement name matches.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setLegendPlacement(LegendPlacement legendPlacement)
        {
            if (legendPlacement == null)
            {
                throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("legendPlacement");
            }

            placement = legendPlacement;
        }

        public virtual int getBackColor()
        {
            return backColor;
        }

        public virtual int getLegendColor()
        {
            return labelColor;
        }

        public virtual Font getLegendFont()
        {
            return labelFont;
        }

        public virtual int getOutlineColor()
        {
            return borderColor;
        }

        public virtual int getOutlineStyle()
        {
            return borderStyle;
        }

        public virtual int getOutlineWidth()
        {
            return borderWidth;
        }

        public virtual bool isDrawOutline()
        {
            return outlineVisible;
        }

        // Unlike the other colour setters, this accepts any value, including -1.
        public virtual void setBackColor(int backgroundColor)
        {
            backColor = backgroundColor;
        }

        public virtual void setDrawOutline(bool drawOutline)
        {
            outlineVisible = drawOutline ? true : false;
        }

        // Rejects -1 for the same reason as setLegendColor; readProperties passes parsed outline
        // colours straight here, so "-1" in XML raises this exception.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setOutlineColor(int outlineColor)
        {
            if (outlineColor == -1)
            {
                throw cytanor.report.chart.axis.ArgumentChecks.CreateInvalidValueException("outlineColor");
            }

            borderColor = outlineColor;
        }

        // The value is validated by ArgumentChecks.CheckLineStyle before it is stored.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setOutlineStyle(int outlineStyle)
        {
            cytanor.report.chart.axis.ArgumentChecks.CheckLineStyle(outlineStyle);
            borderStyle = outlineStyle;
        }

        // Only widths of 1 and above are allowed; readProperties replaces widths below 1 with the
        // default 20 before calling this.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setOutlineWidth(int outlineWidth)
        {
            if (outlineWidth < 1)
            {
                throw new IllegalArgumentException("The parameter 'outlineWidth' should be greater zero.");
            }
            borderWidth = outlineWidth;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void saveProperties(PrintWriter @out, int depth)
        {
            // The Legend tags use the caller's depth, and the child elements use depth + 1 after
            // the increment.
            string indent = BaseUtils.getIndent(depth);
            depth++;
            // Child elements are buffered first, because whether the enclosing Legend element is
            // written at all depends on whether any child was produced.
            StringBuilder stringBuilder = new StringBuilder();
            // The font is compared by equals against the shared default, so an equal but separate
            // Font is still treated as default and is not written.
            if (!getLegendFont().equals(Legend.DEFAULT_FONT) || getLegendColor() != 0)
            {
                ChartXmlWriter.WriteLabelElement(stringBuilder, depth, getLegendFont(), getLegendColor());
            }
            // A single non-default value among colour, style and width writes the whole Outline
            // element with all three values, e.g. width 5 with colour 0 and style 1.
            if (getOutlineColor() != 0 || getOutlineStyle() != 1 || getOutlineWidth() != 20)
            {
                ChartXmlWriter.WriteOutlineElement(stringBuilder, null, depth, getOutlineColor(), getOutlineStyle(), getOutlineWidth());
            }
            if (getBackColor() != -1)
            {
                ChartXmlWriter.WriteEmptyElement(stringBuilder, depth, "Background", "color", String.valueOf(getBackColor()));
            }
            // DrawOutline is written only when it is false, because true is the default.
            if (!isDrawOutline())
            {
                ChartXmlWriter.WriteValueElement(stringBuilder, depth, "DrawOutline", String.valueOf(isDrawOutline()));
            }
            // A legend with placement Right and only default values produces no output, which
            // readProperties meets as a missing element and which leaves the constructor defaults
            // in place.
            if (!getLegendPlacement().equals(LegendPlacement.RightInstance) || stringBuilder.length() > 0)
            {
                // The opening tag carries the placement through ToXmlAttribute(), and the final
                // false/true argument chooses an opening or closing tag.
                ChartXmlWriter.WriteTagToWriter(@out, indent, TOKEN_LEGEND, getLegendPlacement().ToXmlAttribute(), false);
                if (stringBuilder.length() > 0)
                {
                    @out.print(stringBuilder.toString());
                }
                ChartXmlWriter.WriteTagToWriter(@out, indent, TOKEN_LEGEND, null, true);
            }
        }

        // Values that the Element leaves out keep their current values, so it is normally called
        // on a freshly built legend.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void readProperties(Element element)
        {
            NamedNodeMap attributes = element.getAttributes();
            for (int i = 0; i < attributes.getLength(); i++)
            {
                Node node = attributes.item(i);
                if (String.instancehelper_equals(node.getNodeName(), "placement") && node.getNodeValue() != null)
                {
                    // The placement is reset to None first, so a name that matches no entry in
                    // placementOrder leaves None rather than the previous placement.
                    setLegendPlacement(LegendPlacement.NoneInstance);
                    for (int j = 0; j < Legend.placementOrder.Length; j++)
                    {
                        // Names are matched against each placement's toString() in placementOrder,
                        // and the first match wins.
                        if (String.instancehelper_equals(placementOrder[j].toString(), node.getNodeValue()))
                        {
                            setLegendPlacement(placementOrder[j]);
                            break;
                        }
                    }
                }
            }

            NodeList childNodes = element.getChildNodes();
            for (int k = 0; k < childNodes.getLength(); k++)
            {
                // Text and other non-element child nodes are skipped.
                if (childNodes.item(k) is Element)
                {
                    Element element2 = (Element)(object)childNodes.item(k);
                    if (String.instancehelper_equals(element2.getNodeName(), "Background"))
                    {
                        if (String.instancehelper_length(element2.getAttribute("color")) > 0)
                        {
                            // Integer.parseInt throws NumberFormatException for non-numeric text,
                            // and that exception passes out of readProperties.
                            int num = Integer.parseInt(element2.getAttribute("color"));
                            // -1 is skipped; it equals the default background colour.
                            if (num != -1)
                            {
                                setBackColor(num);
                            }
                        }
                    }
                    else if (String.instancehelper_equals(element2.getNodeName(), "Outline"))
                    {
                        NamedNodeMap attributes2 = element2.getAttributes();
                        for (int l = 0; l < attributes2.getLength(); l++)
                        {
                            Node node2 = attributes2.item(l);
                            if (String.instancehelper_equals(node2.getNodeName(), "color"))
                            {
                                int outlineColor = Integer.parseInt(node2.getNodeValue());
                                setOutlineColor(outlineColor);
                                continue;
                            }
                            if (String.instancehelper_equals(node2.getNodeName(), "style"))
                            {
                                int num2 = Integer.parseInt(node2.getNodeValue());
                                // Styles 0, 1, 3 and 4 are passed through, and any other number
                                // falls back to style 1, e.g. "2" becomes 1 before it reaches
                                // CheckLineStyle.
                                switch (num2)
                                {
                                    case 0:
                                    case 3:
                                    case 4:
                                    case 1:
                                        setOutlineStyle(num2);
                                        continue;
                                    default:
                                        setOutlineStyle(1);
                                        continue;
                                }
                            }
                            if (String.instancehelper_equals(node2.getNodeName(), "width"))
                            {
                                // A width such as "0" or "-3" becomes the default 20, while "5" is
                                // kept as 5.
                                int num3 = Integer.parseInt(node2.getNodeValue());
                                if (num3 < 1)
                                {
                                    setOutlineWidth(20);
                                }
                                else
                                {
                                    setOutlineWidth(num3);
                                }
                            }
                        }
                    }
                    else if (String.instancehelper_equals(element2.getNodeName(), "Label"))
                    {
                        // When Label has child nodes, colour and font are both parsed from the
                        // children of its first child node, and its attributes are ignored.
                        NodeList childNodes2 = element2.getChildNodes();
                        if (childNodes2.getLength() > 0)
                        {
                            setLegendColor(ChartXmlReader.ParseFontColor(childNodes2.item(0).getChildNodes()));
                            setLegendFont(ChartXmlReader.ParseFont(childNodes2.item(0).getChildNodes()));
                        }
                        else
                        {
                            // With no child nodes, the font and colour come from the Label
                            // element's own attributes instead.
                            NamedNodeMap attributes3 = element2.getAttributes();
                            for (int m = 0; m < attributes3.getLength(); m++)
                            {
                                Node node3 = attributes3.item(m);
                                if (String.instancehelper_equals(node3.getNodeName(), "font"))
                                {
                                    // A font string that ParseFont returns null for is skipped, so
                                    // the current font stays.
                                    Font font = ChartXmlWriter.ParseFont(node3.getNodeValue());
                                    if (font != null)
                                    {
                                        setLegendFont(font);
                                    }
                                    continue;
                                }
                                if (String.instancehelper_equals(node3.getNodeName(), "color"))
                                {
                                    int legendColor = Integer.parseInt(node3.getNodeValue());
                                    // -1 is skipped here, because setLegendColor would throw on
                                    // it.
                                    if (legendColor != -1)
                                    {
                                        setLegendColor(legendColor);
                                    }
                                }
                            }
                        }
                    }
                    else if (String.instancehelper_equals(element2.getNodeName(), "DrawOutline"))
                    {
                        string attribute = element2.getAttribute("value");
                        if (String.instancehelper_length(attribute) > 0)
                        {
                            // Boolean.valueOf gives true only for "true" in any letter case, so
                            // any other non-empty text turns the outline off.
                            setDrawOutline(Boolean.valueOf(attribute).booleanValue());
                        }
                    }
                }
            }
        }

        static Legend()
        {
            DefaultLegendFont = new Font("SansSerif", Font.PLAIN, 12);
            // The lookup table for readProperties; a placement missing from this array can be
            // saved but is read back as None.
            placementOrder = new LegendPlacement[] { LegendPlacement.NoneInstance, LegendPlacement.RightInstance, LegendPlacement.BottomInstance, LegendPlacement.LeftInstance };
        }

        public const int DEFAULT_LABEL_COLOR = 0;
        public const int DEFAULT_LEGEND_OUTLINE_COLOR = 0;
        // The element name used for both the opening and closing legend tags.
        public const string TOKEN_LEGEND = "Legend";

        private LegendPlacement placement;
        private Font labelFont;
        private int labelColor;
        // Starts at -1; saveProperties writes a Background element only for other values.
        private int backColor;
        private int borderColor;
        private int borderStyle;
        private int borderWidth;
        private bool outlineVisible;

        // Filled in the static constructor and never changed after that.
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static LegendPlacement[] placementOrder;

        // Wraps this instance in the Serializable interface struct so it can be passed where that
        // Java interface type is expected.
        [HideFromJava]
        public static implicit operator Serializable(Legend _this)
        {
            Serializable result;
            result.__ref__ = _this;
            return result;
        }

        // Serialization is delegated to the IKVM writeObject helper, and subclasses can override
        // this virtual method.
        [SecurityCritical]
        [HideFromJava]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context) => ikvm.@internal.Serialization.writeObject(this, info);

        // The explicit interface method forwards to the virtual GetObjectData, so overrides are
        // also used by the runtime serializer.
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            GetObjectData(info, context);
        }

        // The deserialization constructor restores fields through the IKVM readObject helper and
        // does not run the default constructor's assignments.
        [HideFromJava]
        protected Legend(SerializationInfo info, StreamingContext context) => ikvm.@internal.Serialization.readObject(this, info);

        // Returns the same shared instance as DefaultLegendFont, which is the value saveProperties
        // compares the label font against.
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static Font DEFAULT_FONT
        {
            [HideFromJava]
            get => Legend.DefaultLegendFont;
        }
    }
}
