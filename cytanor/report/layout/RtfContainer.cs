/*
 * Keeps an ordered list of LayoutConfig elements that share one nesting depth, and links them into
 * a tree. The constructor takes its Depth from the parent config's indent and sets that parent's
 * endBorder to itself. AddElement admits only configs whose indent equals Depth and points their
 * startBorder back to the container. AddChild builds a config that passes this check, and the
 * getters read the list back.
 */
using System;


namespace cytanor.report.layout
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class RtfContainer : java.lang.Object
	{
		private java.util.Vector elements;

		private int cursor;

		internal int Position;

		internal int Depth;

		internal int type;

		internal LayoutConfig Parent;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 135, 130, 233, 57, 232, 72, 104,
			100, 138, 111, 136, 108, 104, 104
		})]
		internal RtfContainer(LayoutConfig next, int id, int cont)
		{
			this.cursor = 0;
			this.Parent = next;
			// With no parent the container is a root at depth 0. A parent with indent 2 gives
			// Depth 3, so afterwards only configs with indent 3 can be added.
			if (next == null)
			{
				this.Depth = 0;
			}
			else
			{
				this.Depth = next.indent + 1;
				next.endBorder = this;
			}
			this.elements = new java.util.Vector();
			this.Position = id;
			this.type = cont;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 131, 98, 111, 191, 30, 109, 104
		})]
		internal virtual void AddElement(LayoutConfig o)
		{
			// The check runs before adding, so a rejected config leaves both the list and its
			// startBorder unchanged. An indent of 2 against a Depth of 3 reports "2:3".
			if (o.indent != this.Depth)
			{
				string message = new java.lang.StringBuilder().append("element level <> container level: ").append(o.indent).append(':').append(this.Depth).toString();
				throw new java.lang.RuntimeException(message);
			}
			this.elements.addElement(o);
			o.startBorder = this;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 126, 98, 105, 145, 115, 159, 33
		})]
		internal virtual LayoutConfig GetElement(int i)
		{
			if (this.elements == null)
			{
				string message = "elements is not initialized";
				throw new java.lang.RuntimeException(message);
			}
			if (i < 0 || i >= this.elements.size())
			{
				// Index 5 on a list of three elements reports "invalid index : 5 size=3".
				string message = new java.lang.StringBuilder().append("invalid index : ").append(i).append(" size=").append(this.elements.size()).toString();
				throw new java.lang.RuntimeException(message);
			}
			return (LayoutConfig)this.elements.elementAt(i);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(54)]
		internal virtual int size()
		{
			return (this.elements != null) ? this.elements.size() : 0;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 128, 98, 106, 101, 147
		})]
		internal virtual LayoutConfig GetLastElement()
		{
			// An empty list gives -1 here, so the method returns null instead of throwing as
			// GetElement would.
			int num = size() - 1;
			if (num >= 0)
			{
				return (LayoutConfig)this.elements.elementAt(num);
			}
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 124, 162, 103, 109, 104, 109, 104
		})]
		internal virtual LayoutConfig AddChild()
		{
			LayoutConfig config = new LayoutConfig();
			// Setting indent to Depth means the AddElement check always passes, and spacing takes
			// the container's Position.
			config.indent = this.Depth;
			config.wrapText = true;
			config.spacing = this.Position;
			this.AddElement(config);
			return config;
		}
	}
}
