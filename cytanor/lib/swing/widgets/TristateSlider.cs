/*
 * Extends a Swing slider with a tristate mode that means no value has been chosen yet. Every
 * constructor installs one change listener and keeps it in a field, so setTristate can detach it
 * while moving the knob to the minimum and then reattach it. Any other value change reaches the
 * listener, which reports the TRISTATE property going to false, leaves tristate mode and repaints.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace cytanor.lib.swing.widgets
{
	[Implements(new string[]
	{
		"cytanor.lib.swing.widgets.TristateComponent"
	})]
	[SourceFile("SourceFile")]
	[Serializable]
	public class TristateSlider : javax.swing.JSlider, TristateComponent
	{
		[LineNumberTable(new byte[]
		{
			159,
			105,
			97,
			67,
			104,
			100,
			108,
			104,
			109,
			109,
			143,
			138
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setTristate(bool tristate)
		{
			tristateActive = tristate;
			if (tristate)
			{
				// Tristate is shown by painting an opaque background. Leaving tristate only makes
				// the slider transparent again and keeps this background color.
				setBackground(LaF.CLR_GRADIENT);
				setOpaque(true);
				// The listener is detached so that parking the knob at the minimum does not reach
				// the handler, which would switch tristate straight back off.
				removeChangeListener(changeListener);
				// The knob is parked at the minimum as the placeholder position while no value is
				// chosen.
				setValue(getMinimum());
				addChangeListener(changeListener);
			}
			else
			{
				setOpaque(false);
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			132,
			130,
			233,
			47,
			104,
			237,
			81,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TristateSlider()
		{
			tristateActive = false;
			// Every constructor repeats these steps after the base slider is built, so each slider
			// owns exactly one handler.
			changeListener = new TristateSlider.ChangeHandler(this);
			addChangeListener(changeListener);
		}

		[LineNumberTable(new byte[]
		{
			159,
			129,
			162,
			234,
			34,
			104,
			237,
			94,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TristateSlider(int orientation) : base(orientation)
		{
			tristateActive = false;
			changeListener = new TristateSlider.ChangeHandler(this);
			addChangeListener(changeListener);
		}

		[LineNumberTable(new byte[]
		{
			159,
			124,
			66,
			234,
			17,
			104,
			237,
			111,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TristateSlider(javax.swing.BoundedRangeModel brm) : base(brm)
		{
			tristateActive = false;
			changeListener = new TristateSlider.ChangeHandler(this);
			addChangeListener(changeListener);
		}

		[LineNumberTable(new byte[]
		{
			159,
			120,
			130,
			235,
			159,
			191,
			104,
			237,
			160,
			65,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TristateSlider(int min, int max) : base(min, max)
		{
			tristateActive = false;
			changeListener = new TristateSlider.ChangeHandler(this);
			addChangeListener(changeListener);
		}

		[LineNumberTable(new byte[]
		{
			159,
			115,
			98,
			236,
			159,
			172,
			104,
			237,
			160,
			84,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TristateSlider(int min, int max, int value) : base(min, max, value)
		{
			tristateActive = false;
			changeListener = new TristateSlider.ChangeHandler(this);
			addChangeListener(changeListener);
		}

		[LineNumberTable(new byte[]
		{
			159,
			109,
			66,
			238,
			159,
			149,
			104,
			237,
			160,
			107,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TristateSlider(int orientation, int min, int max, int value) : base(orientation, min, max, value)
		{
			tristateActive = false;
			changeListener = new TristateSlider.ChangeHandler(this);
			addChangeListener(changeListener);
		}

		[LineNumberTable(141)]
		public virtual bool isTristate() => this.tristateActive;

		private javax.swing.@event.ChangeListener changeListener;

		private bool tristateActive;

		[InnerClass(null, 0)]
		[EnclosingMethod(null, null, null)]
		[Implements(new string[]
		{
			"javax.swing.event.ChangeListener"
		})]
		internal class ChangeHandler : java.lang.Object, javax.swing.@event.ChangeListener, java.util.EventListener
		{
			[LineNumberTable(new byte[]
			{
				159,
				135,
				130,
				125,
				110,
				141,
				110
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void stateChanged(javax.swing.@event.ChangeEvent e)
			{
				// A boolean property change only fires when the old and new values differ, so
				// listeners hear TRISTATE only when a value change ends tristate mode, going from
				// true to false.
				owner.firePropertyChange("TRISTATE", owner.tristateActive, false);
				if (owner.tristateActive)
				{
					// This only runs when tristate was on, so an ordinary drag does not reset the
					// background opacity.
					owner.setTristate(false);
				}
				owner.repaint();
			}

			[LineNumberTable(26)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ChangeHandler(TristateSlider ts)
			{
				this.owner = ts;
			}

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal TristateSlider owner;
		}
	}
}
