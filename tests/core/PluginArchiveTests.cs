/*
 * Writes a two-entry zip to the temp folder and reads it through UrlArchiveFile until getNextEntry
 * returns null. It then looks up the first entry by name, checking that the lookup still works
 * once the forward stream is exhausted. The file is deleted whether or not the assertions pass.
 */
using System.IO;
using System.IO.Compression;
using cytanor.plugin.fs;
using Xunit;

namespace tests.core
{
    // A plugin .zip read as one forward stream (UrlArchiveFile), as the plugin host reads plugins/*.zip.
    public class PluginArchiveTests
    {
        [Fact]
        public void AnEntryIsFoundAfterAllEntriesWereRead()
        {
            string path = Path.Combine(Path.GetTempPath(), "plugin-archive-" + System.Guid.NewGuid() + ".zip");
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                using (var w = new StreamWriter(zip.CreateEntry("plugin.properties").Open())) w.Write("id=test");
                using (var w = new StreamWriter(zip.CreateEntry("lib/a.txt").Open())) w.Write("a");
            }
            try
            {
                var archive = new UrlArchiveFile(new java.io.File(path).toURI().toURL());
                // This reads past every entry, so plugin.properties has already gone by when it is
                // looked up.
                while (archive.getNextEntry() != null) { }
                var entry = archive.getEntry("plugin.properties");
                Assert.NotNull(entry);
                Assert.Equal("plugin.properties", entry.getName());
                archive.close();
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
