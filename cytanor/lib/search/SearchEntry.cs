/*
 * Represents one searchable item: a display name tied to a Swing component, with optional path
 * names and a list of show steps. The constructor breaks the name into words, and isResultOf
 * scores the entry against the search words, writing that score into prio so a comparator can sort
 * by it. A match against a name word adds 2 and a match against a path name adds 1. show replays
 * the registered steps last-first, and toString renders the name and path as HTML.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.lib.util;
using IKVM.Attributes;
using java.lang;
using java.util;
using javax.swing;

namespace cytanor.lib.search
{
	[SourceFile("SourceFile")]
	public class SearchEntry : java.lang.Object, Entry
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string displayName;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private JComponent component;

		/// <summary>
		/// Left null when the display name is null. isResultOf is still safe then, because it
		/// returns 0 for a null name before it reads this array.
		/// </summary>
		private string[] words;

		/// <summary>
		/// Names that addPathName appends in order. Each one that matches adds 1 to the score, and
		/// toString lists them last-first.
		/// </summary>
		[Signature("Ljava/util/ArrayList<Ljava/lang/String;>;")]
		private ArrayList pathNames;

		/// <summary>
		/// Score from the most recent isResultOf call that got past the empty-name check. It stays
		/// 0 until such a call and is not reset when a later call returns 0 early.
		/// </summary>
		private int prio;

		/// <summary>
		/// Steps that show performs in reverse order of addition.
		/// </summary>
		[Signature("Ljava/util/List<Lcom/solrivik/lib/search/ShowStep;>;")]
		private List steps;

		[Signature("()Ljava/util/List<Lcom/solrivik/lib/search/ShowStep;>;")]
		[LineNumberTable(157)]
		public virtual List getStepList()
		{
			return this.steps;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 134, 98, 233, 52, 108, 200, 236, 72, 104,
			104, 100, 109, 109, 113, 113, 148
		})]
		public SearchEntry(string displayName, JComponent component)
		{
			this.pathNames = new ArrayList();
			this.prio = 0;
			this.steps = new ArrayList();
			this.displayName = displayName;
			this.component = component;
			bool flag = displayName != null;
			if (flag)
			{
				// For "Font size" the whitespace split gives ["Font","size"] and the boundary
				// split gives ["Font"," ","size"]. The array holds both, so a name word appears
				// twice and can add 2 twice for one search word.
				string[] array = java.lang.String.instancehelper_split(displayName, "\\s+");
				string[] array2 = java.lang.String.instancehelper_split(displayName, "(?!^)\\b");
				this.words = new string[array.Length + array2.Length];
				Array.Copy(array, 0, this.words, 0, array.Length);
				Array.Copy(array2, 0, this.words, array.Length, array2.Length);
			}
		}

		[LineNumberTable(50)]
		public virtual string getDisplayName()
		{
			return this.displayName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 128, 130, 115, 55, 167 })]
		public virtual void show()
		{
			// Walks from the last step added to the first.
			for (int i = this.getStepList().size() - 1; i >= 0; i += -1)
			{
				((ShowStep)this.getStepList().get(i)).performShowStep();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 124, 98, 99, 123, 131, 107, 99, 109, 127,
			28, 101, 229, 61, 231, 70, 118, 112, 127, 38,
			229, 61, 236, 71, 100, 131, 227, 46, 234, 85,
			104
		})]
		public virtual int isResultOf(string[] searchStrings)
		{
			int num = 0;
			// Null or empty names never match, whatever the search words.
			bool flag = this.displayName == null || this.displayName.Equals("");
			int result;
			if (flag)
			{
				result = 0;
			}
			else
			{
				// An empty search array skips this loop and stores and returns 0.
				for (int i = 0; i < searchStrings.Length; i++)
				{
					int num2 = 0;
					for (int j = 0; j < this.words.Length; j++)
					{
						// Both sides are lower-cased, so the case-sensitive matcher compares
						// without regard to case. A trailing asterisk is appended to the search
						// word.
						bool flag2 = StringFunctions.likeCaseSensitive(java.lang.String.instancehelper_toLowerCase(this.words[j]), java.lang.String.instancehelper_toLowerCase(searchStrings[i]) + "*").booleanValue();
						if (flag2)
						{
							num2++;
							num2++;
						}
					}
					for (int k = 0; k < this.pathNames.size(); k++)
					{
						bool flag3 = this.pathNames.get(k) != null && StringFunctions.likeCaseSensitive(java.lang.String.instancehelper_toLowerCase((string)this.pathNames.get(k)), java.lang.String.instancehelper_toLowerCase(searchStrings[i]) + "*").booleanValue();
						if (flag3)
						{
							num2++;
						}
					}
					// Each search word must hit at least once; a single miss rejects the whole
					// entry with 0.
					bool flag4 = num2 == 0;
					if (flag4)
					{
						return 0;
					}
					// This overwrites rather than adds, so the final score is the count for the
					// last search word only.
					num = num2;
				}
				this.prio = num;
				result = num;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 116, 162, 110 })]
		public virtual void addShowStep(ShowStep step)
		{
			this.getStepList().add(step);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 114, 162, 110 })]
		public virtual void addPathName(string path)
		{
			this.pathNames.add(path);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 112, 130, 127, 17, 118, 113, 159, 21, 159,
			19, 100, 252, 57, 234, 74
		})]
		public override string toString()
		{
			// For name "Size" and path names ["Font","Editor"], the result is "<html><b>Size</b>
			// &lt; Editor - Font &gt;</html>". With no path names only the bold name is wrapped.
			string @string = new StringBuilder().append("<html><b>").append(this.displayName).append("</b>").toString();
			for (int i = this.pathNames.size() - 1; i >= 0; i += -1)
			{
				// The last path name is printed first and opens the bracket. Later ones are joined
				// with " - ", and index 0 closes the bracket, so a single name gets both.
				bool flag = i == this.pathNames.size() - 1;
				if (flag)
				{
					@string = new StringBuilder().append(@string).append(" &lt; ").append((string)this.pathNames.get(i)).toString();
				}
				else
				{
					@string = new StringBuilder().append(@string).append(" - ").append((string)this.pathNames.get(i)).toString();
				}
				bool flag2 = i == 0;
				if (flag2)
				{
					@string = new StringBuilder().append(@string).append(" &gt;").toString();
				}
			}
			return new StringBuilder().append(@string).append("</html>").toString();
		}

		[LineNumberTable(141)]
		public virtual int getPrio()
		{
			return this.prio;
		}

		[LineNumberTable(149)]
		public virtual JComponent getComponent()
		{
			return this.component;
		}
	}
}
