using System;
using System.IO;
using System.Security;
using java.io;
using cytanor.plugin;
using cytanor.plugin.veto;

namespace cytanor.plugin.fs
{
    /// <summary>
    /// A wrapper interface to expand Archiv features (Zip, Jar) to new formats (Apk)
    /// </summary>
    public interface ArchiveFile : java.io.Closeable
    {
      /// <summary>
      /// Close the file - this method must be safe to be called multiple times
      /// </summary>
      /// <exception cref="java.io.IOException">if an error occurs</exception>
      void close();

      /// <summary>
      /// Gets the stream for a specific entry
      /// </summary>
      /// <param name="entry">the entry</param>
      /// <returns>the stream or null if not found or empty</returns>
      /// <exception cref="java.io.IOException">if an error occurs</exception>
      java.io.InputStream getInputStream(java.util.zip.ZipEntry entry);

      /// <summary>
      /// Gets a specific entry
      /// </summary>
      /// <param name="name">the entry name</param>
      /// <returns>the entry or null if not existing</returns>
      /// <exception cref="java.io.IOException">if an error occurs</exception>
      java.util.zip.ZipEntry getEntry(String name);

      /// <summary>
      /// The file name as defined in the Constructor of the ArchiveFile
      /// </summary>
      /// <returns>a file name</returns>
      string getName();

      /// <summary>
    /// Gets the next available entry until end
    /// </summary>
      /// <returns>the next entry or null of no next available</returns>
      /// <exception cref="java.io.IOException">if an error occurs</exception>
      java.util.zip.ZipEntry getNextEntry();
    }
}
