/*
 * Semaphore for a search index that is still initializing. While the owning SearchIndexVeto holds
 * a running engine, its status message reports the index name and the engine's running index
 * count. Otherwise it falls back to the base message.
 */
using cytanor.classloader;
using cytanor.plugin.veto;
using cytanor.search.index;
namespace cytanor.search.veto
{
internal class IndexInitVetoSemaphore : VetoSemaphore
{
    internal I18nMessages im;

    internal string nameOfIndex;

    internal SearchIndexVeto searchIndexVeto;

    /// <summary>
    /// im1 goes to the base semaphore, and im2 formats the running-status message.
    /// </summary>
    internal IndexInitVetoSemaphore(SearchIndexVeto siv, I18nMessages im1, I18nMessages im2, string str) : base(im1)
    {
        this.searchIndexVeto = siv;
        this.im = im2;
        this.nameOfIndex = str;
    }

    public override string getStatusMessage()
    {
        IndexSearchEngine indexSearchEngine = SearchIndexVeto.getSearchEngine(this.searchIndexVeto);
        if (indexSearchEngine != null)
        {
            return this.im.getMsg("executingInitOfIndex", new object[]
			{
				this.nameOfIndex,
				java.lang.Integer.valueOf(indexSearchEngine.getRunningIndexCount())
			});
        }
        return base.getStatusMessage();
    }
}
}
