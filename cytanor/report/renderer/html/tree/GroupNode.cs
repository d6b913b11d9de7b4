/*
 * A node of the group tree that is serialized as JSON data, holding a name, a request URL, a link
 * and a list of child nodes. addGroupNode and size both hand off to the child list, so the tree
 * grows from whichever node a caller holds.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace cytanor.report.renderer.html.tree
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::cytanor.annotations.JsonData]
	public class GroupNode : global::java.lang.Object, IGroupNodeCollection
	{
		private string node;

		private LinkHtml link;

		private string url;

		/// <summary>
		/// Assigned only in the constructor, so getChilds always returns the same live list, and
		/// changes to it show in size.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private GroupNodeList childs;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 140, 162, 233, 69 })]
		public GroupNode()
		{
			childs = new GroupNodeList();
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 135, 162, 104 })]
		public virtual void setNode(string name)
		{
			node = name;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 127, 162, 104 })]
		public virtual void setRequestUrl(string requestUrl)
		{
			url = requestUrl;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(23)]
		public virtual GroupNode addGroupNode(string name, string requestUrl)
		{
			// GroupTreeBuilder stores the returned node as the next deeper level of its path.
			return childs.addGroupNode(name, requestUrl);
		}

		[global::IKVM.Attributes.LineNumberTable(39)]
		public virtual string getNode()
		{
			return node;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 131, 162, 104 })]
		public virtual void setLink(LinkHtml link)
		{
			this.link = link;
		}

		[global::IKVM.Attributes.LineNumberTable(55)]
		public virtual LinkHtml getLink()
		{
			return link;
		}

		[global::IKVM.Attributes.LineNumberTable(71)]
		public virtual string getRequestUrl()
		{
			return url;
		}

		[global::IKVM.Attributes.LineNumberTable(79)]
		public virtual GroupNodeList getChilds()
		{
			return childs;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(87)]
		public virtual int size()
		{
			// Counts direct children only; GroupTreeBuilder reads this as the position of the
			// newest child when building section names.
			return childs.size();
		}
	}
}
