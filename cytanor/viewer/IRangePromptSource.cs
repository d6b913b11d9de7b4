/*
 * Supplies a range prompt value; the getter may throw any Java exception.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.viewer
{
	[SourceFile("SourceFile")]
	internal interface IRangePromptSource
	{
		[Throws(new string[] { "java.lang.Exception" })]
		RangePromptValue GetRangePrompt();
	}
}
