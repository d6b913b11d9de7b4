using IKVM.Attributes;
using ikvm.@internal;
using ikvm.lang;
using java.io;

namespace cytanor.viewer
{
	/// <summary>
	/// Holds a shared static byte array.
	/// </summary>
	[SourceFile("SourceFile")]
	public interface ByteConstants
	{
		public static readonly byte[] Payload;

		[HideFromJava]
		public static class __Fields
		{
			/// <summary>
			/// Mirrors the interface field for callers that cannot read interface statics directly.
			/// </summary>
			public static readonly byte[] Payload;
			static __Fields() => Payload = ByteConstants.Payload;
		}
	}
}
