/*
 * Turns a paragraph's parts into one editable string and writes an edited string back into those
 * parts. Text parts are emitted as their text and every other part as a numbered placeholder such
 * as {0}. When text parts differ in font, each run is also wrapped in <fN>…</fN>, where N indexes
 * the font list kept in fontParts. ParseFormattedText reads that form back: it rewrites text
 * parts, repositions field parts and then drops leftover parts. Font tags are honoured only if
 * this same instance built formatted text earlier, because that step fills fontParts.
 */
using cytanor.report.renderer;
using cytanor.report.util;
using java.lang;
using java.util;

namespace cytanor.report.translation
{
	public class ParagraphTextConverter : Object
	{
		private readonly Paragraph paragraph;

		/// <summary>
		/// Distinct font prototypes; the index is the N in &lt;fN&gt;. It stays null until
		/// BuildFormattedText runs.
		/// </summary>
		private ArrayList fontParts;

		/// <summary>
		/// Field parts in their original order, captured on first use, so that placeholder numbers
		/// keep referring to the original order after parts move.
		/// </summary>
		private ArrayList fieldParts;

		internal ParagraphTextConverter(Paragraph p)
		{
			paragraph = p;
		}

		internal virtual string BuildPlainText()
		{
			int partCount = paragraph.getPartCount();
			TextPart textPart = null;
			for (int i = 0; i < partCount; i++)
			{
				FontProperties part = (FontProperties)(object)paragraph.getPart(i);
				if (part is TextPart)
				{
					if (textPart == null)
					{
						textPart = (TextPart)part;
					}
					else if (!FontFormulas.AreFontsEqual(textPart, part))
					{
						return BuildFormattedText(paragraph);
					}
				}
			}
			System.Text.StringBuilder stringBuffer = new System.Text.StringBuilder();
			int num = 0;
			for (int j = 0; j < partCount; j++)
			{
				Element part2 = paragraph.getPart(j);
				if (part2 is TextPart)
				{
					TextPart textPart2 = (TextPart)part2;
					stringBuffer.Append(textPart2.getText());
				}
				else
				{
					// Parts "Hi ", field, "!" give "Hi {0}!".
					stringBuffer.Append('{').Append(num++).Append('}');
				}
			}
			return stringBuffer.ToString();
		}

		/// <summary>
		/// Writes text into the first text part at or after i1 that matches font fc, or into any
		/// text part when there is no font list, and moves it to i1. If none matches, it inserts a
		/// new part at i1 and copies properties from the font prototype or the first text part.
		/// </summary>
		private void SetTextPart(int i1, string text, int fc)
		{
			TextPart textPart = null;
			if (fontParts != null)
			{
				textPart = (TextPart)fontParts.get(fc);
			}
			int partCount = paragraph.getPartCount();
			int i2 = i1;
			Element part;
			while (true)
			{
				if (i2 >= partCount)
				{
					TextPart textPart2 = paragraph.insertTextPart(i1, text);
					if (textPart == null)
					{
						for (int i3 = 0; i3 < partCount; i3++)
						{
							part = paragraph.getPart(i3);
							if (part is TextPart)
							{
								textPart = (TextPart)part;
								break;
							}
						}
					}
					if (textPart != null)
					{
						FormatFactory2.applyPropertiesToElement(textPart, textPart2);
					}
					break;
				}
				part = paragraph.getPart(i2);
				if (part is TextPart)
				{
					TextPart textPart3 = (TextPart)part;
					if (textPart == null || FontFormulas.AreFontsEqual(textPart3, textPart))
					{
						textPart3.setText(text);
						if (i2 != i1)
						{
							paragraph.moveParts(i2, paragraph, i1, 1);
						}
						break;
					}
				}
				i2++;
			}
		}

		/// <summary>
		/// A field that lies after the target is moved back to it. A field that lies before the
		/// target, such as a repeated placeholder, is duplicated with its properties. An equal
		/// index needs nothing.
		/// </summary>
		private void PlaceFieldPart(int targetIndex, int fieldIndex)
		{
			if (fieldParts == null)
			{
				fieldParts = new ArrayList();
				int partCount = paragraph.getPartCount();
				for (int i = 0; i < partCount; i++)
				{
					Element part = paragraph.getPart(i);
					if (part is FieldPart)
					{
						fieldParts.add((FieldPart)part);
					}
				}
			}
			FieldPart fieldPart = (FieldPart)fieldParts.get(fieldIndex);
			int num3 = fieldPart.indexOf();
			if (targetIndex < num3)
			{
				paragraph.moveParts(num3, paragraph, targetIndex, 1);
				return;
			}
			if (targetIndex > num3)
			{
				FieldPart fieldPart2 = paragraph.addFieldPart(fieldPart.getField());
				FormatFactory2.applyPropertiesToElement(fieldPart, fieldPart2);
			}
		}

		private string BuildFormattedText(Paragraph p)
		{
			int partCount = p.getPartCount();
			System.Text.StringBuilder stringBuffer = new System.Text.StringBuilder();
			int num = 0;
			fontParts = new ArrayList();
			for (int i = 0; i < partCount; i++)
			{
				Element part = p.getPart(i);
				if (part is TextPart)
				{
					TextPart textPart = (TextPart)part;
					int fontIndex = GetFontIndex(textPart);
					// Runs in fonts A, B, A give "<f0>x</f0><f1>y</f1><f0>z</f0>".
					stringBuffer.Append("<f").Append(fontIndex).Append('>');
					stringBuffer.Append(textPart.getText());
					stringBuffer.Append("</f").Append(fontIndex).Append('>');
				}
				else
				{
					stringBuffer.Append('{').Append(num++).Append('}');
				}
			}
			return stringBuffer.ToString();
		}

		private int GetFontIndex(TextPart tp)
		{
			// Reuses an equal font if one exists; otherwise the part itself becomes a new
			// prototype.
			for (int num = fontParts.size() - 1; num >= 0; num--)
			{
				if (FontFormulas.AreFontsEqual((FontProperties)fontParts.get(num), tp))
				{
					return num;
				}
			}
			fontParts.add(tp);
			return fontParts.size() - 1;
		}

		internal virtual void ParseFormattedText(string text)
		{
			int start = 0;
			int partIndex = 0;
			bool hasFonts = fontParts != null;
			int length = text.Length;
			for (int i = 0; i < length; i++)
			{
				char ch = text[i];
				if (ch == '<')
				{
					// The shortest tag "<f0>" needs i+3 to be in range.
					if (!hasFonts || i + 3 >= length)
					{
						continue;
					}
					int pos = i + 1;
					char next = text[pos];
					bool closing = next == '/';
					if (closing)
					{
						next = text[++pos];
					}
					if (next != 'f')
					{
						continue;
					}
					next = text[++pos];
					int digitsStart = pos;
					// The scan stops at the last character, so indexing never passes the end.
					while (next >= '0' && next <= '9' && pos + 1 < length)
					{
						next = text[++pos];
					}
					if (next == '>' && digitsStart < pos)
					{
						try
						{
							int fontIndex = Integer.parseInt(text.Substring(digitsStart, pos - digitsStart));
							// An opening tag only skips past itself. A closing tag flushes the
							// text since start with that font.
							if (closing)
							{
								SetTextPart(partIndex, text.Substring(start, i - start), fontIndex);
								partIndex++;
							}
							start = pos + 1;
							i = pos;
						}
						catch (java.lang.Exception ex)
						{
							BaseUtils.error("Wrong format: " + text + "\n" + ex);
						}
					}
				}
				else if (ch == '{')
				{
					// The shortest placeholder, "{0}", needs i+2 to be in range.
					if (i + 2 >= length)
					{
						continue;
					}
					int pos = i + 1;
					char next = text[pos];
					while (next >= '0' && next <= '9' && pos + 1 < length)
					{
						next = text[++pos];
					}
					string number = text.Substring(i + 1, pos - (i + 1));
					if (number.Length > 0 && next == '}')
					{
						// Pending text before a placeholder becomes a part in font 0. For "Hi
						// {0}!", this writes "Hi " at 0 and then places field 0 at 1.
						if (start < i)
						{
							SetTextPart(partIndex, text.Substring(start, i - start), 0);
							partIndex++;
							start = i;
						}
						try
						{
							int fieldIndex = Integer.parseInt(number);
							PlaceFieldPart(partIndex, fieldIndex);
							partIndex++;
							start = pos + 1;
							i = pos;
						}
						catch (java.lang.Exception ex)
						{
							BaseUtils.error("Wrong format: " + text + "\n" + ex);
						}
					}
				}
			}
			// Trailing text, such as "!" in the example, fills the next position.
			if (start < length)
			{
				SetTextPart(partIndex++, text.Substring(start, length - start), 0);
			}
			// Parts beyond those consumed are removed from the end, so the indices of the lower
			// parts stay valid.
			for (int n = paragraph.getPartCount() - 1; n >= partIndex; n--)
			{
				paragraph.removePart(n);
			}
		}
	}
}
