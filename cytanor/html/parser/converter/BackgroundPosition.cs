/*
 * Parses a CSS background position of one or two keywords or lengths into a horizontal and a
 * vertical LengthUnit, and writes it back as text. Keywords map to fixed percentages: left and top
 * are 0%, center is 50%, and right and bottom are 100%. A two-token value is parsed one token at a
 * time, and the second token is parsed on the object the first token produced. Flags that record
 * which axis is already set decide where center or a bare length goes. Equality compares
 * importance and both axes.
 */
using System.Runtime.CompilerServices;
using cytanor.html;
using cytanor.html.css;
using IKVM.Attributes;
using java.lang;

namespace cytanor.html.parser.converter
{
	public class BackgroundPosition : MultiAttributeValue
	{
		/// <summary>
		/// Horizontal offset; it starts as an empty LengthUnit until a token sets it.
		/// </summary>
		private LengthUnit percentX;

		private LengthUnit percentY;

		/// <summary>
		/// Becomes true once setPercentX runs; together with isYset it decides whether
		/// parseCssValue reuses this object and whether center or a length goes to the y axis.
		/// </summary>
		private bool isXset;

		private bool isYset;

		/// <summary>
		/// Its flags start false, so calling parseCssValue on it builds a new object instead of
		/// changing it.
		/// </summary>
		internal static readonly BackgroundPosition PARSER;

		static BackgroundPosition()
		{
			PARSER = new BackgroundPosition();
		}

		[LineNumberTable(53)]
		public virtual LengthUnit getPercentX()
		{
			return percentX;
		}

		[LineNumberTable(61)]
		public virtual LengthUnit getPercentY()
		{
			return percentY;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override AttributeValue parseCssValue(string valueStr, bool important)
		{
			// Keyword matching uses a trimmed lower-case copy, while length parsing and the stored
			// text use the original string.
			string text = String.instancehelper_trim(String.instancehelper_toLowerCase(valueStr));
			if (String.instancehelper_equals("inherit", text))
			{
				return AttributeValue.INHERIT;
			}
			BackgroundPosition position = this;
			// Two-token case, e.g. "left top": "left" is parsed on this object, which gives a new
			// position A with x = 0%. "top" is then parsed on A, and because A's isXset is true, A
			// itself is reused and gets y = 0%. A then keeps the full original text.
			if (String.instancehelper_indexOf(text, " ") > 0)
			{
				string[] parts = String.instancehelper_split(text, "[\\s\\t]+");
				// Any other token count, or a first token that fails, falls through to parsing the
				// whole text as one value; a failing second token returns null.
				if (parts != null && parts.Length == 2)
				{
					position = (BackgroundPosition)position.parseCssValue(parts[0], important);
					if (position != null)
					{
						if (position.parseCssValue(parts[1], important) == null)
						{
							return null;
						}
						position.setString(valueStr);
						return position;
					}
				}
			}
			// An object with no axis set is never changed in place; once one axis is set, later
			// tokens write into that same object.
			if ((!isXset && !isYset) || position == null)
			{
				position = new BackgroundPosition();
			}
			// Only the final branch uses this parsed length, because every keyword is matched
			// before it.
			LengthUnit x = (LengthUnit)LengthUnit.PARSER.parseCssValue(valueStr, important);
			if (String.instancehelper_equals(text, "left"))
			{
				position.setPercentX((LengthUnit)LengthUnit.PARSER.parseCssValue("0%", important));
			}
			else if (String.instancehelper_equals(text, "right"))
			{
				position.setPercentX((LengthUnit)LengthUnit.PARSER.parseCssValue("100%", important));
			}
			else if (String.instancehelper_equals(text, "center"))
			{
				// center fills x unless x is already set: "left center" gives x 0% and y 50%,
				// while "top center" gives y 0% and then x 50%.
				if (!isXset)
				{
					position.setPercentX((LengthUnit)LengthUnit.PARSER.parseCssValue("50%", important));
				}
				else
				{
					position.setPercentY((LengthUnit)LengthUnit.PARSER.parseCssValue("50%", important));
				}
			}
			else if (String.instancehelper_equals(text, "top"))
			{
				position.setPercentY((LengthUnit)LengthUnit.PARSER.parseCssValue("0%", important));
			}
			else if (String.instancehelper_equals(text, "bottom"))
			{
				position.setPercentY((LengthUnit)LengthUnit.PARSER.parseCssValue("100%", important));
			}
			else if (x != null)
			{
				// A bare length fills x first and fills y when x is already set, so "10px 20px"
				// gives x 10px and y 20px.
				if (!isXset)
				{
					position.setPercentX(x);
				}
				else
				{
					position.setPercentY(x);
				}
			}
			else
			{
				return null;
			}
			position.setString(valueStr);
			return position;
		}

		[LineNumberTable(new byte[]
		{
			159,
			136,
			98,
			233,
			55,
			104,
			232,
			73,
			108,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public BackgroundPosition()
		{
			isXset = false;
			isYset = false;
			percentX = new LengthUnit();
			percentY = new LengthUnit();
		}

		[LineNumberTable(new byte[]
		{
			159,
			111,
			130,
			104,
			104
		})]
		private void setPercentX(LengthUnit percentX)
		{
			this.percentX = percentX;
			isXset = true;
		}

		[LineNumberTable(new byte[]
		{
			159,
			109,
			162,
			104,
			104
		})]
		private void setPercentY(LengthUnit percentY)
		{
			this.percentY = percentY;
			isYset = true;
		}

		/// <summary>
		/// The axis flags are ignored; two positions are equal when importance matches and both
		/// LengthUnits compare equal.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			bool result;
			if (obj != null && obj is BackgroundPosition)
			{
				BackgroundPosition other = (BackgroundPosition)obj;
				bool flag = other.isImportant() != isImportant();
				if (flag)
				{
					result = false;
				}
				else
				{
					bool flag2 = !percentX.equals(other.getPercentX()) || !percentY.equals(other.getPercentY());
					if (flag2)
					{
						result = false;
					}
					else
					{
						result = true;
					}
				}
			}
			else
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// HTML attribute values are not converted; the result is always null.
		/// </summary>
		[LineNumberTable(145)]
		internal override AttributeValue parseHtmlValue(SolrivikHtmlDocument doc, string value)
		{
			return null;
		}

		/// <summary>
		/// Each axis is written as a keyword when it is a REALTIVE value of 0, 0.5 or 1
		/// (left/center/right, or top/center/bottom). Otherwise it is written as the LengthUnit's
		/// own text, which is left out when that text is "null". A null axis writes auto, and a
		/// space always separates the two axes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			bool flag = percentX != null;
			if (flag)
			{
				bool flag2 = percentX.getValue() == 0f && percentX.getType() == LengthUnit.REALTIVE;
				if (flag2)
				{
					stringBuilder.append("left");
				}
				else
				{
					bool flag3 = percentX.getValue() == 0.5f && percentX.getType() == LengthUnit.REALTIVE;
					if (flag3)
					{
						stringBuilder.append("center");
					}
					else
					{
						bool flag4 = percentX.getValue() == 1f && percentX.getType() == LengthUnit.REALTIVE;
						if (flag4)
						{
							stringBuilder.append("right");
						}
						else
						{
							bool flag5 = !String.instancehelper_equals("null", percentX.toString());
							if (flag5)
							{
								stringBuilder.append(percentX.toString());
							}
						}
					}
				}
			}
			else
			{
				stringBuilder.append("auto");
			}
			stringBuilder.append(" ");
			bool flag6 = percentY != null;
			if (flag6)
			{
				bool flag7 = percentY.getValue() == 0f && percentY.getType() == LengthUnit.REALTIVE;
				if (flag7)
				{
					stringBuilder.append("top");
				}
				else
				{
					bool flag8 = percentY.getValue() == 0.5f && percentY.getType() == LengthUnit.REALTIVE;
					if (flag8)
					{
						stringBuilder.append("center");
					}
					else
					{
						bool flag9 = percentY.getValue() == 1f && percentY.getType() == LengthUnit.REALTIVE;
						if (flag9)
						{
							stringBuilder.append("bottom");
						}
						else
						{
							bool flag10 = !String.instancehelper_equals("null", percentY.toString());
							if (flag10)
							{
								stringBuilder.append(percentY.toString());
							}
						}
					}
				}
			}
			else
			{
				stringBuilder.append("auto");
			}
			return stringBuilder.toString();
		}
	}
}
