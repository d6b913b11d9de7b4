using ikvm.@internal;

namespace cytanor.annotations
{
	/// <summary>
	/// Marks a class whose fields the JSON and binary object notation may read and write
	/// (checked by JsonTypeInfo in debug mode). The annotation interface, read back through
	/// Class.getAnnotation.
	/// </summary>
	public interface JsonData : java.lang.annotation.Annotation
	{
	}

	/// <summary>
	/// The attribute form of <see cref="JsonData"/> that classes carry.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Interface | System.AttributeTargets.Struct, Inherited = false)]
	public sealed class JsonDataAttribute : System.Attribute, JsonData
	{
		public JsonDataAttribute()
		{
		}

		public JsonDataAttribute(object[] definition)
		{
		}

		public java.lang.Class annotationType()
		{
			return ClassLiteral<JsonData>.Value;
		}
	}
}
