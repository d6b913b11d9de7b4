namespace cytanor.thread.job
{
  /// <summary>
  ///  A job which can be paused.
  /// </summary>
  public interface PausableJob /* <T> */ : Job, PauseJobDoneListener
  {
    /**
     * Pausiert den Job
     * 
     * @throws AlreadyFinishedException wenn der Job bereits abgeschlossen ist
     */
    void pause() /*throws AlreadyFinishedException*/;

    /// <summary>
    /// Called after a pause has taken effect, once the job has left its inner loop.
    /// </summary>
    void stopJobDone();

  }
}
