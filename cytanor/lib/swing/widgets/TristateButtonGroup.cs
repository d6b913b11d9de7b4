/*
 * Turns a Swing button group into one that can show no choice at all. While the tristate flag is
 * set, the group's selection is cleared and getSelection reports null. Each button added gets its
 * own listener that holds the group, and any action from that button switches the flag off, so the
 * group again reports its real selection. The flag is the only state shared between the group and
 * those listeners.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.awt.@event;

namespace cytanor.lib.swing.widgets
{
	[Implements(new string[]
	{
		"cytanor.lib.swing.widgets.TristateComponent"
	})]
	[SourceFile("SourceFile")]
	[Serializable]
	public class TristateButtonGroup : javax.swing.ButtonGroup, TristateComponent
	{
		[LineNumberTable(40)]
		public virtual bool isTristate() => tristateActive;

		[LineNumberTable(new byte[]
		{
			159,
			134,
			66,
			233,
			58,
			232,
			71
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TristateButtonGroup()
		{
			tristateActive = false;
		}

		[LineNumberTable(new byte[]
		{
			159,
			130,
			65,
			67,
			104,
			105,
			137
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setTristate(bool tristate)
		{
			tristateActive = tristate;
			if (tristateActive)
			{
				// Turning tristate on drops the current choice, but turning it off restores
				// nothing, so the next button action supplies the selection.
				this.clearSelection();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			128,
			162,
			105,
			131
		})]
		public override javax.swing.ButtonModel getSelection()
		{
			if (tristateActive)
			{
				// This reports null even if a model is still marked selected, so callers see no
				// choice while tristate is on.
				return null;
			}
			return base.getSelection();
		}

		[LineNumberTable(new byte[]
		{
			159,
			125,
			130,
			104,
			239,
			71
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void add(javax.swing.AbstractButton b)
		{
			base.add(b);
			b.addActionListener(new TristateButtonGroup.ActionHandler(this));
		}

		private bool tristateActive;

		[InnerClass(null, 0)]
		[EnclosingMethod(null, "add", "(Ljavax.swing.AbstractButton;)V")]
		[Implements(new string[]
		{
			"java.awt.event.ActionListener"
		})]
		internal class ActionHandler : java.lang.Object, ActionListener, java.util.EventListener
		{
			[LineNumberTable(new byte[]
			{
				159,
				124,
				162,
				111
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void actionPerformed(ActionEvent e)
			{
				this.owner.setTristate(false);
			}

			[LineNumberTable(71)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ActionHandler(TristateButtonGroup tbg)
			{
				this.owner = tbg;
			}

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal TristateButtonGroup owner;
		}
	}
}
