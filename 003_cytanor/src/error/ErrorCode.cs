using System;

namespace cytanor.error
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public partial interface ErrorCode
	{
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.VarArgs)]
		string getMsg(params object[] @params);

		int getErrorCodeNumber();

		string name();

		[global::IKVM.Attributes.HideFromJava]
		public static class __Methods
		{
			/// <summary>
			/// Looks up an error code by its number.
			/// </summary>
			public static global::cytanor.error.ErrorCode valueOf(int a) =>
					global::cytanor.error.ErrorCode.valueOf(a);

			/// <summary>
			/// Forwards to the interface's throwAny, passing the exception through unchanged.
			/// </summary>
			public static void throwAny(global::System.Exception a) =>
					global::cytanor.error.ErrorCode.throwAny(a);
		}
	}
}
