/*
 * CharStringConverter runs CFF charstrings through a CharStringInterpreter and keeps an operand
 * stack, a running hint count and a subroutine nesting counter that its recursive subroutine walks
 * share. ReadCodes gathers base and accent character pairs from endchar-style commands and follows
 * local subroutine calls. ReencodeCharString copies each command's bytes into a new stream,
 * rewrites subroutine calls with relative ids, and stores the rewritten subroutine bodies back
 * into the subroutine index. The hint count and stack carry over from one top-level call to the
 * next until reset() clears them. BitRunWriter writes a glyph selection or a list of character
 * codes as a format byte followed by ranges of consecutive values.
 */
using cytanor.shared.utils;
using java.lang;
using java.util;
using cytanor.logging;
using IKVM.Runtime;

namespace cytanor.font.type1.structs
{
    public class CharStringConverter : java.lang.Object
    {
        /// <summary>
        /// EnterSubroutine refuses a call once the depth reaches this value, so at most ten nested
        /// subroutine levels are followed, and deeper calls are logged and skipped.
        /// </summary>
        private const int MaxSubroutineDepth = 10;
        /// <summary>
        /// This is the number of stems declared so far, one per operand pair. Hint mask commands
        /// need it to know how many mask bytes follow, and it keeps growing across subroutines and
        /// top-level calls until reset().
        /// </summary>
        private int hintCount;
        private int subroutineDepth;
        private OperandStack operandStack;
        /// <summary>
        /// The bool is passed by value to the interpreter in the constructor, so changing this
        /// field later does not change the interpreter's copy.
        /// </summary>
        internal bool hintsEnabled;
        private CharStringInterpreter interpreter;

        public CharStringConverter()
        {
            this.hintCount = 0;
            this.operandStack = new OperandStack();
            this.hintsEnabled = true;
            this.interpreter = new CharStringInterpreter(this.operandStack, this.hintsEnabled);
        }

        /// <summary>
        /// Returns the Characters collected from endchar commands with 4 or 5 operands and from
        /// local subroutines, or null if none were found. The walk stops at a return command or at
        /// the end of the segment.
        /// </summary>
        internal virtual List ReadCodes(CffIndex index, int id, SubFontIndex globalSubrs, SubFontIndex localSubrs)
        {
            ArrayList codes = null;
            int entry = id + index.GetBaseOffset();
            Segment segment = index.GetEntry(entry);
            ByteReader buffer = index.GetData();
            int start = segment.getStart();
            int end = segment.GetEnd();
            buffer.Seek(start);
            int position = start;
            // After each command, position is taken from the reader, so the operand bytes read by
            // the interpreter and any skipped mask bytes all count toward reaching the end.
            while (position < end)
            {
                int command = this.interpreter.Interpret(buffer, end);
                position = buffer.GetPosition();
                switch (command)
                {
                    case 1:
                    case 3:
                    case 18:
                    case 23:
                        // Each stem uses two operands: 6 operands on the stack add 3 hints before
                        // the stack is cleared.
                        this.hintCount += this.operandStack.GetDepth() / 2;
                        this.ClearStack();
                        break;
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 21:
                    case 22:
                    case 24:
                    case 25:
                    case 26:
                    case 27:
                    case 30:
                    case 31:
                    case 1000:
                    case 1034:
                    case 1035:
                    case 1036:
                    case 1037:
                        this.ClearStack();
                        break;
                    case 10:
                    {
                        // The nested walk seeks the subroutine index's reader, so the position
                        // after this call is saved and restored once the walk returns.
                        int returnPosition = buffer.GetPosition();
                        // Only the id is popped, so any operands below it stay on the shared stack
                        // for the subroutine to use.
                        int subroutineId = ByteCodeHelper.d2i(this.operandStack.Pop());
                        List subroutineCodes = this.ReadSubroutineCodes(globalSubrs, localSubrs, subroutineId, false);
                        if (subroutineCodes != null)
                        {
                            if (codes == null)
                            {
                                codes = new ArrayList();
                            }
                            codes.addAll(subroutineCodes);
                        }
                        buffer.Seek(returnPosition);
                        break;
                    }
                    // This is a return from a subroutine, so the codes gathered so far go back to
                    // ReadSubroutineCodes.
                    case 11:
                        return codes;
                    case 14:
                    {
                        int depth = this.operandStack.GetDepth();
                        // With 4 or 5 operands, the top two are the base and accent codes,
                        // truncated to 16 bits. For stack [w, adx, ady, 65, 194], depth 5 gives
                        // base Get(3)=65 and accent Get(4)=194, added in that order.
                        if (depth == 5 || depth == 4)
                        {
                            int accentChar = (ushort)ByteCodeHelper.d2i(this.operandStack.Get(depth - 1));
                            int baseChar = (ushort)ByteCodeHelper.d2i(this.operandStack.Get(depth - 2));
                            if (codes == null)
                            {
                                codes = new ArrayList();
                            }
                            codes.add(Character.valueOf((char)baseChar));
                            codes.add(Character.valueOf((char)accentChar));
                        }
                        this.ClearStack();
                        break;
                    }
                    case 19:
                    case 20:
                    {
                        this.hintCount += this.operandStack.GetDepth() / 2;
                        // The mask has one bit per hint, rounded up to whole bytes. 8 hints give
                        // 7/8+1 = 1 byte and 9 hints give 2. Stems given right before the mask are
                        // counted first, and 0 hints still give 1 byte because -1/8 truncates to
                        // 0.
                        int maskBytes = (this.hintCount - 1) / 8 + 1;
                        buffer.Skip(maskBytes);
                        this.ClearStack();
                        break;
                    }
                    case 29:
                    {
                        int returnPosition = buffer.GetPosition();
                        int subroutineId = ByteCodeHelper.d2i(this.operandStack.Pop());
                        // The list returned by the global subroutine walk is not kept. The walk
                        // still adds hints and marks or registers the subroutine according to
                        // Type1Settings.
                        this.ReadSubroutineCodes(globalSubrs, localSubrs, subroutineId, true);
                        buffer.Seek(returnPosition);
                        break;
                    }
                    // Each of these escape commands removes one operand here, and the rest of the
                    // stack is kept.
                    case 1003:
                    case 1004:
                    case 1010:
                    case 1018:
                    case 1024:
                        this.operandStack.Pop();
                        break;
                    case 1005:
                    case 1009:
                    case 1011:
                    case 1012:
                    case 1014:
                    case 1015:
                    case 1020:
                    case 1021:
                    case 1026:
                    case 1028:
                    case 1029:
                    case 1030:
                        break;
                    case 1022:
                        this.operandStack.Drop(3);
                        break;
                    case 1023:
                        this.operandStack.OffsetSizes(java.lang.Math.random());
                        break;
                    case 1027:
                        this.operandStack.OffsetSizes(this.operandStack.Peek());
                        break;
                    // Unknown commands are logged, and the loop goes on with the stack unchanged.
                    default:
                        LogManager.getApplicationLogger().error(new StringBuilder().append(" Invalid command for code string: ").append(command).toString());
                        break;
                }
            }
            return codes;
        }

        /// <summary>
        /// Rebuilds a charstring's bytes. Ordinary commands are copied as they stand, and
        /// subroutine calls are rewritten through ReencodeSubroutineCall. The same shared stack and
        /// hint state as ReadCodes are used.
        /// </summary>
        internal virtual MemoryStream ReencodeCharString(CffIndex index, int id, SubFontIndex globalSubrs, SubFontIndex localSubrs)
        {
            ByteReader buffer = index.GetData();
            int entry = id + index.GetBaseOffset();
            Segment segment = index.GetEntry(entry);
            // For a standard-index entry no copied bytes are written, but rewritten subroutine
            // calls still go into the stream.
            bool standardIndex = index.IsStandardIndex(id);
            MemoryStream memoryStream = new MemoryStream();
            int start = segment.getStart();
            int end = segment.GetEnd();
            buffer.Seek(start);
            int position = start;
            while (position < end)
            {
                bool copyCommand = true;
                // The command's start offset and the stack depth before its operands are pushed
                // are recorded, so that both its byte range and its own operands can be found
                // afterwards.
                int commandStart = buffer.GetPosition();
                int depth = this.operandStack.GetDepth();
                int command = this.interpreter.Interpret(buffer, end);
                position = buffer.GetPosition();
                switch (command)
                {
                    case 1:
                    case 3:
                    case 18:
                    case 23:
                        this.hintCount += this.operandStack.GetDepth() / 2;
                        this.ClearStack();
                        break;
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 14:
                    case 21:
                    case 22:
                    case 24:
                    case 25:
                    case 26:
                    case 27:
                    case 30:
                    case 31:
                    case 1000:
                    case 1034:
                    case 1035:
                    case 1036:
                    case 1037:
                        this.ClearStack();
                        break;
                    case 10:
                    {
                        int returnPosition = buffer.GetPosition();
                        int subroutineId = ByteCodeHelper.d2i(this.operandStack.Pop());
                        // The call is written with a new id by the helper, so copyCommand is
                        // turned off to keep the original bytes out.
                        this.ReencodeSubroutineCall(globalSubrs, localSubrs, memoryStream, depth, command, subroutineId, false);
                        copyCommand = false;
                        buffer.Seek(returnPosition);
                        break;
                    }
                    case 11:
                        if (!standardIndex)
                        {
                            // The return operator's bytes are copied, and the rest of the segment
                            // is not read.
                            memoryStream.write(buffer.getBuffer(), commandStart, position - commandStart);
                        }
                        return memoryStream;
                    case 19:
                    case 20:
                    {
                        this.hintCount += this.operandStack.GetDepth() / 2;
                        int maskBytes = (this.hintCount - 1) / 8 + 1;
                        buffer.Skip(maskBytes);
                        // position was read before the skip, so it is advanced here to make the
                        // copied range cover the operator and its mask bytes.
                        position += maskBytes;
                        this.ClearStack();
                        break;
                    }
                    case 29:
                    {
                        int returnPosition = buffer.GetPosition();
                        int subroutineId = ByteCodeHelper.d2i(this.operandStack.Pop());
                        this.ReencodeSubroutineCall(globalSubrs, localSubrs, memoryStream, depth, command, subroutineId, true);
                        copyCommand = false;
                        buffer.Seek(returnPosition);
                        break;
                    }
                    case 1003:
                    case 1004:
                    case 1010:
                    case 1011:
                    case 1012:
                    case 1015:
                    case 1018:
                    case 1024:
                        this.operandStack.Drop(1);
                        break;
                    case 1020:
                        this.operandStack.Drop(2);
                        break;
                    case 1022:
                        this.operandStack.Drop(3);
                        break;
                    case 1023:
                        this.operandStack.OffsetSizes(java.lang.Math.random());
                        break;
                    case 1027:
                        this.operandStack.OffsetSizes(this.operandStack.Peek());
                        break;
                    case 1005:
                    case 1009:
                    case 1014:
                    case 1021:
                    case 1026:
                    case 1028:
                    case 1029:
                    case 1030:
                        break;
                    default:
                        LogManager.getApplicationLogger().error(new StringBuilder().append("TYPE1C CHARSTRING CMD IS ").append(command).toString());
                        break;
                }
                // Copies the raw bytes from commandStart to position, operands included, so
                // encodings not rewritten stay byte for byte.
                if (!standardIndex && copyCommand)
                {
                    memoryStream.write(buffer.getBuffer(), commandStart, position - commandStart);
                }
            }
            return memoryStream;
        }

        /// <summary>
        /// subroutineDepth is not touched here. Each increment in EnterSubroutine is undone in a
        /// finally block.
        /// </summary>
        internal virtual void reset()
        {
            this.hintCount = 0;
            this.operandStack.reset();
        }

        /// <summary>
        /// Writes the operands from index firstOperand up to the current depth as integers, with
        /// fractions truncated by d2i, then the new subroutine id, then the command byte. If the
        /// depth was 2 and the stack now holds [x, y, a, b], the output is a, b, id, command.
        /// </summary>
        private void WriteSubroutineCall(int command, int firstOperand, int subroutineId, MemoryStream output)
        {
            if (command != 10 && command != 29)
            {
                LogManager.getApplicationLogger().error(new StringBuilder().append("invalid command ").append(command).toString());
                return;
            }
            for (int i = firstOperand; i < this.operandStack.GetDepth(); i++)
            {
                CharStringEncoder.WriteNumber(ByteCodeHelper.d2i(this.operandStack.Get(i)), output);
            }
            CharStringEncoder.WriteNumber(subroutineId, output);
            output.write(command);
        }

        /// <summary>
        /// Walks a global or a local subroutine with ReadCodes and returns its codes. It returns
        /// null if the nesting limit is reached.
        /// </summary>
        private List ReadSubroutineCodes(SubFontIndex globalSubrs, SubFontIndex localSubrs, int subroutineId, bool global)
        {
            SubFontIndex subrs = global ? globalSubrs : localSubrs;
            if (!this.EnterSubroutine())
            {
                // The refusal happens before the try, so the finally block never decrements a
                // depth that was not incremented.
                return null;
            }
            try
            {
                // In moderate mode the entry is marked used by its offset position before the body
                // is read. In strong mode the raw id is registered after the read.
                if (Type1Settings.IsModerate())
                {
                    int entry = subroutineId + subrs.GetBaseOffset();
                    subrs.SetUsed(entry);
                }
                List result = this.ReadCodes(subrs, subroutineId, globalSubrs, localSubrs);
                if (Type1Settings.IsStrong())
                {
                    subrs.Register(subroutineId);
                }
                return result;
            }
            finally
            {
                this.subroutineDepth--;
            }
        }

        /// <summary>
        /// Writes the rewritten call, then re-encodes the subroutine body and stores it in the
        /// index under its relative id. If the nesting limit is reached, nothing is written and the
        /// call is left out of the output.
        /// </summary>
        private void ReencodeSubroutineCall(SubFontIndex globalSubrs, SubFontIndex localSubrs, MemoryStream output, int firstOperand, int command, int subroutineId, bool global)
        {
            SubFontIndex subrs = global ? globalSubrs : localSubrs;
            if (!this.EnterSubroutine())
            {
                return;
            }
            try
            {
                int relativeId = subrs.GetRelativeId(subroutineId);
                // The call is written before the body is re-encoded, so the caller's stream keeps
                // its command order.
                this.WriteSubroutineCall(command, firstOperand, relativeId, output);
                MemoryStream subroutine = this.ReencodeCharString(subrs, subroutineId, globalSubrs, localSubrs);
                // A standard-index subroutine produces no copied bytes, so only other subroutines
                // are stored and marked used.
                if (!subrs.IsStandardIndex(subroutineId))
                {
                    subrs.AddEntry(subroutine, relativeId);
                    subrs.MarkUsed(subroutineId);
                }
            }
            finally
            {
                this.subroutineDepth--;
            }
        }

        /// <summary>
        /// Increments the depth only when under the limit. Callers must decrement it after a true
        /// result.
        /// </summary>
        private bool EnterSubroutine()
        {
            if (this.subroutineDepth >= MaxSubroutineDepth)
            {
                LogManager.getApplicationLogger().error(new StringBuilder().append("subroutine nesting exceeds ").append(MaxSubroutineDepth).toString());
                return false;
            }
            this.subroutineDepth++;
            return true;
        }

        private void ClearStack()
        {
            this.operandStack.reset();
        }
    }

    public class BitRunWriter : IndexSegment
    {
        private int glyphCount;

        private BitRunWriter(int offset, int length, ByteReader reader, int glyphCount) : base(offset, length, reader)
        {
            this.glyphCount = glyphCount;
        }

        internal static BitRunWriter Create(int offset, int glyphCount, ByteReader reader)
        {
            reader.Seek(offset);
            int length = reader.GetPosition() - offset;
            return new BitRunWriter(offset, length, reader, glyphCount);
        }

        /// <summary>
        /// Scans glyph indices 1 to glyphCount-1, with index 0 skipped, and joins consecutive
        /// selected indices into ranges. Each range is written as its first value and the count of
        /// values after it. For selected 1, 2, 3 and 7 the output is 2, then (1,2), then (7,0).
        /// With nothing selected nothing is written, not even the format byte. selected must be at
        /// least glyphCount long.
        /// </summary>
        internal virtual void WriteBoolRuns(MemoryStream ms, bool[] selected)
        {
            int lastIndex = -1;
            int lastCode = -1;
            int runLength = -1;
            int runCount = 0;
            int index = 1;
            while (index < this.glyphCount)
            {
                if (selected[index])
                {
                    int code = index;
                    if (lastIndex == -1)
                    {
                        lastIndex = index;
                        lastCode = code;
                        runLength = 0;
                    }
                    else if (lastCode == code - 1)
                    {
                        lastIndex = index;
                        lastCode = code;
                        runLength++;
                    }
                    else
                    {
                        if (runCount == 0)
                        {
                            // The format byte is written once, before the first range.
                            ms.write(2);
                        }
                        runCount++;
                        ms.writeShort(lastCode - runLength);
                        ms.writeShort(runLength);
                        lastIndex = index;
                        lastCode = code;
                        runLength = 0;
                    }
                }
                index++;
            }
            // The last open range is written here. If it is the only range, the format byte comes
            // first.
            if (lastIndex != -1)
            {
                if (runCount == 0)
                {
                    ms.write(2);
                }
                ms.writeShort(lastCode - runLength);
                ms.writeShort(runLength);
            }
        }

        /// <summary>
        /// Writes the same range layout as WriteBoolRuns from a list of Characters, in list order.
        /// A code extends a range only when it is exactly one more than the previous code, so
        /// unsorted or repeated codes start new ranges. For [0, 65, 66, 69] the output is 2,
        /// (65,1), (69,0).
        /// </summary>
        public static void WriteCodeRuns(MemoryStream ms, List l)
        {
            int lastIndex = -1;
            int lastCode = -1;
            int runLength = -1;
            int runCount = 0;
            int size = l.size();
            // Element 0 is skipped when there are two or more elements. A single-element list is
            // written with that element, and an empty list writes nothing.
            int first = 1;
            if (size < 2)
            {
                first = 0;
            }
            for (int i = first; i < size; i++)
            {
                int code = ((Character)l.get(i)).charValue();
                if (lastIndex == -1)
                {
                    lastIndex = i;
                    lastCode = code;
                    runLength = 0;
                }
                else if (lastCode == code - 1)
                {
                    lastIndex = i;
                    lastCode = code;
                    runLength++;
                }
                else
                {
                    if (runCount == 0)
                    {
                        ms.write(2);
                    }
                    runCount++;
                    ms.writeShort(lastCode - runLength);
                    ms.writeShort(runLength);
                    lastIndex = i;
                    lastCode = code;
                    runLength = 0;
                }
            }
            if (lastIndex != -1)
            {
                if (runCount == 0)
                {
                    ms.write(2);
                }
                ms.writeShort(lastCode - runLength);
                ms.writeShort(runLength);
            }
        }
    }
}
