/*
 * Keeps the search entries found under a root component and matches text against them on a
 * background thread. update rebuilds the entries through SearchUtils, passing along the ignore
 * set, and then fires "update" on the event thread. search starts a fresh SearchThread,
 * interrupting any earlier one. That thread filters and ranks the entries while holding this
 * object's monitor, which the synchronized update also holds, and publishes a list model as a
 * "match" event. A root must be set before search is called, and update must have run before any
 * entries exist.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.lib.i18n;
using java.beans;
using java.lang;
using java.util;
using java.util.function;
using javax.swing;
using IKVM.Attributes;

namespace cytanor.lib.search
{
	[SourceFile("SourceFile")]
	public class Searcher : java.lang.Object
	{
		/// <summary>
		/// Delivers "update" and "match" events to listeners, always from inside runnables queued
		/// on the Swing event thread.
		/// </summary>
		private PropertyChangeSupport changeSupport;

		[Signature("Ljava/util/List<Lcom/solrivik/lib/search/SearchEntry;>;")]
		private List entries;

		private JComponent root;

		/// <summary>
		/// Names handed to SearchUtils on the next update; the set keeps them sorted and unique.
		/// </summary>
		[Signature("Ljava/util/TreeSet<Ljava/lang/String;>;")]
		private TreeSet ignoreMatches;

		private SearchUtils searchUtils;

		/// <summary>
		/// Message placed alone in the result model when nothing matches.
		/// </summary>
		private static string noResults;

		/// <summary>
		/// Orders entries by descending prio.
		/// </summary>
		[Signature("Ljava/util/Comparator<Lcom/solrivik/lib/search/SearchEntry;>;")]
		private Comparator comparator;

		/// <summary>
		/// The most recently started search thread, which the next search call interrupts.
		/// </summary>
		private java.lang.Thread searchThread;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 94, 66, 111 })]
		public virtual void addPropertyChangeListener(PropertyChangeListener pcl)
		{
			this.changeSupport.addPropertyChangeListener(pcl);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 114, 65, 67, 105, 177, 105, 172, 239, 108,
			110
		})]
		public virtual void search(string searchString, bool silentSearch)
		{
			bool flag = silentSearch;
			// Without a root there is nothing to search, so the call fails at once rather than
			// inside the thread.
			bool flag2 = this.root == null;
			if (flag2)
			{
				throw new IllegalStateException("No root component set");
			}
			// An interrupted earlier thread still finishes filtering, but it publishes only if it
			// sees the interrupt before its final check.
			bool flag3 = this.searchThread != null;
			if (flag3)
			{
				this.searchThread.interrupt();
			}
			this.searchThread = new Searcher.SearchThread(this, searchString, flag);
			this.searchThread.start();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 125, 66, 109, 108
		})]
		private void init()
		{
			// Both constructors call this, so listeners and ignore matches are always available.
			this.changeSupport = new PropertyChangeSupport(this);
			this.ignoreMatches = new TreeSet();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 130, 162, 233, 41, 236, 70, 172, 237, 79,
			105
		})]
		public Searcher()
		{
			this.entries = new ArrayList();
			this.searchUtils = new SearchUtils();
			this.comparator = new Searcher.PrioComparator(this);
			this.init();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 128, 162, 233, 33, 236, 70, 172, 237, 87,
			104, 105
		})]
		public Searcher(JComponent root)
		{
			this.entries = new ArrayList();
			this.searchUtils = new SearchUtils();
			this.comparator = new Searcher.PrioComparator(this);
			this.root = root;
			this.init();
		}

		/// <summary>
		/// Locks the same monitor that SearchThread.run takes, so a search never reads the list
		/// while it is being rebuilt.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		[LineNumberTable(new byte[]
		{
			159, 123, 66, 108, 238, 70, 110, 114, 126, 110,
			238, 72
		})]
		public virtual void update()
		{
			this.entries.clear();
			// Until the rebuild finishes, the list holds a placeholder entry. Its isResultOf
			// always returns 100, so it matches whatever the words are.
			Searcher.LoadingEntry item = new Searcher.LoadingEntry(this, "loading...", null);
			this.entries.add(item);
			this.searchUtils.setIgnoreMatchesList(this.ignoreMatches);
			this.entries.addAll(this.searchUtils.getSearchEntries(this.root));
			// Removed by identity, leaving only the entries SearchUtils returned.
			this.entries.remove(item);
			// Listeners hear of the rebuild on the event thread, after the list is complete.
			SwingUtilities.invokeLater(new Searcher.UpdateNotifier(this));
		}

		[LineNumberTable(new byte[] { 159, 117, 130, 104 })]
		public virtual void setRootComponent(JComponent root)
		{
			this.root = root;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] { "java.lang.ClassCastException" })]
		[LineNumberTable(174)]
		public virtual bool addIgnoreMatch(string name)
		{
			// Returns false if the name is already present. The change takes effect only at the
			// next update.
			return this.ignoreMatches.add(name);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] { "java.lang.ClassCastException" })]
		[LineNumberTable(184)]
		public virtual bool removeIgnoreMatch(string name)
		{
			// Returns true only if the name was in the set; like adding, it takes effect at the
			// next update.
			return this.ignoreMatches.remove(name);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 92, 66, 111 })]
		public virtual void removePropertyChangeListener(PropertyChangeListener pcl)
		{
			this.changeSupport.removePropertyChangeListener(pcl);
		}

		[LineNumberTable(35)]
		static Searcher()
		{
			// Read once, when the class is first used.
			Searcher.noResults = Msg.getMsg("Search.no_results");
		}

		[SpecialName]
		[EnclosingMethod(null, "update", "()V")]
		internal class UpdateNotifier : java.lang.Object, Runnable
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal Searcher searcher;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(87)]
			internal UpdateNotifier(Searcher s)
			{
				this.searcher = s;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 120, 162, 122 })]
			public virtual void run()
			{
				// Old and new values differ, so PropertyChangeSupport does not skip the event.
				this.searcher.changeSupport.firePropertyChange("update", false, true);
			}
		}

		[SpecialName]
		[Signature("Ljava/lang/Object;Ljava/util/Comparator<Lcom/solrivik/lib/search/SearchEntry;>;")]
		[EnclosingMethod(null, null, null)]
		internal class PrioComparator : java.lang.Object, Comparator
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal Searcher searcher;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(37)]
			internal PrioComparator(Searcher s)
			{
				this.searcher = s;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(41)]
			public virtual int compareEntries(SearchEntry se1, SearchEntry se2)
			{
				return se2.getPrio() - se1.getPrio();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Public | Modifiers.Synthetic)]
			[LineNumberTable(37)]
			public virtual int compare(object obj1, object obj2)
			{
				// Casts the objects and delegates; anything that is not a SearchEntry throws a
				// ClassCastException.
				return this.compareEntries((SearchEntry)obj1, (SearchEntry)obj2);
			}

			[HideFromJava]
			public virtual Comparator thenComparing(Comparator i) => Comparator.__n992a14a2cb15bee3f22bad92(this, i);

			[HideFromJava]
			public virtual Comparator reversed() => Comparator.__n0fc25931f46fc65a052dbe47(this);

			[HideFromJava]
			public virtual Comparator thenComparing(Function i, Comparator j) => Comparator.__n992a14a2cb15bee3f22bad92(this, i, j);

			[HideFromJava]
			public virtual Comparator thenComparing(Function i) => Comparator.__n992a14a2cb15bee3f22bad92(this, i);

			[HideFromJava]
			public virtual Comparator thenComparingInt(ToIntFunction i) => Comparator.__nb04b953c84fde04b7646fdaf(this, i);

			[HideFromJava]
			public virtual Comparator thenComparingLong(ToLongFunction i) => Comparator.__na9863834c1fecd6e3862a9ac(this, i);

			[HideFromJava]
			public virtual Comparator thenComparingDouble(ToDoubleFunction i) => Comparator.__nf585929e0bbd59de4c59f838(this, i);

			bool Comparator.equals(object i) => equals(i);
		}

		/// <summary>
		/// Runs one search over the entry list and hands the outcome to the event thread.
		/// </summary>
		[SpecialName]
		[EnclosingMethod(null, "search", "(Ljava.lang.String;Z)V")]
		internal class SearchThread : java.lang.Thread
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal string searchString;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal bool silent;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal Searcher searcher;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 112, 65, 67 })]
			internal SearchThread(Searcher s, string str, bool b)
			{
				bool flag = b;
				this.searcher = s;
				this.searchString = str;
				this.silent = flag;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 111, 66, 103, 103, 113, 127, 7, 105, 121,
				102, 169, 163, 121, 115, 107, 44, 233, 69, 105,
				172, 105, 162, 239, 73
			})]
			public override void run()
			{
				DefaultListModel dlm = new DefaultListModel();
				ArrayList arrayList = new ArrayList();
				SearchEntry[] array;
				lock (this.searcher)
				{
				// Holding the searcher's monitor covers both scoring and sorting, so a rebuild
				// cannot interleave with them.
				bool flag = this.searcher.entries != null;
				if (flag)
				{
					Iterator iterator = this.searcher.entries.iterator();
					while (iterator.hasNext())
					{
						SearchEntry searchEntry = (SearchEntry)iterator.next();
						bool flag2 = searchEntry.getDisplayName() != null;
						if (flag2)
						{
							// Splits the query on whitespace, so "font size" becomes two words
							// that must each match. The split is redone for every entry.
							bool flag3 = searchEntry.isResultOf(java.lang.String.instancehelper_split(this.searchString, "\\s+")) > 0;
							if (flag3)
							{
								arrayList.add(searchEntry);
							}
						}
					}
				}
				array = (SearchEntry[])arrayList.toArray(new SearchEntry[arrayList.size()]);
				// Sorts on prio values that isResultOf just stored. Arrays.sort on objects is
				// stable, so entries with equal scores keep their list order.
				Arrays.sort(array, this.searcher.comparator);
				}
				for (int i = 0; i < array.Length; i++)
				{
					dlm.addElement(array[i]);
				}
				// An empty result still yields a one-item model holding the message, so listeners
				// always receive a non-empty model.
				bool empty = dlm.isEmpty();
				if (empty)
				{
					dlm.addElement(Searcher.noResults);
				}
				// A thread interrupted by a newer search drops its result here instead of
				// publishing it.
				bool flag4 = base.isInterrupted();
				if (!flag4)
				{
					SwingUtilities.invokeLater(new Searcher.SearchThread.ResultNotifier(this, dlm));
				}
			}

			[SpecialName]
			[EnclosingMethod(null, "run", "()V")]
			internal class ResultNotifier : java.lang.Object, Runnable
			{
				[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
				internal javax.swing.DefaultListModel model;

				[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
				internal Searcher.SearchThread thread;

				[MethodImpl(MethodImplOptions.NoInlining)]
				[LineNumberTable(152)]
				internal ResultNotifier(Searcher.SearchThread s, DefaultListModel dlm)
				{
					this.thread = s;
					this.model = dlm;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				[LineNumberTable(new byte[] { 159, 103, 66, 127, 36 })]
				public virtual void run()
				{
					// Source is the silent flag as a Boolean, the property is "match", the old
					// value is the query and the new value is the model.
					this.thread.searcher.changeSupport.firePropertyChange(new PropertyChangeEvent(java.lang.Boolean.valueOf(this.thread.silent), "match", this.thread.searchString, this.model));
				}
			}
		}

		/// <summary>
		/// Placeholder that update keeps in the list while the entries are being collected.
		/// </summary>
		[SpecialName]
		[EnclosingMethod(null, "update", "()V")]
		internal class LoadingEntry : SearchEntry
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal Searcher searcher;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(77)]
			internal LoadingEntry(Searcher s, string str, JComponent jc) : base(str, jc)
			{
				this.searcher = s;
			}

			[LineNumberTable(80)]
			public override int isResultOf(string[] searchStrings)
			{
				return 100;
			}
		}
	}
}
