/*
 * Encodes integers and operators into compact bytes. Each integer gets one of five formats by its
 * range, taking 1 to 5 bytes. GetNumberFormat picks the format, NumberSizes gives its byte count,
 * and EncodeNumber or WriteNumber emits the bytes into an array or a MemoryStream. EncodeCommand
 * puts the operand bytes first and the operator bytes after them. All methods are static, and the
 * size table is the only state.
 */
using cytanor.logging;
using cytanor.shared.utils;
using java.lang;

namespace cytanor.font.type1.structs
{
	public class CharStringEncoder : java.lang.Object
	{
		/// <summary>
		/// Byte count per format, indexed by format minus 1: formats 1 to 5 take 1, 2, 2, 3 and 5
		/// bytes.
		/// </summary>
		private static readonly int[] NumberSizes;

		internal static int GetNumberSize(int i)
		{
			int num = GetNumberFormat(i);
			return NumberSizes[num - 1];
		}

		/// <summary>
		/// Codes 1030, 1036 and 1037 take two bytes because they are written as 12 followed by the
		/// code minus 1000.
		/// </summary>
		internal static int GetCommandLength(int command)
		{
			switch (command)
			{
				case 1:
				case 4:
				case 15:
				case 16:
				case 17:
				case 18:
				case 19:
					return 1;
				case 1030:
				case 1036:
				case 1037:
					return 2;
			}
			string message = "unexpected cmd  " + command;
			throw new IllegalArgumentException(message);
		}

		/// <summary>
		/// Ranges are -107..107 for format 1, 108..1131 for 2, -1131..-108 for 3, the rest of the
		/// signed 16-bit range for 4, and anything else for 5. For example 500 gives 2, -2000 gives
		/// 4 and 40000 gives 5.
		/// </summary>
		internal static int GetNumberFormat(int i)
		{
			bool flag = i > -108 && i < 108;
			int result;
			if (flag)
			{
				result = 1;
			}
			else
			{
				bool flag2 = i > 107 & i < 1132;
				if (flag2)
				{
					result = 2;
				}
				else
				{
					bool flag3 = i > -1132 && i < -107;
					if (flag3)
					{
						result = 3;
					}
					else
					{
						bool flag4 = i > -32769 && i < 32768;
						if (flag4)
						{
							result = 4;
						}
						else
						{
							result = 5;
						}
					}
				}
			}
			return result;
		}

		internal static int GetFormatSize(int format)
		{
			return NumberSizes[format - 1];
		}

		/// <summary>
		/// Writes i3 in format i1 into barr starting at index i2 and returns the index after the
		/// last byte written. An unknown format is only logged and writes nothing.
		/// </summary>
		private static int EncodeNumber(int i1, byte[] barr, int i2, int i3)
		{
			switch (i1)
			{
				case 1:
				{
					bool flag = i3 > 107;
					if (flag)
					{
						string message = "the value for operator type 1 must be less then 108: " + i3;
						throw new IllegalArgumentException(message);
					}
					// Shifts -107..107 onto bytes 32..246, so 0 becomes 139.
					barr[i2++] = (byte)(i3 + 139);
					break;
				}
				case 2:
				{
					bool flag2 = i3 < 108 || i3 > 1131;
					if (flag2)
					{
						string message2 = "the value for operator type 2 must be between 108 and 1131: " + i3;
						throw new IllegalArgumentException(message2);
					}
					// For 200, 200-108 is 92, giving bytes 247 and 92. The first byte ranges over
					// 247..250.
					int num5 = (i3 - 108) / 256 + 247;
					int num6 = (i3 - 108) % 256;
					barr[i2++] = (byte)num5;
					barr[i2++] = (byte)num6;
					break;
				}
				case 3:
				{
					// Mirrors format 2: -200 gives bytes 251 and 92, and the first byte ranges
					// over 251..254.
					int num8 = -(i3 + 108) / 256 + 251;
					int num9 = (-(i3 + 108)) % 256;
					barr[i2++] = (byte)num8;
					barr[i2++] = (byte)num9;
					break;
				}
				case 4:
				{
					bool flag3 = i3 > 32767;
					if (flag3)
					{
						string message3 = "the value for operator type 3 must be less then 32768: " + i3;
						throw new IllegalArgumentException(message3);
					}
					// Writes prefix 28, then the low 16 bits with the high byte first.
					int num12 = 28;
					int num13 = i3 >> 8 & 255;
					int num14 = i3 & 255;
					barr[i2++] = (byte)num12;
					barr[i2++] = (byte)num13;
					barr[i2++] = (byte)num14;
					break;
				}
				case 5:
				{
					int num17 = 29;
					int num18 = i3 >> 24 & 255;
					int num19 = i3 >> 16 & 255;
					int num20 = i3 >> 8 & 255;
					int num21 = i3 & 255;
					barr[i2++] = (byte)num17;
					barr[i2++] = (byte)num18;
					barr[i2++] = (byte)num19;
					barr[i2++] = (byte)num20;
					barr[i2++] = (byte)num21;
					break;
				}
				default:
				{
					string message4 = " default shift " + i1;
					LogManager.getApplicationLogger().error(message4);
					break;
				}
			}
			return i2;
		}

		/// <summary>
		/// Uses the same byte layout as EncodeNumber, but picks the format from the value itself.
		/// </summary>
		internal static void WriteNumber(int i, MemoryStream ms)
		{
			switch (GetNumberFormat(i))
			{
				case 1:
				{
					ms.write(i + 139);
					break;
				}
				case 2:
				{
					int num2 = (i - 108) / 256 + 247;
					int num3 = (i - 108) % 256;
					ms.write(num2);
					ms.write(num3);
					break;
				}
				case 3:
				{
					int num4 = -(i + 108) / 256 + 251;
					int num5 = (-(i + 108)) % 256;
					ms.write(num4);
					ms.write(num5);
					break;
				}
				case 4:
				{
					int num6 = 28;
					int num7 = i >> 8 & 255;
					int num8 = i & 255;
					ms.write(num6);
					ms.write(num7);
					ms.write(num8);
					break;
				}
				case 5:
				{
					int num9 = 29;
					int num10 = i >> 24 & 255;
					int num11 = i >> 16 & 255;
					int num12 = i >> 8 & 255;
					int num13 = i & 255;
					ms.write(num9);
					ms.write(num10);
					ms.write(num11);
					ms.write(num12);
					ms.write(num13);
					break;
				}
			}
		}

		/// <summary>
		/// All operands share one format, so the caller must pick one wide enough for every number.
		/// Example: command 1036 with format 1 and numbers 5 and -3 gives 4 bytes: 144, 136, 12,
		/// 36. An unlisted command throws in GetCommandLength before anything is allocated.
		/// </summary>
		internal static byte[] EncodeCommand(int command, int format, params int[] number)
		{
			int num = GetCommandLength(command) + GetFormatSize(format) * number.Length;
			byte[] array = new byte[num];
			int num2 = 0;
			int[] array2 = number;
			int num3 = array2.Length;
			for (int j = 0; j < num3; j++)
			{
				int num4 = array2[j];
				num2 = EncodeNumber(format, array, num2, num4);
			}
			switch (command)
			{
				case 1:
				case 4:
				case 15:
				case 16:
				case 17:
				case 18:
				case 19:
					array[num2++] = (byte)command;
					break;
				case 1030:
					array[num2++] = 12;
					array[num2++] = 30;
					break;
				case 1036:
					array[num2++] = 12;
					array[num2++] = 36;
					break;
				case 1037:
					array[num2++] = 12;
					array[num2++] = 37;
					break;
			}
			return array;
		}

		static CharStringEncoder()
		{
			NumberSizes = new int[] { 1, 2, 2, 3, 5 };
		}
	}
}
