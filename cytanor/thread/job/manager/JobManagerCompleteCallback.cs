/*
 * Completion callback that receives a result object and an Exception in one whenComplete call.
 */
using System;
using cytanor.thread.job;

namespace cytanor.thread.job.manager
{
  public interface JobManagerCompleteCallback /* <RT> */
  {
    void whenComplete(object result, Exception t);
  }
}
