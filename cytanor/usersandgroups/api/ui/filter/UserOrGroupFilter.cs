/*
 * A named extension that filters user or group search results. It reports its name, display name,
 * priority and search prefix, the non-null Type it serves, the SearchTags it supports and whether
 * it applies at all. filterEntries receives the entries to filter.
 */
using System.Runtime.CompilerServices;
using cytanor.plugin;
using cytanor.usersandgroups.api.ui;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;
using javax.annotation;

namespace cytanor.usersandgroups.api.ui.filter
{
  [Implements(new string[] {"cytanor.plugin.NamedExtension"})]
  [SourceFile("SourceFile")]
  public interface UserOrGroupFilter : NamedExtension
  {
    string getExtensionName();

    string getDisplayName();

    int getPriority();

    string getSearchPrefix();

    [DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})]
    Type getFilterType();

    // entries iterates SearchResultEntry values keyed by GUID, per the signature, and type is the
    // kind of entry being searched.
    [Signature("(Ljava/util/Iterator<Lcom/solrivik/search/SearchResultEntry<Lcom/solrivik/id/GUID;>;>;Lcom/solrivik/usersandgroups/api/ui/Type;)V")]
    void filterEntries(Iterator entries, Type type);

    [Modifiers(Modifiers.Public)]
    [Signature("()Ljava/util/Set<Lcom/solrivik/search/SearchTag;>;")]
    Set getSupportedSearchTags();

    [Modifiers(Modifiers.Public)]
    bool isApplicable();
  }
}
