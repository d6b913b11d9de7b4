/*
 * Defines an abstract report section that holds page-flow and suppression settings, each as a
 * plain flag plus an optional bound formula, keyed by numeric property ids from 1001 to 1092.
 * Values arrive from XML through parseElement, LoadAttribute and StoreFormulaField, or by id
 * through ApplyStringProperty and ApplyFormulaById. WriteProperties writes them back out, skipping
 * flags that match the shared defaults. While rendering, IsSuppressed and IsDrillDownSuppressed
 * evaluate their formulas once and cache the result until ResetResolvedCache clears it. getType
 * translates the internal type code inherited from ReportComponent into the public constants
 * declared here.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

using java.io;
using java.lang;
using java.util;
using org.xml.sax;

using IKVM.Attributes;

using cytanor.report.parser;
using cytanor.report.list;
namespace cytanor.report
{
	[System.Serializable]
	[SourceFile("SourceFile")]
	public abstract class Region : ReportComponent
	{
		/// <summary>
		/// Public region kinds returned by getType; they differ from the internal codes held in
		/// type, so for example internal 25 maps to PAGE_HEADER (1) and internal 34 maps to DETAIL
		/// (2).
		/// </summary>
		public const int PAGE_HEADER = 1;

		public const int PAGE_FOOTER = 4;

		public const int REPORT_HEADER = 0;

		public const int REPORT_FOOTER = 3;

		public const int GROUP_HEADER = 5;

		public const int GROUP_FOOTER = 6;

		public const int DETAIL = 2;

		/// <summary>
		/// Each setting below is a plain flag paired with an optional formula; the formula getters
		/// hand both to PropertyConstants.setPropertyDefault, and WriteProperties saves them
		/// separately.
		/// </summary>
		private bool newPageBefore;

		private FormulaField newPageBeforeFormula;

		private bool newPageAfter;

		private FormulaField newPageAfterFormula;

		private bool resetPageNumber;

		private FormulaField resetPageNumberFormula;

		private bool atBottomOfPage;

		private FormulaField atBottomOfPageFormula;

		private bool suppressOnDrillDown;

		private FormulaField suppressOnDrillDownFormula;

		/// <summary>
		/// Shared defaults keyed by property id, filled by the static constructor; WriteProperties
		/// omits a plain value that matches its entry here.
		/// </summary>
		private static TypedValueMap defaultValues;

		/// <summary>
		/// Cache flags are not serialized, so after deserialization they start false and both
		/// suppression results are evaluated again on first use.
		/// </summary>
		[NonSerialized]
		private bool suppressResolved;

		[NonSerialized]
		private bool suppressed;

		[NonSerialized]
		private bool drillDownResolved;

		[NonSerialized]
		private bool drillDownSuppressed;

		[LineNumberTable(new byte[]
		{
			158, 236, 162, 104, 104
		})]
		internal virtual void ResetResolvedCache()
		{
			// Clearing only the resolved markers is enough; the next IsSuppressed or
			// IsDrillDownSuppressed call recomputes the cached value and overwrites the stale one.
			suppressResolved = false;
			drillDownResolved = false;
		}

		[LineNumberTable(new byte[]
		{
			159, 49, 162, 139, 131, 139, 131, 139,
			131, 139, 131, 139, 131, 139, 131, 139,
			131
		})]
		public override int getType()
		{
			// Internal codes with no public constant, such as 23 (which getTypeAsString names
			// "Area"), fall through to -1.
			int result;
			if (type == 25)
			{
				result = 1;
			}
			else
			{
				if (type == 26)
				{
					result = 4;
				}
				else
				{
					if (type == 28)
					{
						result = 0;
					}
					else
					{
						if (type == 29)
						{
							result = 3;
						}
						else
						{
							if (type == 34)
							{
								result = 2;
							}
							else
							{
								if (type == 31)
								{
									result = 5;
								}
								else
								{
									if (type == 32)
									{
										result = 6;
									}
									else
									{
										result = -1;
									}
								}
							}
						}
					}
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 231, 130, 105, 104, 153
		})]
		internal virtual bool IsSuppressed(ReportRendererBase u)
		{
			// The result is computed once and then reused; changes to Suppress or SuppressFormula
			// after this point have no effect until ResetResolvedCache runs.
			if (!suppressResolved)
			{
				suppressResolved = true;
				// Evaluates the suppress formula with the plain Suppress flag as its fallback
				// value, passing null as the third argument.
				suppressed = FormulaEvaluator.EvaluateBool(SuppressFormula, Suppress, null);
			}
			return suppressed;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 227, 98, 105, 104, 111, 139
		})]
		internal virtual bool IsDrillDownSuppressed(ReportRendererBase u)
		{
			// Same one-time caching as IsSuppressed, but driven by the drill-down flag and
			// formula, with its own resolved marker.
			if (!drillDownResolved)
			{
				drillDownResolved = true;
				drillDownSuppressed = FormulaEvaluator.EvaluateBool(suppressOnDrillDownFormula, suppressOnDrillDown, null);
			}
			return drillDownSuppressed;
		}

		[LineNumberTable(new byte[]
		{
			159, 84, 65, 67, 104
		})]
		public virtual void setAtBottomOfPage(bool atBottomOfPage)
		{
			// The round trip through an int leaves the value unchanged, so this is a direct
			// assignment of the argument.
			int u = atBottomOfPage ? 1 : 0;
			this.atBottomOfPage = (u != 0);
		}

		[LineNumberTable(new byte[]
		{
			158, 247, 98, 159, 34, 135, 135, 135, 135, 135,
			135, 135, 135
		})]
		public virtual string getTypeAsString()
		{
			string result;
			// Gives readable names for internal type codes, including 23, which has no public
			// constant in getType; any other code yields "unknown".
			switch (type)
			{
			case 23:
				result = "Area";
				break;
			case 25:
				result = "PageHeader";
				break;
			case 26:
				result = "PageFooter";
				break;
			case 28:
				result = "ReportHeader";
				break;
			case 29:
				result = "ReportFooter";
				break;
			case 31:
				result = "GroupHeader";
				break;
			case 32:
				result = "GroupFooter";
				break;
			case 34:
				result = "Detail";
				break;
			default:
				result = "unknown";
				break;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 57, 162, 108, 110, 107
		})]
		public virtual void setSuppressOnDrillDownFormula(FormulaField newFormula)
		{
			// The old formula is reset and detached before the new one is bound, so a replaced
			// formula does not stay attached to this region.
			FormulaField.ResetAndDetach(suppressOnDrillDownFormula);
			// 1092 is the drill-down property id, the same id used in ApplyFormulaById,
			// ApplyStringProperty and defaultValues; the label matches the one WriteProperties
			// writes for this formula.
			suppressOnDrillDownFormula = BindFormula(newFormula, 1092, "drill down");
		}

		[LineNumberTable(new byte[]
		{
			158, 223, 161, 67, 223, 23
		})]
		internal virtual void UpdateSuppressOnDrillDown(bool b1, bool b2)
		{
			int u = b1 ? 1 : 0;
			// Page header and footer (25, 26) and report footer and header (29, 28) always end up
			// suppressed on drill-down, whatever b1 is; other regions take b1. For example, a
			// detail region (34) with b1 false gets false.
			suppressOnDrillDown = (u != 0 || type == 25 || type == 26 || type == 29 || type == 28);
		}

		[LineNumberTable(new byte[]
		{
			158, 219, 129, 69, 106
		})]
		internal virtual void SetKeepTogetherFlag(bool b1, bool b2)
		{
			int u = b1 ? 1 : 0;
			int cq = b2 ? 1 : 0;
			// Suppress becomes true when either argument is true and false only when both are
			// false.
			Suppress = (u != 0 || cq != 0);
		}

		[LineNumberTable(182)]
		public virtual bool isNewPageAfter()
		{
			return newPageAfter;
		}

		[LineNumberTable(125)]
		public virtual bool isNewPageBefore()
		{
			return newPageBefore;
		}

		[LineNumberTable(331)]
		public virtual bool isSuppressOnDrillDown()
		{
			return suppressOnDrillDown;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 81, 66, 108, 110, 107
		})]
		public virtual void setAtBottomOfPageFormula(FormulaField newFormula)
		{
			FormulaField.ResetAndDetach(atBottomOfPageFormula);
			// Replaces the print-at-bottom formula under property id 1091, detaching the previous
			// one first.
			atBottomOfPageFormula = BindFormula(newFormula, 1091, "print at bottom of page");
		}

		[LineNumberTable(new byte[]
		{
			159, 100, 129, 67, 104
		})]
		public virtual void setNewPageAfter(bool newValue)
		{
			int u = newValue ? 1 : 0;
			newPageAfter = (u != 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 94, 162, 108, 110, 107
		})]
		public virtual void setNewPageAfterFormula(FormulaField newFormula)
		{
			FormulaField.ResetAndDetach(newPageAfterFormula);
			// Replaces the new-page-after formula under property id 1089.
			newPageAfterFormula = BindFormula(newFormula, 1089, "new page after");
		}

		[LineNumberTable(new byte[]
		{
			159, 114, 65, 67, 104
		})]
		public virtual void setNewPageBefore(bool newValue)
		{
			int u = newValue ? 1 : 0;
			newPageBefore = (u != 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 107, 66, 108, 110, 107
		})]
		public virtual void setNewPageBeforeFormula(FormulaField newFormula)
		{
			FormulaField.ResetAndDetach(newPageBeforeFormula);
			// Replaces the new-page-before formula under property id 1088.
			newPageBeforeFormula = BindFormula(newFormula, 1088, "new page before");
		}

		[LineNumberTable(new byte[]
		{
			159, 72, 161, 67, 104
		})]
		public virtual void setResetPageNumber(bool resetPageNumber)
		{
			int u = resetPageNumber ? 1 : 0;
			this.resetPageNumber = (u != 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 69, 162, 108, 110, 107
		})]
		public virtual void setResetPageNumberFormula(FormulaField newFormula)
		{
			FormulaField.ResetAndDetach(resetPageNumberFormula);
			// Replaces the reset-page-number formula under property id 1090.
			resetPageNumberFormula = BindFormula(newFormula, 1090, "reset pagenumber after");
		}

		[LineNumberTable(new byte[]
		{
			159, 62, 65, 67, 104
		})]
		public virtual void setSuppressOnDrillDown(bool newValue)
		{
			int u = newValue ? 1 : 0;
			suppressOnDrillDown = (u != 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(357)]
		public virtual FormulaField getSuppressOnDrillDownFormula()
		{
			// The getters return what PropertyConstants.setPropertyDefault produces from the
			// stored formula, which may be null, together with the matching plain flag.
			return PropertyConstants.setPropertyDefault(suppressOnDrillDownFormula, suppressOnDrillDown);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(258)]
		public virtual FormulaField getAtBottomOfPageFormula()
		{
			return PropertyConstants.setPropertyDefault(atBottomOfPageFormula, atBottomOfPage);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(209)]
		public virtual FormulaField getNewPageAfterFormula()
		{
			return PropertyConstants.setPropertyDefault(newPageAfterFormula, newPageAfter);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(155)]
		public virtual FormulaField getNewPageBeforeFormula()
		{
			return PropertyConstants.setPropertyDefault(newPageBeforeFormula, newPageBefore);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(308)]
		public virtual FormulaField getResetPageNumberFormula()
		{
			return PropertyConstants.setPropertyDefault(resetPageNumberFormula, resetPageNumber);
		}

		[LineNumberTable(220)]
		public virtual bool isAtBottomOfPage()
		{
			return atBottomOfPage;
		}

		[LineNumberTable(271)]
		public virtual bool isResetPageNumber()
		{
			return resetPageNumber;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 14, 98, 159, 71, 104, 131, 104,
			131, 104, 131, 104, 131, 104, 131, 104,
			131, 104, 131, 170
		})]
		internal virtual void ApplyFormulaById(int i, FormulaField ff)
		{
			// Routes a formula to its setter by property id; an id with no case, including the 3
			// given by CreatePropertyFormula when no propertyType attribute is found, is silently
			// ignored.
			switch (i)
			{
			case 1001:
				setSuppressFormula(ff);
				break;
			case 1006:
				setKeepTogetherFormula(ff);
				break;
			case 1073:
				setBackColorFormula(ff);
				break;
			case 1088:
				setNewPageBeforeFormula(ff);
				break;
			case 1089:
				setNewPageAfterFormula(ff);
				break;
			case 1090:
				setResetPageNumberFormula(ff);
				break;
			case 1091:
				setAtBottomOfPageFormula(ff);
				break;
			case 1092:
				setSuppressOnDrillDownFormula(ff);
				break;
			}
		}

		[LineNumberTable(new byte[]
		{
			158, 240, 98, 223, 18, 195, 131
		})]
		public virtual bool isHeader()
		{
			bool result;
			// Page, report and group footers (26, 29, 32) return false; every other code,
			// including Detail (34) and Area (23), counts as a header.
			switch (type)
			{
			case 25:
			case 28:
			case 31:
				result = true;
				break;
			case 26:
			case 29:
			case 32:
				result = false;
				break;
			default:
				result = true;
				break;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 23, 66, 159, 83, 114, 134, 114,
			134, 114, 131, 114, 131, 114, 131, 114,
			131, 114, 131, 175
		})]
		internal virtual void ApplyStringProperty(int i, string str)
		{
			// Uses the same ids as ApplyFormulaById. java.lang.Boolean.valueOf yields true only
			// for "true" in any letter case, so any other text, or null, sets the flag false.
			switch (i)
			{
			case 1001:
				Suppress = java.lang.Boolean.valueOf(str).booleanValue();
				break;
			case 1006:
				KeepTogether = java.lang.Boolean.valueOf(str).booleanValue();
				break;
			case 1073:
				// Integer.parseInt throws NumberFormatException on non-numeric text, and the back
				// color is then left unchanged.
				setBackColor(java.lang.Integer.parseInt(str));
				break;
			case 1088:
				newPageBefore = java.lang.Boolean.valueOf(str).booleanValue();
				break;
			case 1089:
				newPageAfter = java.lang.Boolean.valueOf(str).booleanValue();
				break;
			case 1090:
				resetPageNumber = java.lang.Boolean.valueOf(str).booleanValue();
				break;
			case 1091:
				atBottomOfPage = java.lang.Boolean.valueOf(str).booleanValue();
				break;
			case 1092:
				suppressOnDrillDown = java.lang.Boolean.valueOf(str).booleanValue();
				break;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(new byte[]
		{
			158, 210, 98, 114, 136, 108, 111, 140,
			109, 100, 141
		})]
		private FormulaField CreatePropertyFormula(Attributes atts)
		{
			// Statics must be initialized before a FormulaField is constructed.
			FormulaField.InitializeFormulaFieldStatics();
			FormulaField formulaField = new FormulaField(Renderer);
			formulaField.setFormulaType(3);
			// Binding happens while the text is "0"; afterwards the text is cleared, so the
			// returned formula starts empty and later parsing fills it in.
			formulaField.SetFormulaText("0");
			this.BindFormula(formulaField, 3, "");
			formulaField.SetFormulaText("");
			string value = atts.getValue("propertyType");
			if (value != null)
			{
				// Without a propertyType attribute, propertyToken stays at whatever the
				// constructor or binding left it, and StoreFormulaField then dispatches on that
				// value.
				formulaField.propertyToken = PropertyConstants.toToken(value);
			}
			return formulaField;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 118, 98, 107
		})]
		internal Region(int type, ReportRendererBase renderer): base(type, renderer)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 38, 66, 120, 157, 120, 157, 120,
			157, 120, 157, 120, 157, 120, 157, 120,
			157, 120, 189, 105, 147, 105, 147, 105,
			147, 105, 147, 105, 147, 105, 147, 105,
			147, 105, 147, 105, 149
		})]
		internal virtual void WriteProperties(java.lang.StringBuilder sb, int i)
		{
			// Plain values are written first, and each only when it differs from its default;
			// formulas follow, each only when one is set.
			if (!defaultValues.MatchesBool(1092, suppressOnDrillDown))
			{
				XmlHelper.AppendProperty(sb, i, Area.AreaTag.DrillDownTag.name(), XmlHelper.BoolToString(suppressOnDrillDown));
			}
			if (!defaultValues.MatchesBool(1001, Suppress))
			{
				XmlHelper.AppendProperty(sb, i, Area.AreaTag.SuppressTag.name(), XmlHelper.BoolToString(Suppress));
			}
			if (!defaultValues.MatchesBool(1091, atBottomOfPage))
			{
				XmlHelper.AppendProperty(sb, i, Area.AreaTag.PrintAtBottomOfPageTag.name(), XmlHelper.BoolToString(atBottomOfPage));
			}
			if (!defaultValues.MatchesBool(1088, newPageBefore))
			{
				XmlHelper.AppendProperty(sb, i, Area.AreaTag.NewPageBeforeTag.name(), XmlHelper.BoolToString(newPageBefore));
			}
			if (!defaultValues.MatchesBool(1089, newPageAfter))
			{
				XmlHelper.AppendProperty(sb, i, Area.AreaTag.NewPageAfterTag.name(), XmlHelper.BoolToString(newPageAfter));
			}
			if (!defaultValues.MatchesBool(1090, resetPageNumber))
			{
				XmlHelper.AppendProperty(sb, i, Area.AreaTag.ResetPageNumberAfterTag.name(), XmlHelper.BoolToString(resetPageNumber));
			}
			if (!defaultValues.MatchesBool(1006, KeepTogether))
			{
				XmlHelper.AppendProperty(sb, i, Area.AreaTag.KeepTogetherTag.name(), XmlHelper.BoolToString(KeepTogether));
			}
			// Back color is compared as an int against the default of -1 set in the static
			// constructor.
			if (!defaultValues.MatchesInt(1073, getBackColor()))
			{
				XmlHelper.AppendProperty(sb, i, Area.AreaTag.BackgroundColorTag.name(), XmlHelper.IntToString(getBackColor()));
			}
			if (newPageBeforeFormula != null)
			{
				newPageBeforeFormula.WriteXml(sb, i, "new page before");
			}
			if (newPageAfterFormula != null)
			{
				newPageAfterFormula.WriteXml(sb, i, "new page after");
			}
			if (resetPageNumberFormula != null)
			{
				resetPageNumberFormula.WriteXml(sb, i, "reset pagenumber after");
			}
			if (atBottomOfPageFormula != null)
			{
				atBottomOfPageFormula.WriteXml(sb, i, "print at bottom of page");
			}
			// BackColorFormula, SuppressFormula and KeepTogetherFormula belong to the base
			// component but are saved here together with this region's own formulas.
			if (BackColorFormula != null)
			{
				BackColorFormula.WriteXml(sb, i, "background color");
			}
			if (suppressOnDrillDownFormula != null)
			{
				suppressOnDrillDownFormula.WriteXml(sb, i, "drill down");
			}
			if (SuppressFormula != null)
			{
				SuppressFormula.WriteXml(sb, i, "suppress");
			}
			if (KeepTogetherFormula != null)
			{
				KeepTogetherFormula.WriteXml(sb, i, "keep together");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 5, 130, 109, 100, 130, 159, 26,
			109, 134, 114, 134, 114, 131, 114, 131,
			114, 131, 114, 131, 114, 131, 175
		})]
		internal virtual void LoadAttribute(Area.AreaTag tag, Attributes atts)
		{
			// A tag without a "value" attribute changes nothing; unmatched tags, such as the
			// property-formula tag, are also ignored.
			string value = atts.getValue("value");
			if (value != null)
			{
				if (tag == Area.AreaTag.DrillDownTag)
				{
					// Boolean.parseBoolean and Boolean.valueOf follow the same rule here: only
					// "true", ignoring case, gives true.
					suppressOnDrillDown = java.lang.Boolean.parseBoolean(value);
				}
				else if (tag == Area.AreaTag.SuppressTag)
				{
					Suppress = java.lang.Boolean.valueOf(value).booleanValue();
				}
				else if (tag == Area.AreaTag.PrintAtBottomOfPageTag)
				{
					atBottomOfPage = java.lang.Boolean.valueOf(value).booleanValue();
				}
				else if (tag == Area.AreaTag.NewPageBeforeTag)
				{
					newPageBefore = java.lang.Boolean.valueOf(value).booleanValue();
				}
				else if (tag == Area.AreaTag.NewPageAfterTag)
				{
					newPageAfter = java.lang.Boolean.valueOf(value).booleanValue();
				}
				else if (tag == Area.AreaTag.ResetPageNumberAfterTag)
				{
					resetPageNumber = java.lang.Boolean.valueOf(value).booleanValue();
				}
				else if (tag == Area.AreaTag.KeepTogetherTag)
				{
					KeepTogether = java.lang.Boolean.valueOf(value).booleanValue();
				}
				else if (tag == Area.AreaTag.BackgroundColorTag)
				{
					// A non-numeric value throws NumberFormatException out of this method.
					setBackColor(java.lang.Integer.parseInt(value));
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()Ljava/util/List<Lcom/solrivik/report/FormulaField;>;")]
		[LineNumberTable(new byte[]
		{
			158, 251, 98, 104, 110, 110, 110, 110,
			110
		})]
		public override List getPropertyFormulas()
		{
			// Appends this region's five formulas after the base list, in the fixed order
			// bottom-of-page, new-page-after, new-page-before, drill-down, reset-page-number;
			// entries come from the getters, not the raw fields.
			List propertyFormulas = base.getPropertyFormulas();
			propertyFormulas.add(getAtBottomOfPageFormula());
			propertyFormulas.add(getNewPageAfterFormula());
			propertyFormulas.add(getNewPageBeforeFormula());
			propertyFormulas.add(getSuppressOnDrillDownFormula());
			propertyFormulas.add(getResetPageNumberFormula());
			return propertyFormulas;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 233, 66, 112
		})]
		internal override void StoreFormulaField(FormulaField ff)
		{
			// The token was assigned in CreatePropertyFormula from the propertyType attribute, and
			// it selects which setter receives the parsed formula.
			this.ApplyFormulaById(ff.propertyToken, ff);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[]
		{
			"cytanor.report.parser.FatalParserException"
		})]
		[Signature("(Lcom/solrivik/report/parser/XMLTag;Ljava/lang/String;Lorg/xml/sax/Attributes;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)Lcom/solrivik/report/parser/NodeParser;")]
		[LineNumberTable(new byte[]
		{
			158, 216, 98, 186, 3, 98, 135, 184,
			137, 127, 3, 99, 163
		})]
		public override NodeParser parseElement(XMLTag group, string tag, Attributes atts, Map parserMap)
		{
			Area.AreaTag areaTag;
			try
			{
				// FromTagName throws IllegalArgumentException for unknown names, and those tags
				// are treated as DefaultAttributeTag.
				areaTag = Area.AreaTag.FromTagName(tag);
			}
			catch (IllegalArgumentException)
			{
				areaTag = Area.AreaTag.DefaultAttributeTag;
			}

			if (areaTag == Area.AreaTag.PropertyFormulaTag)
			{
				try
				{
					// The created formula is returned as the node parser for the element's
					// content; any exception during creation is swallowed and null is returned
					// instead.
					return CreatePropertyFormula(atts);
				}
				catch (java.lang.Exception)
				{
					return null;
				}
			}
			// Every other tag, including unknown ones mapped to DefaultAttributeTag, is handled by
			// the base parser.
			return base.parseElement(group, tag, atts, parserMap);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 124, 98, 171, 119, 118
		})]
		static Region()
		{
			Region.defaultValues = new TypedValueMap();
			// Back color (1073) defaults to -1 and drill-down (1092) to false; these are the only
			// two ids given an entry here.
			Region.defaultValues.put(1073, new Integer(-1));
			Region.defaultValues.put(1092, java.lang.Boolean.FALSE);
		}

		/// <summary>
		/// Deserialization restores the serialized fields through the base constructor; the
		/// non-serialized cache flags keep their default false.
		/// </summary>
		[HideFromJava]
		protected Region(SerializationInfo info, StreamingContext context): base(info, context)
		{
		}
	}
}
