/*
 * Models one node in a tree of help pages: a required key, a URL, an optional title, an ordered
 * list of children and a link back to the parent. A page also carries alternative keys and flags
 * for table-of-contents visibility. addPage keeps the tree consistent by inserting the child and
 * setting its parent link in one step. The parent link and the three flags are marked
 * NonSerialized. Serialization goes through writeObject and readObject.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Versioning;
using System.Security;
using cytanor.annotations;
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace cytanor.plugin.help
{
	[JsonData]
	[Implements(new string[] {"java.io.Serializable"})]
	[Serializable]
	[SourceFile("HelpPage.java")]
	public class HelpPage : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		private string key;

		private string url;

		private string title;

		// Order is set by the insert index given to addPage.
		[Signature("Ljava/util/List<Lcom/solrivik/plugin/help/HelpPage;>;")]
		private List childPages;

		// Set only by addPage on the child, so a page inserted by other means has no parent.
		[NonSerialized]
		private HelpPage parentPage;

		// setAlternativeKeys removes duplicates before storing.
		[Signature("Ljava/util/List<Ljava/lang/String;>;")]
		private List alternativeKeys;

		[NonSerialized]
		private bool alternative;

		// True by default, but the two-argument constructor clears it and the six-argument one
		// takes it from its argument.
		[NonSerialized]
		private bool visibleInToc;

		[NonSerialized]
		private bool needShowInTocCheck;

		// Returns the live list itself, so pages added through it skip addPage and get no parent
		// link.
		[Signature("<T:Lcom/solrivik/plugin/help/HelpPage;>()Ljava/util/List<TT;>;")]
		[LineNumberTable(147)]
		public virtual List getChildPages()
		{
			return this.childPages;
		}

		[LineNumberTable(new byte[]
		{
			159, 128, 66, 233, 38, 236, 75, 140, 104, 232,
			77, 100, 145, 104, 104, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal HelpPage(string key, string url, string title)
		{
			this.childPages = new ArrayList();
			this.alternativeKeys = new ArrayList();
			this.visibleInToc = true;
			this.needShowInTocCheck = true;
			// Only the constructors check for a null key; setKey stores whatever it is given.
			if (!(key == null))
			{
				this.key = key;
				this.url = url;
				this.title = title;
			}
			else
			{
				IllegalArgumentException ex = new IllegalArgumentException("key cannot be null");
				throw ex;
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 108, 98, 110, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addPage(HelpPage page, int index)
		{
			// ArrayList.add throws IndexOutOfBoundsException for an index below zero or above the
			// size. The parent link is written only after a successful insert, so a bad index
			// leaves the page unlinked.
			this.childPages.add(index, page);
			page.parentPage = this;
		}

		[LineNumberTable(182)]
		public virtual string getTitle()
		{
			return this.title;
		}

		[LineNumberTable(164)]
		public virtual string getUrl()
		{
			return this.url;
		}

		[LineNumberTable(156)]
		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})]
		public virtual string getKey()
		{
			return this.key;
		}

		[LineNumberTable(190)]
		public virtual HelpPage getParentPage()
		{
			return this.parentPage;
		}

		[LineNumberTable(new byte[]
		{
			159, 88, 66, 119
		})]
		[Signature("(Ljava/util/List<Ljava/lang/String;>;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setAlternativeKeys(List alternativeKeys)
		{
			// Passing through a HashSet drops duplicates but also loses the given order:
			// ["a","b","a"] keeps two keys in set order. A null list makes the HashSet constructor
			// throw NullPointerException.
			this.alternativeKeys = new ArrayList(new HashSet(alternativeKeys));
		}

		[LineNumberTable(new byte[]
		{
			159, 80, 161, 67, 104
		})]
		public virtual void setShowInToc(bool showInToc)
		{
			int num = (showInToc ? 1 : 0);
			this.visibleInToc = (num != 0);
		}

		[LineNumberTable(new byte[]
		{
			159, 125, 66, 233, 26, 236, 75, 140, 104, 232,
			89
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal HelpPage()
		{
			this.childPages = new ArrayList();
			this.alternativeKeys = new ArrayList();
			this.visibleInToc = true;
			this.needShowInTocCheck = true;
		}

		[LineNumberTable(new byte[]
		{
			159, 123, 130, 108, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal HelpPage(string key, string url) : this(key, url, null)
		{
			// Pages made with only a key and URL have a null title and start hidden from the table
			// of contents.
			this.visibleInToc = false;
		}

		[LineNumberTable(new byte[]
		{
			159, 119, 161, 71, 108, 104, 105, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/util/List<Ljava/lang/String;>;ZZ)V")]
		protected internal HelpPage(string key, string url, string title, List alternativeKeys, bool showInToc, bool isAlternative) : this(key, url, title)
		{
			// The chained constructor has already set visibleInToc to true, so calling
			// setShowInToc afterwards lets the argument decide.
			int num = (isAlternative ? 1 : 0);
			int num2 = (showInToc ? 1 : 0);
			this.alternative = (num != 0);
			this.setAlternativeKeys(alternativeKeys);
			this.setShowInToc(num2 != 0);
		}

		[LineNumberTable(new byte[]
		{
			159, 115, 66, 104
		})]
		public virtual void setKey(string key)
		{
			this.key = key;
		}

		[LineNumberTable(new byte[]
		{
			159, 113, 130, 104
		})]
		public virtual void setTitle(string title)
		{
			this.title = title;
		}

		[LineNumberTable(new byte[]
		{
			159, 111, 162, 117
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addPage(HelpPage page)
		{
			// An index equal to the current size is valid and appends, so the page goes last.
			this.addPage(page, this.childPages.size());
		}

		[LineNumberTable(new byte[]
		{
			159, 99, 130, 104
		})]
		public virtual void setUrl(string url)
		{
			this.url = url;
		}

		[LineNumberTable(198)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// Example: key "intro", title "Start", two children and URL "intro.html" give
			// "HelpPage@intro|Start|2|intro.html". A null title or URL is appended as "null".
			string result = new StringBuilder().append("HelpPage@").append(this.getKey()).append("|").append(this.getTitle()).append("|").append(this.getChildPages().size())
				.append("|")
				.append(this.getUrl())
				.toString();
			return result;
		}

		[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		[LineNumberTable(208)]
		public virtual List getAlternativeKeys()
		{
			return this.alternativeKeys;
		}

		[LineNumberTable(new byte[]
		{
			159, 86, 65, 67, 136
		})]
		public virtual void setAlternative(bool setPageAsAlternativePage)
		{
			int num = (setPageAsAlternativePage ? 1 : 0);
			this.alternative = (num != 0);
		}

		[LineNumberTable(234)]
		public virtual bool isAlternative()
		{
			return this.alternative;
		}

		[LineNumberTable(243)]
		public virtual bool showInToc()
		{
			return this.visibleInToc;
		}

		[LineNumberTable(259)]
		public virtual bool isNeedShowInTocCheck()
		{
			return this.needShowInTocCheck;
		}

		[LineNumberTable(new byte[]
		{
			159, 76, 161, 67, 104
		})]
		public virtual void setNeedShowInTocCheck(bool needShowInTocCheck)
		{
			int num = (needShowInTocCheck ? 1 : 0);
			this.needShowInTocCheck = (num != 0);
		}

		// Virtual so subclasses can override it; the explicit ISerializable implementation below
		// forwards here.
		[SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		// This constructor does not create the lists or set the flags itself, so the restored
		// object holds only what readObject writes.
		[HideFromJava]
		protected HelpPage(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
