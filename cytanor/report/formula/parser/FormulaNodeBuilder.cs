/*
 * Turns a resolved formula identifier and its parsed arguments into an evaluable expression node.
 * ResolveReference maps an identifier to a FunctionReference by trying built-in symbols first,
 * then the compile context's user functions, methods and fields, in that order. CreateFunctionNode
 * then switches on the reference's kind. Built-in symbols below 2000 first pass through
 * CreateSummaryFunction, whose small per-arity helpers feed CreateSummary. CreateSummary folds a
 * field, an optional second field, a group, a parameter and a condition into either a FieldNode
 * wrapped under code 1020 or a plain FormulaFunctions node. The static constructor adds eight
 * identifiers to SignaturesAndMapping so those names resolve to symbols 2500–2507.
 */
using System;
using cytanor.report;
using cytanor.report.formula;
using cytanor.report.formula.ast;
using cytanor.report.formula.userfunctions;
using cytanor.report.i18n;

namespace cytanor.report.formula.parser
{
	/// <summary>
	/// Holds only the compile context and every other member is static, so one builder serves many
	/// calls; a null context turns off user-function lookup and formula-tree notification.
	/// </summary>
	public class FormulaNodeBuilder : java.lang.Object
	{
		/// <summary>
		/// May be null; ResolveReference and CreateFunctionNode both test it before use.
		/// </summary>
		private readonly IFormulaCompileContext context;

		public FormulaNodeBuilder(IFormulaCompileContext t)
		{
			context = t;
		}

		/// <summary>
		/// Lookup order decides precedence: a built-in name hides a user function, a user function
		/// hides a method list, and a method list hides a field list of the same name. The built-in
		/// lookup uses the lower-cased text, while the context lookups receive the name as given,
		/// so case handling there depends on the context. A null str throws at ToLower, and the
		/// result is null when nothing matches.
		/// </summary>
		public virtual FunctionReference ResolveReference(string str)
		{
			string text = str.ToLower();
			// A negative result means no built-in matches; 0 and above are valid symbols,
			// including 2500–2507 from the static constructor.
			int symbol = SignaturesAndMapping.getSymbolForIdentifier(text);
			if (symbol >= 0)
			{
				return new FunctionReference(symbol);
			}
			FormulaUserFunction userFunction = context == null ? null : context.GetUserFunction(str);
			if (userFunction != null)
			{
				return new FunctionReference(userFunction);
			}
			if (context != null && context.GetMethodProvider() != null)
			{
				// A null or empty list counts as no match, so the search moves on to fields.
				java.util.List methods = context.GetMethodProvider().getMethods(str);
				if (methods != null && methods.size() > 0)
				{
					// false marks a method list; the constructor turns it into kind
					// UserJavaFunction.
					return new FunctionReference(methods, false);
				}
			}
			if (context != null && context.GetMethodProvider() != null)
			{
				java.util.List fields = context.GetMethodProvider().getFields(str);
				if (fields != null && fields.size() > 0)
				{
					// true marks a field list, giving kind UserConstant; CreateFunctionNode builds
					// the same node type for both list kinds.
					return new FunctionReference(fields, true);
				}
			}
			return null;
		}

		/// <summary>
		/// Builds one aggregate node for the operation code operation. A null field returns null,
		/// which makes CreateFunctionNode fall back to a parameter-count check and a plain function
		/// node. A condition must already be a ConstantNode and is turned into a code up front, so
		/// an invalid condition fails before any node is built. Plain field arguments become a
		/// single FieldNode under code 1020, while anything else becomes FormulaFunctions with the
		/// operation. A group is accepted only in the FieldNode forms.
		/// </summary>
		private static Evaluable CreateSummary(int operation, Evaluable field, Evaluable secondField, Evaluable group, Evaluable parameter, Evaluable condition, SourceSpan position)
		{
			if (field == null)
			{
				return null;
			}
			// Stays -1 when no condition is given, the same value GetConditionCode returns for a
			// null node.
			int conditionCode = -1;
			if (condition != null)
			{
				if (condition is ConstantNode)
				{
					conditionCode = GetConditionCode((ConstantNode)condition);
				}
				else
				{
					// Any non-constant condition, such as an expression, is rejected with fhc,
					// which carries the condition's text.
					throw ReportExceptionFactory.createReportException(ReportErrorCode.fhc, new object[] { condition.ToString() });
				}
			}
			if (secondField == null)
			{
				if (field is FieldNode)
				{
					string fieldName = ((FieldNode)field).GetValue().ToString();
					// A name starting with "?" skips the FieldNode form entirely: the group and
					// the condition code are dropped, and only the field and the parameter are
					// passed on.
					if (fieldName.StartsWith("?", StringComparison.Ordinal))
					{
						return new FormulaFunctions(new Evaluable[] { field, parameter }, position, operation);
					}
					// A field group contributes its value as the name, and any other node
					// contributes its ToString text, so a group expression is kept as text rather
					// than evaluated here.
					string groupName = null;
					if (group != null)
					{
						if (group is FieldNode)
						{
							groupName = ((FieldNode)group).GetValue().ToString();
						}
						else
						{
							groupName = group.ToString();
						}
					}
					// Prefers the field's own position so that later errors point at the field
					// rather than at the whole call.
					SourceSpan fieldPosition = field is IAstNode ? ((IAstNode)field).getPosition() : position;
					Evaluable[] summaryArgs = new Evaluable[1];
					// Example: operation 0, field value "x", group field value "g" and no
					// condition give FieldNode("x", null, "g", 0, field position, parameter, -1),
					// which is then wrapped alone under code 1020.
					summaryArgs[0] = new FieldNode(fieldName, null, groupName, operation, fieldPosition, parameter, conditionCode);
					return new FormulaFunctions(1020, summaryArgs, position);
				}
				// A non-field first argument cannot carry a group name, so any group is refused
				// with ffg at the group's position, or at the call's position when the group is
				// not an IAstNode.
				if (group != null)
				{
					SourceSpan groupPosition = group is IAstNode ? ((IAstNode)group).getPosition() : position;
					throw FormulaException.create(ReportErrorCode.ffg, groupPosition, new object[0]);
				}
				// The condition code is not used on this path; the node keeps only the field
				// expression and the parameter.
				return new FormulaFunctions(new Evaluable[] { field, parameter }, position, operation);
			}
			// Two-field operations such as 10, 11 and 12 reach this point with secondField set.
			if (field is FieldNode && secondField is FieldNode)
			{
				string firstName = ((FieldNode)field).GetValue().ToString();
				string secondName = ((FieldNode)secondField).GetValue().ToString();
				string groupName = null;
				if (group != null)
				{
					if (group is FieldNode)
					{
						groupName = ((FieldNode)group).GetValue().ToString();
					}
					else
					{
						groupName = group.ToString();
					}
				}
				Evaluable[] summaryArgs = new Evaluable[1];
				// Unlike the one-field path, the parameter is replaced by null and the call
				// position is used instead of the field's position.
				summaryArgs[0] = new FieldNode(firstName, secondName, groupName, operation, position, null, conditionCode);
				return new FormulaFunctions(1020, summaryArgs, position);
			}
			if (group != null)
			{
				SourceSpan groupPosition = group is IAstNode ? ((IAstNode)group).getPosition() : position;
				throw FormulaException.create(ReportErrorCode.ffg, groupPosition, new object[0]);
			}
			// Mixed or non-field pairs use the generic form, whose third argument is always the
			// constant 0 whatever parameter was passed in.
			Evaluable[] args = new Evaluable[3];
			args[0] = field;
			args[1] = secondField;
			args[2] = new ConstantNode(java.lang.Integer.valueOf(0), 6, position);
			return new FormulaFunctions(args, position, operation);
		}

		/// <summary>
		/// Maps each of the codes 1039–1044 to a CreateSummary operation and builds two summaries
		/// of the same field, one restricted to the group and one with no group. The result is a
		/// node with the original code whose arguments are those two summaries, in that order.
		/// Example: 1041 sets operation 4, the same operation the Maximum helpers use, so both
		/// halves are built like Maximum calls. A code outside the switch keeps operation 0.
		/// </summary>
		private static Evaluable CreatePercentage(int functionCode, Evaluable field, Evaluable group, SourceSpan position)
		{
			int operation = 0;
			switch (functionCode)
			{
			case 1040:
				operation = 1;
				break;
			case 1043:
				operation = 6;
				break;
			case 1044:
				operation = 9;
				break;
			case 1041:
				operation = 4;
				break;
			case 1042:
				operation = 5;
				break;
			case 1039:
				operation = 0;
				break;
			}
			// A group that is itself a function node with code 1331 is refused with fhl before any
			// summary is built.
			if (group is FormulaFunctions && ((FormulaFunctions)group).GetFunctionCode() == 1331)
			{
				throw FormulaException.create(ReportErrorCode.fhl, ((IAstNode)group).getPosition(), new object[0]);
			}
			// If the field is not a FieldNode and a group is given, this call throws ffg; the
			// ungrouped call below cannot throw for that reason.
			Evaluable groupSummary = CreateSummary(operation, field, null, group, new ConstantNode(java.lang.Integer.valueOf(0), 6, position), null, position);
			Evaluable totalSummary = CreateSummary(operation, field, null, null, new ConstantNode(java.lang.Integer.valueOf(0), 6, position), null, position);
			// CreateSummary returns null only for a null field, so both halves are null together.
			if (groupSummary == null || totalSummary == null)
			{
				return null;
			}
			return new FormulaFunctions(functionCode, new Evaluable[] { groupSummary, totalSummary }, position);
		}

		/// <summary>
		/// Returns null when the code is not listed or the argument count has no case, for example
		/// one argument to 1030 or zero arguments to any code. CreateFunctionNode then checks the
		/// parameter count and builds an ordinary function node, so adding an arity here changes
		/// which calls get summary handling. Most one-field codes take field, group and condition
		/// in that order; codes that take a count or a percent put it first.
		/// </summary>
		private static Evaluable CreateSummaryFunction(int functionCode, Evaluable[] args, SourceSpan position)
		{
			switch (functionCode)
			{
			case 1020:
				switch (args.Length)
				{
				case 1:
					return Sum(args[0], position);
				case 2:
					return Sum(args[0], args[1], position);
				case 3:
					return Sum(args[0], args[1], args[2], position);
				}
				break;
			case 1021:
				switch (args.Length)
				{
				case 1:
					// Code 1021 calls CreateSummary directly with operation 1; a third argument is
					// used as the condition.
					return CreateSummary(1, args[0], null, null, new ConstantNode(java.lang.Integer.valueOf(0), 6, position), null, position);
				case 2:
					return CreateSummary(1, args[0], null, args[1], new ConstantNode(java.lang.Integer.valueOf(0), 6, position), null, position);
				case 3:
					return CreateSummary(1, args[0], null, args[1], new ConstantNode(java.lang.Integer.valueOf(0), 6, position), args[2], position);
				}
				break;
			case 1022:
				switch (args.Length)
				{
				case 1:
					return StdDev(args[0], position);
				case 2:
					return StdDev(args[0], args[1], position);
				case 3:
					return StdDev(args[0], args[1], args[2], position);
				}
				break;
			case 1023:
				switch (args.Length)
				{
				case 1:
					return PopulationStdDev(args[0], position);
				case 2:
					return PopulationStdDev(args[0], args[1], position);
				case 3:
					return PopulationStdDev(args[0], args[1], args[2], position);
				}
				break;
			case 1024:
				switch (args.Length)
				{
				case 1:
					return Variance(args[0], position);
				case 2:
					return Variance(args[0], args[1], position);
				case 3:
					return Variance(args[0], args[1], args[2], position);
				}
				break;
			case 1025:
				switch (args.Length)
				{
				case 1:
					return PopulationVariance(args[0], position);
				case 2:
					return PopulationVariance(args[0], args[1], position);
				case 3:
					return PopulationVariance(args[0], args[1], args[2], position);
				}
				break;
			case 1026:
				switch (args.Length)
				{
				case 1:
					return Maximum(args[0], position);
				case 2:
					return Maximum(args[0], args[1], position);
				case 3:
					return Maximum(args[0], args[1], args[2], position);
				}
				break;
			case 1027:
				switch (args.Length)
				{
				case 1:
					return Minimum(args[0], position);
				case 2:
					return Minimum(args[0], args[1], position);
				case 3:
					return Minimum(args[0], args[1], args[2], position);
				}
				break;
			case 1028:
				switch (args.Length)
				{
				case 1:
					return Count(args[0], position);
				case 2:
					return Count(args[0], args[1], position);
				case 3:
					return Count(args[0], args[1], args[2], position);
				}
				break;
			case 1029:
				switch (args.Length)
				{
				case 1:
					return DistinctCount(args[0], position);
				case 2:
					return DistinctCount(args[0], args[1], position);
				case 3:
					return DistinctCount(args[0], args[1], args[2], position);
				}
				break;
			case 1030:
				switch (args.Length)
				{
				// Codes 1030 and 1031 need two fields; an optional third argument is a group, and
				// neither code has a condition form.
				case 2:
					return Correlation(args[0], args[1], position);
				case 3:
					return Correlation(args[0], args[1], args[2], position);
				}
				break;
			case 1031:
				switch (args.Length)
				{
				case 2:
					return Covariance(args[0], args[1], position);
				case 3:
					return Covariance(args[0], args[1], args[2], position);
				}
				break;
			case 1032:
				switch (args.Length)
				{
				case 2:
					// Passing null as the group selects the overload with a group but no
					// condition, which leaves the parameter null.
					return WeightedAverage(args[0], args[1], null, position);
				case 3:
					return WeightedAverage(args[0], args[1], args[2], position);
				case 4:
					return WeightedAverage(args[0], args[1], args[2], args[3], position);
				}
				break;
			case 1033:
				switch (args.Length)
				{
				case 1:
					return Median(args[0], position);
				case 2:
					return Median(args[0], args[1], position);
				case 3:
					return Median(args[0], args[1], args[2], position);
				}
				break;
			case 1034:
				switch (args.Length)
				{
				// The percent comes first and becomes CreateSummary's parameter; this code has no
				// condition form.
				case 2:
					return Percentile(args[0], args[1], position);
				case 3:
					return Percentile(args[0], args[1], args[2], position);
				}
				break;
			case 1035:
				switch (args.Length)
				{
				case 2:
					// The first argument is the count n, which CreateSummary receives as its
					// parameter; an optional fourth argument is a condition.
					return NthLargest(args[0], args[1], position);
				case 3:
					return NthLargest(args[0], args[1], args[2], position);
				case 4:
					return NthLargest(args[0], args[1], args[2], args[3], position);
				}
				break;
			case 1036:
				switch (args.Length)
				{
				case 2:
					return NthSmallest(args[0], args[1], position);
				case 3:
					return NthSmallest(args[0], args[1], args[2], position);
				case 4:
					return NthSmallest(args[0], args[1], args[2], args[3], position);
				}
				break;
			case 1037:
				switch (args.Length)
				{
				case 1:
					return Mode(args[0], position);
				case 2:
					return Mode(args[0], args[1], position);
				case 3:
					return Mode(args[0], args[1], args[2], position);
				}
				break;
			case 1038:
				switch (args.Length)
				{
				case 2:
					return NthMostFrequent(args[0], args[1], position);
				case 3:
					return NthMostFrequent(args[0], args[1], args[2], position);
				case 4:
					return NthMostFrequent(args[0], args[1], args[2], args[3], position);
				}
				break;
			case 1039:
			case 1040:
			case 1041:
			case 1042:
			case 1043:
			case 1044:
				// Percentage codes need exactly a field and a group; any other count falls through
				// to null.
				if (args.Length == 2)
				{
					return CreatePercentage(functionCode, args[0], args[1], position);
				}
				break;
			case 1092:
				switch (args.Length)
				{
				case 2:
					// CreateFunction1092 fills a missing third or fourth argument with default
					// constants.
					return CreateFunction1092(args[0], args[1], position);
				case 3:
					return CreateFunction1092(args[0], args[1], args[2], position);
				case 4:
					return CreateFunction1092(args[0], args[1], args[2], args[3], position);
				}
				break;
			case 1171:
				if (args.Length == 1)
				{
					// Code 1171 accepts only one argument, which is summarised with operation 19
					// and no group.
					return CreateSummary19(args[0], position);
				}
				break;
			}
			return null;
		}

		/// <summary>
		/// Like the other small helpers below, this fixes CreateSummary's operation code and
		/// supplies defaults for what the caller left out. A count or percent given by the formula
		/// takes the parameter slot; other helpers fill that slot with a ConstantNode holding
		/// integer 0 with type code 6.
		/// </summary>
		private static Evaluable NthMostFrequent(Evaluable n, Evaluable field, Evaluable group, Evaluable condition, SourceSpan position)
		{
			return CreateSummary(18, field, null, group, n, condition, position);
		}

		private static Evaluable Maximum(Evaluable field, Evaluable group, Evaluable condition, SourceSpan position)
		{
			return CreateSummary(4, field, null, group, new ConstantNode(java.lang.Integer.valueOf(0), 6, position), condition, position);
		}

		private static Evaluable Maximum(Evaluable field, Evaluable group, SourceSpan position)
		{
			return CreateSummary(4, field, null, group, new ConstantNode(java.lang.Integer.valueOf(0), 6, position), null, position);
		}

		/// <summary>
		/// Returns -1 when the node or its text is null. Otherwise the trimmed, lower-cased text
		/// must be a key in the IdentifierSymbols table, or fhc is raised at the constant's position. For
		/// example, " Foo " is looked up as "foo".
		/// </summary>
		private static int GetConditionCode(ConstantNode t)
		{
			int result = -1;
			if (t != null && t.ToString() != null)
			{
				string key = t.ToString().ToLower().Trim();
				object code = SignaturesAndMapping.IdentifierSymbols.get(key);
				if (code != null)
				{
					// The table value is cast to java.lang.Integer, so a table entry of another
					// type throws here instead of yielding a code.
					result = ((java.lang.Integer)code).intValue();
				}
				else
				{
					throw FormulaException.create(ReportErrorCode.fhc, t.getPosition(), new object[] { t });
				}
			}
			return result;
		}

		private static Evaluable NthLargest(Evaluable n, Evaluable field, Evaluable group, Evaluable condition, SourceSpan position)
		{
			return CreateSummary(15, field, null, group, n, condition, position);
		}

		private static Evaluable Minimum(Evaluable field, Evaluable group, Evaluable condition, SourceSpan position)
		{
			return CreateSummary(5, field, null, group, new ConstantNode(java.lang.Integer.valueOf(0), 6, position), condition, position);
		}

		private static Evaluable Minimum(Evaluable field, Evaluable group, SourceSpan position)
		{
			return CreateSummary(5, field, null, group, new ConstantNode(java.lang.Integer.valueOf(0), 6, position), null, position);
		}

		private static Evaluable Maximum(Evaluable field, SourceSpan position)
		{
			return Maximum(field, null, position);
		}

		private static Evaluable NthSmallest(Evaluable n, Evaluable field, Evaluable group, Evaluable condition, SourceSpan position)
		{
			return CreateSummary(16, field, null, group, n, condition, position);
		}

		private static Evaluable Median(Evaluable field, Evaluable group, Evaluable condition, SourceSpan position)
		{
			return CreateSummary(13, field, null, group, new ConstantNode(java.lang.Integer.valueOf(0), 6, position), condition, position);
		}

		private static Evaluable Median(Evaluable field, Evaluable group, SourceSpan position)
		{
			return CreateSummary(13, field, null, group, new ConstantNode(java.lang.Integer.valueOf(0), 6, position), null, position);
		}

		private static Evaluable Minimum(Evaluable field, SourceSpan position)
		{
			return Minimum(field, null, position);
		}

		private static Evaluable WeightedAverage(Evaluable field, Evaluable weight, Evaluable group, Evaluable condition, SourceSpan position)
		{
			return CreateSummary(12, field, weight, group, new ConstantNode(java.lang.Integer.valueOf(0), 6, position), condition, position);
		}

		private static Evaluable Mode(Evaluable field, Evaluable group, Evaluable condition, SourceSpan position)
		{
			return CreateSummary(17, field, null, group, new ConstantNode(java.lang.Integer.valueOf(0), 6, position), condition, position);
		}

		private static Evaluable Mode(Evaluable field, Evaluable group, SourceSpan position)
		{
			return CreateSummary(17, field, null, group, new ConstantNode(java.lang.Integer.valueOf(0), 6, position), null, position);
		}

		private static Evaluable Median(Evaluable field, SourceSpan position)
		{
			return Median(field, null, position);
		}

		/// <summary>
		/// Builds code 1092 with exactly four arguments in the given order; the shorter overloads
		/// end here after filling in defaults.
		/// </summary>
		private static Evaluable CreateFunction1092(Evaluable e1, Evaluable e2, Evaluable e3, Evaluable e4, SourceSpan position)
		{
			Evaluable[] args = new Evaluable[4];
			args[0] = e1;
			args[1] = e2;
			args[2] = e3;
			args[3] = e4;
			return new FormulaFunctions(1092, args, position);
		}

		private static Evaluable NthMostFrequent(Evaluable n, Evaluable field, Evaluable group, SourceSpan position)
		{
			return CreateSummary(18, field, null, group, n, null, position);
		}

		private static Evaluable NthMostFrequent(Evaluable n, Evaluable field, SourceSpan position)
		{
			return NthMostFrequent(n, field, null, position);
		}

		private static Evaluable Mode(Evaluable field, SourceSpan position)
		{
			return Mode(field, null, position);
		}

		private static Evaluable NthLargest(Evaluable n, Evaluable field, Evaluable group, SourceSpan position)
		{
			return CreateSummary(15, field, null, group, n, null, position);
		}

		private static Evaluable NthLargest(Evaluable n, Evaluable field, SourceSpan position)
		{
			return NthLargest(n, field, null, position);
		}

		private static Evaluable PopulationStdDev(Evaluable field, SourceSpan position)
		{
			return PopulationStdDev(field, null, position);
		}

		private static Evaluable NthSmallest(Evaluable n, Evaluable field, Evaluable group, SourceSpan position)
		{
			return CreateSummary(16, field, null, group, n, null, position);
		}

		private static Evaluable NthSmallest(Evaluable n, Evaluable field, SourceSpan position)
		{
			return NthSmallest(n, field, null, position);
		}

		private static Evaluable PopulationVariance(Evaluable field, SourceSpan position)
		{
			return PopulationVariance(field, null, position);
		}

		private static Evaluable PopulationStdDev(Evaluable field, Evaluable group, Evaluable condition, SourceSpan position)
		{
			return CreateSummary(8, field, null, group, new ConstantNode(java.lang.Integer.valueOf(0), 6, position), condition, position);
		}

		private static Evaluable PopulationStdDev(Evaluable field, Evaluable group, SourceSpan position)
		{
			return CreateSummary(8, field, null, group, new ConstantNode(java.lang.Integer.valueOf(0), 6, position), null, position);
		}

		private static Evaluable StdDev(Evaluable field, SourceSpan position)
		{
			return StdDev(field, null, position);
		}

		private static Evaluable PopulationVariance(Evaluable field, Evaluable group, Evaluable condition, SourceSpan position)
		{
			return CreateSummary(7, field, null, group, new ConstantNode(java.lang.Integer.valueOf(0), 6, position), condition, position);
		}

		private static Evaluable PopulationVariance(Evaluable field, Evaluable group, SourceSpan position)
		{
			return CreateSummary(7, field, null, group, new ConstantNode(java.lang.Integer.valueOf(0), 6, position), null, position);
		}

		private static Evaluable Sum(Evaluable field, SourceSpan position)
		{
			return Sum(field, null, position);
		}

		private static Evaluable StdDev(Evaluable field, Evaluable group, Evaluable condition, SourceSpan position)
		{
			return CreateSummary(3, field, null, group, new ConstantNode(java.lang.Integer.valueOf(0), 6, position), condition, position);
		}

		private static Evaluable StdDev(Evaluable field, Evaluable group, SourceSpan position)
		{
			return CreateSummary(3, field, null, group, new ConstantNode(java.lang.Integer.valueOf(0), 6, position), null, position);
		}

		private static Evaluable CreateSummary19(Evaluable field, SourceSpan position)
		{
			return CreateSummary(19, field, null, null, new ConstantNode(java.lang.Integer.valueOf(0), 6, position), null, position);
		}

		private static Evaluable Sum(Evaluable field, Evaluable group, Evaluable condition, SourceSpan position)
		{
			return CreateSummary(0, field, null, group, new ConstantNode(java.lang.Integer.valueOf(0), 6, position), condition, position);
		}

		private static Evaluable Sum(Evaluable field, Evaluable group, SourceSpan position)
		{
			return CreateSummary(0, field, null, group, new ConstantNode(java.lang.Integer.valueOf(0), 6, position), null, position);
		}

		private static Evaluable Variance(Evaluable field, SourceSpan position)
		{
			return Variance(field, null, position);
		}

		private static Evaluable Percentile(Evaluable percent, Evaluable field, Evaluable group, SourceSpan position)
		{
			return CreateSummary(14, field, null, group, percent, null, position);
		}

		private static Evaluable Percentile(Evaluable percent, Evaluable field, SourceSpan position)
		{
			return CreateSummary(14, field, null, null, percent, null, position);
		}

		private static Evaluable Count(Evaluable field, SourceSpan position)
		{
			return Count(field, null, position);
		}

		private static Evaluable Variance(Evaluable field, Evaluable group, Evaluable condition, SourceSpan position)
		{
			return CreateSummary(2, field, null, group, new ConstantNode(java.lang.Integer.valueOf(0), 6, position), condition, position);
		}

		private static Evaluable Variance(Evaluable field, Evaluable group, SourceSpan position)
		{
			return CreateSummary(2, field, null, group, new ConstantNode(java.lang.Integer.valueOf(0), 6, position), null, position);
		}

		private static Evaluable DistinctCount(Evaluable field, SourceSpan position)
		{
			return DistinctCount(field, null, position);
		}

		private static Evaluable WeightedAverage(Evaluable field, Evaluable weight, Evaluable group, SourceSpan position)
		{
			// Unlike the four-argument overload, this passes a null parameter instead of the
			// constant 0.
			return CreateSummary(12, field, weight, group, null, null, position);
		}

		private static Evaluable Covariance(Evaluable first, Evaluable second, SourceSpan position)
		{
			// Two-field summaries pass no parameter; both two-field paths in CreateSummary ignore
			// it anyway.
			return CreateSummary(11, first, second, null, null, null, position);
		}

		private static Evaluable Covariance(Evaluable first, Evaluable second, Evaluable group, SourceSpan position)
		{
			return CreateSummary(11, first, second, group, null, null, position);
		}

		private static Evaluable Correlation(Evaluable first, Evaluable second, SourceSpan position)
		{
			return CreateSummary(10, first, second, null, null, null, position);
		}

		private static Evaluable Correlation(Evaluable first, Evaluable second, Evaluable group, SourceSpan position)
		{
			return CreateSummary(10, first, second, group, null, null, position);
		}

		private static Evaluable Count(Evaluable field, Evaluable group, SourceSpan position)
		{
			return CreateSummary(6, field, null, group, new ConstantNode(java.lang.Integer.valueOf(0), 6, position), null, position);
		}

		private static Evaluable Count(Evaluable field, Evaluable group, Evaluable condition, SourceSpan position)
		{
			return CreateSummary(6, field, null, group, new ConstantNode(java.lang.Integer.valueOf(0), 6, position), condition, position);
		}

		private static Evaluable DistinctCount(Evaluable field, Evaluable group, SourceSpan position)
		{
			return CreateSummary(9, field, null, group, new ConstantNode(java.lang.Integer.valueOf(0), 6, position), null, position);
		}

		private static Evaluable DistinctCount(Evaluable field, Evaluable group, Evaluable condition, SourceSpan position)
		{
			return CreateSummary(9, field, null, group, new ConstantNode(java.lang.Integer.valueOf(0), 6, position), condition, position);
		}

		private static Evaluable CreateFunction1092(Evaluable e1, Evaluable e2, SourceSpan position)
		{
			// The default third argument is the Boolean true and the default fourth is integer 0,
			// both with type code -1 rather than the 6 used for summary parameters.
			ConstantNode flag = new ConstantNode(java.lang.Boolean.valueOf(true), -1, position);
			return CreateFunction1092(e1, e2, flag, new ConstantNode(java.lang.Integer.valueOf(0), -1, position), position);
		}

		private static Evaluable CreateFunction1092(Evaluable e1, Evaluable e2, Evaluable e3, SourceSpan position)
		{
			return CreateFunction1092(e1, e2, e3, new ConstantNode(java.lang.Integer.valueOf(0), -1, position), position);
		}

		/// <summary>
		/// Turns a FunctionReference and its arguments into a node, using the token only for
		/// positions and error messages, so a null token fails wherever a position is needed. args
		/// may be null, and that case is handled apart from an empty array. The method returns null
		/// for a kind with no map entry, for built-in symbols 2508 and up, and for list references
		/// whose list is null.
		/// </summary>
		public virtual Evaluable CreateFunctionNode(FunctionReference reference, Evaluable[] args, Token token)
		{
			// KindSwitchMap turns the kind's ordinal into case numbers 1–4; an entry left at 0
			// reaches no case, so the method returns null.
			switch (KindSwitchMap.ordinalMap[reference.GetKind().ordinal()])
			{
			case 1:
			{
				int symbol = reference.GetSymbol();
				// The context is told about the formula tree before the node is built, so the
				// update stays in place even if a later check throws.
				if (context != null)
				{
					// For symbol 1333 the tree is the first argument, and for 1341 it is the
					// second; a missing or null argument skips the call.
					if (symbol == 1333)
					{
						if (args != null && args.Length > 0 && args[0] != null)
						{
							context.SetFormulaTree(args[0]);
						}
					}
					else if (symbol == 1341)
					{
						if (args != null && args.Length > 1 && args[1] != null)
						{
							context.SetFormulaTree(args[1]);
						}
					}
				}
				if (symbol < 2500)
				{
					if (args != null)
					{
						if (symbol < 2000)
						{
							// An empty args array also reaches this point; CreateSummaryFunction
							// has no zero-argument case, so it returns null and the count check
							// below runs with 0.
							Evaluable result = CreateSummaryFunction(symbol, args, token.getPosition());
							if (result != null)
							{
								return result;
							}
							// The count is checked only after summary handling has declined the
							// call, so arities handled by CreateSummaryFunction never reach this
							// check.
							SignaturesAndMapping.checkParameterCount(symbol, args.Length, token);
							return new FormulaFunctions(symbol, args, token.getPosition());
						}
						// Symbols 2000–2499 accept no argument list: with args they raise fja
						// naming the token text, and without args they become a ConstantNode
						// holding the symbol.
						throw FormulaParserException.create(ReportErrorCode.fja, false, token, new object[] { token.GetText() });
					}
					if (symbol < 2000)
					{
						SignaturesAndMapping.checkParameterCount(symbol, 0, token);
						return new FormulaFunctions(symbol, new Evaluable[0], token.getPosition());
					}
					return new ConstantNode(symbol, token.getPosition());
				}
				switch (symbol)
				{
				case 2500:
				case 2501:
					// Both array names registered by the static constructor build a constant from
					// the argument array itself, which may be null.
					return new ConstantNode(args, token.getPosition());
				case 2502:
					// The three phase names map to RecordPhase 0, 1 and 2 in their registration
					// order.
					return new RecordPhase(0);
				case 2503:
					return new RecordPhase(1);
				case 2504:
					return new RecordPhase(2);
				case 2505:
					// Accepts exactly one field argument whose value is a string starting with
					// "@". SetNullAsEmpty changes that same node in place, and the node is
					// returned without a wrapper, so anything else holding it sees the change.
					if (args != null && args.Length == 1 && args[0] is FieldNode && ((FieldNode)args[0]).GetValue() is string && ((string)((FieldNode)args[0]).GetValue()).StartsWith("@", StringComparison.Ordinal))
					{
						((FieldNode)args[0]).SetNullAsEmpty();
						return args[0];
					}
					throw FormulaParserException.create(ReportErrorCode.fjb, false, token, new object[0]);
				case 2506:
					// These two ignore any arguments and build function nodes with codes 1507 and
					// 1508 and a null argument array.
					return new FormulaFunctions(1507, null, token.getPosition());
				case 2507:
					return new FormulaFunctions(1508, null, token.getPosition());
				}
				break;
			}
			case 2:
				// The user function and the arguments are passed on without a count check here.
				return new UserFunctionCall(reference.GetUserFunction(), args, token.getPosition());
			case 3:
			case 4:
			{
				// Method lists and field lists both become UserDefinedFunction2, so the kind alone
				// does not change the node type.
				java.util.List javaFunctions = reference.GetJavaFunctions();
				if (javaFunctions != null)
				{
					return new UserDefinedFunction2(javaFunctions, args, token.getPosition());
				}
				break;
			}
			}
			return null;
		}

		/// <summary>
		/// Runs before the class is first used and registers lower-case names, which match the
		/// input that ResolveReference lower-cases before its built-in lookup, so these words
		/// resolve to symbols 2500–2507.
		/// </summary>
		static FormulaNodeBuilder()
		{
			SignaturesAndMapping.addEntry("makearray", 2500);
			SignaturesAndMapping.addEntry("array", 2501);
			SignaturesAndMapping.addEntry("beforereadingrecords", 2502);
			SignaturesAndMapping.addEntry("whilereadingrecords", 2503);
			SignaturesAndMapping.addEntry("whileprintingrecords", 2504);
			SignaturesAndMapping.addEntry("evaluateafter", 2505);
			SignaturesAndMapping.addEntry("currentfieldvalue", 2506);
			SignaturesAndMapping.addEntry("defaultattribute", 2507);
		}

		/// <summary>
		/// Carries the kind plus one payload: a symbol, a user function or a list. Fields that the
		/// chosen constructor does not set keep their defaults, so GetSymbol returns 0 for
		/// references that are not built-in and the other getters return null.
		/// </summary>
		public class FunctionReference : java.lang.Object
		{
			private readonly FunctionKind kind;
			private int symbol;
			private FormulaUserFunction userFunction;
			private java.util.List javaFunctions;

			public FunctionReference(int i)
			{
				kind = FunctionKind.BuiltIn;
				symbol = i;
			}

			public FunctionReference(FormulaUserFunction t)
			{
				kind = FunctionKind.UserFunction;
				userFunction = t;
			}

			public FunctionReference(java.util.List l, bool b)
			{
				// true means fields and gives UserConstant; false means methods and gives
				// UserJavaFunction, matching the flags ResolveReference passes.
				kind = b ? FunctionKind.UserConstant : FunctionKind.UserJavaFunction;
				javaFunctions = l;
			}

			public virtual FunctionKind GetKind()
			{
				return kind;
			}

			public virtual int GetSymbol()
			{
				return symbol;
			}

			public virtual FormulaUserFunction GetUserFunction()
			{
				return userFunction;
			}

			public virtual java.util.List GetJavaFunctions()
			{
				return javaFunctions;
			}
		}

		/// <summary>
		/// Enum-style type with four fixed instances whose ordinals 0–3 follow their creation order
		/// in the static constructor; KindSwitchMap is built from these ordinals.
		/// </summary>
		[Serializable]
		public sealed class FunctionKind : java.lang.Enum
		{
			internal static FunctionKind BuiltIn;
			internal static FunctionKind UserFunction;
			internal static FunctionKind UserJavaFunction;
			internal static FunctionKind UserConstant;
			private static FunctionKind[] allValues;

			private FunctionKind(string str, int i) : base(str, i)
			{
			}

			public static FunctionKind[] values()
			{
				// Returns a copy so callers cannot change the shared array.
				return (FunctionKind[])allValues.Clone();
			}

			public static FunctionKind valueOf(string name)
			{
				// Looks up by the names given at construction ("buildIn", "userFunction",
				// "userJavaFunction", "userConstant"), not by the field names.
				return (FunctionKind)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<FunctionKind>.Value, name);
			}

			static FunctionKind()
			{
				BuiltIn = new FunctionKind("buildIn", 0);
				UserFunction = new FunctionKind("userFunction", 1);
				UserJavaFunction = new FunctionKind("userJavaFunction", 2);
				UserConstant = new FunctionKind("userConstant", 3);
				// The array order matches the ordinals, so values()[i].ordinal() equals i.
				allValues = new FunctionKind[] { BuiltIn, UserFunction, UserJavaFunction, UserConstant };
			}

			/// <summary>
			/// These properties give public read-only access to the internal instances.
			/// </summary>
			public static FunctionKind BuiltInKind
			{
				get
				{
					return BuiltIn;
				}
			}

			public static FunctionKind UserFunctionKind
			{
				get
				{
					return UserFunction;
				}
			}

			public static FunctionKind UserJavaFunctionKind
			{
				get
				{
					return UserJavaFunction;
				}
			}

			public static FunctionKind UserConstantKind
			{
				get
				{
					return UserConstant;
				}
			}
		}

		/// <summary>
		/// Built once, this table maps FunctionKind ordinals to the case numbers 1–4 that
		/// CreateFunctionNode switches on, so that switch does not use ordinal values directly.
		/// </summary>
		internal class KindSwitchMap : java.lang.Object
		{
			internal static int[] ordinalMap;

			static KindSwitchMap()
			{
				// Sized from values() so that every ordinal has a slot; any slot not assigned
				// below stays 0.
				ordinalMap = new int[FunctionKind.values().Length];
				try
				{
					// Each assignment is guarded on its own, so a NoSuchFieldError for one kind
					// leaves only that slot at 0 while the others still get their numbers.
					ordinalMap[FunctionKind.BuiltIn.ordinal()] = 1;
				}
				catch (java.lang.NoSuchFieldError)
				{
				}
				try
				{
					ordinalMap[FunctionKind.UserFunction.ordinal()] = 2;
				}
				catch (java.lang.NoSuchFieldError)
				{
				}
				try
				{
					ordinalMap[FunctionKind.UserJavaFunction.ordinal()] = 3;
				}
				catch (java.lang.NoSuchFieldError)
				{
				}
				try
				{
					ordinalMap[FunctionKind.UserConstant.ordinal()] = 4;
				}
				catch (java.lang.NoSuchFieldError)
				{
				}
			}
		}
	}
}
