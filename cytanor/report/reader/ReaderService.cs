namespace cytanor.report.reader
{
    /// <summary>
    /// The external converter that reads report files of the classic binary format: started once,
    /// it converts a file into the bytes the report parser reads, and is stopped when the server
    /// shuts down.
    /// </summary>
    public interface ReaderService
    {
        void start();

        void stop();

        bool IsReady();

        byte[] LoadFileBytes(java.io.File file);
    }
}
