namespace cytanor.report.reader
{
    /// <summary>
    /// Starts the converter process from its executable path.
    /// </summary>
    public interface ProcessLauncher2
    {
        java.lang.Process StartProcess(string executable);
    }
}
