using System;

namespace cytanor.annotations
{
	/// <summary>
	/// Marks a class whose fields the JSON mapper may read and write (checked in debug mode by
	/// JsonTypeInfo through Class.getAnnotation).
	/// </summary>
	public interface JsonData : global::java.lang.annotation.Annotation
	{
	}

	/// <summary>
	/// The attribute form of JsonData; it is itself the annotation instance getAnnotation returns.
	/// Takes either nothing or IKVM's raw annotation array (tag 64, then the annotation's type
	/// descriptor); JsonData has no elements.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct | AttributeTargets.Enum, Inherited = false)]
	public sealed class JsonDataAttribute : Attribute, JsonData
	{
		public JsonDataAttribute()
		{
		}

		public JsonDataAttribute(object[] definition)
		{
		}

		public global::java.lang.Class annotationType()
		{
			return global::ikvm.@internal.ClassLiteral<JsonData>.Value;
		}
	}
}
