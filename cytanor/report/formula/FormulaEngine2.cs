/*
 * Compiles, evaluates and tracks report formulas for a single ReportRendererBase and its variable
 * scopes. Formulas are built as FormulaReportData contexts that share one cached
 * FormulaNodeBuilder and the engine's FormulaBuiltins, and are then prepared and evaluated against
 * the renderer's data. The engine also creates summary fields that formulas refer to, records
 * translation keys from constant strings, renames user-function calls inside formulas, and wires
 * up a debugger from engine meta properties. Parsers, the parser context and the runtime context
 * are created lazily on first use and cached in fields, and the parsers and parser context are not
 * serialized.
 */
using System;
using System.Runtime.CompilerServices;

using cytanor.config;
using cytanor.error;
using cytanor.report;
using cytanor.report.formula.ast;
using cytanor.report.formula.debug;
using cytanor.report.formula.highlighter;
using cytanor.report.formula.javafunctions;
using cytanor.report.formula.parser;
using cytanor.report.formula.userfunctions;
using cytanor.report.i18n;
using cytanor.report.renderer.@base;
using ikvm.@internal;

namespace cytanor.report.formula
{
/// <summary>
/// Serializable engine; after deserialization the NonSerialized parsers and parser context are null
/// and are rebuilt lazily by GetParser and GetParserContext.
/// </summary>
[Serializable]
public class FormulaEngine2 :
	IFormulaCompileContext,
	ILocaleContext,
	java.io.Serializable.__Interface
{
	private readonly ReportRendererBase renderer;

	private readonly FormulaBuiltins builtins;

	/// <summary>
	/// Internal summary fields created through CreateSummaryField, each kept at most once (see
	/// AddInternalSummaryField).
	/// </summary>
	private readonly java.util.ArrayList summaryFields;

	private readonly IVariableScopes variableScopes;

	/// <summary>
	/// Basic-syntax parser cached by GetParser(true); it is not serialized and is recreated on
	/// demand.
	/// </summary>
	[NonSerialized]
	private FormulaParserBase basicSyntaxParser;

	[NonSerialized]
	private FormulaParserBase defaultSyntaxParser;

	/// <summary>
	/// Stays null until SetFormulaTree records the first key, so getTranslationKeys can return
	/// null.
	/// </summary>
	private java.util.Set translationKeys;

	private IFormulaRuntimeContext runtimeContext;

	/// <summary>
	/// Shared node builder handed to every FormulaReportData this engine creates, built on first
	/// GetParserContext call.
	/// </summary>
	[NonSerialized]
	private FormulaNodeBuilder parserContext;

	private MethodProvider methodProvider;

	private static readonly ConfigValue methodProviderConfig;

	internal static java.util.Set reservedTypes;

	/// <summary>
	/// reservedTypes is assigned before methodProviderConfig so the set is in place before any
	/// provider built by that config value is given it.
	/// </summary>
	static FormulaEngine2()
	{
		reservedTypes = new ClassLiteralSet();
		methodProviderConfig = new MethodProviderConfigValue(ConfigKey.FORMULA_EXPANDER_CLASS);
	}

	public static java.util.Set ReservedTypes
	{
		get => reservedTypes;
	}

	public virtual FormulaComparer GetAstFactory() => this.builtins;

	/// <summary>Class initialisation hook its users call before creating instances (as Text.InitializeStatics6).</summary>
	public static void InitializeClass()
	{
	}

	/// <summary>
	/// The data provider comes from the current RenderSession when one exists, otherwise from the
	/// renderer's own data source. A non-null provider that is not IGroupedRows throws, while a
	/// null one passes null rows to the FormulaHost. The host is given the formula data and
	/// prepared before it is returned.
	/// </summary>
	public FormulaEngine EvaluateFormula(IFormulaData ifd, object obj, Field f)
	{
		object obj1;
		if (RenderSession.exists())
		{
			RenderSession current = RenderSession.getCurrent();
			obj1 = current.getDataProvider(this.renderer);
		}
		else
			obj1 = this.renderer.GetDataSource();
		IGroupedRows rows = null;
		if (obj1 != null)
		{
			rows = obj1 as IGroupedRows;
			if (rows == null)
				throw new java.lang.IncompatibleClassChangeError();
		}
		FormulaHost host = new FormulaHost(rows, this.renderer, f, obj);
		host.SetFormulaData(ifd);
		host.Prepare();
		return host;
	}

	public virtual FormulaReportData CreateContext(FormulaNodeBuilder t, object obj, Field f) => new FormulaReportData(this, this.renderer, this.builtins, t, obj, f);

	/// <summary>
	/// Each call builds a new FormulaReportData, but all of them share the engine's parser context
	/// and builtins; the formula is only configured here and is not prepared.
	/// </summary>
	public FormulaEngine CreateFormula(string str, bool b, int i1, int i2, object obj, Field f)
	{
		FormulaReportData context = new FormulaReportData(this, this.renderer, this.builtins, this.GetParserContext(), obj, f);
		context.setFormulaType(i1);
		context.SetBasicSyntax(b);
		context.SetFormulaString(str);
		context.setNullBehavior(i2);
		return context;
	}

	/// <summary>
	/// Compiles with null behaviour 0 and returns an already prepared expression.
	/// </summary>
	public IFormulaExpression CompileFormula(string str, bool b, int i, object obj, Field f)
	{
		return this.PrepareFormula(str, b, i, 0, obj, f);
	}

	public IFormulaExpression PrepareFormula(string str, bool b, int i1, int i2, object obj, Field f)
	{
		FormulaEngine formula = this.CreateFormula(str, b, i1, i2, obj, f);
		formula.Prepare();
		return formula;
	}

	/// <summary>Returns the evaluation time for the type of the given Evaluable.</summary>
	/// <param name="e">evaluable</param>
	/// <returns>type from TIME_* constants, -1 if unknown</returns>
	public static int GetEvaluateTime(Evaluable e)
	{
		if (e == null)
			return -1;
		if (e is ScopedExpression)
			e = ((ScopedExpression) e).GetOperand();
		if (e is RecordPhase)
		{
			try
			{
				return e.getEvaluateTime(null);
			}
			catch (ReportException)
			{
				return -1;
			}
		}
		else
		{
			if (!(e is EvaluableSequence))
				return -1;
			EvaluableSequence t = (EvaluableSequence) e;
			for (int index = 0; index < t.Size(); ++index)
			{
				if (t.GetItems()[index] is RecordPhase)
				{
					try
					{
						return t.GetItems()[index].getEvaluateTime(null);
					}
					catch (ReportException)
					{
						return -1;
					}
				}
			}
			return -1;
		}
	}

	/// <summary>
	/// Detaches the formula field from the dependent-field list of every variable in the global,
	/// local and shared scopes; a null scope is skipped.
	/// </summary>
	public virtual void SetFormulaField(FormulaField ff)
	{
		VariableMap q1 = this.variableScopes.GetGlobalVariables();
		VariableMap q2 = this.variableScopes.GetLocalScope();
		VariableMap q3 = this.variableScopes.GetSharedVariables();
		if (q1 != null)
		{
			for (java.util.Iterator iterator = q1.values().iterator(); iterator.hasNext(); )
				((VariableNode) iterator.next()).GetFormulaFields().remove(ff);
		}
		if (q2 != null)
		{
			for (java.util.Iterator iterator = q2.values().iterator(); iterator.hasNext(); )
				((VariableNode) iterator.next()).GetFormulaFields().remove(ff);
		}
		if (q3 == null)
			return;
		for (java.util.Iterator iterator = q3.values().iterator(); iterator.hasNext(); )
			((VariableNode) iterator.next()).GetFormulaFields().remove(ff);
	}

	public virtual java.util.ArrayList GetSummaryFields() => this.summaryFields;

	public virtual IVariableScopes GetLocalVariableStore() => this.variableScopes;

	/// <summary>
	/// Global and shared variables contribute all their dependent fields, but a local variable's
	/// field is kept only if the renderer still maps its name to that same instance (reference
	/// equality). The backward loop then drops fields the renderer no longer knows by name, unless
	/// their property-formula component is itself a section or an element inside some section;
	/// iterating from the end keeps remove(index) from skipping entries. Sections are fetched once,
	/// on the first unregistered field.
	/// </summary>
	public virtual FormulaField[] getVariableReferences(string varName)
	{
		java.util.ArrayList alCache = new java.util.ArrayList();
		VariableMap globalScope = this.variableScopes.GetGlobalVariables();
		VariableNode ast1 = globalScope != null ? (VariableNode) globalScope.get(varName) : null;
		if (ast1 != null)
			alCache.addAll(ast1.GetFormulaFields());
		VariableMap localScope = this.variableScopes.GetLocalScope();
		VariableNode ast2 = localScope != null ? (VariableNode) localScope.get(varName) : null;
		if (ast2 != null)
		{
			for (java.util.Iterator iterator = ast2.GetFormulaFields().iterator(); iterator.hasNext(); )
			{
				FormulaField ff = (FormulaField) iterator.next();
				FormulaField ff2 = this.renderer.getFields().getFormulaField(ff.getName());
				if (ff2 == ff)
					alCache.add(ff);
			}
		}
		VariableMap sharedScope = this.variableScopes.GetSharedVariables();
		VariableNode ast3 = sharedScope != null ? (VariableNode) sharedScope.get(varName) : null;
		if (ast3 != null)
			alCache.addAll(ast3.GetFormulaFields());
		java.util.ArrayList missingSections = null;
		for (int index = alCache.size() - 1; index >= 0; --index)
		{
			FormulaField ff = (FormulaField) alCache.get(index);
			if (this.renderer.getFields().getFormulaField(ff.getName()) == null)
			{
				if (missingSections == null)
					missingSections = this.renderer.GetSections();
				ReportComponent rc = ff.getElementOfPropertyFormula();
				if (missingSections.indexOf(rc) < 0 && (!(rc is Element) || !this.ContainsElement(missingSections, (Element) ff.getElementOfPropertyFormula())))
					alCache.remove(index);
			}
		}
		return (FormulaField[]) alCache.toArray(new FormulaField[alCache.size()]);
	}

	/// <summary>
	/// The builtins receive this engine, and the method provider starts as the configured default.
	/// </summary>
	public FormulaEngine2(ReportRendererBase t, IVariableScopes u)
	{
		this.summaryFields = new java.util.ArrayList();
		this.renderer = t;
		this.variableScopes = u;
		this.builtins = new FormulaBuiltins(this);
		this.methodProvider = FormulaEngine2.CreateDefaultMethodProvider();
	}

	/// <summary>
	/// A null provider falls back to the configured default for the engine, while the renderer is
	/// given the argument as passed. When the provider instance actually changes and the renderer
	/// has an engine, every formula field's references are recomputed through
	/// ReferenceResetConsumer.
	/// </summary>
	public virtual void SetMethodProvider(MethodProvider mp)
	{
		MethodProvider previousProvider = this.methodProvider;
		if (mp != null)
			this.methodProvider = mp;
		else
			this.methodProvider = FormulaEngine2.CreateDefaultMethodProvider();
		this.renderer.SetMethodProvider(mp);
		if (previousProvider == this.methodProvider || this.renderer.getEngine() == null)
			return;
		(new PropertyKeyGenerator(this.renderer.getEngine()).getAllFields()).forEach(new ReferenceResetConsumer());
	}

	/// <summary>
	/// Saves global variable values into Primary and local ones into Secondary; shared variables
	/// are not stored. RemoveVariables reverses this with ApplyValues from the same slots.
	/// </summary>
	public virtual void AddVariables(SerializableStore t)
	{
		this.variableScopes.GetGlobalVariables().SaveValues(t.Primary);
		this.variableScopes.GetLocalScope().SaveValues(t.Secondary);
	}

	public virtual void RemoveVariables(SerializableStore t)
	{
		this.variableScopes.GetGlobalVariables().ApplyValues(t.Primary);
		this.variableScopes.GetLocalScope().ApplyValues(t.Secondary);
	}

	public virtual void RegisterDefaultContext() => this.variableScopes.GetGlobalVariables().ResolveScope(new FormulaReportData(this, this.renderer, this.builtins, this.GetParserContext(), null, null), 1);

	/// <summary>
	/// Compiles with formula type 0 and evaluates at once, so any compile or prepare error surfaces
	/// here.
	/// </summary>
	public virtual object EvaluateString(string str, bool b, Field f, object obj)
	{
		IFormulaExpression g = this.CompileFormula(str, b, 0, obj, f);
		return g.GetValue();
	}

	public virtual java.util.Set getTranslationKeys() => this.translationKeys;

	/// <summary>
	/// Returns null unless a references table, an active breakpoint provider and an execution
	/// callback are all found. References and breakpoints always come from this engine's meta
	/// properties; for a sub-engine the callback is looked up first on the parent, and if that is
	/// missing, or reaching the parent throws, this engine's properties are used.
	/// </summary>
	public virtual DefaultDebugger CreateDebugger()
	{
		if (this.renderer == null || this.renderer.getEngine() == null)
			return null;
		Engine engine = this.renderer.getEngine();
		java.util.Properties properties = engine.getMetaProperties();
		java.util.Properties p = properties;
		try
		{
			if (engine.isSubEngine())
				p = engine.getParent().getMetaProperties();
		}
		catch (ReportException)
		{
		}
		DebugReferences debugReferences = (DebugReferences) properties.get("ReferencesTable");
		BreakPointProvider breakPointProvider = (BreakPointProvider) properties.get("BreakPointProvider");
		DebugExecutionCallback debugExecutionCallback = (DebugExecutionCallback) p.get("DebugExecutionCallback");
		if (debugExecutionCallback == null)
			debugExecutionCallback = (DebugExecutionCallback) properties.get("DebugExecutionCallback");
		if (debugReferences != null && breakPointProvider != null && breakPointProvider.isActive() && debugExecutionCallback != null)
		{
			DebugPointControl.StepType stepType = DebugPointControl.StepType.RunMode;
			return new DefaultDebugger(this.renderer.getEngine(), debugReferences, breakPointProvider, debugExecutionCallback, stepType);
		}
		return null;
	}

	/// <summary>
	/// -1 maps to "UNKNOWN TYPE" before any masking. Types that reduce to one of the Field cases
	/// return without a flag suffix, so 276 (20 with the 256 flag) gives "Field", not "FieldArray".
	/// Other base types get one suffix, with RangeArray checked first: 390 (6 with both flags)
	/// gives "NumberRangeArray". A base value with no case and no flags gives an empty string.
	/// </summary>
	public static string getValueTypeString(int type)
	{
		if (type == -1)
			return "UNKNOWN TYPE";
		string str = "";
		// The array (256) and range (128) flag bits are masked out and the rest is the base value
		// type, so 0x106 (262) reads as "NumberArray".
		int num = type & ~384;
		if (num == 0)
		{
			if (FormulaEngine2.IsRangeArray(type))
				return "RangeArray";
			if (FormulaEngine2.isArray(type))
				return "Array";
			if (FormulaEngine2.isRange(type))
				return "Range";
			return "No return value";
		}
		switch (num)
		{
			case 6:
				str += "Number";
				break;
			case 7:
				str += "Currency";
				break;
			case 8:
				str += "Boolean";
				break;
			case 11:
				str += "String";
				break;
			case 15:
				str += "Datetime";
				break;
			// Values 1024 and above lie outside the flag bits and are kept by the mask.
			case 1024:
				str += "Object";
				break;
			case 2048:
				str += "Null";
				break;
			case 9:
				str += "Date";
				break;
			case 10:
				str += "Time";
				break;
			case 14:
				str += "Binary";
				break;
			case 20:
				return "Field";
			case 26:
				return "Number Field";
			case 27:
				return "Currency Field";
			case 28:
				return "Boolean Field";
			case 29:
				return "Date Field";
			case 30:
				return "Time Field";
			case 31:
				return "String Field";
			case 35:
				return "Datetime Field";
			case 1044:
				return "Object Field";
		}
		if (FormulaEngine2.IsRangeArray(type))
			str += "RangeArray";
		else if (FormulaEngine2.isArray(type))
			str += "Array";
		else if (FormulaEngine2.isRange(type))
			str += "Range";
		return str;
	}

	/// <summary>
	/// Requires both the 128 and 256 bits. -1 is rejected first because all its bits are set:
	/// without the check, -1 &amp; 384 equals 384 and would read as a range array. isArray and
	/// isRange guard -1 the same way.
	/// </summary>
	public static bool IsRangeArray(int i)
	{
		if (i == -1)
			return false;
		return (i & 384) == 384;
	}

	public static bool isArray(int type)
	{
		if (type == -1)
			return false;
		return (type & 256) > 0;
	}

	public static bool isRange(int type)
	{
		if (type == -1)
			return false;
		return (type & 128) > 0;
	}

	public static string GetEvaluateTimeName(int i)
	{
		switch (i)
		{
			case 0:
				return "before reading records";
			case 1:
				return "while reading records";
			case 2:
				return "while printing records";
			default:
				return "unknown evaluate time " + i;
		}
	}

	/// <summary>
	/// The first candidate has no suffix; after that " #1", " #2" and so on are appended until
	/// Fields reports the name free for kind 11. If the plain name and " #1" are taken, the result
	/// carries " #2".
	/// </summary>
	private string GenerateUniqueSummaryName(int i, Fields f, string str1, string str2, string str3)
	{
		int num = 0;
		string str4;
		do
		{
			str4 = SummaryField.generateName(str1, str3, i, str2) + (num != 0 ? " #" + num : "");
			++num;
		}
		while (f.checkIfNameExists(11, str4));
		return str4;
	}

	/// <summary>
	/// Returns every group whose field equals the given one, whatever its print section; a null
	/// field gives an empty list.
	/// </summary>
	private java.util.List FindGroupsByField(ReportBase t, Field f)
	{
		java.util.ArrayList alCache = new java.util.ArrayList();
		if (f == null)
			return alCache;
		for (int index = 0; index < t.getGroupCount(); ++index)
		{
			Group group = t.getGroup(index);
			if (group != null && group.getField() != null && group.getField().equals(f))
				((java.util.List) alCache).add(group);
		}
		return alCache;
	}

	/// <summary>
	/// A null group name means no group and returns null. An unknown field name raises fgd. Exact
	/// matching uses both the field and the print section. If that fails, section -1 accepts a
	/// single group on that field, raises ffe when several exist and fge when none do. Any other
	/// section raises fff, naming the field and the section found through GetSectionName.
	/// </summary>
	private Group ResolveGroup(SourceSpan t, string str, int i)
	{
		Group group = null;
		if (str != null)
		{
			Field f = this.renderer.FindField(true, str);
			if (f == null)
				throw FormulaException.create(ReportErrorCode.fgd, t, new object[0]);
			group = this.FindGroup(this.renderer, f, i);
			if (group == null)
			{
				java.util.List alCache = this.FindGroupsByField(this.renderer, f);
				if (alCache.size() == 1 && i == -1)
					group = (Group) alCache.get(0);
				else if (alCache.size() > 1 && i == -1)
					throw FormulaException.create(ReportErrorCode.ffe, t, new object[1]
					{
						f.getName()
					});
				else if (i != -1)
				{
					string str1 = this.GetSectionName(i);
					throw FormulaException.create(ReportErrorCode.fff, t, new object[2]
					{
						f.getName(),
						str1
					});
				}
				else
					throw FormulaException.create(ReportErrorCode.fge, t, new object[1]
					{
						f.getName()
					});
			}
		}
		return group;
	}

	/// <summary>
	/// Searches every section's elements, comparing each one to the given element with equals.
	/// </summary>
	private bool ContainsElement(java.util.ArrayList al, Element e)
	{
		for (java.util.Iterator iterator = al.iterator(); iterator.hasNext(); )
		{
			Section section = (Section) iterator.next();
			Element[] elements = section.getElements();
			int length = elements.Length;
			for (int index = 0; index < length; ++index)
			{
				Element element = elements[index];
				if (java.lang.Object.instancehelper_equals(e, element))
					return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A group matches only when its field equals the given one and its print section equals i
	/// exactly, so -1 matches only groups whose section is -1.
	/// </summary>
	private Group FindGroup(ReportBase t, Field f, int i)
	{
		if (f == null)
			return null;
		for (int index = 0; index < t.getGroupCount(); ++index)
		{
			Group group = t.getGroup(index);
			if (group != null && group.getField() != null && group.getField().equals(f) && group.getSectionWillBePrinted() == i)
				return group;
		}
		return null;
	}

	private void AddInternalSummaryField(SummaryField sf)
	{
		if (this.summaryFields.contains(sf))
			return;
		this.summaryFields.add(sf);
	}

	/// <summary>
	/// Evaluates in a fresh context with no field or object. A non-number result, a null evaluable
	/// or any exception gives 0, and a fractional number is cut down by intValue, so 2.7 becomes 2.
	/// </summary>
	private int EvaluateNth(Evaluable e)
	{
		if (e == null)
			return 0;
		try
		{
			object local = e.Evaluate(new FormulaReportData(this, this.renderer, this.builtins, this.GetParserContext(), null, null));
			if (local is java.lang.Number)
				return ((java.lang.Number) local).intValue();
		}
		catch (java.lang.Exception)
		{
		}
		return 0;
	}

	/// <summary>
	/// Reverse lookup in the identifier symbol map: the first key whose integer value equals i, or
	/// "Unknown" when none does.
	/// </summary>
	private string GetSectionName(int i)
	{
		java.util.Iterator iterator = SignaturesAndMapping.IdentifierSymbols.entrySet().iterator();
		while (iterator.hasNext())
		{
			java.util.Map.Entry obj = (java.util.Map.Entry) iterator.next();
			if (((java.lang.Integer) obj.getValue()).intValue() == i)
				return (string) obj.getKey();
		}
		return "Unknown";
	}

	/// <summary>
	/// A kind below 1 or a null string gives null. Kind 14 keeps the string whole; any other kind
	/// drops its first character, so "Xname" becomes "name".
	/// </summary>
	private string StripPrefix(string str, int i)
	{
		if (i < 1 || str == null)
			return null;
		return i == 14 ? str : str.Substring(1);
	}

	/// <summary>
	/// Returns the MethodProvider that is configured in the config.
	/// </summary>
	/// <returns>the MethodProvider that is configured in the config</returns>
	public static ConfigBasedMethodProvider CreateDefaultMethodProvider() => (ConfigBasedMethodProvider) FormulaEngine2.methodProviderConfig.get();

	protected internal virtual IFormulaRuntimeContext CreateEvaluationContext() => new FormulaReportData(this, this.renderer, this.builtins, this.GetParserContext(), null, null);

	public virtual FormulaNodeBuilder GetParserContext()
	{
		if (this.parserContext == null)
			this.parserContext = new FormulaNodeBuilder(this);
		return this.parserContext;
	}

	/// <summary>
	/// The summarised field's name and reference name come either from a Field value or from a raw
	/// string whose prefix is stripped by field kind. A failure to resolve the group is held back
	/// and rethrown only if a new summary field has to be created, so an existing match is still
	/// returned. A resolved group also overwrites the node's ordinal with the group's print
	/// section. The generated name uses the literal Nth, while the evaluated nth feeds the
	/// existence check and setSummaryNth.
	/// </summary>
	public virtual SummaryField CreateSummaryField(FieldNode t, SourceSpan u)
	{
		string str1;
		string str2;
		if (t.GetValue() is Field)
		{
			str1 = ((Field) t.GetValue()).getName();
			str2 = ((Field) t.GetValue()).getRefName();
		}
		else
		{
			str1 = this.StripPrefix((string) t.GetValue(), ReportRendererBase.GetFieldKind((string) t.GetValue()));
			str2 = (string) t.GetValue();
		}
		Fields fields = this.renderer.getFields();
		string ws = t.GetName();
		string group = t.getGroup();
		string str3 = this.StripPrefix(ws, ReportRendererBase.GetFieldKind(ws));
		string str4 = this.StripPrefix(group, ReportRendererBase.GetFieldKind(group));
		int number = t.GetNth();
		int nth = this.EvaluateNth(t.GetNthEvaluable());
		int printSection = t.GetOrdinal();
		string str5 = this.GenerateUniqueSummaryName(t.GetNth(), fields, str2, str3, str4);
		ReportException reportException = null;
		Group group1 = null;
		try
		{
			group1 = this.ResolveGroup(u, group, printSection);
		}
		catch (ReportException ex)
		{
			reportException = ex;
		}
		if (group1 != null)
		{
			t.SetOrdinal(group1.getSectionWillBePrinted());
			printSection = group1.getSectionWillBePrinted();
		}
		// An existing summary field with the same parameters is reused, so the same summary used
		// twice yields one field.
		SummaryField summaryField = fields.sumFieldExists(t.GetNth(), str1, str3, str4, nth, printSection);
		if (summaryField == null)
		{
			Field field = this.renderer.FindField(true, str2);
			if (field == null)
				throw FormulaException.create(ReportErrorCode.fgd, u, new object[0]);
			Field f = null;
			if (ws != null)
			{
				f = this.renderer.FindField(true, ws);
				if (f == null)
					throw FormulaException.create(ReportErrorCode.fgd, u, new object[0]);
			}
			if (reportException != null)
				throw reportException;
			summaryField = fields.addSummaryField(field, number, str5);
			summaryField.setSummaryNth(nth);
			if (f != null)
				summaryField.setField2nd(f);
			if (group1 != null)
				summaryField.setGroup(group1);
			ReportHelpers.SetSummaryVisible(summaryField, true);
		}
		// Internal fields are also listed in summaryFields, once each.
		if (summaryField.isInternalField())
			this.AddInternalSummaryField(summaryField);
		return summaryField;
	}

	/// <summary>
	/// Only a ConstantNode that evaluates to a string is recorded; the key set is created on first
	/// use. A ReportException during evaluation only logs a warning when warnings are enabled.
	/// </summary>
	public virtual void SetFormulaTree(Evaluable e)
	{
		if (e == null || !(e is ConstantNode))
			return;
		try
		{
			object obj = ((ConstantNode) e).Evaluate(this.CreateEvaluationContext());
			if (obj == null || !(obj is string))
				return;
			if (this.translationKeys == null)
				this.translationKeys = new java.util.HashSet();
			this.translationKeys.add((string) obj);
		}
		catch (ReportException)
		{
			if (BaseUtils.isWarning())
				BaseUtils.warning("Could not index translation key '" + e + "'");
		}
	}

	/// <summary>
	/// Synchronized so concurrent callers all receive the same lazily built context instance.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public virtual IFormulaRuntimeContext GetRuntimeContext()
	{
		if (this.runtimeContext == null)
			this.runtimeContext = new FormulaReportData(this, this.renderer, this.builtins, this.GetParserContext(), null, null);
		return this.runtimeContext;
	}

	/// <summary>
	/// true selects the basic-syntax parser (created with 1002) and false the default one (1001);
	/// each is built once and cached.
	/// </summary>
	public FormulaParserBase GetParser(bool b)
	{
		if (b)
		{
			if (this.basicSyntaxParser == null)
				this.basicSyntaxParser = FormulaParserBase.CreateParser(1002);
			return this.basicSyntaxParser;
		}
		if (this.defaultSyntaxParser == null)
			this.defaultSyntaxParser = FormulaParserBase.CreateParser(1001);
		return this.defaultSyntaxParser;
	}

	public virtual java.util.Currency GetCurrency() => this.renderer.GetCurrency();

	public virtual java.util.Locale GetFallbackLocale() => this.renderer.currentLocale;

	public virtual java.util.Locale GetLocale() => this.renderer.defaultLocale;

	public virtual FormulaUserFunction GetUserFunction(string str) => (FormulaUserFunction) this.renderer.getFields().getFunction(str);

	/// <summary>
	/// Rejects null or empty input, then requires that the string tokenizes to exactly two tokens
	/// in both syntaxes with the first of type 301. It also rejects names that already resolve as
	/// references or appear in the identifier symbol table. Tokenizer errors are reported as the
	/// same invalid-argument exception.
	/// </summary>
	public virtual void SetLocaleName(string str)
	{
		if (str == null || str.Length == 0)
			throw ExceptionFactory.InvalidArgumentException("null", "name", null);
		try
		{
			java.util.List search1 = FormulaTokenizer.Create(1001).Tokenize(str);
			if (search1.size() != 2 || ((Token) search1.get(0)).getType() != 301)
				throw ExceptionFactory.InvalidArgumentException(str, "name", null);
			java.util.List search2 = FormulaTokenizer.Create(1002).Tokenize(str);
			if (search2.size() != 2 || ((Token) search2.get(0)).getType() != 301)
				throw ExceptionFactory.InvalidArgumentException(str, "name", null);
		}
		catch (FormulaParserException)
		{
			throw ExceptionFactory.InvalidArgumentException(str, "name", null);
		}
		if (this.GetParserContext().ResolveReference(str) != null)
			throw ExceptionFactory.InvalidArgumentException(str, "name", null);
		if (SignaturesAndMapping.getSymbolForIdentifier(str) >= 0)
			throw ExceptionFactory.InvalidArgumentException(str, "name", null);
	}

	/// <summary>
	/// Renames user-function calls from str1 to str2 in every formula-bearing reference holder,
	/// using highlighter spans to find them and comparing names case-insensitively. num2
	/// accumulates the length change so later spans still point at the right text: renaming "f" to
	/// "foo" adds 2, and a span that started at 10 is then read at 12. The formula is written back
	/// only when something changed.
	/// </summary>
	public virtual void RegisterReference(string str1, string str2, ReferencedObject ro)
	{
		foreach (ReferenceHolder referenceHolder in ro.getReferenceHolders())
		{
			if (referenceHolder is IFormulaData)
			{
				IFormulaData ifd = (IFormulaData) referenceHolder;
				java.util.List highlights = Highlighter.getHighlighter(this.renderer.getEngine()).getHighlights(ifd, null);
				string str3 = ifd.getFormula();
				int num1 = str2.Length - str1.Length;
				int num2 = 0;
				int num3 = 0;
				for (java.util.Iterator iterator = highlights.iterator(); iterator.hasNext(); )
				{
					Descriptor descriptor = (Descriptor) iterator.next();
					int start = descriptor.getStart() + num2;
					int end = descriptor.getStart() + descriptor.getLength() + num2;
					if (descriptor.getType() == Descriptor.TYPE.UserFunctionValue && string.Equals(str1, str3.Substring(start, end - start), StringComparison.OrdinalIgnoreCase))
					{
						str3 = str3.Substring(0, start) + str2 + str3.Substring(end);
						num2 += num1;
						num3 = 1;
					}
				}
				if (num3 != 0)
					ifd.setFormula(str3);
			}
		}
	}

	public virtual MethodProvider GetMethodProvider() => this.methodProvider;

	public virtual IFormulaDebugger GetDebugger() => this.CreateDebugger();

	/// <summary>
	/// Same as EvaluateFormula, returning the prepared FormulaHost as an expression.
	/// </summary>
	public virtual IFormulaExpression CreateFormula(IFormulaData ifd, object obj, Field f) => this.EvaluateFormula(ifd, obj, f);

	/// <summary>
	/// Engine is always added. The servlet types are added inside a try that swallows exceptions,
	/// so if adding them throws, the set may hold only Engine.
	/// </summary>
	[Serializable]
	internal sealed class ClassLiteralSet : java.util.HashSet
	{
		internal ClassLiteralSet()
		{
			base.add(ClassLiteral<Engine>.Value);
			try
			{
				base.add(ClassLiteral<javax.servlet.http.HttpSession>.Value);
				base.add(ClassLiteral<javax.servlet.http.HttpServletRequest>.Value);
			}
			catch (Exception)
			{
			}
		}
	}

	/// <summary>
	/// Turns the configured string into a ConfigBasedMethodProvider that is given the shared
	/// reserved-type set.
	/// </summary>
	internal sealed class MethodProviderConfigValue : ConfigValue
	{
		internal MethodProviderConfigValue(ConfigKey ck)
			: base(ck)
		{
		}

		protected internal ConfigBasedMethodProvider CreateProvider(string str) => new ConfigBasedMethodProvider(str, FormulaEngine2.reservedTypes);

		protected internal override object convert(string str) => this.CreateProvider(str);
	}

	/// <summary>
	/// Used by SetMethodProvider: each element must be a FormulaField, and its references are
	/// recomputed.
	/// </summary>
	private sealed class ReferenceResetConsumer : java.util.function.Consumer
	{
		internal ReferenceResetConsumer()
		{
		}

		public void accept(object t)
		{
			((FormulaField) t).setReferences();
		}

		public java.util.function.Consumer andThen(java.util.function.Consumer t)
		{
			return java.util.function.Consumer.__DefaultMethods.andThen(this, t);
		}
	}
}
}
