/*
 * Describes a raw type with its type arguments as a reflection ParameterizedType, so nested
 * generic shapes such as a list of maps can be given without a declaring field. Equality and hash
 * code depend on the raw type and on the contents of the argument array. Two instances built
 * separately for the same shape therefore match.
 */
using java.lang;
using java.lang.reflect;
using java.util;

namespace cytanor.lib.json
{
    /// <summary>
    /// Represents a class level generic type, for nested list and maps.
    /// </summary>
	public class JsonParameterizedType : Object, ParameterizedType, Type
	{
		private readonly Type rawType;

		private readonly Type[] typeArguments;

		public JsonParameterizedType(Type rawType, params Type[] typeArguments) : base()
		{
			this.rawType = rawType;
			// The array reference is kept as given and returned by getActualTypeArguments, so
			// changing its contents changes this instance's equality and hash.
			this.typeArguments = typeArguments;
		}

		public virtual Type getRawType()
		{
			return this.rawType;
		}

		public virtual Type[] getActualTypeArguments()
		{
			return this.typeArguments;
		}

		public virtual Type getOwnerType()
		{
			return null;
		}

		public override int hashCode()
		{
			return Object.instancehelper_hashCode(this.rawType) + Arrays.hashCode(this.typeArguments);
		}

		public override bool equals(object obj)
		{
			bool result;
			// Requires the exact same runtime class, so an instance of a subclass never equals a
			// base instance.
			if (obj == null || obj.GetType() != base.GetType())
			{
				result = false;
			}
			else
			{
				JsonParameterizedType jsonParameterizedType = (JsonParameterizedType)obj;
				bool flag;
				if (Object.instancehelper_equals(this.rawType, jsonParameterizedType.rawType) && Arrays.equals(this.typeArguments, jsonParameterizedType.typeArguments))
				{
					flag = true;
				}
				else
				{
					flag = false;
				}
				result = flag;
			}
			return result;
		}

		public override string toString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append(new StringBuilder().append("JsonParameterizedType: ").append(Object.instancehelper_toString(this.rawType)).append("<").toString());
			for (int i = 0; i < this.typeArguments.Length; i++)
			{
				Type type = this.typeArguments[i];
				stringBuilder.append(Object.instancehelper_toString(type));
				// Writes ">" after the last argument and "," otherwise, so arguments A and B give
				// "<A,B>"; with an empty argument array the loop never runs and no ">" is written.
				stringBuilder.append((i >= this.typeArguments.Length - 1) ? ">" : ",");
			}
			return stringBuilder.toString();
		}

		public virtual string getTypeName()
		{
			return this.toString();
		}
	}
}
