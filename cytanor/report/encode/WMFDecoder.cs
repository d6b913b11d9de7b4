/*
 * Decodes a metafile held in the inherited byte buffer and paints it onto a caller-supplied
 * Graphics2D. parseWMF reads the header once and splits the rest into WmfRecord entries that hold
 * only offsets into the buffer. draw sets up scaling, and Render then replays every record through
 * listRecord, which moves the shared read cursor and updates the pen, brush, text and font state
 * before drawing. Object-creating records are only entered in a handle table during replay; they
 * take effect when a later select record looks them up and replays them with fromSelect set.
 */
using cytanor.lib.list;
using cytanor.report;
using cytanor.report.util;
using java.awt;
using java.awt.geom;
using java.awt.image;
using java.lang;
using java.util;
using System;
using System.Runtime.CompilerServices;

namespace cytanor.report.encode
{
	/// <summary>
	/// Diese Klasse dekodiert WMF-Dateien (Windows Meta File).
	/// </summary>
	[Serializable]
	public class WMFDecoder : Decoder2
	{
		/// <summary>
		/// One parsed record: where its parameters lie in the shared buffer, without copying them.
		/// </summary>
		public class WmfRecord
		{
			/// <summary>
			/// Record size in 16-bit words, counting the 6-byte size and function-code header; for
			/// example 5 words gives DataLength 5 * 2 - 6 = 4.
			/// </summary>
			internal int WordCount;

			internal short FunctionCode;

			/// <summary>
			/// Absolute index into buffer of the first parameter byte, just after the function
			/// code.
			/// </summary>
			internal int DataOffset;

			internal int DataLength;

			internal WMFDecoder Owner;

			public WmfRecord(WMFDecoder owner, int wordCount, short functionCode, int dataOffset, int dataLength)
			{
				Owner = owner;
				WordCount = wordCount;
				FunctionCode = functionCode;
				DataOffset = dataOffset;
				DataLength = dataLength;
			}
		}

		private bool windowExtentSet = false;

		/// <summary>
		/// Dieser Zähler ist die Zeiger in das Array mit den WMF-Daten.
		/// </summary>
		private int position;

		private short windowOrgX = 0;

		private short windowOrgY = 0;

		/// <summary>
		/// Starts at 1 so that ScaleX and ScaleY never divide by zero before a window-extent record
		/// has been played.
		/// </summary>
		private double windowExtX = 1f;

		private double windowExtY = 1f;

		/// <summary>
		/// -1 means not yet parsed, and getWidth, getHeight and draw parse lazily on that value.
		/// Without the placeable header, parsing alone leaves it at -1; it is set only when a
		/// window-extent record is played.
		/// </summary>
		internal short ImageWidth = -1;

		internal short ImageHeight = -1;

		private bool windowExtYNegative = false;

		private bool windowExtXNegative = false;

		/// <summary>
		/// Id der letzten bekannten gültigen Palettenversion.
		/// </summary>
		private int paletteVersion = 768;

		/// <summary>
		/// Number of palette entries read by the last selected palette record.
		/// </summary>
		private int paletteEntryCount;

		private int[] paletteEntries;

		/// <summary>
		/// Dieses Flag liefert die Informationen, ob es sich bei dem WMF um eine Plazeable handelt.
		/// </summary>
		private bool placeable = false;

		/// <summary>
		/// Hier liegt die skalierte Breite.
		/// </summary>
		private int scaledWidth;

		/// <summary>
		/// Hier liegt die skalierte Höhe.
		/// </summary>
		private int scaledHeight;

		/// <summary>
		/// Das Image, das das WMF darstellt.
		/// </summary>
		[NonSerialized]
		private Image image = null;

		/// <summary>
		/// Graphics des Images.
		/// </summary>
		private Graphics graphics;

		/// <summary>
		/// Skalierungsfaktor.
		/// </summary>
		private int unitsPerInch = 1440;

		/// <summary>
		/// Null until parseWMF has run, so it doubles as the flag that stops the header and records
		/// from being parsed twice.
		/// </summary>
		internal ArrayList Records;

		private Color penColor = Color.black;

		/// <summary>
		/// Die aktuelle Schriftfarbe.
		/// </summary>
		private Color textColor = Color.black;

		/// <summary>
		/// Die Farbe der Fläche für Polygone und Ellipsen.
		/// </summary>
		private Color brushColor = Color.black;

		/// <summary>
		/// Pen style from the last selected pen; style 6 makes filled polygons and chords also get
		/// a pen outline.
		/// </summary>
		private int penStyle = 0;

		private int brushStyle = 0;

		/// <summary>
		/// Zeigt an, ob die Fläche ausgefüllt werden soll.
		/// </summary>
		private bool fill = false;

		/// <summary>
		/// Hier wird der Style des Fonts hinterlegt.
		/// </summary>
		private int fontStyle;

		/// <summary>
		/// Hier wird hinterlegt welche Schriftdicke verwendet werden soll.
		/// </summary>
		private int fontWeight;

		/// <summary>
		/// Hier wird hinterlegt ob eine Schrift einen kursiven Font hat.
		/// </summary>
		private bool italic = false;

		/// <summary>
		/// In dieser Liste liegen die aktiven Style-Ids.
		/// </summary>
		private IntList objectHandles = new IntList();

		/// <summary>
		/// Hier liegen die aktiven Style.
		/// </summary>
		private HashMap objects = new HashMap();

		/// <summary>
		/// Hier liegen eventuelle nicht erkannte Typen.
		/// </summary>
		private IntList unrecognizedRecords = null;

		/// <summary>
		/// Hier soll der "unsup" Debugtext entsprechend den alten WMFDecoder zusammengebaut werden.
		/// </summary>
		private StringBuilder unsupportedRecords = null;

		/// <summary>
		/// Set once the region record has been reported, so that it appears only once in the
		/// diagnostic text.
		/// </summary>
		private bool regionReported = false;

		/// <summary>
		/// Hier liegen die Brushes.
		/// </summary>
		private ArrayList brushColors = new ArrayList();

		/// <summary>
		/// Hier liegen die Pens.
		/// </summary>
		private ArrayList penColors = new ArrayList();

		/// <summary>
		/// The text-colour stack, kept in parallel with brushColors and penColors by SaveDc and
		/// RestoreDc.
		/// </summary>
		private ArrayList textColors = new ArrayList();

		/// <summary>
		/// Current point for the line-drawing record, already in scaled coordinates.
		/// </summary>
		private int currentX = 0;

		private int currentY = 0;

		/// <summary>
		/// Decodes length bytes of buffer starting at offset; the base constructor stores them.
		/// </summary>
		public WMFDecoder(byte[] buffer, int offset, int length)
			: base(buffer, offset, length)
		{
		}

		public WMFDecoder()
		{
		}

		/// <summary>
		/// Registers a created object: the first slot holding -1, freed by deleteObject, is reused,
		/// otherwise a new slot is appended. The slot number is the handle, and it maps to the
		/// record index used as the key in objects. For example, with slots [4, -1, 9], storing
		/// record 12 gives [4, 12, 9] and handle 1.
		/// </summary>
		private void StoreObject(int index, WmfRecord record)
		{
			int freeHandle = objectHandles.indexOf(-1);
			if (freeHandle != -1)
			{
				objectHandles.setElementAt(index, freeHandle);
			}
			else
			{
				objectHandles.addElement(index);
			}
			objects.put(new Integer(index), record);
		}

		/// <summary>
		/// Returns true when every vertex of polygon2 lies inside polygon; a null outer polygon
		/// never contains anything, and a null inner one is always contained.
		/// </summary>
		private bool ContainsAll(Polygon polygon, Polygon polygon2)
		{
			if (polygon == null)
			{
				return false;
			}
			if (polygon2 == null)
			{
				return true;
			}
			for (int i = 0; i < polygon2.npoints; i++)
			{
				if (!polygon.contains(polygon2.xpoints[i], polygon2.ypoints[i]))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Maps a logical x to device units: (value - windowOrgX) * scaledWidth / windowExtX,
		/// rounded. For example, 500 with origin 0, scaledWidth 200 and extent 1000 gives 100.
		/// </summary>
		private short ScaleX(short value)
		{
			int coordinate = value;
			return (short)java.lang.Math.round((coordinate - windowOrgX) * scaledWidth / windowExtX);
		}

		private short ScaleY(short value)
		{
			int coordinate = value;
			return (short)java.lang.Math.round((coordinate - windowOrgY) * scaledHeight / windowExtY);
		}

		/// <summary>
		/// True when byteCount bytes remain in the record after the cursor; for example, DataOffset
		/// 100, DataLength 20 and position 104 leave room for 16. Negative counts are rejected,
		/// which keeps bad counts from driving the reads that follow.
		/// </summary>
		private bool HasData(WmfRecord record, int byteCount)
		{
			return byteCount >= 0 && byteCount <= record.DataOffset + record.DataLength - position;
		}

		private void ReadBytes(byte[] bytes)
		{
			Array.Copy(buffer, position, bytes, 0, bytes.Length);
			position += bytes.Length;
		}

		/// <summary>
		/// Widens each byte to a char, so every byte becomes a code point from 0 to 255, and any
		/// zero padding stays in the string.
		/// </summary>
		private static string ToText(byte[] bytes)
		{
			char[] chars = new char[bytes.Length];
			for (int i = 0; i < bytes.Length; i++)
			{
				chars[i] = (char)bytes[i];
			}
			return new string(chars);
		}

		/// <summary>
		/// Synchronized because a render rewrites the shared cursor, graphics state and object
		/// tables.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		private void Render(int width, int height)
		{
			// The header must be read from the start of the data; parseWMF returns at once if
			// Records already exists.
			position = offset;
			scaledWidth = width;
			scaledHeight = height;
			graphics.setColor(Color.white);
			graphics.fillRect(0, 0, width, height);
			parseWMF();
			if (graphics == null)
			{
				image = new BufferedImage(scaledWidth, scaledHeight, BufferedImage.TYPE_INT_ARGB);
				graphics = image.getGraphics();
			}
			PlayRecords();
			// After playback, logs one diagnostic line when the file lacked the placeable header
			// or contained unknown or unsupported records.
			if (!placeable || unrecognizedRecords != null || unsupportedRecords != null)
			{
				StringBuilder stringBuilder = new StringBuilder("wmfdec: ");
				if (!placeable)
				{
					stringBuilder.append("not placeable wmf\n");
				}
				if (unrecognizedRecords != null)
				{
					stringBuilder.append("unrec:");
					for (int i = 0; i < unrecognizedRecords.size(); i++)
					{
						stringBuilder.append(' ');
						stringBuilder.append(Integer.toHexString(unrecognizedRecords.elementAt(i)));
					}
				}
				if (unsupportedRecords != null)
				{
					stringBuilder.append(unsupportedRecords.toString());
				}
				BaseUtils.info(stringBuilder.toString());
			}
		}

		/// <summary>
		/// Appends the function code in hex and reads parameterCount shorts at the cursor into the
		/// diagnostic text, so the cursor moves past them.
		/// </summary>
		private void AddUnsupported(int functionCode, int parameterCount)
		{
			if (unsupportedRecords == null)
			{
				unsupportedRecords = new StringBuilder();
				unsupportedRecords.append(" unsup:");
			}
			unsupportedRecords.append(" id=");
			unsupportedRecords.append(Integer.toHexString(functionCode));
			for (int i = 0; i < parameterCount; i++)
			{
				unsupportedRecords.append(' ');
				unsupportedRecords.append(ReadShort());
			}
		}

		/// <summary>
		/// Frees a handle slot by writing -1 so that StoreObject can reuse it; handles outside the
		/// table are ignored.
		/// </summary>
		public virtual void deleteObject(int handle)
		{
			if (handle < 0 || handle >= objectHandles.size())
			{
				return;
			}
			Integer key = new Integer(objectHandles.elementAt(handle));
			objects.remove(key);
			objectHandles.setElementAt(-1, handle);
		}

		/// <summary>
		/// Resolves a handle to its stored record through the slot's record-index key; it returns
		/// null for an out-of-range handle or for a freed slot, whose -1 key is never stored.
		/// </summary>
		private WmfRecord GetObject(int handle)
		{
			if (handle < 0 || handle >= objectHandles.size())
			{
				return null;
			}
			Integer key = Integer.valueOf(objectHandles.elementAt(handle));
			return (WmfRecord)objects.get(key);
		}

		/// <summary>
		/// The packed value holds red in bits 0 to 7, green in 8 to 15 and blue in 16 to 23; for
		/// example, 0x00FF8040 gives red 0x40, green 0x80 and blue 0xFF.
		/// </summary>
		private Color ToColor(int value)
		{
			int blue = (value & 16711680) >> 16;
			int green = (value & 65280) >> 8;
			int red = value & 255;
			return new Color(red, green, blue);
		}

		/// <summary>
		/// Plays one record against graphics. With fromSelect false, creation records are only
		/// stored under recordIndex; with it true, their parameters are read and applied.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void listRecord(WmfRecord mRecord, bool fromSelect, int recordIndex)
		{
			// Fixed at 1, so the multi-polygon case always pairs polygons as described there.
			int fillMode = 1;
			position = mRecord.DataOffset;
			switch (mRecord.FunctionCode)
			{
				case 30:
					SaveDc();
					break;
				case 295:
					RestoreDc();
					break;
				case 762:
					if (!fromSelect)
					{
						StoreObject(recordIndex, mRecord);
						break;
					}
					// Reads the pen style, skips two shorts, then reads the packed colour.
					penStyle = ReadShort();
					ReadShort();
					ReadShort();
					penColor = ToColor(readInt());
					graphics.setColor(penColor);
					break;
				case 1791:
					if (!regionReported)
					{
						AddUnsupported(1791, 0);
						regionReported = true;
					}
					if (!fromSelect)
					{
						StoreObject(recordIndex, mRecord);
					}
					break;
				case 763:
				{
					if (!fromSelect)
					{
						StoreObject(recordIndex, mRecord);
						break;
					}
					// A negative height is scaled like a y distance. A positive one is taken in
					// units per inch and turned into points: 240 at 1440 gives 240 / 1440 * 72 =
					// 12, while 60 gives 3, which is raised to 9.
					short height = ReadShort();
					int fontSize;
					if (height < 0)
					{
						fontSize = ScaleY((short)(height * -1));
					}
					else
					{
						float size = height / (float)unitsPerInch * 72f;
						fontSize = (short)(int)size;
						if (fontSize < 5)
						{
							fontSize = 9;
						}
					}
					ReadShort();
					ReadShort();
					ReadShort();
					fontWeight = ReadShort();
					// The sign bit of this byte sets italic.
					byte[] italicFlag = new byte[1];
					ReadBytes(italicFlag);
					italic = false;
					if ((sbyte)italicFlag[0] < 0)
					{
						italic = true;
					}
					byte[] attributes = new byte[7];
					ReadBytes(attributes);
					// The face name is a fixed 32-byte field, so only prefixes are compared; any
					// other name keeps the default.
					byte[] faceNameBytes = new byte[32];
					ReadBytes(faceNameBytes);
					string faceName = ToText(faceNameBytes);
					string name = "Dialog";
					if (faceName.StartsWith("Courier", StringComparison.Ordinal))
					{
						name = "Courier";
					}
					else if (faceName.StartsWith("MS Sans Serif", StringComparison.Ordinal))
					{
						name = "Dialog";
					}
					else if (faceName.StartsWith("Arial", StringComparison.Ordinal))
					{
						name = "Helvetica";
					}
					else if (faceName.StartsWith("Arial Narrow", StringComparison.Ordinal))
					{
						name = "Helvetica";
					}
					else if (faceName.StartsWith("Arial Black", StringComparison.Ordinal))
					{
						name = "Helvetica";
						fontWeight = 700;
					}
					else if (faceName.StartsWith("Times New Roman", StringComparison.Ordinal))
					{
						name = "TimesRoman";
					}
					else if (faceName.StartsWith("Wingdings", StringComparison.Ordinal))
					{
						name = "ZapfDingbats";
					}
					// Maps italic and weight to an AWT style: 0 plain, 1 bold at weight 700 or
					// more, 2 italic, 3 both.
					if (italic)
					{
						fontStyle = 2;
						if (fontWeight >= 700)
						{
							fontStyle = 3;
						}
					}
					else
					{
						fontStyle = 0;
						if (fontWeight >= 700)
						{
							fontStyle = 1;
						}
					}
					graphics.setFont(new Font(name, fontStyle, fontSize));
					break;
				}
				case 764:
				{
					if (!fromSelect)
					{
						StoreObject(recordIndex, mRecord);
						break;
					}
					// Reads the style, the colour and one skipped short; only a style of 0 or less
					// turns filling on.
					brushStyle = ReadShort();
					int color = readInt();
					ReadShort();
					brushColor = ToColor(color);
					if (brushStyle > 0)
					{
						fill = false;
					}
					else
					{
						fill = true;
					}
					graphics.setColor(brushColor);
					break;
				}
				case 301:
				{
					// Looks up the stored record by handle and replays it with fromSelect true to
					// apply its pen, brush, font or palette.
					int handle = ReadShort();
					mRecord = GetObject(handle);
					if (mRecord != null)
					{
						listRecord(mRecord, true, handle);
					}
					break;
				}
				case 496:
				{
					int handle = ReadShort();
					deleteObject(handle);
					break;
				}
				case 1051:
				{
					// Parameters come in reverse order; abs keeps the size non-negative, while x
					// and y are always taken from left and top.
					int bottom = ReadShort();
					int right = ReadShort();
					int top = ReadShort();
					int left = ReadShort();
					int x = ScaleX((short)left);
					int x2 = ScaleX((short)right);
					int y = ScaleY((short)top);
					int y2 = ScaleY((short)bottom);
					int width = (short)java.lang.Math.abs(x2 - x);
					int height = (short)java.lang.Math.abs(y2 - y);
					if (fill)
					{
						graphics.setColor(brushColor);
						graphics.fillRect(x, y, width, height);
						break;
					}
					graphics.setColor(penColor);
					graphics.drawRect(x, y, width, height);
					break;
				}
				case 1048:
				{
					int bottom = ReadShort();
					int right = ReadShort();
					int top = ReadShort();
					int left = ReadShort();
					int x = ScaleX((short)left);
					int x2 = ScaleX((short)right);
					int y = ScaleY((short)top);
					int y2 = ScaleY((short)bottom);
					int width = (short)java.lang.Math.abs(x2 - x);
					int height = (short)java.lang.Math.abs(y2 - y);
					if (fill)
					{
						graphics.setColor(brushColor);
						graphics.fillOval(x, y, width, height);
						if (brushStyle != 0)
						{
							graphics.setColor(penColor);
							graphics.drawOval(x, y, width, height);
						}
						break;
					}
					graphics.setColor(penColor);
					graphics.drawOval(x, y, width, height);
					break;
				}
				case 805:
				{
					// Draws an open outline in whatever colour was last set; the whole point list
					// must be present, or nothing is drawn.
					Polygon polygon = new Polygon();
					int pointCount = ReadShort();
					if (!HasData(mRecord, pointCount * 4))
					{
						break;
					}
					for (int i = 0; i < pointCount; i++)
					{
						int x = ScaleX(ReadShort());
						int y = ScaleY(ReadShort());
						polygon.addPoint(x, y);
					}
					graphics.drawPolygon(polygon);
					break;
				}
				case 804:
				{
					Polygon polygon = new Polygon();
					int pointCount = ReadShort();
					// At least one point's worth of data is required, because the first point is
					// always read, even for a count below 1.
					if (!HasData(mRecord, (pointCount < 1 ? 1 : pointCount) * 4))
					{
						break;
					}
					int firstX = ScaleX(ReadShort());
					int firstY = ScaleY(ReadShort());
					polygon.addPoint(firstX, firstY);
					for (int i = 0; i < pointCount - 1; i++)
					{
						int x = ScaleX(ReadShort());
						int y = ScaleY(ReadShort());
						polygon.addPoint(x, y);
					}
					if (fill)
					{
						graphics.setColor(brushColor);
						graphics.fillPolygon(polygon);
						if (penStyle == 6)
						{
							graphics.setColor(penColor);
							graphics.drawPolygon(polygon);
						}
						break;
					}
					graphics.setColor(penColor);
					graphics.drawPolygon(polygon);
					break;
				}
				case 1336:
				{
					// The counts array needs polygonCount * 2 bytes; each polygon then checks its
					// own point data and stops the reading loop if that data is short.
					int polygonCount = ReadShort();
					if (!HasData(mRecord, polygonCount * 2))
					{
						break;
					}
					ArrayList polygons = new ArrayList();
					int[] pointCounts = new int[polygonCount];
					for (int i = 0; i < polygonCount; i++)
					{
						pointCounts[i] = ReadShort();
					}
					for (int i = 0; i < polygonCount; i++)
					{
						Polygon polygon = new Polygon();
						int pointCount = (short)pointCounts[i];
						if (!HasData(mRecord, (pointCount < 1 ? 1 : pointCount) * 4))
						{
							break;
						}
						int firstX = ScaleX(ReadShort());
						int firstY = ScaleY(ReadShort());
						polygon.addPoint(firstX, firstY);
						for (int j = 0; j < pointCount - 1; j++)
						{
							int x = ScaleX(ReadShort());
							int y = ScaleY(ReadShort());
							polygon.addPoint(x, y);
						}
						// Each ring is closed explicitly by repeating its first point.
						polygon.addPoint(firstX, firstY);
						if (fillMode == 1)
						{
							polygons.add(polygon);
						}
						else
						{
							bool inserted = false;
							for (int j = 0; j < polygons.size(); j++)
							{
								Polygon other = (Polygon)polygons.get(j);
								if (ContainsAll(polygon, other))
								{
									polygons.add(j, polygon);
									inserted = true;
									break;
								}
							}
							if (!inserted)
							{
								polygons.add(polygon);
							}
						}
					}
					// With fillMode 1, even-index rings are held and odd-index rings are appended
					// to the held one in place, then filled together. For three rings, ring 0 is
					// held, rings 0 and 1 are painted as one, and ring 2 is painted alone because
					// it is the last.
					Polygon previous = null;
					for (int i = 0; i < polygons.size(); i++)
					{
						Polygon polygon = (Polygon)polygons.get(i);
						if (fill)
						{
							bool paint = true;
							if (fillMode == 1)
							{
								if (i % 2 == 0)
								{
									previous = polygon;
									paint = i >= polygons.size() - 1;
								}
								else
								{
									for (int j = 0; j < polygon.npoints; j++)
									{
										previous.addPoint(polygon.xpoints[j], polygon.ypoints[j]);
									}
									polygon = previous;
								}
							}
							if (paint)
							{
								graphics.setColor(brushColor);
								graphics.fillPolygon(polygon);
								if (brushStyle != 0)
								{
									graphics.setColor(penColor);
									graphics.drawPolygon(polygon);
								}
							}
						}
						else
						{
							graphics.setColor(penColor);
							graphics.drawPolygon(polygon);
						}
					}
					break;
				}
				case 532:
					// The parameters store y before x.
					currentY = ScaleY(ReadShort());
					currentX = ScaleX(ReadShort());
					break;
				case 531:
				{
					int y = ScaleY(ReadShort());
					int x = ScaleX(ReadShort());
					// Draws from the current point to the new one, then moves the current point
					// there.
					graphics.drawLine(currentX, currentY, x, y);
					currentX = x;
					currentY = y;
					break;
				}
				case 521:
					textColor = ToColor(readInt());
					graphics.setColor(textColor);
					break;
				case 2610:
				{
					graphics.setColor(textColor);
					int y = ScaleY(ReadShort());
					int x = ScaleX(ReadShort());
					// Reads y, x, the byte length and one skipped short; the text bytes follow.
					int length = ReadShort();
					ReadShort();
					if (!HasData(mRecord, length))
					{
						graphics.setColor(penColor);
						break;
					}
					byte[] textBytes = new byte[length];
					ReadBytes(textBytes);
					string text = ToText(textBytes);
					graphics.drawString(text, x, y);
					graphics.setColor(penColor);
					break;
				}
				case 1313:
				{
					graphics.setColor(textColor);
					int length = ReadShort();
					// The string is padded to an even length, so a length of 5 needs 6 bytes. The
					// position comes after the text, which is why it is read after the pad byte is
					// skipped.
					if (length < 0 || !HasData(mRecord, length + (length & 1)))
					{
						graphics.setColor(penColor);
						break;
					}
					byte[] textBytes = new byte[length];
					ReadBytes(textBytes);
					position += length & 1;
					string text = ToText(textBytes);
					int y = ScaleY(ReadShort());
					int x = ScaleX(ReadShort());
					graphics.drawString(text, x, y);
					graphics.setColor(penColor);
					break;
				}
				case 3907:
				{
					// The bitmap data is decoded from a fixed distance into the record and
					// stretched over the whole scaled area, whatever the record's own destination
					// is.
					position += 8;
					BMPDecoder bmpDecoder = new BMPDecoder(buffer, position, mRecord.DataLength);
					Image bitmap = bmpDecoder.getImage(100, 100);
					graphics.drawImage(bitmap, 0, 0, scaledWidth, scaledHeight, ImageUtils.HostPanel);
					break;
				}
				case 2881:
				{
					position += 20;
					BMPDecoder bmpDecoder = new BMPDecoder(buffer, position - 14, mRecord.DataLength);
					Image bitmap = bmpDecoder.getImage(100, 100);
					graphics.drawImage(bitmap, 0, 0, scaledWidth, scaledHeight, ImageUtils.HostPanel);
					break;
				}
				case 2071:
				case 2074:
				{
					// Reads the end point, the start point and the bounding box, in that order.
					int yEnd = ReadShort();
					int xEnd = ReadShort();
					int yStart = ReadShort();
					int xStart = ReadShort();
					int bottom = ReadShort();
					int right = ReadShort();
					int top = ReadShort();
					int left = ReadShort();
					// Angles are taken from the unscaled box centre and turned into whole degrees;
					// extent = end - start can be negative.
					double startAngle = ComputeAngle((left + right) / 2, (top + bottom) / 2, xStart, yStart);
					double endAngle = ComputeAngle((left + right) / 2, (top + bottom) / 2, xEnd, yEnd);
					int start = (int)(180.0 * startAngle / java.lang.Math.PI);
					int end = (int)(180.0 * endAngle / java.lang.Math.PI);
					int extent = end - start;
					int x = ScaleX((short)left);
					int x2 = ScaleX((short)right);
					int y = ScaleY((short)top);
					int y2 = ScaleY((short)bottom);
					int width = (short)java.lang.Math.abs(x2 - x);
					int height = (short)java.lang.Math.abs(y2 - y);
					// One code draws only the outline. The other fills with the brush and adds a
					// pen outline only when penStyle is 6.
					if (mRecord.FunctionCode == 2071)
					{
						graphics.setColor(penColor);
						graphics.drawArc(x, y, width, height, start, extent);
						break;
					}
					graphics.setColor(brushColor);
					graphics.fillArc(x, y, width, height, start, extent);
					if (penStyle == 6)
					{
						graphics.setColor(penColor);
						graphics.drawArc(x, y, width, height, start, extent);
					}
					break;
				}
				case 259:
				{
					int mapMode = ReadShort();
					if (BaseUtils.isDebug())
					{
						BaseUtils.debug(new StringBuilder().append("mapMode=").append(mapMode).toString());
					}
					break;
				}
				case 523:
					windowOrgY = ReadShort();
					windowOrgX = ReadShort();
					break;
				case 524:
					// A negative extent is noted, and its absolute value becomes the image size
					// when there is no placeable size or it is zero.
					windowExtY = ReadShort();
					windowExtX = ReadShort();
					if (windowExtY < 0.0)
					{
						windowExtYNegative = true;
					}
					if (windowExtX < 0.0)
					{
						windowExtXNegative = true;
					}
					if (!placeable || ImageWidth == 0 || ImageHeight == 0)
					{
						ImageWidth = (short)(int)java.lang.Math.abs(windowExtX);
						ImageHeight = (short)(int)java.lang.Math.abs(windowExtY);
					}
					break;
				case 513:
					graphics.setColor(penColor);
					break;
				case 247:
				{
					if (!fromSelect)
					{
						StoreObject(recordIndex, mRecord);
						break;
					}
					// A version other than paletteVersion is only logged; reading goes on.
					int version = ReadShort();
					if (version != paletteVersion)
					{
						BaseUtils.info(new StringBuilder().append("** ListRecord Error: palVersion = ").append(version).toString());
					}
					paletteEntryCount = ReadShort();
					if (!HasData(mRecord, paletteEntryCount * 4))
					{
						break;
					}
					// A count of 0 keeps any earlier paletteEntries array.
					if (paletteEntryCount > 0)
					{
						paletteEntries = new int[paletteEntryCount];
					}
					for (int i = 0; i < paletteEntryCount; i++)
					{
						paletteEntries[i] = readInt();
					}
					break;
				}
				// These records carry one parameter, which is read and ignored.
				case 564:
				case 53:
				case 262:
				case 260:
					ReadShort();
					break;
				case 302:
				case 522:
				case 1574:
					break;
				// Listed as unsupported together with its single parameter value.
				case 263:
					AddUnsupported(mRecord.FunctionCode, 1);
					break;
				default:
				{
					// Each unknown function code is collected only once for the diagnostic line.
					int functionCode = mRecord.FunctionCode;
					if (unrecognizedRecords == null)
					{
						unrecognizedRecords = new IntList();
					}
					if (unrecognizedRecords.indexOf(functionCode) == -1)
					{
						unrecognizedRecords.addElement(functionCode);
					}
					break;
				}
			}
		}

		/// <summary>
		/// asin of dy / radius gives an angle between -PI/2 and PI/2; for points left of the centre
		/// it is mirrored to PI - angle. For example, centre (0,0) and point (-1,0) give PI.
		/// </summary>
		private double ComputeAngle(int centerX, int centerY, int x, int y)
		{
			double radius = java.lang.Math.sqrt((centerX - x) * (centerX - x) + (centerY - y) * (centerY - y));
			double angle = java.lang.Math.asin((y - centerY) / radius);
			if (x - centerX < 0)
			{
				angle = java.lang.Math.PI - angle;
			}
			return angle;
		}

		/// <summary>
		/// Sucht nach den einzelnen WMF-Rekords und speichert sie. Die Informationen des Headers
		/// werden dabei ausgewertet, z.B. ob das WMF eine Placeable-Information hat.
		/// </summary>
		public virtual void parseWMF()
		{
			if (Records != null)
			{
				return;
			}
			Records = new ArrayList();
			objects = new HashMap();
			objectHandles = new IntList();
			// A matching key marks the placeable header: the bounding box sets the image size and
			// unitsPerInch, and the rest of its fixed bytes is skipped.
			int key = readInt();
			if (key == -1698247209)
			{
				placeable = true;
				position += 2;
				int left = ReadShort();
				int top = ReadShort();
				int right = ReadShort();
				int bottom = ReadShort();
				ImageWidth = (short)java.lang.Math.abs(left - right);
				ImageHeight = (short)java.lang.Math.abs(top - bottom);
				unitsPerInch = ReadShort();
				position += 6;
				position += 6;
				position += 12;
			}
			else
			{
				// Without that key, these reads consume the rest of an 18-byte header, counting
				// the 4 key bytes.
				ReadShort();
				readInt();
				ReadShort();
				readInt();
				ReadShort();
			}
			// Each pass needs 6 bytes for the size and code. Parsing stops at function code 0, at
			// a size below 3 words, or when the record would run past the buffer.
			while (position + 6 <= buffer.Length)
			{
				int size = readInt();
				int functionCode = ReadShort();
				if (functionCode == 0)
				{
					break;
				}
				if (size < 3)
				{
					BaseUtils.info(new StringBuilder().append("Number of pars ").append(size).toString());
					break;
				}
				if (size - 3 > (buffer.Length - position) / 2)
				{
					break;
				}
				int dataLength = size * 2 - 6;
				Records.add(new WmfRecord(this, size, (short)functionCode, position, dataLength));
				if (functionCode == 524)
				{
					windowExtentSet = true;
				}
				position += dataLength;
			}
		}

		/// <summary>
		/// Little-endian: the top byte is sign-extended and the lower bytes are taken unsigned. A
		/// read past the buffer is logged and rethrown as a RuntimeException.
		/// </summary>
		private int readInt()
		{
			int result;
			try
			{
				result = (sbyte)buffer[position + 3] << 24 | buffer[position + 2] << 16 | buffer[position + 1] << 8 | buffer[position];
			}
			catch (System.Exception e)
			{
				BaseUtils.printStackTrace(e);
				throw new RuntimeException("ind3ex");
			}
			position += 4;
			return result;
		}

		/// <summary>
		/// Little-endian signed 16-bit value; for example, bytes 0x34, 0x12 give 0x1234.
		/// </summary>
		private short ReadShort()
		{
			int value = (sbyte)buffer[position + 1] << 8 | buffer[position];
			position += 2;
			return (short)value;
		}

		/// <summary>
		/// Each replay starts with empty object tables, fill off and the current point at 0,0;
		/// colours and the font carry over from earlier records.
		/// </summary>
		private void PlayRecords()
		{
			fill = false;
			currentX = 0;
			currentY = 0;
			objects = new HashMap();
			objectHandles = new IntList();
			for (int i = 0; i < Records.size(); i++)
			{
				WmfRecord mRecord = (WmfRecord)Records.get(i);
				listRecord(mRecord, false, i);
			}
		}

		/// <summary>
		/// Pushes only the three colours; the font, styles and fill are not saved.
		/// </summary>
		private void SaveDc()
		{
			brushColors.add(brushColor);
			penColors.add(penColor);
			textColors.add(textColor);
		}

		/// <summary>
		/// Pops the three colour stacks together; with empty stacks it does nothing.
		/// </summary>
		private void RestoreDc()
		{
			int count = penColors.size();
			if (count == 0)
			{
				return;
			}
			penColor = (Color)penColors.get(count - 1);
			textColor = (Color)textColors.get(count - 1);
			brushColor = (Color)brushColors.get(count - 1);
			penColors.remove(count - 1);
			textColors.remove(count - 1);
			brushColors.remove(count - 1);
		}

		public override Point draw(Graphics2D g, PictureProperties pictureProperties, int maxWidth, int maxHeight)
		{
			// Render draws onto graphics, so it must be set before any parsing or playback.
			graphics = g;
			if (ImageWidth == -1)
			{
				position = offset;
				parseWMF();
			}
			int width = ImageWidth;
			int height = ImageHeight;
			Point2D.Double scaling = getScaling(pictureProperties, width, height);
			int usedHeight = getUsedHeight(pictureProperties, (int)java.lang.Math.ceil(height * scaling.y), maxHeight);
			int usedWidth = getUsedWidth(pictureProperties, (int)java.lang.Math.ceil(width * scaling.x), maxWidth);
			Point drawPosition = getDrawPosition(pictureProperties, (int)(width * scaling.x), (int)(height * scaling.y), maxWidth, maxHeight);
			// The caller's transform is saved and restored in finally, so the scale and
			// translation never leak out, even if a record throws.
			AffineTransform transform = g.getTransform();
			try
			{
				g.setRenderingHint(RenderingHints.KEY_ANTIALIASING, RenderingHints.VALUE_ANTIALIAS_ON);
				g.scale(scaling.x / 15.0, scaling.y / 15.0);
				g.translate(drawPosition.x, drawPosition.y);
				Render(width, height);
			}
			finally
			{
				g.setTransform(transform);
			}
			// Returns the space used as computed by the base helpers, not the drawn pixel size.
			return new Point(usedWidth, usedHeight);
		}

		/// <summary>
		/// Gibt die Bildbreite des Metafiles zurück.
		/// Breite des Bildes in Bildpunkten, -1 sollte nur auftreten, wenn ein Dekoder irgendwann
		/// nicht mehr gültig sein sollte.
		/// </summary>
		/// <returns> Breite </returns>
		public override int getWidth()
		{
			if (ImageWidth == -1)
			{
				position = offset;
				parseWMF();
			}
			return ImageWidth;
		}

		/// <summary>
		/// Gibt die vertikale Ausdehnung des Metafiles zurück.
		/// Höhe des Bildes in Bildpunkten, -1 sollte nur auftreten, wenn ein Dekoder irgendwann nicht
		/// mehr gültig sein sollte
		/// </summary>
		/// <returns> Höhe </returns>
		public override int getHeight()
		{
			if (ImageWidth == -1)
			{
				position = offset;
				parseWMF();
			}
			return ImageHeight;
		}

		/// <summary>
		/// This method does nothing as wmf images are always finished.
		/// </summary>
		public override bool isFinished()
		{
			return true;
		}

		/// <summary>
		/// This method does nothing as wmf images can't be decoded progressive anyway.
		/// </summary>
		public override void reset()
		{
		}
	}
}
