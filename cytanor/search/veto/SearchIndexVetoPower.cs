/*
 * Veto power for search indexing. The first veto check starts indexing on a new thread. Every
 * check returns the index veto's semaphore, which becomes null once indexing has finished or
 * failed.
 */
using System;
namespace cytanor.search.veto
{
public class SearchIndexVetoPower : java.lang.Object, cytanor.plugin.veto.VetoPower
{
    internal static cytanor.plugin.veto.VetoType vetoType;
    private SearchIndexVeto searchIndexVeto;
    private java.util.concurrent.atomic.AtomicBoolean started;
    private java.lang.Runnable indexingStarter;
    public virtual cytanor.plugin.veto.VetoSemaphore checkForVeto()
    {
        // getAndSet makes the start happen once even under concurrent calls, since only the first
        // caller sees false.
        if (!this.started.getAndSet(true))
        {
            new java.lang.Thread(this.indexingStarter).start();
        }
        return this.searchIndexVeto.getVetoSemaphore();
    }

    /// <summary>
    /// Both arguments are required, and either one being null throws IllegalArgumentException.
    /// </summary>
    public SearchIndexVetoPower(SearchIndexVeto veto, java.lang.Runnable indexingStarter)
    {
        this.started = new java.util.concurrent.atomic.AtomicBoolean(false);
        if (veto == null)
        {
            throw new java.lang.IllegalArgumentException("veto must not be null");
        }
        if (indexingStarter == null)
        {
            throw new java.lang.IllegalArgumentException("indexingStarter must not be null");
        }
        this.searchIndexVeto = veto;
        this.indexingStarter = indexingStarter;
    }

    public virtual cytanor.plugin.veto.VetoType getType()
    {
        return SearchIndexVetoPower.vetoType;
    }

    static SearchIndexVetoPower()
    {
        // One shared type instance serves all powers and is exposed through both getType and TYPE.
        SearchIndexVetoPower.vetoType = new cytanor.plugin.veto.VetoType("searchindex", 400);
    }

    public static cytanor.plugin.veto.VetoType TYPE
    {
        get
        {
            return vetoType;
        }
    }
}
}
