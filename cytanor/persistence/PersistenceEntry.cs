/*
 * Base type for a path-addressed node in the persistence tree. Content access by bytes, string or
 * stream, tree navigation and deletion are left as abstract operations. Identity rests on the
 * path: name, string form, equality, hash and URL are all derived from getPath. Searching is
 * offered two ways, a lazy Iterable from search and a Stream from walk, and the base versions are
 * defined in terms of each other.
 */
using System;
using System.Collections.Generic;

namespace cytanor.persistence
{
	public abstract class PersistenceEntry : global::java.lang.Object
	{
		[global::IKVM.Attributes.DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})]
		public virtual global::System.String getName()
		{
			// The name is computed from the full path by PersistenceHelper, so it follows whatever
			// getPath returns.
			return global::cytanor.persistence.spi.PersistenceHelper.getName(this.getPath());
		}

		[global::IKVM.Attributes.DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})]
		public virtual global::java.lang.Iterable search([global::IKVM.Attributes.DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})] global::System.String pattern)
		{
			// Nothing is searched here. Each call to iterator on the result runs walk(pattern)
			// again, so the iterable can be traversed more than once.
			return new PersistenceEntry.SearchIterable(this, pattern);
		}

		private global::java.util.Iterator searchIterator(global::System.String str)
		{
			// Reached only from SearchIterable, which turns the stream from walk back into an
			// iterator.
			return this.walk(str).iterator();
		}

		[global::IKVM.Attributes.DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})]
		public virtual global::java.util.stream.Stream walk([global::IKVM.Attributes.DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})] global::System.String pattern)
		{
			// walk builds its stream from search, and search iterates through walk, so a subclass
			// has to override at least one of the two; with neither overridden, the calls keep
			// calling each other.
			return global::java.util.stream.StreamSupport.stream(this.search(pattern).spliterator(), false);
		}

		[global::IKVM.Attributes.DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nullable;"
		})]
		public abstract global::java.io.InputStream getInputStream();

		public abstract long lastModified();

		public abstract long size();

		public abstract void deleteValue();

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.lang.NullPointerException",
			"java.lang.IllegalArgumentException"
		})]
		[global::IKVM.Attributes.DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})]
		public abstract global::cytanor.persistence.PersistenceEntry resolve([global::IKVM.Attributes.DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})] global::System.String str);

		public abstract void deleteTree();

		[global::IKVM.Attributes.DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})]
		public abstract global::java.util.List getChildren();

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.lang.NullPointerException"
		})]
		public abstract void setBytes(byte[] barr);

		[global::IKVM.Attributes.DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})]
		public abstract global::System.String getPath();

		[global::IKVM.Attributes.DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nullable;"
		})]
		public abstract global::cytanor.persistence.PersistenceEntry getParent();

		public abstract bool exists();

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.lang.NullPointerException"
		})]
		public abstract void setInputStream(global::java.io.InputStream @is);

		[global::IKVM.Attributes.DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nullable;"
		})]
		public abstract global::System.String getString();

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.lang.NullPointerException"
		})]
		public abstract void setString(global::System.String str);

		[global::IKVM.Attributes.DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nullable;"
		})]
		public abstract byte[] getBytes();

		[global::IKVM.Attributes.DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})]
		public abstract global::java.io.OutputStream getOutputStream();

		public PersistenceEntry()
		{
		}

		public override global::System.String toString()
		{
			return this.getPath();
		}

		public override bool equals(global::System.Object obj)
		{
			global::cytanor.persistence.PersistenceEntry persistenceEntry = this;
			// Entries of different concrete classes never compare equal, even when their paths
			// match.
			return obj != null && !(obj.GetType() != persistenceEntry.GetType()) && this.getPath().Equals(((global::cytanor.persistence.PersistenceEntry)obj).getPath());
		}

		public override int hashCode()
		{
			// Hashes the same path string that equals compares, so equal entries get equal hash
			// codes.
			return global::java.lang.String.instancehelper_hashCode(this.getPath());
		}

		public virtual global::java.util.stream.Stream walk()
		{
			// Passes the pattern "*" unchanged to walk(pattern).
			return this.walk("*");
		}

		public virtual global::java.net.URL toURL()
		{
			global::java.net.URL result;
			try
			{
				// Builds a URL with the persistence scheme, an empty host and the encoded path;
				// PersistenceUrlConnection decodes that path again to resolve the entry.
				result = new global::java.net.URL("persistence", "", global::cytanor.lib.util.EncodingFunctions.encodeUrlPath(this.getPath()));
			}
			catch (global::java.net.MalformedURLException x)
			{
				// The checked exception is handed to ErrorCode.throwAny; the null return is
				// reached only if that call returns normally.
				global::cytanor.error.ErrorCode.throwAny(x);
				return null;
			}
			return result;
		}

		public const char PERSISTENCE_ENTRY_SEPARATOR = '/';

		private sealed class SearchIterable : global::java.lang.Iterable
		{
			internal SearchIterable(PersistenceEntry entry, global::System.String pattern)
			{
				this.entry = entry;
				this.pattern = pattern;
			}

			public global::java.util.Iterator iterator()
			{
				// Delegates to the owning entry, so each iteration starts a fresh walk.
				return this.entry.searchIterator(this.pattern);
			}

			public void forEach(global::java.util.function.Consumer b)
			{
				global::java.lang.Iterable.__DefaultMethods.forEach(this, b);
			}

			public global::java.util.Spliterator spliterator()
			{
				// The default spliterator wraps iterator(), and walk(pattern) streams over it.
				return global::java.lang.Iterable.__DefaultMethods.spliterator(this);
			}

			global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator()
			{
				// Lets C# foreach enumerate the same Java iterator.
				return new global::ikvm.lang.IterableEnumerator(this);
			}

			private readonly PersistenceEntry entry;

			private readonly global::System.String pattern;
		}
	}
}
