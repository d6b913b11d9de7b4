/*
 * Carries the inputs of one default-values request as public fields: report and prompt property
 * maps, the prompt name, an optional filter and an index range.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

#pragma warning disable 1718

namespace cytanor.report.prompt
{
	
	public class DefaultValuesQuery : global::java.lang.Object
	{
		[Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
		public global::java.util.Map reportProps;
		
		[Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
		public global::java.util.Map promptValues;
		
		public string promptName;
		
		public string filter;
		
		public int fromIndex;
		
		public int toIndex;
		
		[LineNumberTable(new byte[]
		{
			159,
			140,
			162,
			233,
			94	})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DefaultValuesQuery()
		{
			// Unless set otherwise, fromIndex starts at 0 and toIndex at 1000.
			this.toIndex = 1000;
		}
	}
}
