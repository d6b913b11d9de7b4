/*
 * Provides the runtime helpers of the formula engine. These cover evaluating a node with debugger
 * hooks and null handling, building localized formula errors that carry a source position, LIKE
 * matching, date part and date difference arithmetic, and number or date formatting with patterns
 * and custom separators. EvaluateWithDebug lets a debugger on the IFormulaRuntimeContext answer a
 * call first, applies the context's null behavior through GetDefaultValue, and turns failures into
 * ReportExceptions using the error builders. The static error builders share one rule: a node that
 * is an IAstNode lends its position and the error is wrapped in a FormulaException, while any
 * other node gives a plain ReportException. The instance helpers depend on the localeContext given
 * to the constructor, which supplies the locale, fallback locale and currency.
 */
namespace cytanor.report.formula.ast
{
	[global::System.Serializable]
	[global::IKVM.Attributes.SourceFile(@"SourceFile")]
	public class FormulaBuiltins : global::cytanor.report.formula.FormulaComparer
	{
		/// <summary>
		/// Empty static hook; calling it forces the static constructor below to run.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void StaticInit()
		{
		}
		
		/// <summary>
		/// Locale source for the instance helpers. GetLocale() feeds calendars and separator
		/// symbols, GetFallbackLocale() feeds the number, currency and date-symbol formats, and
		/// GetCurrency() feeds currency formatting. It is set only by the public constructor, which
		/// also hands it to the base class.
		/// </summary>
		private global::cytanor.report.formula.ILocaleContext localeContext;
		
		/// <summary>
		/// Builds a localized argument-type error. The message key comes from kind.GetLabel() and
		/// gets four arguments: the argument's ordinal, the list of accepted type names, the actual
		/// type name and a line suffix. position is used only for that suffix; the returned
		/// exception takes its position from node when node is an IAstNode.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 101, 162, 103, 107, 107, 141, 109, 159, 13, 240, 57, 234, 73, 127, 28 })]
		internal static global::cytanor.report.ReportException BuildTypeMismatchError(int argumentIndex, int[] expectedTypes, int actualType, cytanor.report.formula.SourceSpan position, global::cytanor.report.formula.Evaluable node, global::cytanor.report.formula.FormulaComparer.TypeMismatchKind kind)
		{
			global::java.lang.StringBuilder typeList = new global::java.lang.StringBuilder();
			// Joins type names as a natural list. Three types a, b, c give "a, b or c", two give
			// "a or b", one gives "a" and an empty array gives an empty text. A comma goes before
			// every middle item, and the localized "or" goes before the last item when there is
			// more than one.
			for (int index = 0; index < expectedTypes.Length; index++)
			{
				if (index != expectedTypes.Length - 1 && index != 0)
				{
					typeList.append(", ");
				}
				if (expectedTypes.Length > 1 && index == expectedTypes.Length - 1)
				{
					typeList.append(" ").append(global::cytanor.report.i18n.Msg.getMsg("or", new object[0])).append(" ");
				}
				typeList.append(global::cytanor.report.formula.FormulaEngine2.getValueTypeString(expectedTypes[index]));
			}
			string message = global::cytanor.report.i18n.Msg.getMsg(kind.GetLabel(), new object[] { GetOrdinalName(argumentIndex, false), typeList.toString(), global::cytanor.report.formula.FormulaEngine2.getValueTypeString(actualType), GetLineSuffix(position, node) });
			// fha is the code used for every type mismatch built here and in CreateTypeMismatch.
			return CreateErrorWithArgs(global::cytanor.report.i18n.ReportErrorCode.fha, node, new object[] { message });
		}
		
		/// <summary>
		/// Returns the node's own position when node is an IAstNode, even if that position is null.
		/// The fallback is used only for a null node or one that is not an IAstNode.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 194, 98, 108, 143 })]
		internal static cytanor.report.formula.SourceSpan ResolvePosition(global::cytanor.report.formula.Evaluable node, cytanor.report.formula.SourceSpan fallback)
		{
			if (node != null && node is global::cytanor.report.formula.ast.IAstNode)
			{
				return ((global::cytanor.report.formula.ast.IAstNode)(object)node).getPosition();
			}
			else
			{
				return fallback;
			}
		}
		
		/// <summary>
		/// Evaluates node under the context's debugger and null behavior and normalizes failures.
		/// In debug mode, handleCall may answer instead of the node; otherwise node.Evaluate runs,
		/// and getNullBehavior() decides whether a null result becomes a typed default or an error.
		/// valueType int.MinValue marks an unknown type and is resolved from the node only when a
		/// default is needed. Failures leave as ReportExceptions, stop signals, or fhj formula
		/// errors wrapping Java errors and runtime exceptions.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "cytanor.report.ReportException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 190, 130, 99, 140, 105, 109, 100, 132, 123, 104, 163, 140, 100, 105, 159, 48, 227, 69, 105, 100, byte.MaxValue, 79, 87, 100, byte.MaxValue, 44, 40, 132, 
106, 109, 106, 105, 138, 100, 123, 132, byte.MaxValue, 86, 75, 100, byte.MaxValue, 44, 52, 132, 106, 191, 81, 229, 69, 100, byte.MaxValue, 44, 58, 
132, 191, 69, 100, byte.MaxValue, 44, 60, 176, 102, 136, 127, 30, 99, 170, 123, 167, 159, 1, 105, 110, 101, 165, 114, 137, 138, 137, 141, 106, 
137, 106, 137, 115, 159, 5 })]
		public static object EvaluateWithDebug(global::cytanor.report.formula.Evaluable node, cytanor.report.formula.SourceSpan position, int valueType, global::cytanor.report.formula.IFormulaRuntimeContext context)
		{
			// Records whether this call switched debug mode on. The finally block then switches it
			// off only for the call that turned it on, including when evaluation throws.
			bool debugModeSet = false;
			try
			{
				if (context.isDebug())
				{
					// In debug mode the node's own position replaces the caller's, so the debugger
					// gets the node's location; a null node position keeps the caller's.
					if (node is global::cytanor.report.formula.ast.IAstNode)
					{
						cytanor.report.formula.SourceSpan nodePosition = ((global::cytanor.report.formula.ast.IAstNode)(object)node).getPosition();
						if (nodePosition != null)
						{
							position = nodePosition;
						}
						// A FormulaFunctions node with function code 1222 turns on the context's
						// debug mode while it evaluates. The same code also makes a
						// FormulaErrorException from this node yield Boolean TRUE in the catch
						// block.
						if (node is global::cytanor.report.formula.ast.FormulaFunctions && ((global::cytanor.report.formula.ast.FormulaFunctions)(object)node).GetFunctionCode() == 1222)
						{
							context.SetDebugMode(true);
							debugModeSet = true;
						}
					}
					// A non-null answer from handleCall short-circuits evaluation. RETURN_NULL is
					// the sentinel for a real null result, because a null answer instead lets
					// evaluation continue normally.
					object debuggerResult = context.handleCall(node, position, valueType, context);
					if (debuggerResult != null)
					{
						if (debuggerResult == global::cytanor.report.formula.debug.IFormulaDebugger.RETURN_NULL)
						{
							return null;
						}
						return debuggerResult;
					}
				}
				try
				{
					// Null behavior 0 skips all null handling (see the last return of this block).
					// Any other value sends a null node or a null result through the checks below.
					if (context.getNullBehavior() != 0)
					{
						if (node == null)
						{
							// A missing node under non-zero behavior yields the default for
							// valueType with the debug note suppressed. valueType is not resolved
							// here, so int.MinValue ends in GetDefaultValue's EmptyMarker.
							return GetDefaultValue(valueType, position, true, context);
						}
						object value = node.Evaluate(context);
						// A ReturnStatement's null result passes through unchanged under every
						// null behavior.
						if (value == null && !(node is global::cytanor.report.formula.ast.ReturnStatement))
						{
							// Behavior 1 substitutes a default. With valueType 6 a null result
							// becomes Integer 0, with valueType 8 it becomes Boolean FALSE, and
							// with a type not listed in GetDefaultValue it becomes EmptyMarker.
							if (context.getNullBehavior() == 1)
							{
								// int.MinValue marks an unknown expected type; asking the node for
								// its own value type gives a typed default instead of EmptyMarker.
								if (valueType == int.MinValue)
								{
									valueType = node.getValueType(context);
								}
								// The debug note about an untyped default is written for every
								// node except a ConstantNode whose GetConstantType() is 2400.
								bool suppressDebugMessage = !(node is global::cytanor.report.formula.ast.ConstantNode && ((global::cytanor.report.formula.ast.ConstantNode)(object)node).GetConstantType() == 2400);
								// suppressDebugMessage is false only for a ConstantNode whose
								// GetConstantType() is 2400, so only that node can reach the debug
								// note in GetDefaultValue.
								return GetDefaultValue(valueType, ResolvePosition(node, position), suppressDebugMessage, context);
							}
							// Behavior 2 treats a null result as an fhe error at the node's
							// position, or at the caller's position when the node is not an
							// IAstNode.
							if (context.getNullBehavior() == 2)
							{
								throw global::cytanor.report.formula.ast.FormulaErrorException.Create(global::cytanor.report.i18n.ReportErrorCode.fhe, ResolvePosition(node, position), new object[0]);
							}
						}
						// Any other non-zero behavior, like any non-null value, returns the
						// evaluated value unchanged.
						return value;
					}
					// Behavior 0: no substitution, and a null node simply evaluates to null.
					return node == null ? null : node.Evaluate(context);
				}
				finally
				{
					if (debugModeSet)
					{
						context.SetDebugMode(false);
					}
				}
			}
			catch (global::System.Exception caught)
			{
				// The caught exception is mapped to its Java-side form before the type tests.
				// Anything that is not a ReportException, a Java Error or a Java RuntimeException
				// is rethrown unchanged by the bare throw.
				global::System.Exception failure = global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(caught, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (!(failure is global::cytanor.report.ReportException) && !(failure is global::java.lang.Error) && !(failure is global::java.lang.RuntimeException))
				{
					throw;
				}
				// For the function code 1222 node, a FormulaErrorException is swallowed and the
				// call evaluates to Boolean TRUE. Other exception types from that node continue to
				// the handling below.
				if (failure is global::cytanor.report.formula.ast.FormulaErrorException && node is global::cytanor.report.formula.ast.FormulaFunctions && ((global::cytanor.report.formula.ast.FormulaFunctions)(object)node).GetFunctionCode() == 1222)
				{
					return global::java.lang.Boolean.TRUE;
				}
				// The exact-type test sends subclasses of FormulaStopException to the debugger,
				// while FormulaStopException itself skips it.
				if (context.isDebug() && failure.GetType() != typeof(global::cytanor.report.formula.debug.FormulaStopException))
				{
					if (node is global::cytanor.report.formula.ast.IAstNode)
					{
						cytanor.report.formula.SourceSpan nodePosition = ((global::cytanor.report.formula.ast.IAstNode)(object)node).getPosition();
						if (nodePosition != null)
						{
							position = nodePosition;
						}
					}
					// When the context reports the error as handled, a FormulaErrorException
					// bypasses handleException and propagates as is; a FormulaStopSignal also
					// bypasses it. Every other failure is handed to handleException and then
					// reaches the normalization below, unless handleException throws.
					if (context.IsErrorHandled() && failure is global::cytanor.report.formula.ast.FormulaErrorException)
					{
						throw failure;
					}
					if (failure is global::cytanor.report.formula.ast.FormulaStopSignal)
					{
						throw failure;
					}
					context.handleException(node, position, valueType, context, failure);
				}
				// Stop signals and FormulaStopException propagate unchanged, so they are never
				// converted into an fhj formula error.
				if (failure is global::cytanor.report.formula.ast.FormulaStopSignal)
				{
					throw failure;
				}
				if (failure is global::cytanor.report.formula.debug.FormulaStopException)
				{
					throw failure;
				}
				// Any failure that is neither a ReportException nor an AccessDeniedException is
				// wrapped with code fhj, the node, and a user-friendly message built from the
				// failure. Those two kinds are rethrown as they are.
				if (!(failure is global::cytanor.report.ReportException) && !(failure is global::cytanor.permissions.AccessDeniedException))
				{
					throw global::cytanor.report.formula.FormulaComparer.CreateFormulaError(global::cytanor.report.i18n.ReportErrorCode.fhj, failure, node, new object[] { global::cytanor.lib.util.StringFunctions.getUserFriendlyErrorMessage(failure) });
				}
				throw failure;
			}
		}
		
		/// <summary>
		/// Keeps a FormulaException as it is, so any position it carries is kept. Any other
		/// exception is wrapped with code fhj and the node.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 215, 98, 105, 136 })]
		internal static global::cytanor.report.ReportException ToReportException(global::java.lang.Exception exception, global::cytanor.report.formula.Evaluable node)
		{
			if (exception is global::cytanor.report.formula.FormulaException)
			{
				return (global::cytanor.report.formula.FormulaException)(object)exception;
			}
			return global::cytanor.report.formula.FormulaComparer.CreateFormulaErrorFromException(global::cytanor.report.i18n.ReportErrorCode.fhj, exception, node);
		}
		
		/// <summary>
		/// Wraps the generic fhr exception from CreateDefaultException with the given position,
		/// which may be null.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(76)]
		internal static global::cytanor.report.ReportException CreateFormulaException(cytanor.report.formula.SourceSpan position)
		{
			return new global::cytanor.report.formula.FormulaException(CreateDefaultException(), position);
		}
		
		/// <summary>
		/// LIKE comparison that ignores case. Both sides are formatted with FormatObject(…, false),
		/// upper-cased, and then matched case-sensitively. A null value or pattern gives FALSE. An
		/// object[] pattern matches if any element matches, via LikeAny, and nested arrays recurse
		/// the same way.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 220, 130, 103, 135, 111, 105, 109, 140, 111 })]
		internal virtual global::java.lang.Boolean LikeMatch(object value, object pattern)
		{
			if (value == null || pattern == null)
			{
				return global::java.lang.Boolean.FALSE;
			}
			string text = global::java.lang.String.instancehelper_toUpperCase(this.FormatObject(value, false));
			if (pattern is object[])
			{
				object[] patterns = (object[])pattern;
				return this.LikeAny(text, patterns);
			}
			else
			{
				string patternText = global::java.lang.String.instancehelper_toUpperCase(this.FormatObject(pattern, false));
				return global::cytanor.lib.util.StringFunctions.likeCaseSensitive(text, patternText);
			}
		}
		
		/// <summary>
		/// Localized ordinal word for argument positions 1 to 6. With useSideNames, 1 and 2 become
		/// "left" and "right" instead of "first" and "second". Any other index, including 0 and
		/// negatives, falls back to its decimal digits, so 7 gives "7".
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 106, 97, 67, 127, 7, 127, 10, 127, 10, 116, 116, 116, 116 })]
		internal static string GetOrdinalName(int index, bool useSideNames)
		{
			switch (index)
			{
				case 1:
				{
					return !useSideNames ? global::cytanor.report.i18n.Msg.getMsg("first", new object[0]) : global::cytanor.report.i18n.Msg.getMsg("left", new object[0]);
				}
				case 2:
				{
					return !useSideNames ? global::cytanor.report.i18n.Msg.getMsg("second", new object[0]) : global::cytanor.report.i18n.Msg.getMsg("right", new object[0]);
				}
				case 3:
				{
					return global::cytanor.report.i18n.Msg.getMsg("third", new object[0]);
				}
				case 4:
				{
					return global::cytanor.report.i18n.Msg.getMsg("fourth", new object[0]);
				}
				case 5:
				{
					return global::cytanor.report.i18n.Msg.getMsg("fifth", new object[0]);
				}
				case 6:
				{
					return global::cytanor.report.i18n.Msg.getMsg("sixth", new object[0]);
				}
				default:
				{
					return global::java.lang.Integer.toString(index);
				}
			}
		}
		
		/// <summary>
		/// True only for a BinaryOperation whose left operand is an IAstNode2; every other node,
		/// including null, gives false.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 123, 98, 105, 104, 110, 163 })]
		protected internal static bool IsNullValued(global::cytanor.report.formula.Evaluable node)
		{
			if (node is global::cytanor.report.formula.ast.BinaryOperation)
			{
				global::cytanor.report.formula.ast.BinaryOperation operation = (global::cytanor.report.formula.ast.BinaryOperation)(object)node;
				if (operation.GetLeftOperand() is global::cytanor.report.formula.ast.IAstNode2)
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Default value for a null result under non-zero null behavior. Value types 6 and 7 give
		/// Integer 0, 8 gives Boolean FALSE and 11 gives an empty string. Any other type, including
		/// the unknown int.MinValue, gives IAstNode.EmptyMarker; position is not used.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "cytanor.report.formula.FormulaException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 207, 161, 67, 191, 73, 138, 135, 231, 73, 100, 104, 116, 63, 5, 198 })]
		internal static object GetDefaultValue(int valueType, cytanor.report.formula.SourceSpan position, bool suppressDebugMessage, global::cytanor.report.formula.IFormulaRuntimeContext context)
		{
			switch (valueType)
			{
				case 6:
				case 7:
				{
					return global::java.lang.Integer.valueOf(0);
				}
				case 8:
				{
					return global::java.lang.Boolean.FALSE;
				}
				case 11:
				{
					return "";
				}
			}
			// The note is written only when the caller did not suppress it and global debugging is
			// on. It names the context's formula field, or UNKNOWN when the context or its field
			// is null.
			if (!suppressDebugMessage && global::cytanor.report.BaseUtils.isDebug())
			{
				global::cytanor.report.BaseUtils.debug(new global::java.lang.StringBuilder().append("Using non-typesafe default value in formula ").append(!(context != null && context.GetFormulaField() != null) ? "UNKNOWN" : context.GetFormulaField().getName()).toString());
			}
			return global::cytanor.report.formula.ast.IAstNode.EmptyMarker;
		}
		
		/// <summary>
		/// Type error for a variable: the "TypeMissmatchVariable" message gets the variable name
		/// and the expected type's name. It is raised with code fha, at the node's position when
		/// the node has one.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 95, 98, 127, 0 })]
		internal static global::cytanor.report.ReportException CreateTypeMismatch(int valueType, object variableName, global::cytanor.report.formula.Evaluable node)
		{
			string message = global::cytanor.report.i18n.Msg.getMsg("TypeMissmatchVariable", new object[] { variableName, global::cytanor.report.formula.FormulaEngine2.getValueTypeString(valueType) });
			return CreateErrorWithArgs(global::cytanor.report.i18n.ReportErrorCode.fha, node, new object[] { message });
		}
		
		/// <summary>
		/// Same wrapping rule as CreateErrorWithArgs, but with no message arguments.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 114, 98, 110, 105, 149 })]
		internal static global::cytanor.report.ReportException CreateErrorException(global::cytanor.report.i18n.ReportErrorCode errorCode, global::cytanor.report.formula.Evaluable node)
		{
			global::cytanor.report.ReportException exception = global::cytanor.report.ReportExceptionFactory.createReportException(errorCode, new object[0]);
			if (node is global::cytanor.report.formula.ast.IAstNode)
			{
				return new global::cytanor.report.formula.FormulaException(exception, ((global::cytanor.report.formula.ast.IAstNode)(object)node).getPosition());
			}
			else
			{
				return exception;
			}
		}
		
		/// <summary>
		/// Creates the coded ReportException, then wraps it in a FormulaException carrying the
		/// node's position when node is an IAstNode. For a null node or any other Evaluable, the
		/// bare ReportException is returned without a position.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 121, 162, 105, 105, 149 })]
		internal static global::cytanor.report.ReportException CreateErrorWithArgs(global::cytanor.report.i18n.ReportErrorCode errorCode, global::cytanor.report.formula.Evaluable node, params object[] arguments)
		{
			global::cytanor.report.ReportException exception = global::cytanor.report.ReportExceptionFactory.createReportException(errorCode, arguments);
			if (node is global::cytanor.report.formula.ast.IAstNode)
			{
				return new global::cytanor.report.formula.FormulaException(exception, ((global::cytanor.report.formula.ast.IAstNode)(object)node).getPosition());
			}
			else
			{
				return exception;
			}
		}
		
		/// <summary>
		/// Localized line hint for messages. An explicit position wins; otherwise an IAstNode
		/// node's position is used, and with neither the suffix is empty.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 110, 66, 108, 142, 100, 135, 106 })]
		internal static string GetLineSuffix(cytanor.report.formula.SourceSpan position, global::cytanor.report.formula.Evaluable node)
		{
			if (position == null && node is global::cytanor.report.formula.ast.IAstNode)
			{
				position = ((global::cytanor.report.formula.ast.IAstNode)(object)node).getPosition();
			}
			if (position == null)
			{
				return "";
			}
			int line = position.getLine() + 1;
			return global::cytanor.report.i18n.Msg.getMsg("lineSuffix", new object[] { global::java.lang.Integer.toString(line) });
		}
		
		/// <summary>
		/// Decides what the three extra arguments mean. With (string, Number, string) they are
		/// pattern, decimal count and grouping separator, with no decimal separator. Any other
		/// combination is shifted one place: arg2 becomes the decimal count or date format, arg3
		/// the grouping separator or AM text, and arg4 the decimal separator or PM text. A null
		/// value gives null.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 34, 162, 100, 131, 186, 144 })]
		internal virtual string FormatValue(object value, object arg2, object arg3, object arg4)
		{
			if (value == null)
			{
				return null;
			}
			if (arg2 is string && arg3 is global::java.lang.Number && arg4 is string)
			{
				return this.FormatNumberOrDate(value, arg2, arg3, arg4, null);
			}
			else
			{
				return this.FormatNumberOrDate(value, null, arg2, arg3, arg4);
			}
		}
		
		/// <summary>
		/// Extracts one part of a date, chosen by an interval code that ignores case. The codes are
		/// yyyy year, m month (1-based), d day, h hour, n minute, s second, ms millisecond, w
		/// weekday, q quarter, ww week of year and y day of year. A null date or an unknown code
		/// gives null. firstDayOfWeek affects w and ww; firstWeekOfYear affects only ww.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 62, 66, 100, 131, 104, 110, 139, 110, 139, 110, 139, 110, 139, 110, 139, 110, 139, 110, 141, 110, 171, 110, 186, 114, 136, 105, 105, 105, 137, 100, 141, 101, 157, 104, 131, 104, 131, 232, 69, 142, 105, 138, 110, 144 })]
		internal global::java.lang.Integer DatePartByInterval(string interval, global::java.util.Date date, global::java.lang.Number firstDayOfWeek, global::java.lang.Number firstWeekOfYear)
		{
			if (date == null)
			{
				return null;
			}
			string lowerInterval = global::java.lang.String.instancehelper_toLowerCase(interval);
			if (global::java.lang.String.instancehelper_equals(lowerInterval, "yyyy"))
			{
				return this.GetYear(date);
			}
			if (global::java.lang.String.instancehelper_equals(lowerInterval, "m"))
			{
				return this.GetMonth(date);
			}
			if (global::java.lang.String.instancehelper_equals(lowerInterval, "d"))
			{
				return this.GetDay(date);
			}
			if (global::java.lang.String.instancehelper_equals(lowerInterval, "h"))
			{
				return this.GetHour(date);
			}
			if (global::java.lang.String.instancehelper_equals(lowerInterval, "n"))
			{
				return this.GetMinute(date);
			}
			if (global::java.lang.String.instancehelper_equals(lowerInterval, "s"))
			{
				return this.GetSecond(date);
			}
			if (global::java.lang.String.instancehelper_equals(lowerInterval, "ms"))
			{
				// Field 14 is java.util.Calendar's millisecond field, in the same numbering
				// GetHour, GetMinute and GetSecond use with 11, 12 and 13.
				return this.GetTimeField(date, 14);
			}
			if (global::java.lang.String.instancehelper_equals(lowerInterval, "w"))
			{
				return global::cytanor.report.formula.ast.FormulaFunctions.GetWeekdayNumber(date, firstDayOfWeek);
			}
			if (global::java.lang.String.instancehelper_equals(lowerInterval, "q"))
			{
				// Quarter from the 1-based month: August gives month 8 and quarter 3.
				return global::java.lang.Integer.valueOf(GetQuarter(this.GetMonth(date).intValue()));
			}
			// The calendar is built fresh for each call, so the week settings applied below stay
			// local to this call.
			global::java.util.Calendar calendar = global::java.util.Calendar.getInstance(this.localeContext.GetLocale());
			calendar.setTime(date);
			// The time fields are cleared before the week rules are set, so only the date part
			// feeds WEEK_OF_YEAR and DAY_OF_YEAR.
			calendar.clear(global::java.util.Calendar.HOUR);
			calendar.clear(global::java.util.Calendar.HOUR_OF_DAY);
			calendar.clear(global::java.util.Calendar.MINUTE);
			calendar.clear(global::java.util.Calendar.SECOND);
			// firstDayOfWeek is taken as a Calendar day constant, where SUNDAY is 1.
			if (firstDayOfWeek != null)
			{
				calendar.setFirstDayOfWeek(firstDayOfWeek.intValue());
			}
			if (firstWeekOfYear != null)
			{
				// firstWeekOfYear sets the minimum days of week one. 1 means the week containing
				// January 1, 2 the first week with at least four days, and 3 the first full week;
				// any other value keeps the locale's rule.
				switch (firstWeekOfYear.intValue())
				{
					case 1:
					{
						calendar.setMinimalDaysInFirstWeek(1);
						break;
					}
					case 2:
					{
						calendar.setMinimalDaysInFirstWeek(4);
						break;
					}
					case 3:
					{
						calendar.setMinimalDaysInFirstWeek(7);
						break;
					}
				}
			}
			if (global::java.lang.String.instancehelper_equals(lowerInterval, "ww"))
			{
				int week = calendar.@get(global::java.util.Calendar.WEEK_OF_YEAR);
				return global::java.lang.Integer.valueOf(week);
			}
			else
			{
				if (global::java.lang.String.instancehelper_equals(lowerInterval, "y"))
				{
					return global::java.lang.Integer.valueOf(calendar.@get(global::java.util.Calendar.DAY_OF_YEAR));
				}
			}
			// An unknown interval reaches this point after the calendar is set up and returns null
			// rather than throwing.
			return null;
		}
		
		/// <summary>
		/// True as soon as one pattern matches text; an empty array gives FALSE. text is already
		/// upper-cased by LikeMatch, and each element goes back through LikeMatch, so a null
		/// element does not match.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 224, 162, 104, 114, 7, 231, 69 })]
		internal virtual global::java.lang.Boolean LikeAny(string text, object[] patterns)
		{
			for (int index = 0; index < patterns.Length; index++)
			{
				if (this.LikeMatch(text, patterns[index]).booleanValue())
				{
					return global::java.lang.Boolean.TRUE;
				}
			}
			return global::java.lang.Boolean.FALSE;
		}
		
		/// <summary>
		/// Reads a date field through the locale's calendar from FormatCache. java.sql.Time values
		/// have no date part and give 0. Other non-Date values are converted with ToDate, and any
		/// failure there becomes an ArithmeticException naming the value.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 82, 66, 100, 131, 105, 136, 114, 105, 109, 179, 110, 127, 9, 98 })]
		private global::java.lang.Integer GetDateField(object value, int field)
		{
			if (value == null)
			{
				return null;
			}
			if (value is global::java.sql.Time)
			{
				return global::java.lang.Integer.valueOf(0);
			}
			global::java.util.Calendar calendar = global::cytanor.report.formula.FormatCache.GetCalendar(this.localeContext.GetLocale());
			if (value is global::java.util.Date)
			{
				calendar.setTime((global::java.util.Date)value);
				// MONTH gets 1 added because Calendar counts months from 0, so March gives 3.
				return global::java.lang.Integer.valueOf(calendar.@get(field) + (field == global::java.util.Calendar.MONTH ? 1 : 0));
			}
			try
			{
				calendar.setTime(this.ToDate(value));
				return global::java.lang.Integer.valueOf(calendar.@get(field) + (field == global::java.util.Calendar.MONTH ? 1 : 0));
			}
			catch (global::System.Exception)
			{
				string message = new global::java.lang.StringBuilder().append("A date is required here to get the day, month or year: ").append(value).toString();
				throw new global::java.lang.ArithmeticException(message);
			}
		}
		
		/// <summary>
		/// Difference between two dates in the unit named by interval, compared case-sensitively. A
		/// null start or end gives null. Non-Date inputs, a non-string interval or an unknown code
		/// throw ArithmeticException. A positive result means end is later than start.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 164, 162, 103, 131, 119, 140, 104, 104, 177, 126, 158, 121, 121, 102, 110, 139, 116, 110, 139, 116, 110, 139, 116, 110, 172, 113, 191, 17, 116, 110, 236, 70, 104, 110, 172, 113, 100, 137, 112, 107, 228, 73, 101, 105, 105, 166, 105, 105, 132, 146, 153, 159, 6, 169, 172, 111, 111, 104, 171, 110, 139, 110, 101, 150, 127, 5, 182, 113, 101, 154, 102, 114, 42, 169, 114, 42, 233, 70, 159, 7 })]
		internal static global::java.lang.Number DateDiff(object interval, object start, object end, object firstDayOfWeek)
		{
			if (start == null || end == null)
			{
				return null;
			}
			if (start is global::java.util.Date && end is global::java.util.Date)
			{
				if (interval is string)
				{
					global::java.util.Date startDate = (global::java.util.Date)start;
					global::java.util.Date endDate = (global::java.util.Date)end;
					// Two time values are rebuilt from their hours, minutes and seconds, dropping
					// any date part and milliseconds, so only the times of day are compared.
					if (startDate is global::java.sql.Time && endDate is global::java.sql.Time)
					{
						startDate = new global::java.sql.Time(startDate.getHours(), startDate.getMinutes(), startDate.getSeconds());
						endDate = new global::java.sql.Time(endDate.getHours(), endDate.getMinutes(), endDate.getSeconds());
					}
					// getTimezoneOffset() is in minutes and equals UTC minus local time, so
					// subtracting it turns each instant into local wall-clock milliseconds. In a
					// zone one hour ahead of UTC the offset is -60 and 3,600,000 ms are added, so
					// unit boundaries below fall on local time.
					long startMillis = startDate.getTime() - (startDate.getTimezoneOffset() * 60) * 1000L;
					long endMillis = endDate.getTime() - (endDate.getTimezoneOffset() * 60) * 1000L;
					long milliseconds = endMillis - startMillis;
					if (global::java.lang.Object.instancehelper_equals(interval, "ms"))
					{
						return global::java.lang.Long.valueOf(milliseconds);
					}
					// Except for ms, each unit counts boundaries crossed, not elapsed time,
					// because both endpoints are divided before subtracting. From 10:59:30 to
					// 11:00:10, s gives 40, n gives 1 and h gives 1, although only 40 seconds
					// pass.
					long seconds = endMillis / 1000L - startMillis / 1000L;
					if (global::java.lang.Object.instancehelper_equals(interval, "s"))
					{
						return global::java.lang.Long.valueOf(seconds);
					}
					long minutes = endMillis / 60000L - startMillis / 60000L;
					if (global::java.lang.Object.instancehelper_equals(interval, "n"))
					{
						return global::java.lang.Long.valueOf(minutes);
					}
					long hours = endMillis / 3600000L - startMillis / 3600000L;
					if (global::java.lang.Object.instancehelper_equals(interval, "h"))
					{
						// The hour count is narrowed to int, unlike ms, s and n, which return
						// Long.
						return global::java.lang.Integer.valueOf((int)hours);
					}
					// Only calendar units remain past this point, and they are refused when either
					// value is a time.
					if (startDate is global::java.sql.Time || endDate is global::java.sql.Time)
					{
						string timeMessage = new global::java.lang.StringBuilder().append("dateDiff: cannot use interval '").append(interval).append("' for time values, only 'ms', 's', 'n' and 'h' are allowed in that case").toString();
						throw new global::java.lang.IllegalArgumentException(timeMessage);
					}
					// Days likewise count local midnights crossed: 23:00 to 01:00 the next day
					// gives 1.
					long days = endMillis / 86400000L - startMillis / 86400000L;
					if (global::java.lang.Object.instancehelper_equals(interval, "d"))
					{
						return global::java.lang.Integer.valueOf((int)days);
					}
					// w is whole weeks of days, truncated toward zero: 13 days give 1 and -13 give
					// -1.
					long weeks = days / 7L;
					if (global::java.lang.Object.instancehelper_equals(interval, "w"))
					{
						return global::java.lang.Integer.valueOf((int)weeks);
					}
					else
					{
						if (global::java.lang.Object.instancehelper_equals(interval, "ww"))
						{
							// weekStart is the first day of the week as a Date.getDay() value,
							// from Sunday 0 to Saturday 6. A firstDayOfWeek Number from 1 to 7
							// maps to 0 to 6, and anything else, including no value, means Sunday.
							int weekStart = 0;
							if (firstDayOfWeek is global::java.lang.Number)
							{
								weekStart = ((global::java.lang.Number)firstDayOfWeek).intValue() - 1;
								if (weekStart < 0 || weekStart > 6)
								{
									weekStart = 0;
								}
							}
							int laterDay;
							int earlierDay;
							int direction;
							// The later and earlier weekdays are picked so the test below works
							// the same in both directions; direction gives the sign of the
							// correction.
							if (startMillis <= endMillis)
							{
								laterDay = endDate.getDay();
								earlierDay = startDate.getDay();
								direction = 1;
							}
							else
							{
								laterDay = startDate.getDay();
								earlierDay = endDate.getDay();
								direction = -1;
							}
							// ww adds one to the whole-week count when the span crosses a week
							// start that the truncated count missed. With weekStart 0, Saturday to
							// the following Monday is 2 days, so weeks is 0. earlierDay is 6,
							// laterDay 1 and dayAfterLater 2; wraps is true because 6 > 2, and 0 <
							// 2 adds one, giving 1.
							int dayAfterLater = (laterDay + 1) % 7;
							bool wraps = earlierDay > dayAfterLater || days != 0L && earlierDay == dayAfterLater;
							if (wraps && weekStart > earlierDay || (wraps && weekStart < dayAfterLater || (!wraps && earlierDay < weekStart) && weekStart < dayAfterLater))
							{
								weeks += direction;
							}
							return global::java.lang.Integer.valueOf((int)weeks);
						}
						else
						{
							// getYear() counts from 1900, so adding 1900 gives the calendar year.
							// Years, months and quarters use the Date's own local fields, not the
							// offset-adjusted milliseconds above.
							int startYear = startDate.getYear() + 1900;
							int endYear = endDate.getYear() + 1900;
							int years = endYear - startYear;
							bool sameYear = years == 0;
							// yyyy counts year boundaries: 31 December 2023 to 1 January 2024
							// gives 1.
							if (global::java.lang.Object.instancehelper_equals(interval, "yyyy"))
							{
								return global::java.lang.Integer.valueOf(years);
							}
							if (global::java.lang.Object.instancehelper_equals(interval, "m"))
							{
								if (sameYear)
								{
									return global::java.lang.Integer.valueOf(endDate.getMonth() - startDate.getMonth());
								}
								// Months across years are compared as total month indexes.
								// November 2023 (month 10, year 123) to February 2024 (month 1,
								// year 124) gives 1 + 1488 - (10 + 1476) = 3.
								int months = endDate.getMonth() + 12 * endDate.getYear() - (startDate.getMonth() + 12 * startDate.getYear());
								return global::java.lang.Integer.valueOf(months);
							}
							// Quarters use month / 3 on the 0-based month, giving 0 to 3.
							if (global::java.lang.Object.instancehelper_equals(interval, "q"))
							{
								if (sameYear)
								{
									return global::java.lang.Integer.valueOf(endDate.getMonth() / 3 - startDate.getMonth() / 3);
								}
								if (years > 0)
								{
									// Forward across years, each full year in between counts four,
									// plus the partial quarters of the two end years. November
									// 2023 (quarter 3) to February 2024 (quarter 0) gives 4 * 0 +
									// (0 + 4 - 3) = 1.
									return global::java.lang.Integer.valueOf(4 * (years - 1) + (endDate.getMonth() / 3 + 4 - startDate.getMonth() / 3));
								}
								// Backward across years the count is mirrored: February 2024 to
								// November 2023 gives 4 * 0 - 0 - (4 - 3) = -1.
								return global::java.lang.Integer.valueOf(4 * (years + 1) - startDate.getMonth() / 3 - (4 - endDate.getMonth() / 3));
							}
						}
					}
				}
				// Reached for a non-string interval and for a string matching none of the codes
				// above, such as "y" or an upper-case "D".
				string intervalMessage = new global::java.lang.StringBuilder().append("dateDiff: A String of the format 'ms', 's', 'n', 'h', 'd', 'w', 'ww', 'm', 'q', or 'yyyy' is required here: ").append(interval).toString();
				throw new global::java.lang.ArithmeticException(intervalMessage);
			}
			string dateMessage = new global::java.lang.StringBuilder().append("dateDiff: A datetime is required here: ").append(start).append(" ").append(end).toString();
			throw new global::java.lang.ArithmeticException(dateMessage);
		}
		
		/// <summary>
		/// Formats numbers and dates, with optional arguments whose meaning depends on the value.
		/// For a Number: numberPattern is a pattern of #, 0, comma and period, decimalsOrFormat a
		/// decimal count, and the last two the grouping and decimal separators. For a Date,
		/// decimalsOrFormat is a date pattern and the last two the AM and PM texts. A null value
		/// gives null and any other type its toString().
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 19, 98, 100, 131, 99, 105, 223, 4, 125, 137, 221, 108, 210, 173, 100, 140, 206, 100, 106, 111, 102, 115, 108, 238, 70, 106, 111, 102, 101, 147, 108, 206, 108, 111, 197, 100, 100, 100, 109, 100, 118, 108, 185, 109, 100, 136, 102, 103, 144, 174, 206, 223, 4, 227, 61, 99, 104, 255, 19, 70, 104, 165, 106, 140, 184, 111, 214, 165, 106, 106, 111, 246, 70, 185, 223, 2, 108, 127, 0, 106, 104, 200, 141, 127, 12, 121, 142, 103, 141, 139, 131, 235, 51, 236, 81, 106, 223, 11, 134, 105, 169, 101, 110, 109, 138, 200, 106, 127, 42, 99, 136, 102, 108, 108, 120, 106, 106, 108, 106, 140, 138, 114, 150, 170 })]
		internal virtual string FormatNumberOrDate(object value, object numberPattern, object decimalsOrFormat, object groupingOrAm, object decimalOrPm)
		{
			if (value == null)
			{
				return null;
			}
			string currencySymbol = null;
			// A currency value with none of the formatting arguments in their expected types gets
			// the plain currency format. Otherwise it is formatted as a number and the currency
			// symbol is appended after a space.
			if (global::cytanor.report.formula.number.FormulaNumber.IsCurrencyValue(value))
			{
				if (!(numberPattern is string) && !(decimalsOrFormat is global::java.lang.Number) && !(groupingOrAm is string) && !(decimalOrPm is string))
				{
					global::java.text.NumberFormat currencyFormat = global::cytanor.report.formula.FormatCache.GetCurrencyFormat(this.localeContext.GetFallbackLocale(), this.localeContext.GetCurrency());
					return currencyFormat.format(value);
				}
				currencySymbol = this.localeContext.GetCurrency().getSymbol(this.localeContext.GetFallbackLocale());
			}
			if (value is global::java.lang.Number)
			{
				global::java.text.NumberFormat baseFormat = global::cytanor.report.formula.FormatCache.GetNumberFormat(this.localeContext.GetFallbackLocale());
				// The format is cloned so the separators, pattern and digit limits set below do
				// not alter the instance FormatCache returned.
				global::java.text.NumberFormat format = (global::java.text.NumberFormat)baseFormat.clone();
				// -1 means no decimal count was given.
				int decimalCount = -1;
				if (decimalsOrFormat != null && decimalsOrFormat is global::java.lang.Number)
				{
					decimalCount = ((global::java.lang.Number)decimalsOrFormat).intValue();
				}
				global::java.text.DecimalFormatSymbols symbols = null;
				// Only the first character of each separator string reaches the formatter, and an
				// empty string leaves the locale's separator. The separator symbols start from
				// GetLocale(), while the format itself comes from GetFallbackLocale().
				if (groupingOrAm is string)
				{
					char[] groupingChars = global::java.lang.String.instancehelper_toCharArray((string)groupingOrAm);
					if (groupingChars.Length != 0)
					{
						symbols = new global::java.text.DecimalFormatSymbols(this.localeContext.GetLocale());
						symbols.setGroupingSeparator(groupingChars[0]);
						((global::java.text.DecimalFormat)(object)format).setDecimalFormatSymbols(symbols);
					}
				}
				if (decimalOrPm is string)
				{
					char[] decimalChars = global::java.lang.String.instancehelper_toCharArray((string)decimalOrPm);
					if (decimalChars.Length != 0)
					{
						if (symbols == null)
						{
							symbols = new global::java.text.DecimalFormatSymbols(this.localeContext.GetLocale());
						}
						symbols.setDecimalSeparator(decimalChars[0]);
						((global::java.text.DecimalFormat)(object)format).setDecimalFormatSymbols(symbols);
					}
				}
				if (numberPattern is string)
				{
					// The pattern is reduced to #, 0, comma and period; displayPattern is the copy
					// later used to align the output.
					string normalizedPattern = this.NormalizeNumberPattern((string)numberPattern);
					string displayPattern = normalizedPattern;
					int patternDecimals = 0;
					bool hasGrouping = false;
					bool hasDecimalPoint = false;
					if (global::java.lang.String.instancehelper_indexOf(normalizedPattern, 46) >= 0)
					{
						hasDecimalPoint = true;
						// patternDecimals counts every character after the period. A smaller
						// decimal count cuts the pattern, so "#,##0.000" with 1 becomes "#,##0.0";
						// a larger count is capped to the pattern's decimals below.
						patternDecimals = global::java.lang.String.instancehelper_length(normalizedPattern) - global::java.lang.String.instancehelper_indexOf(normalizedPattern, 46) - 1;
						if (decimalCount >= 0 && decimalCount < patternDecimals)
						{
							normalizedPattern = global::java.lang.String.instancehelper_substring(normalizedPattern, 0, global::java.lang.String.instancehelper_indexOf(normalizedPattern, 46) + decimalCount + 1);
							displayPattern = normalizedPattern;
						}
					}
					if (global::java.lang.String.instancehelper_indexOf(normalizedPattern, 44) >= 0)
					{
						hasGrouping = true;
						format.setGroupingUsed(true);
					}
					if (decimalCount >= 0)
					{
						if (patternDecimals < decimalCount)
						{
							((global::java.text.DecimalFormat)(object)format).setMaximumFractionDigits(patternDecimals);
						}
						else
						{
							((global::java.text.DecimalFormat)(object)format).setMaximumFractionDigits(decimalCount);
						}
					}
					((global::java.text.DecimalFormat)(object)format).applyPattern(normalizedPattern);
					string formatted;
					try
					{
						formatted = format.format(value);
					}
					catch (global::System.Exception caught)
					{
						global::java.lang.Exception error = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(caught, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
						if (error == null)
						{
							throw;
						}
						// A formatting failure is logged and the raw toString() is returned, still
						// followed by the currency symbol when there is one.
						global::cytanor.report.BaseUtils.printStackTrace(error);
						return currencySymbol == null ? global::java.lang.Object.instancehelper_toString(value) : new global::java.lang.StringBuilder().append(global::java.lang.Object.instancehelper_toString(value)).append(" ").append(currencySymbol).toString();
					}
					// The display pattern is rewritten with the separators actually used, so the
					// decimal separator can be found in both the pattern and the formatted text.
					// That is the whole decimalOrPm string when given, otherwise the base format's
					// decimal separator.
					string separator = ".";
					if (hasDecimalPoint)
					{
						if (decimalOrPm is string)
						{
							separator = (string)decimalOrPm;
						}
						else
						{
							separator = global::java.lang.Character.toString(((global::java.text.DecimalFormat)(object)baseFormat).getDecimalFormatSymbols().getDecimalSeparator());
						}
						if (!global::java.lang.String.instancehelper_equals(separator, "."))
						{
							displayPattern = global::java.lang.String.instancehelper_replaceAll(displayPattern, "\\.", global::java.util.regex.Matcher.quoteReplacement(separator));
						}
					}
					// Commas become the full groupingOrAm string, but only when the pattern has
					// grouping.
					if (hasGrouping && groupingOrAm is string)
					{
						string groupingSeparator = (string)groupingOrAm;
						if (!global::java.lang.String.instancehelper_equals(groupingSeparator, ","))
						{
							displayPattern = global::java.lang.String.instancehelper_replaceAll(displayPattern, ",", global::java.util.regex.Matcher.quoteReplacement(groupingSeparator));
						}
					}
					// Aligns the formatted text with the pattern on the decimal separator; without
					// a period both align at their right end. totalLength spans the longer integer
					// part plus the longer fraction part. Example: pattern "#,##0" and value 5
					// give formatted "5", alignPoint 5 and formattedOffset 4, so the result is "
					// 5", right-aligned to the pattern's width.
					int patternPoint = !hasDecimalPoint ? global::java.lang.String.instancehelper_length(displayPattern) : global::java.lang.String.instancehelper_indexOf(displayPattern, separator);
					int formattedPoint = global::java.lang.String.instancehelper_lastIndexOf(formatted, separator) < 0 ? global::java.lang.String.instancehelper_length(formatted) : global::java.lang.String.instancehelper_lastIndexOf(formatted, separator);
					int alignPoint = global::java.lang.Math.max(formattedPoint, patternPoint);
					int totalLength = alignPoint + global::java.lang.Math.max(global::java.lang.String.instancehelper_length(formatted) - formattedPoint, global::java.lang.String.instancehelper_length(displayPattern) - patternPoint);
					global::java.lang.StringBuilder result = new global::java.lang.StringBuilder(totalLength);
					int patternOffset = alignPoint - patternPoint;
					int formattedOffset = alignPoint - formattedPoint;
					for (int position = 0; position < totalLength; position++)
					{
						// Positions before or past the formatted text read as a space; positions
						// before the pattern read as '#'.
						int formattedChar = position >= formattedOffset ? position - formattedOffset < global::java.lang.String.instancehelper_length(formatted) ? global::java.lang.String.instancehelper_charAt(formatted, position - formattedOffset) : 32 : 32;
						int patternChar = position >= patternOffset ? global::java.lang.String.instancehelper_charAt(displayPattern, position - patternOffset) : 35;
						// A '0' in the pattern over a space writes a zero, so forced digits appear
						// where the formatted text is shorter. Every other position takes the
						// formatted character or the space.
						if (patternChar == 48 && formattedChar == 32)
						{
							result.append('0');
						}
						else
						{
							result.append((char)formattedChar);
						}
					}
					string text = result.toString();
					return currencySymbol == null ? text : new global::java.lang.StringBuilder().append(text).append(" ").append(currencySymbol).toString();
				}
				// Without a pattern, a decimal count fixes the digits exactly: 2 turns 3.1 into
				// "3.10" and 3.456 into "3.46".
				if (decimalCount >= 0)
				{
					format.setMinimumFractionDigits(decimalCount);
					format.setMaximumFractionDigits(decimalCount);
				}
				// Custom separators switch grouping on in groups of three; without them grouping
				// is off, so 12345 prints without separators.
				if (symbols != null)
				{
					((global::java.text.DecimalFormat)(object)format).setDecimalFormatSymbols(symbols);
					((global::java.text.DecimalFormat)(object)format).setGroupingSize(3);
					format.setGroupingUsed(true);
				}
				else
				{
					format.setGroupingUsed(false);
				}
				try
				{
					string plain = format.format(value);
					return currencySymbol == null ? plain : new global::java.lang.StringBuilder().append(plain).append(" ").append(currencySymbol).toString();
				}
				catch (global::System.Exception caught)
				{
					global::java.lang.Exception error = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(caught, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
					if (error == null)
					{
						throw;
					}
					// On failure the stack trace is logged and control falls to the plain
					// toString() at the end, which drops the currency symbol.
					global::cytanor.report.BaseUtils.printStackTrace(error);
				}
			}
			else
			{
				if (value is global::java.util.Date)
				{
					// A string decimalsOrFormat is a SimpleDateFormat pattern in which every 't'
					// becomes 'a', that class's AM/PM letter. The PM text is applied only together
					// with an AM text.
					if (decimalsOrFormat is string)
					{
						global::java.text.DateFormatSymbols dateSymbols = new global::java.text.DateFormatSymbols(this.localeContext.GetFallbackLocale());
						if (groupingOrAm is string)
						{
							string[] amPmStrings = dateSymbols.getAmPmStrings();
							amPmStrings[0] = (string)groupingOrAm;
							if (decimalOrPm is string)
							{
								amPmStrings[1] = (string)decimalOrPm;
							}
							dateSymbols.setAmPmStrings(amPmStrings);
						}
						string datePattern = global::java.lang.String.instancehelper_replace((string)decimalsOrFormat, 't', 'a');
						return (new global::java.text.SimpleDateFormat(datePattern, dateSymbols)).format((global::java.util.Date)value);
					}
					else
					{
						// Without a date pattern, the date is formatted by FormatObject.
						return this.FormatObject(value, false);
					}
				}
			}
			return global::java.lang.Object.instancehelper_toString(value);
		}
		
		/// <summary>
		/// Reduces a number pattern to what the alignment in FormatNumberOrDate handles; null and
		/// "#" give "#". '#' and '0' are kept, a comma only if it does not directly follow a kept
		/// comma and comes before the period, and only the first period. Everything else is
		/// dropped, so "$ #,,##0.00.0" becomes "#,##0.000".
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 29, 66, 113, 135, 99, 99, 109, 111, 106, 191, 7, 106, 99, 131, 103, 106, 197, 100, 106, 227, 47, 234, 86 })]
		private string NormalizeNumberPattern(string pattern)
		{
			if (pattern == null || global::java.lang.String.instancehelper_equals(pattern, "#"))
			{
				return "#";
			}
			bool lastWasGrouping = false;
			bool hasDecimalPoint = false;
			global::java.lang.StringBuilder result = new global::java.lang.StringBuilder(global::java.lang.String.instancehelper_length(pattern));
			for (int index = 0; index < global::java.lang.String.instancehelper_length(pattern); index++)
			{
				int character = global::java.lang.String.instancehelper_charAt(pattern, index);
				switch (character)
				{
					case 35:
					case 48:
					{
						result.append((char)character);
						lastWasGrouping = false;
						break;
					}
					case 44:
					{
						if (lastWasGrouping || hasDecimalPoint)
						{
							break;
						}
						result.append((char)character);
						lastWasGrouping = true;
						break;
					}
					case 46:
					{
						if (!hasDecimalPoint)
						{
							result.append((char)character);
							hasDecimalPoint = true;
						}
						break;
					}
				}
			}
			return result.toString();
		}
		
		/// <summary>
		/// Counterpart of GetDateField for time fields. java.sql.Date values have no time part and
		/// give 0, the field is returned without adjustment, and a failed ToDate conversion becomes
		/// an ArithmeticException.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 69, 98, 100, 131, 105, 136, 114, 105, 109, 174, 110, 127, 4, 98 })]
		private global::java.lang.Integer GetTimeField(object value, int field)
		{
			if (value == null)
			{
				return null;
			}
			if (value is global::java.sql.Date)
			{
				return global::java.lang.Integer.valueOf(0);
			}
			global::java.util.Calendar calendar = global::cytanor.report.formula.FormatCache.GetCalendar(this.localeContext.GetLocale());
			if (value is global::java.util.Date)
			{
				calendar.setTime((global::java.util.Date)value);
				return global::java.lang.Integer.valueOf(calendar.@get(field));
			}
			try
			{
				calendar.setTime(this.ToDate(value));
				return global::java.lang.Integer.valueOf(calendar.@get(field));
			}
			catch (global::System.Exception)
			{
				string message = new global::java.lang.StringBuilder().append("A time is required here to get second, minute or hour: ").append(value).toString();
				throw new global::java.lang.ArithmeticException(message);
			}
		}
		
		/// <summary>
		/// Maps a 1-based month to its quarter, so 8 gives 3; anything outside 1 to 12 gives 0.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 128, 66, 105, 131, 105, 131, 106, 131, 107, 131 })]
		internal static int GetQuarter(int month)
		{
			if (month >= 1 && month <= 3)
			{
				return 1;
			}
			if (month >= 4 && month <= 6)
			{
				return 2;
			}
			if (month >= 7 && month <= 9)
			{
				return 3;
			}
			if (month >= 10 && month <= 12)
			{
				return 4;
			}
			return 0;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(211)]
		internal global::java.lang.Integer GetYear(object value)
		{
			return this.GetDateField(value, global::java.util.Calendar.YEAR);
		}
		
		/// <summary>
		/// Month from 1 to 12, through GetDateField's +1 adjustment.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(220)]
		internal global::java.lang.Integer GetMonth(object value)
		{
			return this.GetDateField(value, global::java.util.Calendar.MONTH);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(229)]
		internal global::java.lang.Integer GetDay(object value)
		{
			return this.GetDateField(value, global::java.util.Calendar.DAY_OF_MONTH);
		}
		
		/// <summary>
		/// Field 11 is the 24-hour hour of day, so 3 pm gives 15.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(264)]
		internal global::java.lang.Integer GetHour(object value)
		{
			return this.GetTimeField(value, 11);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(273)]
		internal global::java.lang.Integer GetMinute(object value)
		{
			return this.GetTimeField(value, 12);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(282)]
		internal global::java.lang.Integer GetSecond(object value)
		{
			return this.GetTimeField(value, 13);
		}
		
		/// <summary>
		/// Generic formula error with code fhr and no message arguments.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(66)]
		internal static global::cytanor.report.ReportException CreateDefaultException()
		{
			return global::cytanor.report.ReportExceptionFactory.createReportException(global::cytanor.report.i18n.ReportErrorCode.fhr, new object[0]);
		}
		
		/// <summary>
		/// The locale context goes both to the base class and to this class's own field used by the
		/// date and formatting helpers.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 128, 98, 106, 104 })]
		public FormulaBuiltins(global::cytanor.report.formula.ILocaleContext localeContext) : base(localeContext)
		{
			this.localeContext = localeContext;
		}
		
		/// <summary>
		/// Passes null through; anything else gives its toString().
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 93, 162, 100, 131 })]
		internal static string ToStringOrNull(object value)
		{
			if (value == null)
			{
				return null;
			}
			return global::java.lang.Object.instancehelper_toString(value);
		}
		
		/// <summary>
		/// Date part with a given first weekday but the locale's first-week rule.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(397)]
		internal object DatePartWithWeekStart(string interval, global::java.util.Date date, global::java.lang.Number firstDayOfWeek)
		{
			return this.DatePartByInterval(interval, date, firstDayOfWeek, null);
		}
		
		/// <summary>
		/// Date part using only the locale's week settings.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(407)]
		internal object DatePartDefault(string interval, global::java.util.Date date)
		{
			return this.DatePartByInterval(interval, date, null, null);
		}
		
		/// <summary>
		/// Two-argument form: (string, Number) means pattern and decimal count. Anything else goes
		/// through FormatValue with no fourth argument and is shifted to decimal count or date
		/// format, then grouping separator or AM text.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 38, 130, 183, 143 })]
		internal virtual string FormatDefault(object value, object arg2, object arg3)
		{
			if (arg2 != null && arg2 is string && arg3 != null && arg3 is global::java.lang.Number)
			{
				return this.FormatNumberOrDate(value, arg2, arg3, null, null);
			}
			else
			{
				return this.FormatValue(value, arg2, arg3, null);
			}
		}
		
		/// <summary>
		/// Applies null behavior to a value already computed: any non-zero behavior replaces null
		/// with the default for valueType, with the debug note suppressed. Unlike
		/// EvaluateWithDebug, it raises no error for behavior 2 and does not resolve an unknown
		/// valueType.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "cytanor.report.ReportException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 198, 130, 105, 100, 173 })]
		internal static object ApplyNullBehavior(object value, int valueType, global::cytanor.report.formula.IFormulaRuntimeContext context)
		{
			if (context.getNullBehavior() != 0 && value == null)
			{
				return GetDefaultValue(valueType, null, true, context);
			}
			else
			{
				return value;
			}
		}
		
		/// <summary>
		/// DateDiff with no first day of week, so ww counts weeks starting on Sunday.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		[global::IKVM.Attributes.LineNumberTable(1071)]
		internal static object FormatSimple(object interval, object start, object end)
		{
			return DateDiff(interval, start, end, null);
		}
		
		[global::IKVM.Attributes.HideFromJava]
		static FormulaBuiltins()
		{
			// Runs FormulaComparer.ResetState() once, when this type is first initialized.
			global::cytanor.report.formula.FormulaComparer.ResetState();
		}
		
		/// <summary>
		/// Serialization constructor; all restoring is left to the base class, and localeContext is
		/// not set here.
		/// </summary>
		[global::IKVM.Attributes.HideFromJava]
		protected FormulaBuiltins(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
