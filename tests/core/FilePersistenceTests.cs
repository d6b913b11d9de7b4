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
            string folder = "persistence-" + System.Guid.NewGuid();
            Directory.CreateDirectory(folder);
            try
            {
                var store = new FilePersistence(new java.io.File(folder));
                store.resolve("/users/u1").setString("one");
                var found = store.resolve("/users").search("*").Cast<cytanor.persistence.PersistenceEntry>().Select(e => e.getPath()).ToList();
                Assert.Equal(new[] { "/users/u1" }, found);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
