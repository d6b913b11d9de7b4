/*
 * Converts between JSON text and objects by handing reading to JsonParser and writing to
 * JsonWriter. The fromJson overloads take a string, byte array, InputStream or Reader, plus a
 * target Class or Type. They optionally take an extraFields map, a JsonTypeResolver or generic
 * type arguments. Strings are wrapped in FastStringReader, byte arrays in FastByteArrayInputStream
 * and streams in UTF8StreamReader, and most calls end in the four-argument Reader overload. The
 * toJson overloads write to a StringBuilder, an Appendable or an OutputStream, and
 * registerTypeResolver attaches a subtype resolver to the JsonTypeInfo of a class.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.lib.io;
using java.io;
using java.lang;
using java.lang.reflect;
using java.nio.charset;
using java.util;
using Reader = global::java.io.Reader;

namespace cytanor.lib.json
{
	[SourceFile("SourceFile")]
	public class Json : Object
	{
		/// <summary>
		/// Looked up once by the static constructor and exposed read-only through the UTF8
		/// property.
		/// </summary>
		internal static Charset utf8Charset;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static Charset UTF8
		{
			[HideFromJava]
			get => utf8Charset;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(54)]
		public Json()
		{
		}

		/// <summary>
		/// Passes null for extraFields and the resolver, so the chain reaches the four-argument
		/// Reader overload, which substitutes JsonTypeResolver.DEFAULT.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("<T:Ljava/lang/Object;>(Ljava/lang/String;Ljava/lang/reflect/Type;)TT;")]
		[LineNumberTable(174)]
		public virtual object fromJson(string jsonData, Type clazz)
		{
			return fromJson(jsonData, clazz, null, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("<T:Ljava/lang/Object;>([BLjava/lang/Class<TT;>;)TT;")]
		[LineNumberTable(new byte[] { 159, 124, 130, 127, 12, 98 })]
		public virtual object fromJson(byte[] input, java.lang.Class clazz)
		{
			try
			{
				// The bytes go down the InputStream path and are read through UTF8StreamReader;
				// any exception, IOException included, leaves this method wrapped by
				// JsonException.create.
				return fromJson(new FastByteArrayInputStream(input), clazz, null, null);
			}
			catch (global::System.Exception ex)
			{
				// When mapping returns null, the bare throw below rethrows the original exception
				// unchanged; every catch block in this class follows the same pattern.
				Exception mapped = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mapped != null)
				{
					throw JsonException.create(mapped);
				}
				throw;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 37, 130, 103, 105 })]
		public virtual string toJson(object data)
		{
			// A fresh builder per call means the result holds exactly this one value; failures
			// surface as JsonException from the StringBuilder overload.
			StringBuilder stringBuilder = new StringBuilder();
			toJson(data, stringBuilder);
			return stringBuilder.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		[Signature("<T:Ljava/lang/Object;>(Ljava/io/InputStream;Ljava/lang/Class<TT;>;)TT;")]
		[LineNumberTable(93)]
		public virtual object fromJson(InputStream input, java.lang.Class clazz)
		{
			// No try block here, so an IOException raised while reading reaches the caller as
			// IOException rather than JsonException.
			return fromJson(input, clazz, null, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("<T:Ljava/lang/Object;>(Ljava/lang/String;Ljava/lang/Class<TT;>;)TT;")]
		[LineNumberTable(143)]
		public virtual object fromJson(string jsonData, java.lang.Class clazz)
		{
			// The cast types the fourth argument as JsonTypeResolver, selecting the string, Type,
			// Map, JsonTypeResolver overload instead of the params Type[] one.
			return fromJson(jsonData, clazz, null, (JsonTypeResolver)null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		[LineNumberTable(new byte[] { 159, 24, 130, 104, 137, byte.MaxValue, 11, 69, 227, 60, 98, 104, 99, 142 })]
		public virtual void toJson(object value, OutputStream output)
		{
			// Wraps output so the Appendable overload can write characters to it.
			UTF8StreamWriter uTF8StreamWriter = new UTF8StreamWriter(output);
			// Called outside the try block, so its exceptions reach the caller just as that
			// overload throws them: IOException or JsonException.
			toJson(value, uTF8StreamWriter);
			try
			{
				// The writer is flushed but not closed, so the caller still owns output and must
				// close it.
				uTF8StreamWriter.flush();
			}
			catch (IOException ex)
			{
				// An IOException from the flush keeps its type; any other exception, in the next
				// catch, becomes a JsonException.
				IOException mapped = ByteCodeHelper.MapException<IOException>(ex, ByteCodeHelper.MapFlags.NoRemapping);
				if (mapped != null)
				{
					throw mapped;
				}
				throw;
			}
			catch (global::System.Exception ex)
			{
				Exception mapped = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mapped != null)
				{
					throw JsonException.create(mapped);
				}
				throw;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("<T:Ljava/lang/Object;>(Ljava/lang/String;Ljava/lang/Class<TT;>;Lcom/solrivik/lib/json/JsonTypeResolver;)TT;")]
		[LineNumberTable(159)]
		public virtual object fromJson(string jsonData, java.lang.Class clazz, JsonTypeResolver typeResolver)
		{
			// Delegates with null extraFields; the string overload turns every failure,
			// IOException included, into JsonException.
			return fromJson(jsonData, clazz, null, typeResolver);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		[LineNumberTable(new byte[] { 159, 33, 130, 104, byte.MaxValue, 12, 69, 227, 60, 98, 104, 99, 142 })]
		public virtual void toJson(object value, Appendable writer)
		{
			try
			{
				// A new JsonWriter per call writes the whole value into the caller's Appendable.
				JsonWriter jsonWriter = new JsonWriter(writer);
				jsonWriter.writeValue(value);
			}
			catch (IOException ex)
			{
				// Reader, stream and Appendable paths keep IOException separate from other
				// failures, which are wrapped as JsonException.
				IOException mapped = ByteCodeHelper.MapException<IOException>(ex, ByteCodeHelper.MapFlags.NoRemapping);
				if (mapped != null)
				{
					throw mapped;
				}
				throw;
			}
			catch (global::System.Exception ex)
			{
				Exception mapped = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mapped != null)
				{
					throw JsonException.create(mapped);
				}
				throw;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		[Signature("<T:Ljava/lang/Object;>(Ljava/io/Reader;Ljava/lang/Class<TT;>;Lcom/solrivik/lib/json/JsonTypeResolver;)TT;")]
		[LineNumberTable(247)]
		public virtual object fromJson(Reader jsonData, java.lang.Class clazz, JsonTypeResolver typeResolver)
		{
			// Delegates with null extraFields; a null typeResolver is replaced by DEFAULT in the
			// overload it reaches.
			return fromJson(jsonData, clazz, null, typeResolver);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		[Signature("<T:Ljava/lang/Object;>(Ljava/io/Reader;Ljava/lang/reflect/Type;)TT;")]
		[LineNumberTable(281)]
		public virtual object fromJson(Reader jsonData, Type clazz)
		{
			return fromJson(jsonData, clazz, null, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("<T:Ljava/lang/Object;>(Ljava/lang/String;Ljava/lang/Class<TT;>;[Ljava/lang/reflect/Type;)TT;")]
		[LineNumberTable(new byte[] { 159, 52, 130, 127, 11, 98 })]
		public virtual object fromJson(string jsonData, java.lang.Class clazz, params Type[] generic)
		{
			try
			{
				// Reaches the Reader overload that takes generic arguments, which always uses the
				// default resolver and no extraFields.
				return fromJson(new FastStringReader(jsonData), clazz, generic);
			}
			catch (global::System.Exception ex)
			{
				Exception mapped = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mapped != null)
				{
					throw JsonException.create(mapped);
				}
				throw;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		[Signature("<T:Ljava/lang/Object;>(Ljava/io/Reader;Ljava/lang/Class<TT;>;Ljava/util/Map<Ljava/lang/Object;Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;>;)TT;")]
		[LineNumberTable(265)]
		public virtual object fromJson(Reader jsonData, java.lang.Class clazz, Map extraFields)
		{
			// Delegates with a null resolver, which the four-argument Reader overload replaces
			// with DEFAULT.
			return fromJson(jsonData, clazz, extraFields, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		[Signature("<T:Ljava/lang/Object;>(Ljava/io/InputStream;Ljava/lang/reflect/Type;Ljava/util/Map<Ljava/lang/Object;Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;>;Lcom/solrivik/lib/json/JsonTypeResolver;)TT;")]
		[LineNumberTable(128)]
		public virtual object fromJson(InputStream input, Type clazz, Map extraFields, JsonTypeResolver typeResolver)
		{
			// The stream is decoded through UTF8StreamReader; neither the reader nor input is
			// closed here.
			return fromJson(new UTF8StreamReader(input), clazz, extraFields, typeResolver);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		[Signature("<T:Ljava/lang/Object;>(Ljava/io/Reader;Ljava/lang/Class<TT;>;[Ljava/lang/reflect/Type;)TT;")]
		[LineNumberTable(new byte[] { 159, 46, 98, 110, 127, 22, 99, 105, 99 })]
		public virtual object fromJson(Reader jsonData, java.lang.Class clazz, params Type[] generic)
		{
			try
			{
				// This path has no resolver parameter, so it always parses with
				// JsonTypeResolver.DEFAULT and null extraFields.
				JsonParser parser = new JsonParser(jsonData, null, JsonTypeResolver.DEFAULT);
				// The class and its generic arguments form one parameterized target type, e.g. a
				// List class with a String argument describes a list of strings.
				JsonParameterizedType type = new JsonParameterizedType(clazz, generic);
				return parser.parse(type);
			}
			catch (IOException ex)
			{
				// IOException keeps its type for callers of this Reader overload; other failures
				// are wrapped below.
				IOException mapped = ByteCodeHelper.MapException<IOException>(ex, ByteCodeHelper.MapFlags.NoRemapping);
				if (mapped != null)
				{
					throw mapped;
				}
				throw;
			}
			catch (global::System.Exception ex)
			{
				Exception mapped = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mapped != null)
				{
					throw JsonException.create(mapped);
				}
				throw;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		[Signature("<T:Ljava/lang/Object;>(Ljava/io/Reader;Ljava/lang/reflect/Type;Ljava/util/Map<Ljava/lang/Object;Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;>;Lcom/solrivik/lib/json/JsonTypeResolver;)TT;")]
		[LineNumberTable(new byte[]
		{
			159, 59, 161, 68, 101, 136, 107, 127, 16, 99,
			105, 99
		})]
		public virtual object fromJson(Reader jsonData, Type clazz, Map extraFields, JsonTypeResolver typeResolver)
		{
			try
			{
				// Because a null resolver falls back to DEFAULT here, every delegating overload
				// may pass null; extraFields, by contrast, reaches the parser as given, null
				// included.
				if (typeResolver == null)
				{
					typeResolver = JsonTypeResolver.DEFAULT;
				}
				// One parser per call over the caller's reader; the reader is not closed here.
				JsonParser parser = new JsonParser(jsonData, extraFields, typeResolver);
				return parser.parse(clazz);
			}
			catch (IOException ex)
			{
				IOException mapped = ByteCodeHelper.MapException<IOException>(ex, ByteCodeHelper.MapFlags.NoRemapping);
				if (mapped != null)
				{
					throw mapped;
				}
				throw;
			}
			catch (global::System.Exception ex)
			{
				Exception mapped = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mapped != null)
				{
					throw JsonException.create(mapped);
				}
				throw;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("<T:Ljava/lang/Object;>(Ljava/lang/String;Ljava/lang/reflect/Type;Ljava/util/Map<Ljava/lang/Object;Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;>;Lcom/solrivik/lib/json/JsonTypeResolver;)TT;")]
		[LineNumberTable(new byte[] { 159, 90, 98, 127, 13, 98 })]
		public virtual object fromJson(string jsonData, Type clazz, Map extraFields, JsonTypeResolver typeResolver)
		{
			try
			{
				// Catching every exception here, IOException included, means callers of the string
				// overloads only ever see JsonException.
				return fromJson(new FastStringReader(jsonData), clazz, extraFields, typeResolver);
			}
			catch (global::System.Exception ex)
			{
				Exception mapped = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mapped != null)
				{
					throw JsonException.create(mapped);
				}
				throw;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 28, 98, 104, 191, 0, 3, 98, 141 })]
		public virtual void toJson(object value, StringBuilder builder)
		{
			try
			{
				// The builder goes to JsonWriter directly; with no separate IOException branch,
				// every failure becomes JsonException.
				JsonWriter jsonWriter = new JsonWriter(builder);
				jsonWriter.writeValue(value);
			}
			catch (global::System.Exception ex)
			{
				Exception mapped = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mapped != null)
				{
					throw JsonException.create(mapped);
				}
				throw;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		[Signature("<T:Ljava/lang/Object;>(Ljava/io/InputStream;Ljava/lang/Class<TT;>;Lcom/solrivik/lib/json/JsonTypeResolver;)TT;")]
		[LineNumberTable(110)]
		public virtual object fromJson(InputStream input, java.lang.Class clazz, JsonTypeResolver typeResolver)
		{
			// Delegates with null extraFields through the InputStream path, where a null resolver
			// becomes DEFAULT.
			return fromJson(input, clazz, null, typeResolver);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("<T:Ljava/lang/Object;>(Ljava/lang/String;Ljava/lang/reflect/Type;Ljava/util/Map<Ljava/lang/Object;Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;>;)TT;")]
		[LineNumberTable(190)]
		public virtual object fromJson(string jsonData, Type clazz, Map extraFields)
		{
			// Delegates with a null resolver; the string path replaces it with DEFAULT and wraps
			// all failures.
			return fromJson(jsonData, clazz, extraFields, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		[Signature("<T:Ljava/lang/Object;>(Ljava/io/Reader;Ljava/lang/Class<TT;>;)TT;")]
		[LineNumberTable(229)]
		public virtual object fromJson(Reader jsonData, java.lang.Class clazz)
		{
			// The cast selects the four-argument Reader overload rather than the one with a params
			// Type[] last parameter.
			return fromJson(jsonData, clazz, null, (JsonTypeResolver)null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		[Signature("<T:Ljava/lang/Object;>(Ljava/io/Reader;Ljava/lang/reflect/Type;Lcom/solrivik/lib/json/JsonTypeResolver;)TT;")]
		[LineNumberTable(298)]
		public virtual object fromJson(Reader jsonData, Type clazz, JsonTypeResolver typeResolver)
		{
			// Delegates with null extraFields; a null resolver still becomes DEFAULT.
			return fromJson(jsonData, clazz, null, typeResolver);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		[Signature("<T:Ljava/lang/Object;>(Ljava/io/Reader;Ljava/lang/reflect/Type;Ljava/util/Map<Ljava/lang/Object;Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;>;)TT;")]
		[LineNumberTable(315)]
		public virtual object fromJson(Reader jsonData, Type clazz, Map extraFields)
		{
			// Delegates with a null resolver, which becomes DEFAULT in the overload it reaches.
			return fromJson(jsonData, clazz, extraFields, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		[LineNumberTable(new byte[] { 159, 41, 130, 110, 127, 16, 99, 105, 99 })]
		public virtual object[] fromJson(Reader jsonData, Type[] classes)
		{
			try
			{
				// Same fixed setup as the generic-argument overload: no extraFields and the
				// default resolver.
				JsonParser parser = new JsonParser(jsonData, null, JsonTypeResolver.DEFAULT);
				return parser.parse(classes);
			}
			catch (IOException ex)
			{
				// Only IOException keeps its type; anything else from the parser is rethrown as
				// JsonException.
				IOException mapped = ByteCodeHelper.MapException<IOException>(ex, ByteCodeHelper.MapFlags.NoRemapping);
				if (mapped != null)
				{
					throw mapped;
				}
				throw;
			}
			catch (global::System.Exception ex)
			{
				Exception mapped = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mapped != null)
				{
					throw JsonException.create(mapped);
				}
				throw;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("<T:Ljava/lang/Object;>(Ljava/lang/Class<TT;>;Lcom/solrivik/lib/json/JsonSubTypeResolver<TT;>;)V")]
		[LineNumberTable(new byte[] { 159, 19, 98, 111 })]
		public static void registerTypeResolver(java.lang.Class clazz, JsonSubTypeResolver resolver)
		{
			// Static and independent of any Json instance: the resolver is set on the JsonTypeInfo
			// returned for clazz.
			JsonTypeInfo.Get(clazz).SetSubTypeResolver(resolver);
		}

		[LineNumberTable(59)]
		static Json()
		{
			// Runs once at class initialization; "UTF8" is an accepted Java alias of the UTF-8
			// charset.
			utf8Charset = Charset.forName("UTF8");
		}
	}
}
