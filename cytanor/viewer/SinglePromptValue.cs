/*
 * Holds one prompt value whose runtime class is fixed by an integer type code, and converts it
 * between display text, a literal form and an object for database calls. parseValue turns text
 * into the typed object kept in value, getValueString renders it back for display with shared
 * static formatters, getStringRepresentation builds the quoted literal form, and getSQLTypedValue
 * adapts calendar-based values for JDBC. The renderers cast value according to the type code
 * without checking, so the object stored must match the type. Equality compares value and
 * description only.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.annotations;
using cytanor.viewer.i18n;
using System.Runtime.CompilerServices;

#pragma warning disable 108, 109

namespace cytanor.viewer
{
    [Serializable]
    [SourceFile("SourceFile")]
    [JsonData(new object[] {
        (byte)64,
        "Lcom/solrivik/annotations/JsonData;"
    })]
    public class SinglePromptValue : PromptValue
    {
        private const long serialVersionUID = 514213561173096L;

        // Payload whose class follows the type code as the code below uses it: Double for 6 and 7,
        // Boolean for 8, String for 11, Calendar for 9 and 15, java.sql.Time for 10. It may be
        // null, which every reader checks first.
        private object value;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void InitializeStatics()
        {
        }

        // Returns the stored object unchanged, so the caller receives the same Calendar or Time
        // instance this object keeps.
        [LineNumberTable(66)]
        public override object getValue()
        {
            return this.value;
        }

        // Stores the given object as is, with no check against type, so a mismatched object only
        // fails later, when a renderer casts it.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
        159,
        131,
        98,
        107,
        104
        })]
        public SinglePromptValue(object value, string description, int type) : base(description, type)
        {
            this.value = value;
        }

        // Leaves value null until setValue, parseValue or initValue assigns it.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
        159,
        134,
        162,
        106
        })]
        public SinglePromptValue(int type) : base(type)
        {
        }

        // The type code takes no part in the comparison, so two instances with equal value and
        // description are equal even when their types differ.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
        159,
        71,
        162,
        105,
        131,
        104,
        99,
        105,
        144,
        147,
        99,
        105,
        101,
        145,
        144
        })]
        public override bool equals(object obj)
        {
            if (!(obj is SinglePromptValue))
            {
                return false;
            }
            SinglePromptValue singlePromptValue = (SinglePromptValue)obj;
            bool flag;
            // Each null check passes only when both sides are null; otherwise Java equals on the
            // other object's field decides.
            if (singlePromptValue.value == null)
            {
                flag = (this.value == null);
            }
            else
            {
                flag = java.lang.Object.instancehelper_equals(singlePromptValue.value, this.value);
            }
            string text = singlePromptValue.getDescription();
            bool flag2;
            if (text == null)
            {
                flag2 = (this.getDescription() == null);
            }
            else
            {
                flag2 = java.lang.String.instancehelper_equals(text, this.getDescription());
            }
            return flag && flag2;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
        159,
        89,
        130,
        105,
        107,
        135,
        135,
        103,
        159,
        28,
        175,
        114,
        127,
        62,
        134,
        114,
        127,
        125,
        134,
        109,
        127,
        54,
        134,
        110,
        105,
        166,
        110,
        147,
        108,
        147,
        169,
        137,
        131,
        105,
        116,
        191,
        8
        })]
        public override string getStringRepresentation()
        {
            // A null value renders as an empty literal, quoted as '' for type 11 and as nothing at
            // all for every other type.
            if (this.getValue() == null)
            {
                if (this.getType() == 11)
                {
                    return "''";
                }
                return "";
            }
            string text = "";
            switch (this.getType())
            {
                case 14:
                    // Type 14 returns String.valueOf of the raw object. Type codes not handled by
                    // the switch fall through and return the empty text.
                    return java.lang.String.valueOf(this.value);
                case 9:
                    {
                        // Date.getYear counts from 1900 and getMonth from 0, so both are shifted;
                        // a month index of 0 prints as 1. Only the day is kept, not the time of
                        // day.
                        java.util.Date date = ((java.util.Calendar)this.getValue()).getTime();
                        text = new java.lang.StringBuilder().append("Date(").append(date.getYear() + 1900).append(",").append(date.getMonth() + 1).append(",").append(date.getDate()).append(")").toString();
                        break;
                    }
                case 15:
                    {
                        java.util.Date date2 = ((java.util.Calendar)this.getValue()).getTime();
                        // Adds hours, minutes and seconds to the date fields, giving six
                        // comma-separated numbers inside DateTime(...).
                        text = new java.lang.StringBuilder().append("DateTime(").append(date2.getYear() + 1900).append(",").append(date2.getMonth() + 1).append(",").append(date2.getDate()).append(",").append(date2.getHours()).append(",").append(date2.getMinutes()).append(",").append(date2.getSeconds()).append(")").toString();
                        break;
                    }
                case 10:
                    {
                        java.sql.Time time = (java.sql.Time)this.getValue();
                        text = new java.lang.StringBuilder().append("Time(").append(time.getHours()).append(",").append(time.getMinutes()).append(",").append(time.getSeconds()).append(")").toString();
                        break;
                    }
                case 8:
                    {
                        java.lang.Boolean boolean_ = (java.lang.Boolean)this.getValue();
                        text = boolean_.ToString();
                        break;
                    }
                case 6:
                case 7:
                    {
                        java.lang.Double double_ = (java.lang.Double)this.getValue();
                        // Infinities cannot be written as plain numbers, so positive infinity
                        // becomes the quoted marker '<' and negative infinity becomes '>'. Any
                        // other value uses the Double's own string form, not the shared number
                        // format.
                        if (double_.doubleValue() == double.PositiveInfinity)
                        {
                            text = "'<'";
                        }
                        else
                        {
                            if (double_.doubleValue() == double.NegativeInfinity)
                            {
                                text = "'>'";
                            }
                            else
                            {
                                text = double_.ToString();
                            }
                        }
                        break;
                    }
                case 11:
                    {
                        // Takes the display text and doubles every single quote before wrapping it
                        // in quotes, so it's becomes 'it''s'.
                        string string_ = this.getValueString();
                        string text2 = java.lang.String.instancehelper_replaceAll(string_, "'", "''");
                        text = new java.lang.StringBuilder().append("'").append(text2).append("'").toString();
                        break;
                    }
            }
            return text;
        }


        // Replaces the payload without checking its class or the type code; initValue and
        // parseValue also call this path for Calendar and Time values.
        [LineNumberTable(new byte[]
        {
        159,
        124,
        130,
        104
        })]
        public virtual void setValue(object defaultValue)
        {
            this.value = defaultValue;
        }

        // Starts with an empty description and parses the text at once, so a malformed string
        // makes construction throw a ViewerException.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "java.lang.Exception"
        })]
        [LineNumberTable(new byte[]
        {
        159,
        128,
        66,
        111,
        106
        })]
        internal SinglePromptValue(int type, string valueString) : base("", type)
        {
            this.parseValue(valueString);
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
        159,
        100,
        130,
        105,
        167,
        191,
        43,
        103,
        134,
        103,
        154,
        103,
        117,
        151,
        181,
        154,
        103,
        144,
        110,
        115,
        142,
        174,
        142,
        143
        })]
        internal override string getValueString()
        {
            // A null payload shows as empty text for every type, including 11.
            if (this.getValue() == null)
            {
                return "";
            }
            // The type is reduced modulo 128 before the switch, so a code of 134 is shown like 6.
            // The other methods switch on the raw code.
            int type = this.getType() % 128;
            java.text.NumberFormat numberFormat;
            switch (type)
            {
                case 6:
                case 7:
                    // Numeric types break out of the switch and are formatted by NUMBERFORMAT
                    // after it; every other case returns directly.
                    numberFormat = SinglePromptValue.NUMBERFORMAT;
                    break;
                case 9:
                    {
                        java.text.Format format = SinglePromptValue.DateChoiceFormat;
                        return format.format(((java.util.Calendar)this.getValue()).getTime());
                    }
                case 15:
                    {
                        java.text.Format format2 = SinglePromptValue.DateTimeChoiceFormat;
                        // DateTimeChoiceFormat is a shared static instance whose fallback is
                        // swapped here on each call. A value with zero seconds is shown without
                        // seconds, and that fallback stays in place for the next caller of the
                        // shared format.
                        if (((java.util.Calendar)this.getValue()).get(java.util.Calendar.SECOND) == 0)
                        {
                            ((FormatChooser)(object)SinglePromptValue.DateTimeChoiceFormat).SetFallback(SinglePromptValue.DateTimeNoSecondsFormat);
                        }
                        else
                        {
                            ((FormatChooser)(object)SinglePromptValue.DateTimeChoiceFormat).SetFallback(SinglePromptValue.DateTimeWithSecondsFormat);
                        }
                        return format2.format(((java.util.Calendar)this.getValue()).getTime());
                    }
                case 10:
                    {
                        java.text.Format format3 = SinglePromptValue.TimeChoiceFormat;
                        return format3.format(this.getValue());
                    }
                case 8:
                    {
                        // Both true and false come from the message catalog, so the wording
                        // follows the current locale. A payload that is not a Boolean shows as
                        // false.
                        if (this.value is java.lang.Boolean)
                        {
                            if (((java.lang.Boolean)this.value).booleanValue())
                            {
                                return Messages.getMsg("prompt.true");
                            }
                            return Messages.getMsg("prompt.false");
                        }
                        else
                        {
                            return Messages.getMsg("prompt.false");
                        }
                    }
                default:
                    // Strings, type 14 and any other type use the object's own toString.
                    return java.lang.Object.instancehelper_toString(this.value);
            }
            return numberFormat.format(this.getValue());
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "java.lang.Exception"
        })]
        [LineNumberTable(new byte[]
        {
        159,
        113,
        98,
        118,
        104,
        130,
        135,
        191,
        28,
        108,
        127,
        2,
        134,
        108,
        109,
        134,
        108,
        104,
        134,
        108,
        134,
        108,
        103,
        119,
        104,
        134,
        140,
        114,
        114,
        104,
        131,
        108,
        104,
        120,
        255,
        3,
        69,
        3,
        99,
        159,
        34
        })]
        internal virtual void parseValue(string valueString)
        {
            // For every type except 11, null or empty text clears the value instead of parsing.
            // Type 11 keeps an empty string as "" and stores a null input as null.
            if (this.getType() != 11 && (valueString == null || java.lang.String.instancehelper_length(valueString) == 0))
            {
                this.value = null;
                return;
            }
            // Holds the localized name of the expected type. It is set before each parse so that
            // the error message built in the catch names the type that failed.
            string text = "";
            try
            {
                switch (this.getType())
                {
                    case 6:
                    case 7:
                        text = Messages.getMsg("prompt.type_number");
                        // NumberFormat.parse uses the shared format's locale rules and may return
                        // a Long or a Double; both are widened to a Double.
                        this.value = new java.lang.Double(SinglePromptValue.NUMBERFORMAT.parse(valueString).doubleValue());
                        break;
                    case 8:
                        text = Messages.getMsg("prompt.type_boolean");
                        // Boolean.valueOf gives true only for "true" in any letter case; any other
                        // text becomes false without an error.
                        this.value = java.lang.Boolean.valueOf(valueString);
                        break;
                    case 11:
                        text = Messages.getMsg("prompt.type_string");
                        this.value = valueString;
                        break;
                    case 14:
                        // Only the type name is recorded; the existing value is left unchanged.
                        text = Messages.getMsg("prompt.type_binary");
                        break;
                    case 9:
                        {
                            text = Messages.getMsg("prompt.type_date");
                            java.util.Calendar calendar = java.util.Calendar.getInstance();
                            // The parsed Date is moved into a fresh Calendar, so value holds a
                            // Calendar, which getValueString and getSQLTypedValue cast back out of
                            // it.
                            calendar.setTime((java.util.Date)SinglePromptValue.DateChoiceFormat.parseObject(valueString));
                            this.setValue(calendar);
                            break;
                        }
                    case 10:
                        {
                            text = Messages.getMsg("prompt.type_time");
                            java.util.Date date = (java.util.Date)SinglePromptValue.TimeChoiceFormat.parseObject(valueString);
                            // The parsed instant is wrapped as java.sql.Time with the same
                            // millisecond count, the class that getStringRepresentation expects
                            // for type 10.
                            java.sql.Time time = new java.sql.Time(date.getTime());
                            this.setValue(time);
                            break;
                        }
                    case 15:
                        {
                            text = Messages.getMsg("prompt.type_datetime");
                            java.util.Calendar calendar2 = java.util.Calendar.getInstance();
                            calendar2.setTime((java.util.Date)SinglePromptValue.DateTimeChoiceFormat.parseObject(valueString));
                            this.setValue(calendar2);
                            break;
                        }
                }
            }
            catch (System.Exception ex)
            {
                // Converts the caught exception to a java.lang.Exception. Anything that does not
                // map to one is rethrown as it is, and the rest is wrapped in a ViewerException
                // whose message joins the invalid-value text with the expected type name.
                java.lang.Exception ex2 = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (ex2 == null)
                {
                    throw;
                }
                string message = new java.lang.StringBuilder().append(Messages.getMsg("prompt.invalid_value")).append(". ").append(Messages.getMsg("prompt.expected_type", text)).toString();
                throw new ViewerException(message, ex2);
            }
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
        159,
        122,
        130,
        103,
        191,
        28,
        113,
        166,
        108,
        134,
        108,
        131,
        131,
        109,
        105,
        105,
        106,
        124,
        163,
        168
        })]
        internal override void initValue()
        {
            // Taken at the current moment. Types 9 and 15 keep it as it is, and type 10 uses it as
            // the source of the time of day.
            java.util.Calendar instance = java.util.Calendar.getInstance();
            switch (this.getType())
            {
                case 6:
                case 7:
                    this.value = new java.lang.Double(0.0);
                    break;
                case 8:
                    this.value = java.lang.Boolean.FALSE;
                    break;
                case 11:
                    this.value = "";
                    break;
                case 14:
                    // Type 14 gets no default, so value keeps whatever it held before.
                    break;
                case 10:
                    // Moves the date fields to the epoch day and clears milliseconds, so the
                    // resulting Time differs from another only by hour, minute and second.
                    instance.set(java.util.Calendar.YEAR, 1970);
                    instance.set(java.util.Calendar.MONTH, 0);
                    instance.set(java.util.Calendar.DAY_OF_MONTH, 1);
                    instance.set(java.util.Calendar.MILLISECOND, 0);
                    this.value = new java.sql.Time(instance.getTime().getTime());
                    break;
                case 9:
                case 15:
                    this.value = instance;
                    break;
            }
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
        159,
        75,
        98,
        105,
        136,
        154,
        148,
        159,
        4
        })]
        public override object getSQLTypedValue()
        {
            // Null is returned as is. Type codes other than 9 and 15 pass the payload through
            // unchanged.
            if (this.value == null)
            {
                return this.value;
            }
            int num = this.getType();
            if (num != 9)
            {
                if (num != 15)
                {
                    return this.value;
                }
                // Type 15 becomes a java.sql.Timestamp with the Calendar's millisecond instant, so
                // the time of day is kept.
                return new java.sql.Timestamp(((java.util.Calendar)this.value).getTime().getTime());
            }
            // Type 9 becomes a plain java.util.Date taken from the Calendar.
            return ((java.util.Calendar)this.value).getTime();
        }

        [HideFromJava]
        static SinglePromptValue() => SinglePromptValue.ResetStatics();

        // Deserialization hands the stream to the base class; value gets no handling of its own
        // here.
        [HideFromJava]
        protected SinglePromptValue(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
