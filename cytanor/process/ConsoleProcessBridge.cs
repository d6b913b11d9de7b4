/*
 * Starts a plugin host as a console-driven child process. main keeps the real stdout and sends
 * System.out to stderr. It then loads the ServerPlugin class named in args[0] and marks each
 * comma-separated plugin id in args[1] as activated. It hands the real stdout and stdin to the
 * plugin manager and initializes it with a filter that drops some plugins. Finally it requires the
 * "processbridge" plugin to be loaded. Any failure is written to the real stdout as a JSON-RPC 2.0
 * error object and then rethrown.
 */
using System.Runtime.CompilerServices;
using cytanor.classloader;
using cytanor.config;
using cytanor.lib.json;
using cytanor.logging;
using cytanor.plugin;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;

namespace cytanor.process
{
	[SourceFile("SourceFile")]
	public class ConsoleProcessBridge : Object
	{
		/// <summary>
		/// Created on first use by GetCallerID and passed to Class.forName and newInstance.
		/// </summary>
		private static CallerID callerId;

		[LineNumberTable(new byte[]
		{
			159, 133, 66, 135, 139, 101, 156, 116, 140, 173,
			104, 146, 127, 6, 48, 201, 104, 170, 110, 178,
			237, 78, 169, 137, 111, 127, 12, byte.MaxValue, 24, 70,
			227, 60, 99, 116, 127, 13, 137
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void main(string[] args)
		{
			// Captured before the redirect, because afterwards this is the only reference to the
			// real stdout.
			PrintStream printStream = java.lang.System.@out;
			try
			{
				java.lang.System.setOut(java.lang.System.err);
				// Both args[0] and args[1] are required; a missing one throws, and the catch block
				// reports it like any other failure.
				string className = args[0];
				ServerPlugin obj = (ServerPlugin)Class.forName(className, ConsoleProcessBridge.GetCallerID()).newInstance(ConsoleProcessBridge.GetCallerID());
				CoreLoggers.addLoggers(new string[] { "processbridge" });
				LogManager.getLogger("processbridge");
				ServerPluginDescription obj2 = ServerPluginDescription.create(obj, LoaderUtils.getUpdateableClassLoader());
				ConfigurationManager instance = ConfigurationManager.getInstance();
				// The activation map comes from the current configuration and is changed in place;
				// for example, args[1] = "a,b" puts a→TRUE and b→TRUE.
				Map map = (Map)ConfigKey.PLUGINS_ACTIVATED.getCurrent();
				string[] array = String.instancehelper_split(args[1], ",");
				int num = array.Length;
				for (int i = 0; i < num; i++)
				{
					string key = array[i];
					map.put(key, Boolean.TRUE);
				}
				ServerPluginManager instance2 = ServerPluginManager.getInstance();
				instance2.setActived(map);
				// Plugins look these streams up by class, so an OutputStream lookup gets the real
				// stdout rather than stderr.
				instance2.register(ikvm.@internal.ClassLiteral<OutputStream>.Value, printStream);
				instance2.register(ikvm.@internal.ClassLiteral<InputStream>.Value, java.lang.System.@in);
				instance2.setPluginFilter(new ExcludedPluginFilter());
				instance2.init(obj2);
				instance.setCurrent(null);
				if (!instance2.isPluginLoaded("processbridge"))
				{
					string data = new StringBuilder().append("processbridge.zip plugin not loaded: ").append(instance2.getPluginLoadError("processbridge")).append("\n\tplugins directory: ").append(BaseLocator.getBaseDirectory().createChild("plugins"))
						.toString();
					throw new IllegalStateException(data);
				}
			}
			catch (System.Exception data2)
			{
				// Maps the caught exception to its Java form before Throwable's toString is
				// applied.
				System.Exception ex = ByteCodeHelper.MapException<System.Exception>(data2, ByteCodeHelper.MapFlags.None);
				Json json = new Json();
				// toJson turns the message into a quoted and escaped JSON string, so quotes or
				// newlines in it keep the error line valid JSON.
				string obj3 = json.toJson(Throwable.instancehelper_toString(ex));
				// -32603 is the JSON-RPC code for an internal error, and the id is null because
				// there is no request to answer.
				printStream.println(new StringBuilder().append("{\"jsonrpc\":\"2.0\",\"error\":{\"code\":-32603,\"message\":").append(obj3).append("}, \"id\": null}")
					.toString());
				// Rethrown so the process still fails after the error has been reported.
				throw;
			}
		}

		[LineNumberTable(27)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConsoleProcessBridge()
		{
		}

		internal static CallerID GetCallerID()
		{
			if (ConsoleProcessBridge.callerId == null)
			{
				ConsoleProcessBridge.callerId = new CallerIdImpl();
			}
			return ConsoleProcessBridge.callerId;
		}

		internal sealed class ExcludedPluginFilter : Object, PluginFilter
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(64)]
			internal ExcludedPluginFilter()
			{
			}

			/// <summary>
			/// Rejects only the webserver, remotegui and help plugins and accepts every other id.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 126, 162, 223, 90, 131 })]
			public bool accept(ServerPluginDescription plugin)
			{
				string id = plugin.getId();
				switch (id)
				{
					case "webserver":
					case "remotegui":
					case "help":
						return false;
					default:
						return true;
				}
			}
		}

		private sealed class CallerIdImpl : CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
