/*
 * Lets a main method relaunch the program as a child JVM with the same class path, input arguments
 * and main class, and then act as its supervisor. In the parent, start hands off to
 * startNewProcess, which runs a ProcessRunner thread to build and launch the child and registers a
 * ShutdownHook. Both share a one-element Process array that the runner fills once the child
 * starts. The child is marked by the restart.exitcode system property, so its own call to start
 * returns false and starts a ParentMonitor that exits when its standard input reaches end of
 * stream. A child exit code of 100 makes the parent launch a fresh child; any other code ends the
 * parent with that code.
 */
using System;
using IKVM.Attributes;

namespace cytanor.process
{
	/// <summary>
	/// This class can be used in a main method for starting a new process with the same
	/// class path a the current process.
	/// </summary>
	[global::IKVM.Attributes.SourceFile("ProcessStarter.java")]
	public class ProcessStarter : object
	{
		internal static bool debug = global::cytanor.lib.util.DebugUtils.DEBUG;

		/// <summary>
		/// Name of the system property whose presence marks a JVM as the launched child; start only
		/// checks that it is set, not its value.
		/// </summary>
		public const string RESTART_EXITCODE = "restart.exitcode";

		/// <summary>
		/// Child exit code that asks the parent for a relaunch; it matches the value written into
		/// the child's -Drestart.exitcode=100 option.
		/// </summary>
		private const int RESTART_EXITVALUE = 100;

		[global::System.Runtime.CompilerServices.SpecialName]
		private static global::ikvm.@internal.CallerID callerID;

		public static bool DEBUG
		{
			[global::IKVM.Attributes.HideFromJava]
			get => debug;
		}

		/// <summary>
		/// Creates a redirect to the file behind the output stream, or inherits the stream of the current process.
		/// </summary>
		/// <param name="fos">the FilterOutputStream</param>
		/// <returns>the redirect for the Process Builder</returns>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 80, 98, 104 })]
		[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		private static global::java.lang.ProcessBuilder.Redirect redirect(global::java.io.FilterOutputStream fos)
		{
			global::java.lang.ProcessBuilder.Redirect result;
			// The pattern test is false when parseFileChannel returns null, so both a failed
			// lookup and a stream with no known file path fall back to INHERIT.
			if (parseFileChannel(fos) is string filePath)
			{
				// Appending lets the child write to the end of the same file the parent's stream
				// points at, instead of truncating it.
				result = global::java.lang.ProcessBuilder.Redirect.appendTo(new global::java.io.File(filePath));
			}
			else
			{
				result = global::java.lang.ProcessBuilder.Redirect.INHERIT;
			}
			return result;
		}

		/// <summary>
		/// Start a new Java process from the main method.
		/// </summary>
		/// <param name="mainClass">the class of the java main method</param>
		/// <param name="args">the arguments for the java main method</param>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 119, 66, 104, 145, 136, 244, 116,
			230, 69, 253, 78
		})]
		[global::IKVM.Attributes.Throws(new string[] { "java.lang.IllegalStateException" })]
		[Signature("(Ljava/lang/Class<*>;[Ljava/lang/String;Ljava/lang/String;)V")]
		private static void startNewProcess(global::java.lang.Class mainClass, string[] args, string config)
		{
			// Must run before the configuration has been loaded in this process; the check also
			// applies when ProcessRunner relaunches the child through this method.
			if (global::cytanor.config.ConfigurationManager.ISINIT)
			{
				string message = "ConfigurationManager was initialize in starter process.";
				throw new global::java.lang.IllegalStateException(message);
			}
			// One-slot holder the runner thread fills with the child Process, so the shutdown hook
			// created next can reach a child that does not exist yet.
			global::java.lang.Process[] processes = new global::java.lang.Process[1];
			new global::java.lang.Thread(new ProcessRunner(config, mainClass, args, processes)).start();
			global::java.lang.Runtime runtime = global::java.lang.Runtime.getRuntime();
			// Each call adds another hook with its own holder, so every relaunch registers one
			// more hook.
			runtime.addShutdownHook(new global::java.lang.Thread(new ShutdownHook(processes)));
		}

		/// <summary>
		/// Adds the Java VM parameters of the configuration profile to the arguments.
		/// </summary>
		/// <param name="l">the list of arguments</param>
		/// <param name="config">the config for java params</param>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 98, 130, 104, 134, 108, 100, 132,
			100, 134, 104, 106, 101, 134, 106, 172,
			110, 138, 136, 143, 111, 140, 112, 142,
			105, 191, 30, 31, 11, 99, 223, 5,
			112, 110, 191, 4, 112, 110, 223, 4,
			112, 110, 127, 5, 42, 251, 71, 3,
			99, 141
		})]
		[Signature("(Ljava/util/List<Ljava/lang/String;>;Ljava/lang/String;)V")]
		private static void getJavaProps(global::java.util.List l, [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })] string config)
		{
			try
			{
				// Profile VM options are added only under file persistence; otherwise the list is
				// left unchanged.
				if (global::cytanor.persistence.Persistence.isFilePersistence())
				{
					// A clearreports.config system property, if set, overrides the config
					// argument.
					string config_ = global::java.lang.System.getProperty("clearreports.config");
					if (config_ != null)
					{
						config = config_;
					}
					if (config == null)
					{
						return;
					}
					string config__ = global::java.lang.String.instancehelper_trim(config);
					// The value must look like root/profile, split at the first slash (character
					// 47); for example "System/prod" gives root "System" and profile "prod", while
					// a value with no slash adds nothing.
					int index = global::java.lang.String.instancehelper_indexOf(config__, 47);
					if (index < 0)
					{
						return;
					}
					string rootConfig = global::java.lang.String.instancehelper_substring(config__, 0, index);
					string profile = global::java.lang.String.instancehelper_substring(config__, index + 1);
					global::java.util.prefs.Preferences root;
					// The comparison ignores case, and any root name other than System, such as
					// "User", selects the user preferences root.
					if (global::java.lang.String.instancehelper_equalsIgnoreCase(rootConfig, "System"))
					{
						root = global::cytanor.lib.util.PreferencesUtils.systemRoot();
					}
					else
					{
						root = global::cytanor.lib.util.PreferencesUtils.userRoot();
					}
					global::java.util.prefs.Preferences preferences = root.node("/com/solrivik/report/config/cc");
					// A profile with no stored node adds nothing; each of the four keys below is
					// optional and skipped when missing or empty.
					if (preferences.nodeExists(profile))
					{
						global::java.util.prefs.Preferences node = preferences.node(profile);
						string maxHeapMemory = node.get("vm.maxHeapMemory", null);
						if (maxHeapMemory != null && !global::java.lang.String.instancehelper_isEmpty(maxHeapMemory))
						{
							try
							{
								// Only checks that the value is an integer: "512" becomes
								// -Xmx512m, while "1g" throws, the error is printed and no heap
								// option is added.
								global::java.lang.Integer.parseInt(maxHeapMemory);
								l.add("-Xmx" + maxHeapMemory + "m");
							}
							catch (global::System.Exception ex)
							{
								global::System.Exception exception = global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
								global::java.lang.Throwable.instancehelper_printStackTrace(exception, global::java.lang.System.err);
							}
						}
						string user_language = node.get("vm.user.language", null);
						if (user_language != null && !global::java.lang.String.instancehelper_isEmpty(user_language))
						{
							l.add("-Duser.language=" + user_language);
						}
						string user_country = node.get("vm.user.country", null);
						if (user_country != null && !global::java.lang.String.instancehelper_isEmpty(user_country))
						{
							l.add("-Duser.country=" + user_country);
						}
						string vm_arguments = node.get("vm.arguments", null);
						if (vm_arguments != null && !global::java.lang.String.instancehelper_isEmpty(vm_arguments))
						{
							// Splits on runs of whitespace, so "-Xss2m  -Dx=1" yields the two
							// options -Xss2m and -Dx=1.
							string[] array = global::java.lang.String.instancehelper_split(vm_arguments, "\\s+");
							foreach (string arg in array)
							{
								l.add(arg);
							}
						}
					}
				}
			}
			catch (global::System.Exception ex2)
			{
				global::System.Exception exception = global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(ex2, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				global::java.lang.Throwable.instancehelper_printStackTrace(exception, global::java.lang.System.err);
			}
		}

		/// <summary>
		/// Returns the Path of the output stream.
		/// </summary>
		/// <param name="fos">the stream</param>
		/// <returns>the path or null</returns>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 77, 130, 118, 168, 115, 105, 131,
			105, 99, 105, 118, 104, 115, 223, 2,
			3, 99, 141
		})]
		[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
		private static string parseFileChannel(global::java.io.FilterOutputStream fos)
		{
			try
			{
				// The out field is declared on FilterOutputStream itself, so one Field object
				// reads the wrapped stream of any subclass, such as PrintStream.
				global::java.lang.reflect.Field filterOutField = global::ikvm.@internal.ClassLiteral<global::java.io.FilterOutputStream>.Value.getDeclaredField("out", getCallerID());
				filterOutField.setAccessible(true);

				while (true)
				{
					// Unwraps nested filter streams until a non-filter stream is reached; for
					// example PrintStream over BufferedOutputStream over FileOutputStream takes
					// two steps.
					global::java.io.OutputStream realOut = (global::java.io.OutputStream)filterOutField.get(fos, getCallerID());
					if (realOut is global::java.io.FilterOutputStream)
					{
						fos = (global::java.io.FilterOutputStream)realOut;
						continue;
					}
					if (realOut is global::java.io.FileOutputStream)
					{
						// Reads FileOutputStream's private path field; the value is null when that
						// field holds no path, and then redirect inherits the stream.
						global::java.lang.reflect.Field pathField = global::ikvm.@internal.ClassLiteral<global::java.io.FileOutputStream>.Value.getDeclaredField("path", getCallerID());
						pathField.setAccessible(true);
						object obj = pathField.get(realOut, getCallerID());
						return (string)obj;
					}
					// Any other kind of stream has no file to redirect to, so null is returned.
					break;
				}
			}
			catch (global::System.Exception ex)
			{
				global::System.Exception exception = global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				global::java.lang.Throwable.instancehelper_printStackTrace(exception, global::java.lang.System.err);
			}
			return null;
		}

		/// <summary>
		/// Start the process
		/// </summary>
		/// <param name="mainClass">the Main class to start. Normally the class of the calling main.</param>
		/// <param name="args">the arguments for the JiC main method</param>
		/// <param name="config">the config for java params</param>
		/// <returns>true if the parent process was started, false if we are the child process</returns>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 129, 162, 103, 104, 131, 109, 105,
			131, 246, 78, 104, 104, 135
		})]
		[Signature("(Ljava/lang/Class<*>;[Ljava/lang/String;Ljava/lang/String;)Z")]
		public static bool start(global::java.lang.Class mainClass, string[] args, string config)
		{
			// Runs in every process, before the debug check, so it happens in the parent, in the
			// child and in debug mode alike.
			global::cytanor.http.security.CombinedProvider.getKeystoreType();
			// In debug mode no child is started and the caller keeps running the program in this
			// JVM.
			if (debug)
			{
				return false;
			}
			// No marker property means this is the parent: it launches the child and returns true,
			// so the caller should not run the program itself.
			if (global::java.lang.System.getProperty(RESTART_EXITCODE) == null)
			{
				startNewProcess(mainClass, args, config);
				return true;
			}
			// Inside the child, this thread watches for the parent's end; as a daemon with minimum
			// priority (1) it never keeps the child alive on its own.
			global::java.lang.Thread thread = new global::java.lang.Thread(new ParentMonitor(), "Server Starter Monitor");
			thread.setPriority(1);
			thread.setDaemon(true);
			thread.start();
			return false;
		}

		/// <summary>
		/// Creates the StarterCallerID on first use and reuses it for the reflective field access
		/// in parseFileChannel.
		/// </summary>
		internal static global::ikvm.@internal.CallerID getCallerID()
		{
			if (callerID == null)
			{
				callerID = new StarterCallerID();
			}
			return callerID;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(33)]
		public ProcessStarter()
		{
		}

		[EnclosingMethod(null, "startNewProcess", "(Ljava.lang.Class;[Ljava.lang.String;Ljava.lang.String;)V")]
		internal sealed class ShutdownHook : object, global::java.lang.Runnable
		{
			/// <summary>
			/// The holder shared with ProcessRunner; slot 0 is null until the child has started.
			/// </summary>
			internal global::java.lang.Process[] processes;

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[LineNumberTable(154)]
			internal ShutdownHook(global::java.lang.Process[] paramArrayOfProcess)
			{
				processes = paramArrayOfProcess;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 103, 130, 106, 108, 103, 112, 191,
				40, 3, 98, 140
			})]
			public void run()
			{
				try
				{
					global::java.lang.Process process = processes[0];
					// Closing the child's standard input gives its ParentMonitor end of stream, so
					// the child prints its message and exits with code 0.
					process.getOutputStream().close();
					long start = global::java.lang.System.currentTimeMillis();
					// Waits at most 30 seconds; the elapsed time is printed whether the child
					// ended or the wait timed out.
					process.waitFor(30L, global::java.util.concurrent.TimeUnit.SECONDS);
					global::java.lang.System.@out.println("Sub process stopped after: " + (global::java.lang.System.currentTimeMillis() - start) + " ms");
				}
				catch (global::System.Exception ex)
				{
					global::System.Exception exception = global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
					global::java.lang.Throwable.instancehelper_printStackTrace(exception, global::java.lang.System.err);
				}
			}
		}

		[EnclosingMethod(null, "startNewProcess", "(Ljava.lang.Class;[Ljava.lang.String;Ljava.lang.String;)V")]
		internal sealed class ProcessRunner : object, global::java.lang.Runnable
		{
			internal string config;

			internal global::java.lang.Class mainClass;

			internal string[] args;

			internal global::java.lang.Process[] processes;

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[LineNumberTable(97)]
			internal ProcessRunner(string paramString, global::java.lang.Class paramClass, string[] paramArrayOfS, global::java.lang.Process[] paramArrayOfProcess)
			{
				config = paramString;
				mainClass = paramClass;
				args = paramArrayOfS;
				processes = paramArrayOfProcess;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 117, 130, 135, 108, 159, 33, 103,
				104, 127, 4, 191, 64, 134, 111, 166,
				106, 134, 159, 8, 141, 141, 147, 147,
				137, 115, 115, 127, 1, 105, 147, 120,
				131, 223, 16, 3, 99, 141
			})]
			public void run()
			{
				try
				{
					global::java.util.ArrayList command = new global::java.util.ArrayList();
					string javaHome = global::java.lang.System.getProperty("java.home");
					// Uses the java launcher of the running JVM, for example <java.home>/bin/java.
					command.add(javaHome + global::java.io.File.separator + "bin" + global::java.io.File.separator + "java");
					global::java.lang.management.RuntimeMXBean runtimeBean = global::java.lang.management.ManagementFactory.getRuntimeMXBean();
					global::java.util.Iterator iterator = runtimeBean.getInputArguments().iterator();
					while (iterator.hasNext())
					{
						string arg = (string)iterator.next();
						// Copies the parent's JVM input arguments except the exact words exit and
						// abort and any JDWP debugger agent option.
						switch (arg)
						{
							case "exit":
							case "abort":
								continue;
						}
						if (global::java.lang.String.instancehelper_startsWith(arg, "-agentlib:jdwp="))
						{
							continue;
						}
						command.add(arg);
					}
					// The class path and the restart marker come after the copied arguments,
					// followed by the profile options, the main class and the original program
					// arguments in that order.
					command.add("-Djava.class.path=" + runtimeBean.getClassPath());
					command.add("-Drestart.exitcode=100");
					getJavaProps(command, config);
					command.add(mainClass.getName());
					command.addAll(global::java.util.Arrays.asList(args));
					global::java.lang.ProcessBuilder builder = new global::java.lang.ProcessBuilder(command);
					// Child output goes to the parent's stdout and stderr files when they can be
					// found, and is otherwise inherited.
					builder.redirectOutput(redirect(global::java.lang.System.@out));
					builder.redirectError(redirect(global::java.lang.System.err));
					// Publishes the child in the shared slot before waiting, so the shutdown hook
					// can close its input.
					global::java.lang.Process process = processes[0] = builder.start();
					// Blocks this runner thread until the child ends; the main thread is already
					// free.
					process.waitFor();
					if (process.exitValue() == RESTART_EXITVALUE)
					{
						// Exit code 100 launches a fresh child with the same main class, arguments
						// and config, on a new runner thread with a new shutdown hook.
						startNewProcess(mainClass, args, config);
					}
					else
					{
						// Any other exit code ends the parent with that same code, which also runs
						// the registered shutdown hooks.
						global::java.lang.System.exit(process.exitValue());
					}
				}
				catch (global::java.io.IOException ex)
				{
					global::java.lang.Throwable.instancehelper_printStackTrace(ex, global::java.lang.System.err);
				}
				catch (global::java.lang.InterruptedException ex)
				{
					global::java.lang.Throwable.instancehelper_printStackTrace(ex, global::java.lang.System.err);
				}
			}
		}

		[EnclosingMethod(null, "start", "(Ljava.lang.Class;[Ljava.lang.String;Ljava.lang.String;)Z")]
		internal sealed class ParentMonitor : object, global::java.lang.Runnable
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[LineNumberTable(63)]
			internal ParentMonitor()
			{
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 126, 162, 110, 219, 3, 98, 140,
				112, 103
			})]
			public void run()
			{
				try
				{
					while (true)
					{
						// Blocks on standard input, which is piped from the parent, and discards
						// what it reads; -1 means the pipe was closed, either by the parent's
						// shutdown hook or by the parent ending.
						if (global::java.lang.System.@in.read() == -1)
						{
							break;
						}
						// Pauses 100 ms between reads.
						global::java.lang.Thread.sleep(100L);
					}
				}
				catch (global::System.Exception ex)
				{
					global::System.Exception exception = global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
					global::java.lang.Throwable.instancehelper_printStackTrace(exception, global::java.lang.System.err);
				}
				global::java.lang.System.@out.println("Parent process terminated. Stopping myself!");
				// Exits the child with code 0, so the parent does not restart it.
				global::java.lang.System.exit(0);
			}
		}

		/// <summary>
		/// Empty subclass whose only use is as the cached caller identity that getCallerID returns.
		/// </summary>
		private sealed class StarterCallerID : global::ikvm.@internal.CallerID
		{
			internal StarterCallerID()
			{
			}
		}
	}
}
