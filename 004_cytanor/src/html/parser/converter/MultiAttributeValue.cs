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
			MultiAttributeValue oldAttr = this;
			if (attrs.isDefined(attr))
				oldAttr = (MultiAttributeValue)attrs.getAttribute(attr);
			// Parsing goes through the attribute already stored under attr when one exists,
			// otherwise through this parser.
			AttributeValue newAttr = oldAttr.parseCssValue(valueStr, level != 0);
			// The result is stored and marked important only when no attribute was defined before;
			// otherwise the set is left unchanged and only success is reported.
			if (newAttr != null && oldAttr == this) {
				newAttr.setImportant(level != 0);
				attrs.addAttribute(attr, newAttr);
			}
			return newAttr != null;
		}
	}
}
