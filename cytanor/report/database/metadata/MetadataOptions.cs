/*
 * Pairs an enabled flag with a ParameterList. Both are fixed at construction and returned
 * unchanged by IsEnabled and GetParameterList, and the list may be null since the constructor does
 * not check it.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using cytanor.report.util;

namespace cytanor.report.database.metadata
{
	public class MetadataOptions : object
	{
		private ParameterList parameterList;
		private bool enabled;

		[LineNumberTable(new byte[]
		{
			159,
			133,
			129,
			67,
			233,
			54,
			232,
			75,
			104,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MetadataOptions(bool enabled, ParameterList parameterList)
		{
			this.enabled = enabled;
			this.parameterList = parameterList;
		}

		[LineNumberTable(50)]
		public virtual bool IsEnabled()
		{
			return this.enabled;
		}

		[LineNumberTable(59)]
		public virtual ParameterList GetParameterList()
		{
			return this.parameterList;
		}
	}
}
