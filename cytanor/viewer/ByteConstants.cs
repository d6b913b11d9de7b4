using IKVM.Attributes;
using ikvm.@internal;
using ikvm.lang;
using java.io;

namespace cytanor.viewer
{
	/// <summary>
	/// The four marker bytes (0x1A 'X' 'M' 'L') that open every packet of the viewer's token
	/// format; TokenReader checks them before it reads a packet.
	/// </summary>
	[SourceFile("SourceFile")]
	public interface ByteConstants
	{
		public static readonly byte[] Payload = { 26, 88, 77, 76 };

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
