using System.Collections;
using System.Collections.Generic;
using java.lang;

namespace cytanor.thread.job.manager.queue
{
    /// <summary>
    /// Verwaltung der Jobs
    /// </summary>
    public interface ManageableJobQueue : java.lang.Iterable /* <ManageableJob<?>> */
    {
      /// <summary>
      /// Fügt einen Job hinzu
      /// </summary>
      void add(ManageableJob/* <?> */ job);

      /// <summary>
      /// Gibt den nächsten Job in der Liste zurück
      /// </summary>
      ManageableJob/* <?> */ getNextWaitingJobToExecute();

      /// <summary>
      /// Entfernt den angegebenen Job aus der Liste
      /// </summary>
      /// <param name="job">der zuentfernende Job</param>
      void remove(ManageableJob/* <?> */ job);

      /// <summary>
      /// gibt die Größe der Queue an
      /// </summary>
      int size();
    }
}
