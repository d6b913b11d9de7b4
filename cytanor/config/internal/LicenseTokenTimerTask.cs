/*
 * Runs as a repeating timer task that asks a licensing endpoint whether a new license token is
 * available for one FQDN. Each run builds a URL from BASE_URL plus the URL-encoded FQDN,
 * application version and application name, then reads the HTTP response code. A 200 cancels the
 * task. Any other outcome is logged and counted, and the task cancels itself after too many
 * failures.
 */
using System;
namespace cytanor.config.@internal
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class LicenseTokenTimerTask : global::cytanor.thread.timer.DefaultTimerTask
	{
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 132, 66, 105, 104 })]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public LicenseTokenTimerTask(global::System.String fqdn)
		{
			this.fqdn = fqdn;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 130, 98, 103, 110, 162, 146, 124, 127, 3, 157, 103, 115, 143, 255, 7, 69, 109, 109, 106, 106, 104, 131, 255, 73, 71, 227, 58, 99, 105, 106, 101, 191, 8, 124, 136 })]
		[global::IKVM.Attributes.Throws("java.lang.Throwable")]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void runImpl()
		{
			global::cytanor.plugin.ServerPluginManager instance = global::cytanor.plugin.ServerPluginManager.getInstance();
			// Runs only while the plugin manager is in INIT state; otherwise the run returns early
			// and is not counted as an attempt.
			if ((global::cytanor.plugin.ServerPluginManager.ServerPluginManagerState)instance.getState() != global::cytanor.plugin.ServerPluginManager.ServerPluginManagerState.INIT)
			{
				return;
			}
			global::cytanor.plugin.ApplicationDescription applicationDescription = (global::cytanor.plugin.ApplicationDescription)instance.getSingleInstance(global::ikvm.@internal.ClassLiteral<global::cytanor.plugin.ApplicationDescription>.Value);
			// For FQDN node1, version 2.0 and app name Core, the result is BASE_URL followed by
			// node1&version=2.0&app=Core, with each value passed through encodeUrlParameter.
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder(BASE_URL).append(global::cytanor.lib.util.EncodingFunctions.encodeUrlParameter(this.fqdn)).append("&version=").append(global::cytanor.lib.util.EncodingFunctions.encodeUrlParameter(applicationDescription.getVersion().ToString())).append("&app=").append(global::cytanor.lib.util.EncodingFunctions.encodeUrlParameter(applicationDescription.getApplicationName()));
			global::cytanor.logging.Logger configLogger = global::cytanor.logging.LogManager.getConfigLogger();
			global::java.net.URL.__n3f1040d18b54b1c2cd1e4b5e();
			// URL creation and openConnection sit outside the try, so their exceptions leave
			// runImpl without being logged here or counted.
			global::java.net.URL url = new global::java.net.URL(stringBuilder.ToString());
			global::java.net.HttpURLConnection httpURLConnection = (global::java.net.HttpURLConnection)url.openConnection();
			try
			{
				configLogger.info(new global::java.lang.StringBuilder().append("Checking for new license token for FQDN: ").append(this.fqdn).ToString());
				// Connect and read are each limited to 5000 ms, so a stalled endpoint ends in an
				// IOException handled below.
				httpURLConnection.setConnectTimeout(5000);
				httpURLConnection.setReadTimeout(5000);
				int responseCode = httpURLConnection.getResponseCode();
				if (responseCode == 200)
				{
					// Success stops further runs and skips the attempt counter.
					this.cancel();
					return;
				}
				// For error statuses HttpURLConnection.getInputStream throws, so such responses
				// usually end in the catch block, which reads the error stream instead.
				configLogger.error(new global::java.lang.StringBuilder().append("License token request returns: ").append(responseCode).append(" ").append(httpURLConnection.getResponseMessage()).append("\n").append(global::cytanor.lib.util.IOFunctions.readAsciiString(httpURLConnection.getInputStream())).ToString());
			}
			catch (global::java.io.IOException t_2)
			{
				global::java.io.IOException t = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.io.IOException>(t_2, global::IKVM.Runtime.ByteCodeHelper.MapFlags.NoRemapping);
				if (t == null)
				{
					throw;
				}
				global::java.io.IOException ex = t;
				configLogger.error(ex);
				// getErrorStream can return null, for example when no connection was made, so its
				// body is logged only when present.
				global::java.io.InputStream errorStream = httpURLConnection.getErrorStream();
				if (errorStream != null)
				{
					configLogger.error(new global::java.lang.StringBuilder().append("License token request returns: ").append(global::cytanor.lib.util.IOFunctions.readAsciiString(errorStream)).ToString());
				}
			}
			this.attempts++;
			// Each counted run adds one, and the sixth failed run brings attempts to 6 and cancels
			// the task.
			if (this.attempts > 5)
			{
				this.cancel();
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private string fqdn;

		private int attempts;

		private const string BASE_URL = "https://licensing.example/callback?fqdn=";
	}
}
