/*
 * Maps the numeric function codes of a formula call node to display names, works out the node's
 * result type before it is evaluated, and holds a few helpers used when such calls are evaluated.
 * getValueType stores the runtime context in the context field. ComputeWeekToDate and
 * ComputeMonthToDate later read that field for the locale, so they depend on type resolution
 * having run first. getName supplies the function name for the error messages raised during type
 * checking. Summary calls (code 1020) take both their name and their type from a summary field
 * rather than from their own argument types. The fixed-arity Invoke helpers forward to wider
 * functions and fill the missing trailing arguments with null.
 */
using System;
using cytanor.report.i18n;
using cytanor.report.formula;
using cytanor.report.formula.ast;

namespace cytanor.report.formula.ast
{
	public partial class FormulaFunctions : global::cytanor.report.formula.ast.AstNode, global::java.io.Serializable.__Interface
	{
        /// <summary>
        /// Returns the display name for functionCode. Most codes map straight to a fixed string.
        /// Code 1020 depends on its first argument, code 1183 depends on cachedIndex, and any
        /// unmapped code falls back to its decimal text.
        /// </summary>
        public virtual string getName()
		{
			// Case order is not numeric (1015 follows 1018, 1530 sits among the text codes); a
			// switch matches by value, so order has no effect on the result.
			switch (functionCode)
			{
				case 1000: 
					return "Abs";
				
				case 1001: 
					return "Sgn";
				
				case 1002: 
					return "Int";
				
				case 1003: 
					return "Round";
				
				case 1004: 
					return "Truncate";
				
				case 1005: 
					return "Remainder";
				
				case 1006: 
					return "Sin";
				
				case 1007: 
					return "Cos";
				
				case 1008: 
					return "Tan";
				
				case 1009: 
					return "Atn";
				
				case 1011: 
					return "Quadrat";
				
				case 1012: 
					return "Exp";
				
				case 1013: 
					return "Log";
				
				case 1014: 
					return "Rnd";
				
				case 1016: 
					return "Floot";
				
				case 1017: 
					return "MRound";
				
				case 1018: 
					return "RoundUp";
				
				case 1015: 
					return "Ceiling ";
				
				case 1020: 
					// The name of a generic summary call depends on the first argument. That holds
					// only when the arguments array exists, is non-empty and its first element is
					// a FieldNode; any other shape falls through to the "Sum" default below.
					if (arguments != null && arguments.Length > 0 && arguments[0] is global::cytanor.report.formula.ast.FieldNode)
					{
						// GetNth selects the summary kind by index; indices with no case here (10,
						// 11, 14 or anything above 20) leave this inner switch without returning.
						switch (((global::cytanor.report.formula.ast.FieldNode)(object)arguments[0]).GetNth())
						{
							
							case 0: 
								return "Sum";
							
							case 1: 
								return "Average";
							
							case 2: 
								return "Variance";
							
							case 3: 
								return "StdDev";
							
							case 4: 
								return "Maximum";
							
							case 5: 
								return "Minimum";
							
							case 6: 
								return "Count";
							
							case 7: 
								return "PopulationVariance";
							
							case 8: 
								return "PopulationStdDev";
							
							case 9: 
								return "DistinctCount";
							
							case 12: 
								return "WeightedAverage";
							
							case 13: 
								return "Median";
							
							case 15: 
								return "NthLargest";
							
							case 16: 
								return "NthSmallest";
							
							case 17: 
								return "Mode";
							
							case 18: 
								return "NthMostFrequent";
							
							case 19: 
								return "Percentage";
							
							case 20: 
								return "do not summarize";
							
						}
					}
					// Reached when there is no argument, the first argument is not a FieldNode, or
					// its Nth value has no case above.
					return "Sum";
				
				case 1021: 
					return "Average";
				
				case 1022: 
					return "StdDev";
				
				case 1023: 
					return "PopulationStdDev";
				
				case 1024: 
					return "Variance";
				
				case 1025: 
					return "PopulationVariance";
				
				case 1026: 
					return "Maximum";
				
				case 1027: 
					return "Minimum";
				
				case 1028: 
					return "Count";
				
				case 1029: 
					return "DistinctCount";
				
				case 1030: 
					return "Correlation";
				
				case 1031: 
					return "Covariance";
				
				case 1032: 
					return "WeightedAverage";
				
				case 1033: 
					return "Median";
				
				case 1034: 
					return "PthPercentile";
				
				case 1035: 
					return "NthLargest";
				
				case 1036: 
					return "NthSmallest";
				
				case 1037: 
					return "Mode";
				
				case 1038: 
					return "NthMostFrequent";

                // Codes 1039 to 1044 are the percentage variants of the summaries named just
                // above.
                case 1039:
                    return "PercentOfSum";
                case 1040:
                    return "PercentOfAverage";
                case 1041:
                    return "PercentOfMaximum";
                case 1042:
                    return "PercentOfMinimum";
                case 1043:
                    return "PercentOfCount";
                case 1044:
                    return "PercentOfDistinctCount";
                case 1050:
                    return "DDB";
                case 1051:
                    return "FV";
                case 1052:
                    return "IPmt";
                case 1053:
                    return "IRR";
                case 1054:
                    return "MIRR";
                case 1055:
                    return "NPer";
                case 1056:
                    return "NPV";
                case 1057:
                    return "Pmt";
                case 1058:
                    return "PPmt";
                case 1059:
                    return "PV";
                case 1060:
                    return "Rate";
                case 1061:
                    return "SLN";
                case 1062:
                    return "SYD";
                case 1070:
                    return "Length";
                case 1071:
                    return "Trim";
                case 1072:
                    return "TrimLeft";
                case 1073:
                    return "TrimRight";
                case 1074:
                    return "UpperCase";
                case 1075:
                    return "LowerCase";
                case 1076:
                    return "StrReverse";
                case 1077:
                    return "NumericText";
                case 1078:
                    return "ToNumber";
                case 1079:
                    return "ToText";
                case 1530:
                    return "ToTextFixed";
                case 1080:
                    return "ToWords";
                case 1081:
                    return "ReplicateString";
                case 1082:
                    return "Space";
                case 1083:
                    return "InStr";
                case 1084:
                    return "InStrRev";
                case 1085:
                    return "StrCmp";
                case 1086:
                    return "Mid";
                case 1087:
                    return "Left";
                case 1088:
                    return "Right";
                case 1089:
                    return "Val";
                case 1090:
                    return "Chr";
                case 1096:
                    return "ChrW";
                case 1091:
                    return "Asc";
                case 1097:
                    return "AscW";
                case 1092:
                    return "Filter";
                case 1093:
                    return "Replace";
                case 1094:
                    return "Join";
                case 1095:
                    return "Split";
                case 1098:
                    return "ProperCase";
                case 1507:
                    return "CurrentFieldValue";
                case 1100:
                    return "CurrentDate";
                case 1101:
                    return "CurrentTime";
                case 1102:
                    return "CurrentDateTime";
                case 1103:
                    return "Date";
                case 1104:
                    return "Time";
                case 1105:
                    return "DateTime";
                case 1106:
                    return "DateValue";
                case 1107:
                    return "TimeValue";
                case 1108:
                    return "DateTimeValue";
                case 1109:
                    return "DateSerial";
                case 1110:
                    return "TimeSerial";
                case 1111:
                    return "IsDate";
                case 1112:
                    return "IsTime";
                case 1113:
                    return "IsDateTime";
                case 1114:
                    return "Year";
                case 1115:
                    return "Month";
                case 1116:
                    return "Day";
                case 1117:
                    return "DayOfWeek";
                case 1118:
                    return "Hour";
                case 1119:
                    return "Minute";
                case 1120:
                    return "Second";
                case 1121:
                    return "MonthName";
                case 1122:
                    return "WeekdayName";
                case 1123:
                    return "Timer";
                case 1124:
                    return "DateAdd";
                case 1125:
                    return "DateDiff";
                case 1126:
                    return "DatePart";
                case 1515:
                    return "UnixTimeStampToDateTime";
                case 1140:
                    return "WeekToDateFromSun";
                case 1141:
                    return "MonthToDate";
                case 1142:
                    return "YearToDate";
                case 1143:
                    return "Last7Days";
                case 1144:
                    return "Last4WeeksToSun";
                case 1145:
                    return "LastFullWeek";
                case 1146:
                    return "LastFullMonth";
                case 1147:
                    return "AllDatesToToday";
                case 1148:
                    return "AllDatesToYesterday";
                case 1149:
                    return "AllDatesFromToday";
                case 1150:
                    return "AllDatesFromTomorrow";
                case 1151:
                    return "Aged0To30Days";
                case 1152:
                    return "Aged31To60Days";
                case 1153:
                    return "Aged61To90Days";
                case 1154:
                    return "Over90Days";
                case 1155:
                    return "Next30Days";
                case 1156:
                    return "Next31To60Days";
                case 1157:
                    return "Next61To90Days";
                case 1158:
                    return "Next91To365Days";
                case 1159:
                    return "Calendar1stQtr";
                case 1160:
                    return "Calendar2ndQrt";
                case 1161:
                    return "Calendar3rdQrt";
                case 1162:
                    return "Calendar4thQrt";
                case 1163:
                    return "Calendar1stHalf";
                case 1164:
                    return "Calendar2ndHalf";
				
				case 1165: 
					return "LastYearMTD";
				
				case 1166: 
					return "LastYearYTD";
				
				case 1171: 
					return "UBound";
				
				case 1183: 
					// The name is the string form of the SummaryOperation at position cachedIndex
					// in values(). cachedIndex must lie within that array's bounds, or the indexer
					// throws.
					return global::cytanor.report.SummaryField.SummaryOperation.values()[cachedIndex].toString();
				
				case 1190: 
					return "CBool";
				
				case 1192: 
					return "CCur";
				
				case 1200: 
					return "Choose";
				
				case 1201: 
					return "IIF";
				
				case 1202: 
					return "Switch";
				
				case 1220: 
					return "Previous";
				
				case 1221: 
					return "Next";
				
				case 1222: 
					return "IsNull";
				
				case 1223: 
					return "PreviousIsNull";
				
				case 1224: 
					return "NextIsNull";
				
				case 1225: 
					return "PageNumber";
				
				case 1514: 
					return "PageNumber";
				
				case 1226: 
					return "TotalPageCount";
				
				case 1227: 
					return "PageNOfM";
				
				case 1228: 
					return "RecordNumber";
				
				case 1235: 
					return "RecordCount";
				
				case 1229: 
					return "GroupNumber";
				
				case 1230: 
					return "RecordSelection";
				
				case 1231: 
					return "GroupSelection";
				
				case 1232: 
					return "InRepeatedGroupHeader";
				
				case 1233: 
					return "OnFirstRecord";
				
				case 1234: 
					return "OnLastRecord";
				
				case 1236: 
					return "AfterLastDetail";
				
				case 1240: 
					return "PrintDate";
				
				case 1241: 
					return "PrintTime";
				
				case 1242: 
					return "ModificationDate";
				
				case 1243: 
					return "ModificationTime";
				
				case 1244: 
					return "DataDate";
				
				case 1245: 
					return "DataTime";
				
				case 1246: 
					return "ReportTitle";
				
				case 1247: 
					return "ReportComments";
				
				case 1248: 
					return "Filename";
				
				case 1249: 
					return "FileAuthor";
				
				case 1250: 
					return "FileCreationDate";
				
				case 1251: 
					return "FileFormat";
				
				case 1252: 
					return "TextFromFile";
				
				case 1253: 
					return "UserName";
				
				case 1351: 
					return "DataTimeZone";
				
				case 1352: 
					return "ContentLocale";
				
				case 1353: 
					return "SelectionLocale";
				
				case 1350: 
					return "PrintTimeZone";
				
				case 1260: 
					return "DateTo2000";
				
				case 1261: 
					return "DTSTo2000";
				
				case 1262: 
					return "NumberToPostnet";
				
				case 1263: 
					return "StringToPostnet";
				
				case 1264: 
					return "StringToCode39";
				
				case 1265: 
					return "NumberToCode39";
				
				case 1266: 
					return "DTSToDate";
				
				case 1267: 
					return "DTSToTimeString";
				
				case 1268: 
					return "DTSToSeconds";
				
				case 1269: 
					return "ExchGetID";
				
				case 1270: 
					return "ExchGetOrganisation";
				
				case 1271: 
					return "ExchGetSite";
				
				case 1272: 
					return "ExtractString";
				
				case 1273: 
					return "EventNumber";
				
				case 1274: 
					return "ExchGetPath";
				
				case 1275: 
					return "ByteToText";
				
				case 1276: 
					return "FRCurrencyRatio";
				
				case 1277: 
					return "FRQuickRatio";
				
				case 1278: 
					return "FRDebtEquityRatio";
				
				case 1279: 
					return "FREquityVsTotalAssets";
				
				case 1280: 
					return "FRNetProfitMargin";
				
				case 1281: 
					return "FRGrossProfitMargin";
				
				case 1282: 
					return "FROperatingProfitMargin";
				
				case 1283: 
					return "FRInterestCoverage";
				
				case 1284: 
					return "FRCashFlowVsTotalDebt";
				
				case 1285: 
					return "FRReturnOnEquity";
				
				case 1286: 
					return "FRReturnOnNextFixedAssets";
				
				case 1287: 
					return "FRReturnOnTotalAssets";
				
				case 1288: 
					return "FRReturnOnInvestetCapital";
				
				case 1289: 
					return "FRReturnOnCommonEquity";
				
				case 1290: 
					return "FREarningsPerCommonShare";
				
				case 1291: 
					return "FRAccRecTurnover";
				
				case 1292: 
					return "FRInvetoryTurnover";
				
				case 1293: 
					return "FRPriceEarningsRatio";
				
				case 1294: 
					return "FRDividedYield";
				
				case 1295: 
					return "Now";
				
				case 1296: 
					return "Picture";
				
				case 1297: 
					return "LooksLike";
				
				case 1298: 
					return "Soundex";
				
				case 1299: 
					return "DateTimeTo2000";
				
				case 1300: 
					return "DTSToDateTime";
				
				case 1301: 
					return "DTSToTimeField";
				
				case 1302: 
					return "DateTimeToDate";
				
				case 1303: 
					return "DateTimeToTime";
				
				case 1304: 
					return "DateTimeToSeconds";
				
				case 1305: 
					return "StoreNumberVar";
				
				case 1306: 
					return "StoreStringVar";
				
				case 1307: 
					return "StoreDateVar";
				
				case 1308: 
					return "StoreCurrencyVar";
				
				case 1309: 
					return "StoreBooleanVar";
				
				case 1310: 
					return "FetchNumberVar";
				
				case 1311: 
					return "FetchStringVar";
				
				case 1312: 
					return "FetchDateVar";
				
				case 1313: 
					return "FetchCurrencyVar";
				
				case 1314: 
					return "FetchBooleanVar";
				
				case 1315: 
					return "ResetTotal";
				
				case 1316: 
					return "RT";
				
				case 1317: 
					return "RTWho";
				
				case 1330: 
					return "Color";
				
				case 1331: 
					return "GroupName";
				
				case 1500: 
					return "solrivikLog";
				
				case 1503: 
					return "solrivikStop";
				
				case 1504: 
					return "solrivikPageCount";
				
				case 1332: 
					return "bytesFromFile";
				
				case 1508: 
					return "defaultAttribute";
				
				case 1509: 
					return "defaultCurrencySymbol";
				
				case 1333: 
					return "translate";
				
				case 1341: 
					return "translateFixed";
				
				case 1338: 
					return "escape";
				
				case 1339: 
					return "LBound";
				
				case 1340: 
					return "isArray";
				
				case 1334: 
					return "Debug";
				
				case 1335: 
					return "IndexOf";
				
				case 1336: 
					return "ServerName";
				
				case 1337: 
					return "Unescape";
				
				case 1360: 
					return "DateTimeWithTimeZoneOffset";
				
				case 1361: 
					return "TimeWithTimeZoneOffset";
				
				case 1362: 
					return "ToDate";
				
				case 1363: 
					return "ToTime";
				
				case 1364: 
					return "ToDateTime";
				
				case 1510: 
					return "CurrentDrillDownLevel";
				
				case 1511: 
					return "WebUserName";
				
				case 1512: 
					return "WebUserInRole";
				
				case 1513: 
					return "FireAccessDenied";
				
				case 1370: 
					return "RGBA";
				
				case 1520: 
					return "matches";
				case 1521:
            		return "hasValue";
				
				default: 
					// Unmapped codes yield their decimal digits, so an unknown code 9999 is named
					// "9999" instead of causing an error.
					return java.lang.Integer.toString(functionCode);
				
			}
		}
		
		/// <summary>
		/// Returns the stored location span of this call in the formula source; getValueType
		/// attaches the same span to the errors it raises.
		/// </summary>
		public override cytanor.report.formula.SourceSpan getPosition()
		{
			return location;
		}
		
        /// <summary>
        /// Resolves the result type of this call and checks argument counts and types on the way.
        /// Any failure surfaces as a FormulaException carrying this node's location.
        /// </summary>
        [global::IKVM.Attributes.Throws("cytanor.report.ReportException")]
        public override int getValueType(global::cytanor.report.formula.IFormulaRuntimeContext formula)
		{
			// Kept on the instance so that later evaluation helpers, such as the date range
			// builders, can read the locale from it.
			this.context = formula;
			// A null arguments array counts as zero arguments, so the count checks below never
			// dereference it.
			int argumentCount = 0;
			if (arguments != null)
			{
				argumentCount = arguments.Length;
			}
			// Generic summaries are handled before parameter types are loaded: their type comes
			// from the summary field, not from the argument types.
			if (functionCode == 1020)
			{
				if (argumentCount != 0)
				{
                    // GetSummaryField builds the summary field from the runtime context.
                    global::cytanor.report.SummaryField summaryField = GetSummaryField(formula);
					// Validation runs only when the context reports itself constant; otherwise the
					// summary field's type is returned without this check.
					if (formula.IsConstant())
					{
                        // Either ErrorState or DependingErrorState counts as a failure here.
                        global::cytanor.report.Validity validity = summaryField.validate();
                        if (validity.hasState(new global::cytanor.report.Validity.States[] { global::cytanor.report.Validity.States.ErrorState }) || validity.hasState(new global::cytanor.report.Validity.States[] { global::cytanor.report.Validity.States.DependingErrorState }))
						{
							// Only error data that is a ReportException is rethrown. Error data of
							// any other kind lets the method go on and return the field's type
							// despite the error state.
							if (validity.getErrorData() is global::cytanor.report.ReportException)
							{
                                global::cytanor.report.ReportException reportException = (global::cytanor.report.ReportException)validity.getErrorData();
								cytanor.report.formula.SourceSpan position = this.location;
								
								// Wraps the report error so that it points at this call's position
								// in the formula.
								throw new global::cytanor.report.formula.FormulaException(reportException, position);
							}
						}
					}
					return summaryField.getValueType();
				}
				else
				{
					// A summary call with no arguments fails with code fgt. The message arguments
					// are the count "0" and this function's name.
					throw global::cytanor.report.formula.FormulaException.create(global::cytanor.report.i18n.ReportErrorCode.fgt, this.location, new object[] { "0", this.getName() });
				}
			}
			// Parameter types are loaded only when typesResolved is false, so repeated calls can
			// reuse the stored argumentTypes.
			if (!typesResolved)
			{
                LoadParameterTypes(formula);
			}
			// Choose and Switch get their own checks here; a fixed set of codes is always
			// rejected; every other code is resolved by its argument count.
			switch (functionCode)
			{
				
				case 1200: 
					
					// Choose needs a selector plus at least one choice. The message arguments are
					// the actual count, the name and the minimum of 2.
					if (arguments.Length < 2)
					{
						throw global::cytanor.report.formula.FormulaException.create(global::cytanor.report.i18n.ReportErrorCode.fhn, this.location, new object[] { java.lang.Integer.toString(arguments.Length), this.getName(), java.lang.Integer.toString(2) });
					}
					// The selector at index 0 must have type code 6. The error reports argument
					// position 1 with 6 as the only accepted type.
					if (argumentTypes[0] != 6)
					{
						throw global::cytanor.report.formula.ast.FormulaBuiltins.BuildTypeMismatchError(1, new int[] { 6 }, argumentTypes[0], this.location, this, global::cytanor.report.formula.FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					{
						// Each choice is compared with the next one, so all choices from index 1
						// onward must share one type. With 4 arguments the loop compares types 1
						// with 2 and 2 with 3, then stops at index 3.
						int choiceIndex = 1;
						while (choiceIndex < arguments.Length - 1)
						{
                            int choiceType = argumentTypes[choiceIndex];
                            int nextChoiceType = argumentTypes[choiceIndex + 1];
							if (choiceType != nextChoiceType)
							{
								// The reported position is the later argument of the pair that
								// differs. The expected type given is that of the earlier one.
								throw global::cytanor.report.formula.ast.FormulaBuiltins.BuildTypeMismatchError(choiceIndex + 1, new int[] { choiceType }, nextChoiceType, this.location, this, global::cytanor.report.formula.FormulaComparer.TypeMismatchKind.OperationMismatch);
							}
							choiceIndex++;
						}

						// All choices share a type, so the first choice's type is the type of the
						// call.
						return argumentTypes[1]; 
					}
				
				case 1202: 
					
					// Switch takes condition and value pairs, so the count must be even and at
					// least 2. A count of 5 gives remainder 1 and is rejected with code fho.
					int remainder = arguments.Length % 2;
					if (remainder != 0 || arguments.Length < 2)
					{
						throw global::cytanor.report.formula.FormulaException.create(global::cytanor.report.i18n.ReportErrorCode.fho, this.location, new object[] { java.lang.Integer.toString(arguments.Length), this.getName(), java.lang.Integer.toString(2) });
					}
					{
						// Conditions sit at the even indices 0, 2, 4 and so on, and each must have
						// type code 8.
						int conditionIndex = 0;
						while (conditionIndex < arguments.Length)
						{
                            int conditionType = argumentTypes[conditionIndex];
							if (conditionType != 8)
							{
								throw global::cytanor.report.formula.ast.FormulaBuiltins.BuildTypeMismatchError(conditionIndex, new int[] { 8 }, conditionType, this.location, this, global::cytanor.report.formula.FormulaComparer.TypeMismatchKind.OperationMismatch);
							}
							conditionIndex += 2;
						}

						{
							// Values sit at the odd indices, and each is compared with the value
							// two places later. With 6 arguments this compares indices 1 with 3
							// and 3 with 5. The loop stops at 5 because 5 is not below 5.
							int valueIndex = 1;
							while (valueIndex < arguments.Length - 1)
							{
                                int valueType = argumentTypes[valueIndex];
                                int nextValueType = argumentTypes[valueIndex + 2];
								if (valueType != nextValueType)
								{
									throw global::cytanor.report.formula.ast.FormulaBuiltins.BuildTypeMismatchError(valueIndex + 1, new int[] { valueType }, nextValueType, this.location, this, global::cytanor.report.formula.FormulaComparer.TypeMismatchKind.OperationMismatch);
								}
								valueIndex += 2;
							}

							// All values have been found equal in type, so the first value's type
							// stands for the result.
							return argumentTypes[1]; 
						}
					}
				
				// These codes (among them NumberToPostnet, StringToCode39, the Exch functions,
				// EventNumber, ResetTotal, RT and RTWho) always fail type resolution with code fgb
				// and no message arguments.
				case 1262: 
				case 1263: 
				case 1264: 
				case 1265: 
				case 1269: 
				case 1270: 
				case 1271: 
				case 1273: 
				case 1274: 
				case 1315: 
				case 1316: 
				case 1317: 
					
					throw global::cytanor.report.formula.FormulaException.create(global::cytanor.report.i18n.ReportErrorCode.fgb, this.location, new object[] { });
				
				default: 
					
					// Everything else is dispatched by argument count alone, from zero to six;
					// each helper resolves the type for calls of that arity.
					switch (argumentCount)
					{
						
						case 0: 
							return this.ComputeResultType(formula);
						
						case 1: 
							return this.GetResultType(formula);
						
						case 2: 
							return this.ResolveOperatorResultType(formula);
						
						case 3: 
							return this.ResolveResultType3(formula);
						
						case 4: 
							return this.ResolveResultType2(formula);
						
						case 5: 
							return this.ValidateArguments(formula);
						
						case 6: 
							return this.ResolveResultType(formula);
						
						default: 
							// More than six arguments is an error with code fgt. The message
							// arguments are the boxed count and this node's toString text.
							throw global::cytanor.report.formula.ast.FormulaBuiltins.CreateErrorWithArgs(global::cytanor.report.i18n.ReportErrorCode.fgt, this, new object[] { java.lang.Integer.valueOf(argumentCount), this.toString() });
						
					}
				
			}
		}
		
		/// <summary>
		/// Builds a day-based range from the current date using the context's locale calendar; the
		/// context must already be set.
		/// </summary>
		[global::IKVM.Attributes.Throws("cytanor.report.formula.FormulaException")]
		private object ComputeWeekToDate(cytanor.report.formula.SourceSpan position)
		{
			java.util.Calendar calendar = global::cytanor.report.formula.FormatCache.GetCalendar(this.context.GetLocale());
			calendar.setTime(GetCurrentDate());
			// DAY_OF_WEEK follows java.util.Calendar numbering, where Sunday is 1 and Saturday is
			// 7.
			int dayOfWeek = calendar.@get(java.util.Calendar.DAY_OF_WEEK);
			// Stepping back dayOfWeek - 1 days lands on the Sunday of the current week. On a
			// Wednesday (4) this subtracts 3 days; on a Sunday (1) it subtracts 0 days.
			java.sql.Timestamp weekStart = DateAdd("d", java.lang.Integer.valueOf(- dayOfWeek + 1), GetCurrentDate());
			// From that Sunday the range steps back four weeks with the "ww" interval. The next
			// line adds one day, so the range starts on the Monday after that earlier Sunday.
			java.sql.Timestamp fourWeeksBefore = DateAdd("ww", java.lang.Integer.valueOf(- 4), weekStart);
			java.sql.Timestamp rangeStart = DateAdd("d", java.lang.Integer.valueOf(1), fourWeeksBefore);
			// The upper bound is the day after the current week's Sunday. The flags true and false
			// and the unit "d" are passed to RangeExpression unchanged.
			return new global::cytanor.report.formula.ast.RangeExpression(rangeStart, this.NextDay(weekStart), "d", true, false, position);
		}
		
		/// <summary>
		/// Builds the range covering the whole month before the current one, using the context's
		/// locale calendar.
		/// </summary>
		[global::IKVM.Attributes.Throws("cytanor.report.formula.FormulaException")]
		private object ComputeMonthToDate(cytanor.report.formula.SourceSpan position)
		{
			// With today on 15 March, stepping back one month with "m" gives 15 February.
			java.sql.Timestamp previousMonth = DateAdd("m", java.lang.Integer.valueOf(- 1), GetCurrentDate());
			java.util.Calendar calendar = global::cytanor.report.formula.FormatCache.GetCalendar(this.context.GetLocale());
			calendar.setTime(previousMonth);
			int dayOfMonth = calendar.@get(java.util.Calendar.DAY_OF_MONTH);
			// Subtracting dayOfMonth - 1 days moves to the first of that month: 15 February minus
			// 14 days is 1 February.
			java.sql.Timestamp monthStart = DateAdd("d", java.lang.Integer.valueOf(- dayOfMonth + 1), previousMonth);
			// One month after the start gives the upper bound, here 1 March, which is the first
			// day of the current month.
			java.sql.Timestamp monthEnd = DateAdd("m", java.lang.Integer.valueOf(1), monthStart);
			return new global::cytanor.report.formula.ast.RangeExpression(monthStart, monthEnd, "d", true, false, position);
		}
		
		/// <summary>
		/// Concatenates text count times. Both arguments are cast without checks, so text must be a
		/// string and count a java.lang.Number; count is truncated with intValue.
		/// </summary>
		private object RepeatString(object text, object count)
		{
            int remaining = ((global::java.lang.Number) count).intValue();
            // The capacity is sized up front as length times the count, with the count clamped at
            // zero. For "ab" and 3 this gives 6, the exact length of "ababab".
            global::java.lang.StringBuilder builder = new global::java.lang.StringBuilder(global::java.lang.String.instancehelper_length((string) text) * global::System.Math.Max(remaining, 0));
			// A zero or negative count skips the loop and returns an empty string.
			if (remaining > 0)
			{
				while (true)
				{
					builder.append(text);
					remaining += - 1;
					if (remaining <= 0)
					{
						break;
					}
				}
			}
			return builder.toString();
		}

		/// <summary>
		/// Produces a string from the context's table name by way of ApplyNullBehavior with the
		/// mode value 11, and turns most failures into an empty string.
		/// </summary>
		[global::IKVM.Attributes.Throws("cytanor.report.formula.ast.j")]
		protected internal virtual string EvaluateString(global::cytanor.report.formula.IFormulaRuntimeContext runtimeContext)
		{
			try
			{
				return (string) global::cytanor.report.formula.ast.FormulaBuiltins.ApplyNullBehavior(runtimeContext.GetTableName(), 11, runtimeContext);
			}
			catch (global::System.Exception thrown)
			{
				// MapException converts the .NET exception into its Java form; a null result means
				// there is no Java equivalent, and the original is rethrown untouched.
				global::java.lang.Exception mapped = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(thrown, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (mapped == null)
				{
					throw;
				}
				// Formula error exceptions must reach the caller, so they are rethrown rather than
				// swallowed.
				if (mapped is global::cytanor.report.formula.ast.FormulaErrorException)
				{
					throw (global::cytanor.report.formula.ast.FormulaErrorException) mapped;
				}
				// Every other mapped exception is swallowed and yields an empty string.
				return "";
			}
		}
		
		/// <summary>
		/// Two-argument form that forwards to ToWords, passing null for the third parameter.
		/// </summary>
		[global::IKVM.Attributes.Throws("cytanor.report.formula.FormulaException")]
		protected internal virtual object InvokeBinary(object first, object second)
		{
			return this.ToWords(first, second, null);
		}
		
		/// <summary>
		/// Three-argument form of Rate; the last three parameters are passed as null.
		/// </summary>
		[global::IKVM.Attributes.Throws("cytanor.report.formula.FormulaException")]
		protected internal virtual object InvokeTernary(object first, object second, object third)
		{
			return this.Rate(first, second, third, null, null, null);
		}

        /// <summary>
        /// Four-argument call to PrincipalPayment; the fifth and sixth parameters are passed as
        /// null.
        /// </summary>
        [global::IKVM.Attributes.Throws("cytanor.report.formula.FormulaException")]
		private object InvokeQuaternary(object first, object second, object third, object fourth)
		{
			return this.PrincipalPayment(first, second, third, fourth, null, null);
		}
		
		/// <summary>
		/// Five-argument call to PrincipalPayment; only the sixth parameter is passed as null.
		/// </summary>
		[global::IKVM.Attributes.Throws("cytanor.report.formula.FormulaException")]
		private object InvokeQuinary(object first, object second, object third, object fourth, object fifth)
		{
			return this.PrincipalPayment(first, second, third, fourth, fifth, null);
		}
		
		/// <summary>
		/// Ignores its input, which may be null or empty, and always returns the boxed integer 1.
		/// </summary>
		public static global::java.lang.Integer ReturnOne(object[] values)
		{
			return global::java.lang.Integer.valueOf(1);
		}
	}
}
