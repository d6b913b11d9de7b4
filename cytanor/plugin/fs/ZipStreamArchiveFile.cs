/*
 * Gives sequential, by-name access to the entries of a zip archive through a single ZipInputStream
 * that subclasses supply via openStream. The stream and the entry it is positioned at are shared
 * state. getNextEntry, getEntry and getInputStream all move or read that one stream, so a stream
 * returned by getInputStream stays valid only until the next call that moves it. getEntry searches
 * forward from the current entry and wraps around by reopening the archive when it hits the end.
 * open must run before any other call.
 */
using System;

namespace cytanor.plugin.fs
{
    [global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
    [global::IKVM.Attributes.ImplementsAttribute(new string[] {
        "cytanor.plugin.fs.ArchiveFile"
    })]
    public abstract class ZipStreamArchiveFile : global::java.lang.Object, cytanor.plugin.fs.ArchiveFile, global::java.io.Closeable, global::java.lang.AutoCloseable, global::System.IDisposable
    {
        // Null until open runs; getEntry replaces it with a newly opened stream whenever a search
        // wraps past the end.
        private global::java.util.zip.ZipInputStream zipInput;

        // Set by getNextEntry and getEntry; null before the first read and after the stream
        // reaches its end.
        private global::java.util.zip.ZipEntry currentEntry;

        // Called once by open and again by getEntry on every wrap-around, which then reads the
        // first entry from the stream it returns.
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.io.IOException"
        })]
        internal abstract global::java.util.zip.ZipInputStream openStream();

        [global::IKVM.Attributes.HideFromJavaAttribute(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
        public abstract string getName();

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.io.IOException"
        })]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {159, 132, 130, 120, 106, 200, 114, 105, 108, 109, 114, 132, 163, 109, 106, 136
, 138, 131})]
        public virtual global::java.util.zip.ZipEntry getEntry(string name)
        {
            // The starting entry is the point at which the circular search knows it has checked
            // every entry.
            string previousName = this.currentEntry != null ? this.currentEntry.getName() : null;
            // Asking again for the entry the stream is already on returns it without reading or
            // moving the stream.
            if (global::java.lang.String.instancehelper_equals(name, previousName))
            {
                return this.currentEntry;
            }
            // Example with entries a, b, c and the stream on b: asking for a reads c, reaches the
            // end, reopens and reads a, which matches; asking for x reads c, reopens, reads a,
            // then reads b, which equals the start, so it returns null.
            for (; ; )
            {
                this.currentEntry = this.zipInput.getNextEntry();
                if (this.currentEntry == null)
                {
                    // At the end, the stream is closed and the archive reopened so the search
                    // continues from its first entry.
                    this.zipInput.close();
                    this.zipInput = this.openStream();
                    this.currentEntry = this.zipInput.getNextEntry();
                    // With no starting entry there is no point at which to stop, so the reopened
                    // stream is searched once through to its end. It also gives
                    // null when the archive holds no entries at all.
                    if (previousName == null)
                    {
                        while (this.currentEntry != null && !global::java.lang.String.instancehelper_equals(this.currentEntry.getName(), name))
                        {
                            this.currentEntry = this.zipInput.getNextEntry();
                        }
                        return this.currentEntry;
                    }
                }
                string entryName = this.currentEntry.getName();
                if (global::java.lang.String.instancehelper_equals(entryName, name))
                {
                    return this.currentEntry;
                }
                // Reaching the starting entry again means the whole archive was checked without a
                // match; the stream is left on that starting entry.
                if (global::java.lang.String.instancehelper_equals(entryName, previousName))
                {
                    return null;
                }
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 138, 162, 105 })]
        internal ZipStreamArchiveFile()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.io.IOException"
        })]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 136, 162, 109 })]
        internal void open()
        {
            // Must precede every other method, since they all dereference zipInput.
            this.zipInput = this.openStream();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.io.IOException"
        })]
        [global::IKVM.Attributes.LineNumberTableAttribute(74)]
        public virtual global::java.util.zip.ZipEntry getNextEntry()
        {
            // Advances the shared stream; at the end both the result and currentEntry are null, so
            // a later getEntry reopens and searches the whole archive.
            global::java.util.zip.ZipEntry entry = this.zipInput.getNextEntry();
            this.currentEntry = entry;
            return entry;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.io.IOException"
        })]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 122, 130, 110 })]
        public virtual void close()
        {
            this.zipInput.close();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.io.IOException"
        })]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {159, 120, 130, 106, 136, 111, 100, 136
})]
        public virtual global::java.io.InputStream getInputStream(global::java.util.zip.ZipEntry entry)
        {
            // Reference identity, not name: only the exact entry object last read means the stream
            // is already at its data.
            if (entry == this.currentEntry)
            {
                return this.zipInput;
            }
            // Otherwise the stream is repositioned by name, which can reopen the archive; null
            // comes back when no entry has that name.
            entry = this.getEntry(entry.getName());
            if (entry != null)
            {
                return this.zipInput;
            }
            return null;
        }

        void global::System.IDisposable.Dispose()
        {
            // Lets a using block close the underlying stream.
            this.close();
        }
    }
}
