/*
 * Declares how SolrivikSerializable values move through streams: write puts one value onto an
 * OutputStream and read rebuilds one from an InputStream, both declared to throw IOException. A
 * shared Charset constant sits on the interface and is mirrored in the nested __Fields class.
 */
using System;

namespace cytanor.cache
{
	[global::IKVM.Attributes.Signature("<V::Lcom/solrivik/cache/SolrivikSerializable<TV;TS;>;S::Lcom/solrivik/cache/SolrivikSerializer<TV;TS;>;>Ljava/lang/Object;")]
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public interface SolrivikSerializer
	{
		public static readonly global::java.nio.charset.Charset SERIALIZER_CLASS_NAME_CHARSET;

		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.io.IOException" })]
		[global::IKVM.Attributes.Signature("(Ljava/io/OutputStream;TV;)V")]
		void write(global::java.io.OutputStream os, global::cytanor.cache.SolrivikSerializable @is);

		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.io.IOException" })]
		[global::IKVM.Attributes.Signature("(Ljava/io/InputStream;)TV;")]
		global::cytanor.cache.SolrivikSerializable read(global::java.io.InputStream @is);

		[global::IKVM.Attributes.HideFromJava]
		public static class __Fields
		{
			public static readonly global::java.nio.charset.Charset SERIALIZER_CLASS_NAME_CHARSET;

			/// <summary>
			/// The copy is taken once, when __Fields is first initialized, so it holds whatever the
			/// interface field held at that moment.
			/// </summary>
			static __Fields() => SERIALIZER_CLASS_NAME_CHARSET = global::cytanor.cache.SolrivikSerializer.SERIALIZER_CLASS_NAME_CHARSET;
		}
	}
}
