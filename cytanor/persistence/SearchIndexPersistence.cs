/*
 * Declares the storage behind a search index keyed by an ID type. It creates a TagIndex for each
 * SearchTag and saves and loads index attributes as string-to-string maps. It can also be copied,
 * replaced, deleted or marked for reindexing.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.util;

namespace cytanor.persistence
{
    [Signature("<ID:Ljava/lang/Object;>Ljava/lang/Object;")]
    [SourceFile("SourceFile")]
    public interface SearchIndexPersistence
    {
        /// <summary>
        /// Annotated Nullable, so a copy may be absent. It may also throw IOException, as may
        /// createTag, markForReindex, replaceWith and saveIndexAttributes.
        /// </summary>
        [Signature("()Lcom/solrivik/persistence/SearchIndexPersistence<TID;>;")]
        [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
        [Throws(new string[] { "java.io.IOException" })]
        SearchIndexPersistence copy();

        /// <exception cref="java.io.IOException">IOException</exception>
        [Signature("(Lcom/solrivik/search/SearchTag;)Lcom/solrivik/search/index/TagIndex<TID;>;")]
        [Throws(new string[] { "java.io.IOException" })]
        cytanor.search.index.TagIndex createTag(cytanor.search.SearchTag st);

        void delete();

        string getName();

        /// <summary>
        /// Returns the same String-to-String map shape that saveIndexAttributes takes.
        /// </summary>
        [Signature("()Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
        Map loadIndexAttributes();

        [Throws(new string[] { "java.io.IOException" })]
        void markForReindex();

        bool needReindex();

        /// <summary>
        /// Takes another persistence of the same ID type together with a map from SearchTag to
        /// TagIndex of that ID type.
        /// </summary>
        [Signature("(Lcom/solrivik/persistence/SearchIndexPersistence<TID;>;Ljava/util/Map<Lcom/solrivik/search/SearchTag;Lcom/solrivik/search/index/TagIndex<TID;>;>;)V")]
        [Throws(new string[] { "java.io.IOException" })]
        void replaceWith(SearchIndexPersistence sip, Map m);

        /// <summary>
        /// The attribute map is annotated Nonnull, so null must not be passed.
        /// </summary>
        [Signature("(Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;)V")]
        [Throws(new string[] { "java.io.IOException" })]
        void saveIndexAttributes([DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] Map m);

        void saveOutstanding();

        /// <summary>
        /// The engine shares the persistence's ID type parameter.
        /// </summary>
        [Signature("(Lcom/solrivik/search/index/IndexSearchEngine<TID;>;)V")]
        void setEngine(cytanor.search.index.IndexSearchEngine ise);
    }
}
