/*
 * Serves as the abstract base for prompt values: each holds a type code, a description and a flag
 * that shows the description alone. Subclasses supply the value, its string forms and its initial
 * state. toString joins the subclass's value string with the description. A static constructor
 * builds one shared NumberFormat and a set of date, date-time and time formats, which all
 * instances and the public static properties share, and constructors widen the NumberFormat's
 * digit limits at each construction. Serialization goes through the IKVM serialization helper in
 * both directions.
 */
using System.Runtime.Serialization;
using System.Security;
using ikvm.@internal;
using ikvm.runtime;
using java.lang;
using java.text;
using java.util;
using cytanor.annotations;
using IKVM.Attributes;
using IKVM.Runtime;
namespace cytanor.viewer
{
	[System.Serializable]
	[SourceFile("SourceFile")]
	[JsonData(new object[] { (byte)64, "Lcom/solrivik/annotations/JsonData;" })]
	[Implements(new string[] { "java.io.Serializable" })]
	public abstract class PromptValue : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		
		
		private const long serialVersionUID = 1414213562373095L;
		
		// Shared by all instances; initFormats raises its integer and fraction limits to 99 digits
		// whenever an instance is constructed.
		public static NumberFormat NUMBERFORMAT;
		
		// Each choice format below is a FormatChooser built from a list of candidate formats plus
		// one separate format, as set up in the static constructor.
		internal static Format DateChoiceFormat;
		
		internal static Format DateTimeWithSecondsFormat;
		
		internal static Format DateTimeNoSecondsFormat;
		
		internal static Format DateTimeChoiceFormat;
		
		internal static Format TimeChoiceFormat;
		
		private string description;
		
		private int type;
		
		private bool onlyDescription = false;
		
		public abstract string getStringRepresentation();
		
		public abstract object getValue();

		public abstract object getSQLTypedValue();

		public static void ResetStatics()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 107, 130, 100, 142
		})]
		internal static string getValueString(PromptValue promptValue)
		{
			// A null prompt yields the localized "prompt.none" message instead of a value string.
			if (promptValue == null)
			{
				return i18n.Messages.getMsg("prompt.none");
			}
			return promptValue.getValueString();
		}
		
		[LineNumberTable(225)]
		public virtual int getType()
		{
			return type;
		}
		
		[Modifiers(Modifiers.Abstract)]
		internal abstract string getValueString();

		[LineNumberTable(new byte[]
		{
			159, 115, 98, 108, 109, 111, 109, 101,
			127, 16, 205
		})]
		internal static DateFormat fourDigitYear(DateFormat dateFormat)
		{
			// Patterns that already contain "yyyy", or contain no "yy", are left alone; otherwise
			// "yy" is doubled at its first position, so "M/d/yy" becomes "M/d/" + "yy" + "yy" =
			// "M/d/yyyy". The format is changed in place and also returned; formats that are not
			// SimpleDateFormat come back unchanged.
			if (dateFormat is SimpleDateFormat)
			{
				string text = ((SimpleDateFormat)dateFormat).toPattern();
				if (String.instancehelper_indexOf(text, "yyyy") == -1)
				{
					int num = String.instancehelper_indexOf(text, "yy");
					if (num != -1)
					{
						string pattern =  String.instancehelper_substring(text, 0, num) + "yy" + String.instancehelper_substring(text, num);
						((SimpleDateFormat)dateFormat).applyPattern(pattern);
					}
				}
			}
			return dateFormat;
		}
		
		[LineNumberTable(205)]
		public virtual string getDescription()
		{
			return description;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 111, 130, 109, 111
		})]
		private static void initFormats()
		{
			// These calls change the static NUMBERFORMAT, so their effect reaches every
			// PromptValue; repeating them at each construction gives the same result.
			NUMBERFORMAT.setMaximumFractionDigits(99);
			NUMBERFORMAT.setMaximumIntegerDigits(99);
		}
		
		// Called only by the type-only constructor, before any subclass constructor body runs.
		[Modifiers(Modifiers.Abstract)]
		internal abstract void initValue();
		
		[LineNumberTable(236)]
		public virtual bool isOnlyDescription()
		{
			return onlyDescription;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 121, 66, 233, 50, 236, 79, 104,
			103, 104
		})]
		public PromptValue(int type)
		{
			description = "";
			this.type = type;
			initValue();
			initFormats();
		}
		
		[LineNumberTable(new byte[]
		{
			159, 118, 98, 233, 37, 236, 92, 104,
			104, 104
		})]
		public PromptValue(string description, int type)
		{
			this.description = "";
			this.description = description;
			this.type = type;
			initFormats();
		}
		
		[LineNumberTable(new byte[]
		{
			159, 96, 66, 104, 135, 119, 105, 156,
			159, 0, 131
		})]
		public override string toString()
		{
			// With value string "5" and description "Five", the result is "5 - Five", or just
			// "Five" when onlyDescription is set; a null or empty description gives "5".
			string text = getValueString();
			string text2 = "";
			if (getDescription() != null && String.instancehelper_length(getDescription()) > 0)
			{
				if (!isOnlyDescription())
				{
					text2 = text + " - ";
				}
				return text2 + getDescription();
			}
			return text;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 89, 162, 104
		})]
		public virtual void setDescription(string description)
		{
			this.description = description;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 81, 161, 67, 104
		})]
		public virtual void setOnlyDescription(bool onlyDescription)
		{
			bool flag = onlyDescription;
			int value = flag ? 1 : 0;
			this.onlyDescription = (value != 0);
		}
		
		[LineNumberTable(new byte[]
		{
			159, 135, 130, 203, 106, 106, 111, 104,
			213, 210, 210, 108, 147, 147, 107, 106,
			106, 111, 246, 69, 106, 106, 104, 240, 61
		})]
		static PromptValue()
		{
			// NUMBERFORMAT is created first because initFormats uses it; in java.text.DateFormat,
			// style 3 is SHORT and 2 is MEDIUM.
			NUMBERFORMAT = NumberFormat.getInstance();
			DateChoiceFormat = new FormatChooser(new Format[]
			{
				DateFormat.getDateInstance(3),
				fourDigitYear(DateFormat.getDateInstance(3)),
				DateFormat.getDateInstance(2)
			}, fourDigitYear(DateFormat.getDateInstance(3)));
			// These two must be assigned before DateTimeChoiceFormat, which lists
			// DateTimeWithSecondsFormat as a candidate and also passes it as its separate format.
			DateTimeWithSecondsFormat = fourDigitYear(DateFormat.getDateTimeInstance(3, 2));
			DateTimeNoSecondsFormat = fourDigitYear(DateFormat.getDateTimeInstance(3, 3));
			DateTimeChoiceFormat = new FormatChooser(new Format[]
			{
				DateFormat.getDateTimeInstance(3, 2),
				DateTimeWithSecondsFormat,
				DateFormat.getDateTimeInstance(3, 3),
				DateTimeNoSecondsFormat,
				DateFormat.getDateTimeInstance(2, 3),
				DateFormat.getDateTimeInstance(2, 2),
				DateFormat.getDateInstance(3),
				fourDigitYear(DateFormat.getDateInstance(3)),
				DateFormat.getDateInstance(2)
			}, DateTimeWithSecondsFormat);
			// Time values get MEDIUM and SHORT candidates, with a separate MEDIUM instance as the
			// extra format.
			TimeChoiceFormat = new FormatChooser(new Format[]
			{
				DateFormat.getTimeInstance(2),
				DateFormat.getTimeInstance(3)
			}, DateFormat.getTimeInstance(2));
		}
		
		[HideFromJava]
		public static implicit operator java.io.Serializable(PromptValue value)
		{
			java.io.Serializable result;
			result.__ref__ = value;
			return result;
		}
		
		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes fields through IKVM's Java serialization bridge; the protected constructor
			// below reads them back the same way.
			ikvm.@internal.Serialization.writeObject(this, info);
		}
		
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}
		
		[HideFromJava]
		protected PromptValue(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
		
		// Public read-only views of the shared static formats, so every caller gets the same
		// instances.
		[Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Public)]
		public static Format DATEFORMAT
		{
			[HideFromJava]
			get
			{
				return PromptValue.DateChoiceFormat;
			}
		}
		
		[Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Public)]
		public static Format DATETIME_FOUR_DIGIT_YEAR_WITH_SECONDS
		{
			[HideFromJava]
			get
			{
				return PromptValue.DateTimeWithSecondsFormat;
			}
		}
		
		[Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Public)]
		public static Format DATETIME_FOUR_DIGIT_YEAR_NO_SECONDS
		{
			[HideFromJava]
			get
			{
				return PromptValue.DateTimeNoSecondsFormat;
			}
		}
		
		[Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Public)]
		public static Format DATETIMEFORMAT
		{
			[HideFromJava]
			get
			{
				return PromptValue.DateTimeChoiceFormat;
			}
		}
		
		[Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Public)]
		public static Format TIMEFORMAT
		{
			[HideFromJava]
			get
			{
				return PromptValue.TimeChoiceFormat;
			}
		}
	}
}
