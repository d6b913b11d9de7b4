namespace cytanor.thread.job
{
  /// <summary>
  /// This updater is given to the jobs to report their progress.
  /// </summary>
  public interface JobProgressUpdater
  {

    /// <summary>
    /// Updates the progress of the job.
    /// </summary>
    /// <param name="progress">the new progress value between 0 and 100</param>
    void updateProgress(int progress);
  }
}
