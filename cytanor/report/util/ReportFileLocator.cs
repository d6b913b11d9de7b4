/*
 * Finds a report support file by name. It first tries a class-path resource that maps to a real
 * file, then a fixed list of folders in order, and throws a report exception when none of them has
 * the file. The static constructor builds the folder list once, including a shared folder taken
 * from the environment.
 */
namespace cytanor.report.util
{
    using java.io;
    using java.net;
    using cytanor.report.i18n;

    public class ReportFileLocator : java.lang.Object
    {
        private static string CommonFilesFolder;

        private static string[] SearchFolders;

        public static void InitializeStatics()
        {
        }

        /// <summary>
        /// Returns the file str2 inside folder str1, or null when it is missing or is not a regular
        /// file, such as a directory. A "/" is added only when str1 lacks a trailing slash or
        /// backslash, so "lib" and "lib/" both give "lib/name".
        /// </summary>
        public static File FindInFolder(string str1, string str2)
        {
            if (!str1.EndsWith("/", System.StringComparison.Ordinal) && !str1.EndsWith("\\", System.StringComparison.Ordinal))
            {
                str1 = str1 + "/";
            }
            File file = new File(str1 + str2);
            if (file.exists() && file.isFile())
            {
                if (BaseUtils.isDebug())
                {
                    BaseUtils.debug("[ReportReader] found in " + str1 + ":" + file.getAbsolutePath());
                }
                return file;
            }
            return null;
        }

        public ReportFileLocator()
        {
        }

        public static File FindResource(string str)
        {
            if (BaseUtils.isDebug())
            {
                BaseUtils.debug("[ReportReader]looking up " + str);
            }
            // The leading "/" makes the resource name absolute, so the lookup ignores the class's
            // package. A resource inside a jar has no file of its own, fails the exists/isFile
            // check and falls through to the folder search.
            URL resource = ikvm.@internal.ClassLiteral<ReportFileLocator>.Value.getResource("/" + str);
            File file;
            if (resource != null)
            {
                file = new File(ServerUtils.decode(resource.getFile(), null, false));
                if (file.exists() && file.isFile())
                {
                    if (BaseUtils.isDebug())
                    {
                        BaseUtils.debug("[ReportReader] found as system resource: " + file.getAbsolutePath());
                    }
                    return file;
                }
            }
            // Folders are tried in SearchFolders order and the first hit wins; relative entries
            // resolve against the working directory.
            string[] array = SearchFolders;
            int num = array.Length;
            for (int i = 0; i < num; i++)
            {
                string str2 = array[i];
                File file2 = FindInFolder(str2, str);
                if (file2 != null)
                {
                    return file2;
                }
            }
            // Reached only when neither the class path nor any folder has the file; the name is
            // passed as the message argument.
            throw ReportExceptionFactory.createReportException(ReportErrorCode.fsf, new object[]
            {
            str
            });
        }

        static ReportFileLocator()
        {
            // The shared folder is the CommonProgramFiles variable plus a fixed subfolder. It
            // stays "./" when the variable is unset, or when reading it throws SecurityException
            // before folder is reassigned.
            string folder = "./";
            try
            {
                folder = java.lang.System.getenv("CommonProgramFiles");
                if (folder != null)
                {
                    folder = folder + File.separatorChar + "solrivik Clear Reports/";
                }
                else
                {
                    folder = "./";
                }
            }
            catch (java.lang.SecurityException)
            {
            }
            CommonFilesFolder = folder;
            SearchFolders = new string[]
            {
            "./",
            "./lib/",
            "plugins/cytanor.designer.plugin.eclipse/lib/",
            "../lib/ext/",
            CommonFilesFolder
            };
        }
    }
}
