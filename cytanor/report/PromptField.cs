/*
 * Models a report prompt parameter: its value type, its discrete or range mode, its optional
 * min/max bounds, and its default values. Defaults come either from a static list or from a
 * dynamic provider, and the code keeps the two exclusive. setPromptValue checks a user value
 * against the type (ValidateValue), the discrete/range mode and the bounds (checkRangeValue)
 * before storing it. resetPromptValue and applyDefaultValues copy defaults into the value, and
 * setReferences/resetReferences record links to providers and formula defaults. The same state is
 * written as XML by WriteContent and read back through ApplyAttribute, parseElement, parseText and
 * parseEndElement, which share parse state through the parser map.
 */
using cytanor.error;
using cytanor.report.formula;
using cytanor.report.i18n;
using cytanor.report.parser;
using cytanor.report.prompt;
using cytanor.report.util;
using ikvm.@internal;
using java.lang;
using java.sql;
using java.util;
using org.xml.sax;

namespace cytanor.report
{
	/// <summary>
	/// A prompt field keeps its value type in the inherited valueType field without the
	/// multiple-value and range flags. getValueType adds those flags back from allowMultipleValues
	/// and discreteOrRangeType. As a ReferenceHolder it is registered on the providers and formula
	/// fields its defaults depend on.
	/// </summary>
	[System.Serializable]
	public class PromptField : Field, ReferenceHolder
	{
		/// <summary>
		/// Set to true by each path of setPromptValue that stores a value, and cleared by
		/// resetPromptValue. It is not serialized, so after deserialization it reads false until a
		/// value is set again.
		/// </summary>
		[System.NonSerialized]
		internal bool valueSet = false;

		/// <summary>
		/// Static default values. Null means there are none: removeDefaultValue drops an emptied
		/// list back to null, and getDefaultValueCount reports 0 for null.
		/// </summary>
		private ArrayList defaultValueList;

		/// <summary>
		/// Dynamic source of defaults. setDefaultValueProvider clears defaultValueList when given a
		/// non-null provider, and the list setters clear this provider, so at most one of the two
		/// is in use.
		/// </summary>
		private DynamicValueProvider defaultValueProvider;

		/// <summary>
		/// A blank name read from XML is replaced by the field's own name.
		/// </summary>
		internal string storedProcParameterName;

		internal TableSource tableSource;

		internal string promptText;

		internal bool allowMultipleValues = false;

		/// <summary>
		/// Holds DISCRETE_VALUE, RANGE_VALUE or DISCRETE_AND_RANGE_VALUE when set through
		/// setDiscreteOrRangeType. ApplyAttribute assigns the parsed integer directly, without that
		/// range check.
		/// </summary>
		internal int discreteOrRangeType = 0;

		/// <summary>
		/// Turns on bound checking. The min/max getters and setters throw when it is false, and
		/// checkRangeValue does nothing.
		/// </summary>
		internal bool range = false;

		/// <summary>
		/// For prompt types 6, 7 and 11 this holds a Number; for 9, 10 and 15 it holds a date
		/// object. For type 11 the bound is compared with a string's length, not with its content.
		/// </summary>
		internal object minRangeValue;

		internal object maxRangeValue;

		internal string editMask = "";

		internal bool isRequired = false;

		internal int layoutOrder = 0;

		internal bool isNew = false;

		internal bool isDirty = false;

		private bool editable = true;

		private bool descOnly = false;

		/// <summary>
		/// Written as the Id attribute by WriteContent, and read back by ApplyAttribute and
		/// parseElement.
		/// </summary>
		internal Integer linkId;

		/// <summary>
		/// isSubreportLink reports true while this count is above zero.
		/// </summary>
		internal int subreportLinkCount = 0;

		/// <summary>
		/// Current prompt value: null, a single object, a FormulaRange, or an object[] when
		/// multiple values are allowed.
		/// </summary>
		internal object value = null;

		private Evaluable formulaAst;

		/// <summary>
		/// Values for discreteOrRangeType. setPromptValue refuses ranges under DISCRETE_VALUE and
		/// plain values under RANGE_VALUE.
		/// </summary>
		public const int DISCRETE_VALUE = 0;

		public const int RANGE_VALUE = 1;

		public const int DISCRETE_AND_RANGE_VALUE = 2;

		/// <summary>
		/// Holds the objects this field references. Created in the constructor, and used by
		/// resetReferences and the ReferencedObject methods.
		/// </summary>
		private ReferenceTracker referenceTracker;

		internal virtual void setFormulaAst(Evaluable e)
		{
			formulaAst = e;
		}

		/// <summary>
		/// Throws the flt report exception, with the field name str1, the value, its class name and
		/// the type text str2, unless obj fits prompt type i. A null obj always passes. Ranges and
		/// object[] arrays are accepted for most types, and arrays are checked element by element
		/// through recursion.
		/// </summary>
		internal static void ValidateValue(object obj, int i, string str1, string str2)
		{
			if (obj == null)
			{
				return;
			}
			// Taking the type code modulo 128 drops the range and array flags; for example 390 %
			// 128 = 6. The reduced code is passed to the recursive calls.
			int promptType = i % 128;
			switch (promptType)
			{
			case 6:
			case 7:
				if (obj is Number)
				{
					return;
				}
				// For types 6 and 7, a range passes if both ends are Numbers, or if either end is
				// a string or null.
				if (obj is FormulaRange && (((FormulaRange)obj).getFrom() is Number && ((FormulaRange)obj).getTo() is Number || ((FormulaRange)obj).getFrom() is string || ((FormulaRange)obj).getTo() is string || ((FormulaRange)obj).getFrom() == null || ((FormulaRange)obj).getTo() == null))
				{
					return;
				}
				// An array is accepted when each element passes the same check. An element that
				// fails throws out of the loop.
				if (obj is object[])
				{
					for (int j = 0; j < ((object[])obj).Length; j++)
					{
						ValidateValue(((object[])obj)[j], promptType, str1, str2);
					}
					return;
				}
				break;
			case 8:
				if (obj is Boolean)
				{
					return;
				}
				// As grouped here, a range passes when the From end is Boolean or null and the To
				// end is Boolean, or whenever the To end is null. The date and string cases below
				// group their conditions the same way.
				if (obj is FormulaRange && ((((FormulaRange)obj).getFrom() is Boolean || ((FormulaRange)obj).getFrom() == null) && ((FormulaRange)obj).getTo() is Boolean || ((FormulaRange)obj).getTo() == null))
				{
					return;
				}
				if (obj is object[])
				{
					for (int k = 0; k < ((object[])obj).Length; k++)
					{
						ValidateValue(((object[])obj)[k], promptType, str1, str2);
					}
					return;
				}
				break;
			case 9:
			case 10:
			case 15:
				// Types 9, 10 and 15 share a check: any java.util.Date passes, so subclasses such
				// as the java.sql date and time classes do too.
				if (obj is java.util.Date)
				{
					return;
				}
				if (obj is FormulaRange && ((((FormulaRange)obj).getFrom() is java.util.Date || ((FormulaRange)obj).getFrom() == null) && ((FormulaRange)obj).getTo() is java.util.Date || ((FormulaRange)obj).getTo() == null))
				{
					return;
				}
				if (obj is object[])
				{
					for (int l = 0; l < ((object[])obj).Length; l++)
					{
						ValidateValue(((object[])obj)[l], promptType, str1, str2);
					}
					return;
				}
				break;
			case 11:
				if (obj is string)
				{
					return;
				}
				if (obj is FormulaRange && ((((FormulaRange)obj).getFrom() is string || ((FormulaRange)obj).getFrom() == null) && ((FormulaRange)obj).getTo() is string || ((FormulaRange)obj).getTo() == null))
				{
					return;
				}
				if (obj is object[])
				{
					for (int n = 0; n < ((object[])obj).Length; n++)
					{
						ValidateValue(((object[])obj)[n], promptType, str1, str2);
					}
					return;
				}
				break;
			case 14:
				// Type 14 accepts only a byte[]; ranges and arrays of it fall through to the
				// exception.
				if (obj is byte[])
				{
					return;
				}
				break;
			}
			// Reached when no case accepted the value. This includes type codes missing from the
			// switch, so a non-null value for an unlisted type always throws here.
			throw ReportExceptionFactory.createReportException(ReportErrorCode.flt, new object[]
			{
				str1,
				obj,
				Object.instancehelper_getClass(obj).getName(),
				str2
			});
		}

		public virtual DynamicValueProvider getDefaultValueProvider()
		{
			return defaultValueProvider;
		}

		/// <summary>
		/// With a provider, the defaults are fetched from it on each call and checked against
		/// valueType. Otherwise a copy of the static list is returned, or null when there is none.
		/// </summary>
		public virtual DefaultValue[] getDefaultValues()
		{
			if (defaultValueProvider != null)
			{
				DefaultValue[] array = defaultValueProvider.getDefaultValues();
				foreach (DefaultValue defaultValue in array)
				{
					// A single mismatched value makes the whole result an empty array and logs an
					// error, rather than returning the values that did match.
					if (!PromptUtils.checkValueType(defaultValue.getValue(), valueType))
					{
						BaseUtils.error(new StringBuilder().append("Dynamic default values were not the correct type: ").append(Object.instancehelper_getClass(defaultValue.getValue()).getCanonicalName()).append(" for value type ").append(getValueTypeString()).toString());
						return new DefaultValue[0];
					}
				}
				// When a SQL provider returns exactly 1000 values, this getter switches the field
				// to editable as a side effect.
				if (defaultValueProvider is SQLValueProvider && array.Length == 1000)
				{
					setEditable(true);
				}
				return array;
			}
			// Null here, as opposed to an empty array, means no static defaults exist.
			// getDefaultPromptValuesAsString turns null into "".
			if (defaultValueList == null)
			{
				return null;
			}
			return (DefaultValue[])defaultValueList.toArray(new DefaultValue[0]);
		}

		public virtual int getDiscreteOrRangeType()
		{
			return discreteOrRangeType;
		}

		public bool getUseRange()
		{
			return range;
		}

		internal override object getValue()
		{
			return value;
		}

		public bool isDescriptionOnly()
		{
			return descOnly;
		}

		public bool isEditable()
		{
			return editable;
		}

		public bool isPasswordField()
		{
			return String.instancehelper_equals("password", editMask);
		}

		public virtual bool isSubreportLink()
		{
			// isUsed does not consult this flag; it is read through this getter.
			return subreportLinkCount > 0;
		}

		/// <summary>
		/// A field counts as used if it feeds a stored procedure (a table source or a non-blank
		/// parameter name) or if the base Field reports it used. Failing both, it counts as used
		/// when a prompt field that holds a reference to it is itself used; the check recurses
		/// through those holders.
		/// </summary>
		public override bool isUsed()
		{
			if (tableSource != null || (storedProcParameterName != null && String.instancehelper_length(String.instancehelper_trim(storedProcParameterName)) > 0))
			{
				return true;
			}
			if (!base.isUsed())
			{
				// These holders include prompts registered through setReferences, such as
				// cascading children that named this field as their parent.
				ReferenceHolder[] referenceHolders = getReferenceHolders();
				for (int num = 0; num < referenceHolders.Length; num++)
				{
					if (referenceHolders[num] is PromptField && ((PromptField)referenceHolders[num]).isUsed())
					{
						return true;
					}
				}
				return false;
			}
			return true;
		}

		public virtual bool isValueSet()
		{
			return valueSet;
		}

		/// <summary>
		/// Clears this field's own tracked references, then those of the formula fields behind any
		/// formula defaults. Provider links that setReferences placed on other objects are left
		/// alone.
		/// </summary>
		public virtual void resetReferences()
		{
			referenceTracker.resetReferences();
			if (defaultValueList != null)
			{
				for (int i = 0; i < defaultValueList.size(); i++)
				{
					DefaultValue defaultValue = (DefaultValue)defaultValueList.get(i);
					if (defaultValue is FormulaDefaultValue)
					{
						FormulaField underlyingFormulaField = ((FormulaDefaultValue)defaultValue).getUnderlyingFormulaField();
						if (underlyingFormulaField != null)
						{
							underlyingFormulaField.resetReferences();
						}
					}
				}
			}
		}

		/// <summary>
		/// Registers this field as a holder on whatever its defaults depend on: the parent of a
		/// cascading provider, and the value and optional description fields of a field provider.
		/// setDefaultValues and setDefaultValueProvider call resetReferences just before this.
		/// </summary>
		public virtual void setReferences()
		{
			DynamicValueProvider defaultValueProvider = getDefaultValueProvider();
			if (defaultValueProvider != null && defaultValueProvider is CascadingValueProvider)
			{
				CascadingValueProvider cascadingValueProvider = (CascadingValueProvider)defaultValueProvider;
				PromptField parent = cascadingValueProvider.getParent();
				parent.addReferenceHolder(this);
			}
			if (defaultValueProvider != null && defaultValueProvider is FieldValueProvider)
			{
				FieldValueProvider fieldValueProvider = (FieldValueProvider)defaultValueProvider;
				DatabaseField values = fieldValueProvider.getValues();
				values.addReferenceHolder(this);
				DatabaseField descriptions = fieldValueProvider.getDescriptions();
				if (descriptions != null)
				{
					descriptions.addReferenceHolder(this);
				}
			}
			if (defaultValueList != null)
			{
				for (int i = 0; i < defaultValueList.size(); i++)
				{
					DefaultValue defaultValue = (DefaultValue)defaultValueList.get(i);
					if (defaultValue is FormulaDefaultValue)
					{
						FormulaField underlyingFormulaField = ((FormulaDefaultValue)defaultValue).getUnderlyingFormulaField();
						if (underlyingFormulaField != null)
						{
							// The formula field's own references are rebuilt before this field is
							// added as its holder, so the formula's links are current whenever a
							// default value depends on it.
							underlyingFormulaField.resetReferences();
							underlyingFormulaField.setReferences();
							underlyingFormulaField.addReferenceHolder(this);
						}
					}
				}
			}
		}

		internal virtual bool usesTableSource(TableSource ts)
		{
			// Reports true only when the base Field considers this field unused and ts is the same
			// table source instance. A field the base already counts as used returns false.
			if (base.isUsed())
			{
				return false;
			}
			if (tableSource == ts)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Validates prompt against the type, the mode and the bounds, then stores it and marks the
		/// value set. An invalid value throws before any state changes, except for
		/// viewer.PromptValue input, which is handed to the engine as formula text.
		/// </summary>
		public void setPromptValue(object prompt)
		{
			// Null is range-checked like any value. With range on and a bound set, checkRangeValue
			// matches no type case for null and throws, except for type 8, which returns early.
			if (prompt == null)
			{
				checkRangeValue(prompt);
				value = prompt;
				valueSet = true;
				return;
			}
			if (prompt is viewer.PromptValue)
			{
				// The engine parses the "formula:"-prefixed text and applies it to this field
				// through ApplyPromptValue.
				setPromptValueAsFormula(new StringBuilder().append("formula:").append(((viewer.PromptValue)prompt).getStringRepresentation()).toString());
			}
			else if (allowMultipleValues)
			{
				// Multiple-value prompts need an object[], even for a single value. Any other
				// object throws fnp, carrying the allowMultipleValues flag.
				if (!(prompt is object[]))
				{
					throw ReportExceptionFactory.createReportException(ReportErrorCode.fnp, new object[]
					{
						String.valueOf(allowMultipleValues)
					});
				}
				object[] array = (object[])prompt;
				for (int i = 0; i < array.Length; i++)
				{
					object item = array[i];
					ValidateValue(item, valueType, name, getValueTypeString());
					if (item is FormulaRange)
					{
						// A range element is refused when the mode is DISCRETE_VALUE, and a plain
						// element is refused below when the mode is RANGE_VALUE.
						// DISCRETE_AND_RANGE_VALUE accepts both kinds.
						if (discreteOrRangeType == 0)
						{
							throw ReportExceptionFactory.createReportException(ReportErrorCode.fnq, new object[]
							{
								String.valueOf(discreteOrRangeType)
							});
						}
						checkRangeValue(item);
					}
					else
					{
						if (discreteOrRangeType == 1)
						{
							throw ReportExceptionFactory.createReportException(ReportErrorCode.fnq, new object[]
							{
								String.valueOf(discreteOrRangeType)
							});
						}
						checkRangeValue(item);
					}
				}
				// An empty array still runs the bound check, as if null had been given, so it can
				// throw when bounds are set.
				if (array.Length == 0)
				{
					checkRangeValue(null);
				}
				valueSet = true;
				this.value = prompt;
			}
			else
			{
				// Single-value prompts: discrete mode needs a plain object, and range mode needs a
				// FormulaRange. Mode 2 throws fnp because mixing kinds needs multiple values. For
				// any other mode code nothing is stored.
				if (discreteOrRangeType == 0)
				{
					if (!(prompt is object[]) && !(prompt is FormulaRange))
					{
						ValidateValue(prompt, valueType, name, getValueTypeString());
						checkRangeValue(prompt);
						valueSet = true;
						value = prompt;
						return;
					}
					throw ReportExceptionFactory.createReportException(ReportErrorCode.fnr, new object[]
					{
						"Object"
					});
				}
				if (discreteOrRangeType == 1)
				{
					if (prompt is FormulaRange)
					{
						ValidateValue(prompt, valueType, name, getValueTypeString());
						checkRangeValue(prompt);
						valueSet = true;
						value = prompt;
						return;
					}
					throw ReportExceptionFactory.createReportException(ReportErrorCode.fnr, new object[]
					{
						"FormulaRange"
					});
				}
				if (discreteOrRangeType == 2)
				{
					throw ReportExceptionFactory.createReportException(ReportErrorCode.fnp, new object[]
					{
						String.valueOf(allowMultipleValues)
					});
				}
			}
		}

		/// <summary>
		/// Moves the flags in a combined type code onto the field. The 256 flag turns on multiple
		/// values and the 128 flag sets RANGE_VALUE, each removed with XOR before the base stores
		/// the bare type. For example, 390 reported as both becomes 134 and then 6.
		/// </summary>
		public override void setValueType(int newValue)
		{
			if (PromptUtils.isArray(newValue))
			{
				newValue ^= 256;
				setAllowMultipleValues(true);
			}
			if (PromptUtils.isRange(newValue))
			{
				newValue ^= 128;
				setDiscreteOrRangeType(1);
			}
			base.setValueType(newValue);
		}

		/// <summary>
		/// Clears the value, then, when static defaults exist, sets the value from them through
		/// setPromptValue. That re-runs validation, so a default that fails it throws from here.
		/// Defaults from a provider are not applied by this method.
		/// </summary>
		internal virtual void resetPromptValue()
		{
			value = null;
			valueSet = false;
			int defaultValueCount = getDefaultValueCount();
			if (defaultValueList == null || defaultValueCount == 0)
			{
				return;
			}
			if (allowMultipleValues)
			{
				// For multiple values, every default is collected into one array. In RANGE_VALUE
				// mode, non-range defaults are skipped so the array passes setPromptValue.
				ArrayList arrayList = new ArrayList();
				for (int i = 0; i < defaultValueCount; i++)
				{
					object defaultValue = getDefaultValue(i).getValue();
					if (defaultValue is FormulaRange || getDiscreteOrRangeType() != 1)
					{
						arrayList.add(defaultValue);
					}
				}
				setPromptValue(arrayList.toArray());
				return;
			}
			if (getDiscreteOrRangeType() != 0)
			{
				// In a range mode each FormulaRange default is set in turn; each call overwrites
				// the last, so the final range in the list ends up as the value.
				for (int j = 0; j < defaultValueCount; j++)
				{
					object defaultValue = getDefaultValue(j).getValue();
					if (defaultValue is FormulaRange)
					{
						setPromptValue(defaultValue);
					}
				}
				return;
			}
			// Discrete single-value prompts take the first default.
			setPromptValue(getDefaultValue(0).getValue());
		}

		/// <summary>
		/// Rebuilds the combined code from the bare valueType. For example, type 6 with multiple
		/// values and RANGE_VALUE gives 6 + 256 + 128 = 390. A type of -1 is returned unchanged,
		/// and a flag already present is not added twice.
		/// </summary>
		public override int getValueType()
		{
			int num = valueType;
			if (num == -1)
			{
				return num;
			}
			if (allowMultipleValues && !PromptUtils.isArray(num))
			{
				num += 256;
			}
			if (discreteOrRangeType != 0 && !PromptUtils.isRange(num))
			{
				num += 128;
			}
			return num;
		}

		/// <summary>
		/// Throws IndexOutOfBoundsException when there is no static list, including when defaults
		/// come from a provider.
		/// </summary>
		public virtual DefaultValue getDefaultValue(int i)
		{
			if (defaultValueList == null)
			{
				throw new IndexOutOfBoundsException("trying to retrieve a default value when there are none!");
			}
			return (DefaultValue)defaultValueList.get(i);
		}

		public virtual int getDefaultValueCount()
		{
			if (defaultValueList == null)
			{
				return 0;
			}
			return defaultValueList.size();
		}

		/// <summary>
		/// Bare type with the flags dropped. For example, a stored 262 gives 262 % 128 = 6, and -1
		/// is passed through.
		/// </summary>
		public int getPromptType()
		{
			if (valueType == -1)
			{
				return valueType;
			}
			return valueType % 128;
		}

		/// <summary>
		/// Creates an unnamed field that belongs to ren, flagged as new, with an empty edit mask
		/// and editing allowed.
		/// </summary>
		internal PromptField(ReportRendererBase ren)
		{
			editMask = "";
			editable = true;
			referenceTracker = new ReferenceTracker(this);
			type = 16;
			Definition = ren;
			editable = true;
			isNew = true;
		}

		/// <summary>
		/// Replaces the static defaults with values and drops any provider. The formula fields of
		/// the old formula defaults are reset and detached first, so they stop pointing at this
		/// field.
		/// </summary>
		public virtual void setDefaultValues(DefaultValue[] values)
		{
			if (defaultValueList != null)
			{
				for (int i = 0; i < defaultValueList.size(); i++)
				{
					object obj = defaultValueList.get(i);
					if (obj is FormulaDefaultValue)
					{
						FormulaField.ResetAndDetach(((FormulaDefaultValue)obj).getUnderlyingFormulaField());
					}
				}
			}
			// A null or empty array, or one whose first element is null, clears both the list and
			// the provider. The password check below is skipped in that case, so setPasswordField
			// can use this call to clear defaults.
			if (values == null || values.Length == 0 || values[0] == null)
			{
				defaultValueList = null;
				defaultValueProvider = null;
				return;
			}
			if (isPasswordField())
			{
				throw new UnsupportedOperationException("A password field can not have default values");
			}
			defaultValueList = new ArrayList();
			defaultValueProvider = null;
			for (int j = 0; j < values.Length; j++)
			{
				// Formula defaults are not range-checked here. A plain value outside the bounds
				// turns the report exception into an IllegalArgumentException before the list is
				// filled.
				if (!(values[j] is FormulaDefaultValue))
				{
					try
					{
						checkRangeValue(values[j].getValue());
					}
					catch (ReportException)
					{
						throw new IllegalArgumentException(new StringBuilder().append("The default value '").append(values[j].getValue()).append("' is not in the allowed value range.").toString());
					}
				}
			}
			// The list is filled only after every plain value has passed, but it was already
			// replaced by the empty list above. A failed check therefore leaves no defaults rather
			// than the old ones.
			defaultValueList.clear();
			for (int i = 0; i < values.Length; i++)
			{
				DefaultValue value = values[i];
				defaultValueList.add(value);
			}
			// Copies the defaults into the value when applyDefaultValues allows it, then rebuilds
			// references so the new formula defaults are linked.
			applyDefaultValues();
			resetReferences();
			setReferences();
		}

		public void setEditable(bool isEditable)
		{
			// Password fields must stay editable; setPasswordField sets this flag to true for that
			// reason.
			if (!isEditable && isPasswordField())
			{
				throw new UnsupportedOperationException("password fields must be editable!");
			}
			editable = isEditable;
		}

		/// <summary>
		/// Gives default i the description descr[i]. The array length must equal
		/// getDefaultValueCount, which is 0 when defaults come from a provider, so only static
		/// defaults can be described this way.
		/// </summary>
		public virtual void setPromptValueDescriptions(string[] descr)
		{
			if (descr == null)
			{
				throw new NullPointerException("description array is null");
			}
			int defaultValueCount = getDefaultValueCount();
			if (defaultValueCount != descr.Length)
			{
				throw new IllegalArgumentException(new StringBuilder().append("description array's length(").append(descr.Length).append(") does not match default value count (").append(defaultValueCount).append(")").toString());
			}
			for (int i = 0; i < descr.Length; i++)
			{
				string description = descr[i];
				getDefaultValue(i).setDescription(description);
			}
		}

		/// <summary>
		/// Appends one static default and then runs applyDefaultValues, which may reset the current
		/// value from the defaults.
		/// </summary>
		public virtual void addDefaultValue(DefaultValue value)
		{
			addDefaultValueInternal(value);
			applyDefaultValues();
		}

		/// <summary>
		/// Rejects a cascading provider whose parent chain leads back to this field. Otherwise it
		/// stores the provider, rebuilds references, and drops the static list when the provider is
		/// non-null. Passing null keeps the static list and only removes the provider.
		/// </summary>
		public virtual void setDefaultValueProvider(DynamicValueProvider provider)
		{
			if (provider is CascadingValueProvider && isCircularDependency((CascadingValueProvider)provider))
			{
				throw new IllegalArgumentException("Circular dependency: this prompt is already an ancestor of the prompt being set as parent!");
			}
			defaultValueProvider = provider;
			resetReferences();
			setReferences();
			if (provider != null)
			{
				defaultValueList = null;
			}
		}

		public string getPromptText()
		{
			return promptText;
		}

		/// <summary>
		/// Walks up the cascade, starting at cvp's parent, through each prompt's cascading
		/// provider. It returns true if the walk reaches this field or revisits a prompt, and false
		/// when a prompt without a cascading provider ends the chain. For example, if the parent is
		/// B and B cascades from this field, the second step reaches this and returns true.
		/// </summary>
		private bool isCircularDependency(CascadingValueProvider cvp)
		{
			PromptField promptField = cvp.getParent();
			ArrayList arrayList = new ArrayList();
			while (true)
			{
				if (arrayList.contains(promptField))
				{
					return true;
				}
				arrayList.add(promptField);
				if (promptField == this)
				{
					break;
				}
				DynamicValueProvider defaultValueProvider = promptField.getDefaultValueProvider();
				if (!(defaultValueProvider is CascadingValueProvider))
				{
					return false;
				}
				promptField = ((CascadingValueProvider)defaultValueProvider).getParent();
			}
			return true;
		}

		/// <summary>
		/// Appends dv to the static list, creating the list if needed and dropping any provider. A
		/// formula default's formula field is added to this field's referenced objects. Password
		/// fields refuse defaults.
		/// </summary>
		private void addDefaultValueInternal(DefaultValue dv)
		{
			if (isPasswordField())
			{
				throw new UnsupportedOperationException("Password prompts can not have default values.");
			}
			try
			{
				checkRangeValue(dv.getValue());
			}
			catch (ReportException)
			{
				// A value outside the bounds raises IllegalArgumentException with the bounds in
				// the message. That exception passes the inner catch unless building the message
				// throws a ReportException from the bound getters; in that case the trace is
				// printed and the value is still added.
				try
				{
					string mMsg = new StringBuilder().append("default value (").append(dv.getValue()).append(") was not in the allowed range (").append(getMinRangeValue()).append(" to ").append(getMaxRangeValue()).append(").")
						.toString();
					throw new IllegalArgumentException(mMsg);
				}
				catch (ReportException e)
				{
					BaseUtils.printStackTrace(e);
				}
			}
			if (defaultValueList == null)
			{
				defaultValueList = new ArrayList();
			}
			if (defaultValueProvider != null)
			{
				defaultValueProvider = null;
			}
			defaultValueList.add(dv);
			if (dv is FormulaDefaultValue)
			{
				FormulaField underlyingFormulaField = ((FormulaDefaultValue)dv).getUnderlyingFormulaField();
				if (underlyingFormulaField != null)
				{
					addReferencedObject(underlyingFormulaField);
				}
			}
		}

		public virtual void addReferencedObject(ReferencedObject reference)
		{
			referenceTracker.addReferencedObject(reference);
		}

		/// <summary>
		/// Turns a bound stored as text back into an object: a Double for types 6, 7 and 11, and
		/// java.sql Date, Time or Timestamp through their valueOf parsers for 9, 10 and 15. Other
		/// types give null. The date forms are the ones toString writes in WriteContent.
		/// </summary>
		private object parseRangeValue(string str)
		{
			object result = null;
			switch (getPromptType())
			{
			case 6:
			case 7:
			case 11:
				result = new Double(str);
				break;
			case 9:
				result = java.sql.Date.valueOf(str);
				break;
			case 10:
				result = Time.valueOf(str);
				break;
			case 15:
				result = Timestamp.valueOf(str);
				break;
			}
			return result;
		}

		public virtual bool getAllowMultipleValues()
		{
			return allowMultipleValues;
		}

		/// <summary>
		/// Returns the stored upper bound for the numeric, string and date types. Type 8 throws
		/// fmh, other types throw fml with the field name, and fmm is thrown when range is off.
		/// getMinRangeValue below follows the same rules.
		/// </summary>
		public virtual object getMaxRangeValue()
		{
			if (range)
			{
				switch (getPromptType())
				{
				case 6:
				case 7:
				case 11:
					return maxRangeValue;
				case 8:
					throw ReportExceptionFactory.createReportException(ReportErrorCode.fmh, new object[0]);
				case 9:
					return maxRangeValue;
				case 15:
					return maxRangeValue;
				case 10:
					return maxRangeValue;
				default:
					throw ReportExceptionFactory.createReportException(ReportErrorCode.fml, new object[]
					{
						name
					});
				}
			}
			throw ReportExceptionFactory.createReportException(ReportErrorCode.fmm, new object[0]);
		}

		public virtual object getMinRangeValue()
		{
			if (range)
			{
				switch (getPromptType())
				{
				case 6:
				case 7:
				case 11:
					return minRangeValue;
				case 8:
					throw ReportExceptionFactory.createReportException(ReportErrorCode.fmh, new object[0]);
				case 9:
					return minRangeValue;
				case 15:
					return minRangeValue;
				case 10:
					return minRangeValue;
				default:
					throw ReportExceptionFactory.createReportException(ReportErrorCode.fml, new object[]
					{
						name
					});
				}
			}
			throw ReportExceptionFactory.createReportException(ReportErrorCode.fmm, new object[0]);
		}

		/// <summary>
		/// A provider is queried again here, so the descriptions follow the provider's current
		/// results. Without a provider or a list the result is an empty array, never null.
		/// </summary>
		public virtual string[] getPromptValueDescriptions()
		{
			if (defaultValueProvider != null)
			{
				DefaultValue[] defaultValues = defaultValueProvider.getDefaultValues();
				string[] array = new string[defaultValues.Length];
				for (int i = 0; i < defaultValues.Length; i++)
				{
					DefaultValue defaultValue = defaultValues[i];
					array[i] = defaultValue.getDescription();
				}
				return array;
			}
			if (defaultValueList == null)
			{
				return new string[0];
			}
			string[] array2 = new string[getDefaultValueCount()];
			for (int j = 0; j < getDefaultValueCount(); j++)
			{
				array2[j] = getDefaultValue(j).getDescription();
			}
			return array2;
		}

		/// <summary>
		/// Throws PromptRequestWarning when obj lies outside the min/max bounds. It does nothing
		/// while range is off or both bounds are null. Ranges and arrays are checked piece by
		/// piece, and a null bound leaves that side open.
		/// </summary>
		internal virtual void checkRangeValue(object obj)
		{
			if (!range)
			{
				return;
			}
			if (minRangeValue == null && maxRangeValue == null)
			{
				return;
			}
			// Both ends of a range are checked as single values, so a null end is checked like a
			// null value.
			if (obj is FormulaRange)
			{
				FormulaRange formulaRange = (FormulaRange)obj;
				checkRangeValue(formulaRange.getFrom());
				checkRangeValue(formulaRange.getTo());
				return;
			}
			if (obj is object[])
			{
				for (int i = 0; i < ((object[])obj).Length; i++)
				{
					checkRangeValue(((object[])obj)[i]);
				}
				return;
			}
			switch (getPromptType())
			{
			case 11:
				// Type 11 compares string length with the bounds. For example, with min 2 and max
				// 5, "abc" (length 3) passes and "abcdef" (length 6) fails. A non-string also
				// fails.
				if (obj is string && (minRangeValue == null || String.instancehelper_length((string)obj) >= ((Number)minRangeValue).doubleValue()) && (maxRangeValue == null || String.instancehelper_length((string)obj) <= ((Number)maxRangeValue).doubleValue()))
				{
					return;
				}
				break;
			case 6:
			case 7:
				if (obj is Number)
				{
					Number number = (Number)obj;
					// Numbers are compared as doubles, inclusive at both ends. A value of the
					// wrong class fails the check, as do dates in the next case.
					if ((minRangeValue == null || number.doubleValue() >= ((Number)minRangeValue).doubleValue()) && (maxRangeValue == null || number.doubleValue() <= ((Number)maxRangeValue).doubleValue()))
					{
						return;
					}
				}
				break;
			case 8:
				return;
			case 9:
			case 10:
			case 15:
				if (obj is java.util.Date)
				{
					java.util.Date date = (java.util.Date)obj;
					// Dates pass when the minimum is before or equal to the value and the maximum
					// is after or equal to it, so both bounds are inclusive.
					if ((minRangeValue == null || ((java.util.Date)minRangeValue).before(date) || Object.instancehelper_equals(minRangeValue, date)) && (maxRangeValue == null || ((java.util.Date)maxRangeValue).after(date) || Object.instancehelper_equals(maxRangeValue, date)))
					{
						return;
					}
				}
				break;
			}
			// The failure message depends on the type. Numeric and date bounds are formatted
			// through the formula context's comparer, string-length bounds are inserted raw, and
			// type 8 and unknown types get their own codes.
			FormulaComparer comparer;
			ReportErrorCode reportErrorCode;
			string item;
			switch (getPromptType())
			{
			case 6:
			case 7:
			case 9:
			case 10:
			case 15:
				comparer = Definition.GetFormulaContext().GetAstFactory();
				reportErrorCode = ReportErrorCode.fmf;
				item = reportErrorCode.getMsg(new object[]
				{
					comparer.FormatObject(minRangeValue, true),
					comparer.FormatObject(maxRangeValue, true)
				});
				break;
			case 11:
				reportErrorCode = ReportErrorCode.fmn;
				item = reportErrorCode.getMsg(new object[]
				{
					minRangeValue,
					maxRangeValue
				});
				break;
			case 8:
				reportErrorCode = ReportErrorCode.fmh;
				item = reportErrorCode.getMsg(new object[0]);
				break;
			default:
				reportErrorCode = ReportErrorCode.fml;
				item = reportErrorCode.getMsg(new object[]
				{
					Integer.valueOf(getPromptType())
				});
				break;
			}
			int errorCodeNumber = reportErrorCode.getErrorCodeNumber();
			string text = item;
			int num = errorCodeNumber;
			// The warning carries the report's freshly built prompts along with the message and
			// the error number.
			prompt.Prompt[] array = Engine.BuildPrompts(Definition);
			throw new PromptRequestWarning(text, num, array);
		}

		/// <summary>
		/// Copies defaults into the value through resetPromptValue, but only for a subreport
		/// (subreportId above zero) or when the PromptRefresh flag is on. A ReportException is
		/// rethrown as IllegalArgumentException with its message.
		/// </summary>
		private void applyDefaultValues()
		{
			if ((Definition != null && Definition.subreportId > 0) || ((Boolean)PromptRefresh.PromptBehavior.get()).booleanValue())
			{
				try
				{
					resetPromptValue();
				}
				catch (ReportException ex)
				{
					BaseUtils.printStackTrace(ex);
					throw new IllegalArgumentException(new StringBuilder().append("could not set default value as prompt's value:").append(Throwable.instancehelper_getMessage(ex)).toString());
				}
			}
		}

		public virtual void setAllowMultipleValues(bool newValue)
		{
			// Turning multiple values off is allowed for a password field; turning them on is not.
			if (isPasswordField() && newValue)
			{
				throw new UnsupportedOperationException("Password Fields can not be set to allow multiple values.");
			}
			allowMultipleValues = newValue;
		}

		public void setDescriptionOnly(bool descOnly)
		{
			this.descOnly = descOnly;
		}

		public virtual void setDiscreteOrRangeType(int newValue)
		{
			// Password fields are limited to DISCRETE_VALUE. Outside 0..2 the value is rejected
			// through fmg, after the password check has run.
			if (newValue != 0 && isPasswordField())
			{
				throw new UnsupportedOperationException("A password field must have the discrete type DISCRETE_VALUE");
			}
			if (newValue >= 0 && newValue <= 2)
			{
				discreteOrRangeType = newValue;
				return;
			}
			throw ExceptionFactory.InvalidIntArgumentException(newValue, "DiscreteOrRangeType", ReportErrorCode.fmg);
		}

		/// <summary>
		/// A null max clears the upper bound without further checks. Any other value goes through
		/// setMinMaxRangeValues together with the current min, so the pair is validated together.
		/// </summary>
		public virtual void setMaxRangeValue(object max)
		{
			if (!range)
			{
				throw new IllegalStateException("Range is disabled");
			}
			if (max == null)
			{
				maxRangeValue = null;
			}
			else
			{
				setMinMaxRangeValues(minRangeValue, max);
			}
		}

		/// <summary>
		/// Validates a bound pair for the bare prompt type and stores both only if the pair is
		/// valid. Type 8 cannot have bounds, and unknown types throw fml.
		/// </summary>
		public virtual void setMinMaxRangeValues(object min, object max)
		{
			if (!range)
			{
				throw ReportExceptionFactory.createReportException(ReportErrorCode.fmm, new object[0]);
			}
			int promptType = getPromptType();
			switch (promptType)
			{
			case 6:
			case 7:
			case 11:
				// String-length bounds must be whole, non-negative numbers. For example, -1 throws
				// fpa or fpb, and 2.5 throws fpc because 2.5 - floor(2.5) = 0.5.
				if (promptType == 11)
				{
					if (min is Number && ((Number)min).doubleValue() < 0.0)
					{
						throw ReportExceptionFactory.createReportException(ReportErrorCode.fpa, new object[] { min });
					}
					if (min is Number && ((Number)min).doubleValue() - Math.floor(((Number)min).doubleValue()) > 0.0)
					{
						throw ReportExceptionFactory.createReportException(ReportErrorCode.fpc, new object[] { min });
					}
					if (max is Number && ((Number)max).doubleValue() < 0.0)
					{
						throw ReportExceptionFactory.createReportException(ReportErrorCode.fpb, new object[] { max });
					}
					if (max is Number && ((Number)max).doubleValue() - Math.floor(((Number)max).doubleValue()) > 0.0)
					{
						throw ReportExceptionFactory.createReportException(ReportErrorCode.fpc, new object[] { max });
					}
				}
				// Two Numbers must satisfy min <= max, or fns is thrown. Apart from that, the
				// allowed pairs are both null or one null with the other a Number; any other mix
				// throws fpf. The date, timestamp and time cases below apply the same pattern with
				// their own classes and error codes.
				if (min is Number && max is Number)
				{
					if (((Number)min).doubleValue() > ((Number)max).doubleValue())
					{
						throw ReportExceptionFactory.createReportException(ReportErrorCode.fns, new object[] { max, min });
					}
				}
				else if ((min != null || !(max is Number)) && (!(min is Number) || max != null) && (min != null || max != null))
				{
					throw ReportExceptionFactory.createReportException(ReportErrorCode.fpf, new object[0]);
				}
				minRangeValue = min;
				maxRangeValue = max;
				break;
			case 8:
				throw ReportExceptionFactory.createReportException(ReportErrorCode.fmh, new object[0]);
			// Type 9 bounds must be java.sql.Date; a plain java.util.Date or a Timestamp is
			// rejected with fmi.
			case 9:
				if (min is java.sql.Date && max is java.sql.Date)
				{
					if (((java.util.Date)min).getTime() > ((java.util.Date)max).getTime())
					{
						throw ReportExceptionFactory.createReportException(ReportErrorCode.fns, new object[] { min, max });
					}
				}
				else if ((min != null || !(max is java.sql.Date)) && (!(min is java.sql.Date) || max != null) && (min != null || max != null))
				{
					throw ReportExceptionFactory.createReportException(ReportErrorCode.fmi, new object[0]);
				}
				minRangeValue = min;
				maxRangeValue = max;
				break;
			case 15:
				if (min is Timestamp && max is Timestamp)
				{
					if (((Timestamp)min).getTime() > ((Timestamp)max).getTime())
					{
						throw ReportExceptionFactory.createReportException(ReportErrorCode.fns, new object[] { min, max });
					}
				}
				else if ((min != null || !(max is Timestamp)) && (!(min is Timestamp) || max != null) && (min != null || max != null))
				{
					throw ReportExceptionFactory.createReportException(ReportErrorCode.fmj, new object[0]);
				}
				minRangeValue = min;
				maxRangeValue = max;
				break;
			case 10:
				if (min is Time && max is Time)
				{
					if (((java.util.Date)min).getTime() > ((java.util.Date)max).getTime())
					{
						throw ReportExceptionFactory.createReportException(ReportErrorCode.fns, new object[] { min, max });
					}
				}
				else if ((min != null || !(max is Time)) && (!(min is Time) || max != null) && (min != null || max != null))
				{
					throw ReportExceptionFactory.createReportException(ReportErrorCode.fmk, new object[0]);
				}
				minRangeValue = min;
				maxRangeValue = max;
				break;
			default:
				throw ReportExceptionFactory.createReportException(ReportErrorCode.fml, new object[] { name });
			}
		}

		/// <summary>
		/// Mirror of setMaxRangeValue. A null min clears only the lower bound, and any other value
		/// is validated together with the current max.
		/// </summary>
		public virtual void setMinRangeValue(object min)
		{
			if (!range)
			{
				throw new IllegalStateException("Range is disabled");
			}
			if (min == null)
			{
				minRangeValue = null;
			}
			else
			{
				setMinMaxRangeValues(min, maxRangeValue);
			}
		}

		/// <summary>
		/// Trims and applies a new name, refusing null or blank names. A change that differs only
		/// in letter case renames without checking for duplicates. A field with no Definition
		/// returns here without renaming. Otherwise the name must not already belong to another
		/// prompt field in the report.
		/// </summary>
		public sealed override void setName(string name)
		{
			if (name != null)
			{
				name = String.instancehelper_trim(name);
			}
			if (name == null || String.instancehelper_length(name) == 0)
			{
				throw new IllegalArgumentException("The name of a prompt field cannot be empty");
			}
			if (String.instancehelper_equals(name, this.name))
			{
				return;
			}
			if (String.instancehelper_equalsIgnoreCase(name, this.name))
			{
				try
				{
					// A ReportException from rename becomes an IllegalArgumentException with the
					// original as its cause; the same happens on the general path below.
					rename(name);
					return;
				}
				catch (ReportException cause)
				{
					throw new IllegalArgumentException("Name not allowed", cause);
				}
			}
			if (Definition == null)
			{
				return;
			}
			if (Fields.ContainsFieldName(Definition.GetPromptFields(), name))
			{
				throw ExceptionFactory.NameAlreadyExistsException("PromptField", name, null);
			}
			try
			{
				rename(name);
			}
			catch (ReportException cause)
			{
				throw new IllegalArgumentException("Name not allowed", cause);
			}
		}

		public void setPromptText(string promptText)
		{
			this.promptText = promptText;
		}

		/// <summary>
		/// Needs a Definition and its engine; the engine parses the formula and applies the result
		/// to this field.
		/// </summary>
		public virtual void setPromptValueAsFormula(string formula)
		{
			Definition.getEngine().ApplyPromptValue(this, formula);
		}

		public void setUseRange(bool newValue)
		{
			range = newValue;
		}

		public object getPromptValue()
		{
			return getValue();
		}

		/// <summary>
		/// Stores a new type code and clears both bounds, since bounds of the old type no longer
		/// fit. The code is validated only after it has been stored, so a rejected code still
		/// leaves the new type and cleared bounds behind. No event is raised when the code is
		/// unchanged.
		/// </summary>
		public void setPromptType(int valueType)
		{
			if (this.valueType == valueType)
			{
				return;
			}
			this.valueType = valueType;
			minRangeValue = null;
			maxRangeValue = null;
			// C# keeps the sign in %, so -1 % 128 is -1, which the list below accepts.
			int promptType = valueType % 128;
			if (promptType != 6 && promptType != -1 && promptType != 7 && promptType != 8 && promptType != 9 && promptType != 10 && promptType != 15 && promptType != 11 && promptType != 14)
			{
				string mMsg = new StringBuilder().append("illegal prompt value type ").append(valueType).append("! Must be one of the Field value type constants!")
					.toString();
				throw new IllegalArgumentException(mMsg);
			}
			// After the type changes, the report's field collection is asked to refresh this
			// field.
			Definition.getFields().RaiseRefreshEvent(this, 2);
		}

		/// <summary>
		/// The edit mask is set to "password" first, then the remaining settings are brought into
		/// line: no defaults, editable, single value, discrete. Each of those setters allows the
		/// values passed here for a password field. Clearing the flag only resets the mask.
		/// </summary>
		public void setPasswordField(bool isPasswordField)
		{
			if (isPasswordField)
			{
				editMask = "password";
				setDefaultValues(null);
				setEditable(true);
				setAllowMultipleValues(false);
				setDiscreteOrRangeType(0);
			}
			else
			{
				editMask = "";
			}
		}

		/// <summary>
		/// Counts the current value: 0 for null, the length of an object[], and 1 for anything
		/// else, including a single FormulaRange.
		/// </summary>
		public virtual int getValuesCount()
		{
			if (getValue() == null)
			{
				return 0;
			}
			if (getValue() is object[])
			{
				return ((object[])getValue()).Length;
			}
			return 1;
		}

		internal override Field[] GetChildren(int i)
		{
			// Returns a new, empty PromptField array of length i.
			return new PromptField[i];
		}

		public override string paramString()
		{
			StringBuilder stringBuilder = new StringBuilder(base.toString());
			stringBuilder.append("\n\tText: ").append(promptText);
			stringBuilder.append("\n\tType: ").append(valueType);
			stringBuilder.append("\n\tValue:").append(getValue());
			stringBuilder.append("\n\tLink: ").append(linkId);
			return stringBuilder.toString();
		}

		public virtual string getPromptValueAsFormula()
		{
			// Converts the stored value to formula text using the bare valueType.
			return PromptUtils.defaultPrompt(value, valueType);
		}

		/// <summary>
		/// Returns "" when there are no defaults. Otherwise the defaults, fetched from the provider
		/// or the list, are formatted by PromptUtils for the bare type.
		/// </summary>
		public virtual string getDefaultPromptValuesAsString()
		{
			DefaultValue[] defaultValues = getDefaultValues();
			if (defaultValues == null)
			{
				return "";
			}
			return PromptUtils.parsePrompt(defaultValues, valueType);
		}

		/// <summary>
		/// Unlike addDefaultValue, this does not run applyDefaultValues or update references. An
		/// emptied list goes back to null.
		/// </summary>
		public virtual void removeDefaultValue(int index)
		{
			if (defaultValueList == null)
			{
				throw new IndexOutOfBoundsException("trying to remove a default value when there are none!");
			}
			defaultValueList.remove(index);
			if (defaultValueList.size() == 0)
			{
				defaultValueList = null;
			}
		}

		/// <summary>
		/// The range check runs before the list check, so an out-of-range value fails with
		/// IllegalArgumentException even when there is no list. Without a list an
		/// IndexOutOfBoundsException is thrown for any index.
		/// </summary>
		public virtual void setDefaultValue(int index, DefaultValue defaultValue)
		{
			try
			{
				checkRangeValue(defaultValue.getValue());
			}
			catch (ReportException ex)
			{
				throw new IllegalArgumentException(new StringBuilder().append("trying to set illegal default value: ").append(Throwable.instancehelper_getMessage(ex)).toString());
			}
			if (defaultValueList == null)
			{
				throw new IndexOutOfBoundsException(new StringBuilder().append("").append(index).append(" >= 0").toString());
			}
			defaultValueList.set(index, defaultValue);
			applyDefaultValues();
		}

		/// <summary>
		/// Applies one attribute from the report format by its numeric id and hands unknown ids to
		/// the base Field. Fields are assigned directly, bypassing the setters and their checks.
		/// Any exception, such as a number that fails to parse, is logged, and the attribute is
		/// skipped.
		/// </summary>
		internal override void ApplyAttribute(int i, string str, ReportParser parser)
		{
			try
			{
				switch (i)
				{
				case 206:
					allowMultipleValues = Boolean.valueOf(str).booleanValue();
					break;
				case 207:
					editable = Boolean.valueOf(str).booleanValue();
					break;
				case 208:
					discreteOrRangeType = Integer.parseInt(str);
					break;
				case 209:
					promptText = str;
					break;
				case 210:
					range = Boolean.valueOf(str).booleanValue();
					break;
				case 214:
					linkId = new Integer(Integer.parseInt(str));
					break;
				case 215:
					minRangeValue = parseRangeValue(str);
					break;
				case 216:
					maxRangeValue = parseRangeValue(str);
					break;
				// A stored procedure parameter also binds the prompt to the first table source of
				// the report's first datasource, if it has one and no table source is set yet.
				case 221:
					storedProcParameterName = str;
					if (String.instancehelper_length(String.instancehelper_trim(storedProcParameterName)) == 0)
					{
						storedProcParameterName = name;
					}
					if (storedProcParameterName != null)
					{
						Datasource datasource = parser.Context.CurrentReport().GetDatabaseTables().getDatasource(0);
						if (datasource.getTableSourceCount() > 0 && tableSource == null)
						{
							tableSource = datasource.getTableSource(0);
						}
					}
					break;
				// parser.lineNumber serves as a running index, so successive description
				// attributes are assigned to defaults 0, 1, 2 and so on. Descriptions beyond the
				// default count are dropped with a warning.
				case 223:
					if (parser.lineNumber < getDefaultValueCount())
					{
						getDefaultValue(parser.lineNumber).setDescription(str);
						parser.lineNumber++;
					}
					else
					{
						BaseUtils.warning(new StringBuilder().append("truncated prompt descriptions for prompt field ").append(getName()).append(" - the number of prompt values did not match the number of prompt descriptions!").toString());
					}
					break;
				case 228:
					try
					{
						tableSource = parser.Context.CurrentReport().GetDatabaseTables().getTablesource(str);
					}
					catch (ReportException ex)
					{
						BaseUtils.error(ex);
					}
					break;
				case 229:
					descOnly = Boolean.valueOf(str).booleanValue();
					break;
				case 7701:
					editMask = str;
					break;
				default:
					base.ApplyAttribute(i, str, parser);
					break;
				}
			}
			catch (System.Exception e)
			{
				// Catches every exception, so a bad attribute never aborts parsing of the rest of
				// the field.
				BaseUtils.printStackTrace(e);
			}
		}

		public virtual bool isParameterOfStoredProcedure()
		{
			// Both the parameter name and the table source must be present; isUsed is satisfied by
			// either one alone.
			if (storedProcParameterName != null && tableSource != null)
			{
				return true;
			}
			return false;
		}

		public virtual TableSource[] getTableSources()
		{
			if (tableSource == null)
			{
				return null;
			}
			return new TableSource[1] { tableSource };
		}

		public virtual string[] getStoredProceduresParameterNames()
		{
			if (storedProcParameterName == null)
			{
				return null;
			}
			return new string[1] { storedProcParameterName };
		}

		/// <summary>
		/// Writes the field's settings to pw as XML properties at indent level i. Range bounds are
		/// written only while range is on, numbers as doubles and dates through toString, which
		/// parseRangeValue reads back. Defaults are written either as a DefaultValueProvider
		/// element or as a DefaultPromptValues list, never both.
		/// </summary>
		protected internal override void WriteContent(java.io.PrintWriter pw, int i)
		{
			string indent = BaseUtils.getIndent(i);
			StringBuilder stringBuilder = new StringBuilder();
			XmlHelper.AppendProperty(stringBuilder, i, PromptFieldAttribute.AllowMultipleValues.name(), XmlHelper.BoolToString(allowMultipleValues));
			XmlHelper.AppendProperty(stringBuilder, i, PromptFieldAttribute.DiscreteOrRange.name(), XmlHelper.IntToString(discreteOrRangeType));
			XmlHelper.AppendProperty(stringBuilder, i, PromptFieldAttribute.AllowEditing.name(), XmlHelper.BoolToString(editable));
			XmlHelper.AppendProperty(stringBuilder, i, PromptFieldAttribute.DescriptionOnly.name(), XmlHelper.BoolToString(descOnly));
			XmlHelper.AppendProperty(stringBuilder, i, PromptFieldAttribute.EditMask.name(), editMask);
			if (range)
			{
				string text = "";
				int num = getPromptType();
				// A bound of a type outside the numeric and date groups, or a null bound, leaves
				// the text empty, and no property is written for it.
				if ((num == 6 || num == 7 || num == 11) && minRangeValue != null)
				{
					text = XmlHelper.DoubleToString(((Number)minRangeValue).doubleValue());
				}
				else if ((num == 9 || num == 10 || num == 15) && minRangeValue != null)
				{
					text = Object.instancehelper_toString(minRangeValue);
				}
				if (String.instancehelper_length(text) != 0)
				{
					XmlHelper.AppendProperty(stringBuilder, i, PromptFieldAttribute.MinRange.name(), text);
				}
				string text2 = "";
				if ((num == 6 || num == 7 || num == 11) && maxRangeValue != null)
				{
					text2 = XmlHelper.DoubleToString(((Number)maxRangeValue).doubleValue());
				}
				else if ((num == 9 || num == 10 || num == 15) && maxRangeValue != null)
				{
					text2 = Object.instancehelper_toString(maxRangeValue);
				}
				if (String.instancehelper_length(text2) != 0)
				{
					XmlHelper.AppendProperty(stringBuilder, i, PromptFieldAttribute.MaxRange.name(), text2);
				}
			}
			XmlHelper.AppendProperty(stringBuilder, i, PromptFieldAttribute.PromptText.name(), promptText);
			XmlHelper.AppendProperty(stringBuilder, i, PromptFieldAttribute.UseRange.name(), XmlHelper.BoolToString(range));
			if (linkId != null)
			{
				XmlHelper.AppendProperty(stringBuilder, i, PromptFieldAttribute.Id.name(), XmlHelper.IntToString(linkId.intValue()));
			}
			XmlHelper.AppendProperty(stringBuilder, i, PromptFieldAttribute.SprocParameterName.name(), storedProcParameterName);
			if (tableSource != null)
			{
				XmlHelper.AppendProperty(stringBuilder, i, PromptFieldAttribute.TablesourceName.name(), tableSource.getAlias());
			}
			if (defaultValueProvider != null)
			{
				stringBuilder.append(indent).append("<").append("DefaultValueProvider");
				// The provider element is named DefaultValueProvider, which matches the name given
				// to the DefaultValueProviderType attribute, so parseElement maps the tag back to
				// it. Its type attribute, "sql", "cascading" or "field", picks the class that
				// parseElement builds.
				if (defaultValueProvider is QueryValueProvider)
				{
					QueryValueProvider queryValueProvider = (QueryValueProvider)defaultValueProvider;
					XmlHelper.AppendAttribute(stringBuilder, "type", "sql");
					stringBuilder.append(">\n");
					stringBuilder.append(indent);
					string query = queryValueProvider.getQuery();
					// Windows line breaks in the query are reduced to "\n" before it is written.
					XmlHelper.AppendProperty(stringBuilder, i, PromptFieldAttribute.Query.name(), String.instancehelper_replaceAll(query, "\r\n", "\n"));
					string fieldRefName = queryValueProvider.getFieldRefName();
					if (fieldRefName != null)
					{
						stringBuilder.append(indent);
						XmlHelper.AppendProperty(stringBuilder, i, PromptFieldAttribute.ReferenceName.name(), fieldRefName);
					}
					Datasource datasource = queryValueProvider.getDatasource();
					string dataSourceConfigurationName = datasource.getDataSourceConfigurationName();
					if (dataSourceConfigurationName != null)
					{
						stringBuilder.append(indent);
						XmlHelper.AppendProperty(stringBuilder, i, PromptFieldAttribute.DataSourceName.name(), dataSourceConfigurationName);
					}
					PromptField parent = queryValueProvider.getParent();
					if (parent != null)
					{
						string text3 = "cascading parent";
						XmlHelper.AppendProperty(stringBuilder, i, parent, text3);
					}
				}
				else if (defaultValueProvider is CascadingValueProvider)
				{
					XmlHelper.AppendAttribute(stringBuilder, "type", "cascading");
					stringBuilder.append(">\n");
					CascadingValueProvider cascadingValueProvider = (CascadingValueProvider)defaultValueProvider;
					stringBuilder.append(indent);
					XmlHelper.AppendProperty(stringBuilder, i, PromptFieldAttribute.SortType.name(), XmlHelper.IntToString(cascadingValueProvider.getSortType()));
					stringBuilder.append(indent);
					string text3 = "dynamic value field";
					XmlHelper.AppendProperty(stringBuilder, i, cascadingValueProvider.getValues(), text3);
					if (cascadingValueProvider.getDescriptions() != null)
					{
						stringBuilder.append(indent);
						text3 = "dynamic description field";
						XmlHelper.AppendProperty(stringBuilder, i, cascadingValueProvider.getDescriptions(), text3);
					}
					stringBuilder.append(indent);
					text3 = "cascading parent";
					XmlHelper.AppendProperty(stringBuilder, i, cascadingValueProvider.getParent(), text3);
				}
				else if (defaultValueProvider is FieldValueProvider)
				{
					XmlHelper.AppendAttribute(stringBuilder, "type", "field");
					stringBuilder.append(">\n");
					FieldValueProvider fieldValueProvider = (FieldValueProvider)defaultValueProvider;
					stringBuilder.append(indent);
					XmlHelper.AppendProperty(stringBuilder, i, PromptFieldAttribute.SortType.name(), XmlHelper.IntToString(fieldValueProvider.getSortType()));
					stringBuilder.append(indent);
					string text3 = "dynamic value field";
					XmlHelper.AppendProperty(stringBuilder, i, fieldValueProvider.getValues(), text3);
					if (fieldValueProvider.getDescriptions() != null)
					{
						stringBuilder.append(indent);
						text3 = "dynamic description field";
						XmlHelper.AppendProperty(stringBuilder, i, fieldValueProvider.getDescriptions(), text3);
					}
				}
				else
				{
					// A provider of another class is written as an empty element, with a debug
					// message.
					stringBuilder.append(">\n");
					if (BaseUtils.isDebug())
					{
						BaseUtils.debug("could not save dynamic value provider");
					}
				}
				stringBuilder.append(new StringBuilder().append(indent).append("<").append("/")
					.append("DefaultValueProvider")
					.append(">\n")
					.toString());
			}
			else
			{
				if (defaultValueList != null)
				{
					int defaultValueCount = getDefaultValueCount();
					stringBuilder.append(new StringBuilder().append(indent).append("<").append("DefaultPromptValues")
						.append(">\n")
						.toString());
					string[] promptValueDescriptions = getPromptValueDescriptions();
					for (int j = 0; j < defaultValueCount; j++)
					{
						stringBuilder.append(new StringBuilder().append(indent).append(indent).append("<")
							.append("DefaultValue")
							.toString());
						// A description attribute is written only when it is present and not
						// empty.
						if (promptValueDescriptions != null && promptValueDescriptions.Length > j && promptValueDescriptions[j] != null && !String.instancehelper_equals(promptValueDescriptions[j], ""))
						{
							stringBuilder.append(XmlHelper.FormatAttribute("description", promptValueDescriptions[j]));
						}
						DefaultValue defaultValue = getDefaultValue(j);
						if (defaultValue is FormulaDefaultValue)
						{
							// A formula default is written as an element holding the formula text
							// and a BasicSyntax property. That property is 1002 when the default
							// uses basic syntax and 1001 otherwise, and parseElement and
							// parseEndElement read it back.
							stringBuilder.append(">\n");
							stringBuilder.append(new StringBuilder().append(indent).append(indent).append(indent)
								.append(XmlHelper.FormatTextElement(((FormulaDefaultValue)defaultValue).getFormulaText()))
								.append("\n")
								.toString());
							stringBuilder.append(new StringBuilder().append(indent).append(indent).append(indent)
								.toString());
							XmlHelper.AppendProperty(stringBuilder, 0, FormulaField.FormulaFieldProperty.BasicSyntax.name(), XmlHelper.IntToString((!((FormulaDefaultValue)defaultValue).isBasicSyntax()) ? 1001 : 1002));
							stringBuilder.append(new StringBuilder().append(indent).append(indent).append("<")
								.append("/")
								.append("DefaultValue")
								.append(">\n")
								.toString());
						}
						else
						{
							// A plain default is written as a self-closing element whose value
							// attribute is the formula text for the value. parseElement rebuilds
							// it with createDefaultValueFromFormula.
							stringBuilder.append(XmlHelper.FormatAttribute("value", PromptUtils.parsePrompt(defaultValue.getValue(), getPromptType())));
							stringBuilder.append("/>\n");
						}
					}
					stringBuilder.append(new StringBuilder().append(indent).append("<").append("/")
						.append("DefaultPromptValues")
						.append(">\n")
						.toString());
				}
			}
			// Nothing is printed when no property or element was produced.
			if (stringBuilder.length() > 0)
			{
				pw.print(stringBuilder);
			}
		}

		public override void parseText(string text, Map parserMap)
		{
			// Inside a formula default, which parseElement marked through "defaultvaluetype", the
			// element text is kept in the map as the formula text for parseEndElement. Other text
			// goes to the base Field.
			if (String.instancehelper_equals("formula", parserMap.get("defaultvaluetype")))
			{
				parserMap.put("defaultvalueformulatext", text);
			}
			else
			{
				base.parseText(text, parserMap);
			}
		}

		/// <summary>
		/// Handles one child element by matching its tag to a PromptFieldAttribute, and mostly
		/// applies it through the public setters, so their checks run during loading. Only a
		/// DefaultValueProvider tag returns a node parser; the other tags return null. A tag with
		/// no matching constant, or a failing setter, is logged and skipped.
		/// </summary>
		public override NodeParser parseElement(XMLTag group, string tag, Attributes atts, Map parserMap)
		{
			try
			{
				PromptFieldAttribute attribute = PromptFieldAttribute.valueOf(tag);
				string attributeValue = atts.getValue("value");
				if (attribute == PromptFieldAttribute.DefaultValue)
				{
					// Default values are taken only inside a DefaultPromptValues group. With a
					// value attribute the default is built at once; without one it is a formula
					// default, and its type and description are held in the map until
					// parseEndElement.
					if (group == XMLTag.DefaultPromptValues)
					{
						string value2 = atts.getValue("value");
						string value3 = atts.getValue("description");
						if (value2 != null)
						{
							DefaultValue defaultValue = DefaultValue.createDefaultValueFromFormula(value2, value3, Definition.getEngine());
							addDefaultValueInternal(defaultValue);
						}
						else
						{
							parserMap.put("defaultvaluetype", "formula");
							parserMap.put("defaultvaluedescription", value3);
						}
					}
				}
				else if (attribute == PromptFieldAttribute.BasicSyntax)
				{
					parserMap.put("defaultvalueformulasyntax", Integer.valueOf(attributeValue));
				}
				else if (attribute == PromptFieldAttribute.Name)
				{
					setName(attributeValue);
				}
				else if (attribute == PromptFieldAttribute.PromptText)
				{
					setPromptText(attributeValue);
				}
				else if (attribute == PromptFieldAttribute.AllowMultipleValues)
				{
					setAllowMultipleValues(Boolean.valueOf(attributeValue).booleanValue());
				}
				else if (attribute == PromptFieldAttribute.DiscreteOrRange)
				{
					setDiscreteOrRangeType(Integer.valueOf(attributeValue).intValue());
				}
				else if (attribute == PromptFieldAttribute.DescriptionOnly)
				{
					setDescriptionOnly(Boolean.valueOf(attributeValue).booleanValue());
				}
				else if (attribute == PromptFieldAttribute.UseRange)
				{
					setUseRange(Boolean.valueOf(attributeValue).booleanValue());
				}
				else if (attribute == PromptFieldAttribute.EditMask)
				{
					editMask = attributeValue;
				}
				else if (attribute == PromptFieldAttribute.AllowEditing)
				{
					setEditable(Boolean.valueOf(attributeValue).booleanValue());
				}
				else if (attribute == PromptFieldAttribute.Id)
				{
					linkId = Integer.valueOf(attributeValue);
				}
				else if (attribute == PromptFieldAttribute.TablesourceName)
				{
					try
					{
						tableSource = Definition.GetDatabaseTables().getTablesource(attributeValue);
					}
					catch (ReportException ex)
					{
						BaseUtils.error(ex);
					}
				}
				else if (attribute == PromptFieldAttribute.SprocParameterName)
				{
					storedProcParameterName = attributeValue;
					if (String.instancehelper_length(String.instancehelper_trim(storedProcParameterName)) == 0)
					{
						storedProcParameterName = name;
					}
				}
				else if (attribute == PromptFieldAttribute.MinRange)
				{
					minRangeValue = parseRangeValue(attributeValue);
				}
				else if (attribute == PromptFieldAttribute.MaxRange)
				{
					maxRangeValue = parseRangeValue(attributeValue);
				}
				else if (attribute == PromptFieldAttribute.DefaultValueProviderType)
				{
					// The provider is created empty, and the returned object parses its child
					// elements. The engine and the provider are placed in the map so
					// parseEndElement can validate and install the provider later. An unknown type
					// stores and returns null.
					string providerType = atts.getValue("type");
					parserMap.put(ParserKey.CurrentEngine.name(), Definition.getEngine());
					SQLValueProvider sQLValueProvider = null;
					if (String.instancehelper_equals("sql", providerType))
					{
						sQLValueProvider = new QueryValueProvider();
					}
					else if (String.instancehelper_equals("cascading", providerType))
					{
						sQLValueProvider = new CascadingValueProvider();
					}
					else if (String.instancehelper_equals("field", providerType))
					{
						sQLValueProvider = new FieldValueProvider();
					}
					parserMap.put(ParserKey.CurrentDefaultValueProvider.name(), sQLValueProvider);
					return sQLValueProvider;
				}
			}
			catch (ReportException ex)
			{
				BaseUtils.printStackTrace(ex);
			}
			catch (IllegalArgumentException ex)
			{
				BaseUtils.printStackTrace(ex);
			}
			return null;
		}

		/// <summary>
		/// Finishes a formula default at the end of a DefaultValue tag. At the end of any other tag
		/// it installs a pending provider, then runs applyDefaultValues, then hands the tag to the
		/// base Field.
		/// </summary>
		public override void parseEndElement(XMLTag group, string tag, Map parserMap)
		{
			if (String.instancehelper_equals(XMLTag.DefaultValue.name(), tag))
			{
				string text = (string)parserMap.get("defaultvalueformulatext");
				Integer integer = (Integer)parserMap.get("defaultvalueformulasyntax");
				string text2 = (string)parserMap.get("defaultvaluedescription");
				// The default is built only when text, syntax and the formula marker are all
				// present. A formula field named "defaultvalueformula" is added to the engine's
				// fields to hold it, and the syntax read from BasicSyntax is applied to it.
				if (text != null && integer != null && String.instancehelper_equals("formula", parserMap.get("defaultvaluetype")))
				{
					try
					{
						FormulaField formulaField = Definition.getEngine().getFields().addFormulaField("defaultvalueformula", text, 3);
						formulaField.setSyntax(integer.intValue());
						FormulaDefaultValue formulaDefaultValue = DefaultValue.createFormulaFieldDefaultValueFromFormula(formulaField, text2, getValueType(), Definition.getEngine());
						addDefaultValueInternal(formulaDefaultValue);
					}
					catch (ReportException e)
					{
						BaseUtils.printStackTrace(e);
					}
				}
				// The per-default keys are removed whether or not a default was built, so the next
				// DefaultValue starts clean.
				parserMap.remove("defaultvalueformulatext");
				parserMap.remove("defaultvaluedescription");
				parserMap.remove("defaultvalueformulasyntax");
				parserMap.remove("defaultvaluetype");
				base.parseEndElement(group, tag, parserMap);
				return;
			}
			DynamicValueProvider dynamicValueProvider = (DynamicValueProvider)parserMap.get(ParserKey.CurrentDefaultValueProvider.name());
			if (dynamicValueProvider != null)
			{
				try
				{
					if (dynamicValueProvider is CascadingValueProvider)
					{
						CascadingValueProvider cascadingValueProvider = (CascadingValueProvider)dynamicValueProvider;
						// An incomplete provider is dropped with a warning, and the method returns
						// before applyDefaultValues and the base call. The finally block still
						// removes the map entry, so the provider is not retried at the next end
						// tag.
						if (cascadingValueProvider.getParent() == null || cascadingValueProvider.getParent().getDefaultValueProvider() == null || cascadingValueProvider.getValues() == null)
						{
							BaseUtils.warning(new StringBuilder().append("could not read cascading prompt: parent - ").append(cascadingValueProvider.getParent()).append("; values - ").append(cascadingValueProvider.getValues())
								.toString());
							return;
						}
					}
					else if (dynamicValueProvider is FieldValueProvider)
					{
						FieldValueProvider fieldValueProvider = (FieldValueProvider)dynamicValueProvider;
						if (fieldValueProvider.getValues() == null)
						{
							BaseUtils.warning(new StringBuilder().append("could not read dynamic prompt: values - ").append(fieldValueProvider.getValues()).toString());
							return;
						}
					}
					else if (dynamicValueProvider is QueryValueProvider)
					{
						QueryValueProvider queryValueProvider = (QueryValueProvider)dynamicValueProvider;
						if (queryValueProvider.getQuery() == null || queryValueProvider.getDatasource() == null)
						{
							BaseUtils.warning(new StringBuilder().append("could not read dynamic query-based prompt: sql - ").append(queryValueProvider.getQuery()).append("; datasource - ")
								.append(queryValueProvider.getDatasource())
								.toString());
							return;
						}
					}
					// Installing the provider drops any static defaults read earlier and rebuilds
					// references.
					setDefaultValueProvider(dynamicValueProvider);
				}
				finally
				{
					parserMap.remove(ParserKey.CurrentDefaultValueProvider.name());
				}
			}
			applyDefaultValues();
			base.parseEndElement(group, tag, parserMap);
		}

		/// <summary>
		/// The referenced-object methods from here on are handed straight to referenceTracker,
		/// which keeps the list.
		/// </summary>
		public virtual void removeReferencedObject(ReferencedObject reference)
		{
			referenceTracker.removeReferencedObject(reference);
		}

		public virtual int getReferencedObjectCount()
		{
			return referenceTracker.getReferencedObjectCount();
		}

		public virtual ReferencedObject[] getReferencedObjects()
		{
			return referenceTracker.getReferencedObjects();
		}

		public int getRealReferencedObjectCount()
		{
			return referenceTracker.getRealReferencedObjectCount();
		}

		/// <summary>
		/// Creates a new prompt field in the same report with a copy of these settings and returns
		/// it. Static defaults are cloned one by one, and providers are rebuilt with the same
		/// query, fields and parent. A ReportException during the copy becomes an
		/// IllegalArgumentException naming the new field.
		/// </summary>
		public override Field duplicate(string name)
		{
			try
			{
				PromptField promptField = Definition.getFields().addPromptField(name, getPromptText(), getPromptType());
				promptField.setAllowMultipleValues(getAllowMultipleValues());
				promptField.setDescriptionOnly(isDescriptionOnly());
				promptField.setDiscreteOrRangeType(getDiscreteOrRangeType());
				promptField.setEditable(isEditable());
				promptField.setUseRange(getUseRange());
				if (getUseRange())
				{
					// The max is set first, while the new field's min is still null, so the pair
					// validates. Setting the min afterwards checks it against that max.
					promptField.setMaxRangeValue(getMaxRangeValue());
					promptField.setMinRangeValue(getMinRangeValue());
				}
				if (getDefaultValueProvider() == null)
				{
					DefaultValue[] defaultValues = getDefaultValues();
					if (defaultValues != null)
					{
						DefaultValue[] array = defaultValues;
						for (int i = 0; i < array.Length; i++)
						{
							DefaultValue defaultValue = array[i];
							try
							{
								// A default that cannot be cloned is logged and skipped, and the
								// rest are still copied.
								promptField.addDefaultValue((DefaultValue)defaultValue.clone());
							}
							catch (CloneNotSupportedException ex)
							{
								BaseUtils.printStackTrace(ex);
							}
						}
					}
				}
				else if (defaultValueProvider is QueryValueProvider)
				{
					QueryValueProvider queryValueProvider = (QueryValueProvider)getDefaultValueProvider();
					promptField.setDefaultValueProvider(new QueryValueProvider(queryValueProvider.getQuery(), queryValueProvider.getDatasource()));
				}
				else if (defaultValueProvider is CascadingValueProvider)
				{
					CascadingValueProvider cascadingValueProvider = (CascadingValueProvider)getDefaultValueProvider();
					promptField.setDefaultValueProvider(new CascadingValueProvider(cascadingValueProvider.getParent(), cascadingValueProvider.getParentSource(), cascadingValueProvider.getValues(), cascadingValueProvider.getDescriptions(), cascadingValueProvider.getSortType()));
				}
				else if (defaultValueProvider is FieldValueProvider)
				{
					FieldValueProvider fieldValueProvider = (FieldValueProvider)getDefaultValueProvider();
					promptField.setDefaultValueProvider(new FieldValueProvider(fieldValueProvider.getValues(), fieldValueProvider.getDescriptions(), fieldValueProvider.getSortType()));
				}
				else
				{
					// A provider of any other class is not copied; the new field ends up with no
					// defaults at all.
					BaseUtils.warning(new StringBuilder().append("cannot duplicate default value provider while duplicating ").append(getName()).append(" - using no default value provider instead...")
						.toString());
				}
				return promptField;
			}
			catch (ReportException cause)
			{
				string mMsg = new StringBuilder().append("cannot duplicate prompt field with name ").append(name).toString();
				throw new IllegalArgumentException(mMsg, cause);
			}
		}

		public virtual Evaluable getFormulaAst()
		{
			return formulaAst;
		}

		/// <summary>
		/// Copies the stored procedure parameter name, and the table source with the same alias in
		/// toField's own report. When the alias is not found there, toField keeps its table source,
		/// and a lookup error is only logged.
		/// </summary>
		public virtual void copySPParametersTo(PromptField toField)
		{
			if (storedProcParameterName != null)
			{
				toField.storedProcParameterName = storedProcParameterName;
			}
			if (tableSource != null)
			{
				try
				{
					TableSource tablesource = toField.Definition.GetDatabaseTables().getTablesource(tableSource.getAlias());
					if (tablesource != null)
					{
						toField.tableSource = tablesource;
					}
				}
				catch (ReportException ex)
				{
					BaseUtils.warning(ex);
				}
			}
		}

		/// <summary>
		/// Keys, used by name, for values that parseElement places in the parser map and
		/// parseEndElement reads back. It is an enum-style class with fixed instances and ordinals.
		/// </summary>
		[System.Serializable]
		internal sealed class ParserKey : Enum
		{
			public static PromptField.ParserKey CurrentEngine;

			public static PromptField.ParserKey CurrentDefaultValueProvider;

			private static PromptField.ParserKey[] allValues;

			private ParserKey(string name, int ordinal)
				: base(name, ordinal)
			{
			}

			public static PromptField.ParserKey[] values()
			{
				// A clone is returned, so callers cannot change the shared array.
				return (PromptField.ParserKey[])allValues.Clone();
			}

			public static PromptField.ParserKey valueOf(string name)
			{
				return (PromptField.ParserKey)Enum.valueOf(ClassLiteral<PromptField.ParserKey>.Value, name);
			}

			static ParserKey()
			{
				CurrentEngine = new PromptField.ParserKey("CurrentEngine", 0);
				CurrentDefaultValueProvider = new PromptField.ParserKey("CurrentDefaultValueProvider", 1);
				allValues = new PromptField.ParserKey[]
				{
					CurrentEngine,
					CurrentDefaultValueProvider
				};
			}
		}

		/// <summary>
		/// Names of the XML elements and properties for a prompt field. parseElement maps tags to
		/// it with valueOf, and WriteContent uses name() for the property names it writes.
		/// </summary>
		[System.Serializable]
		internal sealed class PromptFieldAttribute : Enum
		{
			public static PromptField.PromptFieldAttribute DefaultValue;

			public static PromptField.PromptFieldAttribute Name;

			public static PromptField.PromptFieldAttribute AllowMultipleValues;

			public static PromptField.PromptFieldAttribute DiscreteOrRange;

			public static PromptField.PromptFieldAttribute DescriptionOnly;

			public static PromptField.PromptFieldAttribute EditMask;

			public static PromptField.PromptFieldAttribute PromptText;

			public static PromptField.PromptFieldAttribute UseRange;

			public static PromptField.PromptFieldAttribute MinRange;

			public static PromptField.PromptFieldAttribute MaxRange;

			public static PromptField.PromptFieldAttribute AllowEditing;

			public static PromptField.PromptFieldAttribute SortType;

			public static PromptField.PromptFieldAttribute Id;

			public static PromptField.PromptFieldAttribute TablesourceName;

			public static PromptField.PromptFieldAttribute SprocParameterName;

			public static PromptField.PromptFieldAttribute DefaultPromptValues;

			public static PromptField.PromptFieldAttribute DefaultValueProviderType;

			public static PromptField.PromptFieldAttribute Query;

			public static PromptField.PromptFieldAttribute ReferenceName;

			public static PromptField.PromptFieldAttribute DataSourceName;

			public static PromptField.PromptFieldAttribute Reference;

			public static PromptField.PromptFieldAttribute BasicSyntax;

			public static PromptField.PromptFieldAttribute ShortName;

			private static PromptField.PromptFieldAttribute[] allValues;

			public static PromptField.PromptFieldAttribute valueOf(string name)
			{
				return (PromptField.PromptFieldAttribute)Enum.valueOf(ClassLiteral<PromptField.PromptFieldAttribute>.Value, name);
			}

			private PromptFieldAttribute(string name, int ordinal)
				: base(name, ordinal)
			{
			}

			public static PromptField.PromptFieldAttribute[] values()
			{
				return (PromptField.PromptFieldAttribute[])allValues.Clone();
			}

			static PromptFieldAttribute()
			{
				DefaultValue = new PromptField.PromptFieldAttribute("DefaultValue", 0);
				Name = new PromptField.PromptFieldAttribute("Name", 1);
				AllowMultipleValues = new PromptField.PromptFieldAttribute("AllowMultipleValues", 2);
				DiscreteOrRange = new PromptField.PromptFieldAttribute("DiscreteOrRange", 3);
				DescriptionOnly = new PromptField.PromptFieldAttribute("DescriptionOnly", 4);
				EditMask = new PromptField.PromptFieldAttribute("EditMask", 5);
				PromptText = new PromptField.PromptFieldAttribute("PromptText", 6);
				UseRange = new PromptField.PromptFieldAttribute("UseRange", 7);
				MinRange = new PromptField.PromptFieldAttribute("MinRange", 8);
				MaxRange = new PromptField.PromptFieldAttribute("MaxRange", 9);
				AllowEditing = new PromptField.PromptFieldAttribute("AllowEditing", 10);
				SortType = new PromptField.PromptFieldAttribute("SortType", 11);
				Id = new PromptField.PromptFieldAttribute("Id", 12);
				TablesourceName = new PromptField.PromptFieldAttribute("TablesourceName", 13);
				SprocParameterName = new PromptField.PromptFieldAttribute("SprocParameterName", 14);
				DefaultPromptValues = new PromptField.PromptFieldAttribute("DefaultPromptValues", 15);
				// This constant's name is "DefaultValueProvider", not its field name, so valueOf
				// on the element tag WriteContent writes returns this constant.
				DefaultValueProviderType = new PromptField.PromptFieldAttribute("DefaultValueProvider", 16);
				Query = new PromptField.PromptFieldAttribute("Query", 17);
				ReferenceName = new PromptField.PromptFieldAttribute("ReferenceName", 18);
				DataSourceName = new PromptField.PromptFieldAttribute("DataSourceName", 19);
				Reference = new PromptField.PromptFieldAttribute("Reference", 20);
				BasicSyntax = new PromptField.PromptFieldAttribute("BasicSyntax", 21);
				ShortName = new PromptField.PromptFieldAttribute("ShortName", 22);
				// The array is in ordinal order and backs values(), which hands out clones of it.
				allValues = new PromptField.PromptFieldAttribute[]
				{
					DefaultValue,
					Name,
					AllowMultipleValues,
					DiscreteOrRange,
					DescriptionOnly,
					EditMask,
					PromptText,
					UseRange,
					MinRange,
					MaxRange,
					AllowEditing,
					SortType,
					Id,
					TablesourceName,
					SprocParameterName,
					DefaultPromptValues,
					DefaultValueProviderType,
					Query,
					ReferenceName,
					DataSourceName,
					Reference,
					BasicSyntax,
					ShortName
				};
			}
		}
	}
}
