/*
 * An exception that carries the TextLine passed to its constructor, which GetParseState returns.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace cytanor.report.layout
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::System.Serializable]
	public class RtfParseException : global::java.lang.Exception
	{
		/// <summary>
		/// The field is marked non-serialized, so an instance rebuilt through the serialization
		/// constructor has a null parse state.
		/// </summary>
		[global::System.NonSerialized]
		private TextLine parseState;

		[global::IKVM.Attributes.LineNumberTable(30)]
		public virtual TextLine GetParseState()
		{
			return this.parseState;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 137, 130, 105, 104
		})]
		public RtfParseException(TextLine parseState) : base()
		{
			this.parseState = parseState;
		}

		[global::IKVM.Attributes.HideFromJava]
		protected RtfParseException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
