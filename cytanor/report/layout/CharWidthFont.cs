/*
 * Wraps another FontMetrics and snaps every character width to one of two values: the width of
 * character 32 (single) or twice that (double). The constructor measures the base font once and
 * derives rounded tolerance bands around both widths. GetCharWidth measures a character through
 * the base font, snaps it by band or by code range, and caches the result. Ascent, descent and
 * leading come straight from the base font, while GetStringWidth counts every character as single
 * width.
 */
using System;
using System.Runtime.Serialization;
using cytanor.font.layout;

namespace cytanor.report.layout
{
	[Serializable]
	public sealed class CharWidthFont : FontMetrics
	{
		private CharWidthFont(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public CharWidthFont(FontMetrics font) : base(font.getName(), font.getStyle(), font.GetSize())
		{
			// The cache maps a character to its snapped width; -1 marks a missing entry, which is
			// why GetCharWidth tests for -1.
			this.widthCache = new cytanor.lib.list.CharIntMapCE(63, -1);
			this.baseFont = font;
			this.singleWidth = this.MeasureChar(32);
			// The bands are the rounded ±10% of each reference width; for a single width of 10,
			// singles span 9..11 and doubles (20) span 18..22.
			this.singleMin = java.lang.Math.round(0.9f * this.singleWidth);
			this.singleMax = java.lang.Math.round(1.1f * this.singleWidth);
			this.doubleWidth = 2 * this.singleWidth;
			this.doubleMin = java.lang.Math.round(0.9f * this.doubleWidth);
			this.doubleMax = java.lang.Math.round(1.1f * this.doubleWidth);
		}

		private int MeasureChar(int i)
		{
			return this.baseFont.GetCharWidth(i);
		}

		public sealed override int GetCharWidth(int i)
		{
			int num = this.widthCache.get(i);
			bool flag = num == -1;
			if (flag)
			{
				num = this.MeasureChar(i);
				// An exact match keeps its width; otherwise a width inside a band snaps to that
				// band, and a width outside both bands is decided only by the character code
				// ranges below.
				bool flag2 = num != this.singleWidth && num != this.doubleWidth;
				if (flag2)
				{
					bool flag3 = this.IsBetween(num, this.singleMin, this.singleMax);
					if (flag3)
					{
						num = this.singleWidth;
					}
					else
					{
						bool flag4 = this.IsBetween(num, this.doubleMin, this.doubleMax);
						if (flag4)
						{
							num = this.doubleWidth;
						}
						else
						{
							// Codes below 4352 are single; 4352..4601 double; 4602..9838 single;
							// 9839..65376 double; 65377..65503 single; 65504..65511 double;
							// 65512..65518 single; anything above is double.
							bool flag5 = i >= 4352;
							if (flag5)
							{
								bool flag6 = i <= 4601;
								if (flag6)
								{
									num = this.doubleWidth;
								}
								else
								{
									bool flag7 = i >= 9839;
									if (flag7)
									{
										bool flag8 = i <= 65376;
										if (flag8)
										{
											num = this.doubleWidth;
										}
										else
										{
											bool flag9 = i <= 65503;
											if (flag9)
											{
												num = this.singleWidth;
											}
											else
											{
												bool flag10 = i <= 65511;
												if (flag10)
												{
													num = this.doubleWidth;
												}
												else
												{
													bool flag11 = i <= 65518;
													if (flag11)
													{
														num = this.singleWidth;
													}
													else
													{
														num = this.doubleWidth;
													}
												}
											}
										}
									}
									else
									{
										num = this.singleWidth;
									}
								}
							}
							else
							{
								num = this.singleWidth;
							}
						}
					}
				}
			}
			// The width is stored on every call, cache hits included, keyed by the code cast to
			// char.
			this.widthCache.put((char)i, num);
			return num;
		}

		public sealed override int getAscent()
		{
			return this.baseFont.getAscent();
		}

		public sealed override int getDescent()
		{
			return this.baseFont.getDescent();
		}

		public sealed override int getLeading()
		{
			return this.baseFont.getLeading();
		}

		public override int GetStringWidth(string str)
		{
			bool flag = str == null;
			int result;
			if (flag)
			{
				result = 0;
			}
			else
			{
				// Null gives 0; otherwise the result is the character count times the single
				// width, so characters that GetCharWidth would report as double still count once
				// here.
				result = java.lang.String.instancehelper_length(str) * this.singleWidth;
			}
			return result;
		}

		/// <summary>
		/// Both bounds are inclusive.
		/// </summary>
		private bool IsBetween(int i1, int i2, int i3)
		{
			return i1 >= i2 && i1 <= i3;
		}

		private int singleWidth;

		private int doubleWidth;

		private int singleMin;

		private int singleMax;

		private int doubleMin;

		private int doubleMax;

		private FontMetrics baseFont;

		private cytanor.lib.list.CharIntMapCE widthCache;
	}
}
