/*
 * Source of configuration context for a host: the structure providers, the ConfigurationManager,
 * an optional context path, application key and recovery configuration, a recovery-mode flag, and
 * per-scope name and read/write checks.
 */
using System;
namespace cytanor.config.provider
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public interface ConfigurationProvider
	{
		/// <summary>
		/// The Signature attribute gives the list's element type as ConfigStructureProvider.
		/// </summary>
		[global::IKVM.Attributes.Signature("()Ljava/util/List<Lcom/solrivik/config/structure/provider/ConfigStructureProvider;>;")]
		global::java.util.List getStructureProviders();
		global::cytanor.config.ConfigurationManager getConfigurationManager();
		/// <summary>
		/// The three string getters from here on are marked Nullable, so callers must handle null.
		/// </summary>
		[global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
		global::System.String getContextPath();
		[global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
		global::System.String getApplicationKey();
		[global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
		global::System.String getRecoveryConfiguration();
		bool isRecoveryMode();
		/// <summary>
		/// Marked Nonnull, so a name must be returned for any scope asked for.
		/// </summary>
		[global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		string getScopeName(int i);
		bool isReadable(int i);
		bool isWriteable(int i);
	}
}
