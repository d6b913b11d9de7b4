/*
 * Holds font settings and writes them as one style:text-properties element. Setters fill seven
 * fields, and equals and hashCode compare all of them. WriteOpen writes nothing, so the whole
 * element, from start to end, is produced by WriteAttributes.
 */
namespace cytanor.report.renderer.od.Spreadsheet
{
	internal class TextPropertiesStyle : OdsElement
	{
		private string fontName;

		private float fontSize;

		private int fontColor;

		private bool bold;

		private bool italic;

		private bool underline;

		private bool lineThrough;

		internal TextPropertiesStyle(OdsWriter writer)
			: base(writer)
		{
		}

		/// <summary>
		/// Equality needs the exact same runtime type, so a subclass instance never equals a base
		/// instance. Font names are compared with a null-aware check, and the other fields are
		/// compared directly.
		/// </summary>
		public override bool equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			if (obj == null)
			{
				return false;
			}
			if (GetType() != obj.GetType())
			{
				return false;
			}
			TextPropertiesStyle other = (TextPropertiesStyle)obj;
			if (fontColor != other.fontColor)
			{
				return false;
			}
			if (fontName == null)
			{
				if (other.fontName != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(fontName, other.fontName))
			{
				return false;
			}
			if (fontSize != other.fontSize)
			{
				return false;
			}
			if (bold != other.bold)
			{
				return false;
			}
			if (italic != other.italic)
			{
				return false;
			}
			if (lineThrough != other.lineThrough)
			{
				return false;
			}
			if (underline != other.underline)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Folds the fields with a multiplier of 31, the same way equals compares them. Font size
		/// is truncated to an int, so 10.2 and 10.7 hash alike while remaining unequal. Booleans
		/// map to 1231 and 1237, and int overflow wraps.
		/// </summary>
		public override int hashCode()
		{
			int num2 = 1;
			int num3 = 31 * num2 + fontColor;
			int num4 = 31 * num3 + ((fontName != null) ? global::java.lang.String.instancehelper_hashCode(fontName) : 0);
			int num5 = 31 * num4 + global::IKVM.Runtime.ByteCodeHelper.f2i(fontSize);
			int num6 = 31 * num5 + ((!bold) ? 1237 : 1231);
			int num7 = 31 * num6 + ((!italic) ? 1237 : 1231);
			int num8 = 31 * num7 + ((!lineThrough) ? 1237 : 1231);
			return 31 * num8 + ((!underline) ? 1237 : 1231);
		}

		internal virtual void setLineThrough(bool b)
		{
			lineThrough = b;
		}

		internal virtual void setFontSize(float f)
		{
			fontSize = f;
		}

		internal virtual void setBold(bool isBold)
		{
			bold = isBold;
		}

		internal virtual void setFontColor(int fontColor)
		{
			this.fontColor = fontColor;
		}

		internal virtual void setFontName(string fontName)
		{
			this.fontName = fontName;
		}

		internal virtual void setItalic(bool isItalic)
		{
			italic = isItalic;
		}

		internal virtual void setUnderline(bool isUnderline)
		{
			underline = isUnderline;
		}

		internal virtual string getFontName()
		{
			return fontName;
		}

		internal virtual float getFontSize()
		{
			return fontSize;
		}

		internal virtual int getFontColor()
		{
			return fontColor;
		}

		internal virtual bool isBold()
		{
			return bold;
		}

		internal virtual bool isItalic()
		{
			return italic;
		}

		internal virtual bool isUnderline()
		{
			return underline;
		}

		internal virtual bool isLineThrough()
		{
			return lineThrough;
		}

		internal override void WriteAttributes()
		{
			OdsWriter writer = GetWriter();
			writer.StartElement("style:text-properties");
			writer.WriteAttribute("style:font-name", fontName);
			// The size is formatted once and written for western, Asian and complex scripts so all
			// three match.
			string text = OdFormatter.FormatPoints(fontSize);
			writer.WriteAttribute("fo:font-size", text);
			writer.WriteAttribute("style:font-size-asian", text);
			writer.WriteAttribute("style:font-size-complex", text);
			writer.WriteAttribute("fo:color", OdFormatter.FormatHexColor(fontColor));
			// Decorations are written only when set; a false flag leaves the attribute out rather
			// than writing an off value.
			if (lineThrough)
			{
				writer.WriteAttribute("style:text-line-through-style", "solid");
			}
			if (underline)
			{
				writer.WriteAttribute("style:text-underline-style", "solid");
				writer.WriteAttribute("style:text-underline-width", "auto");
				writer.WriteAttribute("style:text-underline-color", "font-color");
			}
			if (italic)
			{
				writer.WriteAttribute("fo:font-style", "italic");
				writer.WriteAttribute("style:font-style-asian", "italic");
				writer.WriteAttribute("style:font-style-complex", "italic");
			}
			if (bold)
			{
				writer.WriteAttribute("fo:font-weight", "bold");
				writer.WriteAttribute("style:font-weight-asian", "bold");
				writer.WriteAttribute("style:font-weight-complex", "bold");
			}
			writer.EndElement();
		}

		/// <summary>
		/// Empty because WriteAttributes both starts and ends the element.
		/// </summary>
		internal override void WriteOpen()
		{
		}
	}
}
