/*
 * Appends event records as text lines to a log file and reads them back as arrays of column
 * strings. `write` formats each event into a reused StringBuilder, appends it through a lazily
 * opened writer, flushes, then lets the archiver base class rotate the file if needed. The writer
 * stays open until `close` or `delete`. While maintenance is shut down or in progress, writes go
 * to a throwaway in-memory buffer instead. EventIterator opens its own reader on the file and
 * parses one line ahead in each `hasNext` call.
 */
using cytanor.lib.io;
using cytanor.logging;
using cytanor.persistence.spi;
using java.io;
using java.lang;
using java.util;
using java.util.function;
using File = java.io.File;

namespace cytanor.persistence.file {

    internal class FileEventLogPersistence : FileArchiver, EventLogPersistence {

        private File file;
        private UTF8StreamWriter fileOut;

        private StringBuilder sb;

        /// <summary>
        /// In the SHUTDOWN or IN_PROGRESS state a fresh in-memory writer is returned without being
        /// stored in fileOut, so the event is discarded and the next call checks the state again.
        /// </summary>
        private UTF8StreamWriter getWriter() {
            if(fileOut == null) {
                var state = MaintenanceMode.getState();
                if(state == MaintenanceMode.SHUTDOWN
                    || state == MaintenanceMode.IN_PROGRESS) {
                    return new UTF8StreamWriter(new FastByteArrayOutputStream());
                }

                var file = getFile();
                file.getParentFile().mkdirs();
                // The file is opened in append mode, so earlier events are kept. The header is
                // written only when the file is empty, whether new or truncated.
                var fout = new FileOutputStream(file, true);
                if(file.length() == 0L) {
                    writeNewFileHeader(fout);
                }

                fileOut = new UTF8StreamWriter(new FastBufferedOutputStream(fout));
            }

            return fileOut;
        }

        public virtual void close()
        {
            // fileOut is cleared before closing, so even if close fails the next write opens a new
            // writer. Close errors are logged rather than thrown.
            var oWriter = fileOut;
            fileOut = null;
            try {
                if(oWriter != null) {
                    oWriter.close();
                }
            } catch(Exception ex) {
                LogManager.getConfigLogger().error(ex);
            }
        }

        protected internal override File getFile()
        {
            return this.file;
        }

        internal FileEventLogPersistence(File file)
        {
            this.sb = new StringBuilder();
            this.file = file;
        }

        /// <summary>
        /// If the file does not exist, the iterator constructor throws FileNotFoundException and an
        /// empty iterator is returned.
        /// </summary>
        public virtual Iterator getEvents(int columnCount) {
            try
            {
                return new FileEventLogPersistence.EventIterator(this, columnCount);
            }
            catch (FileNotFoundException ex)
            {
                LogManager.getLogger("Statistics").debug(ex);
                return Collections.emptyIterator();
            }
        }

        /// <summary>
        /// Returns the raw file bytes as a stream, or null if the file cannot be opened.
        /// </summary>
        public virtual InputStream getContent(int columnCount) {
            try {
                return new FileInputStream(file);
            } catch (IOException) {
                return null;
            }
        }

        protected internal override int getMaxLogSize()
        {
            // The limit is one tenth of the base size, but never below 1. For example, base 25
            // gives 2, and base 5 gives 0, which is raised to 1.
            return Math.max(1, base.getMaxLogSize() / 10);
        }

        public virtual void delete() {
            close();
            getFile().delete();
        }

        public virtual void write(EventLog.EventData eventData)
        {
            try
            {
                // The builder is shared across writes, so it is emptied before each event is
                // formatted.
                this.sb.setLength(0);
                PersistenceHelper.appendTo(this.sb, eventData);
                this.sb.append('\n');
                UTF8StreamWriter oWriter = this.getWriter();
                oWriter.append((java.lang.CharSequence) this.sb);
                // Flushing after every event pushes each line to the file stream before the
                // archiving check runs.
                oWriter.flush();
                this.archivIfNeeded();
            }
            catch (System.Exception ex)
            {
                // Any failure is logged and that event is dropped.
                LogManager.getConfigLogger().error(ex);
            }
        }

        /// <summary>
        /// Every parsed line fills the same nextElement array, so an array returned by nextEvent is
        /// overwritten by the following hasNext call.
        /// </summary>
        internal class EventIterator : Object, Iterator
        {
            private string[] nextElement;
            private UTF8StreamReader fileIn;
            private BufferedReader inReader;
            private bool hasNextLine;

            internal int columnCount;
            internal FileEventLogPersistence outer;

            public virtual string[] nextEvent()
            {
                if (!this.hasNext()) {
                    throw new NoSuchElementException();
                }
                // Clearing the flag makes the next hasNext call read a new line.
                this.hasNextLine = false;
                return this.nextElement;
            }

            public virtual bool hasNext() {
                if (!hasNextLine && inReader != null) {
                    try {
                        string line;
                        // Lines that parseEventLine rejects, or that make it throw, are skipped
                        // and reading continues.
                        while ((line = inReader.readLine()) != null) {
                            try {
                                if (PersistenceHelper.parseEventLine(line, nextElement)) {
                                    hasNextLine = true;
                                    return true;
                                }
                            }
                            catch (System.Exception ex) {
                                LogManager.getLogger("Statistics").debug(ex);
                            }
                        }
                    }
                    catch (IOException ex) {
                        LogManager.getLogger("Statistics").debug(ex);
                    }
                    // This is reached at end of file or on a read error. The reader is closed and
                    // set to null, so later calls return false without reading.
                    closeReader();
                }
                return hasNextLine;
            }

            private void closeReader() {
                try {
                    inReader.close();
                }
                catch (IOException ex) {
                    LogManager.getLogger("Statistics").debug(ex);
                }
                inReader = null;
            }

            internal EventIterator(FileEventLogPersistence fileEventLogPersistence, int columnCount) {
                this.outer = fileEventLogPersistence;
                this.columnCount = columnCount;
                // The array length equals columnCount, and parseEventLine fills this array for
                // each line.
                this.nextElement = new string[this.columnCount];
                this.fileIn = new UTF8StreamReader(new FastBufferedInputStream(new FileInputStream(fileEventLogPersistence.file)));
                this.inReader = new BufferedReader(this.fileIn);
            }

            public virtual object next()
            {
                return this.nextEvent();
            }

            public virtual void remove() {
                Iterator.__DefaultMethods.remove(this);
            }

            public virtual void forEachRemaining(Consumer consumer) {
                Iterator.__DefaultMethods.forEachRemaining(this, consumer);
            }
        }
    }
}
