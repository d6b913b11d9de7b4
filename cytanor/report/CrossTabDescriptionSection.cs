/*
 * Holds the elements placed inside a cross-tab's description area and keeps them within that
 * area's rectangle. All elements live in the list of an inner CrossTabElementSection: the public
 * add, remove and count methods forward to it, and the listing, reordering, reference and
 * XML-writing methods read its list directly. Position always comes from the owning CrossTab, and
 * a shared MoveVetoListener on each element rejects x, y, width or height changes that would leave
 * the section. When loading XML, parseElement builds elements from a type attribute and adds them
 * through AddElement; after Java deserialization, readObject rebuilds the listener, which is not
 * serialized.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using System.Text;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable CS1591
namespace cytanor.report {
    [Implements(new string[]{"cytanor.report.SimpleElementContainer"})]
    [SourceFile("SourceFile")]
    [Serializable]
    public class CrossTabDescriptionSection : ReportComponent , SimpleElementContainer
    {
        // Backing store for every element; it is always a CrossTabElementSection, which
        // GetElementList relies on when it casts it to SectionElementBuilder.
        private SimpleElementContainer container;
        // The cross-tab's parent section, passed to every element that parseElement creates and to
        // the inner container.
        private Section section;
        // Owning cross-tab: it supplies getX and getY, and AddElement makes it the owner of each
        // added element.
        private CrossTab crossTab;
        // Not serialized, so readObject must create a new listener and reattach it to each element
        // after Java deserialization, or moves would go unchecked.
        [NonSerialized]
        private MoveVetoListener vetoListener;

        [LineNumberTable(579)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Element getReportElement(int idx)
        {
            return this.GetContainer().getReportElement(idx);
        }

        [LineNumberTable(588)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getReportElementsCount()
        {
            return this.GetContainer().getReportElementsCount();
        }

        // Returns a new array copied from the backing list, so callers can change the array
        // without touching the section's contents.
        [LineNumberTable(new byte[]{159, 81, 130, 104, 120})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Element[] getElements()
        {
            var elements = this.GetElementList();
            return (Element[]) elements.toArray(new Element[elements.size()]);
        }

        [LineNumberTable(563)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("()Ljava/util/List<Lcom/solrivik/report/Element;>;")]
        internal virtual global::java.util.List GetElementList()
        {
            return ((SectionElementBuilder) this.container).GetElementList();
        }

        // Creates a fresh listener and attaches it to every element currently in the list; called
        // only from readObject, after the list has been restored.
        [LineNumberTable(new byte[]{159, 47, 66, 110, 113, 61, 167})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitVetoListener()
        {
            this.vetoListener = new MoveVetoListener(this, null);
            for (var index = 0; index < this.GetElementList().size(); ++index)
            {
                ((Element) this.GetElementList().get(index)).addVetoableChangeListener(this.vetoListener);
            }
        }

        [LineNumberTable(571)]
        private SimpleElementContainer GetContainer()
        {
            return this.container;
        }

        // Makes the cross-tab the element's owner, hooks up the bounds veto, and appends the
        // element to the end of the list. If the element is bound to a field, a refresh is sent to
        // the renderer for that field. Callers must have set the element's bounds beforehand,
        // because the listener only checks later changes.
        [LineNumberTable(new byte[]{159, 94, 162, 109, 109, 110, 105, 181})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void AddElement(Element e)
        {
            e.OwnerElement = this.crossTab;
            e.addVetoableChangeListener(this.vetoListener);
            this.GetElementList().add(e);
            if (e.getField() != null)
                Fields.NotifyRefreshSafely(this.Renderer, e.getField(), 2);
        }

        // The listener and section must be set before the container is built: the container
        // constructor is given this.section, and the container's AttachElement reads this
        // section's listener through GetVetoListener.
        [LineNumberTable(new byte[]{159, 127, 98, 113, 110, 109, 104, 250, 71})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CrossTabDescriptionSection(CrossTab ct)
          : base(Element.CROSSTABSECTION, ct.Renderer)
        {
            this.vetoListener = new MoveVetoListener(this, null);
            this.section = ct.ParentSection;
            this.crossTab = ct;
            this.container = new CrossTabElementSection(this, this.Renderer, this.section, this);
        }

        // Each public add method forwards its arguments unchanged to the inner container and
        // returns what the container creates.
        [LineNumberTable(79)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Box addBox(int boxX, int boxY, int boxWidth, int boxHeight)
        {
            return this.GetContainer().addBox(boxX, boxY, boxWidth, boxHeight);
        }

        [LineNumberTable(87)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[]{"cytanor.report.ReportException"})]
        public virtual FieldElement addFieldElement(
          Field field,
          int fieldX,
          int fieldY,
          int fieldWidth,
          int fieldHeight)
        {
            return this.GetContainer().addFieldElement(field, fieldX, fieldY, fieldWidth, fieldHeight);
        }

        [LineNumberTable(95)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[]{"cytanor.report.ReportException"})]
        public virtual JavaBean addJavaBean(
          string className,
          int beanX,
          int beanY,
          int beanWidth,
          int beanHeight)
        {
            return this.GetContainer().addJavaBean(className, beanX, beanY, beanWidth, beanHeight);
        }

        [LineNumberTable(103)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[]{"cytanor.report.ReportException"})]
        public virtual Picture addPicture(
          int pictureX,
          int pictureY,
          int pictureWidth,
          int pictureHeight,
          string fileName)
        {
            return this.GetContainer().addPicture(pictureX, pictureY, pictureWidth, pictureHeight, fileName);
        }

        [LineNumberTable(111)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[]{"cytanor.report.ReportException"})]
        public virtual Picture addPicture(
          int pictureX,
          int pictureY,
          int pictureWidth,
          int pictureHeight,
          global::java.io.File file)
        {
            return this.GetContainer().addPicture(pictureX, pictureY, pictureWidth, pictureHeight, file);
        }

        [LineNumberTable(119)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[]{"cytanor.report.ReportException"})]
        public virtual Picture addPicture(
          int pictureX,
          int pictureY,
          int pictureWidth,
          int pictureHeight,
          int[] buffer)
        {
            return this.GetContainer().addPicture(pictureX, pictureY, pictureWidth, pictureHeight, buffer);
        }

        [LineNumberTable(135)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[]{"cytanor.report.ReportException"})]
        public virtual Picture addPicture(
          int pictureX,
          int pictureY,
          int pictureWidth,
          int pictureHeight,
          byte[] buffer)
        {
            return this.GetContainer().addPicture(pictureX, pictureY, pictureWidth, pictureHeight, buffer);
        }

        [LineNumberTable(144)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[]{"cytanor.report.ReportException"})]
        public virtual Picture addPicture(
          int pictureX,
          int pictureY,
          int pictureWidth,
          int pictureHeight,
          global::java.awt.image.BufferedImage im)
        {
            return this.GetContainer().addPicture(pictureX, pictureY, pictureWidth, pictureHeight, im);
        }

        [LineNumberTable(160)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DatabasePicture addDatabasePicture(
          Field field,
          int pictureX,
          int pictureY,
          int pictureWidth,
          int pictureHeight)
        {
            return this.GetContainer().addDatabasePicture(field, pictureX, pictureY, pictureWidth, pictureHeight);
        }

        [LineNumberTable(168)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Text addText(int textX, int textY, int textWidth, int textHeight)
        {
            return this.GetContainer().addText(textX, textY, textWidth, textHeight);
        }

        [LineNumberTable(176)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Line addHorizontalLine(int xpos, int ypos, int lineLength)
        {
            return this.GetContainer().addHorizontalLine(xpos, ypos, lineLength);
        }

        [LineNumberTable(184)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Line addVerticalLine(int xpos, int ypos, int lineLength)
        {
            return this.GetContainer().addVerticalLine(xpos, ypos, lineLength);
        }

        // Moves an element that is already in the list. Index i counts positions after the element
        // has been removed: for [a,b,c], moving a to 2 gives [b,c] and then [b,c,a]. An i above
        // the shortened list's size makes the list throw. An element that is not in the section
        // causes IllegalStateException.
        [LineNumberTable(new byte[]{159, 90, 162, 111, 110, 144, 145})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void MoveElementTo(Element e, int i)
        {
            if (this.GetElementList().contains(e))
            {
                this.GetElementList().remove(e);
                this.GetElementList().add(i, e);
            }
            else
            {
                throw new global::java.lang.IllegalStateException("CrossTabDescriptionSection does not contain this element.");
            }
        }

        [LineNumberTable(new byte[]{159, 86, 66, 111})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void remove(Element elem)
        {
            this.GetContainer().remove(elem);
        }

        // Copies the elements into a new Vector sized to the list, so the caller gets a snapshot
        // and not a live view.
        [LineNumberTable(new byte[]{159, 84, 66, 104, 109, 124, 105, 99, 100})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("()Ljava/util/Vector<Lcom/solrivik/report/Element;>;")]
        public virtual global::java.util.Vector getElementsV()
        {
            var elements = this.GetElementList();
            var result = new global::java.util.Vector(elements.size());
            var iterator = elements.iterator();
            while (iterator.hasNext())
            {
                var element = (Element) iterator.next();
                result.add(element);
            }
            return result;
        }

        [LineNumberTable(258)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool contains(Element el)
        {
            return this.GetElementList().contains(el);
        }

        // The position setters do nothing, because the section's x and y are always read from the
        // cross-tab.
        [LineNumberTable(268)]
        public override void setX(int x)
        {
        }

        [LineNumberTable(277)]
        public override void setY(int y)
        {
        }

        // The section's x and y follow the cross-tab, so the veto checks in MoveVetoListener
        // measure element moves against the cross-tab's current position.
        [LineNumberTable(284)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int getX()
        {
            return this.crossTab.getX();
        }

        [LineNumberTable(292)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int getY()
        {
            return this.crossTab.getY();
        }

        // The width and height setters ignore their arguments; SetBounds is the way to change the
        // stored size.
        [LineNumberTable(302)]
        public override void setWidth(int width)
        {
        }

        [LineNumberTable(311)]
        public override void setHeight(int height)
        {
        }

        // Expects at least four values in the order x, y, width and height; fewer entries throw an
        // index exception. The width and height stored here are what MoveVetoListener compares
        // against.
        [LineNumberTable(new byte[]{159, 63, 130, 106, 106, 106, 106})]
        internal virtual void SetBounds(params int[] iarr)
        {
            this.XPosition = iarr[0];
            this.YPosition = iarr[1];
            this.width = iarr[2];
            this.Height = iarr[3];
        }

        // Runs the base behaviour first, then passes the call on to each contained element in list
        // order.
        [LineNumberTable(new byte[]{159, 55, 66, 103, 109, 46, 167})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void setReferences()
        {
            base.setReferences();
            for (var index = 0; index < this.getElements().Length; ++index)
            {
                this.getElements()[index].setReferences();
            }
        }

        // Mirrors setReferences: the base runs first, then each contained element in list order.
        [LineNumberTable(new byte[]{159, 53, 162, 103, 109, 46, 167})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void resetReferences()
        {
            base.resetReferences();
            for (var index = 0; index < this.getElements().Length; ++index)
            {
                this.getElements()[index].resetReferences();
            }
        }

        // Java deserialization hook: fields are restored by the default mechanism first, so the
        // element list exists before InitVetoListener walks it.
        [LineNumberTable(new byte[]{159, 49, 66, 103, 105})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[]{"java.io.IOException", "java.lang.ClassNotFoundException"})]
        private void readObject(global::java.io.ObjectInputStream @in)
        {
            @in.defaultReadObject();
            this.InitVetoListener();
        }

        // Writes a CrosstabSection element with width and height attributes, then each contained
        // element one indent level deeper, then the closing tag. Each element's InCrossTab flag is
        // cleared before it is written. The element's type code picks the class it is cast to for
        // writing; elements with codes not listed are skipped and produce no XML.
        [LineNumberTable(new byte[]{159, 44, 66, 136, 159, 74, 116, 115, 104, 159, 50, 109, 112, 134, 112, 131, 112, 131, 112, 131, 112, 131, 112, 131, 240, 40, 234, 92, 127, 34})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void WriteXml(global::java.io.PrintWriter pw, int i)
        {
            var indent = BaseUtils.getIndent(i);
            pw.print(new global::java.lang.StringBuilder().append(indent).append("<").append("CrosstabSection").append(XmlHelper.FormatAttribute("width", XmlHelper.IntToString(this.getWidth()))).append(XmlHelper.FormatAttribute("height", XmlHelper.IntToString(this.Height))).append(">\n").toString());
            for (var index = 0; index < this.GetElementList().size(); ++index)
            {
                var element = (Element) this.GetElementList().get(index);
                element.InCrossTab = false;
                switch (element.type)
                {
                    case 35:
                        ((Text) element).WriteElementXml(pw, i + 1);
                        break;
                    case 36:
                        ((FieldElement) element).WriteElementXml(pw, i + 1);
                        break;
                    // Line elements have their end section cleared before they are written.
                    case 37:
                        ((Line) element).setEndSection(null);
                        ((Line) element).WriteElementXml(pw, i + 1);
                        break;
                    case 38:
                        ((Box) element).WriteElementXml(pw, i + 1);
                        break;
                    case 46:
                        ((Picture) element).WriteElementXml(pw, i + 1);
                        break;
                    case 48:
                        ((DatabasePicture) element).WriteElementXml(pw, i + 1);
                        break;
                    case 68:
                        ((JavaBean) element).WriteElementXml(pw, i + 1);
                        break;
                }
            }
            pw.print(new global::java.lang.StringBuilder().append(indent).append("<").append("/").append("CrosstabSection").append(">\n").toString());
        }

        // Always reports index 0, whatever the section's position.
        [LineNumberTable(471)]
        [Throws(new string[]{"cytanor.report.ReportException"})]
        public override int indexOf()
        {
            return 0;
        }

        // Handles only tags that EnumMaps maps to case 1 (XMLTag.Element); any other tag returns
        // null. The type attribute picks the element class. A missing type attribute, or a type
        // whose ordinal maps to none of cases 1 to 7, creates nothing and returns null. Each
        // created element is bound to this section's renderer and parent section.
        [LineNumberTable(new byte[]{159, 22, 162, 131, 104, 154, 99, 109, 103, 136, 189, 3, 163, 159, 23, 120, 134, 120, 134, 120, 119, 134, 120, 113, 166, 123, 142, 106, 110, 101, byte.MaxValue, 18, 77, 230, 53, 99, 142, 109, 104, 112, 223, 4, 227, 61, 131, 168, 131, 120, 131, 184, 100, 104, 105, 136, 104, 195})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[]{"cytanor.report.parser.FatalParserException"})]
        [Signature("(Lcom/solrivik/report/parser/XMLTag;Ljava/lang/String;Lorg/xml/sax/Attributes;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)Lcom/solrivik/report/parser/NodeParser;")]
        public override global::cytanor.report.parser.NodeParser parseElement(
          global::cytanor.report.parser.XMLTag group,
          string tag,
          global::org.xml.sax.Attributes atts,
          global::java.util.Map parserMap)
        {
            Element element = null;
            var xmlTag = global::cytanor.report.parser.XMLTag.getValueOf(tag);
            if (EnumMaps.XmlTagOrdinals[xmlTag.ordinal()] == 1)
            {
                Element created = null;
                string typeName = atts.getValue("type");
                if (typeName != null)
                {
                    Element.ElementType elementType = Element.ElementType.DefaultElementTypeInstance;
                    try
                    {
                        // valueOf throws on a name that is not an enum constant; the catch keeps
                        // the default type, so unknown names are handled like the default type.
                        elementType = Element.ElementType.valueOf(typeName);
                    }
                    catch (global::java.lang.IllegalArgumentException)
                    {
                        // an unknown type keeps the default element type
                    }
                    switch (EnumMaps.ElementTypeOrdinals[elementType.ordinal()])
                    {
                        case 1:
                            Line.InitializeLineStatics();
                            created = new Line(this.Renderer, this.section);
                            break;
                        case 2:
                            Box.fbu();
                            created = new Box(this.Renderer, this.section);
                            break;
                        case 3:
                            Text.InitializeStatics6();
                            Text text = new Text(this.Renderer, this.section);
                            created = text;
                            // A new Text starts with no paragraphs.
                            text.paragraphs = new Paragraph[0];
                            break;
                        case 4:
                            FieldElement.EnsureTypeInitialized();
                            FieldElement fieldElement = new FieldElement(this.Renderer, this.section);
                            created = fieldElement;
                            fieldElement.ResetFontCache();
                            break;
                        case 5:
                            JavaBean.InitStaticState();
                            JavaBean bean = new JavaBean(this.Renderer, this.section);
                            created = bean;
                            string beanClassName = atts.getValue("classname");
                            try
                            {
                                // If the class name cannot be set, the error is recorded on the
                                // renderer and the bean is switched to ErrorJavaBean, keeping the
                                // requested name under ErrorJavaBean.originalClassName. An error
                                // in that fallback is only logged, and the bean is still added.
                                bean.setBeanClassName(beanClassName);
                                string paintToImage = atts.getValue("paintToImage");
                                if (paintToImage != null)
                                    bean.setPaintToImage(global::java.lang.Boolean.valueOf(paintToImage).booleanValue());
                            }
                            catch (ReportException ex)
                            {
                                this.Renderer.AddError(ex);
                                try
                                {
                                    bean.setBeanClassName(global::cytanor.report.beans.ErrorJavaBean.className);
                                    global::java.util.Properties properties = new global::java.util.Properties();
                                    properties.put("ErrorJavaBean.originalClassName", beanClassName);
                                    bean.setBeanProperty("properties", properties);
                                }
                                catch (ReportException fallbackEx)
                                {
                                    BaseUtils.error(fallbackEx);
                                }
                            }
                            break;
                        case 6:
                            DatabasePicture.InitStatics();
                            created = new DatabasePicture(this.Renderer, this.section);
                            break;
                        case 7:
                            Picture.InitializeStatics5();
                            created = new Picture(this.Renderer, this.section);
                            break;
                    }
                    if (created != null)
                    {
                        // Bounds are applied before AddElement attaches the veto listener, so
                        // setting the initial position is not checked against the section's
                        // rectangle.
                        cytanor.report.util.ReportLoaderHelper.ApplyElementBounds(created, atts);
                        // Every created element except FieldElement is flagged as lying in the
                        // cross-tab.
                        if (!(created is FieldElement))
                            created.InCrossTab = true;
                        this.AddElement(created);
                        element = created;
                    }
                }
            }
            return element;
        }

        // Arrays.asList wraps the array copy from getElements, so the returned list has a fixed
        // size and is separate from the section's store.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(596)]
        [Signature("()Ljava/util/List<Lcom/solrivik/report/Element;>;")]
        public override global::java.util.List getSubComponents()
        {
            return global::java.util.Arrays.asList(this.GetContainer().getElements());
        }

        // Static accessor used by CrossTabElementSection to reach the owner's listener.
        [LineNumberTable(41)]
        [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        internal static MoveVetoListener GetVetoListener(CrossTabDescriptionSection ctds)
        {
            return ctds.vetoListener;
        }

        [HideFromJava]
        protected CrossTabDescriptionSection(
          SerializationInfo @__info, 
          StreamingContext @__context)
          : base(@__info, @__context)
        {
        }

        // Inner container whose only addition is AttachElement, which gives each element attached
        // through it the owner's bounds veto listener.
        [InnerClass(null, 0)]
        [EnclosingMethod(null, "<init>", "(Lcytanor.report.CrossTab;)V")]
        [SpecialName]
        [Serializable]
        internal class CrossTabElementSection : SectionElementBuilder
        {
            [Modifiers(Modifiers.Synthetic | Modifiers.Final)]
            internal CrossTabDescriptionSection Owner;

            [LineNumberTable(65)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal CrossTabElementSection(CrossTabDescriptionSection ctds, ReportRendererBase renderer, Section s, ReportComponent rc)
              : base(renderer, s, rc)
            {
                this.Owner = ctds;
            }

            [LineNumberTable(new byte[]{159, 125, 66, 104, 116})]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal override void AttachElement(Element e)
            {
                // The base attach runs first, then the listener is added, so the element is
                // already attached when its later moves start to be checked.
                base.AttachElement(e);
                e.addVetoableChangeListener(CrossTabDescriptionSection.GetVetoListener(this.Owner));
            }

            [HideFromJava]
            protected CrossTabElementSection(SerializationInfo @__info, StreamingContext @__context)
              : base(@__info, @__context)
            {
            }
        }

        // Checks each element's position and size change against the owning section's rectangle
        // and throws PropertyVetoException to reject changes that would push the element outside
        // it.
        [InnerClass(null, Modifiers.Private)]
        [Implements(new string[]{"java.beans.VetoableChangeListener", "java.io.Serializable"})]
        [Serializable]
        internal class MoveVetoListener : global::java.lang.Object, global::java.beans.VetoableChangeListener, 
        global::java.io.Serializable.__Interface, ISerializable
        {
            [Modifiers(Modifiers.Synthetic | Modifiers.Final)]
            internal CrossTabDescriptionSection Owner;

            // Forwarding constructor; the second argument is ignored and callers pass null.
            [LineNumberTable(428)]
            [Modifiers(Modifiers.Synthetic)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal MoveVetoListener(CrossTabDescriptionSection ctds1, CrossTabElementSection ctds2)
              : this(ctds1)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(428)]
            private MoveVetoListener(CrossTabDescriptionSection ctds)
            {
                this.Owner = ctds;
            }

            // Each property is checked with the element's other dimension at its current value.
            // Example: the owner has x 100 and width 200, and the element has width 50. A new x of
            // 260 gives 260+50 = 310 > 300, which is vetoed; a new x of 250 reaches exactly 300,
            // which is allowed. Property names other than the four listed pass without checks. New
            // values must be Integer, or the cast throws.
            [LineNumberTable(new byte[]{159, 33, 66, 109, 115, 146, 127, 17, 146, 134, 115, 146, 127, 22, 146, 120, 114, 127, 17, 146, 120, 147, 127, 23, 178})]
            [MethodImpl(MethodImplOptions.NoInlining)]
            [Throws(new string[]{"java.beans.PropertyVetoException"})]
            public virtual void vetoableChange(global::java.beans.PropertyChangeEvent evt)
            {
                var element = (Element) evt.getSource();
                if (global::java.lang.String.instancehelper_equals(evt.getPropertyName(), "x_position"))
                {
                    var newX = ((global::java.lang.Integer) evt.getNewValue()).intValue();
                    if (newX < this.Owner.getX() || newX + element.getWidth() > this.Owner.getX() + this.Owner.getWidth())
                    {
                        throw new global::java.beans.PropertyVetoException("move outside forbidden", evt);
                    }
                }
                else if (global::java.lang.String.instancehelper_equals(evt.getPropertyName(), "width"))
                {
                    var newWidth = ((global::java.lang.Integer) evt.getNewValue()).intValue();
                    // For a width change, the element's current x is checked against the left edge
                    // again, together with the new right edge.
                    if (element.getX() < this.Owner.getX() || element.getX() + newWidth > this.Owner.getX() + this.Owner.getWidth())
                    {
                        throw new global::java.beans.PropertyVetoException("move outside forbidden", evt);
                    }
                }
                else if (global::java.lang.String.instancehelper_equals(evt.getPropertyName(), "y_position"))
                {
                    var newY = ((global::java.lang.Integer) evt.getNewValue()).intValue();
                    if (newY < this.Owner.getY() || newY + element.getHeight() > this.Owner.getY() + this.Owner.getHeight())
                    {
                        throw new global::java.beans.PropertyVetoException("move outside forbidden", evt);
                    }
                }
                else if (global::java.lang.String.instancehelper_equals(evt.getPropertyName(), "height"))
                {
                    var newHeight = ((global::java.lang.Integer) evt.getNewValue()).intValue();
                    // For a height change, the element's current y is checked against the top edge
                    // again, together with the new bottom edge.
                    if (element.getY() < this.Owner.getY() || element.getY() + newHeight > this.Owner.getY() + this.Owner.getHeight())
                    {
                        throw new global::java.beans.PropertyVetoException("move outside forbidden", evt);
                    }
                }
            }

            // .NET serialization is delegated to the runtime's Java serialization helpers, so the
            // Owner reference is written and restored with the listener.
            [System.Security.SecurityCritical]
            [HideFromJava]
            protected virtual void GetObjectData(SerializationInfo @__info, StreamingContext @__context) => global::ikvm.@internal.Serialization.writeObject(this, @__info);

            void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) => this.GetObjectData(info, context);

            [HideFromJava]
            protected MoveVetoListener(SerializationInfo @__info, StreamingContext @__context) => global::ikvm.@internal.Serialization.readObject(this, @__info);
        }

        // Lookup tables indexed by enum ordinal that map constants to the small case numbers used
        // by parseElement's switches. Entries left at 0 match no case.
        [InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
        [EnclosingMethod(null, null, null)]
        [Modifiers(Modifiers.Super | Modifiers.Synthetic)]
        internal class EnumMaps : global::java.lang.Object
        {
            [Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
            internal static int[] ElementTypeOrdinals;
            [Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
            internal static int[] XmlTagOrdinals;

            [LineNumberTable(new byte[]{159, 21, 130, byte.MaxValue, 29, 75})]
            static EnumMaps()
            {
                // Only XMLTag.Element is given a case number; every other tag stays 0, which
                // parseElement treats as not handled.
                EnumMaps.XmlTagOrdinals = new int[global::cytanor.report.parser.XMLTag.values().Length];
                try
                {
                    // A NoSuchFieldError leaves the entry at 0, so the matching case is never
                    // taken and no element of that kind is created.
                    EnumMaps.XmlTagOrdinals[global::cytanor.report.parser.XMLTag.Element.ordinal()] = 1;
                }
                catch (global::java.lang.NoSuchFieldError)
                {
                }
                // Seven element types are mapped to cases 1 to 7; each mapping has its own try, so
                // one failure does not stop the rest from being filled.
                EnumMaps.ElementTypeOrdinals = new int[Element.ElementType.values().Length];
                try
                {
                    EnumMaps.ElementTypeOrdinals[Element.ElementType.LineInstance.ordinal()] = 1;
                }
                catch (global::java.lang.NoSuchFieldError)
                {
                }
                try
                {
                    EnumMaps.ElementTypeOrdinals[Element.ElementType.BoxInstance.ordinal()] = 2;
                }
                catch (global::java.lang.NoSuchFieldError)
                {
                }
                try
                {
                    EnumMaps.ElementTypeOrdinals[Element.ElementType.TextInstance.ordinal()] = 3;
                }
                catch (global::java.lang.NoSuchFieldError)
                {
                }
                try
                {
                    EnumMaps.ElementTypeOrdinals[Element.ElementType.FieldElementInstance.ordinal()] = 4;
                }
                catch (global::java.lang.NoSuchFieldError)
                {
                }
                try
                {
                    EnumMaps.ElementTypeOrdinals[Element.ElementType.JavaBeanInstance.ordinal()] = 5;
                }
                catch (global::java.lang.NoSuchFieldError)
                {
                }
                try
                {
                    EnumMaps.ElementTypeOrdinals[Element.ElementType.BlobFieldInstance.ordinal()] = 6;
                }
                catch (global::java.lang.NoSuchFieldError)
                {
                }
                try
                {
                    EnumMaps.ElementTypeOrdinals[Element.ElementType.PictureInstance.ordinal()] = 7;
                }
                catch (global::java.lang.NoSuchFieldError)
                {
                }
            }
        }
    }
}
