/*
 * Parses a CFF Top DICT and rewrites it into a subset font's output, turning a name-keyed font
 * into a CID-keyed one if it is not CID-keyed already. WriteTopDict must run first: it copies the
 * entries that are kept, records the offsets of CharStrings, charset, FDArray, FDSelect and
 * Private, and appends zero bytes as a placeholder for the entries whose offsets are not yet
 * known. WriteFontData then appends the charset, FDSelect and FDArray (or Private) data and
 * overwrites the placeholder with operators that point at those new positions. The two calls share
 * state through placeholderStart, writePosition and the recorded offsets.
 */
namespace cytanor.font.type1.structs
{
	public class CidFontType1 : CharStringReader, IType1Parser
	{
		internal virtual SubroutineIndex GetCharStrings()
		{
			return this.charStrings;
		}

		internal virtual CallSubroutine GetPrivateDict()
		{
			return this.privateDict;
		}

		internal virtual int GetFdArrayOffset()
		{
			return this.fdArrayOffset;
		}

		internal virtual int GetFdSelectOffset()
		{
			return this.fdSelectOffset;
		}

		internal CidFontType1(int offset, int length, ByteReader reader) : base(offset, length, reader)
		{
			// Every offset starts at -1, which later checks read as "entry not seen"; the
			// charstring type defaults to 2 until an entry says otherwise.
			this.charStringType = 2;
			this.encodingOffset = -1;
			this.charsetOffset = -1;
			this.charStringsOffset = -1;
			this.fdSelectOffset = -1;
			this.privateOffset = -1;
			this.privateSize = -1;
			this.fdArrayOffset = -1;
			// The number format depends only on the size of the whole font data, so each operand
			// that is patched in later has a fixed width of numberSize bytes and fits the reserved
			// space exactly.
			this.numberFormat = CharStringEncoder.GetNumberFormat(reader.size());
			this.numberSize = CharStringEncoder.GetFormatSize(this.numberFormat);
		}

		internal virtual cytanor.shared.utils.MemoryStream WriteTopDict(StringIndex strings)
		{
			ByteReader reader = GetData();
			int start = getOffset();
			int end = start + getLength();
			// Seeking before DetectCidFont is harmless, because that method puts the reader back
			// at the position it found.
			reader.Seek(start);
			int position = start;
			DetectCidFont();
			cytanor.shared.utils.MemoryStream output = new cytanor.shared.utils.MemoryStream();
			bool convertToCid = !IsCidFont();
			if (convertToCid)
			{
				// A font that is not CID-keyed gets a synthesized ROS entry (Adobe, Identity,
				// supplement 0) written ahead of every copied entry.
				int registry = strings.AddString("Adobe");
				int ordering = strings.AddString("Identity");
				byte[] ros = CharStringEncoder.EncodeCommand(1030, this.numberFormat, new int[] { registry, ordering, 0 });
				output.write(ros);
				ClearOperands();
			}
			// Counts the placeholder bytes to reserve; for example, if GetCommandLength gives 1
			// and numberSize is 5, each deferred entry adds 6.
			int reserved = 0;
			while (position < end)
			{
				int commandStart = position;
				int command = Decode(end);
				// Decode has consumed the operands and the operator, so commandStart..position is
				// the exact byte range of this entry and can be copied as it is.
				position = reader.GetPosition();
				switch (command)
				{
					case 1:
					case 4:
						if (convertToCid)
						{
							// When converting, the operand is a string ID. Standard IDs are copied
							// unchanged, but other strings are added again to the output string
							// table and the entry is re-encoded with the new ID.
							int sid = (int)GetOperand(0);
							if (strings.IsStandardString(sid))
							{
								output.write(reader.getBuffer(), commandStart, position - commandStart);
							}
							else
							{
								string value = strings.getString(sid);
								int newSid = strings.AddString(value);
								byte[] encoded = CharStringEncoder.EncodeCommand(command, this.numberFormat, new int[] { newSid });
								output.write(encoded);
							}
						}
						else
						{
							output.write(reader.getBuffer(), commandStart, position - commandStart);
						}
						break;
					case 5:
						output.write(reader.getBuffer(), commandStart, position - commandStart);
						break;
					case 1006:
						// Only a warning is logged for types other than 2; the entry is still
						// copied.
						this.charStringType = (int)GetOperand(0);
						if (this.charStringType != 2)
						{
							cytanor.logging.LogManager.getApplicationLogger().warn("charstring type is not 2: " + this.charStringType);
						}
						output.write(reader.getBuffer(), commandStart, position - commandStart);
						break;
					case 1007:
						if (GetOperandCount() == 4)
						{
							new java.awt.geom.AffineTransform(GetOperand(0), GetOperand(1), GetOperand(2), GetOperand(3), 0.0, 0.0);
						}
						else
						{
							new java.awt.geom.AffineTransform(GetOperand(0), GetOperand(1), GetOperand(2), GetOperand(3), GetOperand(4), GetOperand(5));
						}
						output.write(reader.getBuffer(), commandStart, position - commandStart);
						break;
					case 15:
						// Charset, CharStrings, FDArray and FDSelect are not copied; only their
						// space is reserved, because their new offsets are written by
						// WriteFontData.
						this.charsetOffset = (int)GetOperand(0);
						reserved += CharStringEncoder.GetCommandLength(command) + this.numberSize;
						break;
					case 16:
						if (this.isCid)
						{
							throw new java.lang.IllegalStateException("Encoding entry in CID font found");
						}
						// The Encoding entry is neither copied nor given reserved space, so it
						// does not appear in the output.
						this.encodingOffset = (int)GetOperand(0);
						break;
					case 17:
						this.charStringsOffset = (int)GetOperand(0);
						// The CharStrings INDEX is loaded here so that WriteFontData can take the
						// glyph count from it.
						int indexSize = CffIndex.GetIndexSize(this.charStringsOffset, reader);
						this.charStrings = new SubroutineIndex(this.charStringsOffset, indexSize, GetData());
						reserved += CharStringEncoder.GetCommandLength(command) + this.numberSize;
						break;
					case 18:
						if (this.isCid)
						{
							throw new java.lang.IllegalStateException("Private dict entry in CID font found");
						}
						this.privateSize = (int)GetOperand(0);
						// A Private size of zero leaves privateDict null, which makes
						// ReadStructure return null.
						if (this.privateSize != 0)
						{
							this.privateOffset = (int)GetOperand(1);
							this.privateDict = new CallSubroutine(this.privateOffset, this.privateSize, reader);
						}
						break;
					case 19:
						throw new java.lang.IllegalStateException("unexpected lsubroutine operator in Top Dictionary");
					case 1030:
						// ROS is accepted only when DetectCidFont found it as the first operator,
						// and it needs at least registry, ordering and supplement.
						if (!this.isCid)
						{
							throw new java.lang.IllegalStateException("cid font was not identified");
						}
						if (GetOperandCount() < 3)
						{
							throw new java.lang.IllegalStateException("invalid stack size for ros command " + GetOperandCount());
						}
						output.write(reader.getBuffer(), commandStart, position - commandStart);
						break;
					case 1036:
						this.fdArrayOffset = (int)GetOperand(0);
						reserved += CharStringEncoder.GetCommandLength(command) + this.numberSize;
						break;
					case 1037:
						this.fdSelectOffset = (int)GetOperand(0);
						reserved += CharStringEncoder.GetCommandLength(command) + this.numberSize;
						break;
				}
				// Operands are cleared after every operator so values do not carry over into the
				// next entry.
				ClearOperands();
			}
			if (this.charStringsOffset == -1)
			{
				throw new java.lang.IllegalStateException("CharString INDEX is not found");
			}
			if (this.charsetOffset == -1)
			{
				if (this.isCid)
				{
					throw new java.lang.IllegalStateException("CharSer must be defined for CID font");
				}
				// WriteFontData always writes a charset, so space is reserved for one even when
				// the source had no charset entry.
				reserved += CharStringEncoder.GetCommandLength(15) + this.numberSize;
			}
			if (convertToCid)
			{
				// A converted font also gains FDSelect and FDArray entries, which need space of
				// their own.
				reserved += CharStringEncoder.GetCommandLength(1037) + this.numberSize;
				reserved += CharStringEncoder.GetCommandLength(1036) + this.numberSize;
			}
			if (this.fdArrayOffset == -1 && this.isCid)
			{
				throw new java.lang.IllegalStateException("FDArray must be defined for CID font");
			}
			// WriteFontData patches bytes from this point onward, offset by where the caller
			// placed the Top DICT.
			this.placeholderStart = output.size();
			for (int i = 0; i < reserved; i++)
			{
				output.write(0);
			}
			return output;
		}

		internal virtual void WriteFontData(cytanor.shared.utils.MemoryStream output, bool[] usedGlyphs, int charStringsPosition, int topDictOffset, FontSubset subset)
		{
			byte[] charStringsCommand = CharStringEncoder.EncodeCommand(17, this.numberFormat, new int[] { charStringsPosition });
			// The patches must go in the same order every time: CharStrings, then charset, then
			// FDSelect and FDArray, or else Private. Each write moves writePosition past the bytes
			// it wrote.
			this.writePosition = this.placeholderStart + topDictOffset;
			output.replaceBytes(charStringsCommand, 0, this.writePosition, charStringsCommand.Length);
			this.writePosition += charStringsCommand.Length;
			int glyphCount = this.charStrings.GetCount();
			// The charset position is taken before the charset data is written, so the operator
			// points at the data appended next.
			int charsetPosition = output.size();
			byte[] charsetCommand = CharStringEncoder.EncodeCommand(15, this.numberFormat, new int[] { charsetPosition });
			if (this.charsetOffset != -1)
			{
				// Offsets 0 to 2 are treated as predefined charsets; these are replaced by runs
				// built from the selected character codes.
				if (this.charsetOffset == 0 || this.charsetOffset == 1 || this.charsetOffset == 2)
				{
					cytanor.logging.LogManager.getApplicationLogger().warn("charset of type " + this.charsetOffset + " in otf font is not supported");
					java.util.List selected = subset.GetSelectedChars();
					BitRunWriter.WriteCodeRuns(output, selected);
				}
				else
				{
					java.util.List selected = subset.GetSelectedChars();
					if (this.isCid)
					{
						// In a CID font the source charset is re-read and written only for glyphs
						// whose usedGlyphs flag is set.
						this.charsetWriter = BitRunWriter.Create(this.charsetOffset, glyphCount, GetData());
						this.charsetWriter.WriteBoolRuns(output, usedGlyphs);
					}
					else
					{
						BitRunWriter.WriteCodeRuns(output, selected);
					}
				}
			}
			else
			{
				java.util.List selected = subset.GetSelectedChars();
				BitRunWriter.WriteCodeRuns(output, selected);
			}
			output.replaceBytes(charsetCommand, 0, this.writePosition, charsetCommand.Length);
			this.writePosition += charsetCommand.Length;
			int fdSelectPosition = output.size();
			if (this.fdArrayOffset != -1)
			{
				SubroutineIndex2 fdArray = SubroutineIndex2.Create(this.fdArrayOffset, GetData());
				if (this.fdSelectOffset == -1)
				{
					throw new java.lang.IllegalStateException("fd select is not defined in CID font");
				}
				// The FDSelect is written only for used glyphs, and only the FDs it reports as
				// used are written into the FDArray subset.
				int fdCount = fdArray == null ? 0 : fdArray.ReadCount();
				this.fdSelect = new FdSelect(this.fdSelectOffset, 0, GetData(), glyphCount, fdCount);
				this.fdSelect.WriteFdSelect(output, usedGlyphs);
				byte[] fdSelectCommand = CharStringEncoder.EncodeCommand(1037, this.numberFormat, new int[] { fdSelectPosition });
				output.replaceBytes(fdSelectCommand, 0, this.writePosition, fdSelectCommand.Length);
				this.writePosition += fdSelectCommand.Length;
				int fdArrayPosition = output.size();
				fdArray.WriteSubset(output, this.fdSelect.GetUsedFds(), this.numberFormat, subset);
				byte[] fdArrayCommand = CharStringEncoder.EncodeCommand(1036, this.numberFormat, new int[] { fdArrayPosition });
				output.replaceBytes(fdArrayCommand, 0, this.writePosition, fdArrayCommand.Length);
				this.writePosition += fdArrayCommand.Length;
			}
			else if (subset.CanCompress())
			{
				// A compressed subset maps every selected character to a single FD, and the
				// Private dict is wrapped as the only FDArray entry.
				FdSelect.WriteSingleFdRange(output, subset.GetSelectedChars().size());
				byte[] fdSelectCommand = CharStringEncoder.EncodeCommand(1037, this.numberFormat, new int[] { fdSelectPosition });
				output.replaceBytes(fdSelectCommand, 0, this.writePosition, fdSelectCommand.Length);
				this.writePosition += fdSelectCommand.Length;
				int fdArrayPosition = output.size();
				SubroutineIndex2.WriteCallSite(output, this.privateDict, this.numberFormat, 4);
				byte[] fdArrayCommand = CharStringEncoder.EncodeCommand(1036, this.numberFormat, new int[] { fdArrayPosition });
				output.replaceBytes(fdArrayCommand, 0, this.writePosition, fdArrayCommand.Length);
				this.writePosition += fdArrayCommand.Length;
			}
			else if (this.privateDict != null)
			{
				// Otherwise the Private dict is written in place, and its operator carries both
				// the length and the start of what was just appended.
				int privatePosition = output.size();
				this.privateDict.WriteCallSites(output);
				int privateLength = output.size() - privatePosition;
				byte[] privateCommand = CharStringEncoder.EncodeCommand(18, this.numberFormat, new int[] { privateLength, privatePosition });
				output.replaceBytes(privateCommand, 0, this.writePosition, privateCommand.Length);
				this.writePosition += privateCommand.Length;
			}
		}

		internal virtual bool IsCidFont()
		{
			return this.isCid;
		}

		private void DetectCidFont()
		{
			// Only the first operator is decoded, so a font counts as CID-keyed only when ROS
			// comes first in its Top DICT.
			ByteReader reader = GetData();
			int savedPosition = reader.GetPosition();
			int end = getOffset() + getLength();
			reader.Seek(getOffset());
			int command = Decode(end);
			if (command == 1030)
			{
				this.isCid = true;
			}
			// Restoring the position and clearing operands leaves the reader and operand stack as
			// the caller left them.
			reader.Seek(savedPosition);
			ClearOperands();
		}

		public virtual SubFontIndex ReadStructure()
		{
			// Returns null when no Private dict was recorded, meaning no Private entry was read or
			// its size was zero.
			if (this.privateDict != null)
			{
				return this.privateDict.LoadCharString();
			}
			return null;
		}

		private int charStringType;

		private SubroutineIndex charStrings;

		private CallSubroutine privateDict;

		private BitRunWriter charsetWriter;

		private FdSelect fdSelect;

		private bool isCid;

		/// <summary>
		/// Output offset where the reserved zero bytes begin, relative to the Top DICT's own
		/// output.
		/// </summary>
		private int placeholderStart;

		/// <summary>
		/// Absolute output position of the next patch, advanced by each operator WriteFontData
		/// writes.
		/// </summary>
		private int writePosition;

		private int encodingOffset;

		private int charsetOffset;

		private int charStringsOffset;

		private int fdSelectOffset;

		private int privateOffset;

		private int privateSize;

		private int fdArrayOffset;

		private int numberFormat;

		/// <summary>
		/// Byte width of one operand in numberFormat, used when reserving space.
		/// </summary>
		private int numberSize;
	}
}
