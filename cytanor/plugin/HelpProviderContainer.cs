using IKVM.Attributes;
using java.util;

namespace cytanor.plugin
{
	/// <summary>
	/// Collects the help providers while the plugins register their help: it starts with the
	/// providers already registered as extensions, and a provider added with required plugin ids
	/// is kept only when all of those plugins are loaded.
	/// </summary>
	public class HelpProviderContainer : java.lang.Object
	{
		private readonly Set loadedPluginIds;

		private readonly ArrayList helpProviders;

		[Signature("(Ljava/util/Set<Ljava/lang/String;>;Ljava/util/List<Lcom/solrivik/plugin/help/HelpProvider;>;)V")]
		public HelpProviderContainer(Set loadedPluginIds, List helpProviders)
		{
			this.loadedPluginIds = loadedPluginIds;
			this.helpProviders = helpProviders == null ? new ArrayList() : new ArrayList(helpProviders);
		}

		/// <summary>
		/// Adds the provider unless one of the required plugins is not loaded; true when added.
		/// </summary>
		public virtual bool add(global::cytanor.plugin.help.HelpProvider helpProvider, params string[] requiredPluginIds)
		{
			for (int i = 0; i < requiredPluginIds.Length; i++)
			{
				if (!loadedPluginIds.contains(requiredPluginIds[i]))
				{
					return false;
				}
			}
			helpProviders.add(helpProvider);
			return true;
		}

		[Signature("()Ljava/util/List<Lcom/solrivik/plugin/help/HelpProvider;>;")]
		public virtual List getHelpProviders()
		{
			return helpProviders;
		}
	}
}
