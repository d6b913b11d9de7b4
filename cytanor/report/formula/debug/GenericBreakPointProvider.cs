/*
 * Keeps breakpoint line numbers for each formula field and user function of a report engine, plus
 * a flag for breaking on exceptions, and tells registered listeners when either really changes.
 * The static checkJson walks an engine and its subreports, parses the JSON held in the meta
 * properties, resolves each FieldDesc key back to a live function or formula, and swaps the JSON
 * entry for a provider object. toJson does the reverse, turning each live key into a FieldDesc.
 * Java serialization copies the weakly keyed map into a strong one before writing and rebuilds the
 * weak map after reading.
 */
namespace cytanor.report.formula.debug
{
	using CharSequence = java.lang.CharSequence;
	
	using Boolean = java.lang.Boolean;
	using Integer = java.lang.Integer;
	
	using JsonDataAttribute = cytanor.annotations.JsonDataAttribute;
	
	using IFormulaData = cytanor.report.formula.IFormulaData;
	
	using Evaluable = cytanor.report.formula.Evaluable;
	
	using Json = cytanor.lib.json.Json;
	
	
	/// <summary>
	/// Default  <seealso cref="BreakPointProvider"/> implementation, which stores these breakpoints with the report.
	/// </summary>
	[global::System.Serializable]
	public class GenericBreakPointProvider : java.lang.Object, BreakPointProvider, java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// Meta property key that holds the JSON written by toJson; checkJson removes it once it
		/// has been turned into a provider.
		/// </summary>
		public const string METADATA_KEY = "BreakPointData";
		
		/// <summary>
		/// Keys are weak, so an entry can disappear once nothing else holds its formula or
		/// function. Values are sets of Integer line numbers. The map is rebuilt in readObject from
		/// serializedBreakPoints.
		/// </summary>
		[global::System.NonSerialized]
		private global::java.util.Map breakPointLines;
		/// <summary>
		/// Holds entries only between writeObject and readObject, so that the breakpoints cross
		/// serialization with strong references.
		/// </summary>
		private global::java.util.Map serializedBreakPoints;
		private Engine engine;
		private bool breakOnException;
		/// <summary>
		/// Listeners are the keys and the values are placeholders, so adding the same listener
		/// twice still gives one registration. The map is recreated in readObject.
		/// </summary>
		[global::System.NonSerialized]
		private global::java.util.Map listeners;
		
		/// <summary>
		/// Check, if there are any breakpoints stored as meta data in this engines to mark as a <seealso cref="GenericBreakPointProvider"/>.
		/// </summary>
		/// <param name="e">
		///           the engine to check </param>
		/// <exception cref="ReportException"> </exception>
		public static void  checkJson(Engine e)
		{
			// at first check sub reports
			for (int i = 0; i < e.getSubReportCount(); i++)
			{
				// Subreports are handled first, depth first, so each nested engine gets its own
				// provider from its own meta properties.
				checkJson(e.getSubReport(i));
			}
			PropertyKeyGenerator generator = new PropertyKeyGenerator(e);
			global::java.util.Properties props = e.getMetaProperties();
			if (props != null && props.containsKey(METADATA_KEY))
			{
				string json = props.getProperty(METADATA_KEY);
				if (json != null && !java.lang.@String.instancehelper_isEmpty(json))
				{
					Export export = (Export) new Json().fromJson(json, ikvm.@internal.ClassLiteral<Export>.Value);
					// A provider is made only when there is at least one breakpoint entry or the
					// exception flag is set; otherwise the JSON entry stays in the properties.
					if (!(export.breakPoints == null || export.breakPoints.isEmpty()) || export.breakOnException)
					{
						GenericBreakPointProvider prov = new GenericBreakPointProvider(e);
						prov.breakOnException = export.breakOnException;
						Fields f = e.getFields();
						if (export.breakPoints != null)
						{
							global::java.util.Iterator itBP = export.breakPoints.entrySet().iterator();
							while (itBP.hasNext())
							{
								global::java.util.Map.Entry entry = (global::java.util.Map.Entry) itBP.next();
								FieldDesc fKey = (FieldDesc) entry.getKey();
								// Keys that the JSON parser could not turn into a FieldDesc come
								// through as null and are skipped.
								if (fKey == null)
									continue;
								// Resolution order: a function by name, else a formula by its
								// generated property key, else a formula by name. Formulas written
								// by toJson carry a property key whenever the generator returned
								// one.
								object fe; // FormulaElement
								if (fKey.isFunction)
								{
									fe = f.getFunction(fKey.name);
								}
								else if (fKey.propsKey != null)
								{
									fe = generator.getFieldForKey(fKey.propsKey);
								}
								else
								{
									fe = f.getFormulaField(fKey.name);
								}
								// Elements that no longer resolve in this engine are dropped, so
								// their breakpoints are lost.
								if (fe != null)
								{
									prov.breakPointLines.put(fe, entry.getValue());
								}
							}
						}
						// The provider replaces the JSON under a separate key, so running
						// checkJson again on the same engine finds no JSON and does nothing.
						props.put("BreakPointProvider", prov);
						props.remove(METADATA_KEY);
					}
				} // props contains no JSON
			} // no storing needed
		}
		
		/// <summary>
		/// Create a new GenericBreakPointProvider.
		/// </summary>
		/// <param name="engine">
		///           the engine that is controlled about breakpoints </param>
		public GenericBreakPointProvider(Engine engine)
		{
			breakPointLines = new global::java.util.WeakHashMap();
			serializedBreakPoints = new global::java.util.HashMap();
			breakOnException = false;
			listeners = new global::java.util.HashMap();
			this.engine = engine;
		}
		
		/// <summary>
		/// {@inheritDoc} </summary>
		public virtual void  toggleBreakPoint(IFormulaData formulaContainer, int line, bool add)
		{
			// A null container is ignored and no listener is called.
			if (formulaContainer == null)
				return ;
			bool done = false;
			global::java.util.Set lines = (global::java.util.Set) breakPointLines.get(formulaContainer);
			if (add)
			{
				if (lines == null)
				{
					lines = new global::java.util.HashSet();
					breakPointLines.put(formulaContainer, lines);
				}
				done = lines.add(java.lang.Integer.valueOf(line));
			}
			else
			{
				if (lines == null)
					return ; // nothing to remove
				done = lines.remove(java.lang.Integer.valueOf(line));
				// Removing the last line drops the whole entry, so a removal never leaves an empty
				// set behind.
				if (lines.size() == 0)
					breakPointLines.remove(formulaContainer);
			}

			// Listeners are called only when the set actually changed. Removing a line that was
			// never set fires nothing.
			if (done)
			{
				global::java.util.Iterator it = listeners.keySet().iterator();
				while (it.hasNext())
				{
					BreakPointProvider.ChangeListener listener = (BreakPointProvider.ChangeListener) it.next();
					listener.breakPointChanged(formulaContainer, line, add);
				}
			}
		}
		
		/// <summary>
		/// {@inheritDoc} </summary>
		public virtual bool isBreakPoint(IFormulaData formulaContainer, int line)
		{
			global::java.util.Set lines = (global::java.util.Set) breakPointLines.get(formulaContainer);
			return lines != null && lines.contains(java.lang.Integer.valueOf(line));
		}
		
		/// <summary>
		/// {@inheritDoc} </summary>
		public virtual bool isActive()
		{
			// The exception flag alone is enough to make the provider active, even with no line
			// breakpoints.
			if (breakOnException)
				return true;
			global::java.util.Iterator itValues = breakPointLines.values().iterator();
			while (itValues.hasNext())
			{
				global::java.util.Set lines = (global::java.util.Set) itValues.next();
				// Sets are checked for size because empty sets can still be present, for example
				// when they come from loaded JSON.
				if (lines != null && lines.size() > 0)
					return true;
			}
			return false;
		}
		
		/// <summary>
		/// {@inheritDoc} </summary>
		/// <returns> a sorted list of all breakpoints </returns>
		public virtual global::java.util.List getBreakPoints(IFormulaData formulaContainer)
		{
			global::java.util.Set lines = (global::java.util.Set) breakPointLines.get(formulaContainer);
			// Returns null rather than an empty list when the container has no breakpoints.
			if (lines == null || lines.size() == 0)
				return null;
			global::java.util.ArrayList list = new global::java.util.ArrayList();
			((global::java.util.List) list).addAll(lines);
			// Integers sort in ascending order, e.g. the set {12, 3, 7} becomes [3, 7, 12].
			global::java.util.Collections.sort(list);
			return list;
		}
		
		/// <summary>
		/// {@inheritDoc} </summary>
		/// <returns> an array of all <seealso cref="FormulaField"/>s with set breakpoints. If there is now one, the returned
		///         array is empty. </returns>
		public virtual global::java.util.List getFormulasWithBreakPoints()
		{
			global::java.util.ArrayList list = new global::java.util.ArrayList();
			// Requests a garbage collection before the scan, so that formulas no longer referenced
			// elsewhere are more likely to have been cleared from the weak map and left out of the
			// result.
			java.lang.System.gc();
			global::java.util.Iterator itEntries = breakPointLines.entrySet().iterator();
			while (itEntries.hasNext())
			{
				global::java.util.Map.Entry entry = (global::java.util.Map.Entry) itEntries.next();
				// Only FormulaField keys with at least one line are collected; user functions are
				// collected by getFunctionsWithBreakPoints.
				if ((entry.getKey() is FormulaField) && ((global::java.util.Set) entry.getValue()).size() > 0)
					((global::java.util.List) list).add((FormulaField) entry.getKey());
			}
			return list;
		}
		
		/// <summary>
		/// {@inheritDoc} </summary>
		/// <returns> an array of all <seealso cref="UserFunction"/>s with set breakpoints. If there is now one, the returned
		///         array is empty. </returns>
		public virtual global::java.util.List getFunctionsWithBreakPoints()
		{
			global::java.util.ArrayList list = new global::java.util.ArrayList();
			global::java.util.Iterator itEntries = breakPointLines.entrySet().iterator();
			while (itEntries.hasNext())
			{
				global::java.util.Map.Entry entry = (global::java.util.Map.Entry) itEntries.next();
				if ((entry.getKey() is cytanor.report.formula.userfunctions.UserFunction) && ((global::java.util.Set) entry.getValue()).size() > 0)
					((global::java.util.List) list).add((cytanor.report.formula.userfunctions.UserFunction) entry.getKey());
			}
			return list;
		}
		
		/// <summary>
		/// {@inheritDoc} </summary>
		public virtual bool hasBreakPoint(IFormulaData formulaContainer)
		{
			global::java.util.Set lines = (global::java.util.Set) breakPointLines.get(formulaContainer);
			if (lines != null && lines.size() > 0)
				return true;
			// A formula field also counts as having a breakpoint when any user function call that
			// NodeIterator finds in its formula tree targets a function with breakpoints.
			if (formulaContainer is FormulaField)
			{
				Evaluable tree = ((FormulaField) formulaContainer).getFormulaTree();
				for (NodeIterator it = new NodeIterator(tree, ikvm.@internal.ClassLiteral<cytanor.report.formula.ast.UserFunctionCall>.Value); it.hasNext(); )
				{
					cytanor.report.formula.ast.UserFunctionCall fro = (cytanor.report.formula.ast.UserFunctionCall) it.NextNode();
					global::java.util.Set refLines = (global::java.util.Set) breakPointLines.get(fro.GetFunction());
					if (refLines != null && refLines.size() > 0)
						return true;
				}
			}
			return false;
		}
		
		public virtual string toJson()
		{
			// The generator supplies the property keys that FieldDesc stores for formula fields;
			// checkJson later uses the same keys to resolve them.
			PropertyKeyGenerator gen = new PropertyKeyGenerator(engine);
			// json needs data classes, not map!
			Export export = new Export();
			export.breakPoints = new global::java.util.HashMap();
			global::java.util.Iterator itBPs = breakPointLines.keySet().iterator();
			while (itBPs.hasNext())
			{
				object fe = itBPs.next(); // FormulaElement
				// FieldDesc throws IllegalArgumentException for a key that is neither a formula
				// nor a function, or that has no name, and that exception leaves toJson.
				FieldDesc key = new FieldDesc(fe, gen);
				global::java.util.Set breakPoints = (global::java.util.Set) breakPointLines.get(fe);
				// Empty line sets are not exported.
				if (breakPoints != null && !breakPoints.isEmpty())
					export.breakPoints.put(key, breakPoints);
			}
			export.breakOnException = breakOnException;
			Json json = new Json();
			return json.toJson(export);
		}
		
		/// <exception cref="IOException"> </exception>
		private void  writeObject(global::java.io.ObjectOutputStream aOutputStream)
		{
			// breakPointLines is not serialized, so its non-empty entries are copied into the
			// strong map, which defaultWriteObject then writes along with the engine and the flag.
			global::java.util.Iterator it = breakPointLines.entrySet().iterator();
			while (it.hasNext())
			{
				global::java.util.Map.Entry entry = (global::java.util.Map.Entry) it.next();
				if (entry.getValue() != null && ((global::java.util.Set) entry.getValue()).size() > 0)
					serializedBreakPoints.put(entry.getKey(), entry.getValue());
			}
			aOutputStream.defaultWriteObject();
		}
		
		/// <exception cref="ClassNotFoundException"> </exception>
		/// <exception cref="IOException"> </exception>
		private void  readObject(global::java.io.ObjectInputStream aInputStream)
		{
			// The non-transient fields must be restored first; the transient maps are then
			// rebuilt, because deserialization leaves them unset.
			aInputStream.defaultReadObject();
			listeners = new global::java.util.HashMap();
			breakPointLines = new global::java.util.WeakHashMap();
			breakPointLines.putAll(serializedBreakPoints);
			// Cleared so that the strong map keeps no references after the weak map has been
			// refilled.
			serializedBreakPoints.clear();
		}
		
		/// <returns>  the breakOnException </returns>
		public virtual bool isBreakOnException()
		{
			return breakOnException;
		}
		
		/// <summary>
		/// {@inheritDoc} </summary>
		public virtual void  setBreakOnException(bool doBreak)
		{
			// Listeners are called only on a real change, so setting the same value twice fires
			// once.
			bool fire = doBreak != breakOnException;
			breakOnException = doBreak;
			if (fire)
			{
				global::java.util.Iterator it = listeners.keySet().iterator();
				while (it.hasNext())
				{
					BreakPointProvider.ChangeListener listener = (BreakPointProvider.ChangeListener) it.next();
					listener.exceptionBreakChanged(doBreak);
				}
			}
		}
		
		/// <summary>
		/// {@inheritDoc} </summary>
		public virtual void  addChangeListener(BreakPointProvider.ChangeListener listener)
		{
			// The value is only a placeholder; the listener key is what matters.
			listeners.put(listener, new java.lang.Object());
		}
		
		/// <summary>
		/// {@inheritDoc} </summary>
		public virtual void  removeChangeListener(BreakPointProvider.ChangeListener listener)
		{
			listeners.remove(listener);
		}

		#region Serialization support

		/// <summary>
		/// Constructor required by serialization runtime
		/// </summary>
		protected GenericBreakPointProvider(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) => ikvm.@internal.Serialization.readObject(this, info);

		/// <summary>
		/// .NET serialization is routed through the IKVM helper, which works with the Java-style
		/// writeObject and readObject above.
		/// </summary>
		[global::System.Security.SecurityCritical]
		protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) => ikvm.@internal.Serialization.writeObject(this, info);

		void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			GetObjectData(info, context);
		}

		/// <summary>
		/// The JSON data shape: breakPoints maps each FieldDesc to its set of lines, alongside the
		/// exception flag.
		/// </summary>
		[global::System.Serializable]
		[JsonData()]
		internal class Export : java.lang.Object, java.io.Serializable.__Interface
		{
			internal global::java.util.HashMap breakPoints;
			internal bool breakOnException;
			
			internal Export() : base()
			{
			}
		}
		
		/// <summary>
		/// Describes a <seealso cref="FormulaField"/> or <seealso cref="UserFunction"/> in a way that makes it suitable as key
		/// in Json containers (HashMap / Properties).
		/// </summary>
		[global::System.Serializable]
		[JsonData()]
		public class FieldDesc : java.lang.Object, java.io.Serializable.__Interface
		{
			/// <summary>
			/// For a formula, propsKey comes from the PropertyKeyGenerator and may be null; for a
			/// function it always stays null.
			/// </summary>
			internal bool isFunction;
			internal string name;
			internal string propsKey;
			
			private FieldDesc() : base()
			{
			}
			
			internal FieldDesc(object reference, PropertyKeyGenerator gen) : base()
			{
				if (reference is FormulaField)
				{
					isFunction = false;
					FormulaField formula = (FormulaField) reference;
					name = formula.getName();
					propsKey = gen.getKeyForField(formula);
					// A formula without a name falls back to its property key, so that it can
					// still be written out.
					if (name == null)
						name = propsKey;
				}
				else if (reference is cytanor.report.formula.userfunctions.UserFunction)
				{
					isFunction = true;
					name = ((cytanor.report.formula.userfunctions.UserFunction) reference).getName();
				}
				else
				{
					throw new java.lang.IllegalArgumentException(java.lang.@String.valueOf(reference) + " is neither a formula nor a function");
				}
				// A function with a null name, or a formula with neither a name nor a key, is
				// rejected.
				if (name == null)
				{
					throw new java.lang.IllegalArgumentException(java.lang.@String.valueOf(reference) + " has no name!");
				}
			}
			
			public override string toString()
			{
				// Produces, e.g., "false|Total|k1" for a formula with key k1, or "true|calc" for a
				// function; valueOf parses this form back.
				return java.lang.Boolean.toString(isFunction) + "|" + name + (propsKey == null ? "" : "|" + propsKey);
			}
			
			public static FieldDesc valueOf(string json)
			{
				// Text without any '|' cannot be a FieldDesc and gives null.
				if (json == null || java.lang.@String.instancehelper_indexOf(json, "|") < 0)
					return null;
				int separator = java.lang.@String.instancehelper_indexOf(json, "|");
				// A leading '|' (separator 0) means an empty flag part, so it also gives null.
				if (separator > 0)
				{
					FieldDesc desc = new FieldDesc();
					// parseBoolean is true only for "true", ignoring case; any other text gives
					// false.
					desc.isFunction = java.lang.Boolean.parseBoolean(java.lang.@String.instancehelper_substring(json, 0, separator));
					int lastSeparator = java.lang.@String.instancehelper_lastIndexOf(json, '|');
					// Tracing "false|Total|k": the first separator is at 5 and the last at 11, so
					// the name is "Total" and propsKey is "k". With only one separator, everything
					// after it is the name and propsKey stays null.
					if (lastSeparator > separator)
					{
						desc.name = java.lang.@String.instancehelper_substring(json, separator + 1, lastSeparator);
						desc.propsKey = java.lang.@String.instancehelper_substring(json, lastSeparator + 1);
					}
					else
					{
						desc.name = java.lang.@String.instancehelper_substring(json, separator + 1);
					}
					return desc;
				}
				return null;
			}
			
			public override int hashCode()
			{
				// Combines the same three fields that equals compares, so equal descriptors land
				// in the same hash bucket when used as map keys.
				return java.lang.@String.instancehelper_hashCode(name) + java.lang.Boolean.valueOf(isFunction).hashCode() + (propsKey == null ? 0 : java.lang.@String.instancehelper_hashCode(propsKey));
			}
			
			public override bool equals(object obj)
			{
				if (obj is FieldDesc)
				{
					FieldDesc other = (FieldDesc) obj;
					// A null propsKey matches only another null propsKey, so a formula and a
					// same-named key-less entry stay distinct.
					return isFunction == other.isFunction && java.lang.@String.instancehelper_equals(name, other.name)
						&& (propsKey != null ? java.lang.@String.instancehelper_equals(propsKey, other.propsKey) : other.propsKey == null);
				}
				return false;
			}
		}
		#endregion
	}
}
