/*
 * Builds one OpenDocument table-cell style. The fields hold alignment, rotation, borders,
 * background, padding, indent, an optional data style name and optional text properties. WriteOpen
 * turns them into a style:table-cell-properties element, followed by paragraph-properties and
 * text-properties elements. ApplyRotation is the only method shown that changes the rotation and
 * alignment fields, rewriting both alignments from one requested alignment. Border sides go
 * through WriteBorders and WriteBorder as width, line kind and hex color strings. hashCode and
 * equals combine the base result with the fields declared here.
 */
using System;
using ikvm.@internal;
using java.lang;

namespace cytanor.report.renderer.od.Spreadsheet
{
	internal class TableCellStyle : IStyleOwner
	{
		/// <summary>
		/// Holds the alignment after ApplyRotation remapping. With Default, no text-align-source
		/// and no fo:text-align are written.
		/// </summary>
		private TextAlignment alignment;

		/// <summary>
		/// Every WriteOpen writes this as style:vertical-align, since each of its three values has
		/// a branch there.
		/// </summary>
		private VerticalAlignment verticalAlignment;

		private CellBorders borders;

		private TextRotation rotation;

		/// <summary>
		/// Color integer passed to OdFormatter.FormatHexColor and written as fo:background-color on
		/// every WriteOpen.
		/// </summary>
		private int backgroundColor;

		/// <summary>
		/// Passed to OdFormatter.FormatTwipsWithUnit. Only a positive value adds a
		/// paragraph-properties element with a left margin.
		/// </summary>
		private int indent;

		private int paddingLeft;

		private int paddingRight;

		private int paddingExtra;

		private string dataStyleName;

		/// <summary>
		/// Written last in WriteOpen, after all paragraph properties, through its own WriteElement.
		/// </summary>
		private TextPropertiesStyle textProperties;

		/// <summary>
		/// Starts with top vertical alignment, default text alignment, the CellBorders.None borders,
		/// no rotation, 16777215 as background and zero padding and indent. A null numberStyle
		/// leaves dataStyleName null, so no data style attribute is written.
		/// </summary>
		internal TableCellStyle(OdsWriter writer, NumberStyle2 numberStyle) : base(writer, "table-cell")
		{
			alignment = TextAlignment.Default;
			verticalAlignment = VerticalAlignment.Top;
			borders = CellBorders.None;
			rotation = TextRotation.Default;
			backgroundColor = 16777215;
			indent = 0;
			paddingLeft = 0;
			paddingRight = 0;
			paddingExtra = 0;
			if (numberStyle != null)
			{
				dataStyleName = numberStyle.getName();
			}
		}

		/// <summary>
		/// Writes one side as "width kind color", with the width converted from twips to
		/// centimeters. For example, baE gives "&lt;cm&gt; dashed &lt;hex&gt;", and baC gives
		/// "&lt;cm&gt; double &lt;hex&gt;" plus a line-width attribute.
		/// </summary>
		private void WriteBorder(OdsWriter writer, string borderAttribute, string widthAttribute, CellBorders.BorderStyle style, int color, int width)
		{
			string border = null;
			if (style == CellBorders.BorderStyle.None)
			{
				border = "none";
			}
			else
			{
				if (style == CellBorders.BorderStyle.baB)
				{
					border = new StringBuilder().append(OdFormatter.FormatCentimeterFloat(OdFormatter.ConvertTwipsToCm(width))).append(" solid ").append(OdFormatter.FormatHexColor(color)).toString();
				}
				else
				{
					if (style == CellBorders.BorderStyle.baC)
					{
						border = new StringBuilder().append(OdFormatter.FormatCentimeterFloat(OdFormatter.ConvertTwipsToCm(width))).append(" double ").append(OdFormatter.FormatHexColor(color)).toString();
					}
					else
					{
						if (style == CellBorders.BorderStyle.baD)
						{
							border = new StringBuilder().append(OdFormatter.FormatCentimeterFloat(OdFormatter.ConvertTwipsToCm(width))).append(" dotted ").append(OdFormatter.FormatHexColor(color)).toString();
						}
						else
						{
							if (style == CellBorders.BorderStyle.baE)
							{
								border = new StringBuilder().append(OdFormatter.FormatCentimeterFloat(OdFormatter.ConvertTwipsToCm(width))).append(" dashed ").append(OdFormatter.FormatHexColor(color)).toString();
							}
						}
					}
				}
			}
			// The main border attribute is always written before the optional width attribute.
			writer.WriteAttribute(borderAttribute, border);
			// Only the double style needs style:border-line-width-*, which lists inner line,
			// spacing and outer line. Here all three take the same converted width.
			if (style == CellBorders.BorderStyle.baC)
			{
				StringBuilder lineWidths = new StringBuilder();
				lineWidths.append(OdFormatter.FormatCentimeterFloat(OdFormatter.ConvertTwipsToCm(width)));
				lineWidths.append(" ");
				lineWidths.append(OdFormatter.FormatCentimeterFloat(OdFormatter.ConvertTwipsToCm(width)));
				lineWidths.append(" ");
				lineWidths.append(OdFormatter.FormatCentimeterFloat(OdFormatter.ConvertTwipsToCm(width)));
				writer.WriteAttribute(widthAttribute, lineWidths.toString());
			}
		}

		/// <summary>
		/// Sides whose style is None are skipped entirely, so no "none" attribute is written for
		/// them. Sides are written in the order left, right, bottom, top.
		/// </summary>
		private void WriteBorders(OdsWriter writer)
		{
			CellBorders.BorderSide left = borders.GetLeft();
			CellBorders.BorderStyle leftStyle = left.getStyle();
			string leftAttribute;
			string leftWidthAttribute;
			if (leftStyle != CellBorders.BorderStyle.None)
			{
				leftAttribute = "fo:border-left";
				leftWidthAttribute = "style:border-line-width-left";
				WriteBorder(writer, leftAttribute, leftWidthAttribute, leftStyle, left.getColor(), left.getLineWidth());
			}
			CellBorders.BorderSide right = borders.GetRight();
			CellBorders.BorderStyle rightStyle = right.getStyle();
			string rightAttribute;
			string rightWidthAttribute;
			if (rightStyle != CellBorders.BorderStyle.None)
			{
				rightAttribute = "fo:border-right";
				rightWidthAttribute = "style:border-line-width-right";
				WriteBorder(writer, rightAttribute, rightWidthAttribute, rightStyle, right.getColor(), right.getLineWidth());
			}
			CellBorders.BorderSide bottom = borders.GetBottom();
			CellBorders.BorderStyle bottomStyle = bottom.getStyle();
			string bottomAttribute;
			string bottomWidthAttribute;
			if (bottomStyle != CellBorders.BorderStyle.None)
			{
				bottomAttribute = "fo:border-bottom";
				bottomWidthAttribute = "style:border-line-width-bottom";
				WriteBorder(writer, bottomAttribute, bottomWidthAttribute, bottomStyle, bottom.getColor(), bottom.getLineWidth());
			}
			CellBorders.BorderSide top = borders.GetTop();
			CellBorders.BorderStyle topStyle = top.getStyle();
			if (topStyle != CellBorders.BorderStyle.None)
			{
				string topAttribute = "fo:border-top";
				string topWidthAttribute = "style:border-line-width-top";
				WriteBorder(writer, topAttribute, topWidthAttribute, topStyle, top.getColor(), top.getLineWidth());
			}
			// The special style value becomes the shadow color, with a fixed 0.176cm offset in
			// both directions. It is written even when every side is None.
			if (borders.HasSpecialStyle())
			{
				writer.WriteAttribute("style:shadow", new StringBuilder().append(OdFormatter.FormatHexColor(borders.GetSpecialStyle())).append(" ").append("0.176cm 0.176cm").toString());
			}
		}

		/// <summary>
		/// Passes null for both writer and number style, so dataStyleName stays null.
		/// </summary>
		internal TableCellStyle() : this(null, null)
		{
		}

		/// <summary>
		/// Names the style "ce" plus the number, so 3 gives "ce3".
		/// </summary>
		internal override void SetNumberedName(int i)
		{
			setName(new StringBuilder().append("ce").append(i).toString());
		}

		internal override void WriteOpen()
		{
			// The two attributes after this call are written before any StartElement, so they
			// attach to the element current after base.WriteOpen, not to table-cell-properties.
			base.WriteOpen();
			OdsWriter writer = GetWriter();
			writer.WriteAttribute("style:parent-style-name", "Default");
			if (dataStyleName != null)
			{
				writer.WriteAttribute("style:data-style-name", dataStyleName);
			}
			writer.StartElement("style:table-cell-properties");
			// An explicit alignment sets the text-align source to fix, so the paragraph text-align
			// written further down is used. Default writes neither attribute.
			if (alignment == TextAlignment.Centered || alignment == TextAlignment.Right || alignment == TextAlignment.Left || alignment == TextAlignment.Justified)
			{
				writer.WriteAttribute("style:text-align-source", "fix");
				writer.WriteAttribute("style:repeat-content", "false");
			}
			writer.WriteAttribute("fo:background-color", OdFormatter.FormatHexColor(backgroundColor));
			// Default rotation writes no rotation-angle attribute.
			if (rotation == TextRotation.Rotation90)
			{
				writer.WriteAttribute("style:rotation-angle", "90");
			}
			else
			{
				if (rotation == TextRotation.Rotation180)
				{
					writer.WriteAttribute("style:rotation-angle", "180");
				}
				else
				{
					if (rotation == TextRotation.Rotation270)
					{
						writer.WriteAttribute("style:rotation-angle", "270");
					}
				}
			}
			if (verticalAlignment == VerticalAlignment.Top)
			{
				writer.WriteAttribute("style:vertical-align", "top");
			}
			else
			{
				if (verticalAlignment == VerticalAlignment.Bottom)
				{
					writer.WriteAttribute("style:vertical-align", "bottom");
				}
				else
				{
					if (verticalAlignment == VerticalAlignment.Middle)
					{
						writer.WriteAttribute("style:vertical-align", "middle");
					}
				}
			}
			// Compared by reference with CellBorders.None. Any other instance goes through
			// WriteBorders, which still skips sides whose style is None.
			if (borders != CellBorders.None)
			{
				WriteBorders(writer);
			}
			// Zero or negative padding writes nothing.
			if (paddingLeft > 0)
			{
				writer.WriteAttribute("fo:padding-left", OdFormatter.FormatTwipsWithUnit(paddingLeft));
			}
			if (paddingRight > 0)
			{
				writer.WriteAttribute("fo:padding-right", OdFormatter.FormatTwipsWithUnit(paddingRight));
			}
			// Closes table-cell-properties, so the paragraph and text properties below are written
			// as its siblings.
			writer.EndElement();
			// Left maps to start and Right to end, so the text direction decides the physical
			// side.
			if (alignment == TextAlignment.Left)
			{
				writer.StartElement("style:paragraph-properties");
				writer.WriteAttribute("fo:text-align", "start");
				writer.EndElement();
			}
			else
			{
				if (alignment == TextAlignment.Right)
				{
					writer.StartElement("style:paragraph-properties");
					writer.WriteAttribute("fo:text-align", "end");
					writer.EndElement();
				}
				else
				{
					if (alignment == TextAlignment.Centered)
					{
						writer.StartElement("style:paragraph-properties");
						writer.WriteAttribute("fo:text-align", "center");
						writer.EndElement();
					}
					else
					{
						if (alignment == TextAlignment.Justified)
						{
							writer.StartElement("style:paragraph-properties");
							writer.WriteAttribute("fo:text-align", "justify");
							writer.EndElement();
						}
					}
				}
			}
			// A positive indent writes its own paragraph-properties element with start alignment.
			// If an alignment element was already written above, two such elements appear.
			if (indent > 0)
			{
				writer.StartElement("style:paragraph-properties");
				writer.WriteAttribute("fo:text-align", "start");
				writer.WriteAttribute("fo:margin-left", OdFormatter.FormatTwipsWithUnit(indent));
				writer.EndElement();
			}
			if (textProperties != null)
			{
				textProperties.WriteElement();
			}
		}

		/// <summary>
		/// Stores the rotation and derives both alignments from the requested alignment as it
		/// should look once turned. Only Default rotation passes every requested value through, and
		/// it resets vertical alignment to Top. For example, Rotation90 with Centered gives Left
		/// and Middle.
		/// </summary>
		internal virtual void ApplyRotation(TextAlignment requested, TextRotation newRotation)
		{
			rotation = newRotation;
			if (newRotation == TextRotation.Default)
			{
				alignment = requested;
				verticalAlignment = VerticalAlignment.Top;
			}
			else
			{
				if (newRotation == TextRotation.Rotation90)
				{
					// At 90 degrees, Default and Left keep the requested alignment with Bottom.
					// Centered, Justified and Right become Left with Middle, Bottom and Top
					// respectively.
					if (requested == TextAlignment.Default || requested == TextAlignment.Left)
					{
						alignment = requested;
						verticalAlignment = VerticalAlignment.Bottom;
					}
					else
					{
						if (requested == TextAlignment.Centered)
						{
							alignment = TextAlignment.Left;
							verticalAlignment = VerticalAlignment.Middle;
						}
						else
						{
							if (requested == TextAlignment.Justified)
							{
								alignment = TextAlignment.Left;
								verticalAlignment = VerticalAlignment.Bottom;
							}
							else
							{
								if (requested == TextAlignment.Right)
								{
									alignment = TextAlignment.Left;
									verticalAlignment = VerticalAlignment.Top;
								}
							}
						}
					}
				}
				else
				{
					// At 180 degrees, vertical alignment is always Bottom. Default, Left and
					// Justified become Right, Right becomes Left, and Centered stays.
					if (newRotation == TextRotation.Rotation180)
					{
						verticalAlignment = VerticalAlignment.Bottom;
						if (requested == TextAlignment.Default || requested == TextAlignment.Left)
						{
							alignment = TextAlignment.Right;
						}
						else
						{
							if (requested == TextAlignment.Centered)
							{
								alignment = requested;
							}
							else
							{
								if (requested == TextAlignment.Justified)
								{
									alignment = requested;
									alignment = TextAlignment.Right;
								}
								else
								{
									if (requested == TextAlignment.Right)
									{
										alignment = TextAlignment.Left;
									}
								}
							}
						}
					}
					else
					{
						if (newRotation == TextRotation.Rotation270)
						{
							// At 270 degrees, the alignment is always Right and the requested
							// value picks the vertical one. Default, Left and Justified give Top,
							// Centered gives Middle, and Right gives Bottom.
							alignment = TextAlignment.Right;
							if (requested == TextAlignment.Default || requested == TextAlignment.Left)
							{
								verticalAlignment = VerticalAlignment.Top;
							}
							else
							{
								if (requested == TextAlignment.Centered)
								{
									verticalAlignment = VerticalAlignment.Middle;
								}
								else
								{
									if (requested == TextAlignment.Justified)
									{
										verticalAlignment = VerticalAlignment.Top;
									}
									else
									{
										if (requested == TextAlignment.Right)
										{
											verticalAlignment = VerticalAlignment.Bottom;
										}
									}
								}
							}
						}
					}
				}
			}
		}

		internal virtual void SetBackgroundColor(int i)
		{
			backgroundColor = i;
		}

		internal virtual void SetBorders(CellBorders cellBorders)
		{
			borders = cellBorders;
		}

		internal virtual void SetContentStyle(TextPropertiesStyle style)
		{
			textProperties = style;
		}

		/// <summary>
		/// Folds the base hash and each field with the multiplier 31, counting null reference
		/// fields as 0. It covers the same fields equals compares.
		/// </summary>
		public override int hashCode()
		{
			int h1 = base.hashCode();
			int h2 = 31 * h1 + backgroundColor;
			int h3 = 31 * h2 + (borders != null ? borders.hashCode() : 0);
			int h4 = 31 * h3 + indent;
			int h5 = 31 * h4 + (alignment != null ? alignment.hashCode() : 0);
			int h6 = 31 * h5 + paddingLeft;
			int h7 = 31 * h6 + paddingExtra;
			int h8 = 31 * h7 + paddingRight;
			int h9 = 31 * h8 + ((textProperties != null) ? textProperties.hashCode() : 0);
			int h10 = 31 * h9 + (rotation != null ? rotation.hashCode() : 0);
			int h11 = 31 * h10 + ((dataStyleName != null) ? java.lang.String.instancehelper_hashCode(dataStyleName) : 0);
			return 31 * h11 + ((verticalAlignment != null) ? verticalAlignment.hashCode() : 0);
		}

		/// <summary>
		/// Object fields compare with equals, the enum fields by reference, and ints by value. The
		/// GetType check makes an object of any other runtime type unequal.
		/// </summary>
		public override bool equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			if (!base.equals(obj))
			{
				return false;
			}
			if (GetType() != obj.GetType())
			{
				return false;
			}
			TableCellStyle other = (TableCellStyle)obj;
			if (backgroundColor != other.backgroundColor)
			{
				return false;
			}
			if (borders == null)
			{
				if (other.borders != null)
				{
					return false;
				}
			}
			else
			{
				if (!borders.equals(other.borders))
				{
					return false;
				}
			}
			if (indent != other.indent)
			{
				return false;
			}
			if (alignment != other.alignment)
			{
				return false;
			}
			if (paddingLeft != other.paddingLeft)
			{
				return false;
			}
			if (paddingExtra != other.paddingExtra)
			{
				return false;
			}
			if (paddingRight != other.paddingRight)
			{
				return false;
			}
			if (textProperties == null)
			{
				if (other.textProperties != null)
				{
					return false;
				}
			}
			else
			{
				if (!textProperties.equals(other.textProperties))
				{
					return false;
				}
			}
			if (rotation != other.rotation)
			{
				return false;
			}
			if (dataStyleName == null)
			{
				if (other.dataStyleName != null)
				{
					return false;
				}
			}
			else
			{
				if (!java.lang.String.instancehelper_equals(dataStyleName, other.dataStyleName))
				{
					return false;
				}
			}
			return verticalAlignment == other.verticalAlignment;
		}

		/// <summary>
		/// Java-style enum with one static instance per constant, each created in the static
		/// constructor with its name and ordinal.
		/// </summary>
		[Serializable]
		internal sealed class TextRotation : java.lang.Enum
		{
			public static TextRotation Default;

			public static TextRotation Rotation90;

			public static TextRotation Rotation180;

			public static TextRotation Rotation270;

			private static TextRotation[] allValues;

			private TextRotation(string name, int ordinal) : base(name, ordinal)
			{
			}

			/// <summary>
			/// Returns a clone, so callers cannot change the shared array.
			/// </summary>
			public static TextRotation[] values()
			{
				return (TextRotation[])allValues.Clone();
			}

			/// <summary>
			/// Looks up by the constant's name string, such as "TEXT_ROTATION_90_DEGREE", not by
			/// the C# field name.
			/// </summary>
			public static TextRotation valueOf(string name)
			{
				return (TextRotation)java.lang.Enum.valueOf(ClassLiteral<TextRotation>.Value, name);
			}

			static TextRotation()
			{
				Default = new TextRotation("DEFAULT", 0);
				Rotation90 = new TextRotation("TEXT_ROTATION_90_DEGREE", 1);
				Rotation180 = new TextRotation("TEXT_ROTATION_180_DEGREE", 2);
				Rotation270 = new TextRotation("TEXT_ROTATION_270_DEGREE", 3);
				allValues = new TextRotation[]
				{
					Default,
					Rotation90,
					Rotation180,
					Rotation270
				};
			}
		}

		/// <summary>
		/// WriteOpen writes no text-align for Default, while the other four values each get one.
		/// </summary>
		[Serializable]
		internal sealed class TextAlignment : java.lang.Enum
		{
			public static TextAlignment Default;

			public static TextAlignment Left;

			public static TextAlignment Centered;

			public static TextAlignment Right;

			public static TextAlignment Justified;

			private static TextAlignment[] allValues;

			private TextAlignment(string name, int ordinal) : base(name, ordinal)
			{
			}

			public static TextAlignment[] values()
			{
				return (TextAlignment[])allValues.Clone();
			}

			public static TextAlignment valueOf(string name)
			{
				return (TextAlignment)java.lang.Enum.valueOf(ClassLiteral<TextAlignment>.Value, name);
			}

			static TextAlignment()
			{
				Default = new TextAlignment("DEFAULT", 0);
				Left = new TextAlignment("LEFT", 1);
				Centered = new TextAlignment("CENTERED", 2);
				Right = new TextAlignment("RIGHT", 3);
				Justified = new TextAlignment("JUSTIFIED", 4);
				allValues = new TextAlignment[]
				{
					Default,
					Left,
					Centered,
					Right,
					Justified
				};
			}
		}

		/// <summary>
		/// Each value is written by WriteOpen as style:vertical-align.
		/// </summary>
		[Serializable]
		internal sealed class VerticalAlignment : java.lang.Enum
		{
			public static VerticalAlignment Top;

			public static VerticalAlignment Middle;

			public static VerticalAlignment Bottom;

			private static VerticalAlignment[] allValues;

			private VerticalAlignment(string name, int ordinal) : base(name, ordinal)
			{
			}

			public static VerticalAlignment[] values()
			{
				return (VerticalAlignment[])allValues.Clone();
			}

			public static VerticalAlignment valueOf(string name)
			{
				return (VerticalAlignment)java.lang.Enum.valueOf(ClassLiteral<VerticalAlignment>.Value, name);
			}

			static VerticalAlignment()
			{
				Top = new VerticalAlignment("TOP", 0);
				Middle = new VerticalAlignment("MIDDLE", 1);
				Bottom = new VerticalAlignment("BOTTOM", 2);
				allValues = new VerticalAlignment[]
				{
					Top,
					Middle,
					Bottom
				};
			}
		}
	}
}
