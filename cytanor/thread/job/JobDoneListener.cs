namespace cytanor.thread.job
{
  /// <summary>
  /// A class implemented this interface will be called by the JobManager after the completion of a job.
  /// </summary>
  public interface JobDoneListener
  {
    /// <summary>
    /// This method is called after the main job function is done. If the main job function fails an exception is thrown or
    /// null is returned. You cannot find the result information statistical from getLastJobInformation since the jobDone
    /// is set after load manager update. 
    /// </summary>
    /// <param name="jobInfo">the job information data</param>
    void jobDone(JobInfo jobInfo);
  }
}
