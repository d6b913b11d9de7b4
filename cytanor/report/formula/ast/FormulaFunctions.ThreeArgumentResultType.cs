/*
 * Works out the result type code of a three-argument formula function call from functionCode and
 * the argument type codes already computed, and checks each argument's code along the way. One
 * switch on functionCode either returns an int type code or throws an error from
 * FormulaBuiltins.BuildTypeMismatchError. That error carries the one-based argument position, the
 * accepted codes, the actual code, the location and the node to blame. Arguments are checked in
 * order, so only the first mismatch is reported. The context parameter is read only by the cases
 * that hand validation to CheckIndexTypes, which receive its AST root.
 */
namespace cytanor.report.formula.ast
{
	public partial class FormulaFunctions : AstNode, global::java.io.Serializable.__Interface
	{
		/// <summary>
		/// Reads argumentTypes[0] through argumentTypes[2], so it needs that array to hold at least
		/// three entries. functionCode, location and arguments are fields of this partial class,
		/// and the method returns the code of the value the call produces.
		/// </summary>
		private int ResolveResultType3(IFormulaRuntimeContext context)
		{
			switch (functionCode)
			{
				// These four codes share one signature: code 6, code 6, then 6 or 7. All of them
				// yield 6, and the third argument's error reports AlternateTypes.
				case 1051:
				case 1057:
				case 1058:
				case 1059:
					// Each check compares codes exactly and coerces nothing. A 7 in the first slot
					// fails here even though the third slot accepts it.
					if (argumentTypes[0] != 6) {
						throw FormulaBuiltins.BuildTypeMismatchError(1, NumberTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (argumentTypes[1] != 6) {
						throw FormulaBuiltins.BuildTypeMismatchError(2, NumberTypes, argumentTypes[1], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (argumentTypes[2] != 6 && argumentTypes[2] != 7) {
						throw FormulaBuiltins.BuildTypeMismatchError(3, AlternateTypes, argumentTypes[2], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					return 6;

				// The first argument must be 262 or 263, and its error lists those two codes
				// inline. The other two arguments must be 6.
				case 1054:
					if (argumentTypes[0] != 262 && argumentTypes[0] != 263) {
						throw FormulaBuiltins.BuildTypeMismatchError(1, new int[] { 262, 263 }, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (argumentTypes[1] != 6) {
						throw FormulaBuiltins.BuildTypeMismatchError(2, NumberTypes, argumentTypes[1], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (argumentTypes[2] != 6) {
						throw FormulaBuiltins.BuildTypeMismatchError(3, NumberTypes, argumentTypes[2], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					return 6;

				// The first argument must be 6, while the second and third may each be 6 or 7. The
				// result is 6.
				case 1055:
				case 1060:
					if (argumentTypes[0] != 6) {
						throw FormulaBuiltins.BuildTypeMismatchError(1, NumberTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (argumentTypes[1] != 6 && argumentTypes[1] != 7) {
						throw FormulaBuiltins.BuildTypeMismatchError(2, DateTypes, argumentTypes[1], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (argumentTypes[2] != 6 && argumentTypes[2] != 7) {
						throw FormulaBuiltins.BuildTypeMismatchError(3, AlternateTypes, argumentTypes[2], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					return 6;

				// This mirrors the group above: the first two arguments accept 6 or 7, and the
				// third must be exactly 6.
				case 1061:
					if (argumentTypes[0] != 6 && argumentTypes[0] != 7) {
						throw FormulaBuiltins.BuildTypeMismatchError(1, AlternateTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (argumentTypes[1] != 6 && argumentTypes[1] != 7) {
						throw FormulaBuiltins.BuildTypeMismatchError(2, AlternateTypes, argumentTypes[1], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (argumentTypes[2] != 6) {
						throw FormulaBuiltins.BuildTypeMismatchError(3, NumberTypes, argumentTypes[2], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					return 6;

				// Only argumentTypes[1] and argumentTypes[2] are examined here. The first argument
				// is accepted with any code, and the result is 11.
				case 1530:
					if (argumentTypes[1] != 11) {
						throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[1], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (argumentTypes[2] != 11) {
						throw FormulaBuiltins.BuildTypeMismatchError(2, DateTypes, argumentTypes[2], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					return 11;

				// The first argument decides what shape the other two must have. Its accepted set
				// is checked first, so the branches below only ever see 6, 7, 10 or 15.
				case 1079:
					if (argumentTypes[0] != 7 && argumentTypes[0] != 6 && argumentTypes[0] != 10 && argumentTypes[0] != 15) {
						throw FormulaBuiltins.BuildTypeMismatchError(1, new int[] { 6, 7, 10, 15 }, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					// With 6 or 7 first, the remaining two must be one 6 and one 11 in either
					// order. A 6 second needs an 11 third, and an 11 second needs a 6 third.
					// Example: (7, 11, 6) passes and returns 11, while (7, 6, 6) fails at argument
					// 3 with DateTypes.
					if (argumentTypes[0] == 6 || argumentTypes[0] == 7) {
						if (argumentTypes[1] != 6 && argumentTypes[1] != 11) {
							throw FormulaBuiltins.BuildTypeMismatchError(2, new int[] { 6, 11 }, argumentTypes[1], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
						}
						if (argumentTypes[1] == 6) {
							if (argumentTypes[2] != 11) {
								throw FormulaBuiltins.BuildTypeMismatchError(3, DateTypes, argumentTypes[2], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
							}
						}
						else if (argumentTypes[2] != 6) {
							throw FormulaBuiltins.BuildTypeMismatchError(3, NumberTypes, argumentTypes[2], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
						}
					}
					// With 10 or 15 first, both remaining arguments must be 11. This block and the
					// one above never both run, because the first argument's code was already
					// narrowed.
					if (argumentTypes[0] == 10 || argumentTypes[0] == 15) {
						if (argumentTypes[1] != 11) {
							throw FormulaBuiltins.BuildTypeMismatchError(2, DateTypes, argumentTypes[1], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
						}
						if (argumentTypes[2] != 11) {
							throw FormulaBuiltins.BuildTypeMismatchError(3, DateTypes, argumentTypes[2], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
						}
					}
					// Every accepted shape gives result 11, whichever branch ran.
					return 11;

				// Two 6 codes followed by an 11 give result 11.
				case 1080:
					if (argumentTypes[0] != 6) {
						throw FormulaBuiltins.BuildTypeMismatchError(1, NumberTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (argumentTypes[1] != 6) {
						throw FormulaBuiltins.BuildTypeMismatchError(2, NumberTypes, argumentTypes[1], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (argumentTypes[2] != 11) {
						throw FormulaBuiltins.BuildTypeMismatchError(3, DateTypes, argumentTypes[2], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					return 11;

				// The braces give this switch section its own scope for numericFirst and
				// expectedThird, so those locals cannot clash with names in other case sections.
				case 1083:
				{
					// Starts true and flips only when the first argument is 11. Any code other
					// than 6 or 11 has already thrown by then.
					bool numericFirst = true;
					if (argumentTypes[0] != 6) {
						if (argumentTypes[0] != 11) {
							throw FormulaBuiltins.BuildTypeMismatchError(1, new int[] { 6, 11 }, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
						}
						numericFirst = false;
					}
					if (argumentTypes[1] != 11) {
						throw FormulaBuiltins.BuildTypeMismatchError(2, DateTypes, argumentTypes[1], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					// The third argument must be whichever of 6 or 11 the first one was not. (6,
					// 11, 11) and (11, 11, 6) pass, but (6, 11, 6) fails at argument 3. That error
					// lists only the single expected code.
					int expectedThird = numericFirst ? 11 : 6;
					if (argumentTypes[2] != expectedThird) {
						throw FormulaBuiltins.BuildTypeMismatchError(3, new int[] { expectedThird }, argumentTypes[2], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					// Both valid orderings give result 6.
					return 6;
				}

				// Two 11 codes followed by a 6 give result 6.
				case 1084:
				case 1085:
					if (argumentTypes[0] != 11) {
						throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (argumentTypes[1] != 11) {
						throw FormulaBuiltins.BuildTypeMismatchError(2, DateTypes, argumentTypes[1], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (argumentTypes[2] != 6) {
						throw FormulaBuiltins.BuildTypeMismatchError(3, NumberTypes, argumentTypes[2], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					return 6;

				// An 11 followed by two 6 codes gives result 11.
				case 1086:
					if (argumentTypes[0] != 11) {
						throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (argumentTypes[1] != 6) {
						throw FormulaBuiltins.BuildTypeMismatchError(2, NumberTypes, argumentTypes[1], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (argumentTypes[2] != 6) {
						throw FormulaBuiltins.BuildTypeMismatchError(3, NumberTypes, argumentTypes[2], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					return 11;

				// The result is the same code 267 that the first argument was required to have.
				// The third argument must be 8.
				case 1092:
					if (argumentTypes[0] != 267) {
						throw FormulaBuiltins.BuildTypeMismatchError(1, new int[] { 267 }, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (argumentTypes[1] != 11) {
						throw FormulaBuiltins.BuildTypeMismatchError(2, DateTypes, argumentTypes[1], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (argumentTypes[2] != 8) {
						throw FormulaBuiltins.BuildTypeMismatchError(3, new int[] { 8 }, argumentTypes[2], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					return 267;

				// All three arguments must be 11, and the result is 11.
				case 1093:
				case 1272:
					if (argumentTypes[0] != 11) {
						throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (argumentTypes[1] != 11) {
						throw FormulaBuiltins.BuildTypeMismatchError(2, DateTypes, argumentTypes[1], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (argumentTypes[2] != 11) {
						throw FormulaBuiltins.BuildTypeMismatchError(3, DateTypes, argumentTypes[2], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					return 11;

				// The argument codes 11, 11, 6 give result 267.
				case 1095:
					if (argumentTypes[0] != 11) {
						throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (argumentTypes[1] != 11) {
						throw FormulaBuiltins.BuildTypeMismatchError(2, DateTypes, argumentTypes[1], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (argumentTypes[2] != 6) {
						throw FormulaBuiltins.BuildTypeMismatchError(3, NumberTypes, argumentTypes[2], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					return 267;

				// This group, the next two and the group at 1277 all pass the three codes to
				// CheckIndexTypes, along with expected code 6 and the context's AST root. They
				// differ only in the code returned, which is 9 here.
				case 1103:
				case 1106:
				case 1109:
					CheckIndexTypes(context.GetAstRoot(), 6, new int[] { argumentTypes[0], argumentTypes[1], argumentTypes[2] });
					return 9;

				// Validation is the same as the group above; the result is 10.
				case 1104:
				case 1107:
				case 1110:
					CheckIndexTypes(context.GetAstRoot(), 6, new int[] { argumentTypes[0], argumentTypes[1], argumentTypes[2] });
					return 10;

				// Validation is the same again; the result is 15.
				case 1105:
				case 1108:
					CheckIndexTypes(context.GetAstRoot(), 6, new int[] { argumentTypes[0], argumentTypes[1], argumentTypes[2] });
					return 15;

				// The argument codes 6, 8, 6 give result 11.
				case 1122:
					if (argumentTypes[0] != 6) {
						throw FormulaBuiltins.BuildTypeMismatchError(1, NumberTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (argumentTypes[1] != 8) {
						throw FormulaBuiltins.BuildTypeMismatchError(2, new int[] { 8 }, argumentTypes[1], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (argumentTypes[2] != 6) {
						throw FormulaBuiltins.BuildTypeMismatchError(3, NumberTypes, argumentTypes[2], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					return 11;

				// The third argument may be 15 or 9, but the result is 15 either way.
				case 1124:
					if (argumentTypes[0] != 11) {
						throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (argumentTypes[1] != 6) {
						throw FormulaBuiltins.BuildTypeMismatchError(2, NumberTypes, argumentTypes[1], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (argumentTypes[2] != 15 && argumentTypes[2] != 9) {
						throw FormulaBuiltins.BuildTypeMismatchError(3, new int[] { 15, 9 }, argumentTypes[2], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					return 15;

				// The first argument must be 11. The rules for the other two depend on whether
				// code 10 appears in either of them.
				case 1125:
					if (argumentTypes[0] != 11) {
						throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					// A 10 in either the second or third slot selects the else branch, which needs
					// 10 in both slots. Otherwise both must be 15 or 9. Example: (11, 10, 15)
					// fails at argument 3 with {10}, while (11, 9, 15) passes.
					if (argumentTypes[1] != 10 && argumentTypes[2] != 10) {
						if (argumentTypes[1] != 15 && argumentTypes[1] != 9) {
							// Errors in this case pass arguments[1] or arguments[2] as the node
							// instead of this, so the failing argument itself is named.
							throw FormulaBuiltins.BuildTypeMismatchError(2, new int[] { 15, 9, 10 }, argumentTypes[1], location, arguments[1], FormulaComparer.TypeMismatchKind.FunctionMismatch);
						}
						if (argumentTypes[2] != 15 && argumentTypes[2] != 9) {
							throw FormulaBuiltins.BuildTypeMismatchError(3, new int[] { 15, 9, 10 }, argumentTypes[2], location, arguments[2], FormulaComparer.TypeMismatchKind.FunctionMismatch);
						}
					}
					else {
						if (argumentTypes[1] != 10) {
							throw FormulaBuiltins.BuildTypeMismatchError(2, new int[] { 10 }, argumentTypes[1], location, arguments[1], FormulaComparer.TypeMismatchKind.FunctionMismatch);
						}
						if (argumentTypes[2] != 10) {
							throw FormulaBuiltins.BuildTypeMismatchError(3, new int[] { 10 }, argumentTypes[2], location, arguments[2], FormulaComparer.TypeMismatchKind.FunctionMismatch);
						}
					}
					// Every accepted combination gives result 6.
					return 6;

				// The second argument accepts 15 or 9, and the third must be 6; the result is 6.
				case 1126:
					if (argumentTypes[0] != 11) {
						throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (argumentTypes[1] != 15 && argumentTypes[1] != 9) {
						throw FormulaBuiltins.BuildTypeMismatchError(2, new int[] { 15 }, argumentTypes[1], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (argumentTypes[2] != 6) {
						throw FormulaBuiltins.BuildTypeMismatchError(3, NumberTypes, argumentTypes[2], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					return 6;

				// The first argument must be 8. The other two may have any code that
				// FormulaEngine2 classifies as neither array nor range.
				case 1201:
					if (argumentTypes[0] != 8) {
						throw FormulaBuiltins.BuildTypeMismatchError(1, new int[] { 8 }, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (FormulaEngine2.isArray(argumentTypes[1]) || FormulaEngine2.isRange(argumentTypes[1])) {
						throw FormulaBuiltins.BuildTypeMismatchError(2, new int[] { 6, 7, 11, 8, 9, 10, 15, 20 }, argumentTypes[1], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (FormulaEngine2.isArray(argumentTypes[2]) || FormulaEngine2.isRange(argumentTypes[2])) {
						throw FormulaBuiltins.BuildTypeMismatchError(3, new int[] { 6, 7, 11, 8, 9, 10, 15, 20 }, argumentTypes[2], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					// The second and third codes must be identical, with no widening between them.
					// The error uses ReportErrorCode.fgh, is positioned at the third argument
					// through ResolvePosition, and carries the second argument's type string
					// twice.
					if (argumentTypes[1] != argumentTypes[2]) {
						string dl = FormulaEngine2.getValueTypeString(argumentTypes[1]);
						throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.fgh, FormulaBuiltins.ResolvePosition(arguments[2], location), new object[] { "iif", dl, dl });
					}
					// The result is the code the two matching arguments share, so (8, 11, 11)
					// yields 11.
					return argumentTypes[1];

				// Validation goes to CheckIndexTypes with expected code 6, and all seven codes
				// yield 6.
				case 1277:
				case 1288:
				case 1289:
				case 1290:
				case 1291:
				case 1292:
				case 1330:
					CheckIndexTypes(context.GetAstRoot(), 6, new int[] { argumentTypes[0], argumentTypes[1], argumentTypes[2] });
					return 6;

				// The first argument must be 9, 15 or 10, and both others must be 11.
				case 1360:
				case 1361:
					if (argumentTypes[0] != 9 && argumentTypes[0] != 15 && argumentTypes[0] != 10) {
						throw FormulaBuiltins.BuildTypeMismatchError(1, new int[] { 9, 15, 10 }, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (argumentTypes[1] != 11) {
						throw FormulaBuiltins.BuildTypeMismatchError(2, DateTypes, argumentTypes[1], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (argumentTypes[2] != 11) {
						throw FormulaBuiltins.BuildTypeMismatchError(3, DateTypes, argumentTypes[2], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					// Both codes run the same checks and differ only in the result: 1360 gives 15
					// and 1361 gives 10.
					if (functionCode == 1360)
						return 15;
					return 10;

				// The first two arguments only need to pass FormulaEngine2.isArray, not match an
				// exact code. Their errors list 262 and 263 as the expected codes.
				case 1183:
					if (!FormulaEngine2.isArray(argumentTypes[0])) {
						throw FormulaBuiltins.BuildTypeMismatchError(1, new int[] { 262, 263 }, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (!FormulaEngine2.isArray(argumentTypes[1])) {
						throw FormulaBuiltins.BuildTypeMismatchError(2, new int[] { 262, 263 }, argumentTypes[1], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (argumentTypes[2] != 6) {
						throw FormulaBuiltins.BuildTypeMismatchError(3, NumberTypes, argumentTypes[2], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					return 6;

				// The first two arguments must be 11. The third passes on any code
				// FormulaEngine2.isArray accepts, and its error lists 256.
				case 1341:
					if (argumentTypes[0] != 11) {
						throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (argumentTypes[1] != 11) {
						throw FormulaBuiltins.BuildTypeMismatchError(2, DateTypes, argumentTypes[1], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					if (!FormulaEngine2.isArray(argumentTypes[2])) {
						throw FormulaBuiltins.BuildTypeMismatchError(3, new int[] { 256 }, argumentTypes[2], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					return 11;

				// A function code not listed above raises ReportErrorCode.fgt with the integer 3
				// and the node's toString() text.
				default:
					throw FormulaBuiltins.CreateErrorWithArgs(cytanor.report.i18n.ReportErrorCode.fgt, this, new object[] { global::java.lang.Integer.valueOf(3), toString() });
			}
		}
	}
}
