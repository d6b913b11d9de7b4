/*
 * Defines an unchecked exception that has only a no-argument public constructor, so each instance
 * carries no message or cause.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;

namespace cytanor.report.rowsource
{
	[System.Serializable]
	[SourceFile("SourceFile")]
	public class RowSourceException : RuntimeException
	{
		[LineNumberTable(new byte[]
		{
			159,
			139,
			162,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RowSourceException()
		{
		}

		/// <summary>
		/// Passes serialization data to the base so the exception can be deserialized.
		/// </summary>
		[HideFromJava]
		protected RowSourceException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
