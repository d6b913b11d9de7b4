/*
 * Logging contract with one string method per level (info, error, warn, debug) plus reset.
 */
using System;
namespace cytanor.lib.core
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public interface LogHandler
	{
		void info(global::System.String str);
		void error(global::System.String str);
		void warn(global::System.String str);
		void debug(global::System.String str);
		void reset();
	}
}
