using cytanor.html.css;
using javax.swing.text;

namespace cytanor.html.parser.converter
{
	public abstract class MultiAttributeValue : HtmlAttribute
	{
		internal MultiAttributeValue()
		{
		}

		protected internal abstract override AttributeValue parseCssValue(string str, bool b);

		protected internal override bool parseCssValue(MutableAttributeSet attrs, cytanor.html.css.CSS.Attribute attr, string valueStr, bool important)
		{
			// important becomes a 0/1 level here and every later use tests level != 0, so both
			// forms carry the same flag.
			int level = important ? 1 : 0;
			// Parsing always goes through this parser, so a later declaration replaces
			// the attribute already stored under attr.
			AttributeValue newAttr = this.parseCssValue(valueStr, level != 0);
			// The result is stored and marked with the important flag whenever parsing succeeds.
			if (newAttr != null) {
				newAttr.setImportant(level != 0);
				attrs.addAttribute(attr, newAttr);
			}
			return newAttr != null;
		}
	}
}
