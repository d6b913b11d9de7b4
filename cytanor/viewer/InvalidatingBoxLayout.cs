/*
 * Extends Swing's BoxLayout so that adding or removing a component also clears the layout's cached
 * size data for its container, and the next layout or size query recomputes from the current
 * children. The constructor keeps the container it passes to the base. The add and remove
 * overrides call the base first and then invalidateLayout on that container. The explicit
 * LayoutManager members forward to the inherited methods.
 */
using System;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace cytanor.viewer
{
	[Implements(new string[] { "java.awt.LayoutManager" })]
	[Serializable]
	[SourceFile("SourceFile")]
	public class InvalidatingBoxLayout : global::javax.swing.BoxLayout, global::java.awt.LayoutManager
	{
		[LineNumberTable(new byte[]
		{
			159,
			137,
			66,
			107,
			104
		})]
		public InvalidatingBoxLayout(global::java.awt.Container container, int i) : base(container, i)
		{
			// The container is kept because the add and remove hooks receive none of their own. It
			// is the same one given to the base, which matters because BoxLayout's
			// invalidateLayout throws an AWTError for any other container.
			this.container = container;
		}

		[LineNumberTable(new byte[]
		{
			159,
			136,
			98,
			105,
			111
		})]
		public override void addLayoutComponent(string name, global::java.awt.Component comp)
		{
			base.addLayoutComponent(name, comp);
			this.invalidateLayout(this.container);
		}

		[LineNumberTable(new byte[]
		{
			159,
			135,
			130,
			105,
			111
		})]
		public override void addLayoutComponent(global::java.awt.Component comp, object constraints)
		{
			base.addLayoutComponent(comp, constraints);
			this.invalidateLayout(this.container);
		}

		[LineNumberTable(new byte[]
		{
			159,
			134,
			162,
			104,
			111
		})]
		public override void removeLayoutComponent(global::java.awt.Component comp)
		{
			base.removeLayoutComponent(comp);
			this.invalidateLayout(this.container);
		}

		void global::java.awt.LayoutManager.layoutContainer(global::java.awt.Container parent)
		{
			this.layoutContainer(parent);
		}

		global::java.awt.Dimension global::java.awt.LayoutManager.preferredLayoutSize(global::java.awt.Container parent)
		{
			return this.preferredLayoutSize(parent);
		}

		global::java.awt.Dimension global::java.awt.LayoutManager.minimumLayoutSize(global::java.awt.Container parent)
		{
			return this.minimumLayoutSize(parent);
		}

		[HideFromJava]
		protected InvalidatingBoxLayout(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		internal global::java.awt.Container container;
	}
}
