/*
 * Parses a TrueType or OpenType font file, or each face of a .ttc collection, into
 * TrueTypeFontSource objects. The constructor opens the file. ReadHeader walks each face's table
 * directory, then its name and OS/2 tables, and fills per-face arrays with table offsets, names,
 * embedding permission, family class and Unicode range bits. CreateFaces then reads each face's
 * cmap and builds a FontFamily with the Unicode blocks it covers. All per-face arrays are indexed
 * by face number. The RandomAccessFile is open only while the constructor runs, so the seek-based
 * readers work only from there, and the getters hand out the parsed arrays afterwards.
 */
using cytanor.cache.shutdown;
using cytanor.font.unicode;
using cytanor.lib.list;
using cytanor.logging;
using java.awt;
using java.io;
using java.lang;
using java.util;

namespace cytanor.font.truetype
{
	public class TrueTypeFontReader : java.lang.Object
	{
		/// <summary>
		/// Bytes of the "ttcf" tag that a .ttc file must start with, built once in the static
		/// constructor.
		/// </summary>
		private static readonly byte[] ttcTag;

		private string fontPath;

		/// <summary>
		/// When true, finalize asks ShutdownManager to delete the font file at fontPath.
		/// </summary>
		private bool deleteOnFinalize;

		/// <summary>
		/// TrueTypeFontSource objects built by CreateFaces. It stays null when construction fails
		/// before CreateFaces runs or skips it, and LoadFaces then returns null.
		/// </summary>
		private List faces;

		/// <summary>
		/// Per face, the family names collected from the name table. familyNameIndex and
		/// localFamilyNameIndex point into these rows.
		/// </summary>
		private string[][] familyNames;

		private string[][] fullNames;

		private StringList familyNameList;

		private StringList fullNameList;

		/// <summary>
		/// Set by any English subfamily name that is not a standard style. It is shared by all
		/// faces and makes CreateFaces take display names from fullNames instead of familyNames.
		/// </summary>
		private bool useFullNames;

		private string postScriptName;

		/// <summary>
		/// Per face, false when the OS/2 fsType value is exactly 2 or could not be read.
		/// CreateFaces builds no face for those entries.
		/// </summary>
		private bool[] embeddingAllowed;

		/// <summary>
		/// Start offset of each face's table directory in a collection, read from the ttc header.
		/// It is only allocated for .ttc files.
		/// </summary>
		private int[] faceOffsets;

		private int faceCount;

		private bool isCollection;

		/// <summary>
		/// Per face, the four OS/2 ulUnicodeRange words, used to pick the Unicode block groups a
		/// face declares.
		/// </summary>
		private int[][] unicodeRanges;

		private RandomAccessFile file;

		private byte[] buffer;

		/// <summary>
		/// Per face, directory positions of the tables listed in the order used by
		/// FontSubsetWriter.OpenTypeTableTags. The order differs for CFF and glyf-based faces (see
		/// ReadTableDirectory).
		/// </summary>
		private int[][] tableIndexes;

		/// <summary>
		/// Per face, the position of the cmap record in that face's table directory, or -1 if there
		/// is none. The other *Index arrays below follow the same scheme.
		/// </summary>
		private int[] cmapIndex;

		private int[] headIndex;

		private int[] hheaIndex;

		private int[] hmtxIndex;

		private int[] maxpIndex;

		private int[] nameIndex;

		private int[] os2Index;

		private int[] postIndex;

		private int[] cvtIndex;

		private int[] fpgmIndex;

		private int[] glyfIndex;

		private int[] locaIndex;

		private int[] prepIndex;

		private int[] kernIndex;

		private int[] cffIndex;

		private int[] dsigIndex;

		private int[] gdefIndex;

		private int[] gposIndex;

		private int[] gsubIndex;

		private int[] ltshIndex;

		private int[] gaspIndex;

		private int[] hdmxIndex;

		/// <summary>
		/// Per face, table data offsets from the start of the file, in directory order. The *Index
		/// arrays select entries here, and tableLengths, tableChecksums and tableTags are parallel
		/// to it.
		/// </summary>
		private int[][] tableOffsets;

		private int[][] tableLengths;

		private int[][] tableChecksums;

		private string[][] tableTags;

		/// <summary>
		/// Per face, the index into familyNames of the best-ranked family name, or -1. The winner
		/// is decided in AddName by platform priority and English language.
		/// </summary>
		private int[] familyNameIndex;

		/// <summary>
		/// Priority of the family name currently chosen for the face being read. It is reset to -1
		/// after each face so collection faces don't compete with each other.
		/// </summary>
		private int familyNamePriority;

		/// <summary>
		/// Per face, the index of the family name in a language of the default locale, or -1.
		/// CreateFaces passes it on as the FontFamily's combined name.
		/// </summary>
		private int[] localFamilyNameIndex;

		private int localFamilyNamePriority;

		/// <summary>
		/// LCIDs that match the default locale, computed once at class load. AddName treats names
		/// in these languages as local names.
		/// </summary>
		private static IntList localeLcids;

		/// <summary>
		/// Style bits taken from face 0's OS/2 fsSelection: 1 for bold, 2 for italic. CreateFaces
		/// applies them to every face.
		/// </summary>
		private int style;

		private bool[] symbolFont;

		/// <summary>
		/// Marks faces whose symbol status has already been computed, so IsSymbolFont can answer
		/// from symbolFont without touching the file again.
		/// </summary>
		private bool[] symbolChecked;

		/// <summary>
		/// Per face, the cmap subtable records gathered by ReadCmap. getCmapMapping picks the best
		/// of them.
		/// </summary>
		private CmapTable[] cmapTables;

		/// <summary>
		/// Per face, the family class string that FontClassifier derives from OS/2 and post data.
		/// </summary>
		private string[] familyClasses;

		/// <summary>
		/// Set as soon as any face's directory lists a "CFF " table. Once set it stays true for the
		/// later faces of a collection.
		/// </summary>
		private bool type1;

		/// <summary>
		/// Set in the constructor for a CFF font that AWT can use and that still went through
		/// CreateFaces.
		/// </summary>
		private bool isProblematic;

		public virtual bool isType1()
		{
			return this.type1;
		}

		internal virtual string[][] getEmbeddableNames()
		{
			return this.fullNames;
		}

		public virtual int[][] getTableOffsets()
		{
			return this.tableOffsets;
		}

		public virtual int[][] getTableLengths()
		{
			return this.tableLengths;
		}

		public virtual int[][] getTableChecksums()
		{
			return this.tableChecksums;
		}

		internal virtual string[][] getTableTags()
		{
			return this.tableTags;
		}

		public virtual int[] getCffIndex()
		{
			return this.cffIndex;
		}

		public virtual string getFontPath()
		{
			return this.fontPath;
		}

		internal virtual int[] getHeadIndex()
		{
			return this.headIndex;
		}

		internal virtual int[] getMaxpIndex()
		{
			return this.maxpIndex;
		}

		internal virtual int[] getGlyfIndex()
		{
			return this.glyfIndex;
		}

		internal virtual int[] getLocaIndex()
		{
			return this.locaIndex;
		}

		internal virtual TrueTypeFontSource getFace(int i)
		{
			return (TrueTypeFontSource)this.faces.get(i);
		}

		/// <summary>
		/// Asks the face's CmapTable for its preferred subtable. The records come from ReadCmap, so
		/// this is meaningful only for faces that CreateFaces processed.
		/// </summary>
		public virtual TableRecord getCmapMapping(int i)
		{
			return this.cmapTables[i].FindBestSubtable();
		}

		public virtual string getFamilyClass(int i)
		{
			return this.familyClasses[i];
		}

		internal virtual int[] getCmapIndex()
		{
			return this.cmapIndex;
		}

		internal virtual int[] getHheaIndex()
		{
			return this.hheaIndex;
		}

		internal virtual int[] getHmtxIndex()
		{
			return this.hmtxIndex;
		}

		internal virtual int[] getOs2Index()
		{
			return this.os2Index;
		}

		internal virtual int[] getPostIndex()
		{
			return this.postIndex;
		}

		/// <summary>
		/// Returns null, not an empty array, when the file could not be read or produced no face
		/// list.
		/// </summary>
		public static TrueTypeFontSource[] Load(string str)
		{
			return TrueTypeFontReader.LoadFaces(str, false);
		}

		/// <summary>
		/// str is the font path, and b sets deleteOnFinalize. Any failure during parsing is logged
		/// to the "Reporting" logger instead of thrown, which leaves faces null.
		/// </summary>
		internal TrueTypeFontReader(string str, bool b)
		{
			this.familyNameList = new StringList();
			this.fullNameList = new StringList();
			this.faceCount = 1;
			// Holds the first 1024 bytes of the file. ReadHeader reads the ttc header and face
			// offsets from it.
			this.buffer = new byte[1024];
			this.familyNamePriority = -1;
			this.localFamilyNamePriority = -1;
			this.setFontPath(str);
			this.deleteOnFinalize = b;
			try
			{
				this.file = new RandomAccessFile(this.getFontPath(), "r");
				if (this.ReadHeader())
				{
					// A CFF-flavoured font that FontMapper judges usable as an AWT TrueType font
					// gets no faces, so faces stays null. Every other font goes on to CreateFaces.
					if (!this.isType1() || !FontMapper.IsFontUsable(Font.createFont(Font.TRUETYPE_FONT, new File(str))))
					{
						this.CreateFaces();
						if (this.isType1() && FontMapper.IsFontUsable(Font.createFont(Font.TRUETYPE_FONT, new File(str))))
						{
							this.isProblematic = true;
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				LogManager.getLogger("Reporting").error("Error by processing the font file '" + str + "':");
				LogManager.getLogger("Reporting").error(ex);
			}
			finally
			{
				// The file is closed and dropped here whether or not parsing succeeded. Any error
				// from the close is ignored, so it cannot replace the original failure.
				try
				{
					this.file.close();
					this.file = null;
				}
				catch (System.Exception)
				{
				}
			}
		}

		/// <summary>
		/// Builds a bit set from the face's cmap records: 1 for a platform 3 / encoding 0 record, 2
		/// for a platform 0 record with encoding 0 or 3, and 4 when the OS/2 code page range marks
		/// a symbol character set. Bit 4 is tested only when bit 1 or 2 is already set. For
		/// example, a Windows symbol cmap plus the symbol code page bit gives 1|4 = 5.
		/// </summary>
		private int GetCmapFlags(int i)
		{
			int num = 0;
			int num2 = this.GetTableOffset(i, "cmap");
			this.file.seek(num2);
			int num3 = this.file.readUnsignedShort();
			if (num3 != 0)
			{
				LogManager.getApplicationLogger().info("cmap version " + num3);
			}
			int num4 = this.file.readUnsignedShort();
			// An unsigned short is never negative, so only counts above 5 are logged. The loop
			// still reads every record.
			if (num4 < 0 || num4 > 5)
			{
				LogManager.getApplicationLogger().info("tables_number=" + num4);
			}
			for (int j = 0; j < num4; j++)
			{
				int num5 = this.file.readUnsignedShort();
				int i2 = this.file.readUnsignedShort();
				// Skips the 32-bit subtable offset, because only the platform and encoding IDs
				// matter here.
				this.SkipBytes(4);
				if (num5 == 3 && i2 == 0)
				{
					num |= 1;
				}
				else if (num5 == 0 && (i2 == 0 || i2 == 3))
				{
					num |= 2;
				}
			}
			if (num != 0 && this.IsSymbolCodePage(i))
			{
				num |= 4;
			}
			return num;
		}

		/// <summary>
		/// Seeks to the OS/2 version, then skips 76 bytes to land on ulCodePageRange1 at table
		/// offset 78, and tests bit 31. Version 0 tables lack that field, so they count as symbol
		/// code pages.
		/// </summary>
		private bool IsSymbolCodePage(int i)
		{
			int i2 = this.GetTableOffset(i, "OS/2");
			this.file.seek(i2);
			int num = this.file.readUnsignedShort();
			this.SkipBytes(76);
			if (num > 0)
			{
				int num2 = this.file.readInt();
				return (num2 & -2147483648) != 0;
			}
			return true;
		}

		/// <summary>
		/// Wraps RandomAccessFile.skipBytes, which may skip fewer bytes at the end of the file, and
		/// turns a short skip into an IOException.
		/// </summary>
		private void SkipBytes(int i)
		{
			if (this.file.skipBytes(i) < i)
			{
				string str = "expected longer font file";
				throw new IOException(str);
			}
		}

		/// <summary>
		/// i1, i2 and i3 are the platform, encoding and language IDs, i4 is the name ID, and i5 is
		/// the face. Names in language 1033 or 0 count as English. A name in another language
		/// counts as local when its LCID belongs to the default locale.
		/// </summary>
		private void AddName(int i1, int i2, int i3, int i4, string str, int i5)
		{
			if (str.Trim().Length == 0)
			{
				LogManager.getApplicationLogger().error("true type fonts: name not found");
				return;
			}
			int num = (i3 == 1033 || i3 == 0) ? 1 : 0;
			int num2 = (num == 0 && TrueTypeFontReader.localeLcids != null && TrueTypeFontReader.localeLcids.contains(i3)) ? 1 : 0;
			int num3 = this.GetPlatformPriority(i1, i2);
			switch (i4)
			{
			// Name ID 1 is the family name. The chosen index moves when an English name ties or
			// beats the current priority, or when any name beats it strictly. Example: a Macintosh
			// English name (priority 4) is chosen first, then a non-English Windows Unicode name
			// (priority 8) replaces it because 8 > 4.
			case 1:
			{
				StringList stringList = this.familyNameList;
				// Family names are stored once. A duplicate reuses the index of its first copy, so
				// the chosen index stays valid within familyNameList.
				int num4 = stringList.indexOf(str);
				if (num4 == -1)
				{
					num4 = stringList.size();
					stringList.addElement(str);
				}
				if ((num != 0 && num3 >= this.familyNamePriority) || num3 > this.familyNamePriority)
				{
					this.familyNameIndex[i5] = num4;
					this.familyNamePriority = num3;
				}
				if (num2 != 0 && num3 >= this.localFamilyNamePriority)
				{
					this.localFamilyNameIndex[i5] = num4;
					this.localFamilyNamePriority = num3;
				}
				break;
			}
			// Name ID 2 is the subfamily. Only English values are checked, and any value outside
			// the listed standard styles switches the whole reader to full names.
			case 2:
				if (num != 0)
				{
					switch (str)
					{
					case "":
					case "Regular":
					case "Bold":
					case "Bold Italic":
					case "Bold Oblique":
					case "Italic":
					case "Oblique":
						break;
					default:
						this.useFullNames = true;
						break;
					}
				}
				break;
			// Name ID 4 is the full name, added only if it is not already in the list.
			case 4:
			{
				StringList stringList2 = this.fullNameList;
				int num4 = stringList2.indexOf(str);
				if (num4 == -1)
				{
					stringList2.addElement(str);
				}
				break;
			}
			// Name ID 6 is the PostScript name. The first one found is kept unless a Windows
			// Unicode (3/1) record arrives later, and the last such record wins.
			case 6:
				if (this.postScriptName == null || (i1 == 3 && i2 == 1))
				{
					this.postScriptName = str;
				}
				break;
			default:
				return;
			}
		}

		/// <summary>
		/// Only "cmap" and "OS/2" are supported. -2 marks any other name and -1 a table missing
		/// from the directory, and both cause an IllegalArgumentException. A recorded offset of -1
		/// raises an IOException.
		/// </summary>
		private int GetTableOffset(int i, string str)
		{
			int num = -2;
			if (str == "cmap")
			{
				num = this.getCmapIndex()[i];
			}
			else
			{
				if (str == "OS/2")
				{
					num = this.getOs2Index()[i];
				}
			}
			if (num == -2)
			{
				throw new IllegalArgumentException("invalid table name: " + str);
			}
			if (num == -1)
			{
				throw new IllegalArgumentException("invalid index of " + str);
			}
			if (this.getTableOffsets()[i][num] == -1)
			{
				throw new IOException("Font tabel " + str + " not found");
			}
			return this.getTableOffsets()[i][num];
		}

		/// <summary>
		/// Registers every cmap encoding record of face i in cmapTables[i]. When a Windows UCS-4
		/// (3/10) subtable is in format 12, it is parsed into arr[0]. Returns true only when
		/// CmapTable finds a usable subtable. An IOException is logged and gives false.
		/// </summary>
		private bool ReadCmap(int i, CmapTable2[] arr)
		{
			try
			{
				int num = this.getTableOffsets()[i][this.getCmapIndex()[i]];
				this.file.seek(num);
				int i2 = this.file.readUnsignedShort();
				if (i2 != 0)
				{
					LogManager.getApplicationLogger().info("cmap version " + i2);
				}
				int num2 = this.file.readUnsignedShort();
				if (num2 == 0)
				{
					LogManager.getApplicationLogger().info("no cmap subtables found");
					return false;
				}
				for (int num3 = 0; num3 < num2; num3++)
				{
					int num4 = this.file.readUnsignedShort();
					int num5 = this.file.readUnsignedShort();
					// Subtable offsets are relative to the start of the cmap table, hence the seek
					// to num + num6 below.
					int num6 = this.file.readInt();
					this.cmapTables[i].AddSubtable(num4, num5, num6);
					if (num4 == 3 && num5 == 10)
					{
						// ReadFormat12 moves the file pointer, so the position of the next
						// encoding record is saved and restored around it.
						long filePointer = this.file.getFilePointer();
						this.file.seek(num + num6);
						int num7 = this.file.readUnsignedShort();
						if (num7 == 12)
						{
							arr[0] = TrueTypeFace.ReadFormat12(this.file);
						}
						this.file.seek(filePointer);
					}
				}
				return this.cmapTables[i].FindBestSubtable() != null;
			}
			catch (IOException ex)
			{
				LogManager.getApplicationLogger().error(ex);
				return false;
			}
		}

		private void CreateFaces()
		{
			this.faces = new ArrayList();
			for (int i = 0; i < this.faceCount; i++)
			{
				if (!this.embeddingAllowed[i])
				{
					// Logs the first full name of a face that is not licensed for embedding. The
					// checks guard against missing or empty name rows, so a face without names is
					// skipped silently.
					if (this.fullNames != null && this.fullNames.Length != 0 && i < this.getEmbeddableNames().Length && this.getEmbeddableNames()[i] != null && this.getEmbeddableNames()[i].Length != 0)
					{
						string str2 = "font " + this.getEmbeddableNames()[i][0] + " is not licensed for embedding";
						LogManager.getApplicationLogger().info(str2);
					}
				}
				else
				{
					// familyNameIndex was computed against familyNames. When full names are in
					// use, the same index is applied to fullNames, and it falls back to 0 if that
					// row is shorter.
					string[][] array = this.useFullNames ? this.fullNames : this.familyNames;
					int num = (this.familyNameIndex[i] == -1) ? 0 : this.familyNameIndex[i];
					if (num >= array[i].Length)
					{
						num = 0;
					}
					string actualName = array[i][num];
					string combinedName = (this.localFamilyNameIndex[i] == -1) ? null : array[i][this.localFamilyNameIndex[i]];
					FontFamily fontFamily = new FontFamily(combinedName, actualName);
					fontFamily.setEmbedded(true);
					fontFamily.setFamilyClass(this.familyClasses[i]);
					fontFamily.setFontRank(FontMapper.GetFontPriority(actualName));
					fontFamily.setType1(this.isType1());
					fontFamily.setProblematic(this.isProblematic);
					if (this.style != 0)
					{
						int num2 = this.fullNames[i].Length;
						// Picks the face name from fullNames with the index clamped to the last
						// entry. For example, num = 3 with two full names gives index 1.
						string text2 = this.fullNames[i][(num2 <= num) ? (num2 - 1) : num];
						fontFamily.setStyle(this.style);
						fontFamily.setFaceName(text2);
					}
					CmapTable2[] array2 = new CmapTable2[1];
					// A face is added only when its cmap has a usable subtable. Faces that fail
					// this check are left out of faces entirely.
					if (this.ReadCmap(i, array2))
					{
						TrueTypeFontSource value = new TrueTypeFontSource(fontFamily, this.style, this.fullNames[i], this, i, this.familyNames[i]);
						value.SetEmbedded(this.IsSymbolFont(i));
						this.faces.add(value);
						// Turns the four OS/2 Unicode range words into block groups, then checks
						// them against the parsed format 12 cmap in arr[0] to collect the
						// character blocks stored on the FontFamily.
						UnicodeCharBlockGroupList unicodeCharBlockGroupList = UnicodeCharBlockGroupList.getUnicodeCharBlockGroupList(this.unicodeRanges[i]);
						CmapTable2 unicodeCharRanges = array2[0];
						UnmappedRangeChecker treeContainer = new UnmappedRangeChecker(unicodeCharRanges);
						UnicodeRangeCollector charBlockTreeController = new UnicodeRangeCollector(unicodeCharBlockGroupList, treeContainer);
						ArrayList arrayList = new ArrayList();
						charBlockTreeController.CollectGroupCharacters(unicodeCharBlockGroupList, arrayList);
						fontFamily.setUnicodeCharBlocks(arrayList);
					}
				}
			}
		}

		/// <summary>
		/// Reads the header and table directory of every face, then the name and OS/2 data, and
		/// finally the style of face 0. It returns false only when fewer than 32 bytes could be
		/// read. Other format errors are thrown as exceptions for the constructor to log.
		/// </summary>
		private bool ReadHeader()
		{
			int num2;
			try
			{
				num2 = this.file.read(this.buffer, 0, 1024);
				if (num2 < 32)
				{
					LogManager.getApplicationLogger().error("invalid font size: " + num2 + "< " + 32);
					return false;
				}
			}
			catch (System.Exception ex)
			{
				throw new IllegalStateException(ex.Message);
			}
			int num3 = 0;
			// Whether the file is a collection is decided by its ".ttc" extension, compared
			// case-insensitively. The tag check then confirms it.
			if (this.getFontPath().ToLower().EndsWith(".ttc"))
			{
				this.isCollection = true;
				if (!TrueTypeFont2.MatchTag(this.buffer, 0, TrueTypeFontReader.ttcTag, true))
				{
					string str2 = "invalid ttc file name ";
					throw new IllegalStateException(str2);
				}
				// In a ttc header, the face count sits at byte 8 and the 4-byte face offsets start
				// at byte 12.
				num3 = 8;
				this.faceCount = this.GetBufferInt(num3);
				num3 += 4;
				// The bound keeps every face offset inside the bytes actually read. With 1024
				// bytes read, at most (1024 - 12) / 4 = 253 faces are accepted.
				if (this.faceCount < 1 || this.faceCount > (num2 - num3) / 4)
				{
					string str3 = "invalid ttc directory count: " + this.faceCount;
					throw new IllegalStateException(str3);
				}
				this.faceOffsets = new int[this.faceCount];
			}
			int num4 = num3;
			this.tableOffsets = new int[this.faceCount][];
			this.tableLengths = new int[this.faceCount][];
			this.tableChecksums = new int[this.faceCount][];
			this.tableTags = new string[this.faceCount][];
			this.cmapIndex = new int[this.faceCount];
			this.headIndex = new int[this.faceCount];
			this.hheaIndex = new int[this.faceCount];
			this.hmtxIndex = new int[this.faceCount];
			this.maxpIndex = new int[this.faceCount];
			this.nameIndex = new int[this.faceCount];
			this.os2Index = new int[this.faceCount];
			this.postIndex = new int[this.faceCount];
			this.cvtIndex = new int[this.faceCount];
			this.fpgmIndex = new int[this.faceCount];
			this.glyfIndex = new int[this.faceCount];
			this.locaIndex = new int[this.faceCount];
			this.prepIndex = new int[this.faceCount];
			this.kernIndex = new int[this.faceCount];
			this.cffIndex = new int[this.faceCount];
			this.dsigIndex = new int[this.faceCount];
			this.gdefIndex = new int[this.faceCount];
			this.gposIndex = new int[this.faceCount];
			this.gsubIndex = new int[this.faceCount];
			this.ltshIndex = new int[this.faceCount];
			this.gaspIndex = new int[this.faceCount];
			this.hdmxIndex = new int[this.faceCount];
			this.tableIndexes = new int[this.faceCount][];
			this.embeddingAllowed = new bool[this.faceCount];
			this.familyClasses = new string[this.faceCount];
			this.unicodeRanges = new int[this.faceCount][];
			this.familyNames = new string[this.faceCount][];
			this.fullNames = new string[this.faceCount][];
			this.familyNameIndex = new int[this.faceCount];
			this.localFamilyNameIndex = new int[this.faceCount];
			this.symbolFont = new bool[this.faceCount];
			this.symbolChecked = new bool[this.faceCount];
			// Every face gets a tableIndexes row sized to the OpenType tag list, four Unicode
			// range slots, and name indexes of -1 (no name chosen yet).
			for (int i = 0; i < this.faceCount; i++)
			{
				this.tableIndexes[i] = new int[FontSubsetWriter.OpenTypeTableTags.Length];
				this.unicodeRanges[i] = new int[4];
				this.familyNameIndex[i] = -1;
				this.localFamilyNameIndex[i] = -1;
			}
			this.cmapTables = new CmapTable[this.faceCount];
			for (int j = 0; j < this.faceCount; j++)
			{
				this.cmapTables[j] = new CmapTable();
			}
			// The core table indexes start at -1, meaning absent, so GetTableOffset and the
			// readers can tell missing tables apart. ReadTableDirectory then overwrites the ones
			// it finds.
			for (int k = 0; k < this.faceCount; k++)
			{
				this.getCmapIndex()[k] = -1;
				this.getHeadIndex()[k] = -1;
				this.getHheaIndex()[k] = -1;
				this.getHmtxIndex()[k] = -1;
				this.getMaxpIndex()[k] = -1;
				this.nameIndex[k] = -1;
				this.getOs2Index()[k] = -1;
				this.getPostIndex()[k] = -1;
				this.cvtIndex[k] = -1;
				this.fpgmIndex[k] = -1;
				this.getGlyfIndex()[k] = -1;
				this.getLocaIndex()[k] = -1;
				this.prepIndex[k] = -1;
				this.kernIndex[k] = -1;
				this.cffIndex[k] = -1;
				int num5 = 0;
				// A single font's offset table starts at byte 0. In a collection, each face's
				// offset table starts at the offset stored in the ttc header.
				if (this.isCollection)
				{
					int num6 = num4 + k * 4;
					num5 = this.GetBufferInt(num6);
					this.faceOffsets[k] = num5;
				}
				int num7 = num5;
				int num8 = this.ReadInt(num7);
				// The sfnt version must be 65536 (0x00010000) or the other value accepted here,
				// which is logged as an OTF font. Any other value aborts parsing.
				if (num8 != 65536)
				{
					if (num8 != 1330926671)
					{
						string str5 = "UNKNOWN FONT TYPE VERSION: " + num8;
						throw new IllegalStateException(str5);
					}
					LogManager.getApplicationLogger().debug("OTF Font " + this.getFontPath());
				}
				// numTables follows the 4-byte version. The 6 bytes of searchRange, entrySelector
				// and rangeShift come next, so the first table record sits 12 bytes into the
				// offset table.
				num7 += 4;
				int length_tables = this.ReadUShort(num7);
				num7 += 8;
				this.ReadTableDirectory(num7, length_tables, k);
				this.ReadNameTable(k);
				this.ReadOs2Table(k);
				// The name table of the next face must start choosing its names from scratch.
				this.ResetNamePriorities();
			}
			// Style is read only from face 0 and shared by all faces. The name lists are dropped
			// afterwards, so ReadNameTable cannot run again.
			this.ReadStyle(0);
			this.familyNameList = null;
			this.fullNameList = null;
			return true;
		}

		/// <summary>
		/// Appends each family name that does not occur as a substring of any full name. For
		/// example, family "Foo" with full name "Foo Bold" adds nothing, but family "Bar" is
		/// appended. Family indexes stay valid because only the full name list grows.
		/// </summary>
		private void MergeFamilyNames()
		{
			int num = this.familyNameList.size();
			if (num == 0)
			{
				return;
			}
			for (int i = 0; i < num; i++)
			{
				string name = this.familyNameList.elementAt(i);
				int j;
				for (j = 0; j < this.fullNameList.size(); j++)
				{
					string source = this.fullNameList.elementAt(j);
					if (source.IndexOf(name, System.StringComparison.Ordinal) != -1)
					{
						break;
					}
				}
				if (j == this.fullNameList.size())
				{
					this.AddFullName(name);
				}
			}
		}

		private void ResetNamePriorities()
		{
			this.familyNamePriority = -1;
			this.localFamilyNamePriority = -1;
		}

		/// <summary>
		/// i1 is the file offset of the first 16-byte table record, i2 the number of records and i3
		/// the face. Each record holds a tag, a checksum, an offset and a length, and a face's
		/// offsets, lengths, checksums and tags are kept in parallel arrays.
		/// </summary>
		private void ReadTableDirectory(int i1, int i2, int i3)
		{
			int[] offsets = new int[i2];
			this.tableOffsets[i3] = offsets;
			int[] lengths = new int[i2];
			this.tableLengths[i3] = lengths;
			int[] checksums = new int[i2];
			this.tableChecksums[i3] = checksums;
			string[] array2 = new string[i2];
			this.tableTags[i3] = array2;
			for (int i4 = 0; i4 < i2; i4++)
			{
				if (i4 > 0)
				{
					// Records are 16 bytes apart, so each one after the first starts 16 bytes
					// further on.
					i1 += 16;
				}
				string text = this.ReadString(i1, 4);
				array2[i4] = text;
				if (text == "cmap")
				{
					this.cmapIndex[i3] = i4;
				}
				else
				{
					if (text == "head")
					{
						this.headIndex[i3] = i4;
					}
					else
					{
						if (text == "hhea")
						{
							this.hheaIndex[i3] = i4;
						}
						else
						{
							if (text == "hmtx")
							{
								this.hmtxIndex[i3] = i4;
							}
							else
							{
								if (text == "maxp")
								{
									this.maxpIndex[i3] = i4;
								}
								else
								{
									if (text == "name")
									{
										this.nameIndex[i3] = i4;
									}
									else
									{
										if (text == "OS/2")
										{
											this.os2Index[i3] = i4;
										}
										else
										{
											if (text == "post")
											{
												this.postIndex[i3] = i4;
											}
											else
											{
												if (text == "cvt ")
												{
													this.cvtIndex[i3] = i4;
												}
												else
												{
													if (text == "fpgm")
													{
														this.fpgmIndex[i3] = i4;
													}
													else
													{
														if (text == "glyf")
														{
															this.glyfIndex[i3] = i4;
														}
														else
														{
															if (text == "loca")
															{
																this.locaIndex[i3] = i4;
															}
															else
															{
																if (text == "prep")
																{
																	this.prepIndex[i3] = i4;
																}
																else
																{
																	if (text == "kern")
																	{
																		this.kernIndex[i3] = i4;
																	}
																	else
																	{
																		if (text == "DSIG")
																		{
																			this.dsigIndex[i3] = i4;
																		}
																		else
																		{
																			if (text == "GDEF")
																			{
																				this.gdefIndex[i3] = i4;
																			}
																			else
																			{
																				if (text == "GPOS")
																				{
																					this.gposIndex[i3] = i4;
																				}
																				else
																				{
																					if (text == "GSUB")
																					{
																						this.gsubIndex[i3] = i4;
																					}
																					else
																					{
																						if (text == "LTSH")
																						{
																							this.ltshIndex[i3] = i4;
																						}
																						else
																						{
																							if (text == "gasp")
																							{
																								this.gaspIndex[i3] = i4;
																							}
																							else
																							{
																								if (text == "hdmx")
																								{
																									this.hdmxIndex[i3] = i4;
																								}
																								else
																								{
																									if (text == "CFF ")
																									{
																										this.cffIndex[i3] = i4;
																										this.setType1(true);
																									}
																								}
																							}
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
				// The checksum, offset and length follow the 4-byte tag at +4, +8 and +12. ReadInt
				// seeks to an absolute position, so the tag read does not need to advance the
				// pointer.
				checksums[i4] = this.ReadInt(i1 + 4);
				int num = this.ReadInt(i1 + 8);
				offsets[i4] = num;
				if (num < 0)
				{
					string str = "Offset of table is negative: " + text;
					throw new UnsupportedOperationException(str);
				}
				lengths[i4] = this.ReadInt(i1 + 12);
			}
			// CFF fonts list their tables in a different order from glyf-based fonts. That order
			// is how tableIndexes lines up with FontSubsetWriter.OpenTypeTableTags.
			if (this.type1)
			{
				this.tableIndexes[i3][0] = this.cffIndex[i3];
				this.tableIndexes[i3][1] = this.cmapIndex[i3];
				this.tableIndexes[i3][2] = this.headIndex[i3];
				this.tableIndexes[i3][3] = this.hheaIndex[i3];
				this.tableIndexes[i3][4] = this.hmtxIndex[i3];
				this.tableIndexes[i3][5] = this.maxpIndex[i3];
				this.tableIndexes[i3][6] = this.nameIndex[i3];
				this.tableIndexes[i3][7] = this.postIndex[i3];
				this.tableIndexes[i3][8] = this.os2Index[i3];
				return;
			}
			this.tableIndexes[i3][0] = this.cmapIndex[i3];
			this.tableIndexes[i3][1] = this.cvtIndex[i3];
			this.tableIndexes[i3][2] = this.fpgmIndex[i3];
			this.tableIndexes[i3][3] = this.glyfIndex[i3];
			this.tableIndexes[i3][4] = this.headIndex[i3];
			this.tableIndexes[i3][5] = this.hheaIndex[i3];
			this.tableIndexes[i3][6] = this.hmtxIndex[i3];
			this.tableIndexes[i3][7] = this.locaIndex[i3];
			this.tableIndexes[i3][8] = this.maxpIndex[i3];
			this.tableIndexes[i3][9] = this.prepIndex[i3];
			this.tableIndexes[i3][10] = this.nameIndex[i3];
			this.tableIndexes[i3][11] = this.postIndex[i3];
			this.tableIndexes[i3][12] = this.os2Index[i3];
		}

		/// <summary>
		/// Turns the reader's face list into an array. Any exception is logged and gives null, like
		/// a reader that built no face list.
		/// </summary>
		private static TrueTypeFontSource[] LoadFaces(string str, bool b)
		{
			try
			{
				TrueTypeFontReader reader = new TrueTypeFontReader(str, false);
				if (reader.faces == null)
				{
					return null;
				}
				TrueTypeFontSource[] array = new TrueTypeFontSource[reader.faces.size()];
				return (TrueTypeFontSource[])reader.faces.toArray(array);
			}
			catch (System.Exception exception)
			{
				LogManager.getLogger("Reporting").error(exception);
				return null;
			}
		}

		/// <summary>
		/// Reads i2 bytes at absolute offset i1. ISO-8859-1 turns each byte into exactly one char,
		/// so 4-byte table tags compare directly with literals such as "OS/2". Any failure,
		/// including a short read, becomes a RuntimeException.
		/// </summary>
		private string ReadString(int i1, int i2)
		{
			byte[] array = new byte[i2];
			string result;
			try
			{
				this.file.seek(i1);
				int num = this.file.read(array, 0, i2);
				if (num < i2)
				{
					string str = "unexpected end of font file";
					throw new RuntimeException(str);
				}
				result = System.Text.Encoding.GetEncoding("ISO-8859-1").GetString(array);
			}
			catch (System.Exception exception)
			{
				string str2 = "can't read string: " + exception.Message;
				throw new RuntimeException(str2);
			}
			return result;
		}

		/// <summary>
		/// i2 is a length in bytes, and each character is read as a big-endian 2-byte char. An odd
		/// trailing byte is dropped: a length of 7 yields 3 characters.
		/// </summary>
		private string ReadUnicodeString(int i1, int i2)
		{
			StringBuilder stringBuilder = new StringBuilder();
			int num = i2 / 2;
			for (int i3 = 0; i3 < num; i3++)
			{
				stringBuilder.append(this.ReadChar(i1));
				i1 += 2;
			}
			return stringBuilder.toString();
		}

		/// <summary>
		/// Ranks name records by platform and encoding: Windows Unicode (3/1) scores 8, Windows
		/// symbol (3/0) 6, Unicode or Macintosh platforms 4, and anything else 0.
		/// </summary>
		private int GetPlatformPriority(int i1, int i2)
		{
			int result = 0;
			if (i1 == 3)
			{
				if (i2 == 0)
				{
					result = 6;
					return result;
				}
				if (i2 == 1)
				{
					result = 8;
					return result;
				}
			}
			if (i1 == 0 || i1 == 1)
			{
				result = 4;
			}
			return result;
		}

		private void AddFullName(string str)
		{
			this.fullNameList.addElement(str);
		}

		/// <summary>
		/// Throws if the face has no OS/2 table, which makes the constructor log the failure and
		/// leaves faces null. Otherwise it reads the embedding permission, the family
		/// classification, the Unicode ranges and the fixed-pitch flag in separate try blocks, so
		/// one failed read does not stop the others.
		/// </summary>
		private FontClassifier ReadOs2Table(int i)
		{
			FontClassifier result = new FontClassifier();
			int num = this.os2Index[i];
			int num2;
			if (num == -1 || (num2 = this.getTableOffsets()[i][num]) == -1)
			{
				string str = "Table OS/2 not found";
				throw new RuntimeException(str);
			}
			this.embeddingAllowed[i] = false;
			try
			{
				// fsType sits at OS/2 offset 8. Embedding is refused only when it equals 2, and
				// also when the read fails because the flag starts out false.
				this.file.seek(num2 + 8);
				int num3 = this.file.readShort();
				if (num3 != 2)
				{
					this.embeddingAllowed[i] = true;
				}
			}
			catch (System.Exception ex)
			{
				LogManager.getApplicationLogger().info("can not resolve permission for embedding:");
				LogManager.getApplicationLogger().error(ex);
			}
			int num4 = -1;
			int num5 = -1;
			int num6 = -1;
			int num7 = 0;
			int num8 = 0;
			try
			{
				// Reads sFamilyClass at offset 30, then the PANOSE bytes at 32 to 35, keeping the
				// second and fourth. It skips the remaining 6 PANOSE bytes to reach the four
				// ulUnicodeRange words at offset 42.
				this.file.seek(num2 + 30);
				num4 = this.file.readShort();
				this.file.read();
				num5 = this.file.read();
				this.file.read();
				num6 = this.file.read();
				this.file.skipBytes(6);
				this.unicodeRanges[i][0] = this.file.readInt();
				this.unicodeRanges[i][1] = this.file.readInt();
				this.unicodeRanges[i][2] = this.file.readInt();
				this.unicodeRanges[i][3] = this.file.readInt();
			}
			catch (System.Exception ex)
			{
				LogManager.getApplicationLogger().info("can not read unicode intervals");
				LogManager.getApplicationLogger().error(ex);
			}
			try
			{
				int num10 = this.postIndex[i];
				int num11;
				if (num10 == -1 || (num11 = this.getTableOffsets()[i][num10]) == -1)
				{
					LogManager.getApplicationLogger().error("Table POST not found");
				}
				else
				{
					// The post table's isFixedPitch field is at offset 12, and any nonzero value
					// counts as fixed pitch. num7 records that the post table was actually read.
					this.file.seek(num11 + 12);
					num8 = ((this.file.readInt() == 0) ? 0 : 1);
					num7 = 1;
				}
			}
			catch (System.Exception ex)
			{
				LogManager.getApplicationLogger().info("can not read post table");
				LogManager.getApplicationLogger().error(ex);
			}
			this.familyClasses[i] = FontClassifier.ClassifyFamily(num4, num5, num6, num7 != 0, num8 != 0);
			// Called here so the symbol check runs while the file is open. Later calls, such as
			// the one in CreateFaces, return the cached result.
			this.IsSymbolFont(i);
			return result;
		}

		private void ReadNameTable(int i)
		{
			// Name table layout: format at +0, record count at +2, string storage offset at +4,
			// then 12-byte records. The records are platform, encoding, language and name ID,
			// followed by length and offset.
			int num = (this.nameIndex[i] == -1) ? -1 : this.getTableOffsets()[i][this.nameIndex[i]];
			if (num == -1)
			{
				LogManager.getApplicationLogger().info("Table name not found");
				return;
			}
			this.ResetNameLists(0);
			try
			{
				this.file.seek(num + 2);
				int num6 = this.file.readUnsignedShort();
				int num5 = this.file.readUnsignedShort();
				// A record count outside 1 to 1000 is treated as corrupt. The face then gets a
				// single empty family name and full name instead of parsed ones.
				if (num6 < 1 || num6 > 1000)
				{
					LogManager.getApplicationLogger().error("invalid names number " + num6 + " in font " + i);
					this.familyNames[i] = new string[1];
					this.familyNames[i][0] = "";
					this.fullNames[i] = new string[1];
					this.fullNames[i][0] = "";
					return;
				}
				for (int j = 0; j < num6; j++)
				{
					int i2 = this.file.readUnsignedShort();
					int i3 = this.file.readUnsignedShort();
					int i4 = this.file.readUnsignedShort();
					int num8 = this.file.readUnsignedShort();
					switch (num8)
					{
					case 1:
					case 2:
					case 4:
					case 6:
						break;
					default:
						// Unused name IDs skip their 4 bytes of length and offset to stay aligned
						// on the next 12-byte record.
						this.SkipBytes(4);
						continue;
					}
					int num9 = this.file.readUnsignedShort();
					int num10 = this.file.readUnsignedShort();
					long filePointer = this.file.getFilePointer();
					// The string offset is relative to the storage area, which itself is relative
					// to the name table start.
					int i5 = num + num5 + num10;
					string text;
					// Unicode, Windows and platform 2 encoding 1 names are read as UTF-16. All
					// other platforms are read byte-per-character.
					if (i2 == 0 || i2 == 3 || (i2 == 2 && i3 == 1))
					{
						text = this.ReadUnicodeString(i5, num9);
					}
					else
					{
						text = this.ReadString(i5, num9);
					}
					this.AddName(i2, i3, i4, num8, text, i);
					// The string read moved the file pointer, so it returns to the next name
					// record.
					this.file.seek(filePointer);
				}
			}
			catch (System.Exception ex)
			{
				LogManager.getApplicationLogger().error("by reading font names:");
				LogManager.getApplicationLogger().error(ex);
			}
			// After merging, both lists are copied into this face's rows and cleared for the next
			// face.
			this.MergeFamilyNames();
			this.familyNames[i] = this.familyNameList.toArray();
			this.fullNames[i] = this.fullNameList.toArray();
			this.ResetNameLists(0);
		}

		internal virtual void setFontPath(string fontPath)
		{
			this.fontPath = fontPath;
		}

		private void setType1(bool isType1)
		{
			int num = isType1 ? 1 : 0;
			this.type1 = (num != 0);
		}

		private void ResetNameLists(int i)
		{
			this.familyNameList.setSize(i);
			this.fullNameList.setSize(i);
		}

		private int ReadInt(int i)
		{
			try
			{
				this.file.seek(i);
				return this.file.readInt();
			}
			catch (System.Exception exception)
			{
				LogManager.getApplicationLogger().error(exception);
				throw new RuntimeException();
			}
		}

		private int ReadUShort(int i)
		{
			try
			{
				this.file.seek(i);
				return this.file.readUnsignedShort();
			}
			catch (System.Exception exception)
			{
				LogManager.getApplicationLogger().error(exception);
				throw new RuntimeException();
			}
		}

		private char ReadChar(int i)
		{
			try
			{
				this.file.seek(i);
				return this.file.readChar();
			}
			catch (System.Exception exception)
			{
				LogManager.getApplicationLogger().error(exception);
				throw new RuntimeException();
			}
		}

		/// <summary>
		/// Combines four bytes of the header buffer into a big-endian int. For example, bytes 00 00
		/// 00 02 give 2.
		/// </summary>
		private int GetBufferInt(int i)
		{
			int b = this.buffer[i];
			int num = this.buffer[i + 1];
			int num2 = this.buffer[i + 2];
			int num3 = this.buffer[i + 3];
			return b << 24 | num << 16 | num2 << 8 | num3;
		}

		/// <summary>
		/// Seeks to OS/2 offset 2 and skips 60 bytes to reach fsSelection at offset 62. Bit 0 means
		/// italic, bit 5 bold and bit 6 regular. A REGULAR bit combined with bold or italic is
		/// treated as inconsistent and yields plain style.
		/// </summary>
		private void ReadStyle(int i)
		{
			int num = this.getTableOffsets()[i][this.getOs2Index()[i]];
			if (num == -1)
			{
				LogManager.getApplicationLogger().info("Table OS_2 not found");
				return;
			}
			try
			{
				this.file.seek(num + 2);
				this.SkipBytes(60);
				int num2 = this.file.readUnsignedShort();
				int num3 = ((num2 & 1) > 0) ? 1 : 0;
				int num4 = ((num2 & 32) > 0) ? 1 : 0;
				int i2 = ((num2 & 64) > 0) ? 1 : 0;
				if (i2 != 0 && (num3 != 0 || num4 != 0))
				{
					LogManager.getApplicationLogger().warn("font  is bad defined");
					num4 = 0;
					num3 = 0;
				}
				if (num4 != 0)
				{
					this.style |= 1;
				}
				if (num3 != 0)
				{
					this.style |= 2;
				}
			}
			catch (IOException)
			{
				LogManager.getApplicationLogger().error("can not read font style");
			}
		}

		/// <summary>
		/// Computes and caches whether face i has a symbol cmap. TrueTypeFace.HasSymbolCmap is
		/// consulted only for cmap flag sets 5, 6 and 7, which all include the symbol code page
		/// bit. Errors are logged, and the face is then treated as non-symbol.
		/// </summary>
		private bool IsSymbolFont(int i)
		{
			if (this.symbolChecked[i])
			{
				return this.symbolFont[i];
			}
			this.symbolChecked[i] = true;
			int num = 0;
			try
			{
				switch (this.GetCmapFlags(i))
				{
				case 5:
					num = (TrueTypeFace.HasSymbolCmap(this, i, this.file) ? 1 : 0);
					break;
				case 6:
				case 7:
					num = (TrueTypeFace.HasSymbolCmap(this, i, this.file) ? 1 : 0);
					break;
				}
			}
			catch (System.Exception exception)
			{
				string str = "font reading: " + exception.Message;
				LogManager.getApplicationLogger().error(str);
			}
			this.symbolFont[i] = (num != 0);
			return num != 0;
		}

		protected override void finalize()
		{
			if (this.deleteOnFinalize)
			{
				ShutdownManager.delete(this.fontPath);
			}
		}

		internal virtual string[][] getAllNames()
		{
			return this.familyNames;
		}

		internal virtual int[][] getTableIndexes()
		{
			return this.tableIndexes;
		}

		public virtual string getPostScriptName()
		{
			return this.postScriptName;
		}

		public virtual bool isProblematicFont()
		{
			return this.isProblematic;
		}

		/// <summary>
		/// Runs once per process, so localeLcids reflects the default locale at class load time.
		/// </summary>
		static TrueTypeFontReader()
		{
			TrueTypeFontReader.ttcTag = FontMapper.getBytes("ttcf");
			Locale @default = Locale.getDefault();
			TrueTypeFontReader.localeLcids = LocaleEntry.GetLcidsForLocale(@default);
		}
	}
}
