/*
 * Keeps a log file from growing without bound by zipping it into a numbered archive, emptying it
 * and pruning the oldest archives. Subclasses supply the file through getFile and call
 * archivIfNeeded. A counter lets the synchronized archive method run on the first call and then
 * once per hundred calls. When the file is larger than the configured size in megabytes, zipFile
 * copies it to the first unused name of the form name.N.zip. The log is then truncated and given a
 * fresh header, and deleteOldArchives keeps at most the configured number of archives, removing
 * the oldest first.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.config;
using java.io;
using java.util;
using java.util.function;
using java.util.zip;
using cytanor.lib.io;
using cytanor.lib.util;
using java.lang;

namespace cytanor.logging
{
    /// <summary>
    /// Abstract: a subclass must provide getFile and may override getMaxLogSize or
    /// writeNewFileHeader to change the size limit or the bytes written after truncation.
    /// </summary>
    [SourceFile("SourceFile")]
    public abstract class FileArchiver : StaticInit
    {
        /// <summary>
        /// Number of archivIfNeeded calls between size checks. It is also the constructor's start
        /// value for checkCounter, so the very first call checks at once.
        /// </summary>
        private const int ARCHIVE_CHECK_FREQUENCY = 100;
        /// <summary>
        /// Calls since the last check; archive resets it to 0 whether or not it actually archives.
        /// </summary>
        private int checkCounter;
        /// <summary>
        /// Size limit read through getMaxLogSize and compared in megabytes.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        [Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Integer;>;")]
        private static global::cytanor.config.ConfigValue maxLogSize;
        /// <summary>
        /// Number of archives to keep; zero or less turns pruning off.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        [Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Integer;>;")]
        private static global::cytanor.config.ConfigValue maxArchiveCount;
        /// <summary>
        /// Set to true when the log cannot be truncated. Later checks still reset the counter but
        /// skip zipping, so the same uncleared file is not copied into a new archive every hundred
        /// calls.
        /// </summary>
        private bool archivingDisabled;
        /// <summary>
        /// May return null, in which case archive does nothing beyond resetting the counter.
        /// </summary>
        [DynamicAnnotation(new object[]
        {
            64,
            "Ljavax/annotation/Nullable;"
        })]
        protected internal abstract global::java.io.File getFile();

        /// <summary>
        /// Empty; because the class declares a static constructor, calling this forces that
        /// constructor to have run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        protected internal static void EnsureStaticInit()
        {
        }

        /// <summary>
        /// Synchronized on the instance, so concurrent calls on one archiver run one at a time and
        /// cannot choose the same archive name.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
        [Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synchronized)]
        [LineNumberTable(new byte[]
		{
			159, 125, 98, 136, 104, 100, 130, 104, 159, 9,
			127, 13, 99, 132, 100, 110, 127, 14, 105, 137,
			137, 105, 105, 216, byte.MaxValue, 1, 61, 99, 112, 188,
			120, 219, 3, 99, 223, 6
		})]
        private void archive()
        {
            this.checkCounter = 0;
            global::java.io.File file = this.getFile();
            bool flag = file == null;
            if (!flag)
            {
                long length = file.length();
                // The length is divided by 1024 as a long, then by 1024 as a float, giving
                // megabytes. For example, 5,767,168 bytes becomes 5632 and then 5.5, which is
                // archived when the limit is 5.
                bool flag2 = !this.archivingDisabled && (float)(length / 1024L / 1024f) > this.getMaxLogSize();
                if (flag2)
                {
                    // Full path of the log, used as the prefix for archive names.
                    string s = file.getParent() + File.separator + file.getName();
                    string archiveName = null;
                    File archiveFile = null;
                    try
                    {
                        int num = 1;
                        while (true)
                        {
                            // On the first pass archiveFile is null, so at least one name is
                            // always built. For example, if app.log.1.zip and app.log.2.zip exist,
                            // the loop stops at app.log.3.zip.
                            bool flag3 = archiveFile != null && !archiveFile.exists();
                            if (flag3)
                            {
                                break;
                            }
                            archiveName = s + "." + num + ".zip";
                            archiveFile = new File(archiveName);
                            num++;
                        }
                        // Zipping comes before truncation, so if it throws, the outer catch logs
                        // the error and the log keeps its content.
                        zipFile(file, archiveFile);
                        try
                        {
                            // Opening a FileOutputStream without append truncates the file to zero
                            // length before the header is written.
                            FileOutputStream fileOutputStream = new FileOutputStream(file);
                            writeNewFileHeader(fileOutputStream);
                            fileOutputStream.close();
                        }
                        catch (IOException)
                        {
                            LogManager.getConfigLogger().error("unable to clear log file! stopping archiving...");
                            this.archivingDisabled = true;
                        }
                        // Pruning runs only after a successful archive and only when a positive
                        // limit is set.
                        bool flag4 = ((java.lang.Integer)maxArchiveCount.get()).intValue() > 0;
                        if (flag4)
                        {
                            deleteOldArchives(file);
                        }
                    }
                    catch (IOException)
                    {
                        // archiveName is the last name tried, so the message shows the target that
                        // failed.
                        LogManager.getConfigLogger().error("unable to archive log file to " + archiveName);
                    }
                }
            }
        }

        /// <summary>
        /// Lists the log's archives in its directory, sorts them from oldest to newest by
        /// modification time and deletes all but the newest maxArchiveCount. For example, 7
        /// archives with a limit of 5 deletes the 2 oldest.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 106, 162, 104, 238, 71, 237, 70, 118, 112,
			102, 105, 119, 31, 9, 233, 70
		})]
        private static void deleteOldArchives([DynamicAnnotation(new object[]
        {
            64,
            "Ljavax/annotation/Nonnull;"
        })] global::java.io.File logFile)
        {
            global::java.io.File parentFile = logFile.getParentFile();
            string[] array = parentFile.list(new FileArchiver.ArchiveFileFilter(logFile));
            global::java.util.Arrays.sort(array, new FileArchiver.LastModifiedComparator(parentFile));
            int num = ((java.lang.Integer)maxArchiveCount.get()).intValue();
            bool flag = array.Length > num && num > 0;
            if (flag)
            {
                int num2 = array.Length - num;
                for (int i = 0; i < num2; i++)
                {
                    // A failed delete is only logged; the loop goes on with the next file.
                    bool flag2 = !new File(parentFile, array[i]).delete();
                    if (flag2)
                    {
                        LogManager.getConfigLogger().error("unable to delete old log file " + array[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Writes source as a single zip entry named after the file. Any IOException propagates to
        /// archive, and the finally block closes the zip and file streams either way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 111, 66, 104, 136, 109, 104, 114, 105, 103,
            103, 103, 103, 139, 103, 103, 4, 131, 99
        })]
        [Throws(new string[]
        {
            "java.io.IOException"
        })]
        private static void zipFile(global::java.io.File source, global::java.io.File target)
        {
            FileOutputStream fileOutputStream = new FileOutputStream(target);
            ZipOutputStream zipOutputStream = new ZipOutputStream(fileOutputStream);
            try
            {
                ZipEntry zipEntry = new ZipEntry(source.getName());
                zipOutputStream.putNextEntry(zipEntry);
                FastBufferedInputStream fastBufferedInputStream = new FastBufferedInputStream(new global::java.io.FileInputStream(source), 1024);
                IOFunctions.copyData(fastBufferedInputStream, zipOutputStream);
                zipOutputStream.closeEntry();
                // finish completes the zip data, and the flushes push it to the file before the
                // input is closed.
                zipOutputStream.finish();
                zipOutputStream.flush();
                fileOutputStream.flush();
                fastBufferedInputStream.close();
            }
            finally
            {
                zipOutputStream.close();
                fileOutputStream.close();
            }
        }

        /// <summary>
        /// Limit in megabytes, read on each check, so a changed configuration takes effect at the
        /// next check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(114)]
        protected internal virtual int getMaxLogSize()
        {
            return ((java.lang.Integer)maxLogSize.get()).intValue();
        }

        /// <summary>
        /// Writes a fixed three-byte header at the start of each emptied log; an IOException here
        /// makes archive disable further archiving.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 127, 130, 126
        })]
        [Throws(new string[]
        {
            "java.io.IOException"
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void writeNewFileHeader(OutputStream @out)
        {
            @out.write(new byte[]
            {
                239,
                187,
                191
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 136, 130, 201
        })]
        public FileArchiver()
        {
            this.checkCounter = ARCHIVE_CHECK_FREQUENCY;
        }

        /// <summary>
        /// Increments the counter and archives once it reaches ARCHIVE_CHECK_FREQUENCY. Starting
        /// from 100, the first call reaches 101 and archives; archive then resets to 0, and the
        /// hundredth call after that archives again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 130, 130, 120, 130, 105
        })]
        protected internal virtual void archivIfNeeded()
        {
            int num = this.checkCounter + 1;
            this.checkCounter = num;
            int num2 = num;
            bool flag = num2 < ARCHIVE_CHECK_FREQUENCY;
            if (!flag)
            {
                this.archive();
            }
        }

        /// <summary>
        /// Creates the two configuration values bound to LOG_MAXSIZE and LOG_MAXNUMBER.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 134, 71, 149
        })]
        static FileArchiver()
        {
            StaticInit.bxm();
            ConfigValue.ans();
            maxLogSize = new ConfigValue(ConfigKey.LOG_MAXSIZE);
            ConfigValue.ans();
            maxArchiveCount = new ConfigValue(ConfigKey.LOG_MAXNUMBER);
        }

        /// <summary>
        /// Orders archive names in directory by the modification time of the files they name,
        /// ascending, so the oldest sort first.
        /// </summary>
        [SpecialName]
        internal sealed class LastModifiedComparator : global::java.lang.Object, global::java.util.Comparator
        {
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal global::java.io.File directory;
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(155)]
            internal LastModifiedComparator(global::java.io.File directory)
            {
                this.directory = directory;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(158)]
            public int compare(string o1, string o2)
            {
                long num = new File(this.directory, o1).lastModified();
                long num2 = new File(this.directory, o2).lastModified();
                return global::java.lang.Long.compare(num, num2);
            }

            /// <summary>
            /// Bridge for the untyped Comparator call; arguments that are not strings fail the
            /// cast.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(155)]
            [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
            public int compare(object obj, object obj1)
            {
                return this.compare((string)obj, (string)obj1);
            }

            /// <summary>
            /// The members down to equals delegate to the interface's default implementations.
            /// </summary>
            [HideFromJava]
            public Comparator thenComparing(Comparator obj) => Comparator.__DefaultMethods.thenComparing(this, obj);

            [HideFromJava]
            public Comparator reversed() => Comparator.__DefaultMethods.reversed(this);

            [HideFromJava]
            public Comparator thenComparing(Function function, Comparator obj) => Comparator.__DefaultMethods.thenComparing(this, function, obj);

            [HideFromJava]
            public Comparator thenComparing(Function function) => Comparator.__DefaultMethods.thenComparing(this, function);

            [HideFromJava]
            public Comparator thenComparingInt(ToIntFunction obj) => Comparator.__DefaultMethods.thenComparingInt(this, obj);

            [HideFromJava]
            public Comparator thenComparingLong(ToLongFunction obj) => Comparator.__DefaultMethods.thenComparingLong(this, obj);

            [HideFromJava]
            public Comparator thenComparingDouble(ToDoubleFunction obj) => Comparator.__DefaultMethods.thenComparingDouble(this, obj);

            bool Comparator.equals(object obj) => global::java.lang.Object.instancehelper_equals(this, obj);
        }

        /// <summary>
        /// Accepts names that start with the log's name and end in a dot, one or more digits and
        /// .zip; the dir argument is ignored.
        /// </summary>
        [SpecialName]
        internal sealed class ArchiveFileFilter : global::java.lang.Object, global::java.io.FilenameFilter
        {
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal File logFile;
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(148)]
            internal ArchiveFileFilter(File logFile)
            {
                this.logFile = logFile;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(151)]
            public bool accept(global::java.io.File dir, string name)
            {
                // Pattern.matches must match the whole name. For example, with server.log,
                // server.log.3.zip is accepted, while server.log.zip (no digits) and
                // other.log.1.zip (wrong prefix) are not.
                return name.StartsWith(this.logFile.getName(), StringComparison.Ordinal) && global::java.util.regex.Pattern.matches(".*\\.\\d+\\.zip", name);
            }
        }
    }
}
