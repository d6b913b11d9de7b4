/*
 * Models one row or column header of a cross-tab. It owns a Group bound to the header's field, an
 * optional FieldElement that shows the group name, and a Text holding the total label, plus
 * suppression flags, a background color, their formulas and its bounds. The constructor builds
 * these parts directly; during loading, the SAX-style callbacks parseElement and ParseProperty
 * fill the same state, and parseEndElement rebinds the field element to the group-name field.
 * WriteXml writes that state back out as an Element node. setReferences, resetReferences and
 * CollectFormulas pass work on to the owned group and elements.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.report.i18n;
using cytanor.report.list;
using cytanor.report.parser;
using cytanor.report.util;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.beans;
using java.io;
using java.lang;
using java.util;
using javax.annotation;
using org.w3c.dom;
using org.xml.sax;
namespace cytanor.report
{
	/// <summary>
	/// A header belongs to one CrossTab and one CrossTabHeaderList, both fixed at construction, and
	/// registers its child elements with the cross-tab's change handler.
	/// </summary>
	[Implements(new string[]
	{
		"cytanor.report.parser.NodeParser",
		"java.io.Serializable"
	})]
	[System.Serializable]
	[SourceFile("SourceFile")]
	public class CrossTabHeader : java.lang.Object, NodeParser, java.io.Serializable.__Interface, ISerializable
	{
		// Lookup tables that turn an enum constant's ordinal into a small case number for the
		// switches in ParseProperty and parseElement; any slot not assigned below stays 0 and so
		// matches no case.
		[Modifiers(Modifiers.Synthetic | Modifiers.Super)]
		internal class SwitchMaps : java.lang.Object
		{
			/// <summary>
			/// Case numbers: 1 and 2 mark ignored property groups, 3 to 5 mark groups parsed as
			/// properties, and 6 marks the Element tag.
			/// </summary>
			[Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			internal static int[] xmlTagSwitchMap;

			/// <summary>
			/// Case 1 selects a Text child and case 2 selects a FieldElement child.
			/// </summary>
			[Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			internal static int[] elementTypeSwitchMap;

			/// <summary>
			/// Case 1 is the group-label flag, 2 the subtotal flag and 3 the background color,
			/// matching the switch in ParseProperty.
			/// </summary>
			[Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			internal static int[] propertySwitchMap;

			/// <summary>
			/// The body is empty; calling it only makes sure the static constructor below has run
			/// before the tables are read.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public static void InitializeStatics()
			{
			}

			/// <summary>
			/// Each table is sized by the enum's values().Length, so every ordinal is a valid
			/// index. Each assignment is guarded on its own: an error that maps to NoSuchFieldError
			/// is swallowed and leaves that slot at 0, while any other exception is rethrown.
			/// </summary>
			static SwitchMaps()
			{
				propertySwitchMap = new int[CrossTab.CrossTabProperty.values().Length];
				try
				{
					propertySwitchMap[CrossTab.CrossTabProperty.SuppressGroupLabel.ordinal()] = 1;
				}
				catch (System.Exception obj)
				{
					if (ByteCodeHelper.MapException<NoSuchFieldError>(obj, ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					propertySwitchMap[CrossTab.CrossTabProperty.SuppressSubTotal.ordinal()] = 2;
				}
				catch (System.Exception obj2)
				{
					if (ByteCodeHelper.MapException<NoSuchFieldError>(obj2, ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					propertySwitchMap[CrossTab.CrossTabProperty.BackgroundColor.ordinal()] = 3;
				}
				catch (System.Exception obj3)
				{
					if (ByteCodeHelper.MapException<NoSuchFieldError>(obj3, ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				elementTypeSwitchMap = new int[Element.ElementType.values().Length];
				try
				{
					elementTypeSwitchMap[Element.ElementType.TextInstance.ordinal()] = 1;
				}
				catch (System.Exception obj4)
				{
					if (ByteCodeHelper.MapException<NoSuchFieldError>(obj4, ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					elementTypeSwitchMap[Element.ElementType.FieldElementInstance.ordinal()] = 2;
				}
				catch (System.Exception obj5)
				{
					if (ByteCodeHelper.MapException<NoSuchFieldError>(obj5, ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				xmlTagSwitchMap = new int[XMLTag.values().Length];
				try
				{
					xmlTagSwitchMap[XMLTag.CommonProperties.ordinal()] = 1;
				}
				catch (System.Exception obj6)
				{
					if (ByteCodeHelper.MapException<NoSuchFieldError>(obj6, ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					xmlTagSwitchMap[XMLTag.HyperlinkProperties.ordinal()] = 2;
				}
				catch (System.Exception obj7)
				{
					if (ByteCodeHelper.MapException<NoSuchFieldError>(obj7, ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					xmlTagSwitchMap[XMLTag.BorderProperties.ordinal()] = 3;
				}
				catch (System.Exception obj8)
				{
					if (ByteCodeHelper.MapException<NoSuchFieldError>(obj8, ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					xmlTagSwitchMap[XMLTag.eur.ordinal()] = 4;
				}
				catch (System.Exception obj9)
				{
					if (ByteCodeHelper.MapException<NoSuchFieldError>(obj9, ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					xmlTagSwitchMap[XMLTag.eus.ordinal()] = 5;
				}
				catch (System.Exception obj10)
				{
					if (ByteCodeHelper.MapException<NoSuchFieldError>(obj10, ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					xmlTagSwitchMap[XMLTag.Element.ordinal()] = 6;
				}
				catch (System.Exception obj11)
				{
					if (ByteCodeHelper.MapException<NoSuchFieldError>(obj11, ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
			}
		}

		// Supplies the Renderer, ParentSection and change handler that every element created here
		// uses.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private CrossTab crossTab;

		// Decides whether this header is a row or a column, and whether it is the last header in
		// its list (see GetEffectiveElement).
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private CrossTabHeaderList headerList;

		// Created once in the constructor and never replaced; the header's field binding is stored
		// here, not in this class.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private Group group;

		// Stays null when the header is built without a field and no FieldElement child is parsed.
		private FieldElement fieldElement;

		// The total label; the constructor always sets a default one through CreateTotalText.
		private Text text;

		private bool suppressTotal;

		private FormulaField suppressTotalFormula;

		private bool suppressGroupLabel;

		private FormulaField suppressGroupLabelFormula;

		// Starts at -1. WriteBorderProperties writes it only when it differs from the Element
		// defaults.
		private int backColor = -1;

		private FormulaField backColorFormula;

		// Bounds are kept as given, with no clamping, unlike the clamping ApplyBounds does for
		// child elements.
		private int x;

		private int y;

		private int width;

		private int height;

		// Cache filled lazily by GetOrCreateRenderElement and emptied by ClearGeneratedElement.
		[System.Obsolete]
		[Deprecated]
		private Element renderElement;

		[LineNumberTable(new byte[]
		{
			159,
			85,
			162,
			104,
			116
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetText(Text t)
		{
			// The listener forwards later edits of the text to the cross-tab; a null t fails on
			// this call.
			this.text = t;
			t.addPropertyChangeListener(this.crossTab.GetChangeHandler());
		}

		[LineNumberTable(new byte[]
		{
			159,
			97,
			66,
			106,
			106,
			106,
			106
		})]
		internal virtual void SetBounds(params int[] iarr)
		{
			// Expects at least four values in the order x, y, width, height; a shorter array
			// throws before all fields are set.
			this.x = iarr[0];
			this.y = iarr[1];
			this.width = iarr[2];
			this.height = iarr[3];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			88,
			98,
			104,
			104,
			100,
			136,
			116
		})]
		internal virtual void SetFieldElement([Nonnull] FieldElement fe)
		{
			// The element's field, when it has one, is marked compact before the change listener
			// is attached.
			this.fieldElement = fe;
			Field field = fe.getField();
			if (field != null)
			{
				field.IsCompact = true;
			}
			fe.addPropertyChangeListener(this.crossTab.GetChangeHandler());
		}

		[LineNumberTable(412)]
		public virtual int getBackColor()
		{
			return this.backColor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[javax.annotation.Nullable]
		[LineNumberTable(443)]
		public virtual FormulaField getBackColorFormula()
		{
			// The stored formula, which may be null, and the plain color widened to long both go
			// to PropertyConstants.setPropertyDefault, whose result is returned; the two
			// suppress-formula getters follow the same pattern.
			return PropertyConstants.setPropertyDefault(this.backColorFormula, (long)this.getBackColor());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(351)]
		[javax.annotation.Nullable]
		public virtual Field getField()
		{
			return this.group.getField();
		}

		[LineNumberTable(new byte[]
		{
			159,
			47,
			66,
			105,
			140
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[javax.annotation.Nullable]
		public virtual FieldElement getFieldElement()
		{
			// Every call resets the element's font cache before handing the element out.
			if (this.fieldElement != null)
			{
				this.fieldElement.ResetFontCache();
			}
			return this.fieldElement;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[javax.annotation.Nullable]
		[LineNumberTable(341)]
		public virtual Group getGroup()
		{
			// The group itself always exists, but it is reported as null until a field has been
			// bound to it.
			return (this.group.getField() != null) ? this.group : null;
		}

		[LineNumberTable(135)]
		public virtual int getHeight()
		{
			return this.height;
		}

		[javax.annotation.Nullable]
		[LineNumberTable(328)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual FormulaField getSuppressGroupLabelFormula()
		{
			return PropertyConstants.setPropertyDefault(this.suppressGroupLabelFormula, this.getSuppressGroupLabel());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(267)]
		[javax.annotation.Nullable]
		public virtual FormulaField getSuppressTotalFormula()
		{
			return PropertyConstants.setPropertyDefault(this.suppressTotalFormula, this.getSuppressTotal());
		}

		[LineNumberTable(125)]
		public virtual int getWidth()
		{
			return this.width;
		}

		[LineNumberTable(105)]
		public virtual int getX()
		{
			return this.x;
		}

		[LineNumberTable(115)]
		public virtual int getY()
		{
			return this.y;
		}

		[LineNumberTable(new byte[]
		{
			159,
			43,
			162,
			104
		})]
		public virtual void setBackColor(int backColor)
		{
			this.backColor = backColor;
		}

		[LineNumberTable(new byte[]
		{
			159,
			35,
			66,
			108,
			110,
			107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setBackColorFormula(FormulaField backColorFormula)
		{
			// The old formula is reset and detached before it is replaced. Token 1073 is the same
			// one ParseProperty routes to this setter and WriteBorderProperties checks against the
			// defaults.
			FormulaField.ResetAndDetach(this.backColorFormula);
			this.backColorFormula = ReportComponent.ApplyFormula(backColorFormula, 1073, "background color", null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			52,
			66,
			111
		})]
		public virtual void setField(Field field)
		{
			this.group.setField(field);
		}

		[LineNumberTable(new byte[]
		{
			159,
			68,
			97,
			67,
			104
		})]
		public virtual void setSuppressGroupLabel(bool suppressGroupLabel)
		{
			// The round trip through an int leaves the value unchanged; true stays true.
			int num = suppressGroupLabel ? 1 : 0;
			this.suppressGroupLabel = (num != 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			66,
			130,
			108,
			120
		})]
		public virtual void setSuppressGroupLabelFormula(FormulaField newFormula)
		{
			// Token 451 is the one ParseProperty routes here, and the label matches the one
			// WriteHeaderProperties writes for this formula.
			FormulaField.ResetAndDetach(this.suppressGroupLabelFormula);
			this.suppressGroupLabelFormula = ReportComponent.ApplyFormula(newFormula, 451, "suppressGroupLabel", null);
		}

		[LineNumberTable(new byte[]
		{
			159,
			73,
			97,
			67,
			104
		})]
		public virtual void setSuppressTotal(bool suppressTotal)
		{
			// Stores the flag unchanged, the same way setSuppressGroupLabel does.
			int num = suppressTotal ? 1 : 0;
			this.suppressTotal = (num != 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			71,
			130,
			108,
			120
		})]
		public virtual void setSuppressTotalFormula(FormulaField newFormula)
		{
			// Token 452 is the one ParseProperty routes here; the label "suppressGroupTotal"
			// matches the one WriteHeaderProperties uses.
			FormulaField.ResetAndDetach(this.suppressTotalFormula);
			this.suppressTotalFormula = ReportComponent.ApplyFormula(newFormula, 452, "suppressGroupTotal", null);
		}

		[LineNumberTable(318)]
		public virtual bool getSuppressGroupLabel()
		{
			return this.suppressGroupLabel;
		}

		[LineNumberTable(256)]
		public virtual bool getSuppressTotal()
		{
			return this.suppressTotal;
		}

		[LineNumberTable(370)]
		public virtual Text getText()
		{
			return this.text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Nonnull]
		[LineNumberTable(new byte[]
		{
			159,
			119,
			130,
			119,
			63,
			18
		})]
		internal virtual Element GetEffectiveElement()
		{
			// Without a field element, the text is returned. With one, the field element is
			// returned when the list indents labels or this header is the list's last entry,
			// compared by reference. Example: in a list of three headers without indenting,
			// headers 0 and 1 return their text and header 2 returns its field element; with
			// indenting, all three return the field element.
			return (this.fieldElement == null) ? this.text : ((this.headerList.getIndentLabel() || this.headerList.get(this.headerList.size() - 1) == this) ? this.fieldElement : this.text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[System.Obsolete]
		[Nonnull]
		[LineNumberTable(new byte[]
		{
			159,
			94,
			98,
			105,
			105,
			159,
			11,
			191,
			15
		})]
		[Deprecated]
		internal virtual Element GetOrCreateRenderElement()
		{
			// The element is built once and then reused, so a later change in row or column
			// orientation is not reflected until ClearGeneratedElement empties the cache.
			if (this.renderElement == null)
			{
				if (this.isRow())
				{
					// Rows get a CrossTabHeaderElement2; columns get a CrossTabHeaderElement that
					// also receives the cross-tab itself. Each static set-up call runs just before
					// its constructor.
					CrossTabHeaderElement2.ResetStaticState();
					this.renderElement = new CrossTabHeaderElement2(this, this.crossTab.Renderer, this.crossTab.ParentSection);
				}
				else
				{
					CrossTabHeaderElement.InitializeStatics9();
					this.renderElement = new CrossTabHeaderElement(this, this.crossTab.Renderer, this.crossTab.ParentSection, this.crossTab);
				}
			}
			return this.renderElement;
		}

		[LineNumberTable(new byte[]
		{
			159,
			90,
			66,
			104
		})]
		[System.Obsolete]
		[Deprecated]
		internal virtual void ClearGeneratedElement()
		{
			// Makes the next GetOrCreateRenderElement call build a new element.
			this.renderElement = null;
		}

		[LineNumberTable(new byte[]
		{
			158,
			209,
			130,
			104,
			102,
			191,
			8,
			150,
			123,
			123,
			123,
			255,
			5,
			56,
			230,
			76,
			105,
			142,
			105,
			174,
			105,
			240,
			69,
			127,
			34
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void WriteXml(PrintWriter pw, int i)
		{
			// i is raised once, so every child section nests one level deeper than the Element
			// tag. The output order is: opening tag with type and bounds, header properties,
			// border properties, text, field element, closing tag.
			string indent = BaseUtils.getIndent(i);
			i++;
			pw.print(indent + "<" + "Element" + XmlHelper.FormatAttribute("type", this.getTypeAsString()) + XmlHelper.FormatAttribute("x_position", XmlHelper.IntToString(this.getX())) + XmlHelper.FormatAttribute("y_position", XmlHelper.IntToString(this.getY())) + XmlHelper.FormatAttribute("width", XmlHelper.IntToString(this.getWidth())) + XmlHelper.FormatAttribute("height", XmlHelper.IntToString(this.getHeight())) + ">\n");
			this.WriteHeaderProperties(pw, i);
			// Element.DefaultProperties serves as the baseline, so a default background color is
			// left out.
			this.WriteBorderProperties(pw, i, Element.DefaultProperties);
			if (this.text != null)
			{
				this.text.WriteElementXml(pw, i);
			}
			if (this.fieldElement != null)
			{
				this.fieldElement.WriteElementXml(pw, i);
			}
			pw.print(indent + "<" + "/" + "Element" + ">\n");
		}

		[LineNumberTable(new byte[]
		{
			159,
			102,
			130,
			104
		})]
		internal virtual void setWidth(int width)
		{
			this.width = width;
		}

		[LineNumberTable(new byte[]
		{
			159,
			106,
			66,
			104
		})]
		internal virtual void setX(int x)
		{
			this.x = x;
		}

		[LineNumberTable(new byte[]
		{
			159,
			9,
			98,
			112,
			112,
			112,
			112,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyBounds(Element e, int[] iarr)
		{
			// Negative values are clamped to 0 while positives pass through; for example {-5, 10,
			// 80, -1} gives x 0, y 10, width 80, height 0. Elements set up here are also flagged
			// as inside a cross-tab.
			e.setX(java.lang.Math.max(iarr[0], 0));
			e.setY(java.lang.Math.max(iarr[1], 0));
			e.setWidth(java.lang.Math.max(iarr[2], 0));
			e.setHeight(java.lang.Math.max(iarr[3], 0));
			e.InCrossTab = true;
		}

		[LineNumberTable(new byte[]
		{
			158,
			216,
			162,
			104,
			102,
			135,
			116,
			189,
			105,
			211,
			109,
			127,
			22,
			109,
			159,
			34
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WriteBorderProperties(PrintWriter pw, int i, TypedValueMap defaults)
		{
			// Properties are gathered in a buffer first, so the BorderProperties wrapper is
			// written only when at least one entry exists.
			string indent = BaseUtils.getIndent(i);
			i++;
			StringBuilder stringBuilder = new StringBuilder();
			// The color is compared with the default under token 1073 and written only when it
			// differs; the formula is written whenever one is set.
			if (!defaults.MatchesInt(1073, this.getBackColor()))
			{
				XmlHelper.AppendProperty(stringBuilder, i, Element.BorderProperty.BackgroundColorInstance.name(), XmlHelper.IntToString(this.getBackColor()));
			}
			if (this.backColorFormula != null)
			{
				this.backColorFormula.WriteXml(stringBuilder, i, "background color");
			}
			if (stringBuilder.length() > 0)
			{
				pw.print(indent + "<" + "BorderProperties" + ">\n");
				pw.print(stringBuilder.toString());
				pw.print(indent + "<" + "/" + "BorderProperties" + ">\n");
			}
		}

		[LineNumberTable(new byte[]
		{
			158,
			255,
			130,
			205,
			218,
			227,
			61,
			130,
			167,
			108,
			120,
			105,
			105,
			110,
			101,
			106,
			159,
			8,
			105,
			131,
			105,
			131,
			201,
			132,
			100,
			131,
			159,
			3,
			109,
			131,
			109,
			131,
			173
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private NodeParser ParseProperty(string str, Attributes atts)
		{
			// str is the property name and value is the plain setting. An unknown name becomes
			// DefaultAttribute instead of throwing; that constant maps to 0 in propertySwitchMap
			// and is therefore ignored below.
			string value = atts.getValue("value");
			CrossTab.CrossTabProperty pV;
			try
			{
				pV = CrossTab.CrossTabProperty.valueOf(str);
			}
			catch (IllegalArgumentException)
			{
				pV = CrossTab.CrossTabProperty.DefaultAttribute;
			}
			// A formula property creates a new FormulaField and returns it as the NodeParser for
			// the element's nested content. The propertyType token decides which setter attaches
			// it.
			if (pV == CrossTab.CrossTabProperty.PropertyFormula)
			{
				FormulaField.InitializeFormulaFieldStatics();
				FormulaField formulaField = new FormulaField(this.crossTab.Renderer);
				formulaField.setFormulaType(3);
				formulaField.valueType = -1;
				string value2 = atts.getValue("propertyType");
				// When propertyType is missing or matches none of the three tokens, the formula is
				// still returned but is attached to nothing.
				if (value2 != null)
				{
					switch (PropertyConstants.toToken(value2))
					{
						case 451:
							this.setSuppressGroupLabelFormula(formulaField);
							break;
						case 452:
							this.setSuppressTotalFormula(formulaField);
							break;
						case 1073:
							this.setBackColorFormula(formulaField);
							break;
					}
				}
				return formulaField;
			}
			// A plain property with no value attribute leaves all state unchanged.
			if (value == null)
			{
				return null;
			}
			// parseBoolean yields true only for "true" in any letter case and false for anything
			// else, while parseInt throws NumberFormatException on text that is not an integer,
			// and that exception is not caught here.
			switch (SwitchMaps.propertySwitchMap[pV.ordinal()])
			{
				case 1:
					this.suppressGroupLabel = java.lang.Boolean.parseBoolean(value);
					break;
				case 2:
					this.suppressTotal = java.lang.Boolean.parseBoolean(value);
					break;
				case 3:
					this.backColor = Integer.parseInt(value);
					break;
			}
			return null;
		}

		[LineNumberTable(720)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string getTypeAsString()
		{
			// This is the type attribute WriteXml writes on the opening Element tag.
			return this.isRow() ? "CrosstabRow" : "CrosstabColumn";
		}

		[LineNumberTable(new byte[]
		{
			159,
			82,
			98,
			127,
			3,
			104,
			104,
			127,
			9
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Text CreateTotalText()
		{
			// Builds a single-paragraph Text holding the "CTTotalText" message for the renderer's
			// current locale; the constructor uses it as the default total label.
			Text.InitializeStatics6();
			Text text = new Text(this.crossTab.Renderer, this.crossTab.ParentSection);
			text.InCrossTab = true;
			Paragraph paragraph = text.addParagraph();
			paragraph.addTextPart(Msg.getMsg(this.crossTab.Renderer.currentLocale, "CTTotalText", new object[0]));
			return text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(84)]
		public virtual bool isRow()
		{
			return this.headerList.isRow();
		}

		[LineNumberTable(new byte[]
		{
			158,
			225,
			66,
			104,
			102,
			135,
			125,
			105,
			179,
			125,
			105,
			179,
			109,
			118,
			127,
			18,
			104,
			159,
			30
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WriteHeaderProperties(PrintWriter pw, int i)
		{
			// Unlike the back color, both flags are appended whatever their value, while each
			// formula is appended only when it is set. The wrapper tag name depends on whether
			// this is a row or a column.
			string indent = BaseUtils.getIndent(i);
			i++;
			StringBuilder stringBuilder = new StringBuilder();
			XmlHelper.AppendProperty(stringBuilder, i, CrossTab.CrossTabProperty.SuppressGroupLabel.name(), XmlHelper.BoolToString(this.suppressGroupLabel));
			if (this.suppressGroupLabelFormula != null)
			{
				this.suppressGroupLabelFormula.WriteXml(stringBuilder, i, "suppressGroupLabel");
			}
			XmlHelper.AppendProperty(stringBuilder, i, CrossTab.CrossTabProperty.SuppressSubTotal.name(), XmlHelper.BoolToString(this.suppressTotal));
			if (this.suppressTotalFormula != null)
			{
				this.suppressTotalFormula.WriteXml(stringBuilder, i, "suppressGroupTotal");
			}
			if (stringBuilder.length() > 0)
			{
				string text = this.isRow() ? "CrossTabRowProperties" : "CrossTabColumnProperties";
				pw.print(indent + "<" + text + ">\n");
				pw.print(stringBuilder);
				pw.print(indent + "<" + "/" + text + ">\n");
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			127,
			98,
			233,
			49,
			232,
			80,
			104,
			104,
			147,
			120,
			132,
			125,
			109,
			119,
			109,
			146,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CrossTabHeader(CrossTab crossTab, CrossTabHeaderList headers, Field field)
		{
			// The GroupField created over the new group is marked compact but is not stored in
			// this class.
			this.crossTab = crossTab;
			this.headerList = headers;
			this.group = new Group(crossTab.Renderer, crossTab);
			new GroupField(crossTab.Renderer, this.group).IsCompact = true;
			// With a field, the field element shows the group's group-name field and the group is
			// bound to the given field. Without one, no field element exists, so
			// GetEffectiveElement falls back to the text. Either way, a default total text is
			// installed.
			if (field != null)
			{
				FieldElement.EnsureTypeInitialized();
				this.fieldElement = new FieldElement(crossTab.Renderer, crossTab.ParentSection);
				this.fieldElement.InCrossTab = true;
				this.fieldElement.setField(this.group.getGroupNameField());
				this.group.setField(field);
				this.fieldElement.addPropertyChangeListener(crossTab.GetChangeHandler());
			}
			this.SetText(this.CreateTotalText());
		}

		[LineNumberTable(new byte[]
		{
			159,
			104,
			98,
			104
		})]
		internal virtual void setY(int y)
		{
			this.y = y;
		}

		[LineNumberTable(new byte[]
		{
			159,
			100,
			162,
			104
		})]
		internal virtual void setHeight(int height)
		{
			this.height = height;
		}

		[LineNumberTable(453)]
		public virtual bool isDOMParser()
		{
			// Returning false keeps this parser on the SAX-style callbacks, so parseDOM is not
			// relied on.
			return false;
		}

		[LineNumberTable(463)]
		[Signature("(Lorg/w3c/dom/Node;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
		[Throws(new string[]
		{
			"cytanor.report.parser.FatalParserException"
		})]
		public virtual void parseDOM(Node node, Map parserMap)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lcom/solrivik/report/parser/XMLTag;Ljava/lang/String;Lorg/xml/sax/Attributes;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)Lcom/solrivik/report/parser/NodeParser;")]
		[Throws(new string[]
		{
			"cytanor.report.parser.FatalParserException"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			24,
			98,
			100,
			191,
			11,
			195,
			170,
			104,
			154,
			104,
			109,
			103,
			135,
			188,
			3,
			99,
			136,
			159,
			2,
			127,
			4,
			106,
			105,
			164,
			159,
			8,
			104,
			110,
			142,
			110,
			108,
			151,
			127,
			8,
			99,
			232,
			71
		})]
		public virtual NodeParser parseElement(XMLTag group, string tag, Attributes atts, Map parserMap)
		{
			// Inside a group, tags in CommonProperties or HyperlinkProperties are skipped and tags
			// in BorderProperties, eur or eus are treated as properties. Other groups, and a null
			// group, fall through to the lookup by tag name.
			if (group != null)
			{
				switch (SwitchMaps.xmlTagSwitchMap[group.ordinal()])
				{
					case 1:
					case 2:
						return null;
					case 3:
					case 4:
					case 5:
						return this.ParseProperty(tag, atts);
				}
			}
			XMLTag valueOf = XMLTag.getValueOf(tag);
			// Only the Element tag (case 6) creates anything; every other tag returns null.
			switch (SwitchMaps.xmlTagSwitchMap[valueOf.ordinal()])
			{
				case 6:
				{
					// Bounds are read before the type is checked and are applied through
					// ApplyBounds, so negative values become 0.
					int[] array = ReportLoaderHelper.ReadBounds(atts);
					string value = atts.getValue("type");
					if (value != null)
					{
						// An unknown type string is logged and falls back to
						// DefaultElementTypeInstance, which maps to 0, so nothing is created.
						Element.ElementType elementType = Element.ElementType.DefaultElementTypeInstance;
						try
						{
							elementType = Element.ElementType.valueOf(value);
						}
						catch (IllegalArgumentException parseError)
						{
							BaseUtils.printStackTrace(parseError);
						}
						switch (SwitchMaps.elementTypeSwitchMap[elementType.ordinal()])
						{
							case 1:
							{
								// The new Text replaces the current total text and is returned so
								// its nested content is parsed into it.
								Text.InitializeStatics6();
								Text text = new Text(this.crossTab.Renderer, this.crossTab.ParentSection);
								this.ApplyBounds(text, array);
								this.SetText(text);
								return text;
							}
							case 2:
							{
								// The field element starts out bound to an UnknownField linked to
								// this header's group, and parseEndElement later rebinds it. Java
								// exceptions are logged and the method goes on to return null,
								// while other exceptions are rethrown.
								Fields.UnknownField unknownField;
								try
								{
									FieldElement.EnsureTypeInitialized();
									this.fieldElement = new FieldElement(this.crossTab.Renderer, this.crossTab.ParentSection);
									unknownField = new Fields.UnknownField();
									this.fieldElement.setField(unknownField);
									unknownField.setGroup(this.group);
									this.ApplyBounds(this.fieldElement, array);
									this.fieldElement.ResetFontCache();
									this.fieldElement.addPropertyChangeListener(this.crossTab.GetChangeHandler());
									FieldElement result = this.fieldElement;
									return result;
								}
								catch (System.Exception obj)
								{
									java.lang.Exception error = ByteCodeHelper.MapException<java.lang.Exception>(obj, ByteCodeHelper.MapFlags.None);
									if (error == null)
									{
										throw;
									}
									BaseUtils.printStackTrace(error);
								}
								break;
							}
						}
					}
					break;
				}
			}
			return null;
		}

		[LineNumberTable(new byte[]
		{
			159,
			5,
			66,
			104,
			105,
			118,
			185
		})]
		[Signature("(Lcom/solrivik/report/parser/XMLTag;Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.report.parser.FatalParserException"
		})]
		public virtual void parseEndElement(XMLTag group, string tag, Map parserMap)
		{
			// When an Element closes and the field element has a bound field, the field element is
			// rebound to the group's group-name field, the same binding the constructor sets up.
			XMLTag valueOf = XMLTag.getValueOf(tag);
			if (valueOf == XMLTag.Element && this.fieldElement != null && this.fieldElement.BoundField != null)
			{
				this.fieldElement.setField(this.group.getGroupNameField());
			}
		}

		[LineNumberTable(563)]
		[Signature("(Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
		public virtual void parseText(string text, Map parserMap)
		{
		}

		[LineNumberTable(new byte[]
		{
			158,
			242,
			162,
			105,
			140,
			105,
			140,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void setReferences()
		{
			// Each child is updated only when present; the group is always updated, and always
			// last.
			if (this.fieldElement != null)
			{
				this.fieldElement.setReferences();
			}
			if (this.text != null)
			{
				this.text.setReferences();
			}
			this.group.setReferences();
		}

		[LineNumberTable(new byte[]
		{
			158,
			238,
			98,
			140,
			113,
			109,
			105,
			104,
			100,
			135,
			122,
			146,
			173,
			140,
			105,
			140,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void resetReferences()
		{
			// This step runs only when the group has no field yet and the field element holds a
			// GroupField; the group's field is then recovered from that GroupField.
			if (this.fieldElement != null)
			{
				if (this.group.getField() == null)
				{
					Field field = this.fieldElement.getField();
					if (field is GroupField)
					{
						Field field2 = field.getField();
						// When the inner field is missing, an UnknownField takes its place and a
						// report error is recorded on the renderer, so the group still ends up
						// with a field.
						if (field2 == null)
						{
							field2 = new Fields.UnknownField();
							ReportException value = ReportExceptionFactory.createReportException(ReportErrorCode.fsl, new object[]
							{
								"Crosstab column/row field not readed."
							});
							this.crossTab.Renderer.AddError(value);
						}
						this.group.setField(field2);
					}
				}
				// Children are reset after the group's field has been recovered, and the group
				// itself is reset last.
				this.fieldElement.resetReferences();
			}
			if (this.text != null)
			{
				this.text.resetReferences();
			}
			this.group.resetReferences();
		}

		[LineNumberTable(new byte[]
		{
			158,
			231,
			130,
			110,
			110,
			110,
			108,
			115,
			115,
			109,
			109,
			108,
			47,
			231,
			69
		})]
		[Signature("(Ljava/util/List<Lcom/solrivik/report/FormulaField;>;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void CollectFormulas([Nonnull] List l)
		{
			// The getters may return null, so the list can receive null entries. The order is:
			// back color, suppress total, suppress label, group name, group direction, then each
			// specified-order formula from index 0 to count minus 1.
			l.add(this.getBackColorFormula());
			l.add(this.getSuppressTotalFormula());
			l.add(this.getSuppressGroupLabelFormula());
			if (this.group != null)
			{
				l.add(this.group.getGroupNameFormula());
				l.add(this.group.getGroupDirectionFormula());
				SpecifiedOrder specifiedOrder = this.group.getSpecifiedOrder();
				if (specifiedOrder != null && specifiedOrder.getCount() > 0)
				{
					for (int i = 0; i < specifiedOrder.getCount(); i++)
					{
						l.add(specifiedOrder.getFormulaField(i));
					}
				}
			}
		}

		[HideFromJava]
		public static implicit operator java.io.Serializable(CrossTabHeader crossTabHeader)
		{
			java.io.Serializable result;
			// The wrapper struct only holds a reference to this header.
			result.__ref__ = crossTabHeader;
			return result;
		}

		[HideFromJava]
		[System.Security.SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Serialization.writeObject writes this object's state into info; the protected
			// constructor below reads it back with readObject.
			Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Forwards to the protected virtual method so subclasses can override the behavior.
			this.GetObjectData(info, context);
		}

		[HideFromJava]
		protected CrossTabHeader(SerializationInfo info, StreamingContext context)
		{
			// State is restored from info through Serialization.readObject.
			Serialization.readObject(this, info);
		}
	}
}
