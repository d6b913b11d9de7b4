/*
 * Looks up localized message text by key in one resource bundle, which the static constructor
 * loads when the class is first used. getMsg returns the text, or a dollar-wrapped marker when the
 * lookup throws. existsMsg reports whether a lookup succeeds, and getCallerID lazily builds the
 * caller identity passed to getBundle.
 */
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;

namespace cytanor.lib.i18n
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class Msg : global::java.lang.Object
	{
		/// <summary>
		/// Set once by the static constructor; getMsg, existsMsg and getLanguageResources all read
		/// this single shared instance.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		private static global::java.util.ResourceBundle resBundle;

		[global::System.Runtime.CompilerServices.SpecialName]
		private static ikvm.@internal.CallerID callerID;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 135, 162, 191, 0, 3, 98, 159, 7
		})]
		public static string getMsg(string msgID)
		{
			// Any exception from the lookup, such as a missing key, becomes a visible marker
			// instead of propagating: key "title" yields "$title$" and a null key yields "$null$".
			try
			{
				return resBundle.getString(msgID);
			}
			catch (global::System.Exception ex)
			{
				ByteCodeHelper.MapException<global::System.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				return "$" + (msgID ?? "null") + "$";
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(15)]
		public Msg()
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 131, 98, 109, 120, 98
		})]
		public static bool existsMsg(string msgID)
		{
			try
			{
				// The returned text is discarded; only whether getString throws decides the
				// answer.
				resBundle.getString(msgID);
				return true;
			}
			catch (global::System.Exception ex)
			{
				ByteCodeHelper.MapException<global::System.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				return false;
			}
		}

		[global::IKVM.Attributes.LineNumberTable(58)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		public static global::java.util.ResourceBundle getLanguageResources()
		{
			return resBundle;
		}

		internal static global::ikvm.@internal.CallerID getCallerID()
		{
			// Created on the first request and reused afterwards; the static constructor is the
			// first caller, before resBundle exists.
			bool flag = Msg.callerID == null;
			if (flag)
			{
				Msg.callerID = new Msg.MsgCallerID();
			}
			return Msg.callerID;
		}

		[global::IKVM.Attributes.LineNumberTable(18)]
		static Msg()
		{
			// A failure here happens during class initialization, outside the try blocks of getMsg
			// and existsMsg.
			resBundle = global::java.util.ResourceBundle.getBundle("cytanor.lib.i18n.LanguageResources", Msg.getCallerID());
		}

		private sealed class MsgCallerID : ikvm.@internal.CallerID
		{
			internal MsgCallerID()
			{
			}
		}
	}
}
