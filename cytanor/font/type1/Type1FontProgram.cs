/*
 * Produces the embeddable bytes of a font read from a file, either as a CFF subset limited to the
 * glyphs in use or as the file's whole contents. BuildBytes picks the path: for CFF data it reads
 * the table's byte range and lets CffFont parse and rebuild it, or returns the whole file;
 * otherwise the base writer copies the file into its buffer. Warnings are logged once per distinct
 * message.
 */
using System;
using cytanor.font.truetype;
using cytanor.font.type1.structs;
using cytanor.logging;
using cytanor.shared.utils;
using java.io;
using java.util;
using Exception = System.Exception;
namespace cytanor.font.type1
{
	public class Type1FontProgram : FontSubsetWriter
	{
		/// <summary>
		/// Created on the first warning; holds the prefixed messages already logged so repeats are
		/// dropped.
		/// </summary>
		private global::java.util.List reportedWarnings;

		private bool hasFontSource;

		public virtual void ReportWarning(string str)
		{
			if (this.reportedWarnings == null)
			{
				this.reportedWarnings = new ArrayList();
			}
			string message = new java.lang.StringBuilder()
					.append("Font ")
					.append(this.GetFontName())
					.append(": ")
					.append(str)
					.toString();
			if (!this.reportedWarnings.contains(message))
			{
				LogManager.getApplicationLogger().warn(message);
				this.reportedWarnings.add(message);
			}
		}

		internal virtual MemoryStream SubsetFont(byte[] barr)
		{
			// With no flag array there is nothing to subset, and BuildBytes then returns null.
			bool[] usedGlyphs = this.GetMappedFlags();
			if (usedGlyphs == null)
			{
				if (LogManager.getApplicationLogger().isWarning())
				{
					LogManager.getApplicationLogger().warn("no used glyphs found");
				}
				return null;
			}
			ByteReader reader = new ByteReader(barr);
			CffFont cffFont = new CffFont(reader, this.GetFontName2(), this);
			if (usedGlyphs.Length != 0)
			{
				// Glyph 0 is the .notdef glyph in CFF fonts, so it is kept in every subset.
				usedGlyphs[0] = true;
			}
			cffFont.ParseFont();
			return cffFont.BuildFont(usedGlyphs);
		}

		internal virtual byte[] ReadFileRange(string str, int i, int i2)
		{
			RandomAccessFile randomAccessFile = null;
			byte[] result = null;
			try
			{
				randomAccessFile = new RandomAccessFile(str, "r");
				// Sized to the requested length before reading; on an IOException the error is
				// logged and the method returns null if the file could not be opened, or this
				// buffer otherwise.
				result = new byte[i2];
				randomAccessFile.seek(i);
				randomAccessFile.read(result);
			}
			catch (IOException ex)
			{
				LogManager.getLogger("Reporting").error(ex);
			}
			finally
			{
				if (randomAccessFile != null)
				{
					try
					{
						randomAccessFile.close();
					}
					catch (Exception)
					{
					}
				}
			}
			return result;
		}

		internal virtual byte[] ReadWholeFile(string str)
		{
			FileInputStream fileInputStream = null;
			byte[] result = null;
			try
			{
				fileInputStream = new FileInputStream(str);
				int length = fileInputStream.available();
				result = new byte[length];
				fileInputStream.read(result);
			}
			catch (IOException ex)
			{
				LogManager.getLogger("Reporting").error(ex);
			}
			finally
			{
				if (fileInputStream != null)
				{
					try
					{
						fileInputStream.close();
					}
					catch (Exception)
					{
					}
				}
			}
			return result;
		}

		public Type1FontProgram(TrueTypeFont2 font, FontResolver resolver) : base(font, resolver)
		{
			if (resolver != null && resolver.GetFontSource() != null)
			{
				this.hasFontSource = true;
			}
		}

		public override byte[] BuildBytes(bool b1, bool b2)
		{
			// b1 selects compression and b2 subsetting.
			int subset = b2 ? 1 : 0;
			int compress = b1 ? 1 : 0;
			base.SetSubset(subset != 0);
			RandomAccessFile randomAccessFile = null;
			MemoryStream memoryStream = null;
			try
			{
				TrueTypeFont2 fontFile = this.GetFontData();
				TrueTypeFontReader directory = fontFile.GetFontData();
				string fontPath = directory.getFontPath();
				if (fontFile.IsSubset())
				{
					// Maps this font's table index to its CFF table index; -1 there, or a missing
					// offset, means the font has no CFF table.
					int tableIndex = this.GetFontData().GetFontData().getCffIndex()[this.GetFontData().GetTableIndex()];
					int offset;
					if (tableIndex == -1 || (offset = this.GetTableOffset(tableIndex)) == -1)
					{
						throw new IOException("Table CFF not found");
					}
					int length = this.GetTableLength(tableIndex);
					if (this.IsSubset())
					{
						byte[] array = this.ReadFileRange(fontPath, offset, length);
						memoryStream = this.SubsetFont(array);
					}
					else
					{
						// Without subsetting, the whole font file is returned at once, compressed
						// if asked, skipping the buffer handling below.
						byte[] array2 = this.ReadWholeFile(fontPath);
						if (compress != 0)
						{
							array2 = FontSubsetWriter.Compress(array2, array2.Length);
						}
						return array2;
					}
				}
				else
				{
					randomAccessFile = new RandomAccessFile(fontPath, "r");
					this.WriteFontFile(randomAccessFile);
				}
				if (compress != 0 && memoryStream == null)
				{
					// Compresses the buffer filled by WriteFontFile, which the non-subset return
					// below hands out.
					this.CompressBuffer();
				}
			}
			catch (IOException)
			{
				// IOExceptions pass through unchanged; any other exception is wrapped in an
				// IllegalStateException.
				throw;
			}
			catch (Exception ex)
			{
				throw new java.lang.IllegalStateException(ex);
			}
			finally
			{
				if (randomAccessFile != null)
				{
					try
					{
						randomAccessFile.close();
					}
					catch (Exception)
					{
					}
				}
			}
			if (this.IsSubset())
			{
				if (memoryStream != null)
				{
					byte[] subsetBytes = memoryStream.toByteArray();
					if (compress != 0)
					{
						subsetBytes = FontSubsetWriter.Compress(subsetBytes, subsetBytes.Length);
					}
					return subsetBytes;
				}
				return null;
			}
			byte[] buffer = this.GetBuffer();
			// The buffer is cleared once taken, so the writer does not keep the returned bytes.
			this.SetBuffer(null);
			return buffer;
		}

		public override bool IsSubstituting()
		{
			return this.hasFontSource;
		}
	}
}
