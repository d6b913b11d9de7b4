/*
 * Holds one element of a parsed configuration tree: its name, attributes, accumulated text, child
 * nodes and a link to its parent. A parser creates each node with its name, fills attributes
 * through SetAttribute and appends text in pieces through AppendText. It links nodes with
 * AddChild, which also sets the child's parent so that GetParentNode can walk back up the tree.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Text;
using cytanor.report.config.datasource;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.report.config.datasource
{
	[SourceFile("SourceFile")]
	public class ConfigNode : global::java.lang.Object
	{
		[Modifiers(Modifiers.Private)]
		private global::java.util.Properties properties;

		[Modifiers(Modifiers.Private)]
		private string name;

		[Modifiers(Modifiers.Private)]
		private global::java.lang.StringBuilder text;

		[Modifiers(Modifiers.Private)]
		private global::cytanor.report.config.datasource.ElementList children;

		/// <summary>
		/// Null for a root node and for any node never passed to AddChild.
		/// </summary>
		private global::cytanor.report.config.datasource.ConfigNode parent;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			159, 117, 66, 127, 12, 114, 104, 63, 34, 167,
			124
		})]
		public override string toString()
		{
			// Builds a summary shaped like an opening tag; e.g. name "db" with one attribute
			// host=x gives "<db host=x >", with a space before the ">".
			string text = new global::java.lang.StringBuilder().append("<").append(name).append(" ").toString();
			// Key order follows the Properties hash table, not the order in which the attributes
			// were set.
			object[] array = properties.keySet().toArray();
			for (int i = 0; i < array.Length; i++)
			{
				text = new global::java.lang.StringBuilder().append(text).append(array[i]).append("=").append(properties.get(array[i])).append(" ")
					.toString();
			}
			return new global::java.lang.StringBuilder().append(text).append(">").toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 136, 98, 233, 50, 204, 140, 236, 73, 104 })]
		public ConfigNode(string str)
			: base()
		{
			properties = new global::java.util.Properties();
			text = new global::java.lang.StringBuilder();
			children = new global::cytanor.report.config.datasource.ElementList();
			name = str;
		}

		[LineNumberTable(34)]
		internal virtual global::cytanor.report.config.datasource.ConfigNode GetParentNode()
		{
			return parent;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 128, 162, 104, 111 })]
		internal virtual void AddChild(global::cytanor.report.config.datasource.ConfigNode child)
		{
			// The parent is set before the child is stored; a node added twice keeps the latest
			// parent.
			child.parent = this;
			children.Add(child);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 125, 98, 111 })]
		internal virtual void SetAttribute(string key, string value)
		{
			// A repeated key replaces the earlier value.
			properties.put(key, value);
		}

		[LineNumberTable(43)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string GetProperty(string str)
		{
			// Returns null when no attribute with this key was set.
			return properties.getProperty(str);
		}

		[LineNumberTable(51)]
		public virtual string getName()
		{
			return name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 121, 162, 112 })]
		public virtual void AppendText(char[] charr, int i1, int i2)
		{
			// Text can arrive in several chunks, so each call appends i2 characters of charr
			// starting at i1 rather than replacing what is there.
			text.append(charr, i1, i2);
		}

		[LineNumberTable(77)]
		public virtual global::cytanor.report.config.datasource.ElementList GetChildNodes()
		{
			return children;
		}

		[LineNumberTable(95)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getValue()
		{
			// Returns all text appended so far, or an empty string if none was appended.
			return text.toString();
		}
	}
}
