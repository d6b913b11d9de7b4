/*
 * Adapts MsgAdmin to LocalizedMessageProvider by fixing one locale at construction.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace cytanor.report.config.structure.model
{
	public class JRELocalizedMessageProvider:
		global::java.lang.Object,
		global::cytanor.report.config.structure.model.LocalizedMessageProvider
	{
		
		public JRELocalizedMessageProvider(global::java.util.Locale locale) : base()
		{
			this.locale = locale;
		}
		
		public virtual global::System.String getMessage(global::System.String key, params object[] @params)
		{
			// Every key goes through the MsgAdmin singleton with the stored locale; a null locale
			// means the default locale.
			return cytanor.report.config.structure.MsgAdmin.getInstance().getMsg(key, this.locale, @params);
		}
		
		#region Fields
		
		private global::java.util.Locale locale;
		#endregion
	}
}
