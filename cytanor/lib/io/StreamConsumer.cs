/*
 * Reads an input stream line by line on its own thread and gathers the text for other threads to
 * read. The constructor checks the stream and a type tag, 0 (TYPE_ERROR) or 1 (TYPE_STANDARD_OUT).
 * After start(), run appends each line to a shared StringBuffer until end of stream or an I/O
 * error. The volatile running flag and the synchronized buffer let callers poll progress and read
 * partial output while reading goes on.
 */
using System;

namespace cytanor.lib.io
{
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class StreamConsumer : global::java.lang.Thread
    {
        public const int TYPE_ERROR = 0;
    
        public const int TYPE_STANDARD_OUT = 1;
    
        private global::java.io.InputStream stream;
    
        private int type;
    
        /// <summary>
        /// StringBuffer methods are synchronized, so the reader thread's appends cannot interleave
        /// inside a caller's getStreamContents or clearStreamContents call.
        /// </summary>
        private global::java.lang.StringBuffer contents;
    
        /// <summary>
        /// Volatile, so a poll from another thread sees the value the reader thread last set.
        /// </summary>
        private volatile bool running;
    
        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 131, 162, 234, 39, 236, 90, 100, 145, 104, 145, 104, 104 })]
        public StreamConsumer(global::java.io.InputStream @is, int streamType, global::System.String name)
            : base(name)
        {
            contents = new global::java.lang.StringBuffer();
            if (@is == null)
            {
                throw new global::java.lang.IllegalArgumentException("input stream may not be null");
            }
            // Only 0 and 1 are accepted. Any other value raises IllegalArgumentException before
            // the stream is stored.
            switch (streamType)
            {
            case 0:
            case 1:
                stream = @is;
                type = streamType;
                return;
            }
            throw new global::java.lang.IllegalArgumentException("illegal stream type!");
        }
    
        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 134, 130, 112 })]
        public StreamConsumer(global::java.io.InputStream @is, int streamType)
            : this(@is, streamType, "StreamConsumer")
        {
        }
    
        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 127, 162, 143, 109, 104, 99, 107, 144, 220, 111, 39, 111, 227, 60, 163, 111, 131 })]
        public override void run()
        {
            // running becomes true only once the thread runs this method. isRunning therefore
            // returns false between start() and this point, and again after run ends.
            running = true;
            try
            {
                // An InputStreamReader built without a charset decodes with the platform default.
                global::java.io.InputStreamReader inputStreamReader = new global::java.io.InputStreamReader(stream);
                global::java.io.BufferedReader bufferedReader = new global::java.io.BufferedReader(inputStreamReader);
                global::System.String line;
                while ((line = bufferedReader.readLine()) != null)
                {
                    // readLine strips line endings, so lines are joined with a newline. None
                    // follows the last line, so callers can still test how the text ends.
                    if (contents.length() > 0)
                    {
                        contents.append("\n");
                    }
                    contents.append(line);
                }
            }
            catch (global::java.io.IOException)
            {
            }
            finally
            {
                // An I/O error ends reading without notice, and lines already collected stay in
                // contents. This finally clears running on every exit path.
                running = false;
            }
        }
    
        [global::IKVM.Attributes.LineNumberTable(87)]
        public virtual int getType()
        {
            return this.type;
        }
    
        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(96)]
        public virtual global::System.String getStreamContents()
        {
            return this.contents.toString();
        }
    
        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 116, 66, 111 })]
        public virtual void clearStreamContents()
        {
            // Only the collected text is dropped; a running reader keeps appending. Since contents
            // is empty again, the next line gets no leading newline.
            this.contents.setLength(0);
        }
    
        [global::IKVM.Attributes.LineNumberTable(112)]
        public virtual bool isRunning()
        {
            return running;
        }
    }
}
