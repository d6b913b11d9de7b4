/*
 * Supplies one prompt value; the getter may throw any Java exception.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.viewer
{
	[SourceFile("SourceFile")]
	internal interface IPromptValueSource
	{
		[Throws(new string[] { "java.lang.Exception" })]
		PromptValue GetPromptValue();
	}
}
