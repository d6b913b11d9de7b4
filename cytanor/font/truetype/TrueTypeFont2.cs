/*
 * Wraps one face of a TrueType font file, taken from a shared reader, and exposes its names,
 * metrics, widths and table offsets through IFont. The constructor computes the metrics once. It
 * scales the windows metrics to a 1000-unit em, falls back to the typo and then the ascender
 * metrics, and then scales the bounding box. After optional PostScript generation it fills the
 * fallback metrics from the ascent and descent already computed. Most lookups forward to the face
 * or the reader, and table offsets come from the reader row chosen by tableIndex. ResolveFontName
 * caches a name built from FontName, the reader's first family name and a static separator
 * character.
 */
using System;
namespace cytanor.font.truetype;

[global::System.Serializable]
[global::IKVM.Attributes.SourceFile("SourceFile")]
[global::IKVM.Attributes.Implements(new string[]
{
	"IFont",
	"java.io.Serializable"
})]
public class TrueTypeFont2 : global::java.lang.Object, IFont, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
{
	// The reader holds arrays covering every face it loaded; this object reads only its own row
	// through tableIndex, and GetFontData returns the reader itself.
	private readonly TrueTypeFontReader reader;

	internal int tableIndex;

	// Supplies raw font-unit values and the character lookups that most getters here forward to
	// directly.
	private readonly TrueTypeFace face;

	internal bool embeddedFlag;

	internal bool subset;

	// ascent, xHeight, descent and leading are in thousandths of an em, set only by
	// ComputeMetrics; e.g. 1854 units in a 2048-unit em becomes 905 after integer truncation.
	private int ascent;

	private int xHeight;

	private int descent;

	private int leading;

	internal int defaultSize;

	// The four bbox fields use the same 1000-unit scale and are filled at the end of
	// ComputeMetrics whichever metrics path ran.
	internal int bboxXMin;

	internal int bboxYMin;

	internal int bboxXMax;

	internal int bboxYMax;

	// Public and mutable, but ResolveFontName reads it only on its first call.
	public string FontName;

	// Null until the first ResolveFontName call, then reused by every later call.
	private string resolvedName;

	public string[] Aliases;

	private readonly int style;

	// The three fallback fields stay 0 unless ComputeFallbackMetrics finds the face's ascender,
	// descender and line gap all zero.
	private int fallbackAscent;

	private int fallbackDescent;

	private int fallbackUnderline;

	static TrueTypeFont2()
	{
		// Shared by all instances; BuildFontName puts this character between the family name and
		// the rest of the font name.
		TrueTypeFont2.nameSeparator = ',';
	}

	[global::IKVM.Attributes.LineNumberTable(104)]
	public int getStyle()
	{
		return this.style;
	}

	[global::IKVM.Attributes.LineNumberTable(799)]
	public virtual TrueTypeFontReader GetFontData()
	{
		return this.reader;
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[global::IKVM.Attributes.LineNumberTable(815)]
	public virtual string GetFileName()
	{
		// The call takes no face index, so the result does not depend on tableIndex.
		return this.reader.getPostScriptName();
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[global::IKVM.Attributes.LineNumberTable(new byte[]
	{
		158, 215, 162, 105, 109, 109, 104, 114, 100, 200
	})]
	public virtual string ResolveFontName()
	{
		// Computed once and cached; later calls return the same string even if FontName changes
		// afterwards.
		if (this.resolvedName == null)
		{
			this.resolvedName = this.FontName;
			string[][] names = this.reader.getAllNames();
			// Only the first entry of the first name row is used as the family name. If
			// BuildFontName returns null, the raw FontName is kept.
			if (names != null && names.Length != 0)
			{
				// E.g. FontName "Arial Bold" with family "Arial" gives "Arial,Bold"; a FontName
				// that does not start with the family gives null.
				string built = TrueTypeFont2.BuildFontName(this.FontName, names[0][0]);
				if ((object)built != null)
				{
					this.resolvedName = built;
				}
			}
		}
		return this.resolvedName;
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[global::IKVM.Attributes.LineNumberTable(588)]
	public virtual char GetChar(int i)
	{
		return this.face.MapCharacter(i);
	}

	[global::IKVM.Attributes.LineNumberTable(231)]
	public virtual int GetBoundsWidth()
	{
		// Returns xHeight, which is nonzero only when the typo path in ComputeMetrics ran.
		return this.xHeight;
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[global::IKVM.Attributes.LineNumberTable(605)]
	internal virtual int GetGlyphCount()
	{
		return this.face.GetFontFlags();
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[global::IKVM.Attributes.LineNumberTable(630)]
	public virtual bool HasTableData()
	{
		// Asks the reader for the face at tableIndex instead of using the stored face field.
		return this.reader.getFace(this.tableIndex).IsEmbedded();
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[global::IKVM.Attributes.LineNumberTable(572)]
	internal virtual int GetMappedCount()
	{
		return this.face.GetStyleFlags();
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[global::IKVM.Attributes.LineNumberTable(new byte[]
	{
		159, 92, 162, 109
	})]
	internal virtual int GetWidthCount()
	{
		int[] advances = this.face.GetAdvances();
		// A missing advances array counts as zero entries instead of throwing.
		return (advances != null) ? advances.Length : 0;
	}

	[global::IKVM.Attributes.LineNumberTable(241)]
	public virtual int GetLeading()
	{
		return this.leading;
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[global::IKVM.Attributes.LineNumberTable(791)]
	public virtual string GetFullName()
	{
		return this.face.GetFileName();
	}

	[global::IKVM.Attributes.LineNumberTable(226)]
	public virtual int getAscent()
	{
		return this.ascent;
	}

	[global::IKVM.Attributes.LineNumberTable(236)]
	public virtual int getDescent()
	{
		return this.descent;
	}

	[global::IKVM.Attributes.LineNumberTable(120)]
	public virtual bool isEmbedded()
	{
		return this.embeddedFlag;
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[global::IKVM.Attributes.LineNumberTable(new byte[]
	{
		158, 249, 97, 67
	})]
	internal virtual int GetGlyphIndex(char ch)
	{
		int code = ch;
		return this.face.GetAdvanceWidth(code);
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[global::IKVM.Attributes.LineNumberTable(new byte[]
	{
		159, 95, 162, 109, 102, 135
	})]
	internal virtual int GetWidthAt(int i)
	{
		int[] advances = this.face.GetAdvances();
		// Indexes past the end are clamped to the last advance, so trailing glyphs reuse the final
		// width. An empty array still throws, and so does a negative index.
		if (i >= advances.Length)
		{
			// E.g. with 3 advances and i = 7, index 2 is read.
			i = advances.Length - 1;
		}
		return advances[i];
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[global::IKVM.Attributes.LineNumberTable(579)]
	internal virtual int GetGlyphFormat()
	{
		return this.face.GetGlyphCount();
	}

	[global::IKVM.Attributes.LineNumberTable(807)]
	public virtual int GetTableIndex()
	{
		return this.tableIndex;
	}

	[global::IKVM.Attributes.LineNumberTable(726)]
	public virtual bool IsSubset()
	{
		return this.subset;
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[global::IKVM.Attributes.LineNumberTable(new byte[]
	{
		159, 89, 98, 120, 159, 28, 118
	})]
	internal virtual int GetTableEntry(int i)
	{
		// An offset of -1 marks a table that is absent from this face; it throws instead of
		// returning -1.
		if (this.reader.getTableOffsets()[this.tableIndex][i] == -1)
		{
			// E.g. tableIndex 0 and i 5 give the message "Table not found 0 : 5".
			string message = new global::java.lang.StringBuilder().append((object)"Table not found ").append(this.tableIndex).append((object)" : ").append(i).toString();
			throw new global::java.lang.RuntimeException(message);
		}
		// Reads the same entry that passed the -1 check, so any other value, including 0, is
		// returned as is.
		return this.reader.getTableOffsets()[this.tableIndex][i];
	}

	[global::IKVM.Attributes.LineNumberTable(246)]
	public virtual int GetBboxXMin()
	{
		return this.bboxXMin;
	}

	[global::IKVM.Attributes.LineNumberTable(251)]
	public virtual int GetBboxYMin()
	{
		return this.bboxYMin;
	}

	[global::IKVM.Attributes.LineNumberTable(256)]
	public virtual int GetBboxXMax()
	{
		return this.bboxXMax;
	}

	[global::IKVM.Attributes.LineNumberTable(261)]
	public virtual int GetBboxYMax()
	{
		return this.bboxYMax;
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[global::IKVM.Attributes.LineNumberTable(new byte[]
	{
		159, 74, 161, 67, 107, 139, 100, 105, 108, 159, 
		32, 227, 56, 234, 75
	})]
	internal static bool MatchTag(byte[] data, int offset, byte[] tag, bool log)
	{
		// Only a nonzero flag takes the logging branch below.
		int logFlag = log ? 1 : 0;
		// An empty tag matches at any offset and returns true. A tag that runs past the end of
		// data throws IndexOutOfRangeException at the first read beyond it.
		for (int index = 0; index < tag.Length; index++)
		{
			if (data[index + offset] != tag[index])
			{
				if (logFlag != 0)
				{
					// Copies exactly tag.Length bytes from offset, so the log shows the bytes
					// found beside the expected tag.
					byte[] found = new byte[tag.Length];
					global::IKVM.Runtime.ByteCodeHelper.arraycopy_primitive_1(data, offset, found, 0, tag.Length);
					global::cytanor.logging.LogManager.getApplicationLogger().info(new global::java.lang.StringBuilder().append((object)"tag ").append(global::java.lang.String.newhelper(tag)).append((object)" : ").append(global::java.lang.String.newhelper(found)).toString());
				}
				// Stops at the first byte that differs; bytes after it are not compared.
				return false;
			}
		}
		return true;
	}

	[global::IKVM.Attributes.LineNumberTable(664)]
	internal virtual int GetFallbackAscent()
	{
		return this.fallbackAscent;
	}

	[global::IKVM.Attributes.LineNumberTable(672)]
	internal virtual int GetFallbackDescent()
	{
		return this.fallbackDescent;
	}

	[global::IKVM.Attributes.LineNumberTable(680)]
	internal virtual int GetFallbackUnderline()
	{
		return this.fallbackUnderline;
	}

	[global::IKVM.Attributes.LineNumberTable(718)]
	internal virtual bool HasFallbackMetrics()
	{
		// Zero in all three fields means ComputeFallbackMetrics did not fill them in.
		return (this.fallbackAscent != 0 || this.fallbackDescent != 0 || this.fallbackUnderline != 0) ? true : false;
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[global::IKVM.Attributes.Throws(new string[]
	{
		"java.io.IOException"
	})]
	[global::IKVM.Attributes.LineNumberTable(new byte[]
	{
		159, 110, 130, 109, 187
	})]
	private void GeneratePostScript(IFontResource resource)
	{
		// The converter is created only for its constructor's side effects, and the result is not
		// kept. IOException from here is caught and logged by the constructor.
		CmapTable2 charMap = this.face.GetCharMap();
		// Runs before Aliases is assigned in the constructor, so Aliases is still null while the
		// converter uses this object.
		PsFontConverter converter = new PsFontConverter(this, this.reader.getFontPath(), this.FontName, charMap, resource);
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[global::IKVM.Attributes.LineNumberTable(new byte[]
	{
		159, 107, 98, 173, 109, 109, 141, 120, 153, 152, 
		108, 110, 110, 110, 142, 121, 121, 121, 121, 108, 
		110, 110, 142, 121, 121, 217, 110, 110, 110, 142, 
		121, 121, 121, 121
	})]
	private void ComputeMetrics()
	{
		int unitsPerEm = this.face.GetUnitsPerEm();
		int winAscent = this.face.GetWinAscent();
		int winDescent = this.face.GetWinDescent();
		int lineGap = this.face.GetLineGap();
		// Integer division truncates toward zero: winAscent 1854 with 2048 units per em gives 905.
		// The -1 branch gives the same value that dividing by -1 would, and a unitsPerEm of 0
		// still divides and throws.
		this.ascent = ((unitsPerEm != -1) ? (winAscent * 1000 / unitsPerEm) : (-winAscent * 1000));
		// The windows descent is negated here so that descent ends up below the baseline, unlike
		// the typo and ascender descents below, which keep their stored sign.
		this.descent = ((unitsPerEm != -1) ? (-winDescent * 1000 / unitsPerEm) : (winDescent * 1000));
		// E.g. a lineGap of 67 at 2048 units per em gives 32.
		this.leading = ((unitsPerEm != -1) ? (lineGap * 1000 / unitsPerEm) : (-lineGap * 1000));
		// A zero ascent means the windows metrics are missing, so the typo metrics are used
		// instead. xHeight is set only on this path and stays 0 otherwise.
		if (this.ascent == 0)
		{
			// The typo values keep their stored sign, so a negative typoDescender yields a
			// negative descent with no extra negation.
			int typoAscender = this.face.GetTypoAscender();
			int typoXHeight = this.face.GetXHeight();
			int typoDescender = this.face.GetTypoDescender();
			int typoLineGap = this.face.GetTypoLineGap();
			this.ascent = ((unitsPerEm != -1) ? (typoAscender * 1000 / unitsPerEm) : (-typoAscender * 1000));
			this.xHeight = ((unitsPerEm != -1) ? (typoXHeight * 1000 / unitsPerEm) : (-typoXHeight * 1000));
			this.descent = ((unitsPerEm != -1) ? (typoDescender * 1000 / unitsPerEm) : (-typoDescender * 1000));
			this.leading = ((unitsPerEm != -1) ? (typoLineGap * 1000 / unitsPerEm) : (-typoLineGap * 1000));
			// Third fallback. xHeight keeps its typo value and is not replaced here.
			if (this.ascent == 0)
			{
				int ascender = this.face.GetAscender();
				// Reads the same GetLineGap value as the first pass, so leading returns to its
				// first-pass value.
				int headLineGap = this.face.GetLineGap();
				int descender = this.face.GetDescender();
				this.ascent = ((unitsPerEm != -1) ? (ascender * 1000 / unitsPerEm) : (-ascender * 1000));
				this.leading = ((unitsPerEm != -1) ? (headLineGap * 1000 / unitsPerEm) : (-headLineGap * 1000));
				// If this path also yields 0, ascent stays 0 and no further source is tried.
				this.descent = ((unitsPerEm != -1) ? (descender * 1000 / unitsPerEm) : (-descender * 1000));
			}
		}
		// E.g. yMin -434 at 2048 units per em gives -211, since truncation rounds toward zero.
		int xMin = this.face.GetXMin();
		int yMin = this.face.GetYMin();
		int xMax = this.face.GetXMax();
		int yMax = this.face.GetYMax();
		this.bboxXMin = ((unitsPerEm != -1) ? (xMin * 1000 / unitsPerEm) : (-xMin * 1000));
		this.bboxYMin = ((unitsPerEm != -1) ? (yMin * 1000 / unitsPerEm) : (-yMin * 1000));
		this.bboxXMax = ((unitsPerEm != -1) ? (xMax * 1000 / unitsPerEm) : (-xMax * 1000));
		this.bboxYMax = ((unitsPerEm != -1) ? (yMax * 1000 / unitsPerEm) : (-yMax * 1000));
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[global::IKVM.Attributes.LineNumberTable(new byte[]
	{
		158, 223, 130, 116, 110, 136, 109, 110, 180
	})]
	private void ComputeFallbackMetrics()
	{
		// Fills in fallback metrics only when all three of ascender, descender and lineGap are
		// zero. The underline is the unscaled typo line gap divided by 5, e.g. 200 gives 40.
		if (this.face.GetAscender() == 0 && this.face.GetDescender() == 0 && this.face.GetLineGap() == 0)
		{
			this.fallbackAscent = this.ascent;
			// descent is negative for a font measured through the windows path, so negating it
			// here stores a positive depth.
			this.fallbackDescent = -this.descent;
			// Integer division: a typo line gap of 203 gives 40.
			this.fallbackUnderline = this.face.GetTypoLineGap() / 5;
		}
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[global::IKVM.Attributes.LineNumberTable(new byte[]
	{
		158, 209, 130, 99, 104, 136, 109, 103, 105, 107, 
		106, 234, 61, 233, 70, 101, 164, 120, 109, 167, 
		145, 136
	})]
	internal static string BuildFontName(string fontName, string familyName)
	{
		string result = null;
		int fontNameLength = global::java.lang.String.instancehelper_length(fontName);
		int familyLength = global::java.lang.String.instancehelper_length(familyName);
		// A null result makes ResolveFontName keep FontName, e.g. "Helvetica" against family
		// "Arial".
		if (global::java.lang.String.instancehelper_startsWith(fontName, familyName))
		{
			global::java.lang.StringBuffer builder = new global::java.lang.StringBuffer();
			for (int index = 0; index < familyLength; index++)
			{
				int ch = global::java.lang.String.instancehelper_charAt(familyName, index);
				// Whitespace is dropped from the family part only; e.g. "Times New Roman Bold"
				// with family "Times New Roman" becomes "TimesNewRoman,Bold".
				if (!global::java.lang.Character.isWhitespace((char)ch))
				{
					builder.append((char)ch);
				}
			}
			// Equal lengths mean the name is exactly the family, so the result is the family with
			// its whitespace removed.
			if (familyLength < fontNameLength)
			{
				int start = familyLength;
				// A separator of 65535 turns separator insertion off. Otherwise one space right
				// after the family is replaced by the separator.
				if (TrueTypeFont2.nameSeparator != 65535 && global::java.lang.String.instancehelper_charAt(fontName, familyLength) == ' ')
				{
					builder.append(TrueTypeFont2.nameSeparator);
					start++;
				}
				// Without a space after the family, the rest is appended directly; e.g.
				// "Arial-Bold" with family "Arial" stays "Arial-Bold".
				builder.append(global::java.lang.String.instancehelper_substring(fontName, start, fontNameLength));
			}
			result = builder.toString();
		}
		return result;
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[global::IKVM.Attributes.LineNumberTable(614)]
	public virtual int GetGlyphWidth(int i)
	{
		// Passes the int straight to the face, so GetCharWidth and this method return the same
		// width for the same code.
		return this.face.GetCharWidth(i);
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[global::IKVM.Attributes.LineNumberTable(new byte[]
	{
		159, 122, 130, 233, 38, 233, 91, 104, 104, 104, 
		109, 103, 133, 187, 3, 98, 191, 11, 103, 105
	})]
	internal TrueTypeFont2(TrueTypeFontReader reader, TrueTypeFace face, int tableIndex, int style, IFontResource resource, string[] aliases)
	{
		this.defaultSize = 80;
		this.reader = reader;
		// The index selects this font's row in the reader's per-font table arrays, such as the
		// offsets and lengths the PostScript output below and subsetting read.
		this.tableIndex = tableIndex;
		this.face = face;
		this.style = style;
		// FontName must be set before GeneratePostScript, which passes it to the converter.
		this.FontName = face.GetFaceName();
		// Metrics must be computed before ComputeFallbackMetrics, which copies ascent and descent.
		this.ComputeMetrics();
		if (resource != null)
		{
			try
			{
				// A failure here is only logged, so the font is still built without the PostScript
				// output.
				this.GeneratePostScript(resource);
			}
			catch (global::System.Exception exception)
			{
				// The exception is mapped into a Java throwable so getMessage can be called. A
				// null message is appended as the text "null".
				global::System.Exception mapped = global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(exception, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				global::cytanor.logging.LogManager.getApplicationLogger().error(new global::java.lang.StringBuilder().append((object)"can't generate postscript ").append(global::java.lang.Throwable.instancehelper_getMessage(mapped)).toString());
			}
		}
		// Runs whether or not PostScript generation succeeded, and reads the ascent and descent
		// set by ComputeMetrics.
		this.ComputeFallbackMetrics();
		// Stores the same array reference the caller passed in.
		this.Aliases = aliases;
	}

	[global::IKVM.Attributes.LineNumberTable(new byte[]
	{
		159, 115, 98, 104, 136
	})]
	internal virtual void MarkEmbedded()
	{
		// Embedding always marks the font as a subset too.
		this.embeddedFlag = true;
		this.subset = true;
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[global::IKVM.Attributes.LineNumberTable(new byte[]
	{
		158, 243, 129, 67
	})]
	public virtual int GetCharWidth(char ch)
	{
		// The char widens to its UTF-16 code unit, e.g. 'A' becomes 65.
		int code = ch;
		return this.GetGlyphWidth(code);
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[global::IKVM.Attributes.LineNumberTable(new byte[]
	{
		158, 239, 161, 67
	})]
	public virtual bool canDisplay(char ch)
	{
		int code = ch;
		// The round trip through int and back to char leaves the value unchanged.
		return this.face.canDisplay((char)code);
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[global::IKVM.Attributes.LineNumberTable(831)]
	public virtual double GetScaleFactor()
	{
		// Returns the face's italic angle, widened to double.
		return this.face.GetItalicAngle();
	}

	[global::IKVM.Attributes.HideFromJava]
	[global::System.Security.SecurityCritical]
	protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
	{
		// Field writing is handed to the IKVM serialization helper.
		global::ikvm.@internal.Serialization.writeObject(this, info);
	}

	[global::IKVM.Attributes.HideFromJava]
	protected TrueTypeFont2(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
	{
		// Fields are restored from the stream only. The other constructor's setup, including
		// ComputeMetrics and GeneratePostScript, does not run here.
		global::ikvm.@internal.Serialization.readObject(this, info);
	}

	void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
	{
		// The explicit interface method forwards to the protected virtual one, so a subclass
		// override also handles ISerializable calls.
		this.GetObjectData(info, context);
	}

	// Set to ',' by the static constructor; BuildFontName treats 65535 as turning insertion off.
	private static char nameSeparator;
}
