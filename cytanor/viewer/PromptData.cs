using java.util;

namespace cytanor.viewer
{
	/// <summary>
	/// One prompt of a report as the viewer receives it (token 80, or from the engine in the same
	/// process): its name and texts, the value type, whether it takes a range, discrete or several
	/// values, the default values with their descriptions, the limits, and the value the user
	/// chose. A prompt the report does not use keeps its slot as an empty PromptData(true).
	/// </summary>
	public class PromptData : java.lang.Object
	{
		private readonly bool notUsed;

		private string name;

		private string displayName;

		private string subreportName;

		private string promptText;

		private string[] defaultValues;

		private string[] descriptions;

		/// <summary>The value type (PromptValue types; 8 is a boolean prompt).</summary>
		public int type;

		private bool discrete;

		internal bool rangeAllowed;

		internal bool multipleAllowed;

		private bool changeable;

		private bool onlyDescriptions;

		private bool informix;

		private string editMask;

		/// <summary>The lower limit as a value of the prompt's type, or null.</summary>
		internal SinglePromptValue minValue;

		/// <summary>The upper limit, or null.</summary>
		internal SinglePromptValue maxValue;

		private string cascadingParent;

		private Vector defaultValuesField;

		/// <summary>The value the user chose (single, range or multiple), or null.</summary>
		internal PromptValue currentValue;

		public PromptData(bool notUsed)
		{
			this.notUsed = notUsed;
		}

		/// <summary>The fields in the order of the prompt packet (TokenReader.readPrompts).</summary>
		public PromptData(string name, string subreportName, string promptText, string[] defaultValues, string[] descriptions, int type, bool discrete, bool range, bool multi, bool changeable, bool onlyDescriptions, bool informix, string editMask, string minValue, string maxValue)
			: this(name, null, subreportName, promptText, defaultValues, descriptions, type, discrete, range, multi, changeable, onlyDescriptions, informix, editMask, minValue, maxValue)
		{
		}

		public PromptData(string name, string displayName, string subreportName, string promptText, string[] defaultValues, string[] descriptions, int type, bool discrete, bool range, bool multi, bool changeable, bool onlyDescriptions, bool informix, string editMask, string minValue, string maxValue)
		{
			this.name = name;
			this.displayName = displayName;
			this.subreportName = subreportName;
			this.promptText = promptText;
			this.defaultValues = defaultValues;
			this.descriptions = descriptions;
			this.type = type;
			this.discrete = discrete;
			this.rangeAllowed = range;
			this.multipleAllowed = multi;
			this.changeable = changeable;
			this.onlyDescriptions = onlyDescriptions;
			this.informix = informix;
			this.editMask = editMask;
			this.minValue = (minValue == null || minValue.Length == 0) ? null : new SinglePromptValue(type, minValue);
			this.maxValue = (maxValue == null || maxValue.Length == 0) ? null : new SinglePromptValue(type, maxValue);
		}

		/// <summary>
		/// A copy for the prompt dialog, which edits the copy so that Cancel leaves the prompts as
		/// they were; the chosen value is shared until one is set on the copy.
		/// </summary>
		public PromptData(PromptData other)
		{
			notUsed = other.notUsed;
			name = other.name;
			displayName = other.displayName;
			subreportName = other.subreportName;
			promptText = other.promptText;
			defaultValues = other.defaultValues;
			descriptions = other.descriptions;
			type = other.type;
			discrete = other.discrete;
			rangeAllowed = other.rangeAllowed;
			multipleAllowed = other.multipleAllowed;
			changeable = other.changeable;
			onlyDescriptions = other.onlyDescriptions;
			informix = other.informix;
			editMask = other.editMask;
			minValue = other.minValue;
			maxValue = other.maxValue;
			cascadingParent = other.cascadingParent;
			defaultValuesField = other.defaultValuesField;
			currentValue = other.currentValue;
		}

		public virtual bool isNotUsed()
		{
			return notUsed;
		}

		public virtual string getName()
		{
			return name;
		}

		/// <summary>The name shown to the user; the prompt's name where the report gives none.</summary>
		public virtual string getDisplayName()
		{
			return (displayName == null || displayName.Length == 0) ? name : displayName;
		}

		public virtual void setDisplayName(string displayName)
		{
			this.displayName = displayName;
		}


		/// <summary>The prompt text that asks for the value.</summary>
		public virtual string getDescription()
		{
			return promptText;
		}

		public virtual int getType()
		{
			return type;
		}

		public virtual bool isDiscrete()
		{
			return discrete;
		}

		public virtual bool isRange()
		{
			return rangeAllowed;
		}

		public virtual bool isMultipleAllowed()
		{
			return multipleAllowed;
		}

		/// <summary>Whether the user may enter a value that is not among the defaults.</summary>
		public virtual bool isChangeable()
		{
			return changeable;
		}






		public virtual string getCascadingParent()
		{
			return cascadingParent;
		}

		public virtual void setCascadingParent(string cascadingParent)
		{
			this.cascadingParent = cascadingParent;
		}

		/// <summary>
		/// The default values as prompt values of the prompt's type, each with its description
		/// (descriptions pair with values by position); made once, on first use.
		/// </summary>
		public virtual Vector getDefaultValuesField()
		{
			if (defaultValuesField == null && defaultValues != null)
			{
				defaultValuesField = new Vector();
				for (int i = 0; i < defaultValues.Length; i++)
				{
					SinglePromptValue value = new SinglePromptValue(type, defaultValues[i]);
					if (descriptions != null && i < descriptions.Length && descriptions[i] != null)
					{
						value.setDescription(descriptions[i]);
					}
					value.setOnlyDescription(onlyDescriptions);
					defaultValuesField.add(value);
				}
			}
			return defaultValuesField;
		}

		/// <summary>The value the user chose (single, range or multiple), or null.</summary>
		public virtual PromptValue getPromptValueObject()
		{
			return currentValue;
		}

		public virtual void setValues(PromptValue values)
		{
			currentValue = values;
		}

		/// <summary>
		/// Sets the value a (custom) editor gives: a prompt value as it is, any other object as a
		/// single value of the prompt's type, null for none.
		/// </summary>
		public virtual void setChosenValues(object value)
		{
			currentValue = (value == null || value is PromptValue) ? (PromptValue)value : new SinglePromptValue(value, "", type);
		}

		/// <summary>
		/// Whether the value lies within the prompt's limits: a range with both ends, several values
		/// each; a value that cannot be compared counts as within.
		/// </summary>
		internal virtual bool withinLimits(PromptValue value)
		{
			if (value is RangePromptValue)
			{
				RangePromptValue rangeValue = (RangePromptValue)value;
				return withinLimits(rangeValue.getStartValue()) && withinLimits(rangeValue.getEndValue());
			}
			if (value is SinglePromptValue)
			{
				object v = value.getValue();
				return !(minValue != null && Compare(v, minValue.getValue()) < 0) && !(maxValue != null && Compare(v, maxValue.getValue()) > 0);
			}
			return true;
		}

		private static int Compare(object value, object limit)
		{
			if (value == null || limit == null)
			{
				return 0;
			}
			if (value is java.lang.Number && limit is java.lang.Number)
			{
				return java.lang.Double.compare(((java.lang.Number)value).doubleValue(), ((java.lang.Number)limit).doubleValue());
			}
			if (value is java.lang.Comparable && value.GetType() == limit.GetType())
			{
				return ((java.lang.Comparable)value).compareTo(limit);
			}
			return 0;
		}

		/// <summary>The allowed limits, appended to the "not within limits" message.</summary>
		public virtual string getRangeExplanationMsg()
		{
			if (minValue != null && maxValue != null)
			{
				return " [" + PromptValue.getValueString(minValue) + " .. " + PromptValue.getValueString(maxValue) + "]";
			}
			if (minValue != null)
			{
				return " >= " + PromptValue.getValueString(minValue);
			}
			if (maxValue != null)
			{
				return " <= " + PromptValue.getValueString(maxValue);
			}
			return "";
		}

		/// <summary>The edit mask of the input; "password" hides what is typed.</summary>
		public virtual string getEditMask()
		{
			return editMask;
		}

		/// <summary>The prompt's icon in the prompt tree: the "no value" mark until a value is chosen.</summary>
		public virtual javax.swing.Icon getIcon()
		{
			return (currentValue == null) ? ViewerUtils.getImageIcon("icn_null.png") : null;
		}

		/// <summary>
		/// Reads a value given as text (a URL or host property) in the form the values write
		/// themselves: "[a,b]" for several values, "a to b" for a range ("_to" and "to_" leave that
		/// end out), else one value of the prompt's type. Text the type cannot take gives null.
		/// </summary>
		public virtual PromptValue createFromURLPropertyValue(string text)
		{
			try
			{
				string trimmed = java.lang.String.instancehelper_trim(text);
				if (multipleAllowed && java.lang.String.instancehelper_startsWith(trimmed, "[") && java.lang.String.instancehelper_endsWith(trimmed, "]"))
				{
					Vector values = new Vector();
					string inner = java.lang.String.instancehelper_substring(trimmed, 1, trimmed.Length - 1);
					if (inner.Length > 0)
					{
						string[] parts = java.lang.String.instancehelper_split(inner, ",");
						for (int i = 0; i < parts.Length; i++)
						{
							values.add(new SinglePromptValue(type, parts[i]));
						}
					}
					return new MultiPromptValue(values, "", type);
				}
				if (rangeAllowed)
				{
					java.util.regex.Matcher matcher = java.util.regex.Pattern.compile(" (_?)to(_?) ").matcher(trimmed);
					if (matcher.find())
					{
						SinglePromptValue start = new SinglePromptValue(type, java.lang.String.instancehelper_substring(trimmed, 0, matcher.start()));
						SinglePromptValue end = new SinglePromptValue(type, java.lang.String.instancehelper_substring(trimmed, matcher.end()));
						return new RangePromptValue(start, end, matcher.group(1).Length == 0, matcher.group(2).Length == 0, type);
					}
				}
				return new SinglePromptValue(type, trimmed);
			}
			catch (System.Exception)
			{
				return null;
			}
		}

		public override string toString()
		{
			return getDisplayName();
		}
	}
}
