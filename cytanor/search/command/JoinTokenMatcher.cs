/*
 * Lets a parent search engine offer the suggested tags of a child engine as join conditions.
 * addAllToIndex walks the child's tags and registers one JoinTokenMatcher per suggested tag on the
 * parent. Each matcher keeps the join tag, the child engine and the child's SearchTag. It builds a
 * CONTAINS command against that child tag and wraps it in a JoinSearchCondition that carries the
 * join tag and the child engine. Display values and the display name are taken from the child
 * engine and the child tag.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.search.index;
using IKVM.Attributes;
using java.util;
using java.util.function;

namespace cytanor.search.command
{
	[SourceFile("SourceFile")]
	[Implements(new string[]
	{
		"cytanor.search.command.ConditionTokenMatcher"
	})]
	public class JoinTokenMatcher : java.lang.Object, ConditionTokenMatcher, TokenMatcher, SuggestedTag
	{
		// Predicate whose test always returns true for any argument; the composition methods use
		// the interface's default implementations.
		private sealed class AcceptAllPredicate : Predicate
		{
			internal AcceptAllPredicate()
			{
			}

			public bool test(object s)
			{
				return JoinTokenMatcher.acceptAll(s);
			}

			public Predicate and(Predicate other)
			{
				return java.util.function.Predicate.__DefaultMethods.and(this, other);
			}

			public Predicate negate()
			{
				return java.util.function.Predicate.__DefaultMethods.negate(this);
			}

			public Predicate or(Predicate other)
			{
				return java.util.function.Predicate.__DefaultMethods.or(this, other);
			}
		}

		// Join tag handed to every JoinSearchCondition this matcher builds; it is not the tag
		// searched inside the child engine.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string tag;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private SearchTag searchTag;

		[Signature("Lcom/solrivik/search/index/IndexSearchEngine<*>;")]
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private IndexSearchEngine searchEngine;

		[LineNumberTable(new byte[]
		{
			159,
			135,
			130,
			105,
			104,
			104,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;Lcom/solrivik/search/index/IndexSearchEngine<*>;Lcom/solrivik/search/SearchTag;)V")]
		public JoinTokenMatcher(string tag, IndexSearchEngine searchEngine, SearchTag searchTag)
		{
			this.tag = tag;
			this.searchEngine = searchEngine;
			this.searchTag = searchTag;
		}

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(89)]
		private static bool acceptAll(object obj)
		{
			return true;
		}

		[LineNumberTable(new byte[]
		{
			159,
			131,
			66,
			127,
			2,
			105,
			143,
			99
		})]
		[Signature("(Lcom/solrivik/search/index/IndexSearchEngine<*>;Ljava/lang/String;Lcom/solrivik/search/index/IndexSearchEngine<*>;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void addAllToIndex(IndexSearchEngine parentSearchEngine, string tag, IndexSearchEngine childSearchEngine)
		{
			// Tags whose isSuggestedTag is false are skipped, so the parent gains exactly one
			// matcher per suggested child tag. All of these matchers share the same join tag and
			// child engine.
			Iterator iterator = childSearchEngine.getTags().iterator();
			while (iterator.hasNext())
			{
				SearchTag searchTag = (SearchTag)iterator.next();
				if (searchTag.isSuggestedTag())
				{
					parentSearchEngine.addTokenMatcher(new JoinTokenMatcher(tag, childSearchEngine, searchTag));
				}
			}
		}

		[LineNumberTable(56)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getDisplayName()
		{
			return this.searchTag.getDisplayName();
		}

		[LineNumberTable(new byte[]
		{
			159,
			126,
			97,
			67,
			103,
			109,
			126,
			63,
			5,
			203,
			152
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual SearchExpression createSearchExpression(string searchPhrase, bool quote)
		{
			// Quoted phrases become one CONTAINS condition per term, unquoted ones a single CONTAINS
			// condition on the whole phrase.
			SearchCommand searchCommand;
			if (quote)
			{
				searchCommand = new SearchCommand(new SearchExpression[0]);
				// The regex "\\s" splits on each single whitespace character. "red car" gives the
				// terms "red" and "car", but "red  car" with two spaces also gives an empty middle
				// term, which becomes its own condition.
				string[] array = java.lang.String.instancehelper_split(searchPhrase, "\\s");
				int num = array.Length;
				for (int i = 0; i < num; i++)
				{
					string term = array[i];
					searchCommand.getSearchExpression().add(new SearchCondition(this.searchTag.getTag(), SearchCondition.SearchTermOperator.Contains, term));
				}
			}
			else
			{
				searchCommand = new SearchCommand(this.searchTag.getTag(), SearchCondition.SearchTermOperator.Contains, searchPhrase);
			}
			// Both branches end here, so the command always runs against this.searchTag inside the
			// child engine, wrapped with the join tag.
			return new JoinSearchCondition(this.tag, this.searchEngine, searchCommand);
		}

		[LineNumberTable(81)]
		public virtual bool isSuggestedTag()
		{
			// Always true, so the parent engine treats every join matcher as a suggested tag.
			return true;
		}

		[Signature("<T:Ljava/lang/Object;>(Ljava/lang/String;Ljava/util/function/Predicate;)Ljava/util/Iterator<TT;>;")]
		[LineNumberTable(89)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Iterator createDisplayValuesIterator(string startsWith, Predicate filter)
		{
			IndexSearchEngine indexSearchEngine = this.searchEngine;
			SearchTag tag = this.searchTag;
			IComparable element = startsWith;
			// The lookup runs in the child engine on the stored child tag, with startsWith passed
			// as the comparable start element. The predicate handed on is a new
			// AcceptAllPredicate, not the filter argument.
			return indexSearchEngine.createDisplayValuesIterator(tag, element, new AcceptAllPredicate());
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual TokenMatcher.Type getType()
		{
			// Both this method and the one-argument createSearchExpression defer to the
			// ConditionTokenMatcher default implementations.
			return ConditionTokenMatcher.__DefaultMethods.getType(this);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual SearchExpression createSearchExpression(string searchPhrase)
		{
			return ConditionTokenMatcher.__DefaultMethods.createSearchExpression(this, searchPhrase);
		}
	}
}
