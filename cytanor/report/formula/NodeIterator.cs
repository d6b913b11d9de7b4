/*
 * Walks a formula syntax tree depth first, parent before children, and yields only nodes whose
 * runtime class is assignable to a target class. Each NodeCursor stands for one node on the
 * current path and remembers its children, the next child index and its parent cursor. Advancing
 * therefore moves to the next unvisited child or climbs back up. The iterator keeps one current
 * cursor and a searched flag. hasNext and NextNode both skip non-matching cursors first, and the
 * flag stops that skip from running twice for one element.
 */
using cytanor.report.formula.ast;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using java.util.function;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

namespace cytanor.report.formula
{
	[Implements(new string[] { "java.lang.Iterable", "java.util.Iterator" })]
	[Signature("<T::Lcom/solrivik/report/formula/ast/e;>Ljava/lang/Object;Ljava/lang/Iterable<TT;>;Ljava/util/Iterator<TT;>;")]
	[SourceFile("SourceFile")]
	public class NodeIterator : Object, Iterable, IEnumerable, Iterator
	{
		// Cursor for one tree node; index counts how many of its children have already been handed
		// out as child cursors.
		[InnerClass(null, Modifiers.Private)]
		internal class NodeCursor : Object
		{
			private IAstNode[] children;

			private IAstNode node;

			[Signature("Lcom/solrivik/report/formula/a<TT;>.a;")]
			private NodeIterator.NodeCursor parent;

			private int index;

			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal NodeIterator owner;

			[LineNumberTable(new byte[]
			{
				159, 115, 130, 112, 104, 104, 109, 119, 109, 105,
				159, 17, 105, 191, 1
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Signature("(Lcom/solrivik/report/formula/ast/e;Lcom/solrivik/report/formula/a<TT;>.a;)V")]
			public NodeCursor(NodeIterator owner, IAstNode node, NodeIterator.NodeCursor parent)
			{
				this.owner = owner;
				this.node = node;
				this.parent = parent;
				// In allowAll mode a field reference is expanded. A FormulaField value replaces
				// the children with that field's formula tree, so the walk continues into the
				// referenced formula. A raw string value is rejected because the reference has not
				// been compiled yet, and any other value keeps the node's own children.
				this.children = node.GetChildren();
				if (NodeIterator.IsAllowAll(owner) && node is FieldNode)
				{
					object obj = ((FieldNode)node).GetValue();
					if (obj is string)
					{
						throw new IllegalStateException(new StringBuilder().append("Cannot get referenced field '").append(obj).append("', must compile Field reference first!").toString());
					}
					if (obj is FormulaField)
					{
						this.children = new IAstNode[]
						{
							(IAstNode)((FormulaField)obj).getFormulaTree() };
					}
				}
			}

			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			[LineNumberTable(98)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool IsAssignable(NodeIterator.NodeCursor cursor)
			{
				return cursor.MatchesTargetClass();
			}

			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			[LineNumberTable(98)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static IAstNode GetNode(NodeIterator.NodeCursor cursor)
			{
				return cursor.CastNode();
			}

			[LineNumberTable(98)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
			internal static NodeIterator.NodeCursor Advance(NodeIterator.NodeCursor cursor)
			{
				return cursor.FindNext();
			}

			[LineNumberTable(130)]
			private bool HasChildren()
			{
				return this.children != null;
			}

			[LineNumberTable(new byte[]
			{
				159, 107, 98, 120, 159, 11, 105, 143
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Signature("()Lcom/solrivik/report/formula/a<TT;>.a;")]
			private NodeIterator.NodeCursor FindNext()
			{
				// A null children array and a fully visited one both fall through to the parent,
				// so leaves simply climb.
				if (this.HasChildren() && this.index < this.children.Length)
				{
					return new NodeIterator.NodeCursor(this.owner, this.children[this.index++], this);
				}
				// Climbing calls the parent's FindNext, which resumes at its saved index. For a
				// root A with children B and C, where B has child D, the order is A, B, D, C. Null
				// means the root has no children left and the walk is over.
				if (this.parent != null)
				{
					return this.parent.FindNext();
				}
				return null;
			}

			[LineNumberTable(155)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private bool MatchesTargetClass()
			{
				// Matching uses isAssignableFrom, so subclasses of the target class match as well.
				return NodeIterator.GetTargetClass(this.owner).isAssignableFrom(Object.instancehelper_getClass(this.node));
			}

			[Signature("()TT;")]
			[LineNumberTable(163)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private IAstNode CastNode()
			{
				return (IAstNode)NodeIterator.GetTargetClass(this.owner).cast(this.node);
			}
		}

		[Signature("Lcom/solrivik/report/formula/a<TT;>.a;")]
		private NodeIterator.NodeCursor current;

		[Signature("Ljava/lang/Class<TT;>;")]
		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private Class targetClass;

		private bool searched;

		private bool allowAll;

		[LineNumberTable(new byte[] {
			159, 133, 66, 233, 45, 104, 232, 83, 104, 105,
			148
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lcom/solrivik/report/formula/Evaluable;Ljava/lang/Class<TT;>;)V")]
		public NodeIterator(Evaluable e, Class c)
		{
			this.searched = false;
			this.allowAll = false;
			this.targetClass = c;
			// Any other Evaluable leaves current null, which makes the iterator empty from the
			// start.
			if (e is IAstNode)
			{
				this.current = new NodeIterator.NodeCursor(this, (IAstNode)e, null);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 130, 66, 105, 131, 105, 135
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasNext()
		{
			if (this.current == null)
			{
				return false;
			}
			if (!this.searched)
			{
				// search leaves current on the next matching cursor or on null, so hasNext returns
				// false only when no match remains.
				this.search();
			}
			return this.current != null;
		}

		[Signature("()TT;")]
		[LineNumberTable(new byte[]
		{
			159, 127, 130, 105, 131, 105, 135, 104, 118, 109,
			114, 131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual IAstNode NextNode()
		{
			if (this.current == null)
			{
				return null;
			}
			if (!this.searched)
			{
				this.search();
			}
			// Clearing the flag makes the next call search again, starting from the advanced
			// cursor.
			this.searched = false;
			if (this.current != null && NodeIterator.NodeCursor.IsAssignable(this.current))
			{
				IAstNode node = NodeIterator.NodeCursor.GetNode(this.current);
				this.current = NodeIterator.NodeCursor.Advance(this.current);
				return node;
			}
			// Once the walk is exhausted, the method returns null rather than throwing.
			return null;
		}

		[LineNumberTable(new byte[]
		{
			159, 122, 98, 104, 118, 148
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void search()
		{
			this.searched = true;
			while (this.current != null && !NodeIterator.NodeCursor.IsAssignable(this.current))
			{
				this.current = NodeIterator.NodeCursor.Advance(this.current);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 136, 161, 67, 107, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lcom/solrivik/report/formula/Evaluable;Ljava/lang/Class<TT;>;Z)V")]
		public NodeIterator(Evaluable e, Class c, bool b)
			: this(e, c)
		{
			// The root cursor is built inside this(e, c) before allowAll is set, so a FieldNode at
			// the root is not expanded; only nodes reached later see the flag.
			this.allowAll = b;
		}

		// Removal has no effect on the tree or on the walk.
		[LineNumberTable(93)]
		public virtual void remove()
		{
		}

		[Signature("()Ljava/util/Iterator<TT;>;")]
		[LineNumberTable(175)]
		public virtual Iterator iterator()
		{
			// The iterator is its own Iterable, so it can be traversed only once; a second loop
			// starts from the already advanced state.
			return this;
		}

		[Modifiers(Modifiers.Synthetic | Modifiers.Public)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(13)]
		public virtual object next()
		{
			return this.NextNode();
		}

		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(13)]
		internal static bool IsAllowAll(NodeIterator iterator)
		{
			return iterator.allowAll;
		}

		[LineNumberTable(13)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static Class GetTargetClass(NodeIterator iterator)
		{
			return iterator.targetClass;
		}

		[HideFromJava]
		public virtual void forEach(Consumer action)
		{
			// forEach, spliterator and forEachRemaining forward to IKVM's static helpers on the
			// Java Iterable and Iterator interfaces.
			Iterable.__ne59e9dd628fffef8b27c7139(this, action);
		}

		[HideFromJava]
		public virtual Spliterator spliterator()
		{
			return Iterable.__n1bd5dbd4bf6f78114827dc33(this);
		}

		[HideFromJava]
		public virtual void forEachRemaining(Consumer action)
		{
			Iterator.__n8279145ba2c93ffdad0b098d(this, action);
		}

		[HideFromJava]
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			// Adapts the iterator for C# foreach through IKVM's IterableEnumerator, which shares
			// this iterator's state.
			return new ikvm.lang.IterableEnumerator(this);
		}
	}
}
