/*
 * Holds the font settings of a report element: family name, size in twips, color, and bold,
 * italic, underline and strikeout bits. Each setting can also carry a formula that overrides the
 * stored value at render time, and the class turns the result into AWT font metrics. Stored values
 * arrive through setters, through XML parsing (parseElement, then SetAttribute) or through
 * property tokens 1011–1016 (SetValueByKey, SetFormulaByKey). While no formula is set, the family
 * name, metrics and layout are cached in non-serialized fields; the plain setters do not clear
 * them, so ResetFontCache or ResetFontMetrics has to run before new values show up. WriteXml
 * writes back only non-default values and any formulas, inside one FontProperties element.
 */
using System;
using System.Runtime.Serialization;
using cytanor.font;
using cytanor.font.layout;
using cytanor.report.list;
using cytanor.report.parser;
using cytanor.report.renderer;
using java.awt;
using java.io;
using java.util;
using org.xml.sax;
using FontMetrics = java.awt.FontMetrics;

namespace cytanor.report
{
	/// <summary>
	/// Base for elements that draw text; the subclass supplies the content while this class
	/// supplies the font.
	/// </summary>
	[Serializable]
	public abstract class AbstractFontElement : Element, FontProperties
	{
		/// <summary>
		/// Bit 1 of the style value used by getFontStyle and setFontStyle.
		/// </summary>
		internal bool bold;

		internal bool italic;

		internal bool underline;

		/// <summary>
		/// When non-null, ResolveUnderline evaluates this against the bound field instead of using
		/// underline directly.
		/// </summary>
		internal FormulaField underlineFormula;

		internal bool strikeout;

		internal FormulaField strikeoutFormula;

		internal FormulaField fontStyleFormula;

		internal int fontColor;

		internal FormulaField fontColorFormula;

		/// <summary>
		/// Size in twips, 20 per unit of getFontSize; the constructors start it at 180, so
		/// getFontSize returns 9.
		/// </summary>
		internal int fontSizeTwips;

		internal FormulaField fontSizeFormula;

		internal string fontName;

		internal FormulaField fontNameFormula;

		/// <summary>
		/// Valid only while no name, size or style formula is set; being non-serialized, it is null
		/// after deserialization and rebuilt on first use.
		/// </summary>
		[NonSerialized]
		private FontMetrics fontMetrics;

		/// <summary>
		/// Cache filled by GetNameFontMetrics, kept apart from fontMetrics.
		/// </summary>
		[NonSerialized]
		private FontMetrics fontMetrics_Tab;

		/// <summary>
		/// Stays null unless SetLayout was called while no font formula at all was set.
		/// </summary>
		[NonSerialized]
		private FontLayout layoutEngine;

		/// <summary>
		/// Family name from getFont, cached only while fontNameFormula is null.
		/// </summary>
		[NonSerialized]
		private string fontCache;

		/// <summary>
		/// Maps property tokens to default values; WriteXml leaves out any property that matches
		/// its entry.
		/// </summary>
		private static TypedValueMap defaultValues;

		/// <summary>
		/// Has an empty body, but calling it makes the static constructor run first, which fills
		/// defaultValues.
		/// </summary>
		protected internal static void InitializeTypes()
		{
		}

		/// <summary>
		/// With no name, size or style formula, the metrics are built once and cached. The size is
		/// twips divided by 15, rounded half up: 180 twips gives 12.5, truncated to 12.
		/// </summary>
		internal virtual FontMetrics GetFontMetrics(ReportRendererBase renderer)
		{
			if (fontNameFormula == null && fontSizeFormula == null && fontStyleFormula == null)
			{
				if (fontMetrics != null)
				{
					return fontMetrics;
				}
				int fontStyle = getFontStyle();
				fontMetrics = !ReportRuntimeSupport.UseNativeFonts()
					? FontManager.getFontMetrics(FontManager.getFont(getFont(renderer), fontStyle, (int)(fontSizeTwips / 15.0 + 0.5)))
					: FontManager.getFontMetrics(FontManager.getFont(FontFormulas.GetFontName(this), fontStyle, (int)(fontSizeTwips / 15.0 + 0.5)));
				// A font that reports a non-positive height is replaced by one built from the name
				// getFont returns.
				if (fontMetrics.getHeight() <= 0)
				{
					fontMetrics = FontManager.getFontMetrics(FontManager.getFont(getFont(renderer), fontStyle, (int)(fontSizeTwips / 15.0 + 0.5)));
				}
				return fontMetrics;
			}
			// At least one formula is set, so the metrics are rebuilt on every call from the
			// evaluated name, style and effective size, and nothing is cached.
			return !ReportRuntimeSupport.UseNativeFonts()
				? FontManager.getFontMetrics(FontManager.getFont(getFont(renderer), ResolveFontStyle(renderer), (int)(FontFormulas.GetEffectiveFontSizeTwips(this) / 15.0 + 0.5)))
				: FontManager.getFontMetrics(FontManager.getFont(FontFormulas.GetFontName(this), ResolveFontStyle(renderer), (int)(FontFormulas.GetEffectiveFontSizeTwips(this) / 15.0 + 0.5)));
		}

		/// <summary>
		/// The stored flag is the fallback value that the evaluator receives together with the
		/// formula and the bound field.
		/// </summary>
		internal bool ResolveUnderline(ReportRendererBase renderer)
		{
			return FormulaEvaluator.EvaluateBool(underlineFormula, underline, BoundField);
		}

		internal bool ResolveStrikeout(ReportRendererBase renderer)
		{
			return FormulaEvaluator.EvaluateBool(strikeoutFormula, strikeout, BoundField);
		}

		internal int ResolveFontColor(ReportRendererBase renderer)
		{
			return FormulaEvaluator.EvaluateInt(fontColorFormula, fontColor, BoundField);
		}

		public virtual bool isBold()
		{
			return bold;
		}

		public virtual bool isItalic()
		{
			return italic;
		}

		public virtual void setFontColor(int newValue)
		{
			fontColor = newValue;
		}

		public void setFontName(string newValue)
		{
			fontName = newValue;
		}

		/// <summary>
		/// Multiplies by 20, so 9 becomes 180 twips; a negative value throws in setFontSizeTwips.
		/// </summary>
		public void setFontSize(int newValue)
		{
			setFontSizeTwips(newValue * 20);
		}

		/// <summary>
		/// Decodes all four bits; for example, 5 sets bold and underline and clears italic and
		/// strikeout.
		/// </summary>
		public void setFontStyle(int fontStyle)
		{
			bold = (fontStyle & 1) != 0;
			italic = (fontStyle & 2) != 0;
			underline = (fontStyle & 4) != 0;
			strikeout = (fontStyle & 8) != 0;
		}

		/// <summary>
		/// The mask keeps only bold (1) and italic (2), because underline and strikeout are drawn
		/// separately. A formula returning 7 yields 3.
		/// </summary>
		internal int ResolveFontStyle(ReportRendererBase renderer)
		{
			return FormulaEvaluator.EvaluateInt(fontStyleFormula, (italic ? 2 : 0) | (bold ? 1 : 0), BoundField) & 3;
		}

		/// <summary>
		/// Returns the cache only when no name, size or style formula is set and the cache already
		/// holds something. Otherwise it evaluates the name formula, maps the family, rebuilds the
		/// metrics and overwrites the cache.
		/// </summary>
		[Obsolete]
		internal virtual FontMetrics GetNameFontMetrics(ReportRendererBase renderer)
		{
			if (fontNameFormula == null && fontSizeFormula == null && fontStyleFormula == null && fontMetrics_Tab != null)
			{
				return fontMetrics_Tab;
			}
			string fontByString = FormulaEvaluator.EvaluateString(fontNameFormula, fontName, BoundField);
			string newFontName = FontMapper.ResolveFamily(fontByString);
			fontMetrics_Tab = FontManager.getFontMetrics(FontManager.getFont(newFontName, ResolveFontStyle(renderer), FontFormulas.GetEffectiveFontSizeTwips(this)));
			return fontMetrics_Tab;
		}

		internal void SetAttribute(string name, string value)
		{
			// Starting from DefaultAttribute means the switch below still runs when valueOf
			// rejects the name.
			FontAttribute fieldTypeKey = FontAttribute.DefaultAttribute;
			try
			{
				fieldTypeKey = FontAttribute.valueOf(name);
			}
			catch (java.lang.IllegalArgumentException)
			{
				// unknown attribute names keep the default and are ignored
			}
			// DefaultAttribute's slot in AttributeCaseMap is never assigned, so it stays 0 and
			// matches no case.
			switch (SwitchMaps.AttributeCaseMap[fieldTypeKey.ordinal()])
			{
				case 1:
					fontName = value;
					break;
				case 2:
					// Integer.parseInt throws NumberFormatException for non-numeric text, and
					// nothing here catches it.
					fontSizeTwips = java.lang.Integer.parseInt(value);
					break;
				case 3:
					fontColor = java.lang.Integer.parseInt(value);
					break;
				case 4:
				{
					// Only bits 1 and 2 are read, so "3" sets bold and italic, while "12" clears
					// both and leaves underline and strikeout untouched.
					int style = java.lang.Integer.parseInt(value);
					bold = (style & 1) != 0;
					italic = (style & 2) != 0;
					break;
				}
				case 5:
					strikeout = java.lang.Boolean.parseBoolean(value);
					break;
				case 6:
					underline = java.lang.Boolean.parseBoolean(value);
					break;
			}
		}

		/// <summary>
		/// With no name formula, the first result is kept in fontCache; which result depends on
		/// whether native fonts were in use at that first call.
		/// </summary>
		private string getFont(ReportRendererBase renderer)
		{
			if (fontNameFormula == null)
			{
				if (fontCache != null)
				{
					return fontCache;
				}
				if (ReportRuntimeSupport.UseNativeFonts())
				{
					fontCache = fontName;
					return fontCache;
				}
				fontCache = FontMapper.ResolveFamily(fontName);
				return fontCache;
			}
			string name = FormulaEvaluator.EvaluateString(fontNameFormula, fontName, BoundField);
			// With a name formula, the name is evaluated on each call and mapped through
			// FontMapper unless native fonts are used.
			return !ReportRuntimeSupport.UseNativeFonts() ? FontMapper.ResolveFamily(name) : name;
		}

		public virtual int getFontColor()
		{
			return fontColor;
		}

		public virtual FormulaField getFontColorFormula()
		{
			// Hands the formula, which may be null, and the current value to
			// PropertyConstants.setPropertyDefault and returns what it gives back.
			return PropertyConstants.setPropertyDefault(fontColorFormula, getFontColor());
		}

		public virtual string getFontName()
		{
			return fontName;
		}

		public virtual FormulaField getFontNameFormula()
		{
			return PropertyConstants.setPropertyDefault(fontNameFormula, getFontName());
		}

		public virtual int getFontSize()
		{
			// Integer division truncates, so 190 twips gives 9.
			return fontSizeTwips / 20;
		}

		public virtual FormulaField getFontSizeFormula()
		{
			return PropertyConstants.setPropertyDefault(fontSizeFormula, getFontSize());
		}

		/// <summary>
		/// The full four-bit inverse of setFontStyle; for example, bold plus strikeout gives 1 | 8
		/// = 9.
		/// </summary>
		public virtual int getFontStyle()
		{
			int style = 0;
			if (bold)
			{
				style |= 1;
			}
			if (italic)
			{
				style |= 2;
			}
			if (underline)
			{
				style |= 4;
			}
			if (strikeout)
			{
				style |= 8;
			}
			return style;
		}

		public virtual FormulaField getFontStyleFormula()
		{
			return PropertyConstants.setPropertyDefault(fontStyleFormula, getFontStyle());
		}

		public virtual FormulaField getStrikeoutFormula()
		{
			return PropertyConstants.setPropertyDefault(strikeoutFormula, isStrikeout());
		}

		public virtual FormulaField getUnderlineFormula()
		{
			return PropertyConstants.setPropertyDefault(underlineFormula, isUnderline());
		}

		public virtual bool isStrikeout()
		{
			return strikeout;
		}

		public virtual bool isUnderline()
		{
			return underline;
		}

		public virtual void setFontColorFormula(FormulaField newFormula)
		{
			// The old formula is reset and detached before the new one is bound under token 1014
			// with its display label.
			FormulaField.ResetAndDetach(fontColorFormula);
			fontColorFormula = BindFormula(newFormula, 1014, "font color");
		}

		public void setFontNameFormula(FormulaField newFormula)
		{
			FormulaField.ResetAndDetach(fontNameFormula);
			fontNameFormula = BindFormula(newFormula, 1012, "font name");
		}

		public void setFontSizeFormula(FormulaField newFormula)
		{
			FormulaField.ResetAndDetach(fontSizeFormula);
			fontSizeFormula = BindFormula(newFormula, 1011, "font size");
		}

		public virtual void setFontSizeTwips(int newValue)
		{
			// Zero is accepted; only values below zero throw.
			if (newValue < 0)
			{
				throw ExceptionFactory.NegativeParameterException("newValue", newValue, null);
			}
			fontSizeTwips = newValue;
		}

		public void setFontStyleFormula(FormulaField newFormula)
		{
			FormulaField.ResetAndDetach(fontStyleFormula);
			fontStyleFormula = BindFormula(newFormula, 1013, "font style");
		}

		public void setStrikeoutFormula(FormulaField newFormula)
		{
			FormulaField.ResetAndDetach(strikeoutFormula);
			strikeoutFormula = BindFormula(newFormula, 1015, "strikeout");
		}

		public void setUnderlineFormula(FormulaField newFormula)
		{
			FormulaField.ResetAndDetach(underlineFormula);
			underlineFormula = BindFormula(newFormula, 1016, "underline");
		}

		internal AbstractFontElement(int type, ReportRendererBase renderer, Section parentSection)
			: base(type, renderer, parentSection)
		{
			// These defaults equal the name and size entries in defaultValues, so WriteXml omits
			// them until they change.
			fontSizeTwips = 180;
			fontName = "SansSerif";
			fontCache = null;
		}

		internal AbstractFontElement(int type, ReportRendererBase renderer)
			: base(type, renderer, null)
		{
			fontSizeTwips = 180;
			fontName = "SansSerif";
			fontCache = null;
		}

		internal virtual FontLayout GetLayout()
		{
			return layoutEngine;
		}

		internal void SetLayout(FontLayout layout)
		{
			// The layout is stored only when all six formulas are null, because a formula could
			// change the font from one use to the next.
			if (fontColorFormula == null && fontNameFormula == null && fontSizeFormula == null && fontStyleFormula == null && strikeoutFormula == null && underlineFormula == null)
			{
				layoutEngine = layout;
			}
		}

		public void setItalic(bool newValue)
		{
			italic = newValue;
		}

		public void setUnderline(bool newValue)
		{
			underline = newValue;
		}

		public void setStrikeout(bool newValue)
		{
			strikeout = newValue;
		}

		public virtual void setBold(bool newValue)
		{
			bold = newValue;
		}

		public virtual int getFontSizeTwips()
		{
			return fontSizeTwips;
		}

		/// <summary>
		/// Token-keyed twin of SetAttribute with the same parsing rules; unknown keys are ignored.
		/// </summary>
		internal void SetValueByKey(int key, string value)
		{
			switch (key)
			{
				case 1012:
					fontName = value;
					break;
				case 1011:
					fontSizeTwips = java.lang.Integer.parseInt(value);
					break;
				case 1014:
					fontColor = java.lang.Integer.parseInt(value);
					break;
				case 1013:
					int style = java.lang.Integer.parseInt(value);
					bold = (style & 1) != 0;
					italic = (style & 2) != 0;
					break;
				case 1015:
					strikeout = java.lang.Boolean.parseBoolean(value);
					break;
				case 1016:
					underline = java.lang.Boolean.parseBoolean(value);
					break;
			}
		}

		/// <summary>
		/// Routes through the public setters, so any previous formula is detached and the new one
		/// is bound.
		/// </summary>
		internal void SetFormulaByKey(int key, FormulaField result)
		{
			switch (key)
			{
				case 1012:
					setFontNameFormula(result);
					break;
				case 1011:
					setFontSizeFormula(result);
					break;
				case 1013:
					setFontStyleFormula(result);
					break;
				case 1015:
					setStrikeoutFormula(result);
					break;
				case 1016:
					setUnderlineFormula(result);
					break;
				case 1014:
					setFontColorFormula(result);
					break;
			}
		}

		/// <summary>
		/// Unlike SetFormulaByKey, this assigns the field directly without detaching or binding;
		/// tokens outside 1011–1016 go to the base class.
		/// </summary>
		internal override void StoreFormulaField(FormulaField result)
		{
			switch (result.propertyToken)
			{
			case 1011: fontSizeFormula = result; break;
			case 1012: fontNameFormula = result; break;
			case 1013: fontStyleFormula = result; break;
			case 1014: fontColorFormula = result; break;
			case 1015: strikeoutFormula = result; break;
			case 1016: underlineFormula = result; break;
			default: base.StoreFormulaField(result); break;
			}
		}

		public override java.util.List getPropertyFormulas()
		{
			// The six font formulas are appended after the base class's list, always in this
			// order.
			java.util.List formulas = base.getPropertyFormulas();
			formulas.add(getFontColorFormula());
			formulas.add(getFontNameFormula());
			formulas.add(getFontSizeFormula());
			formulas.add(getFontStyleFormula());
			formulas.add(getStrikeoutFormula());
			formulas.add(getUnderlineFormula());
			return formulas;
		}

		/// <summary>
		/// Returns true as soon as any one of the six formulas is set.
		/// </summary>
		internal bool HasNoFormulas()
		{
			return fontNameFormula != null || fontColorFormula != null || strikeoutFormula != null || fontSizeFormula != null || fontStyleFormula != null || underlineFormula != null;
		}

		/// <summary>
		/// Combines the style from the formula or the stored bits (masked to bold and italic) with
		/// resolved underline (4) and strikeout (8). For example, italic plus an underline formula
		/// that yields true gives 2 | 4 = 6.
		/// </summary>
		internal int ResolveFlags(ReportRendererBase renderer)
		{
			int isUnderline = ResolveUnderline(renderer) ? 1 : 0;
			int isStrikeout = ResolveStrikeout(renderer) ? 1 : 0;
			int fontStyle = FormulaEvaluator.EvaluateInt(fontStyleFormula, (italic ? 2 : 0) | (bold ? 1 : 0), BoundField) & 3;
			return fontStyle | ((isUnderline != 0) ? 4 : 0) | ((isStrikeout != 0) ? 8 : 0);
		}

		/// <summary>
		/// Forgets the cached font data (family, metrics, layout), so the next use builds them from
		/// the font properties as they are now; the parsers call it when an element's tags open and
		/// again when they close.
		/// </summary>
		internal void ResetFontCache()
		{
			fontCache = null;
			fontMetrics = null;
			fontMetrics_Tab = null;
			layoutEngine = null;
		}

		/// <summary>
		/// Clears only the family and main metrics caches, leaving fontMetrics_Tab and the layout
		/// in place, then rebuilds and returns fresh metrics.
		/// </summary>
		internal virtual FontMetrics ResetFontMetrics(ReportRendererBase renderer)
		{
			fontCache = null;
			fontMetrics = null;
			return GetFontMetrics(renderer);
		}

		public override NodeParser parseElement(XMLTag group, string tag, Attributes atts, Map parserMap)
		{
			XMLTag tagType = XMLTag.getValueOf(tag);
			// Formula tags are handed to the base parser whatever group they are in.
			if (tagType == XMLTag.PropertyFormula)
			{
				return base.parseElement(group, tag, atts, parserMap);
			}
			if (group != null)
			{
				// Tags without a "value" attribute are skipped.
				string value = atts.getValue("value");
				if (value == null)
				{
					return null;
				}
				// The common, border and hyperlink groups go back to the base class, while
				// FontProperties tags use the tag name as the attribute name for SetAttribute.
				switch (SwitchMaps.TagCaseMap[group.ordinal()])
				{
					case 1:
					case 2:
					case 3:
						base.parseElement(group, tag, atts, parserMap);
						break;
					case 4:
						SetAttribute(tag, value);
						break;
				}
			}
			// Every path except the formula one returns null, so these tags get no child parser.
			return null;
		}

		internal void WriteXml(PrintWriter writer, int depth)
		{
			string indent = BaseUtils.getIndent(depth);
			// Children are written one level deeper than the FontProperties tags themselves.
			depth++;
			java.lang.StringBuilder content = new java.lang.StringBuilder();
			if (!defaultValues.MatchesString(1012, fontName))
			{
				XmlHelper.AppendProperty(content, depth, FontAttribute.FontName.name(), fontName);
			}
			if (!defaultValues.MatchesInt(1011, fontSizeTwips))
			{
				XmlHelper.AppendProperty(content, depth, FontAttribute.FontSize.name(), XmlHelper.IntToString(fontSizeTwips));
			}
			if (!defaultValues.MatchesInt(1014, fontColor))
			{
				XmlHelper.AppendProperty(content, depth, FontAttribute.FontColor.name(), XmlHelper.IntToString(fontColor));
			}
			// The written style holds all four bits, but SetAttribute reads back only bold and
			// italic from it; strikeout and underline are written as their own entries below.
			if (!defaultValues.MatchesInt(1013, getFontStyle()))
			{
				XmlHelper.AppendProperty(content, depth, FontAttribute.FontStyle.name(), XmlHelper.IntToString(getFontStyle()));
			}
			if (!defaultValues.MatchesBool(1015, strikeout))
			{
				XmlHelper.AppendProperty(content, depth, FontAttribute.Strikeout.name(), XmlHelper.BoolToString(strikeout));
			}
			if (!defaultValues.MatchesBool(1016, underline))
			{
				XmlHelper.AppendProperty(content, depth, FontAttribute.Underline.name(), XmlHelper.BoolToString(underline));
			}
			if (fontNameFormula != null)
			{
				fontNameFormula.WriteXml(content, depth, "font name");
			}
			if (fontSizeFormula != null)
			{
				fontSizeFormula.WriteXml(content, depth, "font size");
			}
			if (fontStyleFormula != null)
			{
				fontStyleFormula.WriteXml(content, depth, "font style");
			}
			if (strikeoutFormula != null)
			{
				strikeoutFormula.WriteXml(content, depth, "strikeout");
			}
			if (underlineFormula != null)
			{
				underlineFormula.WriteXml(content, depth, "underline");
			}
			if (fontColorFormula != null)
			{
				fontColorFormula.WriteXml(content, depth, "font color");
			}
			// If every value is a default and no formula exists, nothing at all is written, not
			// even empty tags.
			if (content.length() > 0)
			{
				writer.print("" + indent + "<" + "FontProperties" + ">\n");
				writer.print(content.toString());
				writer.print("" + indent + "<" + "/" + "FontProperties" + ">\n");
			}
		}

		static AbstractFontElement()
		{
			// The base statics are set up before the defaults map is filled.
			Element.InitializeStatics();
			defaultValues = new TypedValueMap();
			defaultValues.put(1012, "SansSerif");
			defaultValues.put(1011, java.lang.Integer.valueOf(180));
			defaultValues.put(1017, java.lang.Integer.valueOf(32));
		}

		/// <summary>
		/// Nothing is restored here beyond the base class; the non-serialized caches start null and
		/// are rebuilt on demand.
		/// </summary>
		protected AbstractFontElement(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Maps enum ordinals to the case numbers the two switches use; any slot left unassigned
		/// holds 0 and matches no case.
		/// </summary>
		internal static class SwitchMaps
		{
			internal static int[] TagCaseMap;

			internal static int[] AttributeCaseMap;

			public static void InitializeSwitchMaps()
			{
			}

			static SwitchMaps()
			{
				AttributeCaseMap = new int[FontAttribute.values().Length];
				AttributeCaseMap[FontAttribute.FontName.ordinal()] = 1;
				AttributeCaseMap[FontAttribute.FontSize.ordinal()] = 2;
				AttributeCaseMap[FontAttribute.FontColor.ordinal()] = 3;
				AttributeCaseMap[FontAttribute.FontStyle.ordinal()] = 4;
				AttributeCaseMap[FontAttribute.Strikeout.ordinal()] = 5;
				AttributeCaseMap[FontAttribute.Underline.ordinal()] = 6;
				TagCaseMap = new int[XMLTag.values().Length];
				TagCaseMap[XMLTag.CommonProperties.ordinal()] = 1;
				TagCaseMap[XMLTag.BorderProperties.ordinal()] = 2;
				TagCaseMap[XMLTag.HyperlinkProperties.ordinal()] = 3;
				TagCaseMap[XMLTag.FontProperties.ordinal()] = 4;
			}
		}

		/// <summary>
		/// Attribute names are matched exactly, so the names WriteXml writes through name() are the
		/// same ones SetAttribute reads back.
		/// </summary>
		[Serializable]
		public sealed class FontAttribute : java.lang.Enum
		{
			internal static FontAttribute DefaultAttribute;

			internal static FontAttribute FontName;

			internal static FontAttribute FontSize;

			internal static FontAttribute FontStyle;

			internal static FontAttribute FontColor;

			internal static FontAttribute Strikeout;

			internal static FontAttribute Underline;

			private static FontAttribute[] allValues;

			public static void InitializeConstants()
			{
			}

			public static FontAttribute valueOf(string name)
			{
				// Enum.valueOf throws IllegalArgumentException for an unknown name, which
				// SetAttribute catches.
				return (FontAttribute)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<FontAttribute>.Value, name);
			}

			public static FontAttribute[] values()
			{
				// Returns a copy so that callers cannot reorder or replace the shared array.
				return (FontAttribute[])allValues.Clone();
			}

			private FontAttribute(string name, int ordinal)
				: base(name, ordinal)
			{
			}

			static FontAttribute()
			{
				// Ordinals follow declaration order, and AttributeCaseMap is indexed by them.
				DefaultAttribute = new FontAttribute("DefaultAttribute", 0);
				FontName = new FontAttribute("FontName", 1);
				FontSize = new FontAttribute("FontSize", 2);
				FontStyle = new FontAttribute("FontStyle", 3);
				FontColor = new FontAttribute("FontColor", 4);
				Strikeout = new FontAttribute("Strikeout", 5);
				Underline = new FontAttribute("Underline", 6);
				allValues = new FontAttribute[] { DefaultAttribute, FontName, FontSize, FontStyle, FontColor, Strikeout, Underline };
			}

			public static FontAttribute DefaultAttributeValue
			{
				get { return DefaultAttribute; }
			}

			public static FontAttribute FontNameValue
			{
				get { return FontName; }
			}

			public static FontAttribute FontSizeValue
			{
				get { return FontSize; }
			}

			public static FontAttribute FontStyleValue
			{
				get { return FontStyle; }
			}

			public static FontAttribute FontColorValue
			{
				get { return FontColor; }
			}

			public static FontAttribute StrikeoutValue
			{
				get { return Strikeout; }
			}

			public static FontAttribute UnderlineValue
			{
				get { return Underline; }
			}
		}
	}
}
