/*
 * Prepares the process and then hands control to the report server's main method. It first picks a
 * base folder from the assembly's location, stepping out of a trailing "\bin" folder. It then
 * loads every DLL found there. Next, each "-D" argument becomes a Java system property. Finally it
 * starts the server with the remaining arguments.
 */
using cytanor.config;
using java.lang;
using System;
using System.Collections;
using System.IO;
using System.Reflection;

namespace StartupServer {

    class Program {

        static void Main(string[] args) {

            string executionFolder = Assembly.GetExecutingAssembly().Location;
            executionFolder = Path.GetDirectoryName(executionFolder);
            // For example, C:\app\bin becomes C:\app, which is used both as the current directory
            // and as the folder scanned for DLLs.
            if (executionFolder.EndsWith("\\bin")) {
                executionFolder = Directory.GetParent(executionFolder).FullName;
                Directory.SetCurrentDirectory(executionFolder);
                Console.Out.WriteLine("changing working directory to " + executionFolder);
            }
            string[] files = Directory.GetFiles(executionFolder);
            for (int i = 0; i < files.Length; i++) {
                string currentFile = files[i];
                if (currentFile.EndsWith(".dll")) {
                    try {
                        // A DLL that fails to load is skipped, so it cannot stop startup.
                        Assembly.LoadFrom(currentFile);
                    }
                    catch { }
                }
            }

            ArrayList keptArgs = new ArrayList();
            for (int i = 0; i < args.Length; i++) {
                var arg = args[i];
                // For "-Dlog=x", '=' is at index 5, so Substring(2, 3) gives the key "log" and the
                // value is "x"; a bare "-Dlog" sets "log" to an empty string.
                if (arg.StartsWith("-D")) {
                    int equals = arg.IndexOf('=');
                    if (equals == -1) {
                        java.lang.System.setProperty(arg.Substring(2), "");
                    }
                    else {
                        java.lang.System.setProperty(arg.Substring(2, equals - 2), arg.Substring(equals + 1));
                    }
                }
                else {
                    keptArgs.Add(arg);
                }
            }
            // Only arguments without "-D" reach the server, in their original order.
            args = (string[])keptArgs.ToArray(typeof(string));
            go(args);
        }

        static void go(string[] args) {

            Class c = typeof(cytanor.report.ClearReportsServer);
            // The server class's loader becomes the thread's context loader before any
            // configuration is read below.
            Thread.currentThread().setContextClassLoader(c.getClassLoader());

            // Only the process that runs the server reads the configuration: the starter process must not
            // (ProcessStarter refuses to start the server process once the configuration is loaded).
            if (java.lang.System.getProperty(cytanor.process.ProcessStarter.RESTART_EXITCODE) != null) {
            Configuration configuration = ConfigurationManager.getInstance().getCurrent();
            Console.Out.WriteLine(configuration.getName());
            Console.Out.WriteLine(configuration.getScope());
            Console.Out.WriteLine(configuration.get("remoteInterface.ipfilter"));
            Console.Out.WriteLine(configuration.get("log.file"));
            }


            cytanor.report.ClearReportsServer.main(args);
        }

    }
}
