/*
 * Reads, writes, validates and resolves paragraph indent and line-spacing settings, and text
 * glyph-orientation and rotation settings. An incoming attribute arrives as a name and value pair.
 * The name is matched against a nested enum's constant names, the enum ordinal is turned into a
 * case number through a switch map, and that case parses the value and calls the matching setter.
 * Writing goes the other way: values are emitted under the same enum constant names, followed by
 * any attached formulas, so the output can be read back. Resolve methods combine a property's
 * formula, its stored value and the owning element's field through FormulaResolver.a.
 */
namespace cytanor.report
{

public sealed partial class ParagraphIndents : global::cytanor.report.FormulaResolver
{
	/// <summary>
	/// Applies one attribute to pp, where str1 is the attribute name and str2 its text value. For
	/// example, str1 "LeftIndent" gives the constant with ordinal 2, Ix[2] is 2, and str2 "-5"
	/// parses to -5, which is dropped without error. Numeric parsing is not guarded, so a
	/// non-numeric str2 lets the parse exception reach the caller.
	/// </summary>
	public static void ApplyAttribute(global::cytanor.report.ParagraphProperties pp, string str1, string str2) 
	{
		// With no value there is nothing to parse, so the attribute is ignored before the name is
		// looked up.
		if (str2 == null)
		{
			return;
		}

		// DefaultKind stays in place when the name matches no constant. Ix maps it to case 6,
		// which forwards the pair to the element.
		global::cytanor.report.ParagraphIndents.ParagraphIndentKind kind = global::cytanor.report.ParagraphIndents.ParagraphIndentKind.DefaultKind;
		try
		{
			// valueOf matches the constant names given in ParagraphIndentKind's static
			// constructor, such as "IndentFirstLine", not the property names such as
			// IndentFirstLineKind.
			kind = global::cytanor.report.ParagraphIndents.ParagraphIndentKind.valueOf(str1);
		}
		catch (global::java.lang.IllegalArgumentException)
		{
		}

		switch (global::cytanor.report.ParagraphIndents.IndentSwitchMap.Ix[kind.ordinal()])
		{
			case 1: {
				// The first-line indent is the only indent set without a range check, so it may be
				// negative.
				pp.setFirstLineIndent(global::java.lang.Integer.parseInt(str2));
				break;
			}

			case 2: {
				int leftIndent = global::java.lang.Integer.parseInt(str2);
				// A negative left indent is skipped quietly here, whereas ValidateLeftIndent
				// throws for the same value.
				if (leftIndent >= 0)
				{
					pp.setLeftIndent(leftIndent);
				}

				break;
			}

			case 3: {
				int rightIndent = global::java.lang.Integer.parseInt(str2);
				if (rightIndent >= 0)
				{
					pp.setRightIndent(rightIndent);
				}

				break;
			}

			case 4: {
				double relative = (double)global::java.lang.Double.parseDouble(str2);
				// A negative relative spacing ends the method without a change, unless it equals
				// double.MinValue, which passes through just as ValidateLineSpacingRelative lets
				// it pass.
				if (relative < 0f && relative != double.MinValue) return ;;
				pp.setLineSpacingRelative(global::java.lang.Double.parseDouble(str2));
				break;
			}

			case 5: {
				int absolute = global::java.lang.Integer.parseInt(str2);
				// int.MinValue is let through even though it is negative, matching
				// ValidateLineSpacingAbsolute. WriteAttributes also checks for this value when it
				// chooses which spacing to emit.
				if (absolute < 0 && absolute != int.MinValue) return ;;
				pp.setLineSpacingAbsolute(absolute);
				break;
			}

			case 6: {
				// Names that match no specific kind are handed on to Element.u when pp is an
				// Element. If it is not, the attribute is dropped.
				if (pp is global::cytanor.report.Element e)
				{
					e.u(str1, str2);
					return;
				}

				break;
			}
		}
	}

	/// <summary>
	/// Appends pp's indent and spacing values to sb at indent level i. Each is written under its
	/// enum constant name, so ApplyAttribute can read it back. The formulas then follow under their
	/// own fixed labels.
	/// </summary>
	public static void WriteAttributes(global::cytanor.report.ParagraphProperties pp, global::java.lang.StringBuilder sb, int i) 
	{
		// Each plain value is written only when the Element.yZ.ay check with its numeric key
		// returns false.
		if (!global::cytanor.report.Element.yZ.ay(1062, pp.getFirstLineIndent()))
		{
			global::cytanor.report.XmlWriteHelper.a(sb, i, global::cytanor.report.ParagraphIndents.ParagraphIndentKind.IndentFirstLineKind.name(), global::cytanor.report.XmlWriteHelper.aO(pp.getFirstLineIndent()));
		}

		if (!global::cytanor.report.Element.yZ.ay(1063, pp.getLeftIndent()))
		{
			global::cytanor.report.XmlWriteHelper.a(sb, i, global::cytanor.report.ParagraphIndents.ParagraphIndentKind.LeftIndentKind.name(), global::cytanor.report.XmlWriteHelper.aO(pp.getLeftIndent()));
		}

		if (!global::cytanor.report.Element.yZ.ay(1064, pp.getRightIndent()))
		{
			global::cytanor.report.XmlWriteHelper.a(sb, i, global::cytanor.report.ParagraphIndents.ParagraphIndentKind.RightIndentKind.name(), global::cytanor.report.XmlWriteHelper.aO(pp.getRightIndent()));
		}

		// Relative spacing is written only while the absolute spacing holds int.MinValue. For
		// example, relative 1.5 with absolute int.MinValue writes LineSpacingRelative, and
		// absolute is then skipped by the next check.
		if (!global::cytanor.report.Element.yZ.b(121212, pp.getLineSpacingRelative()) && pp.getLineSpacingAbsolute() == int.MinValue)
		{
			global::cytanor.report.XmlWriteHelper.a(sb, i, global::cytanor.report.ParagraphIndents.ParagraphIndentKind.LineSpacingRelativeKind.name(), global::cytanor.report.XmlWriteHelper.printDouble(pp.getLineSpacingRelative()));
		}

		// Absolute spacing is written only when the relative spacing is within 0.01 of
		// double.MinValue, so a given state normally emits one of the two spacing forms.
		if (!global::cytanor.report.Element.yZ.ay(121213, pp.getLineSpacingAbsolute()) && global::java.lang.Math.abs(pp.getLineSpacingRelative() - double.MinValue) < 0.01)
		{
			global::cytanor.report.XmlWriteHelper.a(sb, i, global::cytanor.report.ParagraphIndents.ParagraphIndentKind.LineSpacingAbsoluteKind.name(), global::cytanor.report.XmlWriteHelper.aO(pp.getLineSpacingAbsolute()));
		}

		// Formulas are written after all plain values, each one writing itself through its own a
		// method with a readable label.
		if (pp.getFirstLineIndentFormula() != null)
		{
			pp.getFirstLineIndentFormula().a(sb, i, "indent first line");
		}

		if (pp.getLeftIndentFormula() != null)
		{
			pp.getLeftIndentFormula().a(sb, i, "left indent");
		}

		if (pp.getRightIndentFormula() != null)
		{
			pp.getRightIndentFormula().a(sb, i, "right indent");
		}

		if (pp.getLineSpacingAbsoluteFormula() != null)
		{
			pp.getLineSpacingAbsoluteFormula().a(sb, i, "line spacing absolute");
		}

		if (pp.getLineSpacingRelativeFormula() != null)
		{
			pp.getLineSpacingRelativeFormula().a(sb, i, "line spacing relative");
		}

		return;
	}

	/// <summary>
	/// Accepts any value and does nothing.
	/// </summary>
	public static void NoOpValidation(int i) 
	{
		return;
	}

	public static void ValidateLeftIndent(int i) 
	{
		// Indents below zero are rejected. Zero is allowed.
		if (i < 0)
		{
			throw global::cytanor.report.ArgumentErrors.a("leftIndent", i, (global::cytanor.error.ErrorCode)null);
		}

		return;
	}

	public static void ValidateRightIndent(int i) 
	{
		if (i < 0)
		{
			throw global::cytanor.report.ArgumentErrors.a("rightIndent", i, (global::cytanor.error.ErrorCode)null);
		}

		return;
	}

	public static void ValidateLineSpacingAbsolute(int i) 
	{
		// Any negative value except int.MinValue is rejected, so int.MinValue is still accepted.
		if (i < 0 && i != int.MinValue)
		{
			throw global::cytanor.report.ArgumentErrors.a("lineSpacingAbsolute", i, (global::cytanor.error.ErrorCode)null);
		}

		return;
	}

	public static void ValidateLineSpacingRelative(double d) 
	{
		// Negative values are rejected unless they lie within 0.001 of double.MinValue. The error
		// is built with the value as text and the argument order reversed compared with the int
		// validators.
		if ((double)d < 0f && global::java.lang.Math.abs((double)d - double.MinValue) > 0.001)
		{
			throw global::cytanor.report.ArgumentErrors.a((object)global::java.lang.Double.toString((double)d), "lineSpacingRelative", (global::cytanor.error.ErrorCode)null);
		}

		return;
	}

	public static int ResolveFirstLineIndent(global::cytanor.report.ParagraphProperties pp) 
	{
		// The cast requires pp to be an Element as well as ParagraphProperties. The formula, the
		// stored value and the element's field all go to FormulaResolver.a, which produces the
		// result.
		return global::cytanor.report.FormulaResolver.a(pp.getFirstLineIndentFormula(), pp.getFirstLineIndent(), ((global::cytanor.report.Element)pp).getField());
	}

	public static int ResolveLeftIndent(global::cytanor.report.ParagraphProperties pp) 
	{
		return global::cytanor.report.FormulaResolver.a(pp.getLeftIndentFormula(), pp.getLeftIndent(), ((global::cytanor.report.Element)pp).getField());
	}

	public static int ResolveRightIndent(global::cytanor.report.ParagraphProperties pp) 
	{
		return global::cytanor.report.FormulaResolver.a(pp.getRightIndentFormula(), pp.getRightIndent(), ((global::cytanor.report.Element)pp).getField());
	}

	public static int ResolveLineSpacingAbsolute(global::cytanor.report.ParagraphProperties pp) 
	{
		return global::cytanor.report.FormulaResolver.a(pp.getLineSpacingAbsoluteFormula(), pp.getLineSpacingAbsolute(), ((global::cytanor.report.Element)pp).getField());
	}

	public static double ResolveLineSpacingRelative(global::cytanor.report.ParagraphProperties pp) 
	{
		return global::cytanor.report.FormulaResolver.a(pp.getLineSpacingRelativeFormula(), pp.getLineSpacingRelative(), ((global::cytanor.report.Element)pp).getField());
	}

	internal ParagraphIndents()
	{
	}

	internal partial class IndentSwitchMap : object
	{
		static IndentSwitchMap()
		{
			// Ix is indexed by enum ordinal and holds the case number that ApplyAttribute switches
			// on. It has one slot per constant, six in all.
			Ix = new int[global::cytanor.report.ParagraphIndents.ParagraphIndentKind.values().Length];

			// A failed assignment leaves its slot at 0. No case in ApplyAttribute matches 0, so
			// that kind would then be ignored.
			try
			{
				Ix[global::cytanor.report.ParagraphIndents.ParagraphIndentKind.IndentFirstLineKind.ordinal()] = 1;
			}
			catch (global::java.lang.NoSuchFieldError)
			{
			}

			try
			{
				Ix[global::cytanor.report.ParagraphIndents.ParagraphIndentKind.LeftIndentKind.ordinal()] = 2;
			}
			catch (global::java.lang.NoSuchFieldError)
			{
			}

			try
			{
				Ix[global::cytanor.report.ParagraphIndents.ParagraphIndentKind.RightIndentKind.ordinal()] = 3;
			}
			catch (global::java.lang.NoSuchFieldError)
			{
			}

			try
			{
				Ix[global::cytanor.report.ParagraphIndents.ParagraphIndentKind.LineSpacingRelativeKind.ordinal()] = 4;
			}
			catch (global::java.lang.NoSuchFieldError)
			{
			}

			try
			{
				Ix[global::cytanor.report.ParagraphIndents.ParagraphIndentKind.LineSpacingAbsoluteKind.ordinal()] = 5;
			}
			catch (global::java.lang.NoSuchFieldError)
			{
			}

			try
			{
				// DefaultKind gets case 6, the forward-to-element branch.
				Ix[global::cytanor.report.ParagraphIndents.ParagraphIndentKind.DefaultKind.ordinal()] = 6;
			}
			catch (global::java.lang.NoSuchFieldError)
			{
			}
		}

		internal IndentSwitchMap()
		{
		}
	}

	[System.Serializable]
	public sealed partial class ParagraphIndentKind : global::java.lang.Enum
	{
		public static global::cytanor.report.ParagraphIndents.ParagraphIndentKind[] values()
		{
			// A clone is returned so that callers cannot change the shared IE array that the
			// ordinals index into.
			return (global::cytanor.report.ParagraphIndents.ParagraphIndentKind[])IE.Clone();
		}

		public static global::cytanor.report.ParagraphIndents.ParagraphIndentKind valueOf(string name)
		{
			// Unknown names throw IllegalArgumentException, which ApplyAttribute catches so that
			// it can fall back to DefaultKind.
			return (global::cytanor.report.ParagraphIndents.ParagraphIndentKind)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::cytanor.report.ParagraphIndents.ParagraphIndentKind>.Value, name);
		}

		private ParagraphIndentKind(string name, int ordinal) : base(name, ordinal)
		{
		}

		static ParagraphIndentKind()
		{
			// These names and ordinals are what valueOf and name() use. The ordinal order 0 to 5
			// must match the IE array and the slots in Ix.
			fwd = new global::cytanor.report.ParagraphIndents.ParagraphIndentKind("DefaultAttribute", 0);
			fwe = new global::cytanor.report.ParagraphIndents.ParagraphIndentKind("IndentFirstLine", 1);
			fwf = new global::cytanor.report.ParagraphIndents.ParagraphIndentKind("LeftIndent", 2);
			fwg = new global::cytanor.report.ParagraphIndents.ParagraphIndentKind("RightIndent", 3);
			fwh = new global::cytanor.report.ParagraphIndents.ParagraphIndentKind("LineSpacingRelative", 4);
			fwi = new global::cytanor.report.ParagraphIndents.ParagraphIndentKind("LineSpacingAbsolute", 5);
			IE = new global::cytanor.report.ParagraphIndents.ParagraphIndentKind[]{fwd, fwe, fwf, fwg, fwh, fwi};
		}

		public static global::cytanor.report.ParagraphIndents.ParagraphIndentKind DefaultKind
		{
			get
			{
				return fwd;
			}
		}

		public static global::cytanor.report.ParagraphIndents.ParagraphIndentKind IndentFirstLineKind
		{
			get
			{
				return fwe;
			}
		}

		public static global::cytanor.report.ParagraphIndents.ParagraphIndentKind LeftIndentKind
		{
			get
			{
				return fwf;
			}
		}

		public static global::cytanor.report.ParagraphIndents.ParagraphIndentKind RightIndentKind
		{
			get
			{
				return fwg;
			}
		}

		public static global::cytanor.report.ParagraphIndents.ParagraphIndentKind LineSpacingRelativeKind
		{
			get
			{
				return fwh;
			}
		}

		public static global::cytanor.report.ParagraphIndents.ParagraphIndentKind LineSpacingAbsoluteKind
		{
			get
			{
				return fwi;
			}
		}
	}
}

public sealed partial class TextPropertiesHelper : global::cytanor.report.FormulaResolver
{
	public static int ResolveTextRotation(global::cytanor.report.TextProperties tp) 
	{
		return global::cytanor.report.FormulaResolver.a(tp.getTextRotationFormula(), tp.getTextRotation(), ((global::cytanor.report.Element)tp).getField());
	}

	/// <summary>
	/// Writes a TextProperties block to pw with its children one level deeper than i. For example,
	/// orientation 2 with rotation 0 and no formulas prints an opening tag, a GlyphOrientation
	/// child valued "left", and a closing tag.
	/// </summary>
	internal static void WriteTextProperties(global::cytanor.report.TextProperties tp, global::java.io.PrintWriter pw, int i) 
	{
		string indent = global::cytanor.report.BaseUtils.au(i);
		i++;
		global::java.lang.StringBuilder content = new global::java.lang.StringBuilder();
		// Orientation 0 is treated as unset and is not written. Codes 1 to 4 map to names that
		// ParseGlyphOrientation reads back.
		if (tp.getGlyphOrientation() != 0)
		{
			string orientation;
			switch (tp.getGlyphOrientation())
			{
				case 1: {
					orientation = "right";
					break;
				}

				case 2: {
					orientation = "left";
					break;
				}

				case 3: {
					orientation = "down";
					break;
				}

				case 4: {
					orientation = "up";
					break;
				}

				default: {
					// A code outside 1 to 4 is written as "unknown". Read back, that gives 0, so
					// the value is lost on reload.
					orientation = "unknown";
					break;
				}
			}

			global::cytanor.report.XmlWriteHelper.a(content, i, global::cytanor.report.TextPropertiesHelper.TextPropertyKind.GlyphOrientationKind.name(), orientation);
		}

		// A rotation of 0 is treated as unset and is left out.
		if (tp.getTextRotation() != 0)
		{
			global::cytanor.report.XmlWriteHelper.a(content, i, global::cytanor.report.TextPropertiesHelper.TextPropertyKind.TextRotationKind.name(), global::java.lang.Integer.toString(tp.getTextRotation()));
		}

		if (tp.getGlyphOrientationFormula() != null)
		{
			tp.getGlyphOrientationFormula().a(content, i, "glyph orientation");
		}

		if (tp.getTextRotationFormula() != null)
		{
			tp.getTextRotationFormula().a(content, i, "text rotation");
		}

		// The wrapper tags are printed only when at least one child was written, so an all-default
		// object produces no output.
		if (content.length() > 0)
		{
			pw.print(indent + "<" + "TextProperties" + ">" + '\n');
			pw.print(content.toString());
			pw.print(indent + "<" + "/" + "TextProperties" + ">" + '\n');
		}

		return;
	}

	/// <summary>
	/// Reads the "value" attribute of an element named str into tp. The method always returns null,
	/// whether or not a property was set.
	/// </summary>
	internal static global::cytanor.report.parser.NodeParser ReadTextAttribute(global::cytanor.report.TextProperties tp, string str, global::org.xml.sax.Attributes a) 
	{
		string value = a.getValue("value");
		if (value == null)
		{
			return null;
		}

		// DefaultKind has slot 0 in abI, so an unrecognised name matches no case and leaves tp
		// unchanged.
		global::cytanor.report.TextPropertiesHelper.TextPropertyKind kind = global::cytanor.report.TextPropertiesHelper.TextPropertyKind.DefaultKind;
		try
		{
			kind = global::cytanor.report.TextPropertiesHelper.TextPropertyKind.valueOf(str);
		}
		catch (global::java.lang.IllegalArgumentException)
		{
		}

		switch (global::cytanor.report.TextPropertiesHelper.TextSwitchMap.abI[kind.ordinal()])
		{
			case 1: {
				// Orientation text is matched by name, not parsed as a number. For example, "Down"
				// becomes 3.
				tp.setGlyphOrientation(global::cytanor.report.TextPropertiesHelper.ParseGlyphOrientation(value));
				break;
			}

			case 2: {
				tp.setTextRotation(global::java.lang.Integer.parseInt(value));
				break;
			}
		}

		return null;
	}

	/// <summary>
	/// Accepts only the orientation codes 0 to 4, the same range that ParseGlyphOrientation can
	/// produce.
	/// </summary>
	internal static void ValidateGlyphOrientation(int i) 
	{
		switch (i)
		{
			case 0:
			case 1:
			case 2:
			case 3:
			case 4: {
				break;
			}

			default: {
				throw global::cytanor.report.ArgumentErrors.b("GlyphOrientation", i, (global::cytanor.error.ErrorCode)null);
			}
		}

		return;
	}

	/// <summary>
	/// Only right-angle rotations are accepted. For example, 90 passes and 45 throws through
	/// ArgumentErrors.b.
	/// </summary>
	internal static void ValidateTextRotation(int i) 
	{
		switch (i)
		{
			case 0:
			case 90:
			case 180:
			case 270: {
				return;
			}

			default: {
				throw global::cytanor.report.ArgumentErrors.b("TextRotation", i, (global::cytanor.error.ErrorCode)null);
			}
		}
	}

	public static int ResolveGlyphOrientation(global::cytanor.report.TextProperties tp) 
	{
		return global::cytanor.report.FormulaResolver.a(tp.getGlyphOrientationFormula(), tp.getGlyphOrientation(), ((global::cytanor.report.Element)tp).getField());
	}

	/// <summary>
	/// Sets a text property chosen by the numeric key i. Key 1009 sets the rotation and key 1110
	/// sets the orientation; any other key is ignored.
	/// </summary>
	internal static void ApplyTextAttribute(global::cytanor.report.TextProperties tp, int i, string str) 
	{
		switch (i)
		{
			case 1009: {
				tp.setTextRotation(global::java.lang.Integer.parseInt(str));
				break;
			}

			case 1110: {
				tp.setGlyphOrientation(global::cytanor.report.TextPropertiesHelper.ParseGlyphOrientation(str));
				break;
			}
		}

		return;
	}

	/// <summary>
	/// Matching ignores case, so "UP" gives 4. Any text other than the four names gives 0, the
	/// value the writer treats as unset.
	/// </summary>
	private static int ParseGlyphOrientation(string str) 
	{
		if (global::java.lang.String.instancehelper_equalsIgnoreCase("right", str))
		{
			return 1;
		}

		if (global::java.lang.String.instancehelper_equalsIgnoreCase("left", str))
		{
			return 2;
		}

		if (global::java.lang.String.instancehelper_equalsIgnoreCase("down", str))
		{
			return 3;
		}

		if (global::java.lang.String.instancehelper_equalsIgnoreCase("up", str))
		{
			return 4;
		}

		return 0;
	}

	internal TextPropertiesHelper()
	{
	}

	internal partial class TextSwitchMap : object
	{
		static TextSwitchMap()
		{
			// abI is indexed by TextPropertyKind ordinal and gives the case number used in
			// ReadTextAttribute. Only two of the three slots are filled.
			abI = new int[global::cytanor.report.TextPropertiesHelper.TextPropertyKind.values().Length];

			try
			{
				abI[global::cytanor.report.TextPropertiesHelper.TextPropertyKind.GlyphOrientationKind.ordinal()] = 1;
			}
			catch (global::java.lang.NoSuchFieldError)
			{
			}

			try
			{
				abI[global::cytanor.report.TextPropertiesHelper.TextPropertyKind.TextRotationKind.ordinal()] = 2;
			}
			catch (global::java.lang.NoSuchFieldError)
			{
			}
		}

		internal TextSwitchMap()
		{
		}
	}

	[System.Serializable]
	public sealed partial class TextPropertyKind : global::java.lang.Enum
	{
		public static global::cytanor.report.TextPropertiesHelper.TextPropertyKind[] values()
		{
			// A clone is returned so that the shared abM array stays unchanged.
			return (global::cytanor.report.TextPropertiesHelper.TextPropertyKind[])abM.Clone();
		}

		public static global::cytanor.report.TextPropertiesHelper.TextPropertyKind valueOf(string name)
		{
			return (global::cytanor.report.TextPropertiesHelper.TextPropertyKind)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::cytanor.report.TextPropertiesHelper.TextPropertyKind>.Value, name);
		}

		private TextPropertyKind(string name, int ordinal) : base(name, ordinal)
		{
		}

		static TextPropertyKind()
		{
			// These constant names are the element names that ReadTextAttribute matches and
			// WriteTextProperties emits through name().
			gcp = new global::cytanor.report.TextPropertiesHelper.TextPropertyKind("DefaultAttribute", 0);
			gcq = new global::cytanor.report.TextPropertiesHelper.TextPropertyKind("GlyphOrientation", 1);
			gcr = new global::cytanor.report.TextPropertiesHelper.TextPropertyKind("TextRotation", 2);
			abM = new global::cytanor.report.TextPropertiesHelper.TextPropertyKind[]{gcp, gcq, gcr};
		}

		public static global::cytanor.report.TextPropertiesHelper.TextPropertyKind DefaultKind
		{
			get
			{
				return gcp;
			}
		}

		public static global::cytanor.report.TextPropertiesHelper.TextPropertyKind GlyphOrientationKind
		{
			get
			{
				return gcq;
			}
		}

		public static global::cytanor.report.TextPropertiesHelper.TextPropertyKind TextRotationKind
		{
			get
			{
				return gcr;
			}
		}
	}
}

}
