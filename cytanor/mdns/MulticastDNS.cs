/*
 * Gives AbstractMulticastDNS a concrete form, adding only a constructor declared to throw
 * IOException and an error-logging override.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.net;
using java.util;
using java.util.concurrent;
using java.util.regex;
using cytanor.logging;

#pragma warning disable 1717, 0162, 0219, 0168

namespace cytanor.mdns
{
	[SourceFile("SourceFile")]
	public class MulticastDNS : AbstractMulticastDNS
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		[LineNumberTable(new byte[] { 159, 137, 162, 105 })]
		public MulticastDNS()
		{
		}

		/// <summary>
		/// Passes each exception straight to the configuration logger obtained from LogManager.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 135, 162, 110 })]
		protected internal override void logError(System.Exception ex)
		{
			LogManager.getConfigLogger().error(ex);
		}
	}
}
