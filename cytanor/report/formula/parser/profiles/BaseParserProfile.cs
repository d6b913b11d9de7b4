/*
 * Abstract base for formula parser profiles. Every capability query and the profile name are left
 * to subclasses. It supplies one shared GetUnsupportedError, so a subclass overrides that method
 * only when it needs an error code per kind.
 */
using System.Runtime.CompilerServices;
using cytanor.report.i18n;
using IKVM.Attributes;
using java.lang;
using Object = java.lang.Object;

namespace cytanor.report.formula.parser.profiles
{
	[SourceFile("SourceFile")]
	public abstract class BaseParserProfile : Object, IParserProfile
	{
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract bool SupportsFunction(int i);

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract bool SupportsVariable(int i);

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract bool UsesPrefixOperators();

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract bool AllowsAssignment();

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract bool AllowsLoops();

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract bool SupportsLookup(int i);

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract string GetProfileName();

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(8)]
		public BaseParserProfile()
			: base()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(15)]
		public virtual ReportErrorCode GetUnsupportedError(IParserProfile.SymbolKind kind)
		{
			// The kind argument is never read, so Function, Loop, FieldRef and even a null kind
			// all yield ReportErrorCode.fjq.
			return ReportErrorCode.fjq;
		}
	}
}
