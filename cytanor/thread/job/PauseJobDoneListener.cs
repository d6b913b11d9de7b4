namespace cytanor.thread.job
{
  /// <summary>
  /// Should be used by a PausableJob only. When implement, it get a backward information when that job calls gets out of the inner loop based on a .pause()
  /// initiated by another external block.
  /// </summary>
  public interface PauseJobDoneListener
  {
    /// <summary>
    /// informs that pause is done on the other side and that the listener can safely call something that should not be called while the job continues.
    /// </summary>
    void stopJobDone();
  }
}
