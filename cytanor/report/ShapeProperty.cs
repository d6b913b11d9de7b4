/*
 * Builds and serializes drawing-shape properties, each an id and an int value with optional extra
 * bytes. ShapePropertyId lists the known ids with two flags each; the constructor copies the id,
 * ORs in flag bits, and for complex ids demands byte or string data. CreateProperties assembles
 * the list for one shape from line, fill and shadow settings, adding only the entries those
 * settings need. WriteTo then writes each entry's id and value to one stream and any complex bytes
 * to a second, and getLength reports the size of both parts.
 */
using System;
using cytanor.shared.utils;
using ikvm.@internal;

namespace cytanor.report
{
	public class ShapeProperty : java.lang.Object
	{
		/// <summary>
		/// Id as written, with 32768 added for complex and 16384 for blip ids; baseId keeps the raw
		/// id.
		/// </summary>
		private int propertyId;

		private int baseId;

		private bool isBlipId;

		private bool isComplex;

		private int propertyValue;

		private byte[] complexData;

		[Serializable]
		internal sealed class ShapePropertyId : java.lang.Enum
		{
			public static ShapePropertyId LockAgainstGroup;

			public static ShapePropertyId FitTextToShape;

			public static ShapePropertyId Pib;

			public static ShapePropertyId PibName;

			public static ShapePropertyId PictureActive;

			public static ShapePropertyId FillColor;

			public static ShapePropertyId FillBackColor;

			public static ShapePropertyId HitTest;

			public static ShapePropertyId LineColor;

			public static ShapePropertyId LineWidth;

			public static ShapePropertyId LineStyle;

			public static ShapePropertyId LineDashing;

			public static ShapePropertyId DrawDash;

			public static ShapePropertyId ShadowColor;

			public static ShapePropertyId ShadowOpacity;

			public static ShapePropertyId ShadowOffsetX;

			public static ShapePropertyId ShadowOffsetY;

			public static ShapePropertyId ShadowOriginX;

			public static ShapePropertyId ShadowOriginY;

			public static ShapePropertyId DrawAnyShadow;

			public static ShapePropertyId ShadowObscured;

			public static ShapePropertyId ShadowBackground;

			public static ShapePropertyId ShadowPrint;

			private int id;

			private bool complex;

			private bool blipId;

			/// <summary>
			/// Kept private and copied by values(), so callers can't reorder or replace the
			/// entries.
			/// </summary>
			private static ShapePropertyId[] allValues;

			internal static int GetId(ShapePropertyId propertyId)
			{
				return propertyId.id;
			}

			/// <summary>
			/// Returns the blipId flag; only Pib and PibName set it.
			/// </summary>
			internal static bool GetInherited(ShapePropertyId propertyId)
			{
				return propertyId.IsBlipId();
			}

			/// <summary>
			/// Returns the complex flag; PibName is the only complex id, so only it needs data at
			/// construction.
			/// </summary>
			internal static bool GetPersisted(ShapePropertyId propertyId)
			{
				return propertyId.IsComplex();
			}

			private ShapePropertyId(string name, int ordinal, int id, bool complex, bool blipId)
				: base(name, ordinal)
			{
				this.id = id;
				this.complex = complex;
				this.blipId = blipId;
			}

			private bool IsComplex()
			{
				return complex;
			}

			private bool IsBlipId()
			{
				return blipId;
			}

			static ShapePropertyId()
			{
				LockAgainstGroup = new ShapePropertyId("LOCK_AGAINTS_GROUP", 0, 127, false, false);
				FitTextToShape = new ShapePropertyId("FIT_TEXT_TO_SHAPE", 1, 191, false, false);
				Pib = new ShapePropertyId("PIB", 2, 260, false, true);
				PibName = new ShapePropertyId("PIBNAME", 3, 261, true, true);
				PictureActive = new ShapePropertyId("PICTURE_ACTIVE", 4, 319, false, false);
				FillColor = new ShapePropertyId("FILL_COLOR", 5, 385, false, false);
				FillBackColor = new ShapePropertyId("FILL_BACK_COLOR", 6, 386, false, false);
				HitTest = new ShapePropertyId("HIT_TEST", 7, 447, false, false);
				LineColor = new ShapePropertyId("LINE_COLOR", 8, 448, false, false);
				LineWidth = new ShapePropertyId("LINE_WIDTH", 9, 459, false, false);
				LineStyle = new ShapePropertyId("LINE_STYLE", 10, 461, false, false);
				LineDashing = new ShapePropertyId("LINE_DASHING", 11, 462, false, false);
				DrawDash = new ShapePropertyId("DRAW_DASH", 12, 511, false, false);
				ShadowColor = new ShapePropertyId("SHADOW_COLOR", 13, 513, false, false);
				ShadowOpacity = new ShapePropertyId("SHADOW_OPACITY", 14, 516, false, false);
				ShadowOffsetX = new ShapePropertyId("SHADOW_OFFSETX", 15, 517, false, false);
				ShadowOffsetY = new ShapePropertyId("SHADOW_OFFSETY", 16, 518, false, false);
				ShadowOriginX = new ShapePropertyId("SHADOW_ORIGINX", 17, 528, false, false);
				ShadowOriginY = new ShapePropertyId("SHADOW_ORIGINY", 18, 529, false, false);
				DrawAnyShadow = new ShapePropertyId("DRAW_ANY_SHADOW", 19, 574, false, false);
				ShadowObscured = new ShapePropertyId("SHADOW_OBSCURED", 20, 575, false, false);
				ShadowBackground = new ShapePropertyId("SHADOW_BACKGROUND", 21, 831, false, false);
				ShadowPrint = new ShapePropertyId("SHADOW_PRINT", 22, 959, false, false);
				allValues = new ShapePropertyId[]
				{
					LockAgainstGroup,
					FitTextToShape,
					Pib,
					PibName,
					PictureActive,
					FillColor,
					FillBackColor,
					HitTest,
					LineColor,
					LineWidth,
					LineStyle,
					LineDashing,
					DrawDash,
					ShadowColor,
					ShadowOpacity,
					ShadowOffsetX,
					ShadowOffsetY,
					ShadowOriginX,
					ShadowOriginY,
					DrawAnyShadow,
					ShadowObscured,
					ShadowBackground,
					ShadowPrint
				};
			}

			public static ShapePropertyId[] values()
			{
				return (ShapePropertyId[])allValues.Clone();
			}

			/// <summary>
			/// Matches the upper-case names passed to the constructors, such as
			/// "LOCK_AGAINTS_GROUP", not the C# field names.
			/// </summary>
			public static ShapePropertyId valueOf(string name)
			{
				return (ShapePropertyId)java.lang.Enum.valueOf(ClassLiteral<ShapePropertyId>.Value, name);
			}
		}

		internal static java.util.ArrayList CreateProperties(bool drawLine, int color, int lineStyle, int lineWidthTwips, int fillColor, bool drawShadow)
		{
			java.util.ArrayList properties = new java.util.ArrayList();
			// A fillColor of -1 means no fill: no FillColor entry is added and HitTest gets the
			// other value.
			bool filled = fillColor != -1;
			int lineStyleValue = 0;
			int lineDashing = 0;
			// Scales twips by 12700/20; 20 twips gives 12700, 30 gives 19050.
			int lineWidth = lineWidthTwips * 12700 / 20;
			properties.add(new ShapeProperty(ShapePropertyId.LockAgainstGroup, 33226880, null));
			properties.add(new ShapeProperty(ShapePropertyId.FitTextToShape, 262148, null));
			properties.add(new ShapeProperty(ShapePropertyId.PictureActive, 393216, null));
			properties.add(new ShapeProperty(ShapePropertyId.HitTest, filled ? 1048592 : 1048576, null));
			if (filled)
			{
				properties.add(new ShapeProperty(ShapePropertyId.FillColor, fillColor, null));
			}
			if (drawLine)
			{
				// Style 2 sets LineStyle 1 and forces width 38100 whatever the twips; 3 and 4 set
				// dashing 1 and 2; other values keep a plain solid line.
				switch (lineStyle)
				{
					case 2:
						lineStyleValue = 1;
						lineWidth = 38100;
						break;
					case 3:
						lineDashing = 1;
						break;
					case 4:
						lineDashing = 2;
						break;
				}
				properties.add(new ShapeProperty(ShapePropertyId.LineColor, color, null));
				// A width of 12700 with no dashing is left out; with style 0 and 20 twips neither
				// LineWidth nor LineStyle nor LineDashing is added, only LineColor and DrawDash.
				if (lineWidth != 12700 || lineDashing != 0)
				{
					properties.add(new ShapeProperty(ShapePropertyId.LineWidth, lineWidth, null));
				}
				if (lineStyleValue != 0)
				{
					properties.add(new ShapeProperty(ShapePropertyId.LineStyle, lineStyleValue, null));
				}
				if (lineDashing != 0)
				{
					properties.add(new ShapeProperty(ShapePropertyId.LineDashing, lineDashing, null));
				}
				properties.add(new ShapeProperty(ShapePropertyId.DrawDash, 524296, null));
			}
			if (drawShadow)
			{
				// The shadow uses the line color, so drawShadow without drawLine still takes color
				// from the same argument.
				properties.add(new ShapeProperty(ShapePropertyId.ShadowColor, color, null));
				properties.add(new ShapeProperty(ShapePropertyId.ShadowOffsetX, 26941, null));
				properties.add(new ShapeProperty(ShapePropertyId.ShadowOffsetY, 26941, null));
				properties.add(new ShapeProperty(ShapePropertyId.ShadowOriginX, -32768, null));
				properties.add(new ShapeProperty(ShapePropertyId.ShadowOriginY, -32768, null));
				properties.add(new ShapeProperty(ShapePropertyId.ShadowObscured, 131074, null));
				properties.add(new ShapeProperty(ShapePropertyId.ShadowBackground, 1572880, null));
				properties.add(new ShapeProperty(ShapePropertyId.ShadowPrint, 131072, null));
			}
			return properties;
		}

		/// <summary>
		/// Ids and values go to propertyStream and complex bytes to complexStream, so the caller
		/// must keep both streams in the same property order.
		/// </summary>
		internal virtual void WriteTo(MemoryStream propertyStream, MemoryStream complexStream)
		{
			propertyStream.writeInversShort(propertyId);
			propertyStream.writeInverseInt(propertyValue);
			if (isComplex)
			{
				complexStream.write(complexData);
			}
		}

		internal virtual bool HasComplexDataFlag()
		{
			return isComplex;
		}

		internal virtual int GetBaseId()
		{
			return baseId;
		}

		/// <summary>
		/// All CreateProperties ids are non-complex and pass null data; a complex id such as
		/// PibName needs a byte array or string, else this throws.
		/// </summary>
		internal ShapeProperty(ShapePropertyId id, int value, object data)
		{
			baseId = ShapePropertyId.GetId(id);
			propertyId = ShapePropertyId.GetId(id);
			propertyValue = value;
			isBlipId = ShapePropertyId.GetInherited(id);
			isComplex = ShapePropertyId.GetPersisted(id);
			if (isComplex)
			{
				// The complex flag is set before the data checks, so the error message shows the
				// id with that bit included.
				propertyId |= 32768;
				if (data is byte[])
				{
					complexData = (byte[])data;
				}
				else if (data is string)
				{
					complexData = BaseUtils.getBytes((string)data);
				}
				else
				{
					if (data == null)
					{
						string notFoundMessage = new java.lang.StringBuilder().append("complex data for prop ").append(propertyId)
							.append(" are not found")
							.toString();
						throw new java.lang.RuntimeException(notFoundMessage);
					}
					string unsupportedMessage = new java.lang.StringBuilder().append("this type of complex data: ").append(java.lang.Object.instancehelper_getClass(data))
						.append(" is not implemented")
						.toString();
					throw new java.lang.RuntimeException(unsupportedMessage);
				}
			}
			if (isBlipId)
			{
				propertyId |= 16384;
			}
		}

		internal virtual int getLength()
		{
			// Six for the id and value entry, plus the complex bytes when present; a PibName with
			// a 10-byte name gives 16.
			return (isComplex ? (6 + complexData.Length) : 6);
		}
	}
}
