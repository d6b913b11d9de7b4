/*
 * Walks a char string's commands from its offset to offset plus length and treats command 19 as a
 * reference. The reference's first operand, added to that start, locates a target index, and the
 * first target found is cached in charString. WriteCallSites and WriteIndexed copy every other
 * command's bytes unchanged and set aside room for the references. WriteCallSites pads that room
 * with zeros for SubroutineIndex2 to patch later, while WriteIndexed appends one encoded reference
 * at once.
 */
using cytanor.shared.utils;
using cytanor.font.type1;

namespace cytanor.font.type1.structs
{

public class CallSubroutine : CharStringReader
{
	private SubFontIndex charString;
	private int numberSize;
	/// <summary>
	/// targetOffset and targetLength are overwritten at each command 19, so they describe the last
	/// reference scanned, while charString keeps the first.
	/// </summary>
	internal int targetOffset;
	internal int targetLength;
	/// <summary>
	/// endPosition is where the copied commands stop and the reserved zero bytes begin, and
	/// startPosition is where the copy began; both are absolute positions in the stream given to
	/// WriteCallSites.
	/// </summary>
	internal int endPosition;
	internal int sizeDelta;
	internal int startPosition;

	internal virtual SubFontIndex LoadCharString() {
		if (charString == null) {
			int start = getOffset();
			ByteReader reader = GetData();
			int end = start + getLength();
			reader.Seek(start);
			while (true) {
				if (reader.GetPosition() >= end) {
					break;
				}

				int command = Decode(end);
				switch (command) {
				case 19:
					int operand = (int)GetOperand(0);
					int target = operand + start;
					if (charString == null) {
						targetLength = CffIndex.GetIndexSize(target, reader);
						charString = new SubFontIndex(target, targetLength, reader);
					}
					ClearOperands();
					break;
				}

				ClearOperands();
			}
		}

		return charString;
	}

	internal CallSubroutine(int offset, int length, ByteReader reader) : base(offset, length, reader) {
	}

	internal virtual void WriteCallSites(MemoryStream ms) {
		ByteReader reader = GetData();
		int size = reader.size();
		numberSize = CharStringEncoder.GetNumberSize(size);
		int start = getOffset();
		int end = start + getLength();
		reader.Seek(start);
		int position = start;
		startPosition = ms.size();
		int reserved = 0;
		while (true) {
			if (position >= end) {
				break;
			}

			int commandStart = position;
			int command = Decode(end);
			position = reader.GetPosition();
			switch (command) {
			case 19:
				int operand = (int)GetOperand(0);
				targetOffset = operand + getOffset();
				targetLength = CffIndex.GetIndexSize(targetOffset, reader);
				if (charString == null) {
					charString = new SubFontIndex(targetOffset, targetLength, reader);
				}

				// Each reference reserves its command length plus numberSize bytes, and these are
				// written as zeros after the copy so a later patch at endPosition has room.
				reserved += CharStringEncoder.GetCommandLength(command) + numberSize;
				break;
			default:
				ms.write(reader.getBuffer(), commandStart, position - commandStart);
				break;
			}
			ClearOperands();
		}

		endPosition = ms.size();
		sizeDelta = endPosition - startPosition;
		for (int i = 0; i < reserved; ++i) {
			ms.write(0);
		}
	}

	internal virtual void WriteIndexed(MemoryStream ms, int format) {
		ByteReader reader = GetData();
		int size = reader.size();
		numberSize = CharStringEncoder.GetNumberSize(size);
		int start = getOffset();
		int end = start + getLength();
		reader.Seek(start);
		int position = start;
		int streamStart = ms.size();
		int reserved = 0;
		while (true) {
			if (position >= end) {
				break;
			}

			int commandStart = position;
			int command = Decode(end);
			position = reader.GetPosition();
			switch (command) {
			case 19:
				int operand = (int)GetOperand(0);
				targetOffset = operand + getOffset();
				targetLength = CffIndex.GetIndexSize(targetOffset, reader);
				if (charString == null) {
					charString = new SubFontIndex(targetOffset, targetLength, reader);
				}

				reserved += CharStringEncoder.GetCommandLength(command) + numberSize;
				break;
			default:
				ms.write(reader.getBuffer(), commandStart, position - commandStart);
				break;
			}
			ClearOperands();
		}

		if (reserved != 0) {
			// distance counts from streamStart to the end of the reserved space; for example, 40
			// copied bytes since streamStart and 3 reserved bytes give 43.
			int distance = ms.size() + reserved - streamStart;
			byte[] reference = CharStringEncoder.EncodeCommand(19, format, new int[]{distance});
			ms.write(reference);
		}
	}
}

}
