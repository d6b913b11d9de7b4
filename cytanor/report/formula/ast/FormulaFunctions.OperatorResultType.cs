/*
 * Works out the result type code of a two-argument built-in function node. functionCode picks a
 * case, and that case checks argumentTypes[0] and argumentTypes[1] against the codes the function
 * accepts, then returns the code of the value it produces. A rejected argument throws the
 * exception built by FormulaBuiltins.BuildTypeMismatchError, which is given the 1-based argument
 * position, an expected-codes list, the actual code, the node's location, the node itself and the
 * FunctionMismatch kind. The method reads fields shared across the partial FormulaFunctions class
 * (functionCode, argumentTypes, arguments, cachedIndex, location), so these must be set before it
 * runs. An unlisted functionCode ends in an UnknownFunction error.
 */
using System.Runtime.CompilerServices;
using cytanor.report.formula;
using cytanor.report.i18n;
using IKVM.Attributes;
using java.io;
using java.lang;
using TypeMismatchKind = cytanor.report.formula.FormulaComparer.TypeMismatchKind;

namespace cytanor.report.formula.ast
{
	public partial class FormulaFunctions : AstNode, Serializable.__Interface
	{
		/// <summary>
		/// Returns a type code, not a value. Almost every case indexes both argumentTypes[0] and
		/// argumentTypes[1], so the array must hold at least two entries. Case 1183 also depends on
		/// cachedIndex, and case 1520 reads the arguments node list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[] {
			153, 62, 162, byte.MaxValue, 163, 60, 73, 119, 103, 159,
			3, 119, 103, 159, 3, 108, 131, 227, 69, 119,
			104, 102, 102, 159, 3, 108, 103, 159, 3, 227,
			70, 127, 0, 105, 103, 159, 4, 108, 104, 159,
			4, 163, 127, 0, 105, 106, 106, 159, 4, 108,
			105, 106, 159, 4, 131, 108, 105, 106, 159, 4,
			127, 0, 105, 106, 106, 159, 4, 227, 69, 120,
			105, 102, 103, 159, 4, 125, 105, 102, 102, 103,
			103, 103, 159, 4, 132, 108, 104, 159, 4, 108,
			104, 159, 4, 196, 109, 104, 159, 4, 109, 104, 159,
			4, 131, 109, 104, 159, 4, 108, 104, 159, 4,
			196, 109, 104, 159, 4, 108, 104, 159, 4, 164,
			112, 105, 106, 159, 4, 109, 104, 159, 4, 132,
			109, 104, 159, 4, 109, 104, 159, 4, 167, 109,
			105, 103, 159, 4, 109, 105, 103, 159, 4, 132,
			109, 105, 103, 159, 4, 108, 104, 159, 4, 163,
			108, 104, 159, 4, 108, 105, 102, 159, 4, 132,
			108, 104, 159, 4, 109, 104, 159, 4, 132, 109,
			104, 159, 4, 121, 105, 103, 103, 159, 4, 163,
			109, 105, 103, 159, 4, 108, 104, 159, 4, 132,
			127, 6, 105, 103, 159, 4, 108, 104, 159, 4,
			228, 78, 108, 104, 159, 4, 108, 104, 159, 4,
			131, 109, 104, 159, 4, 109, 104, 159, 4, 132,
			109, 104, 159, 4, 124, 105, 103, 106, 159, 4,
			131, 109, 105, 103, 159, 4, 108, 104, 159, 4,
			132, 109, 104, 159, 4, 108, 104, 159, 4, 131,
			109, 104, 159, 4, 109, 104, 159, 4, 132, 109,
			104, 159, 4, 109, 105, 103, 159, 4, 132, 109,
			104, 159, 4, 108, 105, 102, 159, 4, 131, 109,
			104, 159, 4, 108, 105, 102, 159, 4, 131, 121,
			132, 104, 159, 4, 121, 131, 104, 223, 4, 109,
			104, 159, 4, 109, 104, 159, 4, 110, 100, 110,
			132, 164, 109, 104, 159, 4, 112, 113, 159, 4,
			132, 109, 104, 159, 4, 109, 104, 159, 4, 132,
			109, 105, 103, 159, 4, 109, 104, 159, 4, 144,
			117, 106, 180, 131, 100, 223, 2, 132, 127, 6,
			115, 105, 140, 137, 106, 107, 159, 5, 108, 104,
			159, 4, 191, 4, 131, 110, 159, 9, 105, 106,
			102, 103, 103, 107, 159, 5, byte.MaxValue, 70, 75, 102, byte.MaxValue,
			16, 71, 163, 107, 105, 106, 106, 159, 4, 227,
			75, 164
		})]
		private int ResolveOperatorResultType(IFormulaRuntimeContext context)
		{
			// In most cases argument 1 is checked before argument 2, so when both are wrong the
			// error names position 1. Case 1079 is the exception and checks argument 2 first.
			switch (functionCode)
			{
			case 1003:
			case 1004:
			case 1005:
			case 1015:
			case 1016:
			case 1017:
			case 1018:
				// Either operand may be code 6 or code 7, in any mix.
				if (argumentTypes[0] != 6 && argumentTypes[0] != 7)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(1, AlternateTypes, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
				}
				if (argumentTypes[1] != 6 && argumentTypes[1] != 7)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(2, AlternateTypes, argumentTypes[1], location, this, TypeMismatchKind.FunctionMismatch);
				}
				// The result follows only the first operand. For example, (7,6) gives 7, while
				// (6,7) gives 6.
				if (argumentTypes[0] == 7)
				{
					return 7;
				}
				return 6;
			// The first operand accepts 6 or 7 as in the group above, but the second must be
			// exactly 6 and the result is always 6.
			case 1039:
			case 1040:
				if (argumentTypes[0] != 6 && argumentTypes[0] != 7)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(1, new int[2] { 26, 27 }, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
				}
				if (argumentTypes[1] != 6)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(2, NumberTypes, argumentTypes[1], location, this, TypeMismatchKind.FunctionMismatch);
				}
				return 6;
			case 1041:
			case 1042:
			case 1043:
			case 1044:
				// Any code that FormulaEngine2 treats as neither an array nor a range passes for
				// the first argument. Only array and range codes are refused here.
				if (FormulaEngine2.isArray(argumentTypes[0]) || FormulaEngine2.isRange(argumentTypes[0]))
				{
					throw FormulaBuiltins.BuildTypeMismatchError(1, new int[1] { 20 }, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
				}
				if (argumentTypes[1] != 6)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(2, NumberTypes, argumentTypes[1], location, this, TypeMismatchKind.FunctionMismatch);
				}
				return 6;
			case 1053:
				// The accepted first-argument codes 262 and 263 are 256 plus 6 and 256 plus 7.
				if (argumentTypes[0] != 262 && argumentTypes[0] != 263)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(1, new int[2] { 262, 263 }, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
				}
				if (argumentTypes[1] != 6)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(2, new int[1] { 262 }, argumentTypes[1], location, this, TypeMismatchKind.FunctionMismatch);
				}
				return 6;
			case 1056:
				// Mirrors case 1053 with the positions swapped: the plain 6 comes first and the
				// 262/263 code second.
				if (argumentTypes[0] != 6)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(1, new int[1] { 262 }, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
				}
				if (argumentTypes[1] != 262 && argumentTypes[1] != 263)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(2, new int[2] { 262, 263 }, argumentTypes[1], location, this, TypeMismatchKind.FunctionMismatch);
				}
				return 6;
			case 1079:
				// Argument 2 is validated first, so a bad second argument is reported even when
				// the first is also wrong.
				if (argumentTypes[1] != 6 && argumentTypes[1] != 11)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(2, new int[2] { 6, 11 }, argumentTypes[1], location, this, TypeMismatchKind.FunctionMismatch);
				}
				// The test argumentTypes[0] - 256 > 0 refuses every code above 256. For example,
				// 262 gives 6 and fails, while 256 gives 0 and passes. Code 8 is refused
				// separately.
				if (argumentTypes[0] == 8 || argumentTypes[0] - 256 > 0)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(1, new int[5] { 6, 7, 9, 10, 15 }, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
				}
				return 11;
			case 1080:
				if (argumentTypes[0] != 6)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(1, NumberTypes, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
				}
				if (argumentTypes[1] != 6)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(2, NumberTypes, argumentTypes[1], location, this, TypeMismatchKind.FunctionMismatch);
				}
				return 11;
			// These four codes share one rule: a code-11 first argument and a code-6 second
			// argument produce 11.
			case 1081:
			case 1086:
			case 1087:
			case 1088:
				if (argumentTypes[0] != 11)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
				}
				if (argumentTypes[1] != 6)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(2, NumberTypes, argumentTypes[1], location, this, TypeMismatchKind.FunctionMismatch);
				}
				return 11;
			case 1083:
			case 1084:
			case 1085:
				if (argumentTypes[0] != 11)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
				}
				if (argumentTypes[1] != 11)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(2, DateTypes, argumentTypes[1], location, this, TypeMismatchKind.FunctionMismatch);
				}
				return 6;
			// The first argument must be 267, the code that case 1095 returns for two code-11
			// arguments.
			case 1092:
			case 1094:
				if (argumentTypes[0] != 267)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(1, new int[1] { 267 }, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
				}
				if (argumentTypes[1] != 11)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(2, DateTypes, argumentTypes[1], location, this, TypeMismatchKind.FunctionMismatch);
				}
				return 11;
			case 1095:
				if (argumentTypes[0] != 11)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
				}
				if (argumentTypes[1] != 11)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(2, DateTypes, argumentTypes[1], location, this, TypeMismatchKind.FunctionMismatch);
				}
				// Two code-11 arguments yield 267, which cases 1092, 1094 and 1297 accept as
				// input.
				return 267;
			case 1105:
				if (argumentTypes[0] != 9)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(1, new int[1] { 9 }, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
				}
				if (argumentTypes[1] != 10)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(2, new int[1] { 10 }, argumentTypes[1], location, this, TypeMismatchKind.FunctionMismatch);
				}
				// A 9 followed by a 10 yields 15, the code that cases 1261, 1299 and 1126 accept.
				return 15;
			case 1117:
				if (argumentTypes[0] != 9)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(1, new int[1] { 9 }, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
				}
				if (argumentTypes[1] != 6)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(2, NumberTypes, argumentTypes[1], location, this, TypeMismatchKind.FunctionMismatch);
				}
				return 6;
			case 1121:
			case 1122:
				if (argumentTypes[0] != 6)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(1, NumberTypes, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
				}
				// Only code 8 is allowed as the second argument, and the result is 11.
				if (argumentTypes[1] != 8)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(2, new int[1] { 8 }, argumentTypes[1], location, this, TypeMismatchKind.FunctionMismatch);
				}
				return 11;
			case 1126:
				if (argumentTypes[0] != 11)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
				}
				// The second argument may be 15 or 9, listed in that order in the error.
				if (argumentTypes[1] != 15 && argumentTypes[1] != 9)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(2, new int[2] { 15, 9 }, argumentTypes[1], location, this, TypeMismatchKind.FunctionMismatch);
				}
				return 6;
			case 1183:
			{
				// num is a flag that shifts the position named in some errors below from 1 to 2.
				int num = 0;
				switch (cachedIndex)
				{
				// cachedIndex 15, 16 and 18 set the flag; every other index leaves it 0.
				case 15:
				case 16:
				case 18:
					num = 1;
					break;
				}
				// The first argument must be an array or a range. Scalars are refused before
				// anything else is checked.
				if (!FormulaEngine2.isArray(argumentTypes[0]) && !FormulaEngine2.isRange(argumentTypes[0]))
				{
					// The expected list is {256}, extended to {256, 128} when cachedIndex is 4 or
					// 5, the only indexes later allowed a range.
					int[] array3 = ((cachedIndex == 4 || cachedIndex == 5) ? new int[2] : new int[1]);
					array3[0] = 256;
					if (cachedIndex == 4 || cachedIndex == 5)
					{
						array3[1] = 128;
					}
					int num2 = ((num != 0) ? 2 : 1);
					throw FormulaBuiltins.BuildTypeMismatchError(num2, array3, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
				}
				// The second argument must be 6. This error names position 1 regardless of the num
				// flag.
				if (argumentTypes[1] != 6)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(1, NumberTypes, argumentTypes[1], location, this, TypeMismatchKind.FunctionMismatch);
				}
				// An array with cachedIndex 6 or 9 returns 6 at once, before the element code is
				// examined or ranges are refused.
				if (FormulaEngine2.isArray(argumentTypes[0]) && (cachedIndex == 6 || cachedIndex == 9))
				{
					return 6;
				}
				// Masking with 0x7F keeps the low seven bits as the element code. For example, 262
				// & 0x7F = 6 and 263 & 0x7F = 7.
				int num3 = argumentTypes[0] & 0x7F;
				// Ranges pass only for cachedIndex 4 and 5. For any other index the error lists
				// {256, 6, 11, 15} and uses the position chosen by the num flag.
				if (cachedIndex != 4 && cachedIndex != 5 && FormulaEngine2.isRange(argumentTypes[0]))
				{
					int[] array6 = new int[4] { 256, 6, 11, 15 };
					int num4 = ((num != 0) ? 2 : 1);
					throw FormulaBuiltins.BuildTypeMismatchError(num4, array6, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
				}
				switch (cachedIndex)
				{
				// These indexes require element code 6. The error names position 2 and reports the
				// full first-argument code, not the masked one.
				case 1:
				case 2:
				case 3:
				case 7:
				case 8:
				case 10:
				case 11:
				case 12:
					if (num3 != 6)
					{
						throw FormulaBuiltins.BuildTypeMismatchError(2, new int[1] { 262 }, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
					}
					return 6;
				// Any element code is accepted for these indexes, and the result is fixed at 6.
				case 6:
				case 9:
				case 14:
				case 19:
					return 6;
				// Index 0 accepts element 6 or 7 but always returns 6. For example, 263 masks to 7
				// and still yields 6.
				case 0:
					if (num3 == 6 || num3 == 7)
					{
						return 6;
					}
					throw FormulaBuiltins.BuildTypeMismatchError(1, new int[2] { 262, 263 }, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
				// All remaining indexes, including 4, 5 and the flagged 15, 16 and 18, return the
				// element code itself. For example, a first argument of 263 yields 7.
				default:
					return num3;
				}
			}
			case 1252:
				// Both operands must be 11. Because the check is combined, a bad second argument
				// is still reported as position 1 with the first argument's code.
				if (argumentTypes[0] == 11 && argumentTypes[1] == 11)
				{
					return 11;
				}
				throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
			case 1260:
				if (argumentTypes[0] != 9)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(1, new int[1] { 9 }, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
				}
				if (argumentTypes[1] != 6)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(2, NumberTypes, argumentTypes[1], location, this, TypeMismatchKind.FunctionMismatch);
				}
				// A code-9 argument and a code-6 argument keep the result code 9.
				return 9;
			case 1261:
				// Codes 15, 9 and 11 are all accepted, though the error lists only 15.
				if (argumentTypes[0] != 15 && argumentTypes[0] != 9 && argumentTypes[0] != 11)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(1, new int[1] { 15 }, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
				}
				if (argumentTypes[1] != 6)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(2, NumberTypes, argumentTypes[1], location, this, TypeMismatchKind.FunctionMismatch);
				}
				return 11;
			// These codes all take two code-6 operands and return 6.
			case 1276:
			case 1278:
			case 1279:
			case 1280:
			case 1281:
			case 1282:
			case 1283:
			case 1284:
			case 1285:
			case 1286:
			case 1287:
			case 1293:
			case 1294:
				if (argumentTypes[0] != 6)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(1, NumberTypes, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
				}
				if (argumentTypes[1] != 6)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(2, NumberTypes, argumentTypes[1], location, this, TypeMismatchKind.FunctionMismatch);
				}
				return 6;
			case 1296:
			case 1306:
			case 1341:
				if (argumentTypes[0] != 11)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
				}
				if (argumentTypes[1] != 11)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(2, DateTypes, argumentTypes[1], location, this, TypeMismatchKind.FunctionMismatch);
				}
				return 11;
			case 1297:
				if (argumentTypes[0] != 11)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
				}
				// The second argument may be 11 or 267, and either way the result is 8.
				if (argumentTypes[1] != 11 && argumentTypes[1] != 267)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(2, new int[2] { 11, 267 }, argumentTypes[1], location, this, TypeMismatchKind.FunctionMismatch);
				}
				return 8;
			case 1299:
				if (argumentTypes[0] != 15)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(1, new int[1] { 15 }, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
				}
				if (argumentTypes[1] != 6)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(2, NumberTypes, argumentTypes[1], location, this, TypeMismatchKind.FunctionMismatch);
				}
				return 15;
			case 1305:
				if (argumentTypes[0] != 11)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
				}
				if (argumentTypes[1] != 6)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(2, NumberTypes, argumentTypes[1], location, this, TypeMismatchKind.FunctionMismatch);
				}
				return 6;
			case 1307:
				if (argumentTypes[0] != 11)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
				}
				if (argumentTypes[1] != 9)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(2, new int[1] { 9 }, argumentTypes[1], location, this, TypeMismatchKind.FunctionMismatch);
				}
				// Code 11 combined with code 9 returns 9.
				return 9;
			case 1308:
				if (argumentTypes[0] != 11)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
				}
				if (argumentTypes[1] != 7)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(2, new int[1] { 7 }, argumentTypes[1], location, this, TypeMismatchKind.FunctionMismatch);
				}
				// Code 11 combined with code 7 returns 7.
				return 7;
			case 1309:
				if (argumentTypes[0] != 11)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
				}
				if (argumentTypes[1] != 8)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(2, new int[1] { 8 }, argumentTypes[1], location, this, TypeMismatchKind.FunctionMismatch);
				}
				// Code 11 combined with code 8 returns 8.
				return 8;
			case 1333:
				if (argumentTypes[0] != 11)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
				}
				// The second argument must be an array as FormulaEngine2 judges it. A range code
				// is refused here, with {256} as the expected list.
				if (!FormulaEngine2.isArray(argumentTypes[1]))
				{
					throw FormulaBuiltins.BuildTypeMismatchError(2, new int[1] { 256 }, argumentTypes[1], location, this, TypeMismatchKind.FunctionMismatch);
				}
				return 11;
			case 1335:
				// Same combined check as case 1252, but the result is 6 instead of 11.
				if (argumentTypes[0] == 11 && argumentTypes[1] == 11)
				{
					return 6;
				}
				throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
			case 1362:
			case 1363:
			case 1364:
				if (argumentTypes[0] != 11)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
				}
				if (argumentTypes[1] != 11)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(2, DateTypes, argumentTypes[1], location, this, TypeMismatchKind.FunctionMismatch);
				}
				// All three codes share the checks and differ only in the result: 1362 gives 9,
				// 1363 gives 10 and 1364 gives 15.
				if (functionCode == 1362)
				{
					return 9;
				}
				if (functionCode == 1363)
				{
					return 10;
				}
				return 15;
			case 1515:
				if (argumentTypes[0] != 6)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(1, NumberTypes, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
				}
				if (argumentTypes[1] != 11)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(2, DateTypes, argumentTypes[1], location, this, TypeMismatchKind.FunctionMismatch);
				}
				// A code-6 argument followed by a code-11 argument yields 15.
				return 15;
			case 1520:
			{
				// The first-argument error lists only {11}, while the second uses DateTypes.
				if (argumentTypes[0] != 11)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(1, new int[1] { 11 }, argumentTypes[0], location, this, TypeMismatchKind.FunctionMismatch);
				}
				if (argumentTypes[1] != 11)
				{
					throw FormulaBuiltins.BuildTypeMismatchError(2, DateTypes, argumentTypes[1], location, this, TypeMismatchKind.FunctionMismatch);
				}
				// The argument node is read only after both type codes pass. When it is a
				// ConstantNode holding a string, that string goes to MatchesLikePattern with an
				// empty input. The return value is discarded, so any exception the call throws
				// leaves this method instead of a result.
				object obj = arguments[1];
				if (obj is ConstantNode)
				{
					object value = ((ConstantNode)obj).value;
					if (value is string)
					{
						string text = (string)value;
						MatchesLikePattern("", text);
					}
				}
				// Whatever the pattern is, once the checks pass the result code is 8.
				return 8;
			}
			default:
				// The error carries Integer 2 and the node's toString() as its arguments, so the
				// message names this node.
				throw FormulaBuiltins.CreateErrorWithArgs(ReportErrorCode.UnknownFunction, this, new object[] { Integer.valueOf(2), toString() });
			}
		}
	}
}
