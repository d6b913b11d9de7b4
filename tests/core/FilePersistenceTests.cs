/*
 * Two tests run the file store against real files. The first writes one entry in a fresh folder
 * and searches that entry's parent. The second writes a two-row event log to the temp folder,
 * iterates it to the end and then checks that the process no longer holds the file open. Each test
 * creates its own uniquely named folder or file and removes it in a finally block, so repeated
 * runs never share state.
 */
using System.IO;
using System.Linq;
using cytanor.persistence.file;
using Xunit;

namespace tests.core
{
    // The file store: entries under one folder, searched by pattern, and its event logs read back.
    public class FilePersistenceTests
    {
        [Fact]
        public void SearchFindsEntriesOfAStoreOnARelativeFolder()
        {
            // The path is relative, so the store resolves it against the process's working
            // directory. The GUID suffix keeps runs from meeting each other's folders.
            string folder = "persistence-" + System.Guid.NewGuid();
            Directory.CreateDirectory(folder);
            try
            {
                var store = new FilePersistence(new java.io.File(folder));
                store.resolve("/users/u1").setString("one");
                // Searching "/users" with "*" must return exactly the one child written above,
                // given by its full store path.
                var found = store.resolve("/users").search("*").Cast<cytanor.persistence.PersistenceEntry>().Select(e => e.getPath()).ToList();
                Assert.Equal(new[] { "/users/u1" }, found);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ReadingAnEventLogToItsEndClosesTheFile()
        {
            string path = Path.Combine(Path.GetTempPath(), "eventlog-" + System.Guid.NewGuid() + ".csv");
            // The log holds two rows, each ending in a newline, and the test counts rows rather
            // than reading their fields.
            File.WriteAllText(path, "2024-01-02T03:04:05Z,,,\"Login\",\"m1\",\"\"\n2024-01-02T03:04:06Z,,,\"Logout\",\"m2\",\"\"\n");
            try
            {
                var events = new FileEventLogPersistence(new java.io.File(path)).getEvents(6);
                int count = 0;
                while (events.hasNext())
                {
                    events.next();
                    count++;
                }
                Assert.Equal(2, count);
                // On Linux, /proc/self/fd lists the process's open descriptors as links to their
                // targets, so the log's path showing up there would mean the iterator left the
                // file open.
                Assert.DoesNotContain(path, new DirectoryInfo("/proc/self/fd").GetFileSystemInfos().Select(fd => fd.LinkTarget));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
