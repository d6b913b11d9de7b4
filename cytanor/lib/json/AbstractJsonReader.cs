using java.io;
using java.lang;
using java.lang.reflect;
using java.util;

namespace cytanor.lib.json
{
	/// <summary>
	/// Shared base of the JSON readers: keeps the type resolver and the map that collects the
	/// properties a bean has no field for, shares equal values read from one stream, and builds
	/// objects whose concrete class a sub-type resolver picks from the values read.
	/// </summary>
	internal abstract class AbstractJsonReader : java.lang.Object
	{
		internal readonly JsonTypeResolver typeResolver;

		/// <summary>
		/// Per read object, the unknown property names with their raw JSON text; may be null.
		/// </summary>
		private readonly Map extraFields;

		private readonly HashMap values = new HashMap();

		internal AbstractJsonReader(Map extraFields, JsonTypeResolver resolver)
		{
			this.extraFields = extraFields;
			this.typeResolver = resolver ?? JsonTypeResolver.DEFAULT;
		}

		/// <summary>
		/// Returns the first equal value read from this stream, so repeated strings and numbers
		/// share one instance.
		/// </summary>
		internal virtual object share(object value)
		{
			if (value == null)
			{
				return null;
			}
			object known = values.get(value);
			if (known != null)
			{
				return known;
			}
			values.put(value, value);
			return value;
		}

		/// <summary>
		/// A property the bean has no field for: its value is read as raw text and kept in the
		/// extra fields of that object, or skipped when no map was given.
		/// </summary>
		internal virtual void readUnknownProperty(object obj, string name)
		{
			object raw = this.readUnconverted();
			if (extraFields != null)
			{
				Map fields = (Map)extraFields.get(obj);
				if (fields == null)
				{
					fields = new HashMap();
					extraFields.put(obj, fields);
				}
				fields.put(name, raw);
			}
		}

		/// <summary>
		/// Reads the next value without converting it (raw JSON text for the text reader).
		/// </summary>
		internal abstract object readUnconverted();

		internal virtual Map getExtraFields()
		{
			return extraFields;
		}

		/// <summary>
		/// Collects an object's properties until its end, then lets the sub-type resolver of the
		/// declared type pick the class to build: fieldValues holds the values of the declared fields, otherValues
		/// the raw text of the others, which are read again for the fields of the chosen class.
		/// </summary>
		internal sealed class SubTypeObjectBuilder : java.lang.Object
		{
			private readonly AbstractJsonReader reader;
			private readonly JsonTypeInfo info;
			internal readonly HashMap otherValues = new HashMap();
			internal readonly Map fieldValues = new HashMap();

			internal SubTypeObjectBuilder(AbstractJsonReader reader, JsonTypeInfo info)
			{
				this.reader = reader;
				this.info = info;
			}

			internal object build()
			{
				java.lang.reflect.Type type = info.GetTypeFor(fieldValues, otherValues);
				JsonTypeInfo target = JsonTypeInfo.Get(type ?? info.GetRawClass());
				object obj = target.NewInstance();
				try
				{
					Iterator it = fieldValues.entrySet().iterator();
					while (it.hasNext())
					{
						Map.Entry entry = (Map.Entry)it.next();
						Field field = target.GetField((string)entry.getKey());
						if (field != null)
						{
							field.set(obj, entry.getValue());
						}
					}
					it = otherValues.entrySet().iterator();
					while (it.hasNext())
					{
						Map.Entry entry = (Map.Entry)it.next();
						string name = (string)entry.getKey();
						Field field = target.GetField(name);
						object raw = entry.getValue();
						if (field != null && reader is JsonParser && raw is string)
						{
							JsonParser parser = new JsonParser(new FastStringReader((string)raw), reader.getExtraFields(), reader.typeResolver);
							field.set(obj, parser.parse(reader.typeResolver.getGenericType(obj, field)));
						}
						else if (field != null)
						{
							field.set(obj, raw);
						}
						else if (reader.getExtraFields() != null)
						{
							Map fields = (Map)reader.getExtraFields().get(obj);
							if (fields == null)
							{
								fields = new HashMap();
								reader.getExtraFields().put(obj, fields);
							}
							fields.put(name, raw);
						}
					}
				}
				catch (IllegalAccessException ex)
				{
					throw JsonException.create(ex);
				}
				catch (IOException ex)
				{
					throw JsonException.create(ex);
				}
				return obj;
			}
		}
	}
}
