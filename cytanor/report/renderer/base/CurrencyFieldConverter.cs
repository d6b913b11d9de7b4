/*
 * Splits a currency-formatted field element into three texts that sit at the element's own bounds,
 * and hands them with a set of generated formula fields to a CurrencyFieldRenderer. CreateRule
 * adds the texts to the section and moves the element's index, background and borders onto the
 * first text through MoveFormatting. It registers suppression and default-attribute formulas in
 * the shared Fields object and captures the element's currency settings into a CurrencyFormulas
 * bundle. Formula names take a suffix from UniqueSuffix, whose counter is static and so shared by
 * every converter instance.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.report;
using cytanor.report.renderer.@base;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace cytanor.report.renderer.@base
{
	[SourceFile("SourceFile")]
	public class CurrencyFieldConverter : global::java.lang.Object
	{
		/// <summary>
		/// Passed unchanged to every renderer that CreateRule builds.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ITextLayoutProvider layoutProvider;

		/// <summary>
		/// Receives every formula field created here through addFormulaField.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private global::cytanor.report.Fields fields;

		/// <summary>
		/// Static, so every converter draws from one sequence; it is only changed through
		/// Interlocked.Increment.
		/// </summary>
		private static long nameCounter;

		/// <summary>
		/// Concatenates the current time in milliseconds with the next counter value, with no
		/// separator; a time of 1234 and a counter reaching 5 give 12345. The atomic increment
		/// keeps concurrent callers from getting the same counter value.
		/// </summary>
		private static string UniqueSuffix()
		{
			return new global::java.lang.StringBuilder().append(global::java.lang.System.currentTimeMillis()).append(global::System.Threading.Interlocked.Increment(ref nameCounter)).toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 134, 98, 105, 104, 104
		})]
		public CurrencyFieldConverter(ITextLayoutProvider layoutProvider, global::cytanor.report.Fields f)
		{
			this.layoutProvider = layoutProvider;
			this.fields = f;
		}

		/// <summary>
		/// Mutates both the section, by adding texts, and the report's formula fields. Each call
		/// adds eight formulas whose names are suffixed with the current time in milliseconds and
		/// a running counter, so two calls within the same millisecond still produce distinct names.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 131, 98, 104, 104, 104, 104, 109, 106, 109,
			109, 105, 105, 99, 101, 159, 6, 101, 138, 168,
			159, 16, 106, 138, 110, 110, 142, 105, 104, 105,
			104, 105, 104, 105, 104, 105, 104, 105, 104, 105,
			104, 105, 104, 105, 104, 105, 104, 136, 191, 19,
			191, 19, 159, 19, 159, 19, 159, 19, 159, 19,
			159, 19, 191, 19, 255, 15, 77
		})]
		public virtual global::cytanor.report.renderer.@base.CurrencyFieldRenderer CreateRule(global::cytanor.report.FieldElement fe, global::cytanor.report.Section s)
		{
			// All three texts share the element's exact position and size, so they lie on top of
			// one another.
			int x = fe.getX();
			int y = fe.getY();
			int width = fe.getWidth();
			int height = fe.getHeight();
			global::cytanor.report.Text text = s.addText(x, y, width, height);
			// Only the first text receives the index, background and borders; the element loses
			// them in the process.
			MoveFormatting(fe, text);
			global::cytanor.report.Text text2 = s.addText(x, y, width, height);
			global::cytanor.report.Text text3 = s.addText(x, y, width, height);
			// Builds the suppression condition: an explicit suppress-if-zero formula wins and is
			// appended after an OR, otherwise the zero test is added only when the flag is set.
			// With no formula and the flag on, the result is isnull(currentfieldvalue) or
			// currentfieldvalue = 0; with the flag off it is only the null test.
			int num = fe.getSuppressIfZero() ? 1 : 0;
			global::cytanor.report.FormulaField suppressIfZeroFormula = fe.getSuppressIfZeroFormula();
			string s2 = ((suppressIfZeroFormula == null) ? ((num != 0) ? "isnull(currentfieldvalue) or currentfieldvalue = 0" : "isnull(currentfieldvalue)") : new global::java.lang.StringBuilder().append("isnull(currentfieldvalue) OR ").append(suppressIfZeroFormula.getFormula()).toString());
			global::cytanor.report.FormulaField formulaField = fields.addFormulaField(new global::java.lang.StringBuilder().append("suppressIfNull").append(UniqueSuffix()).toString(), s2, 3);
			// The first two texts share this formula; the third text gets no suppression formula
			// here.
			text2.setSuppressFormula(formulaField);
			text.setSuppressFormula(formulaField);
			text3.setField(fe.getField());
			text2.setField(fe.getField());
			text.setField(fe.getField());
			// Captures the currency formulas and values that the CurrencyFormulas bundle later
			// hands to the renderer, with setter calls on the element interleaved after each read.
			global::cytanor.report.FormulaField currencySymbolFormula = fe.getCurrencySymbolFormula();
			fe.setCurrencySymbolFormula(null);
			string currencySymbol = fe.getCurrencySymbol();
			fe.setCurrencySymbol(null);
			global::cytanor.report.FormulaField currencySymbolTypeFormula = fe.getCurrencySymbolTypeFormula();
			fe.setCurrencySymbolTypeFormula(null);
			int currencySymbolType = fe.getCurrencySymbolType();
			fe.setCurrencySymbolType(0);
			global::cytanor.report.FormulaField currencyPositionFormulaField = fe.getCurrencyPositionFormula();
			fe.setCurrencyPositionFormula(null);
			int currencyPosition = fe.getCurrencyPosition();
			fe.setCurrencySymbolType(0);
			global::cytanor.report.FormulaField negativeTypeFormula = fe.getNegativeTypeFormula();
			fe.setNegativeTypeFormula(null);
			int negativeType = fe.getNegativeType();
			fe.setNegativeType(0);
			global::cytanor.report.FormulaField useOneCurrencySymbolPerPageFormula = fe.getUseOneCurrencySymbolPerPageFormula();
			fe.setUseOneCurrencySymbolPerPageFormula(null);
			int useOneCurrencySymbolPerPage = fe.getUseOneCurrencySymbolPerPage() ? 1 : 0;
			fe.setUseOneCurrencySymbolPerPage(false);
			// Sets the element's number format type to 2 once its currency options have been
			// captured.
			fe.setNumberFormatType(2);
			// True for null or non-negative values: false for -5, true for 0 and for 12.
			global::cytanor.report.FormulaField formulaField2 = fields.addFormulaField(new global::java.lang.StringBuilder().append("suppressIfPositive").append(UniqueSuffix()).toString(), "isnull(currentfieldvalue) or currentfieldvalue >= 0", 3);
			// Yields floatingCurrencySymbol only for non-null negative values; for -5 it picks
			// floatingCurrencySymbol, for 0 noCurrencySymbol.
			global::cytanor.report.FormulaField formulaField3 = fields.addFormulaField(new global::java.lang.StringBuilder().append("noSymbolIfPositive").append(UniqueSuffix()).toString(), "if (isnull(currentfieldvalue) or currentfieldvalue >= 0) then noCurrencySymbol else floatingCurrencySymbol", 3);
			// These six formulas all carry the text defaultAttribute and differ only in their name
			// prefix.
			global::cytanor.report.FormulaField fontColorFormula = fields.addFormulaField(new global::java.lang.StringBuilder().append("defaultAttributeFontColor").append(UniqueSuffix()).toString(), "defaultAttribute", 3);
			global::cytanor.report.FormulaField fontSizeFormulaField = fields.addFormulaField(new global::java.lang.StringBuilder().append("defaultAttributeFontSize").append(UniqueSuffix()).toString(), "defaultAttribute", 3);
			global::cytanor.report.FormulaField fontNameFormulaField = fields.addFormulaField(new global::java.lang.StringBuilder().append("defaultAttributeFontName").append(UniqueSuffix()).toString(), "defaultAttribute", 3);
			global::cytanor.report.FormulaField fontStyleFormulaField = fields.addFormulaField(new global::java.lang.StringBuilder().append("defaultAttributeFontStyle").append(UniqueSuffix()).toString(), "defaultAttribute", 3);
			global::cytanor.report.FormulaField underlineFormulaField = fields.addFormulaField(new global::java.lang.StringBuilder().append("defaultAttributeUnderline").append(UniqueSuffix()).toString(), "defaultAttribute", 3);
			global::cytanor.report.FormulaField strikeoutFormulaField = fields.addFormulaField(new global::java.lang.StringBuilder().append("defaultAttributeStrikeout").append(UniqueSuffix()).toString(), "defaultAttribute", 3);
			// Arguments are positional, and their order differs from the creation order above
			// (null suppression after suppressIfPositive, font name before size, strikeout before
			// underline), so a swap here would silently mix formulas up.
			global::cytanor.report.renderer.@base.CurrencyFieldRenderer.CurrencyFormulas formulas = new global::cytanor.report.renderer.@base.CurrencyFieldRenderer.CurrencyFormulas(currencySymbolFormula, currencySymbol, currencySymbolTypeFormula, currencySymbolType, currencyPositionFormulaField, currencyPosition, negativeTypeFormula, negativeType, useOneCurrencySymbolPerPageFormula, useOneCurrencySymbolPerPage != 0, formulaField2, formulaField, formulaField3, fontColorFormula, fontNameFormulaField, fontSizeFormulaField, fontStyleFormulaField, strikeoutFormulaField, underlineFormulaField);
			// The texts go in as text2, text3 and then text, so the one holding the moved
			// formatting is passed last.
			return new global::cytanor.report.renderer.@base.CurrencyFieldRenderer(layoutProvider, fe, text2, text3, text, formulas);
		}

		/// <summary>
		/// Copies each border style and the background with their formulas onto the text before
		/// resetting the element's copies, so reversing the two blocks would copy the reset values.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 108, 130, 191, 0, 3, 162, 109, 109, 109,
			109, 109, 109, 109, 109, 109, 141, 104, 104, 104,
			104, 136, 104, 104, 104, 104, 136
		})]
		private void MoveFormatting(global::cytanor.report.FieldElement fe, global::cytanor.report.Text t)
		{
			// A ReportException from indexOf is swallowed, leaving the text with whatever index
			// addText gave it; the remaining copies still run.
			try
			{
				t.setIndex(fe.indexOf());
			}
			catch (global::cytanor.report.ReportException)
			{
			}
			t.setBackColor(fe.getBackColor());
			t.setBackColorFormula(fe.getBackColorFormula());
			t.setTopLineStyle(fe.getTopLineStyle());
			t.setTopLineStyleFormula(fe.getTopLineStyleFormula());
			t.setBottomLineStyle(fe.getBottomLineStyle());
			t.setBottomLineStyleFormula(fe.getBottomLineStyleFormula());
			t.setLeftLineStyle(fe.getLeftLineStyle());
			t.setLeftLineStyleFormula(fe.getLeftLineStyleFormula());
			t.setRightLineStyle(fe.getRightLineStyle());
			t.setRightLineStyleFormula(fe.getRightLineStyleFormula());
			// Resets the element's background to -1 and its border styles to 0 with no formulas,
			// so afterwards only the text carries them.
			fe.setBackColor(-1);
			fe.setLeftLineStyle(0);
			fe.setRightLineStyle(0);
			fe.setTopLineStyle(0);
			fe.setBottomLineStyle(0);
			fe.setLeftLineStyleFormula(null);
			fe.setRightLineStyleFormula(null);
			fe.setTopLineStyleFormula(null);
			fe.setBottomLineStyleFormula(null);
			fe.setBackColorFormula(null);
		}

		/// <summary>
		/// Returns the same renderer as CreateRule, typed as object.
		/// </summary>
		[HideFromJava]
		public object CreateRuleBoxed(global::cytanor.report.FieldElement fe, global::cytanor.report.Section s) => CreateRule(fe, s);
	}
}
