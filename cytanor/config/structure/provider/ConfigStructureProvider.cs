/*
 * Contract for a provider that supplies a configuration structure and acts on it. The caller hands
 * over collections and the provider fills them: categories, groups, properties and property groups
 * into Sets, conditions into a List, and validation messages into ArrayLists. Beyond these, it
 * answers lookups for category icons, category vetoes and select values, saves state and reports
 * an application key. All calls except getCategoryIcon and getApplicationKey also take a
 * ConfigStructureSettings.
 */
using System;

namespace cytanor.config.structure.provider
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public interface ConfigStructureProvider
	{
		/// <summary>
		/// Returns nothing, so any ConfigValidationMsg items it produces can only come back through
		/// the passed ArrayList, whose element type the Signature attribute records. All three
		/// arguments are marked Nonnull.
		/// </summary>
		[global::IKVM.Attributes.Signature("(Ljava/lang/String;Ljava/util/ArrayList<Lcom/solrivik/config/structure/model/ConfigValidationMsg;>;Lcom/solrivik/config/structure/provider/ConfigStructureSettings;)V")]
		void action([global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::System.String str, [global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::java.util.ArrayList al, [global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::cytanor.config.structure.provider.ConfigStructureSettings css);

		/// <summary>
		/// Adds ConfigCategory items to the caller's Set; being a java.util.Set, an entry equal to
		/// one already present is not added twice. The string and settings are Nonnull, while the
		/// boolean carries no annotation.
		/// </summary>
		[global::IKVM.Attributes.Signature("(Ljava/util/Set<Lcom/solrivik/config/structure/model/ConfigCategory;>;Ljava/lang/String;ZLcom/solrivik/config/structure/provider/ConfigStructureSettings;)V")]
		void addCategoriesTo([global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::java.util.Set s, [global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::System.String str, bool b, [global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::cytanor.config.structure.provider.ConfigStructureSettings css);

		/// <summary>
		/// Unlike the other add methods this fills a List of ConfigConditionAction, so insertion
		/// order is kept and duplicates are allowed.
		/// </summary>
		[global::IKVM.Attributes.Signature("(Ljava/util/List<Lcom/solrivik/config/structure/model/ConfigConditionAction;>;Ljava/lang/String;ZLcom/solrivik/config/structure/provider/ConfigStructureSettings;)V")]
		void addConditionsTo([global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::java.util.List l, [global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::System.String str, bool b, [global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::cytanor.config.structure.provider.ConfigStructureSettings css);

		/// <summary>
		/// The only add method without a string argument: it takes just the Set of ConfigGroup, the
		/// boolean and the settings.
		/// </summary>
		[global::IKVM.Attributes.Signature("(Ljava/util/Set<Lcom/solrivik/config/structure/model/ConfigGroup;>;ZLcom/solrivik/config/structure/provider/ConfigStructureSettings;)V")]
		void addGroupsTo([global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::java.util.Set s, bool b, [global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::cytanor.config.structure.provider.ConfigStructureSettings css);

		/// <summary>
		/// Same shape as addCategoriesTo, with ConfigProperty as the Set's element type.
		/// </summary>
		[global::IKVM.Attributes.Signature("(Ljava/util/Set<Lcom/solrivik/config/structure/model/ConfigProperty;>;Ljava/lang/String;ZLcom/solrivik/config/structure/provider/ConfigStructureSettings;)V")]
		void addPropertiesTo([global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::java.util.Set s, [global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::System.String str, bool b, [global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::cytanor.config.structure.provider.ConfigStructureSettings css);

		/// <summary>
		/// Same shape again, for ConfigPropertyGroup items.
		/// </summary>
		[global::IKVM.Attributes.Signature("(Ljava/util/Set<Lcom/solrivik/config/structure/model/ConfigPropertyGroup;>;Ljava/lang/String;ZLcom/solrivik/config/structure/provider/ConfigStructureSettings;)V")]
		void addPropertyGroupsTo([global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::java.util.Set s, [global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::System.String str, bool b, [global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::cytanor.config.structure.provider.ConfigStructureSettings css);

		/// <summary>
		/// Takes only a Nonnull string and returns a URL with no null annotation, so a null result
		/// is not ruled out.
		/// </summary>
		global::java.net.URL getCategoryIcon([global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::System.String str);

		/// <summary>
		/// Marked Nonnull, so it must return a PairList rather than null even when there are no
		/// vetoes; its Signature types both sides of each pair as String.
		/// </summary>
		[global::IKVM.Attributes.Signature("(ZLcom/solrivik/config/structure/provider/ConfigStructureSettings;)Lcom/solrivik/lib/list/PairList<Ljava/lang/String;Ljava/lang/String;>;")]
		[global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		global::cytanor.lib.list.PairList getCategoryVetoes(bool b, global::cytanor.config.structure.provider.ConfigStructureSettings css);

		/// <summary>
		/// Marked Nullable, so callers must handle null; the first string is Nonnull while the
		/// second string and the settings carry no annotation.
		/// </summary>
		[global::IKVM.Attributes.Signature("(Ljava/lang/String;Ljava/lang/String;Lcom/solrivik/config/structure/provider/ConfigStructureSettings;)Ljava/util/List<Lcom/solrivik/config/structure/model/LocalizedKey;>;")]
		[global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
		global::java.util.List getSelectValues([global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::System.String str1, global::System.String str2, global::cytanor.config.structure.provider.ConfigStructureSettings css);

		/// <summary>
		/// Returns a ConfigStructure.SaveState; both strings are unannotated and only the settings
		/// is marked Nonnull.
		/// </summary>
		ConfigStructure.SaveState save(global::System.String str1, global::System.String str2, [global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::cytanor.config.structure.provider.ConfigStructureSettings css);

		/// <summary>
		/// Validation has two outputs: per the Signature the first ArrayList is typed for
		/// ConfigValidationMsg and the second for ConfigConditionAction. Its string, unlike the one
		/// in action, may be null.
		/// </summary>
		[global::IKVM.Attributes.Signature("(Ljava/lang/String;Ljava/util/ArrayList<Lcom/solrivik/config/structure/model/ConfigValidationMsg;>;Ljava/util/ArrayList<Lcom/solrivik/config/structure/model/ConfigConditionAction;>;Lcom/solrivik/config/structure/provider/ConfigStructureSettings;)V")]
		void validate([global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })] global::System.String str, [global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::java.util.ArrayList al1, [global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::java.util.ArrayList al2, [global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::cytanor.config.structure.provider.ConfigStructureSettings css);

		/// <summary>
		/// Takes no settings, unlike most calls here.
		/// </summary>
		string getApplicationKey();
	}
}
