/*
 * Tracks the initialization of one search index through a veto semaphore. The constructor creates
 * the semaphore in a waiting state. The starting call records the engine, and setProgress updates
 * the percentage. Finishing or failing sets a final message and drops the semaphore, after which
 * these methods do nothing and getVetoSemaphore returns null.
 */
using cytanor.search.index;
using System;
using System.Runtime.CompilerServices;

namespace cytanor.search.veto
{
public class SearchIndexVeto : java.lang.Object
{
    private cytanor.plugin.veto.VetoSemaphore vetoSemaphore;
    private string indexName;
    private IndexSearchEngine searchEngine;
    public SearchIndexVeto(string indexName)
    {
        this.indexName = indexName;
        cytanor.classloader.I18nMessages messages = new cytanor.classloader.I18nMessages("cytanor.search.veto.LanguageResources", this);
        this.vetoSemaphore = new IndexInitVetoSemaphore(this, messages, messages, indexName);
        this.vetoSemaphore.setStatusMessage("waitingForInitOfIndex", new string[] { indexName });
    }

    public virtual cytanor.plugin.veto.VetoSemaphore getVetoSemaphore()
    {
        return this.vetoSemaphore;
    }

    /// <summary>
    /// The engine stays set until finish or failure, and IndexInitVetoSemaphore reads it to build
    /// its status message.
    /// </summary>
    public virtual void setStatusToStartingInitOfIndex(IndexSearchEngine searchEngine)
    {
        if (this.vetoSemaphore != null)
        {
            this.searchEngine = searchEngine;
        }
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void setProgress(int processedEntries, int totalEntryCount)
    {
        if (this.vetoSemaphore != null)
        {
            int percentage = 0;
            // Integer division truncates: 250 of 1000 gives 25, and 999 of 1000 gives 99. A total
            // of 0 reports 0 instead of dividing by zero.
            if (totalEntryCount > 0)
            {
                percentage = processedEntries * 100 / totalEntryCount;
            }
            this.vetoSemaphore.setStatusPercentage(percentage);
        }
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void setStatusToFinishedInitOfIndex()
    {
        if (this.vetoSemaphore != null)
        {
            this.searchEngine = null;
            this.vetoSemaphore.setStatusPercentage(100);
            this.vetoSemaphore.setStatusMessage("finishedInitOfIndex", new string[] { this.indexName });
            // Only success completes the semaphore. Failure just updates the message before
            // releasing it.
            this.vetoSemaphore.complete(null);
            this.vetoSemaphore = null;
        }
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public virtual void setStatusToFailedInitOfIndex()
    {
        if (this.vetoSemaphore != null)
        {
            this.searchEngine = null;
            this.vetoSemaphore.setStatusMessage("failedInitOfIndex", new string[] { this.indexName });
            this.vetoSemaphore = null;
        }
    }

    /// <summary>
    /// Static accessor that lets IndexInitVetoSemaphore read the engine. It returns null before
    /// start and after finish or failure.
    /// </summary>
    internal static IndexSearchEngine getSearchEngine(SearchIndexVeto siv)
    {
        return siv.searchEngine;
    }
}
}
