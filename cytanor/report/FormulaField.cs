using cytanor.report;
using cytanor.report.database;
using cytanor.report.database.sql;
using cytanor.report.formula;
using cytanor.report.formula.ast;
using cytanor.report.formula.highlighter;
using cytanor.report.formula.parser;
using cytanor.report.i18n;
using cytanor.report.parser;
using cytanor.lib.list;
using cytanor.error;
using cytanor.config;

using ikvm.@internal;
using java.io;
using java.lang;
using java.util;
using java.util.regex;
using org.xml.sax;

namespace cytanor.report
{

	[System.Serializable]
	public class FormulaField : Field, ReferenceHolder, Validatable, IFormulaData
	{
		/// <summary>Class initialisation hook its users call before creating instances (as Text.InitializeStatics6).</summary>
		public static void InitializeFormulaFieldStatics()
		{
		}

		/// <summary>
		/// Read in EvaluateValue: when its integer value is 9 or more, an evaluate-time conflict is
		/// rethrown instead of ignored.
		/// </summary>
		private static ConfigValue compatibilityLevel;
		/// <summary>
		/// Formula kinds stored in formulaType; setFormulaType accepts only 0 to 3, and
		/// GetFormulaTypeName, ComputeValueType and ComputeEvaluateTime switch on these values.
		/// </summary>
		public const int FORMULA_USER = 0;

		public const int FORMULA_RECORD_SELECTION = 1;

		public const int FORMULA_GROUP_SELECTION = 2;

		public const int FORMULA_PROPERTY = 3;

		/// <summary>
		/// Null-behaviour modes; setNullBehavior clamps any input into the range 0 to 2.
		/// </summary>
		public const int TREAT_NULL_AS_NULL = 0;

		public const int TREAT_NULL_BY_DEFAULT = 1;

		public const int TREAT_NULL_BY_EXCEPTION = 2;

		/// <summary>
		/// Evaluation phases; -1 marks "not yet computed" in the evaluateTime cache.
		/// </summary>
		public const int UNSPECIFIED_EVALUATE_TIME = -1;

		public const int BEFORE_READING_RECORDS = 0;

		public const int WHILE_READING_RECORDS = 1;

		public const int WHILE_PRINTING_RECORDS = 2;

		/// <summary>
		/// Values accepted by setSyntax; 1002 is the one passed on as the "basic" flag when
		/// compiling.
		/// </summary>
		public const int SYNTAX_CRYSTAL = 1001;

		public const int SYNTAX_BASIC = 1002;

		/// <summary>
		/// Maps each ReferencedObject to a Counter of how many times this formula references it;
		/// the key set is what getReferencedObjects returns.
		/// </summary>
		private HashMap referenceCounts;

		private int formulaSyntax;

		private string formulaText;

		private VariableMap localVariables;

		/// <summary>
		/// Always kept within 0 to 2 by setNullBehavior; a non-zero value makes the optimizing
		/// paths compute the value type first.
		/// </summary>
		private int nullBehavior;

		/// <summary>
		/// Cached result of ComputeEvaluateTime; -1 means it must be recomputed, and every reset
		/// path sets it back to -1.
		/// </summary>
		private int evaluateTime;

		internal bool isActive;

		/// <summary>
		/// Reentrance guard for setReferences, so a nested call made while references are being
		/// rebuilt returns at once.
		/// </summary>
		private bool settingReferences;

		/// <summary>
		/// Reentrance guard for setFormula, so a dependent formula that cascades back to this one
		/// doesn't restart the update.
		/// </summary>
		private bool settingFormula;

		[System.NonSerialized]
		private bool optimized;

		[System.NonSerialized]
		private Evaluable formulaTree;

		[System.NonSerialized]
		private object cachedValue;

		[System.NonSerialized]
		private int cachedColumn;

		[System.NonSerialized]
		private bool hasCachedValue;

		[System.NonSerialized]
		private object storedValue;

		[System.Obsolete]
		public int loopCount;

		private Field currentField;

		private object defaultAttribute;

		private int fallbackValueType;

		private object evaluationContext;

		private object[] rowValues;

		[System.Obsolete]
		internal int formulaType;

		[System.Obsolete]
		internal int propertyToken;

		[System.Obsolete]
		internal ReportComponent propertyElement;

		private bool commentsStripped;

		[System.NonSerialized]
		private ThreadLocal valueTypeCheck;

		[System.NonSerialized]
		private ThreadLocal evaluateTimeCheck;

		private bool checkingUsage;

		private Validity validity;

		private bool recursionChecked;

		private bool hasRecursion;

		private SourceSpan recursionPosition;

		internal virtual void RenameInFormula(string oldName, string newName, Datasource datasource)
		{
			// Collects the datasource aliases used when oldName is empty; with no datasource the
			// list stays empty and BuildAliasPattern yields the pattern "()".
			StringList stringList = new StringList();
			if (datasource != null)
			{
				stringList.addAll(datasource.getAliasList());
			}
			this.ReplaceFieldReferences(oldName, newName, stringList);
		}

		internal static string GetFormulaTypeName(int i)
		{
			// Maps a formula kind to a display name; any other value comes back as its decimal
			// text, so 7 gives "7".
			switch (i)
			{
			case 3:
				return "Property Formula";
			case 0:
				return "User Formula";
			case 1:
				return "Record Selection Formula";
			case 2:
				return "Group Selection Formula";
			default:
				return Integer.toString(i);
			}
		}

		internal static void ResetAndDetach(FormulaField formulaField)
		{
			if (formulaField == null)
			{
				return;
			}
			// Clears the field's references and cached state first, then hands it back to the
			// report's formula context.
			formulaField.resetReferences();
			formulaField.Definition.GetFormulaContext().SetFormulaField(formulaField);
		}

		public virtual string getFormula()
		{
			return this.formulaText;
		}

		public virtual int getFormulaType()
		{
			return this.formulaType;
		}

		public virtual void resetReferences()
		{
			// Drops the parsed tree so the next evaluation parses the text again.
			this.setFormulaTree(null);
			ReferencedObject[] referencedObjects = this.getReferencedObjects();
			for (int i = 0; i < referencedObjects.Length; i++)
			{
				// The while loop keeps calling removeReferenceHolder until this holder's count
				// entry for the object is gone; removeReferencedObject in this class removes that
				// entry once its counter reaches zero.
				while (this.GetReferenceCounts().get(referencedObjects[i]) != null)
				{
					referencedObjects[i].removeReferenceHolder(this);
					if (referencedObjects[i] is SummaryField)
					{
						// A summary field that has lost this holder may now be unused, so it is
						// dropped from the context's summary list and possibly from the report's
						// field list.
						FormulaField.RemoveUnusedSummaryField((SummaryField)referencedObjects[i], this.Definition);
					}
				}
			}
			// Clears every cached derived value so later getters recompute against the new
			// references.
			this.valueType = -1;
			this.optimized = false;
			this.evaluateTime = -1;
			this.validity = null;
			this.recursionChecked = false;
			this.hasRecursion = false;
		}

		public virtual void setReferences()
		{
			if (this.settingReferences)
			{
				return;
			}
			this.settingReferences = true;
			FormulaEngine formulaEngine = null;
			try
			{
				// EvaluateFormula yields the prepared expression for this field, using its current
				// default attribute and field; UpdateReferences then records what the text refers
				// to.
				formulaEngine = this.Definition.GetFormulaContext().EvaluateFormula(this, this.getDefaultAttribute(), this.getCurrentField());
				if (formulaEngine is FormulaEngine)
				{
					formulaEngine.UpdateReferences();
				}
				this.valueType = -1;
				this.optimized = false;
				this.evaluateTime = -1;
				this.validity = null;
				this.recursionChecked = false;
				this.hasRecursion = false;
			}
			catch (System.Exception ex)
			{
				// Only report errors are recorded as validity; any other exception is dropped and
				// validity stays as it was.
				if (ex is ReportException)
				{
					// The constant flag decides whether the error becomes a warning; see
					// CreateValidity.
					this.validity = this.CreateValidity((ReportException)ex, formulaEngine != null && formulaEngine.IsConstant());
				}
			}
			finally
			{
				this.settingReferences = false;
			}
		}

		internal FormulaField(ReportRendererBase renderer)
		{
			this.referenceCounts = new HashMap();
			this.formulaSyntax = 1001;
			this.formulaText = "";
			this.nullBehavior = 0;
			this.evaluateTime = -1;
			this.isActive = true;
			this.settingReferences = false;
			this.settingFormula = false;
			this.fallbackValueType = -1;
			this.commentsStripped = false;
			this.valueTypeCheck = new ThreadLocal();
			this.evaluateTimeCheck = new ThreadLocal();
			this.checkingUsage = false;
			this.recursionChecked = false;
			// Marks the field kind; setName later checks name clashes under the same kind number
			// 13.
			base.type = 13;
			this.Definition = renderer;
			// The field acts as its own evaluation context until SetEvaluationContext replaces it,
			// and ResetRowState restores it.
			this.evaluationContext = this;
		}

		internal virtual void WriteXml(StringBuilder stringBuilder, int n, string text)
		{
			int num = this.formulaType;
			// Kinds 0 to 2 must not be written through this path and throw; kinds other than 0 to
			// 3 write nothing.
			if (num == 0 || num == 1 || num == 2)
			{
				throw new RuntimeException("internal error in FormulaField.save()");
			}
			if (num == 3)
			{
				// A property formula whose text is blank after trimming produces no XML at all.
				if (java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim(this.getFormula())) == 0)
				{
					return;
				}
				string indent = BaseUtils.getIndent(n);
				n++;
				StringBuilder stringBuilder2 = new StringBuilder();
				// The Name property is built into a separate buffer at the inner indent so that it
				// can be placed after the opening tag, which is appended next.
				if (this.name != null)
				{
					XmlHelper.AppendProperty(stringBuilder2, n, FormulaField.FormulaFieldProperty.Name.name(), this.name);
				}
				stringBuilder.append(indent + "<" + "PropertyFormula" + XmlHelper.FormatAttribute("propertyType", text) + ">" + "\n");
				if (stringBuilder2.length() > 0)
				{
					stringBuilder.append(stringBuilder2.toString());
				}
				XmlHelper.AppendProperty(stringBuilder, n, FormulaField.FormulaFieldProperty.BasicSyntax.name(), XmlHelper.IntToString(this.getSyntax()));
				XmlHelper.AppendProperty(stringBuilder, n, FormulaField.FormulaFieldProperty.NullBehavior.name(), XmlHelper.IntToString(this.getNullBehavior()));
				stringBuilder.append(BaseUtils.getIndent(n) + XmlHelper.FormatTextElement(this.formulaText) + "\n");
				stringBuilder.append(indent + "<" + "/" + "PropertyFormula" + ">" + "\n");
			}
		}

		/// <param name="formula">the formula text</param>
		internal virtual void SetFormulaText(string formula)
		{
			// Only the text changes; references and cached type are not rebuilt, which is why
			// parseEndElement calls setFormula once all text has been collected.
			this.optimized = false;
			this.formulaText = formula;
		}

		/// <param name="type"> one of {@link #FORMULA_USER FORMULA_USER}, {@link #FORMULA_RECORD_SELECTION FORMULA_RECORD_SELECTION}, {@link #FORMULA_GROUP_SELECTION FORMULA_GROUP_SELECTION}, {@link #FORMULA_PROPERTY FORMULA_PROPERTY}
		/// </param>
		public virtual void setFormulaType(int type)
		{
			// Anything outside 0 to 3 throws and leaves the old kind in place.
			if (type == 0 || type == 1 || type == 2 || type == 3)
			{
				this.formulaType = type;
				return;
			}
			throw ExceptionFactory.InvalidIntArgumentException(type, "formula type", null);
		}

		/// <summary>
		/// Returns true if this field is a used formula (a formula field, parameter, group,
		/// summary, ... is using this field, or it is a property or selection formula).
		/// </summary>
		public override bool isUsed()
		{
			try
			{
				// A reentrant call reports "not used" so that a cycle through base.isUsed ends.
				if (this.checkingUsage)
				{
					return false;
				}
				try
				{
					this.CheckRecursion();
				}
				catch (ReportException ex)
				{
					// A parse error counts as "not used", while any other report error, such as a
					// detected cycle, counts as "used".
					if (ex is FormulaParserException)
					{
						return false;
					}
					return true;
				}
				this.checkingUsage = true;
				// Property, group selection and record selection formulas are always treated as
				// used; only user formulas ask the base class.
				if (this.getFormulaType() == 3 || this.getFormulaType() == 2 || this.getFormulaType() == 1)
				{
					return true;
				}
				return base.isUsed();
			}
			finally
			{
				this.checkingUsage = false;
			}
		}

		private bool IsInsideHighlight(int num, List list)
		{
			for (int i = 0; i < list.size(); i++)
			{
				Descriptor descriptor = (Descriptor)list.get(i);
				// Ranges are half-open: a descriptor starting at 10 with length 5 covers positions
				// 10 to 14.
				if (num >= descriptor.getStart() && num < descriptor.getStart() + descriptor.getLength())
				{
					return true;
				}
			}
			return false;
		}

		private static int CheckParsedFormula(Engine engine, int formulaType, FormulaEngine2 context, FormulaEngine expression, FormulaField formulaField)
		{
			try
			{
				// Prepare, then CountReferences to get the result type that is returned, then a
				// context check; each step can throw a ReportException.
				expression.Prepare();
				int resultType = expression.CountReferences(true);
				expression.checkContext();
				// Record selection formulas must be fully translatable to SQL for every datasource
				// that uses a JDBC driver.
				if (formulaType == 1)
				{
					if (expression.isEmpty())
					{
						// An empty record selection formula returns the value type 8 without
						// finishing the expression.
						return 8;
					}
					expression.Finish();
					DatabaseTables databaseTables = engine.getDatabaseTables();
					ToSQLResult toSQLResult = null;
					// Only the result from the last JDBC datasource is kept in toSQLResult and
					// checked afterwards.
					for (int i = 0; i < databaseTables.getDatasourceCount(); i++)
					{
						Datasource datasource = databaseTables.getDatasource(i);
						DataFactory dataFactory = datasource.ResolveDataFactory(false);
						if (DatabaseUtils.useJdbcDriver(dataFactory))
						{
							toSQLResult = expression.ToSql((SqlSyntax)dataFactory, false, true, new FieldFilter(datasource));
						}
					}
					if (toSQLResult != null && toSQLResult.hasNonDBPart())
					{
						// The first part that could not become SQL is rethrown as the error.
						throw (ReportException)toSQLResult.getPartExceptions().get(0);
					}
				}
				else
				{
					if (formulaField != null)
					{
						// Other kinds are checked for reference cycles only when the field itself
						// is known; the static checkFormula passes null and skips this.
						Map map = FormulaField.CollectFieldNodes(expression);
						ReferenceHolder referenceHolder = FormulaField.FindCycle(formulaField, (ReferencedObject[])map.keySet().toArray(new ReferencedObject[map.size()]), new HashSet());
						if (referenceHolder != null)
						{
							// The error points at the first place in the text that references the
							// holder through which the cycle was found.
							FormulaException ex = FormulaException.create(ReportErrorCode.fhh, ((FieldNode)map.get(referenceHolder)).getPosition(), null);
							ex.setFormulaField(formulaField);
							throw ex;
						}
					}
					expression.Finish();
				}
				return resultType;
			}
			finally
			{
				// Runs even when checking throws, so summary fields created while checking are
				// dropped again if nothing holds them.
				ArrayList arrayList = context.GetSummaryFields();
				if (arrayList != null && arrayList.size() > 0)
				{
					// Iterates over a copy because RemoveUnusedSummaryField removes entries from
					// the summary list of the report model's formula context, which in the static
					// checkFormula path is this same context.
					ArrayList list = new ArrayList();
					((List)list).addAll(arrayList);
					Iterator iterator = ((List)list).iterator();
					while (iterator.hasNext())
					{
						SummaryField summaryField = (SummaryField)iterator.next();
						FormulaField.RemoveUnusedSummaryField(summaryField, engine.ReportModel);
					}
				}
			}
		}

		private static void RemoveUnusedSummaryField(SummaryField summaryField, ReportRendererBase renderer)
		{
			try
			{
				ArrayList arrayList = renderer.GetFormulaContext().GetSummaryFields();
				if (arrayList.contains(summaryField))
				{
					// With no holders at all, the summary is removed both from the context's list
					// and from the report's summary fields.
					if (summaryField.getReferenceHolderCount() == 0)
					{
						arrayList.remove(summaryField);
						for (int i = 0; i < renderer.getFields().getSummaryFieldsCount(); i++)
						{
							if (renderer.getFields().getSummaryField(i) == summaryField)
							{
								renderer.getFields().removeSummaryField(i);
							}
						}
					}
					else
					{
						// With holders, it is removed only from the context's list, and only when
						// none of those holders is a formula field.
						ReferenceHolder[] referenceHolders = summaryField.getReferenceHolders();
						int num = 0;
						ReferenceHolder[] array = referenceHolders;
						int num2 = array.Length;
						for (int j = 0; j < num2; j++)
						{
							ReferenceHolder referenceHolder = array[j];
							if (referenceHolder is FormulaField)
							{
								num = 1;
								break;
							}
						}
						if (num == 0)
						{
							arrayList.remove(summaryField);
						}
					}
				}
			}
			catch (ReportException ex)
			{
				// Failures are logged and otherwise ignored, so cleanup never stops the caller.
				BaseUtils.printStackTrace(ex);
			}
		}

		private static Map CollectFieldNodes(FormulaEngine expression)
		{
			Evaluable formulaTree = expression.getFormulaTree();
			NodeIterator iterator = new NodeIterator(formulaTree, ClassLiteral<FieldNode>.Value);
			HashMap hashMap = new HashMap();
			while (iterator.hasNext())
			{
				// Visits each FieldNode in the parsed tree; a name stored as a string is resolved
				// to its field first.
				FieldNode node = (FieldNode)iterator.NextNode();
				object obj = node.GetValue();
				if (obj is string)
				{
					obj = expression.GetField(false, (string)obj, false);
				}
				if (obj is ReferenceHolder)
				{
					ReferenceHolder referenceHolder = (ReferenceHolder)obj;
					// Keeps only the first node for each holder, so reported positions point at
					// its first occurrence in the text.
					if (!((Map)hashMap).containsKey(referenceHolder))
					{
						((Map)hashMap).put(referenceHolder, node);
					}
				}
			}
			return hashMap;
		}

		private string BuildAliasPattern(string str, StringList stringList)
		{
			string result;
			// An empty name matches any of the given aliases: for aliases a and b the result is
			// the alternation of Pattern.quote("a") and Pattern.quote("b") inside one group.
			if (java.lang.String.instancehelper_length(str) == 0)
			{
				string text = "(";
				for (int i = 0; i < stringList.size(); i++)
				{
					text = text + java.util.regex.Pattern.quote(stringList.elementAt(i));
					if (i < stringList.size() - 1)
					{
						text += "|";
					}
				}
				result = text + ")";
			}
			else
			{
				// Quoting makes characters such as '.' or '(' in the name match literally.
				result = java.util.regex.Pattern.quote(str);
			}
			return result;
		}

		private void ReplaceFieldReferences(string str1, string str2, StringList stringList)
		{
			Highlighter highlighter = Highlighter.getHighlighter(this.Definition.getEngine());
			// Asks the highlighter for descriptors of the text; only string-literal ranges are
			// kept, so that matches inside quoted strings are left alone.
			List highlights = highlighter.getHighlights(this.formulaText, this.formulaSyntax, this.localVariables, true);
			Iterator iterator = highlights.iterator();
			while (iterator.hasNext())
			{
				Descriptor descriptor = (Descriptor)iterator.next();
				if (descriptor.getType() != Descriptor.TYPE.StringValue)
				{
					iterator.remove();
				}
			}
			string text = this.BuildAliasPattern(str1, stringList);
			// Matches '{', optional spaces, then the name, and only if the next non-space
			// character is '}' or '.'; the lookahead leaves the rest of the reference untouched.
			string text2 = "\\{(\\s*)" + text + "(?=\\s*[\\}\\.])";
			// Backslashes and dollar signs in the new name are escaped so appendReplacement
			// inserts them literally; $1 keeps the original spacing. For example, "{
			// Orders.Amount}" with Orders renamed to Sales becomes "{ Sales.Amount}".
			string replacement = "\\{$1" + str2.Replace("\\", "\\\\").Replace("$", "\\$");
			Pattern pattern = Pattern.compile(text2);
			Matcher matcher = pattern.matcher(this.formulaText);
			StringBuffer stringBuffer = new StringBuffer();
			while (matcher.find())
			{
				if (!this.IsInsideHighlight(matcher.start(), highlights))
				{
					matcher.appendReplacement(stringBuffer, replacement);
				}
			}
			matcher.appendTail(stringBuffer);
			// setFormula is used rather than just storing the text, so references and dependants
			// are rebuilt for the renamed text.
			this.setFormula(stringBuffer.toString());
		}

		private static bool IsFormulaEmpty(string str, bool flag, ReportRendererBase renderer, Field field, object obj)
		{
			bool result;
			// Null or whitespace-only text counts as empty without compiling; otherwise the
			// compiled expression decides, so text made of comments alone can also be empty.
			if (str == null || java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim(str)) == 0)
			{
				result = true;
			}
			else
			{
				IFormulaExpression expression = renderer.GetFormulaContext().CompileFormula(str, flag, 0, obj, field);
				result = expression.isEmpty();
			}
			return result;
		}

		private static string GetEvaluateTimeName(int i)
		{
			if (i == 0)
			{
				return "before reading records";
			}
			if (i == 2)
			{
				return "while printing records";
			}
			if (i != 1)
			{
				// Values other than 0 to 2 give a readable fallback such as "unknown evaluate time
				// 5".
				return "unknown evaluate time " + i;
			}
			return "while reading records";
		}

		internal static string StripComments(FormulaField ff)
		{
			bool flag = true;
			// Once stripped, the field's own text is already comment-free and is returned as it
			// is.
			if (ff.commentsStripped == flag)
			{
				return ff.formulaText;
			}
			string text = ff.formulaText;
			StringBuilder stringBuilder = new StringBuilder();
			char[] array = new char[java.lang.String.instancehelper_length(text)];
			char c = '\0';
			java.lang.String.instancehelper_getChars(text, 0, array.Length, array, 0);
			for (int i = 0; i < array.Length; i++)
			{
				// c holds the delimiter that closes the current quoted string or braced field
				// reference; seeing it again ends that region.
				if (array[i] == c)
				{
					c = '\0';
				}
				else
				{
					if (array[i] == '\'')
					{
						c = '\'';
					}
					else
					{
						if (array[i] == '"')
						{
							c = '"';
						}
						else
						{
							// An opening brace waits for '}', so "//" inside a field reference is
							// kept.
							if (array[i] == '{')
							{
								c = '}';
							}
						}
					}
				}
				// A "//" outside any region drops characters up to the line break; i-- lets the
				// loop's increment land back on the '\n', which is then kept.
				if (i < array.Length - 1 && array[i] == '/' && array[i + 1] == '/' && c == '\0')
				{
					while (i < array.Length)
					{
						if (array[i] == '\n')
						{
							i--;
							break;
						}
						i++;
					}
				}
				else
				{
					stringBuilder.append(array[i]);
				}
			}
			ff.commentsStripped = flag;
			string result;
			// The trimmed, stripped text replaces formulaText, and the flag stops it being
			// stripped again.
			ff.formulaText = result = java.lang.String.instancehelper_trim(stringBuilder.toString());
			return result;
		}

		/// <exception cref="cytanor.report.ReportException">A formula, table or datasource cannot be found.</exception>
		internal virtual int ResolveEvaluateTime(bool prepare, bool strict)
		{
			// A cached phase is returned without touching the expression; -1 forces a full
			// resolution.
			if (this.evaluateTime != -1)
			{
				return this.evaluateTime;
			}
			int result;
			try
			{
				FormulaEngine expression = null;
				if (this.getFormulaTree() == null)
				{
					expression = this.Definition.GetFormulaContext().EvaluateFormula(this, this.getDefaultAttribute(), this.getCurrentField());
				}
				if (prepare && !this.optimized && this.getFormulaTree() != null)
				{
					// With a non-default null behaviour the value type is needed before finishing,
					// so it is computed first if still unknown.
					if (this.valueType <= -1 && this.getNullBehavior() != 0)
					{
						this.getValueType();
					}
					if (expression == null)
					{
						expression = this.Definition.GetFormulaContext().EvaluateFormula(this, this.getDefaultAttribute(), this.getCurrentField());
					}
					// Optimization is allowed only outside the main report.
					expression.SetOptimizable(!this.Definition.IsMainReport());
					expression.Finish();
					this.optimized = true;
				}
				// The computed phase is cached in evaluateTime; a FormulaException is tagged with
				// this field before it is rethrown.
				result = this.evaluateTime = this.ComputeEvaluateTime(strict);
			}
			catch (FormulaException ex)
			{
				ex.setFormulaField(this);
				throw;
			}
			return result;
		}

		/// <exception cref="cytanor.report.ReportException">A formula, table or datasource cannot be found, a formula contains a syntax error or a formula cannot be evaluated.</exception>
		public static int checkFormula(string formula, bool basic, Engine engine, Field currentField, object defaultAttribute)
		{
			// Convenience overload: user formula kind and null behaviour 0.
			return FormulaField.checkFormula(formula, basic, engine, currentField, defaultAttribute, 0, 0);
		}

		/// <exception cref="cytanor.report.ReportException">A formula, table or datasource cannot be found, a formula contains a syntax error or a formula cannot be evaluated.</exception>
		public static int checkFormula(string formula, bool basic, Engine engine,
			Field currentField, object defaultAttribute, int formulaType, int nullBehavior)
		{
			FormulaEngine2 context = engine.ReportModel.GetFormulaContext();
			// SetSkipEvaluation(true) makes checking parse and analyse the text without computing
			// a value.
			FormulaEngine expression = context.CreateFormula(formula, basic, formulaType, nullBehavior, defaultAttribute, currentField);
			expression.SetSkipEvaluation(true);
			return FormulaField.CheckParsedFormula(engine, formulaType, context, expression, null);
		}

		/// <summary>
		/// Registers this formula with its owner according to the owner's type; owners of any other
		/// type are ignored.
		/// </summary>
		internal virtual void AttachToOwner(object obj)
		{
			if (obj is ReportComponent)
			{
				ReportComponent reportComponent = (ReportComponent)obj;
				reportComponent.StoreFormulaField(this);
				return;
			}
			if (obj is Group)
			{
				Group group = (Group)obj;
				group.assignFormula(this);
				return;
			}
			if (obj is SortField)
			{
				SortField sortField = (SortField)obj;
				try
				{
					// A sort field that rejects the formula is left without it; the error is not
					// passed on.
					sortField.setSortDirectionFormula(this);
				}
				catch (ReportException)
				{
				}
			}
		}

		internal virtual object EvaluateValue(Field field, object obj, IFormulaExpression expression)
		{
			try
			{
				this.SetDefaultAttribute(obj);
				this.setCurrentField(field);
				if (this.getFormulaTree() == null)
				{
					// Without a parsed tree the cached phase is discarded so it is resolved again
					// below.
					this.evaluateTime = -1;
				}
				if (!this.optimized && this.getFormulaTree() != null)
				{
					// Finishing needs the value type when null behaviour is non-default, so the
					// recursion check and type count come first.
					if (this.valueType < 0 && this.getNullBehavior() != 0)
					{
						this.CheckRecursion();
						this.valueType = expression.CountReferences(true);
					}
					expression.SetOptimizable(!this.Definition.IsMainReport());
					expression.Finish();
					this.optimized = true;
				}
				try
				{
					this.ResolveEvaluateTime(true, true);
				}
				catch (FormulaException)
				{
					// An evaluate-time conflict is ignored below compatibility level 9 and the
					// evaluation goes on with whatever phase is cached.
					if (((Integer)FormulaField.compatibilityLevel.get()).intValue() >= 9)
					{
						throw;
					}
				}
				IGroupedRows rows = ((IFormulaRuntimeContext)expression).GetFieldKind();
				// Phase 0 outside group-ordered rows computes once and reuses the result until
				// ResetRowState or InvalidateRowCache with a positive argument clears it.
				if (this.evaluateTime == 0 && !rows.IsGroupOrdered())
				{
					if (this.storedValue == null)
					{
						this.storedValue = expression.GetValue();
						if (this.storedValue == null)
						{
							this.storedValue = this;
						}
					}
					if (this.storedValue == this)
					{
						return null;
					}
					return this.storedValue;
				}
				// Phase 1 with group summaries keeps one slot per column. For example, with 3 rows
				// the array has 3 slots; a column count of 5 gives index 4, which is clamped to
				// the last slot, 2; zero rows still gives one slot.
				if (rows.HasGroupSummary() && this.evaluateTime == 1 && !rows.IsGroupOrdered())
				{
					int num2 = rows.GetColumnCount() - 1;
					if (this.storedValue == null)
					{
						int num3 = rows.getRowCount();
						this.storedValue = new object[((num3 == 0) ? 1 : num3)];
					}
					if (num2 < 0)
					{
						num2 = 0;
					}
					if (num2 >= ((object[])this.storedValue).Length)
					{
						num2 = ((object[])this.storedValue).Length - 1;
					}
					object obj2 = ((object[])this.storedValue)[num2];
					if (obj2 == null)
					{
						obj2 = expression.GetValue();
						if (obj2 == null)
						{
							obj2 = this;
						}
						((object[])this.storedValue)[num2] = obj2;
					}
					if (obj2 == this)
					{
						return null;
					}
					return obj2;
				}
				// Without group summaries the value is computed afresh on every call.
				if (!rows.HasGroupSummary())
				{
					return expression.GetValue();
				}
				int num = rows.GetColumnCount();
				// Otherwise the result is reused while the column count stays the same; property
				// formulas never set hasCachedValue and so are recomputed each time.
				if (!this.hasCachedValue || this.cachedColumn != num)
				{
					this.cachedValue = expression.GetValue();
					this.cachedColumn = num;
					if (this.formulaType != 3)
					{
						this.hasCachedValue = true;
					}
				}
				return this.cachedValue;
			}
			catch (FormulaException ex)
			{
				ex.setFormulaField(this);
				throw;
			}
		}

		/// <exception cref="cytanor.report.ReportException">A datasource cannot be found.</exception>
		private bool ReferencesSummaryField(ReferenceHolder rh, int i)
		{
			// going deeper into possible infinite recursion makes no sense anymore. This will lead only to a StackOverflow.
			if (i > 10)
			{
				return false;
			}
			ReferencedObject[] referencedObjects = rh.getReferencedObjects();
			if (referencedObjects != null && referencedObjects.Length > 0)
			{
				ReferencedObject[] array = referencedObjects;
				int num = array.Length;
				for (int j = 0; j < num; j++)
				{
					ReferencedObject referencedObject = array[j];
					// Reaching this field again stops the scan of that list with false, even if
					// later entries would lead to a summary.
					if (referencedObject == this)
					{
						return false;
					}
					if (referencedObject is SummaryField)
					{
						return true;
					}
					if (referencedObject is ReferenceHolder)
					{
						ReferenceHolder rh2 = (ReferenceHolder)referencedObject;
						if (this.ReferencesSummaryField(rh2, ++i))
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Depth-first search for a path from roarr back to rh; the visited set s stops each holder
		/// being expanded twice. The result is rh if it appears directly, otherwise the entry of
		/// roarr through which rh was reached.
		/// </summary>
		private static ReferenceHolder FindCycle(ReferenceHolder rh, ReferencedObject[] roarr, Set s)
		{
			if (roarr != null)
			{
				ReferencedObject[] array = roarr;
				int num = array.Length;
				for (int i = 0; i < num; i++)
				{
					ReferencedObject referencedObject = array[i];
					if (referencedObject == rh)
					{
						return rh;
					}
					if (referencedObject is ReferenceHolder)
					{
						ReferenceHolder referenceHolder = (ReferenceHolder)referencedObject;
						if (!s.contains(referenceHolder))
						{
							s.add(referenceHolder);
							if (FormulaField.FindCycle(rh, referenceHolder.getReferencedObjects(), s) != null)
							{
								// Example: A references B and B references A; FindCycle(A, [B])
								// recurses into B's list, finds A there, and returns B, the entry
								// in A's own list.
								return referenceHolder;
							}
							s.add(referenceHolder);
						}
					}
				}
			}
			return null;
		}

		/// <exception cref="cytanor.report.ReportException">A datasource cannot be found.</exception>
		private bool IsReferencedBySummaryField(ReferencedObject ro, int i)
		{
			if (i > 10)
			{
				return false;
			}
			ReferenceHolder[] referenceHolders = ro.getReferenceHolders();
			if (referenceHolders != null && referenceHolders.Length > 0)
			{
				ReferenceHolder[] array = referenceHolders;
				int num = array.Length;
				for (int j = 0; j < num; j++)
				{
					ReferenceHolder referenceHolder = array[j];
					if (referenceHolder == this)
					{
						return false;
					}
					if (referenceHolder is SummaryField)
					{
						return true;
					}
					if (referenceHolder is ReferencedObject)
					{
						ReferencedObject ro2 = (ReferencedObject)referenceHolder;
						if (this.IsReferencedBySummaryField(ro2, ++i))
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		private Validity CreateValidity(ReportException re, bool b)
		{
			// A constant expression turns errors into warnings, and turns errors from other
			// formulas into a valid state.
			int num = b ? 1 : 0;
			if (re is FormulaException)
			{
				FormulaException ex = (FormulaException)re;
				// The error is this formula's own when it names no causing formula or names this
				// one; otherwise this formula only depends on a failing one.
				if (ex.getCausingFormulaName() == null || java.lang.String.instancehelper_equals(this.getName(), ex.getCausingFormulaName()))
				{
					ex.setFormulaField(this);
					if (num != 0)
					{
						return new Validity(Validity.States.WarningState, ex);
					}
					return new Validity(Validity.States.ErrorState, ex);
				}
				else
				{
					if (num != 0)
					{
						return new Validity(Validity.States.ValidState, null);
					}
					return new Validity(Validity.States.DependingErrorState, ex);
				}
			}
			else
			{
				// A null exception yields a valid state.
				if (re == null)
				{
					return new Validity(Validity.States.ValidState, null);
				}
				if (num != 0)
				{
					return new Validity(Validity.States.WarningState, re);
				}
				return new Validity(Validity.States.ErrorState, re);
			}
		}

		public virtual ReportComponent getElementOfPropertyFormula()
		{
			return this.propertyElement;
		}

		internal virtual object EvaluateForField(Field field, object object_0)
		{
			// Stores the attribute and field before building the expression, since EvaluateFormula
			// reads them through the getters.
			this.SetDefaultAttribute(object_0);
			this.setCurrentField(field);
			ReportRendererBase renderer = this.Definition;
			FormulaEngine2 context = ((IRowSourceHolder)renderer).GetFormulaContext();
			FormulaEngine expression = context.EvaluateFormula(this, object_0, this.getCurrentField());
			return this.EvaluateValue(field, object_0, expression);
		}

		public virtual VariableMap getLocalVariables()
		{
			// Created lazily; clearLocalVariables sets it back to null, so the next call starts
			// with a new, empty map.
			if (this.localVariables == null)
			{
				this.localVariables = new VariableMap();
			}
			return this.localVariables;
		}

		public virtual void clearLocalVariables()
		{
			this.localVariables = null;
		}

		/// <summary>
		/// Called between runs: drops the phase-based cached values and restores the field as its
		/// own evaluation context.
		/// </summary>
		internal virtual void ResetRowState()
		{
			this.storedValue = null;
			this.evaluationContext = this;
		}

		/// <exception cref="cytanor.report.ReportException">If there is no datasource or database connection available or if the data cannot be read from the datasource.</exception>
		internal override object getValue()
		{
			ReportRowProcessor rowProcessor = this.Definition.GetDataSource();
			// When rows are locked, the formula is not evaluated; its comment-free text is
			// compiled and turned into SQL for the first datasource instead.
			if (rowProcessor.IsRowsLocked())
			{
				string text = FormulaField.StripComments(this);
				if (text != null && java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim(text)) > 0)
				{
					IFormulaExpression expression = this.Definition.GetFormulaContext().CompileFormula(text, this.getSyntax() == 1002, 0, null, null);
					expression.SetOptimizable(!this.Definition.IsMainReport());
					expression.Finish();
					DataFactory df = this.Definition.GetDatabaseTables().getDatasource(0).getDataFactory();
					if (DatabaseUtils.useJdbcDriver(df))
					{
						ToSQLResult toSQLResult = expression.ToSql((SqlSyntax)df, false, false, null);
						if (toSQLResult != null)
						{
							// A formula that can't be fully expressed in SQL throws its first part
							// error; a non-JDBC factory or empty text gives null.
							if (toSQLResult.hasNonDBPart())
							{
								throw (ReportException)toSQLResult.getPartExceptions().get(0);
							}
							return toSQLResult.getSqlResult();
						}
					}
				}
				return null;
			}
			// Otherwise the report definition computes the value.
			return this.Definition.GetFormulaValue(this, null);
		}

		internal virtual void SetFallbackValueType(int i)
		{
			this.fallbackValueType = i;
		}

		internal virtual int ComputeValueType()
		{
			// Selection formulas give the value type 8 and user formulas -1 (unknown); property
			// formulas take the type registered for their name, or the fallback set with
			// SetFallbackValueType when the name has no token.
			switch (this.formulaType)
			{
			case 1:
			case 2:
				return 8;
			case 0:
				return -1;
			default:
				int token = PropertyConstants.toToken(this.name);
				if (token >= 0)
				{
					return PropertyConstants.getValueTypeForToken(token);
				}
				return this.fallbackValueType;
			}
		}

		/// <exception cref="cytanor.report.ReportException">A formula, table or datasource cannot be found, a formula contains a syntax error or a formula cannot be evaluated.</exception>
		public static int checkFormula(string formula, bool basic, Engine engine)
		{
			return FormulaField.checkFormula(formula, basic, engine, null, null);
		}

		/// <exception cref="cytanor.report.ReportException">A formula, table or datasource cannot be found, a formula contains a syntax error or a formula cannot be evaluated.</exception>
		public static int checkFormula(string formula, bool basic, Engine engine, Field currentField, object defaultAttribute, int formulaType)
		{
			return FormulaField.checkFormula(formula, basic, engine, currentField, defaultAttribute, formulaType, 0);
		}

		/// <exception cref="cytanor.report.ReportException">A datasource cannot be found.</exception>
		public virtual int checkFormula(string formula, bool basic, int nullBehavior)
		{
			FormulaEngine2 context = this.Definition.GetFormulaContext();
			FormulaEngine expression = context.CreateFormula(formula, basic, this.formulaType, nullBehavior, this.defaultAttribute, this.currentField);
			expression.SetSkipEvaluation(true);
			// The expression is bound to this field only long enough to read its field indexes,
			// then unbound, and the indexes are passed in as reference types.
			if (expression is FormulaReportData)
			{
				FormulaReportData reportData = (FormulaReportData)expression;
				reportData.SetFormulaData(this);
				Set set = reportData.GetFieldIndexes();
				reportData.SetFormulaData(null);
				reportData.SetReferenceTypes(set);
				reportData.SetOptions(new FormulaBindings(context.GetLocalVariableStore(), this));
			}
			// Passing this field enables the cycle check in CheckParsedFormula.
			return FormulaField.CheckParsedFormula(this.Definition.getEngine(), this.formulaType, this.Definition.GetFormulaContext(), expression, this);
		}

		public virtual void checkContext()
		{
			if (this.Definition != null && this.Definition.GetFormulaContext() != null)
			{
				// SetSkipEvaluation(true) makes the context check run without computing values.
				FormulaEngine expression = this.Definition.GetFormulaContext().EvaluateFormula(this, this.getDefaultAttribute(), this.getCurrentField());
				expression.SetSkipEvaluation(true);
				expression.checkContext();
			}
		}

		/// <exception cref="cytanor.report.ReportException">A datasource cannot be found.</exception>
		public static bool isEmpty(string formula, bool basic, Engine engine)
		{
			return FormulaField.isEmpty(formula, basic, engine, null, null);
		}

		/// <exception cref="cytanor.report.ReportException">A datasource cannot be found.</exception>
		public static bool isEmpty(string formula, bool basic, Engine engine, Field currentField, object defaultAttribute)
		{
			return FormulaField.IsFormulaEmpty(formula, basic, engine.GetReportDocument(), currentField, defaultAttribute);
		}

		internal override Field[] GetChildren(int i)
		{
			// Returns an array of the given length with no elements filled in.
			return new FormulaField[i];
		}

		public override string paramString()
		{
			StringBuilder stringBuilder = new StringBuilder(base.paramString());
			stringBuilder.append(Msg.getMsg("ofType", new object[] { '\'' + FormulaField.GetFormulaTypeName(this.formulaType) + '\'' }));
			stringBuilder.append(Msg.getMsg("withBody", new object[] { '\'' + this.formulaText + '\'' }));
			stringBuilder.append(Msg.getMsg("returnType", new object[] { '\'' + this.getValueTypeString() + '\'' }));
			return stringBuilder.toString();
		}

		internal virtual void LoadFromProperties(Properties properties, ReportParser parser)
		{
			// Fields loaded from properties are always property formulas; a value type of 0 is
			// stored as -1, the unknown marker.
			this.formulaType = 3;
			this.valueType = parser.ReadIntProperty(properties, "valueType", -1);
			if (this.valueType == 0)
			{
				this.valueType = -1;
			}
			this.name = ReportParser.ReadStringProperty(properties, "propertyType", "");
			this.propertyToken = PropertyConstants.toToken(this.name);
		}

		public virtual ToSQLResult toSql(SqlSyntax syntax, FieldFilter filter, bool useDesignMode)
		{
			FormulaEngine expression = this.Definition.GetFormulaContext().EvaluateFormula(this, this.getDefaultAttribute(), this.getCurrentField());
			expression.SetSkipEvaluation(useDesignMode);
			// With no parsed tree there is nothing to translate and null is returned.
			if (this.getFormulaTree() == null)
			{
				return null;
			}
			if (filter == null)
			{
				filter = new FieldFilter();
			}
			// In the main report the expression is finished and left optimized; otherwise the tree
			// and optimized flag are restored after translation, so SQL generation leaves them as
			// they were.
			if (this.Definition.IsMainReport())
			{
				expression.Finish();
				this.optimized = true;
				return expression.ToSql(syntax, false, false, filter);
			}
			Evaluable tree = this.getFormulaTree();
			bool wasOptimized = this.optimized;
			try
			{
				return expression.ToSql(syntax, false, false, filter);
			}
			finally
			{
				this.optimized = wasOptimized;
				this.setFormulaTree(tree);
			}
		}

		protected internal override void WriteContent(PrintWriter printWriter, int i)
		{
			string indent = BaseUtils.getIndent(i);
			StringBuilder stringBuilder = new StringBuilder();
			XmlHelper.AppendProperty(stringBuilder, i, "FormulaType", XmlHelper.IntToString(this.formulaType));
			XmlHelper.AppendProperty(stringBuilder, i, FormulaField.FormulaFieldProperty.BasicSyntax.name(), XmlHelper.IntToString(this.getSyntax()));
			// Null behaviour 0 is the default and is not written.
			if (this.nullBehavior != 0)
			{
				XmlHelper.AppendProperty(stringBuilder, i, FormulaField.FormulaFieldProperty.NullBehavior.name(), XmlHelper.IntToString(this.nullBehavior));
			}
			stringBuilder.append(indent + XmlHelper.FormatTextElement(this.formulaText) + "\n");
			// A compact group with neither header nor footer writes its area pair directly to the
			// writer, ahead of the properties buffered above.
			if (this.getGroup() != null && this.getGroup().Header == null && this.getGroup().Footer == null && this.IsCompact)
			{
				this.getGroup().writeAreaPair(printWriter, i, false);
			}
			if (stringBuilder.length() > 0)
			{
				printWriter.print(stringBuilder);
			}
		}

		internal override void ApplyAttribute(int token, string str, ReportParser parser)
		{
			// Only tokens 224 and 225 are handled here; all others go to the base class.
			switch (token)
			{
			case 224:
			case 225:
				break;
			default:
				base.ApplyAttribute(token, str, parser);
				return;
			}
			switch (token)
			{
			case 224:
				this.formulaType = Integer.parseInt(str);
				// The report's primary and secondary formulas keep kinds 1 and 2 whatever value
				// the attribute holds.
				if (this.Definition.GetPrimaryFormula() == this)
				{
					this.formulaType = 1;
					return;
				}
				if (this.Definition.GetSecondaryFormula() == this)
				{
					this.formulaType = 2;
					return;
				}
				break;
			case 225:
				// The attribute is read as a boolean: true selects syntax 1002, anything else
				// 1001.
				this.setSyntax((!Boolean.parseBoolean(str)) ? 1001 : 1002);
				break;
			}
		}

		public virtual int getEvaluateTimeReal()
		{
			// Resolves the phase without preparing and without throwing on a phase conflict; a
			// conflict yields -1.
			return this.ResolveEvaluateTimeQuietly(false);
		}

		/// <exception cref="cytanor.report.ReportException">A formula, table or datasource cannot be found.</exception>
		public virtual int getEvaluateTime()
		{
			if (this.evaluateTimeCheck == null)
			{
				this.evaluateTimeCheck = new ThreadLocal();
			}
			int evaluateTime;
			// Asking for the phase again on the same thread while it is being computed means the
			// formula reaches itself, and this throws a recursion error.
			if (this.evaluateTimeCheck.get() == Boolean.TRUE)
			{
				FormulaException ex = FormulaException.create(ReportErrorCode.fhh, null, null);
				ex.setFormulaField(this);
				throw ex;
			}
			try
			{
				this.evaluateTimeCheck.set(Boolean.TRUE);
				FormulaEngine expression = this.Definition.GetFormulaContext().EvaluateFormula(this, this.getDefaultAttribute(), this.getCurrentField());
				evaluateTime = expression.getEvaluateTime();
			}
			finally
			{
				// The flag is cleared even when evaluation throws, so later calls on this thread
				// are not blocked.
				this.evaluateTimeCheck.set(Boolean.FALSE);
			}
			return evaluateTime;
		}

		internal static Field MakeNameUnique(Field field)
		{
			// Turns a property formula into a user formula and appends 1, 2, 3 and so on to its
			// name until setName accepts one; for example "Color" becomes "Color1", or "Color2" if
			// "Color1" is refused.
			if (field is FormulaField && ((FormulaField)field).formulaType == 3)
			{
				((FormulaField)field).formulaType = 0;
				int num = 0;
				while (true)
				{
					try
					{
						field.setName(field.name + ++num);
						break;
					}
					catch (ReportException)
					{
					}
					catch (IllegalArgumentException)
					{
						continue;
					}
				}
			}
			return field;
		}

		public virtual void addReferencedObject(ReferencedObject reference)
		{
			// The first reference creates a counter at 1; repeated references increment it.
			Counter counter = (Counter)this.GetReferenceCounts().get(reference);
			if (counter == null)
			{
				this.GetReferenceCounts().put(reference, new Counter(1));
				return;
			}
			counter.Increment();
		}

		public virtual int getReferencedObjectCount()
		{
			// Counts distinct referenced objects, whereas getRealReferencedObjectCount sums the
			// counters: A referenced twice and B once gives 2 and 3.
			return this.GetReferenceCounts().size();
		}

		public virtual int getRealReferencedObjectCount()
		{
			int num = 0;
			ReferencedObject[] referencedObjects = this.getReferencedObjects();
			for (int i = 0; i < referencedObjects.Length; i++)
			{
				ReferencedObject key = referencedObjects[i];
				Counter counter = (Counter)this.GetReferenceCounts().get(key);
				num += counter.getValue();
			}
			return num;
		}

		public virtual void removeReferencedObject(ReferencedObject reference)
		{
			Counter counter = (Counter)this.GetReferenceCounts().get(reference);
			// The entry is removed when its counter reaches zero; an unknown object is ignored.
			if (counter != null && counter.Decrement() == 0)
			{
				this.GetReferenceCounts().remove(reference);
			}
		}

		public virtual bool isEmpty()
		{
			try
			{
				// Once optimized, the tree decides: no tree and no text left after stripping
				// comments means empty; a tree means not empty.
				if (this.isOptimized())
				{
					if (this.getFormulaTree() == null)
					{
						string text = FormulaField.StripComments(this);
						return text == null || java.lang.String.instancehelper_length(text) == 0;
					}
					return false;
				}
				// Before optimization the text is compiled to decide; a compile error is reported
				// as "not empty".
				return FormulaField.IsFormulaEmpty(this.formulaText, this.getSyntax() == 1002, this.Definition, this.currentField, this.defaultAttribute);
			}
			catch (ReportException)
			{
				return false;
			}
		}

		public virtual void setOptimized()
		{
			this.optimized = true;
		}

		/// <exception cref="cytanor.report.parser.FatalParserException">A fatal parsing error occured.</exception>
		public override NodeParser parseElement(XMLTag group, string tag, Attributes atts, Map parserMap)
		{
			try
			{
				// Unknown tag names are reported and skipped.
				FormulaField.FormulaFieldProperty.valueOf(tag);
			}
			catch (IllegalArgumentException)
			{
				BaseUtils.error("Unknown Tag for <Field type=\"FormulaField\">: <" + tag + ">");
				return null;
			}
			string value = atts.getValue("value");
			if (value == null)
			{
				BaseUtils.error("No attribute 'value' for <" + tag + ">");
				return null;
			}
			try
			{
				// Errors while applying a property are swallowed, so one bad value doesn't abort
				// loading.
				this.ApplyProperty(tag, value);
			}
			catch (Exception)
			{
			}
			// Returns null, so no child parser handles nested elements.
			return null;
		}

		/// <exception cref="cytanor.report.parser.FatalParserException">A fatal parsing error occured.</exception>
		public override void parseEndElement(XMLTag group, string tag, Map parserMap)
		{
			// Runs the full setFormula pipeline on the text collected by parseText, building
			// references and value type once all text is present.
			this.setFormula(this.getFormula());
			if (this.formulaType == 3 && this.propertyElement != null)
			{
				this.AttachToOwner(this.propertyElement);
			}
		}

		public override void parseText(string text, Map parserMap)
		{
			// Text may arrive in several pieces, so each piece is appended; no reference setup
			// happens until the element ends.
			string concat = java.lang.String.instancehelper_concat(this.getFormula(), text);
			this.SetFormulaText(concat);
		}

		internal virtual object[] GetRowValues()
		{
			return this.rowValues;
		}

		internal virtual void SetRowValues(object[] objarr)
		{
			this.rowValues = objarr;
		}

		internal virtual object GetEvaluationContext()
		{
			return this.evaluationContext;
		}

		internal virtual void SetEvaluationContext(object obj)
		{
			this.evaluationContext = obj;
		}

		public override Field duplicate(string name)
		{
			// The copy is created through the report's field list so it is registered; syntax,
			// current field, property token and null behaviour are then copied across.
			FormulaField formulaField = this.Definition.getFields().addFormulaField(name, this.formulaText, this.formulaType);
			formulaField.formulaSyntax = this.formulaSyntax;
			formulaField.setCurrentField(this.currentField);
			formulaField.propertyToken = this.propertyToken;
			formulaField.nullBehavior = this.nullBehavior;
			return formulaField;
		}

		public virtual bool usesSummaryFields()
		{
			// True only when a summary field lies both above and below this field in the reference
			// graph, each search limited to 10 levels.
			bool flag = this.IsReferencedBySummaryField(this, 0);
			bool flag2 = this.ReferencesSummaryField(this, 0);
			return flag && flag2;
		}

		/// <exception cref="cytanor.report.ReportException">A formula inside the checked formula cannot be found, a formula contains a syntax error.</exception>
		public virtual Set getTranslationKeys()
		{
			ArrayList list = new ArrayList();
			// The collector records the first argument of each built-in function call with symbol
			// 1333 while the formula is being prepared.
			FormulaField.TranslationKeyCollector collector = new FormulaField.TranslationKeyCollector(this, this.Definition.GetFormulaContext(), list);
			FormulaReportData evaluator = this.Definition.GetFormulaContext().CreateContext(collector, this.getDefaultAttribute(), this.getCurrentField());
			try
			{
				evaluator.SetFormulaData(this);
				// Dropping the tree makes Prepare parse again through the collector, so the
				// arguments are gathered.
				this.setFormulaTree(null);
				evaluator.Prepare();
				HashSet hashSet = new HashSet(((List)list).size());
				Iterator iterator = ((List)list).iterator();
				while (iterator.hasNext())
				{
					Evaluable current = (Evaluable)iterator.next();
					try
					{
						// Each gathered argument is evaluated on its own; failures are logged in
						// debug mode and skipped.
						object obj = current.Evaluate(evaluator);
						if (obj != null)
						{
							((Set)hashSet).add(obj.ToString());
						}
					}
					catch (ReportException ex)
					{
						if (BaseUtils.isDebug())
						{
							BaseUtils.debug("Failed to get translation key for " + current);
							BaseUtils.warning(ex);
						}
					}
				}
				// Returns null rather than an empty set when no key was found or preparation
				// failed.
				if (((Set)hashSet).size() > 0)
				{
					return hashSet;
				}
			}
			catch (ReportException ex)
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug("Failed to get translation keys for the formula '" + this.getName() + "'");
					BaseUtils.warning(ex);
				}
			}
			return null;
		}

		/// <exception cref="cytanor.report.ReportException">A formula, table or datasource cannot be found, a formula contains a syntax error or a formula cannot be evaluated.</exception>
		public virtual Validity validate()
		{
			// A cached result is returned; the reset paths clear it so validation runs again.
			if (this.validity != null)
			{
				return this.validity;
			}
			FormulaEngine2 context = this.Definition.GetFormulaContext();
			IFormulaExpression expression = null;
			try
			{
				this.valueType = -1;
				if (this.valueTypeCheck == null)
				{
					this.valueTypeCheck = new ThreadLocal();
				}
				// Reentry on the same thread means the formula refers back to itself; the error
				// thrown here is caught below and stored as validity.
				if (this.valueTypeCheck.get() == Boolean.TRUE)
				{
					FormulaException ex = FormulaException.create(ReportErrorCode.fhh, null, null);
					ex.setFormulaField(this);
					throw ex;
				}
				this.valueTypeCheck.set(Boolean.TRUE);
				expression = context.PrepareFormula(this.formulaText, this.formulaSyntax == 1002, this.formulaType, this.nullBehavior, this.defaultAttribute, this.currentField);
				bool flag = true;
				if (expression is FormulaReportData)
				{
					FormulaReportData reportData = (FormulaReportData)expression;
					reportData.SetFormulaData(this);
					Set set = reportData.GetFieldIndexes();
					reportData.SetReferenceTypes(set);
					// If the tree already exists, Prepare is skipped for expressions of type
					// FormulaReportData.
					if (this.formulaTree != null)
					{
						flag = false;
					}
				}
				if (flag)
				{
					expression.Prepare();
				}
				this.valueType = expression.CountReferences(true);
				// The context is checked twice, first without evaluation and then with it, before
				// the expression is finished.
				expression.SetSkipEvaluation(true);
				expression.checkContext();
				expression.CountReferences(true);
				expression.SetSkipEvaluation(false);
				expression.checkContext();
				expression.Finish();
				// When bit 256 is set in the value type and a FieldElement or FieldPart holds this
				// formula, a warning is returned without being cached in validity.
				if (this.valueType > 0 && (this.valueType & 256) > 0)
				{
					ReferenceHolder[] referenceHolders = this.getReferenceHolders();
					int num = referenceHolders.Length;
					for (int i = 0; i < num; i++)
					{
						ReferenceHolder referenceHolder = referenceHolders[i];
						if (referenceHolder is FieldElement || referenceHolder is FieldPart)
						{
							return new Validity(Validity.States.WarningState, ReportExceptionFactory.createReportException(ReportErrorCode.ffl, new object[]
							{
								this.getName()
							}));
						}
					}
				}
				// Last come the recursion check and the evaluate phase; only when both pass is the
				// valid state cached.
				this.CheckRecursion();
				this.evaluateTime = this.ComputeEvaluateTime(true);
				this.validity = new Validity(Validity.States.ValidState, null);
			}
			catch (ReportException ex)
			{
				this.validity = this.CreateValidity(ex, expression != null && expression.IsConstant());
			}
			finally
			{
				this.valueTypeCheck.set(Boolean.FALSE);
			}
			return this.validity;
		}

		internal virtual void InvalidateRowCache(int i)
		{
			this.hasCachedValue = false;
			// Any positive argument also drops the phase-based values; zero or negative clears
			// only the per-column cache.
			if (i > 0)
			{
				this.storedValue = null;
			}
		}

		public virtual bool isOptimized()
		{
			return this.optimized;
		}

		/// <exception cref="cytanor.report.ReportException">The new name is null, empty or contains a reserved character.</exception>
		public override void rename(string newName)
		{
			if (newName == null || java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim(newName)) == 0)
			{
				throw ReportExceptionFactory.createReportException(ReportErrorCode.fpm, new object[0]);
			}
			// Names containing '}' or '@' are rejected, as are null or blank names.
			if (java.lang.String.instancehelper_matches(newName, ".*[\\}@].*"))
			{
				throw ReportExceptionFactory.createReportException(ReportErrorCode.fpo, new object[]
				{
					"}, @"
				});
			}
			base.rename(newName);
		}

		public virtual void setCurrentField(Field currentField)
		{
			this.currentField = currentField;
		}

		public override void setName(string name)
		{
			// Non-user formulas take the name as given, without checks.
			if (this.formulaType != 0)
			{
				this.name = name;
				return;
			}
			if (name == null || java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim(name)) == 0)
			{
				throw new IllegalArgumentException(Msg.getMsg(ReportErrorCode.fpm.name(), new object[0]));
			}
			if (java.lang.String.instancehelper_equals(name, this.name))
			{
				return;
			}
			// Without a report definition the call returns without setting the name.
			if (this.Definition == null)
			{
				return;
			}
			// A name already used by another field of kind 13 throws.
			if (this.Definition.getFields().checkIfNameExists(13, name))
			{
				throw ExceptionFactory.NameAlreadyExistsException("FormulaField", name, null);
			}
			try
			{
				this.rename(name);
			}
			catch (ReportException ex)
			{
				// A rename rejected with a ReportException surfaces as IllegalArgumentException
				// with the cause attached.
				string message2 = "Name not allowed";
				throw new IllegalArgumentException(message2, ex);
			}
		}

		public virtual void setFormulaTree(Evaluable tree)
		{
			this.formulaTree = tree;
		}

		public virtual void setFormula(string formula)
		{
			if (this.settingFormula)
			{
				return;
			}
			this.settingFormula = true;
			try
			{
				if (formula == null)
				{
					// Null is stored as empty text.
					formula = "";
				}
				// The previous value type and validity are kept so that a change can be detected
				// after the rebuild.
				int num = this.valueType;
				Validity previousValidity = this.validity;
				try
				{
					if (this.getFormulaTree() != null)
					{
						num = this.getValueType();
					}
				}
				catch (StackOverflowError)
				{
				}
				this.formulaText = formula;
				this.resetReferences();
				this.setReferences();
				this.getValueType();
				// If the new text's type can't be determined but a tree exists, the old type is
				// kept.
				if (this.valueType == -1 && this.getFormulaTree() != null)
				{
					this.valueType = num;
				}
				this.optimized = false;
				this.evaluateTime = -1;
				try
				{
					// A cycle is recorded as an error state rather than thrown.
					this.CheckRecursion();
				}
				catch (ReportException ex)
				{
					this.validity = new Validity(Validity.States.ErrorState, ex);
				}
				ReferenceHolder[] referenceHolders = this.getReferenceHolders();
				Validity.States oldState = (previousValidity == null) ? null : previousValidity.getState();
				Validity.States newState = (this.validity == null) ? null : this.validity.getState();
				// Dependants are refreshed only when the type or the validity state changed;
				// formula holders re-run setFormula, which can cascade through a chain of
				// formulas.
				if (num != this.valueType || oldState != newState)
				{
					for (int i = 0; i < referenceHolders.Length; i++)
					{
						if (referenceHolders[i] is FormulaField)
						{
							FormulaField formulaField = (FormulaField)referenceHolders[i];
							formulaField.setFormula(formulaField.getFormula());
						}
						if (referenceHolders[i] is Group)
						{
							Group group = (Group)referenceHolders[i];
							this.Definition.getFields().RaiseRefreshEvent(group.getGroupNameField(), 2);
						}
						if (referenceHolders[i] is SummaryField)
						{
							SummaryField field = (SummaryField)referenceHolders[i];
							this.Definition.getFields().RaiseRefreshEvent(field, 2);
						}
					}
				}
				// This field's refresh event is always raised; any exception in the whole update
				// is swallowed.
				this.Definition.getFields().RaiseRefreshEvent(this, 2);
			}
			catch (Exception)
			{
			}
			finally
			{
				this.settingFormula = false;
			}
		}

		public virtual void setNullBehavior(int nullBehavior)
		{
			// Clamps into range: -3 becomes 0, 7 becomes 2, and 1 stays 1.
			this.nullBehavior = ((nullBehavior >= 0) ? ((nullBehavior > 2) ? 2 : nullBehavior) : 0);
		}

		public virtual void setSyntax(int syntax)
		{
			int num = syntax;
			if (num != 1001 && num != 1002)
			{
				// Only 1001 and 1002 are accepted; any other value throws and leaves the syntax
				// unchanged.
				throw new IllegalArgumentException();
			}
			this.formulaSyntax = syntax;
		}

		/// <exception cref="cytanor.report.ReportException">A formula, table or datasource cannot be found, a formula contains a syntax error or a formula cannot be evaluated.</exception>
		private void ApplyProperty(string str1, string str2)
		{
			// A tag name that isn't a known property falls back to DefaultAttribute, which maps to
			// no case and so changes nothing.
			FormulaField.FormulaFieldProperty property = FormulaField.FormulaFieldProperty.DefaultAttribute;
			try
			{
				property = FormulaField.FormulaFieldProperty.valueOf(str1);
			}
			catch (IllegalArgumentException)
			{
			}
			switch (FormulaField.FormulaFieldOrdinals.ordinals[property.ordinal()])
			{
			case 1:
				this.setName(str2);
				break;
			case 2:
			{
				int num = Integer.parseInt(str2);
				switch (num)
				{
				case 0:
				case 1:
				case 2:
				case 3:
					this.setFormulaType(num);
					if (this.Definition.GetPrimaryFormula() == this)
					{
						this.setFormulaType(1);
						return;
					}
					if (this.Definition.GetSecondaryFormula() == this)
					{
						this.setFormulaType(2);
					}
					return;
				default:
					return;
				}
			}
			case 3:
				// Syntax is reset to 1001 first; the value is then read as a number, or failing
				// that as a boolean where "true" selects 1002.
				this.setSyntax(1001);
				if (java.lang.String.instancehelper_length(str2) > 0)
				{
					try
					{
						this.setSyntax(Integer.parseInt(str2));
					}
					catch (NumberFormatException ex)
					{
						BaseUtils.warning(ex);
						bool flag = Boolean.valueOf(str2).booleanValue();
						if (flag)
						{
							this.setSyntax(1002);
						}
					}
				}
				break;
			case 4:
				if (java.lang.String.instancehelper_length(str2) <= 0)
				{
					break;
				}
				try
				{
					int num2 = Integer.parseInt(str2);
					// Values outside 0 to 2 are reported and ignored instead of being clamped.
					if (num2 >= 0 && num2 <= 2)
					{
						this.setNullBehavior(num2);
					}
					else
					{
						BaseUtils.warning("Invalid Null-Behavior constant was defined for formula field '" + this.getName() + "'");
					}
				}
				catch (NumberFormatException ex2)
				{
					BaseUtils.warning(ex2);
				}
				break;
			}
		}

		/// <exception cref="cytanor.report.ReportException">A formula, table or datasource cannot be found, a formula contains a syntax error or a formula cannot be evaluated.</exception>
		internal virtual int ResolveEvaluateTimeQuietly(bool b)
		{
			return this.ResolveEvaluateTime(b, false);
		}

		/// <exception cref="cytanor.report.ReportException">A formula, table or datasource cannot be found, a formula contains a syntax error or a formula cannot be evaluated.</exception>
		private int ComputeEvaluateTime(bool strict)
		{
			FormulaEngine expression = this.Definition.GetFormulaContext().EvaluateFormula(this, this.getDefaultAttribute(), this.getCurrentField());
			if (this.getFormulaTree() == null)
			{
				// No parsed tree means phase 0; property and group selection formulas are always
				// phase 2 and record selection formulas phase 1.
				return 0;
			}
			int treeTime = FormulaEngine2.GetEvaluateTime(this.getFormulaTree());
			if (this.formulaType == 3)
			{
				return 2;
			}
			if (this.formulaType == 1)
			{
				return 1;
			}
			if (this.formulaType == 2)
			{
				return 2;
			}
			int requiredTime = expression.getEvaluateTime();
			// The phase fixed by the tree must not be earlier than the phase the expression needs.
			// For example, a tree phase of 0 with a required phase of 1 throws when strict or when
			// the expression is constant, and otherwise yields -1.
			if (treeTime != -1 && treeTime < requiredTime)
			{
				if (strict || (this.Definition != null && this.Definition.GetFormulaContext() != null && expression.IsConstant()))
				{
					FormulaException ex = FormulaException.create(ReportErrorCode.fhi, null, new object[]
					{
						FormulaField.GetEvaluateTimeName(requiredTime),
						FormulaField.GetEvaluateTimeName(treeTime)
					});
					ex.setFormulaField(this);
					throw ex;
				}
				return -1;
			}
			// A phase fixed by the tree is used; otherwise a required phase of 0 or 2 is taken as
			// it is.
			if (treeTime != -1)
			{
				return this.evaluateTime = treeTime;
			}
			if (requiredTime == 0)
			{
				return this.evaluateTime = 0;
			}
			if (requiredTime == 2)
			{
				return this.evaluateTime = 2;
			}
			// With a required phase of 1 the result defaults to 2, but drops to 1 if a summary
			// field without chart dependents, or a formula that itself resolves to phase 1, holds
			// this formula.
			this.evaluateTime = 2;
			try
			{
				ReferenceHolder[] referenceHolders = this.getReferenceHolders();
				for (int i = 0; i < referenceHolders.Length; i++)
				{
					ReferenceHolder referenceHolder = referenceHolders[i];
					if (referenceHolder is SummaryField && !((SummaryField)referenceHolder).HasChartDependents())
					{
						return this.evaluateTime = 1;
					}
					if (referenceHolder is FormulaField && ((FormulaField)referenceHolder).ComputeEvaluateTime(strict) == 1)
					{
						return this.evaluateTime = 1;
					}
				}
			}
			catch (System.Exception ex2)
			{
				// Errors from holders are logged, and the phase reached so far is returned.
				BaseUtils.printStackTrace(ex2);
			}
			return this.evaluateTime;
		}

		internal virtual void SetDefaultAttribute(object object_0)
		{
			this.defaultAttribute = object_0;
		}

		internal virtual HashMap GetReferenceCounts()
		{
			if (this.referenceCounts == null)
			{
				// Recreated if missing, so callers never see a null map.
				this.referenceCounts = new HashMap();
			}
			return this.referenceCounts;
		}

		public virtual Field getCurrentField()
		{
			return this.currentField;
		}

		internal virtual object getDefaultAttribute()
		{
			return this.defaultAttribute;
		}

		public virtual Evaluable getFormulaTree()
		{
			return this.formulaTree;
		}

		public virtual int getNullBehavior()
		{
			return this.nullBehavior;
		}

		public virtual ReferencedObject[] getReferencedObjects()
		{
			// Returns a snapshot array, so callers can change the references while looping over
			// it.
			return (ReferencedObject[])this.GetReferenceCounts().keySet().toArray(new ReferencedObject[0]);
		}

		public virtual int getSyntax()
		{
			return this.formulaSyntax;
		}

		public override int getValueType()
		{
			if (this.valueTypeCheck == null)
			{
				this.valueTypeCheck = new ThreadLocal();
			}
			try
			{
				// A reentrant call on the same thread gives -1 (unknown) instead of recursing.
				if (this.valueTypeCheck.get() == Boolean.TRUE)
				{
					this.valueType = -1;
				}
				else
				{
					this.valueTypeCheck.set(Boolean.TRUE);
					if (this.valueType == -1)
					{
						FormulaEngine expression = this.Definition.GetFormulaContext().EvaluateFormula(this, this.getDefaultAttribute(), this.getCurrentField());
						// The type is counted only when not yet known; the recursion check follows
						// and can throw, which also makes the result -1.
						this.valueType = expression.CountReferences(false);
						this.CheckRecursion();
					}
				}
			}
			catch (ReportException)
			{
				this.valueType = -1;
			}
			finally
			{
				this.valueTypeCheck.set(Boolean.FALSE);
			}
			return this.valueType;
		}

		private void CheckRecursion()
		{
			if (!this.recursionChecked)
			{
				// The cycle search runs once per reset and its outcome is cached; the position
				// comes from the first node in the text that references the holder where the cycle
				// was found.
				ReferenceHolder referenceHolder = FormulaField.FindCycle(this, this.getReferencedObjects(), new HashSet());
				this.hasRecursion = referenceHolder != null;
				Map map = FormulaField.CollectFieldNodes(this.Definition.GetFormulaContext().EvaluateFormula(this, this.getDefaultAttribute(), this.getCurrentField()));
				FieldNode node = (FieldNode)map.get(referenceHolder);
				if (node != null)
				{
					this.recursionPosition = node.getPosition();
				}
				this.recursionChecked = true;
			}
			// Throws on every call while a cycle is recorded, not only on the first.
			if (this.hasRecursion)
			{
				FormulaException ex = FormulaException.create(ReportErrorCode.fhh, this.recursionPosition, null);
				ex.setFormulaField(this);
				throw ex;
			}
		}

		static FormulaField()
		{
			FormulaField.compatibilityLevel = new ConfigValue(ConfigKey.COMPATIBILITY_LEVEL);
		}

		[System.Serializable]
		internal sealed class FormulaFieldProperty : Enum
		{
			public static FormulaField.FormulaFieldProperty DefaultAttribute;

			public static FormulaField.FormulaFieldProperty Name;

			public static FormulaField.FormulaFieldProperty ShortName;

			public static FormulaField.FormulaFieldProperty BasicSyntax;

			public static FormulaField.FormulaFieldProperty FormulaType;

			public static FormulaField.FormulaFieldProperty NullBehavior;

			private static FormulaField.FormulaFieldProperty[] allValues;

			static FormulaFieldProperty()
			{
				FormulaField.FormulaFieldProperty.DefaultAttribute = new FormulaField.FormulaFieldProperty("DefaultAttribute", 0);
				FormulaField.FormulaFieldProperty.Name = new FormulaField.FormulaFieldProperty("Name", 1);
				FormulaField.FormulaFieldProperty.ShortName = new FormulaField.FormulaFieldProperty("ShortName", 2);
				FormulaField.FormulaFieldProperty.BasicSyntax = new FormulaField.FormulaFieldProperty("BasicSyntax", 3);
				FormulaField.FormulaFieldProperty.FormulaType = new FormulaField.FormulaFieldProperty("FormulaType", 4);
				FormulaField.FormulaFieldProperty.NullBehavior = new FormulaField.FormulaFieldProperty("NullBehavior", 5);
				FormulaField.FormulaFieldProperty.allValues = new FormulaField.FormulaFieldProperty[]
				{
					FormulaField.FormulaFieldProperty.DefaultAttribute,
					FormulaField.FormulaFieldProperty.Name,
					FormulaField.FormulaFieldProperty.ShortName,
					FormulaField.FormulaFieldProperty.BasicSyntax,
					FormulaField.FormulaFieldProperty.FormulaType,
					FormulaField.FormulaFieldProperty.NullBehavior
				};
			}

			public static FormulaField.FormulaFieldProperty valueOf(string name)
			{
				return (FormulaField.FormulaFieldProperty)java.lang.Enum.valueOf(ClassLiteral<FormulaField.FormulaFieldProperty>.Value, name);
			}

			private FormulaFieldProperty(string str, int i) : base(str, i)
			{
			}

			public static FormulaField.FormulaFieldProperty[] values()
			{
				// Returns a copy, so callers can't change the shared array.
				return (FormulaField.FormulaFieldProperty[])FormulaField.FormulaFieldProperty.allValues.Clone();
			}
		}

		internal class TranslationKeyCollector : FormulaNodeBuilder
		{
			internal List collected;

			internal FormulaField owner;

			internal TranslationKeyCollector(FormulaField formulaField_0, IFormulaCompileContext context, List list_0) : base(context)
			{
				this.owner = formulaField_0;
				this.collected = list_0;
			}

			public override Evaluable CreateFunctionNode(FormulaNodeBuilder.FunctionReference token, Evaluable[] children, cytanor.report.formula.parser.Token t)
			{
				// Captures the first argument of built-in calls with symbol 1333 and otherwise
				// builds the node as the base builder does.
				if (token.GetKind() == FormulaNodeBuilder.FunctionKind.BuiltIn && token.GetSymbol() == 1333 && children != null && children.Length > 0)
				{
					this.collected.add(children[0]);
				}
				return base.CreateFunctionNode(token, children, t);
			}
		}

		internal class FormulaFieldOrdinals : Object
		{
			internal static int[] ordinals;

			static FormulaFieldOrdinals()
			{
				// Maps each property's ordinal to its case in ApplyProperty; DefaultAttribute and
				// ShortName stay 0 and match no case.
				FormulaField.FormulaFieldOrdinals.ordinals = new int[FormulaField.FormulaFieldProperty.values().Length];
				try
				{
					FormulaField.FormulaFieldOrdinals.ordinals[FormulaField.FormulaFieldProperty.Name.ordinal()] = 1;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					FormulaField.FormulaFieldOrdinals.ordinals[FormulaField.FormulaFieldProperty.FormulaType.ordinal()] = 2;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					FormulaField.FormulaFieldOrdinals.ordinals[FormulaField.FormulaFieldProperty.BasicSyntax.ordinal()] = 3;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					FormulaField.FormulaFieldOrdinals.ordinals[FormulaField.FormulaFieldProperty.NullBehavior.ordinal()] = 4;
				}
				catch (NoSuchFieldError)
				{
				}
			}
		}
	}
}
