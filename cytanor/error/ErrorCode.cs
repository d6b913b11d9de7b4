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

		/// <summary>
		/// The registered error code with this number, or null when no enum registered it.
		/// </summary>
		public static global::cytanor.error.ErrorCode valueOf(int code)
		{
			return (global::cytanor.error.ErrorCode)global::cytanor.error.ErrorCodeHelper.registeredCodes.get(global::java.lang.Integer.valueOf(code));
		}
		/// <summary>
		/// Throws the given exception unchanged, checked or not.
		/// </summary>
		public static void throwAny(global::System.Exception t)
		{
			throw t;
		}
		[global::IKVM.Attributes.HideFromJava]
		public static class __DefaultMethods
		{
			/// <summary>
			/// The message of the code: the text of the key name() in the bundle "i18n.Translations"
			/// beside the code's class, filled with the parameters; the name itself when the bundle
			/// or key is missing.
			/// </summary>
			public static string getMsg(global::cytanor.error.ErrorCode code, object[] @params)
			{
				string className = global::java.lang.Object.instancehelper_getClass(code).getName();
				string bundleName = className.Substring(0, className.LastIndexOf('.') + 1) + "i18n.Translations";
				string text = code.name();
				try
				{
					text = global::cytanor.error.ErrorCodeHelper.getBundle(bundleName, code).getString(code.name());
				}
				catch (global::System.Exception)
				{
				}
				if (@params == null || @params.Length == 0)
				{
					return text;
				}
				return global::java.text.MessageFormat.format(text, @params);
			}
		}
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
