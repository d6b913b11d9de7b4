/*
 * Holds one font face's encoding, per-glyph width table, style and line metrics, and keeps one
 * shared face per family and style pair in a static table that GetFont fills lazily. A face is
 * built with its encoding, widths and style, and its metrics are filled in afterwards by
 * SetMetrics. The getters then return those values. GetCharWidth turns a character code into a
 * width through the encoding and the widths table.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.logging;
using IKVM.Attributes;

namespace cytanor.font.cepack
{
	[SourceFile("SourceFile")]
	public class FontFace : java.lang.Object
	{
		/// <summary>
		/// Cache indexed as [family][fontStyle], sized 3 by 4 in the static constructor; slots
		/// start null and GetFont fills each one on first request.
		/// </summary>
		private static FontFace[][] instances;

		private FontEncodingData encoding;

		/// <summary>
		/// Indexed by the value encoding.e returns, not by the character code itself.
		/// </summary>
		private int[] widths;

		private int style;

		private int height;

		private int ascent;

		private int descent;

		private int leading;

		private int maxAdvance;

		private int underlineOffset;

		private int underlineThickness;

		private int strikeoutOffset;

		private int strikeoutThickness;

		private int spaceWidth;

		private int boldOffset;

		private int defaultValue = 200;

		[LineNumberTable(new byte[] { 159, 134, 66, 9, 172, 104, 104, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal FontFace(FontEncodingData encoding, int[] widths, int style)
			: base()
		{
			this.encoding = encoding;
			this.widths = widths;
			this.style = style;
		}

		/// <summary>
		/// All metric fields stay zero until this runs, because the constructor sets only encoding,
		/// widths and style.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 132, 98, 104, 104, 104, 105, 105,
			105, 105, 105, 105, 105, 105
		})]
		internal virtual void SetMetrics(int height, int ascent, int descent, int leading, int maxAdvance, int underlineOffset, int underlineThickness, int strikeoutOffset, int strikeoutThickness, int spaceWidth, int boldOffset)
		{
			this.height = height;
			this.ascent = ascent;
			this.descent = descent;
			this.leading = leading;
			this.maxAdvance = maxAdvance;
			this.underlineOffset = underlineOffset;
			this.underlineThickness = underlineThickness;
			this.strikeoutOffset = strikeoutOffset;
			this.strikeoutThickness = strikeoutThickness;
			this.spaceWidth = spaceWidth;
			this.boldOffset = boldOffset;
		}

		[LineNumberTable(56)]
		public virtual int getAscent()
		{
			return ascent;
		}

		[LineNumberTable(61)]
		public virtual int getDescent()
		{
			return descent;
		}

		[LineNumberTable(66)]
		public virtual int getLeading()
		{
			return leading;
		}

		[LineNumberTable(71)]
		public virtual int GetSpaceWidth()
		{
			return spaceWidth;
		}

		[LineNumberTable(79)]
		public virtual int GetBoldOffset()
		{
			return boldOffset;
		}

		[LineNumberTable(83)]
		public virtual int GetUnderlineOffset()
		{
			return underlineOffset;
		}

		[LineNumberTable(87)]
		public virtual int GetUnderlineThickness()
		{
			return underlineThickness;
		}

		[LineNumberTable(91)]
		public virtual int GetStrikeoutOffset()
		{
			return strikeoutOffset;
		}

		[LineNumberTable(95)]
		public virtual int GetStrikeoutThickness()
		{
			return strikeoutThickness;
		}

		/// <summary>
		/// The character code is mapped through encoding.e to an index into widths. When that index
		/// is 65535, widths is not read and 500 is returned. Any other index past the end of widths
		/// throws.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 116, 66, 110, 105, 138 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetCharWidth(int i)
		{
			int j = encoding.e(i);
			if (j != 65535)
			{
				return widths[j];
			}
			return 500;
		}

		[LineNumberTable(116)]
		public virtual int GetMaxAdvance()
		{
			return maxAdvance;
		}

		[LineNumberTable(new byte[]
		{
			159, 107, 66, 113, 159, 23, 107, 103,
			152, 153, 103, 134, 103, 134, 103, 134,
			103, 134, 127, 6, 167, 166, 153, 103,
			134, 103, 134, 103, 131, 103, 131, 127,
			6, 135, 195, 107, 100, 103, 208, 139
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static FontFace GetFont(int family, int fontStyle)
		{
			// Rejects family outside 0..2 or style outside 0..3 before indexing, which keeps both
			// cache lookups in range.
			if (family < 0 || family > 2 || fontStyle < 0 || fontStyle > 3)
			{
				string text = new java.lang.StringBuilder().append("Illegal font parameter: ").append(family).append(":")
					.append(fontStyle)
					.toString();
				throw new java.lang.RuntimeException(text);
			}
			// Later calls with the same pair return this cached face; only the first call builds
			// one and stores it.
			FontFace font = instances[family][fontStyle];
			if (null == font)
			{
				switch (family)
				{
				case 0:
					switch (fontStyle)
					{
					case 0:
						font = new k();
						break;
					case 1:
						font = new CepackCodec();
						break;
					case 2:
						font = new j();
						break;
					case 3:
						font = new PackedFontMetricsA();
						break;
					default:
						LogManager.getApplicationLogger().error(new java.lang.StringBuilder().append("invalid font style ").append(fontStyle)
							.toString());
						font = new k();
						break;
					}
					break;
				case 1:
					switch (fontStyle)
					{
					case 0:
						font = new FontData();
						break;
					case 1:
						font = new GlyphMetrics();
						break;
					case 2:
						font = new f();
						break;
					case 3:
						font = new PackedFontMetricsB();
						break;
					default:
						LogManager.getApplicationLogger().error(new java.lang.StringBuilder().append("invalid font style ").append(fontStyle)
							.toString());
						font = new FontData();
						break;
					}
					break;
				// Family 2 ignores the style, so every style shares the face at [2][0]. For
				// example, GetFont(2,3) on an empty cache creates c and stores it at [2][0] and
				// then at [2][3]. A later GetFont(2,1) finds [2][1] null, reuses [2][0] and stores
				// it at [2][1].
				case 2:
					font = instances[family][0];
					if (null == font)
					{
						font = new c();
						instances[family][0] = font;
					}
					break;
				}
				instances[family][fontStyle] = font;
			}
			return font;
		}

		[LineNumberTable(13)]
		static FontFace()
		{
			// The outer length of 3 matches the family bound and the inner length of 4 matches the
			// style bound that GetFont checks.
			instances = new FontFace[3][];
			for (int i = 0; i < instances.Length; i++)
			{
				instances[i] = new FontFace[4];
			}
		}
	}
}
