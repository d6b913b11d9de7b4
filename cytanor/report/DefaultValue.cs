/*
 * Holds a default value together with a description and a validated type code, and checks at
 * construction that the value suits the type. Static factories build instances from Base64 text or
 * from a formula string that is evaluated at once through the engine's formula context. Equality
 * covers the description, type and value, and hashCode ORs the same three parts, so equal
 * instances hash alike.
 */
using System;

namespace cytanor.report
{
	[Serializable]
	public class DefaultValue : java.lang.Object, java.io.Serializable.__Interface, java.lang.Cloneable.__Interface
	{
		private object value;

		private string description;

		private int type;

		public virtual string getDescription()
		{
			return this.description;
		}

		public virtual object getValue()
		{
			return this.value;
		}

		public DefaultValue(object value, string description, int type)
		{
			this.value = value;
			this.description = description;
			// The type is validated before the value is checked, so an invalid type code fails
			// with the type message even when the value would also fail.
			this.type = this.ValidateType(type);
			if (!cytanor.report.util.PromptUtils.checkValueType(value, type))
			{
				string message = new global::java.lang.StringBuilder().append("illegal value for given value type, value=").append(value).append(", type =").append(type).toString();
				throw new global::java.lang.IllegalArgumentException(message);
			}
		}

		/// <summary>The serialization constructor the subclasses chain to; the fields are restored by the formatter.</summary>
		protected DefaultValue(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
		}

		public DefaultValue(object value, string description) : this(value, description, -1)
		{
		}

		public static DefaultValue createBinaryDefaultValue(string value, string description)
		{
			// A string that is not valid Base64 makes the decoder throw IllegalArgumentException
			// before any DefaultValue is built.
			byte[] data = global::java.util.Base64.getDecoder().decode(value);
			return new DefaultValue(data, description, 14);
		}

		public static DefaultValue createDefaultValueFromFormula(string value, string description, int valueType, Engine engine)
		{
			// The formula is evaluated here, so the stored value is its result at creation time,
			// not the formula text.
			object result = engine.ReportModel.GetFormulaContext().EvaluateString(value, false, null, null);
			return new DefaultValue(result, description, valueType);
		}

		public override object clone()
		{
			// Goes through the checking constructor, so the clone's value and type are validated
			// again.
			return new DefaultValue(this.value, this.description, this.type);
		}

		public static DefaultValue createDefaultValueFromFormula(string value, string description, Engine engine)
		{
			object result = engine.ReportModel.GetFormulaContext().EvaluateString(value, false, null, null);
			// Uses the two-argument constructor, which passes type -1; ValidateType accepts that
			// unchanged.
			return new DefaultValue(result, description);
		}

		public static FormulaDefaultValue createFormulaFieldDefaultValueFromFormula(FormulaField formulaField, string description, int valueType, Engine engine)
		{
			return new FormulaDefaultValue(formulaField, description, valueType);
		}

		public virtual void setDescription(string description)
		{
			this.description = description;
		}

		private int ValidateType(int fieldType)
		{
			// Codes are reduced modulo 128 before the check, so 142 becomes 14 and is accepted; -1
			// is left as it is, while other negatives such as -5 stay negative and are rejected.
			if (fieldType != -1)
			{
				fieldType %= 128;
			}
			switch (fieldType)
			{
				case 11:
				case 6:
				case 7:
				case 15:
				case 9:
				case 10:
				case 8:
				case 14:
					break;
				default:
					if (fieldType != -1)
					{
						string message = new global::java.lang.StringBuilder().append("field type must be one of the valid Field types, but it is:").append(fieldType).toString();
						throw new global::java.lang.IllegalArgumentException(message);
					}
					break;
			}
			return fieldType;
		}

		protected internal DefaultValue(string description, int type)
		{
			// Leaves the value null and skips the value check; setValue likewise never re-checks a
			// value against the type.
			this.type = this.ValidateType(type);
			this.description = description;
		}

		public virtual void setValue(object value)
		{
			this.value = value;
		}

		public virtual int getType()
		{
			return this.type;
		}

		public override bool equals(object obj)
		{
			if (obj is DefaultValue)
			{
				DefaultValue other = (DefaultValue)obj;
				// string.Equals treats two null descriptions as equal; values match when both are
				// the same reference, including both null, or when equals reports them equal.
				if (string.Equals(other.description, this.description) && other.type == this.type && (other.value == this.value || (other.value != null && global::java.lang.Object.instancehelper_equals(other.value, this.value))))
				{
					return true;
				}
			}
			return false;
		}

		public override int hashCode()
		{
			int hash = this.type;
			int result;
			if (this.value != null)
			{
				result = (hash | global::java.lang.Object.instancehelper_hashCode(this.value));
			}
			else
			{
				// Null parts contribute the constants 1 and 2 in place of a hash code.
				result = (hash | 1);
			}
			if (this.description != null)
			{
				return result | global::java.lang.String.instancehelper_hashCode(this.description);
			}
			else
			{
				return result | 2;
			}
		}
	}
}
