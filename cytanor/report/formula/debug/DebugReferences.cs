/*
 * Keeps a keyed table of FormulaReference entries for the variables, symbols, fields and
 * special-function fields found in a formula tree, so their current values can be shown and
 * overridden. update marks every entry unused, compiles the formula described by a FormulaContext
 * and hands its tree to CollectReferences. That method walks the tree in several passes and
 * creates or refreshes entries through UpdateNodeReference and UpdateFieldReference, which carry
 * an earlier value over when the value type is unchanged. After each pass, listeners get
 * structureChanged if any entry was new and valueChanged otherwise. The formula engine and the
 * listener map are not serialized; the reference table and the report engine are.
 */
using System;


namespace cytanor.report.formula.debug {
	
	[Serializable]
	public class DebugReferences : global::java.lang.Object, global::java.io.Serializable.__Interface {
		
		#region Constants
		public const string ENGINE_META_KEY = "ReferencesTable";
		#endregion

		#region Private Fields
		/// <summary>
		/// Fetched on first use by GetFormulaEngine; because it is not serialized it is null after
		/// deserialization and is fetched again when next needed.
		/// </summary>
		[NonSerialized]
		private global::cytanor.report.formula.FormulaEngine2 formulaEngine;
		/// <summary>
		/// Listener set held as the keys of a WeakHashMap created by addChangeListener; the values
		/// are placeholders. It is null until the first listener is added and after
		/// deserialization, and NotifyListeners and removeChangeListener both return early in that
		/// case.
		/// </summary>
		[NonSerialized]
		private global::java.util.Map listeners;
		/// <summary>
		/// Maps a string key to its FormulaReference. Variable keys come from BuildKey and field
		/// keys from GetFieldKey. Entries are never removed by update; they are only flagged
		/// unused. The only removal is in RefreshAfterChange.
		/// </summary>
		private global::java.util.Map references;
		private global::cytanor.report.Engine engine;
		#endregion

		#region Static Fields
		/// <summary>
		/// Sentinel compared by identity: ComputeValue returns it for a reference with no assigned
		/// value, which lets callers tell "not set" apart from an assigned null.
		/// </summary>
		internal static object NotSetValue;
		#endregion

		#region Public Properties
		/// <summary>
		/// Public read access to the sentinel, so callers can compare a value with == against it.
		/// </summary>
		public static object REFERENCE_NOT_SET {
			get { return NotSetValue; }
		}
		#endregion

		#region Constructors
		static DebugReferences() {
			NotSetValue = new object();
		}

		public DebugReferences(global::cytanor.report.Engine e) {
			this.references = new global::java.util.HashMap();
			this.engine = e;
		}
		#endregion

		#region Type Definitions
		/// <summary>
		/// One tracked reference. A variable-backed entry reads and writes its VariableNode. Any
		/// other entry keeps its own value field, seeded with a type default and overwritten
		/// through AssignValue or parseValue.
		/// </summary>
		[Serializable]
		public class FormulaReference : global::java.lang.Object, global::java.io.Serializable.__Interface, global::java.lang.Comparable, global::System.IComparable {
			
			#region Private Fields
			private global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE refType;
			/// <summary>
			/// Bit layout, from getValueTypeString and InitFromField: the low 7 bits give the base
			/// type (6 NUMBER … 15 DATETIME), 0x80 marks a range and 0x100 marks an array.
			/// </summary>
			private int valueType;
			private int specialType;
			private string name;
			private object value;
			private global::cytanor.report.formula.ast.IAstNode2 node;
			/// <summary>
			/// True from construction; cleared for every entry by DebugReferences.update and set
			/// again whenever a collection pass meets the entry. It drives sort order and toString.
			/// </summary>
			private bool used;
			/// <summary>
			/// True once a value has been stored or read from a node; while false, ComputeValue
			/// yields the NotSetValue sentinel and getValue yields null.
			/// </summary>
			private bool assigned;
			/// <summary>
			/// Back reference used by parseValue to reach the lazily created formula engine.
			/// </summary>
			internal global::cytanor.report.formula.debug.DebugReferences owner;
			#endregion

			#region Constructors
			public FormulaReference(global::cytanor.report.formula.debug.DebugReferences owner) {
				this.owner = owner;
				this.used = true;
				this.assigned = false;
			}
			#endregion

			#region Internal Methods
			/// <summary>
			/// Static accessors used by the outer class's update methods to read and write this
			/// entry's private state.
			/// </summary>
			internal static int ReadValueType(global::cytanor.report.formula.debug.DebugReferences.FormulaReference reference) {
				return reference.valueType;
			}

			internal static void SetFieldSource(global::cytanor.report.formula.debug.DebugReferences.FormulaReference reference, global::cytanor.report.Field f) {
				reference.InitFromField(f);
			}

			internal static void SetNodeSource(global::cytanor.report.formula.debug.DebugReferences.FormulaReference reference, global::cytanor.report.formula.ast.IAstNode2 node, global::cytanor.report.formula.IFormulaRuntimeContext context) {
				reference.InitFromNode(node, context);
			}

			/// <summary>
			/// Returns its argument unchanged, so the call can be used inside an expression.
			/// </summary>
			internal static bool SetUsed(global::cytanor.report.formula.debug.DebugReferences.FormulaReference reference, bool b) {
				reference.used = b;
				return b;
			}

			internal static object ReadValue(global::cytanor.report.formula.debug.DebugReferences.FormulaReference reference) {
				return reference.value;
			}

			internal static bool ReadAssigned(global::cytanor.report.formula.debug.DebugReferences.FormulaReference reference) {
				return reference.assigned;
			}

			internal static bool ReadUsed(global::cytanor.report.formula.debug.DebugReferences.FormulaReference reference) {
				return reference.used;
			}

			/// <summary>
			/// Marks the entry assigned, then stores the value. For a VariableNode the value goes
			/// straight into the node and the value field is left alone. Otherwise it is kept in
			/// value and, for a variable-type entry given a context, also written into the
			/// context's local variable of the same name, so the running formula sees the override.
			/// </summary>
			internal virtual void AssignValue(object obj, global::cytanor.report.formula.IFormulaRuntimeContext f) {
				this.assigned = true;
				if (this.node is global::cytanor.report.formula.ast.VariableNode)
				{
					this.node.SetNodeValue(obj, null);
				}
				else
				{
					this.value = obj;
					if (f != null && this.getRefType() == global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE.VariableType)
					{
						global::cytanor.report.formula.VariableMap localVariables = f.getLocalVariables();
						if (localVariables != null)
						{
							global::cytanor.report.formula.ast.VariableNode variable = (global::cytanor.report.formula.ast.VariableNode) localVariables.get(this.node.getName());
							if (variable != null)
							{
								variable.SetNodeValue(obj, f);
							}
						}
					}
				}
			}

			/// <summary>
			/// Resolves the current value. A VariableNode is always read live from the node. Any
			/// other entry returns its stored value, or the sentinel when unassigned. The exception
			/// is a variable-type entry given a context while unassigned: it first tries to pull
			/// the value from the context's local variables and marks itself assigned if it finds
			/// one.
			/// </summary>
			internal virtual object ComputeValue(global::cytanor.report.formula.IFormulaRuntimeContext f) {
				if (this.node is global::cytanor.report.formula.ast.VariableNode)
				{
					this.value = this.node.GetNodeValue(f);
				}
				else
				{
					if (f == null || this.getRefType() != global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE.VariableType)
					{
						// No context, or a non-variable entry: nothing can be looked up, so the
						// stored state decides.
						return !this.assigned ? DebugReferences.NotSetValue : this.value;
					}
					if (!this.assigned)
					{
						global::cytanor.report.formula.VariableMap localVariables = f.getLocalVariables();
						if (localVariables == null)
						{
							// assigned is still false on this path, so this returns null rather
							// than the NotSetValue sentinel.
							return !this.assigned ? null : this.value;
						}
						global::cytanor.report.formula.ast.VariableNode variable = (global::cytanor.report.formula.ast.VariableNode) localVariables.get(this.node.getName());
						if (variable != null)
						{
							this.value = variable.GetNodeValue(f);
							this.assigned = true;
						}
					}
				}
				return !this.assigned ? DebugReferences.NotSetValue : this.value;
			}
			#endregion

			#region Instance Methods
			/// <summary>
			/// Orders used entries before unused ones, then by REFERENCE_TYPE ordinal, then by
			/// name. Boolean.compare puts false first, so the negation puts used first. Example: a
			/// used databaseField "b" sorts before an unused variable "a", and among used entries
			/// variable (ordinal 0) sorts before prompt (ordinal 4).
			/// </summary>
			public virtual int compareTo(global::cytanor.report.formula.debug.DebugReferences.FormulaReference o) {
				if (o.used != this.used)
				{
					return -global::java.lang.Boolean.compare(this.used, o.used);
				}
				int i14 = global::java.lang.Integer.compare(this.refType.ordinal(), o.refType.ordinal());
				if (i14 != 0)
				{
					return i14;
				}
				return global::java.lang.String.instancehelper_compareTo(this.name, o.name);
			}

			public virtual int compareTo(object obj) {
				return this.compareTo((global::cytanor.report.formula.debug.DebugReferences.FormulaReference) obj);
			}

			/// <summary>
			/// Explicit .NET IComparable bridge, so .NET sorting uses the same order as the Java
			/// compareTo.
			/// </summary>
			int global::System.IComparable.CompareTo(object obj) {
				return this.compareTo(obj);
			}

			/// <summary>
			/// Returns null instead of the sentinel for an unassigned entry; an assigned entry goes
			/// through ComputeValue(null), which reads a VariableNode live.
			/// </summary>
			public virtual object getValue() {
				return !this.assigned ? null : this.ComputeValue(null);
			}

			public virtual bool isUsed() {
				return this.used;
			}

			public virtual int getSpecialType() {
				return this.specialType;
			}

			public virtual string getValueTypeString() {
				return DebugReferences.getValueTypeString(this.valueType);
			}

			/// <summary>
			/// Consistent with equals: equal entries share name and refType, so they hash alike.
			/// The used flag, which equals also compares, only narrows equality further.
			/// </summary>
			public override int hashCode() {
				return global::java.lang.String.instancehelper_hashCode(this.name) + this.refType.hashCode();
			}

			/// <summary>
			/// Equality follows compareTo, so two entries are equal when used, refType and name
			/// match; valueType and the value itself are ignored.
			/// </summary>
			public override bool equals(object obj) {
				if (!(obj is global::cytanor.report.formula.debug.DebugReferences.FormulaReference))
				{
					return false;
				}
				return this.compareTo((global::cytanor.report.formula.debug.DebugReferences.FormulaReference) obj) == 0;
			}

			public override string toString() {
				// Produces text like: variable "x", used, value = 5.
				return new global::java.lang.StringBuilder().append(this.getRefType()).append(" \"").append(this.getName()).append("\", ").append(!this.isUsed() ? "unused" : "used").append(", value = ").append(this.getValue()).toString();
			}

			/// <summary>
			/// Clears only the assigned flag. The stored value stays, but getValue now returns null
			/// and ComputeValue may reload from local variables on its next call with a context.
			/// </summary>
			public virtual void reset() {
				this.assigned = false;
			}

			/// <summary>
			/// Turns user-typed text into a formula literal for this entry's value type, compiles
			/// and evaluates it with the owner's engine, and assigns the result if the resulting
			/// type matches.
			/// </summary>
			public virtual void parseValue(string value) {
				this.assigned = true;
				// Empty input means "assigned, value null" and skips compilation entirely.
				if (value.Length == 0)
				{
					this.value = null;
					return;
				}
				int i3 = this.getValueType();
				switch (i3) {
				// STRING: unless the text is already quoted, it is wrapped in single quotes with
				// inner quotes doubled. For example, it's becomes 'it''s', and a lone ' fails the
				// length check and becomes ''''.
				case 11:
					if (!global::java.lang.String.instancehelper_startsWith(value, "'") || !global::java.lang.String.instancehelper_endsWith(value, "'") || value.Length < 2)
					{
						value = "'" + value.Replace("'", "''") + "'";
					}
					break;
				// DATE, TIME and DATETIME: the text is trimmed and lower-cased, then wrapped as
				// #…# unless it already starts with #, date or time. For example, " ABC " becomes
				// "#abc#".
				case 9:
				case 10:
				case 15:
					value = global::java.lang.String.instancehelper_toLowerCase(global::java.lang.String.instancehelper_trim(value));
					if (!global::java.lang.String.instancehelper_startsWith(value, "#") && !global::java.lang.String.instancehelper_startsWith(value, "date") && !global::java.lang.String.instancehelper_startsWith(value, "time"))
					{
						value = "#" + value + "#";
					}
					break;
				}
				// The number returned by CountReferences(false) after Prepare is what gets checked
				// against the expected value type below.
				global::cytanor.report.formula.IFormulaExpression d16 = this.owner.GetFormulaEngine().CompileFormula(value, false, 0, null, null);
				d16.Prepare();
				int i18 = d16.CountReferences(false);
				// DATE (9) and DATETIME (15) are accepted in place of each other; any other
				// mismatch is passed to BaseUtils.error with the expected type's name, and nothing
				// is assigned.
				if (i18 != i3 && (i3 != 9 || i18 != 15) && (i3 != 15 || i18 != 9))
				{
					global::cytanor.report.BaseUtils.error("Invalid Valuetype! Cannot use formula '" + value + "' as a " + global::cytanor.report.formula.FormulaEngine2.getValueTypeString(i3));
				}
				else
				{
					this.AssignValue(d16.GetValue(), null);
				}
			}

			/// <summary>
			/// No context is passed, so a variable-type entry without a VariableNode only updates
			/// its stored value and is not mirrored into local variables.
			/// </summary>
			public virtual void setValue(object value) {
				this.AssignValue(value, null);
			}

			public virtual string getName() {
				return this.name;
			}

			public virtual int getValueType() {
				return this.valueType;
			}

			public virtual global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE getRefType() {
				return this.refType;
			}
			#endregion

			#region Private Methods
			/// <summary>
			/// Every node-backed entry becomes VariableType, whether the node is a variable or a
			/// symbol. ComputeValue then seeds value and assigned from the node or the context.
			/// </summary>
			private void InitFromNode(global::cytanor.report.formula.ast.IAstNode2 e, global::cytanor.report.formula.IFormulaRuntimeContext f) {
				this.refType = global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE.VariableType;
				this.valueType = e.getValueType(f);
				this.name = e.getName();
				this.node = e;
				this.ComputeValue(f);
			}

			/// <summary>
			/// Switches on this entry's valueType, not on its argument, and masks off the range and
			/// array bits. NUMBER and CURRENCY get a zero FormulaNumber (flag false for NUMBER,
			/// true for CURRENCY), BOOLEAN gets TRUE, STRING "", BINARY an empty array and DATETIME
			/// a Timestamp at epoch 0. DATE and TIME get the current time. Unknown types get null.
			/// </summary>
			private object CreateDefaultValue(int i) {
				switch (this.valueType & 0x7F) {
				case 6:
					return global::cytanor.report.formula.number.FormulaNumber.FromDouble(0.0, false);
				case 7:
					return global::cytanor.report.formula.number.FormulaNumber.FromDouble(0.0, true);
				case 8:
					return global::java.lang.Boolean.TRUE;
				case 9:
					return new global::java.util.Date();
				case 10:
					return new global::java.sql.Date(new global::java.util.Date().getTime());
				case 11:
					return "";
				case 14:
					return new byte[0];
				case 15:
					return new global::java.sql.Timestamp(0L);
				default:
					return null;
				}
			}

			/// <summary>
			/// Field type codes 10–17 map to a REFERENCE_TYPE, and only code 10 also records the
			/// special-field sub-type. A code outside the switch leaves refType as it was.
			/// </summary>
			private void InitFromField(global::cytanor.report.Field f) {
				switch(f.getType()) {
				case 14:
					this.refType = global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE.DatabaseFieldType;
					break;
				case 13:
					this.refType = global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE.FormulaType;
					break;
				case 12:
					this.refType = global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE.GroupType;
					break;
				case 16:
					this.refType = global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE.PromptType;
					break;
				case 11:
					this.refType = global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE.SummaryType;
					break;
				case 17:
					this.refType = global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE.SqlFieldType;
					break;
				case 10:
					this.refType = global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE.SpecialType;
					this.specialType = ((global::cytanor.report.SpecialField) f).getSpecialType();
					break;
				}
				this.valueType = f.getValueType();
				this.name = f.getName();
				// A field-backed entry starts unassigned even though value receives a default
				// below, so ComputeValue reports the sentinel until something is assigned.
				this.assigned = false;
				// 384 is 0x180, both the range and array bits: the default is a one-element array
				// holding a range. For example, 0x186 yields an array containing FormulaRange(0,
				// 0) of NUMBER zeros.
				if((this.valueType & 384) == 384)
				{
					this.value = new object[] { new FormulaRange(this.CreateDefaultValue(this.valueType), this.CreateDefaultValue(this.valueType)) };
					return;
				}
				// Range only: a FormulaRange whose two ends are separately created defaults.
				if((this.valueType & 128) != 0)
				{
					this.value = new FormulaRange(this.CreateDefaultValue(this.valueType), this.CreateDefaultValue(this.valueType));
					return;
				}
				// Array only: a one-element array holding a single default.
				if((this.valueType & 256) != 0)
				{
					this.value = new object[] { this.CreateDefaultValue(this.valueType) };
					return;
				}
				this.value = this.CreateDefaultValue(this.valueType);
			}
			#endregion

		}

		/// <summary>
		/// Callbacks from NotifyListeners. structureChanged follows a pass that created at least
		/// one new entry, and valueChanged follows a pass that only refreshed existing ones.
		/// </summary>
		public interface ReferencesChangeListener {
			void valueChanged();
			void structureChanged();
		}

		/// <summary>
		/// Enum of reference kinds. The ordinal order is the secondary sort key in compareTo, and
		/// the lowercase names are embedded in the map keys.
		/// </summary>
		[Serializable]
		public sealed class REFERENCE_TYPE : global::java.lang.Enum {

			#region Private Fields
			private static global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE[] allValues;
			#endregion

			#region Public Fields
			internal static global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE VariableType;
			internal static global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE DatabaseFieldType;
			internal static global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE FormulaType;
			internal static global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE GroupType;
			internal static global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE PromptType;
			internal static global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE SummaryType;
			internal static global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE SqlFieldType;
			internal static global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE SpecialType;
			#endregion

			#region Constructors
			private REFERENCE_TYPE(string str, int i) : base(str, i) {
			}
			#endregion

			#region Instance Methods
			/// <summary>
			/// Returns a copy, so callers cannot reorder or replace the shared constant array.
			/// </summary>
			public static global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE[] values() {
				return ((global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE[]) DebugReferences.REFERENCE_TYPE.allValues.Clone());
			}

			/// <summary>
			/// Looks up a constant by its lowercase name, for example "prompt".
			/// </summary>
			public static global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE valueOf(string name) {
				return ((global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE) global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE>.Value, name));
			}
			#endregion

			#region Enum Constants
			static REFERENCE_TYPE() {
				DebugReferences.REFERENCE_TYPE.VariableType = new global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE("variable", 0);
				DebugReferences.REFERENCE_TYPE.DatabaseFieldType = new global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE("databaseField", 1);
				DebugReferences.REFERENCE_TYPE.FormulaType = new global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE("formula", 2);
				DebugReferences.REFERENCE_TYPE.GroupType = new global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE("group", 3);
				DebugReferences.REFERENCE_TYPE.PromptType = new global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE("prompt", 4);
				DebugReferences.REFERENCE_TYPE.SummaryType = new global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE("summary", 5);
				DebugReferences.REFERENCE_TYPE.SqlFieldType = new global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE("sqlField", 6);
				DebugReferences.REFERENCE_TYPE.SpecialType = new global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE("special", 7);
				DebugReferences.REFERENCE_TYPE.allValues = new global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE[] {
					global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE.VariableType,
					global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE.DatabaseFieldType,
					global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE.FormulaType,
					global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE.GroupType,
					global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE.PromptType,
					global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE.SummaryType,
					global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE.SqlFieldType,
					global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE.SpecialType};
			}

			/// <summary>
			/// Lowercase aliases that return the same instances as the internal fields.
			/// </summary>
			public static global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE variable {
				get { return DebugReferences.REFERENCE_TYPE.VariableType; }
			}

			public static global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE databaseField {
				get { return DebugReferences.REFERENCE_TYPE.DatabaseFieldType; }
			}

			public static global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE formula {
				get { return DebugReferences.REFERENCE_TYPE.FormulaType; }
			}

			public static global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE group {
				get { return DebugReferences.REFERENCE_TYPE.GroupType; }
			}

			public static global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE prompt {
				get { return DebugReferences.REFERENCE_TYPE.PromptType; }
			}

			public static global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE summary {
				get { return DebugReferences.REFERENCE_TYPE.SummaryType; }
			}

			public static global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE sqlField {
				get { return DebugReferences.REFERENCE_TYPE.SqlFieldType; }
			}

			public static global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE special {
				get { return DebugReferences.REFERENCE_TYPE.SpecialType; }
			}

			#endregion

		}
		#endregion

		#region Instance Methods
		/// <summary>
		/// Maps a function's code to a special field of the report's field set. Unmatched codes
		/// return null, so ordinary functions produce no reference, and a ReportException from the
		/// lookup is also turned into null.
		/// </summary>
		private global::cytanor.report.Field GetSpecialField(global::cytanor.report.formula.ast.FormulaFunctions function) {
			int code = function.GetFunctionCode();
			try {
				switch (code) {
				case 1228:
					return this.engine.getFields().getSpecialField(6);
				case 1235:
					return this.engine.getFields().getSpecialField(18);
				case 1227:
					return this.engine.getFields().getSpecialField(17);
				case 1225:
					return this.engine.getFields().getSpecialField(7);
				case 1229:
					return this.engine.getFields().getSpecialField(8);
				case 1226:
					return this.engine.getFields().getSpecialField(9);
				case 1244:
					return this.engine.getFields().getSpecialField(4);
				case 1245:
					return this.engine.getFields().getSpecialField(5);
				case 1231:
					return this.engine.getFields().getSpecialField(13);
				case 1242:
					return this.engine.getFields().getSpecialField(2);
				case 1243:
					return this.engine.getFields().getSpecialField(3);
				case 1240:
					return this.engine.getFields().getSpecialField(0);
				case 1241:
					return this.engine.getFields().getSpecialField(1);
				case 1230:
					return this.engine.getFields().getSpecialField(12);
				case 1249:
					return this.engine.getFields().getSpecialField(15);
				case 1247:
					return this.engine.getFields().getSpecialField(11);
				case 1250:
					return this.engine.getFields().getSpecialField(16);
				case 1248:
					return this.engine.getFields().getSpecialField(14);
				case 1246:
					return this.engine.getFields().getSpecialField(10);
				default:
					return null;
				}
			}
			catch (global::cytanor.report.ReportException) {
				return null;
			}
		}

		/// <summary>
		/// Builds a variable key. A local name (b true) is qualified by the formula name so equally
		/// named locals in different formulas stay apart: local x in formula F gives
		/// variable_##_F_##_x, while a non-local x gives variable_##_x.
		/// </summary>
		private string BuildKey(
			global::cytanor.report.formula.ast.IAstNode2 c,
			bool b,
			string str) {
				if(b)
				{
					return new global::java.lang.StringBuilder().append(global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE.VariableType).append("_##_").append(str).append("_##_").append(c.getName()).toString();
				}
				return new global::java.lang.StringBuilder().append(global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE.VariableType).append("_##_").append(c.getName()).toString();
		}

		/// <summary>
		/// Creates or refreshes the entry for a node and returns true only when it was newly
		/// created, which the callers OR together to pick the listener callback.
		/// </summary>
		private bool UpdateNodeReference(
			global::cytanor.report.formula.ast.IAstNode2 c,
			bool b,
			string str,
			global::cytanor.report.formula.IFormulaRuntimeContext d) {
				string key = this.BuildKey(c, b, str);
				global::cytanor.report.formula.debug.DebugReferences.FormulaReference reference = (global::cytanor.report.formula.debug.DebugReferences.FormulaReference) this.references.get(key);
				bool isNew = reference == null;
				if (reference != null)
				{
					// The old value is captured before re-initialising. wasAssigned is read after
					// ComputeValue because that call may itself mark the entry assigned by loading
					// a local variable.
					object oldValue = reference.ComputeValue(d);
					bool wasAssigned = global::cytanor.report.formula.debug.DebugReferences.FormulaReference.ReadAssigned(reference);
					int oldType = reference.getValueType();
					global::cytanor.report.formula.debug.DebugReferences.FormulaReference.SetNodeSource(reference, c, d);
					// An earlier assigned value is put back only when the re-initialised entry has
					// the same value type; a type change drops it, since the old value would no
					// longer fit.
					if (global::cytanor.report.formula.debug.DebugReferences.FormulaReference.ReadValueType(reference) == oldType && wasAssigned)
					{
						reference.AssignValue(oldValue, d);
					}
				}
				else
				{
					reference = new global::cytanor.report.formula.debug.DebugReferences.FormulaReference(this);
					global::cytanor.report.formula.debug.DebugReferences.FormulaReference.SetNodeSource(reference, c, d);
					// New local non-symbol nodes are evaluated once against the context. A
					// ReportException there is only logged in debug mode and the entry is still
					// stored.
					if (b && !(c is global::cytanor.report.formula.SymbolNode))
					{
						try
						{
							c.Evaluate2(d);
						}
						catch (global::cytanor.report.ReportException ex)
						{
							if (global::cytanor.report.BaseUtils.isDebug())
							{
								global::cytanor.report.BaseUtils.debug(ex);
							}
						}
					}
				}
				global::cytanor.report.formula.debug.DebugReferences.FormulaReference.SetUsed(reference, true);
				this.references.put(key, reference);
				return isNew;
		}

		/// <summary>
		/// Walks the tree in up to four passes: all AST nodes, then symbols (only with no context
		/// or a cached one), then field nodes, then functions that map to special fields. set7
		/// holds the nodes and Field objects already handled in this call, so each is processed
		/// once. A null tree returns before listeners are notified.
		/// </summary>
		protected internal virtual void CollectReferences(
			global::cytanor.report.formula.IFormulaRuntimeContext f,
			string str,
			Evaluable e) {
				global::java.util.HashSet set7 = new global::java.util.HashSet();
				if (e == null)
				{
					return;
				}
				bool changed = false;
				global::cytanor.report.formula.NodeIterator nodes = new global::cytanor.report.formula.NodeIterator(e, global::ikvm.@internal.ClassLiteral<global::cytanor.report.formula.ast.IAstNode2>.Value);
				while (nodes.hasNext())
				{
					global::cytanor.report.formula.ast.IAstNode2 node = (global::cytanor.report.formula.ast.IAstNode2) nodes.NextNode();
					if (set7.contains(node))
					{
						continue;
					}
					// Scope-0 variables and symbol nodes are keyed per formula; all other nodes
					// use the shared variable key.
					bool local = (node is global::cytanor.report.formula.ast.VariableNode && ((global::cytanor.report.formula.ast.VariableNode) node).getScope() == 0) || node is global::cytanor.report.formula.SymbolNode;
					changed |= this.UpdateNodeReference(node, local, str, f);
					set7.add(node);
				}
				if (f == null || f.IsCached())
				{
					global::cytanor.report.formula.NodeIterator symbols = new global::cytanor.report.formula.NodeIterator(e, global::ikvm.@internal.ClassLiteral<global::cytanor.report.formula.SymbolNode>.Value);
					while (symbols.hasNext())
					{
						global::cytanor.report.formula.SymbolNode symbol = (global::cytanor.report.formula.SymbolNode) symbols.NextNode();
						if (set7.contains(symbol))
						{
							continue;
						}
						changed |= this.UpdateNodeReference(symbol, true, str, f);
						set7.add(symbol);
					}
				}
				global::cytanor.report.formula.NodeIterator fields = new global::cytanor.report.formula.NodeIterator(e, global::ikvm.@internal.ClassLiteral<global::cytanor.report.formula.ast.FieldNode>.Value);
				while (fields.hasNext())
				{
					global::cytanor.report.formula.ast.FieldNode fieldNode = (global::cytanor.report.formula.ast.FieldNode) fields.NextNode();
					// If the node's value is not yet a Field, getValueType(f) is called first, and
					// the cast below expects that call to have resolved it.
					if (!(fieldNode.GetValue() is global::cytanor.report.Field))
					{
						fieldNode.getValueType(f);
					}
					global::cytanor.report.Field f27 = (global::cytanor.report.Field) fieldNode.GetValue();
					if (set7.contains(f27))
					{
						continue;
					}
					string str29 = this.GetFieldKey(f27);
					changed |= this.UpdateFieldReference(set7, f27, str29);
				}
				global::cytanor.report.formula.NodeIterator functions = new global::cytanor.report.formula.NodeIterator(e, global::ikvm.@internal.ClassLiteral<global::cytanor.report.formula.ast.FormulaFunctions>.Value);
				while (functions.hasNext())
				{
					global::cytanor.report.formula.ast.FormulaFunctions p46 = (global::cytanor.report.formula.ast.FormulaFunctions) functions.NextNode();
					// GetSpecialField returns null for functions that are not special-field
					// accessors, so those are skipped.
					global::cytanor.report.Field r47 = this.GetSpecialField(p46);
					if (r47 != null)
					{
						if (set7.contains(r47))
						{
							continue;
						}
						string s50 = this.GetFieldKey(r47);
						changed |= this.UpdateFieldReference(set7, r47, s50);
					}
				}
				this.NotifyListeners(changed);
		}

		/// <summary>
		/// Field counterpart of UpdateNodeReference: it reuses or creates the entry under the given
		/// key, marks it used, records the Field in the pass's set and returns true only for a new
		/// entry.
		/// </summary>
		private bool UpdateFieldReference(
			global::java.util.Set set,
			global::cytanor.report.Field f,
			string str) {
				global::cytanor.report.formula.debug.DebugReferences.FormulaReference reference = (global::cytanor.report.formula.debug.DebugReferences.FormulaReference) this.references.get(str);
				bool isNew = reference == null;
				if (reference != null)
				{
					object oldValue = reference.ComputeValue(null);
					int oldType = reference.getValueType();
					global::cytanor.report.formula.debug.DebugReferences.FormulaReference.SetFieldSource(reference, f);
					// The old value carries over only if the type is unchanged, it is not the
					// fresh default object (compared by reference) and it is not the sentinel.
					// ComputeValue(null) returns the sentinel for an unassigned field entry, so
					// only assigned values survive.
					if (global::cytanor.report.formula.debug.DebugReferences.FormulaReference.ReadValueType(reference) == oldType && oldValue != global::cytanor.report.formula.debug.DebugReferences.FormulaReference.ReadValue(reference) && oldValue != NotSetValue)
					{
						reference.AssignValue(oldValue, null);
					}
				}
				else
				{
					reference = new global::cytanor.report.formula.debug.DebugReferences.FormulaReference(this);
					global::cytanor.report.formula.debug.DebugReferences.FormulaReference.SetFieldSource(reference, f);
				}
				global::cytanor.report.formula.debug.DebugReferences.FormulaReference.SetUsed(reference, true);
				this.references.put(str, reference);
				set.add(f);
				return isNew;
		}

		/// <summary>
		/// Each registered listener gets exactly one callback per call: structureChanged when b is
		/// true, valueChanged otherwise.
		/// </summary>
		private void NotifyListeners(bool b) {
			if(this.listeners == null)
			{
				return;
			}
			global::java.util.Iterator iterator = this.listeners.keySet().iterator();
			while (iterator.hasNext())
			{
				global::cytanor.report.formula.debug.DebugReferences.ReferencesChangeListener r3 = (global::cytanor.report.formula.debug.DebugReferences.ReferencesChangeListener) iterator.next();
				if(b)
				{
					r3.structureChanged();
				}
				else
				{
					r3.valueChanged();
				}
			}
		}

		private global::cytanor.report.formula.FormulaEngine2 GetFormulaEngine() {
			if (this.formulaEngine == null)
			{
				this.formulaEngine = global::cytanor.report.ReportBase.GetFormulaEvaluatorFor(this.engine);
			}
			return this.formulaEngine;
		}

		/// <summary>
		/// Field key = REFERENCE_TYPE name + "_##_" + field name, for example prompt_##_P. Any type
		/// code not listed, including 14, falls back to databaseField, which matches
		/// InitFromField's mapping for 14.
		/// </summary>
		private string GetFieldKey(global::cytanor.report.Field f) {
			global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE type;
			switch (f.getType()) {
			case 13:
				type = global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE.FormulaType;
				break;
			case 12:
				type = global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE.GroupType;
				break;
			case 16:
				type = global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE.PromptType;
				break;
			case 11:
				type = global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE.SummaryType;
				break;
			case 17:
				type = global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE.SqlFieldType;
				break;
			case 10:
				type = global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE.SpecialType;
				break;
			default:
				type = global::cytanor.report.formula.debug.DebugReferences.REFERENCE_TYPE.DatabaseFieldType;
				break;
			}
			return new global::java.lang.StringBuilder().append(type.name()).append("_##_").append(f.getName()).toString();
		}

		/// <summary>
		/// Flags every entry unused before anything else, so entries not met again while collecting
		/// stay in the table but sort last and are left out of toString. A null formula stops after
		/// that step with no listener call. A ReportException while compiling or collecting is
		/// swallowed, leaving the entries unused.
		/// </summary>
		public virtual void update(FormulaContext formula) {
			global::java.util.Iterator iterator = this.references.values().iterator();
			while (iterator.hasNext())
			{
				global::cytanor.report.formula.debug.DebugReferences.FormulaReference reference = (global::cytanor.report.formula.debug.DebugReferences.FormulaReference) iterator.next();
				global::cytanor.report.formula.debug.DebugReferences.FormulaReference.SetUsed(reference, false);
			}
			if (formula == null)
			{
				return;
			}
			try
			{
				global::cytanor.report.formula.FormulaEngine compiled = this.GetFormulaEngine().CreateFormula(formula.getFormula(), formula.isBasic(), formula.getFormulaType(), formula.getNullType(), formula.getDefaultAttribute(), formula.getCurrentField());
				compiled.SetOptimizable(true);
				compiled.SetFormulaData(formula.getSource());
				// For an optimized source, the stored tree is cleared and the compiled formula is
				// prepared and its references counted before its tree is read below.
				if (formula.getSource().isOptimized())
				{
					formula.getSource().setFormulaTree(null);
					compiled.Prepare();
					compiled.CountReferences(false);
				}
				// The compiled formula also serves as the runtime context; the formula name
				// qualifies local variable keys.
				this.CollectReferences(compiled, formula.getName(), compiled.getFormulaTree());
			}
			catch (global::cytanor.report.ReportException)
			{
			}
		}

		/// <summary>
		/// Listeners are weak keys, so the map alone does not keep a listener alive; adding the
		/// same listener again keeps a single entry.
		/// </summary>
		public virtual void addChangeListener(global::cytanor.report.formula.debug.DebugReferences.ReferencesChangeListener listener) {
			if (this.listeners == null)
			{
				this.listeners = new global::java.util.WeakHashMap();
			}
			this.listeners.put(listener, new object());
		}

		public virtual void removeChangeListener(global::cytanor.report.formula.debug.DebugReferences.ReferencesChangeListener listener) {
			if (this.listeners == null)
			{
				return;
			}
			this.listeners.remove(listener);
		}

		/// <summary>
		/// Re-collects references after a change: update (with the context's user function, or
		/// null) marks entries unused and collects them, then both trees are collected against the
		/// live context. Every declared variable's local key is removed and rebuilt, so it counts
		/// as new and does not inherit an earlier override. Listeners can therefore be called
		/// several times in one refresh.
		/// </summary>
		internal virtual void RefreshAfterChange(
			global::cytanor.report.formula.ast.VariableDeclarations declarations,
			string str,
			global::cytanor.report.formula.IFormulaRuntimeContext c) {
				global::cytanor.report.formula.userfunctions.UserFunction userFunction = c.GetUserFunction();
				this.update(userFunction == null ? null : new FormulaContext(userFunction));
				try
				{
					this.CollectReferences(c, str, ((global::cytanor.report.formula.FormulaEngine) c).getFormulaTree());
					if (userFunction != null)
					{
						this.CollectReferences(c, str, userFunction.getFormulaTree());
					}
				}
				catch (global::cytanor.report.ReportException ex)
				{
					if (global::cytanor.report.BaseUtils.isDebug())
					{
						global::cytanor.report.BaseUtils.debug(ex);
					}
				}
				bool changed = false;
				global::java.util.Iterator iterator = declarations.GetDeclarations().iterator();
				while (iterator.hasNext())
				{
					global::cytanor.report.formula.ast.VariableDeclarations.DeclarationEntry entry = (global::cytanor.report.formula.ast.VariableDeclarations.DeclarationEntry) iterator.next();
					this.references.remove(this.BuildKey(entry.GetIdentifier(), true, str));
					changed |= this.UpdateNodeReference(entry.GetIdentifier(), true, str, c);
				}
				this.NotifyListeners(changed);
		}

		/// <summary>
		/// Returns a sorted copy, so callers can hold or change the list without touching the
		/// table. The order is used entries first, then by type, then by name.
		/// </summary>
		public virtual global::java.util.List getReferences() {
			global::java.util.ArrayList list = new global::java.util.ArrayList(this.references.values());
			global::java.util.Collections.sort(list);
			return list;
		}

		/// <summary>
		/// Rebuilds the key the same way the collection passes do for the given node kind.
		/// Unsupported nodes, non-special functions and nodes not yet collected give null.
		/// </summary>
		public virtual global::cytanor.report.formula.debug.DebugReferences.FormulaReference getReferenceFor(Evaluable node, string formulaName) {
			if (node is global::cytanor.report.formula.SymbolNode)
			{
				return (global::cytanor.report.formula.debug.DebugReferences.FormulaReference) this.references.get(this.BuildKey((global::cytanor.report.formula.ast.IAstNode2) node, true, formulaName));
			}
			if (node is global::cytanor.report.formula.ast.VariableNode)
			{
				global::cytanor.report.formula.ast.VariableNode variable = (global::cytanor.report.formula.ast.VariableNode) node;
				return (global::cytanor.report.formula.debug.DebugReferences.FormulaReference) this.references.get(this.BuildKey(variable, variable.getScope() == 0, formulaName));
			}
			if (node is global::cytanor.report.formula.ast.FieldNode)
			{
				return (global::cytanor.report.formula.debug.DebugReferences.FormulaReference) this.references.get(this.GetFieldKey((global::cytanor.report.Field) ((global::cytanor.report.formula.ast.FieldNode) node).GetValue()));
			}
			if (node is global::cytanor.report.formula.ast.FormulaFunctions)
			{
				global::cytanor.report.Field field = this.GetSpecialField((global::cytanor.report.formula.ast.FormulaFunctions) node);
				if (field != null)
				{
					return (global::cytanor.report.formula.debug.DebugReferences.FormulaReference) this.references.get(this.GetFieldKey(field));
				}
			}
			return null;
		}

		/// <summary>
		/// Renders a value-type code: -1 and -10 are checked before masking, then the base name is
		/// followed by ARRAY and RANGE flags. For example, 0x186 (390): 390 &amp; 0x7F = 6 gives
		/// NUMBER, and both flag bits are set, so the result is "NUMBER, ARRAY, RANGE".
		/// </summary>
		public static string getValueTypeString(int type) {
			global::java.lang.StringBuilder stringBuilder1 = new global::java.lang.StringBuilder();
			if(type == -1)
			{
				return "UNKNOWN";
			}
			if(type == -10)
			{
				return "CURSOR";
			}
			switch(type & 0x7F) {
			case 6:
				stringBuilder1.append("NUMBER");
				break;
			case 7:
				stringBuilder1.append("CURRENCY");
				break;
			case 8:
				stringBuilder1.append("BOOLEAN");
				break;
			case 9:
				stringBuilder1.append("DATE");
				break;
			case 10:
				stringBuilder1.append("TIME");
				break;
			case 11:
				stringBuilder1.append("STRING");
				break;
			case 14:
				stringBuilder1.append("BINARY");
				break;
			case 15:
				stringBuilder1.append("DATETIME");
				break;
			default:
				stringBuilder1.append("UNKNOWN");
				break;
			}
			if((type & 0x100) != 0)
			{
				stringBuilder1.append(", ARRAY");
			}
			if((type & 0x80) != 0)
			{
				stringBuilder1.append(", RANGE");
			}
			return stringBuilder1.toString();
		}

		/// <summary>
		/// Default field restore; the non-serialized engine and listener fields come back null and
		/// are recreated on demand.
		/// </summary>
		private void readObject(global::java.io.ObjectInputStream aInputStream) {
			aInputStream.defaultReadObject();
		}

		private void writeObject(global::java.io.ObjectOutputStream aOutputStream) {
			aOutputStream.defaultWriteObject();
		}

		/// <summary>
		/// Lists only used entries, one per line as "name = key", for example "x =
		/// variable_##_F_##_x". It returns "No active references" when none are used.
		/// </summary>
		public override string toString() {
			global::java.lang.StringBuilder builder = new global::java.lang.StringBuilder();
			global::java.util.Iterator iterator = this.references.entrySet().iterator();
			while (iterator.hasNext())
			{
				global::java.util.Map.Entry entry = (global::java.util.Map.Entry) iterator.next();
				global::cytanor.report.formula.debug.DebugReferences.FormulaReference reference = (global::cytanor.report.formula.debug.DebugReferences.FormulaReference) entry.getValue();
				if (global::cytanor.report.formula.debug.DebugReferences.FormulaReference.ReadUsed(reference))
				{
					if (builder.length() > 0)
					{
						builder.append('\n');
					}
					builder.append(reference.getName()).append(" = ").append((string) entry.getKey());
				}
			}
			return builder.length() <= 0 ? "No active references" : builder.toString();
		}
		#endregion
	}
}
