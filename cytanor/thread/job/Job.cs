using System;
using java.util.concurrent;

namespace cytanor.thread.job
{
    /// <summary>
    /// Ein Aufgabe welche im JobManager zu verwalten ist. sollten Trenner im job namen
    /// vorhanden sein werden die jeweiligen Blöcke als Submenu dargestellt.
    /// </summary>
    /// <remarks>T: der Rückgabewert im Ergebnis</remarks>
    public interface Job /* <T> */ : java.util.concurrent.Callable
    {
      /// <summary>
      /// Returns the type of the job.
      /// </summary>
      /// <returns>the type of the job</returns>
      String jobType();

      /// <summary>
      /// Gibt die Speichergröße des jobs im Ram an. Wenn unbekannt dann -1
      /// </summary>
      long memorySize();

      /// <summary>
      /// Gibt den JobName an.
      /// </summary>
      String name();

      /// <summary>
      /// Gibt den genutzten OjbectHandle an. Wenn unbekannt dann -1
      /// </summary>
      long objectHandles();

      /// <summary>
      /// Gibt den fortschritt des Jobs an
      /// </summary>
      int progress();

      /// <summary>
      /// Gibt die Swapgröße im JobProgress an. Wenn unbekannt dann -1
      /// </summary>
      long swapSize();

      /// <summary>
      /// The client address this job belongs to; never null.
      /// </summary>
      String clientAddress() /*@javax.annotation.Nonnull*/;

      /**
       * Gibt den geschätzten RAM den der Job benötigt an.
       * Wird memorySize() == -1 so wird mit dieser Methode versucht den Wert zu ermitteln.
       * 
       * @return der geshätzte RAM
       */
      int estimatedMemory();

      /**
       * Geben den runnable Session Job mit Informationen an
       * 
       * @return die Session Informationen
       */
      RunnableSession getSession();

      /// <summary>
      /// wird vom JobManager aufgerufen wenn sich der State der Job verändert.
      /// </summary>
      /// <param name="state"> enum ManageableJobState QUEUED oder ACTIVE </param>
      /// <param name="queuePosition"> die Position in der Warteschlange </param>
      void jobStateChanged(ManageableJobState state, int queuePosition);


      /// <summary>
      /// terminates the job when asked... ...
      /// </summary>
      /// <param name="terminatedBy">who terminated the job</param>
      void terminate(TerminatedBy terminatedBy /*@javax.annotation.Nonnull*/);

      /// <summary>
      /// Preparation step for the job before it runs.
      /// </summary>
      void prepare();

      /// <summary>
      /// Never null; progress is reported through it as values from 0 to 100.
      /// </summary>
      JobProgressUpdater getProgressUpdater() /*@javax.annotation.Nonnull*/;

    }
}
