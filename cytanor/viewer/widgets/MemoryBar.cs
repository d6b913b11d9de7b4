/*
 * Shows JVM heap use as a progress bar of used megabytes over currently allocated megabytes, with
 * the maximum heap size in its tooltip. InitializeLayout creates a one-second Swing timer whose
 * RefreshListener calls work on each tick. addNotify starts that timer when the bar joins a
 * displayed hierarchy, and removeNotify stops it on removal, so the bar polls only while shown.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using j = IKVM.Runtime.JNI;


namespace cytanor.viewer.widgets
{
	[SourceFile("SourceFile")]
	[Serializable]
	public class MemoryBar : ProgressBarPanel
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeMemoryBar()
		{
		}

		/// <summary>
		/// Lets the nested timer listener call the private work method.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(15)]
		internal static void RefreshOwner(cytanor.viewer.widgets.MemoryBar h)
		{
			h.work();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 130, 130, 103, 111, 106, 136, 118, 106, 155,
			127, 46
		})]
		private void work()
		{
			// Figures are whole mebibytes (1048576 bytes), truncated: 256 MiB total with 100 MiB
			// free gives a maximum of 256 and a value of 156. Each setter is called only when its
			// figure has changed.
			java.lang.Runtime runtime = java.lang.Runtime.getRuntime();
			int num = (int)(runtime.totalMemory() / 1048576);
			if (num != GetMaximum())
			{
				SetMaximum(num);
			}
			int num2 = (int)((runtime.totalMemory() - runtime.freeMemory()) / 1048576);
			if (num2 != getValue())
			{
				setValue((int)((runtime.totalMemory() - runtime.freeMemory()) / 1048576));
			}
			// The tooltip shows the most the JVM may grow to, which can exceed the current total
			// used as the bar's maximum.
			setToolTipText(cytanor.viewer.i18n.Messages.getMsg("MemoryBar.max_memory") + " " + java.lang.String.valueOf((int)(runtime.maxMemory() / 1048576)) + " M");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 137, 98, 103 })]
		public MemoryBar()
		{
			System.GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 135, 130, 127, 12, 108, 127, 21, 140, 247,
			70, 112, 112, 114
		})]
		internal override void InitializeLayout()
		{
			SetColors(new java.awt.Color(255, 255, 230), new java.awt.Color(200, 200, 0));
			SetUnit("M");
			SetSeparator(" " + cytanor.viewer.i18n.Messages.getMsg("MemoryBar.of") + " ");
			setBorder(javax.swing.BorderFactory.createLoweredBevelBorder());
			// Fires every 1000 ms; it is created here but started only by addNotify.
			timer = new javax.swing.Timer(1000, new RefreshListener(this));
			// The bar is fixed at 100 by 25 pixels for minimum, preferred and maximum size.
			setMinimumSize(new java.awt.Dimension(100, 25));
			setPreferredSize(new java.awt.Dimension(100, 25));
			setMaximumSize(new java.awt.Dimension(100, 25));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 126, 66, 110, 140, 105
		})]
		public override void addNotify()
		{
			// Relies on timer having been created by InitializeLayout; the running check avoids
			// restarting it on repeated addNotify calls.
			if (!timer.isRunning())
			{
				timer.start();
			}
			base.addNotify();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 124, 66, 110, 140, 105
		})]
		public override void removeNotify()
		{
			// Stopping on removal ends the polling once the bar leaves the displayed hierarchy.
			if (timer.isRunning())
			{
				timer.stop();
			}
			base.removeNotify();
		}

		[HideFromJava]
		[MethodImpl(MethodImplOptions.NoInlining)]
		static MemoryBar()
		{
			cytanor.viewer.widgets.ProgressBarPanel.InitStaticState();
		}

		[HideFromJava]
		protected MemoryBar(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Timer callback that refreshes the owning bar on each tick.
		/// </summary>
		[SpecialName]
		[Implements(new string[] { "java.awt.event.ActionListener" })]
		[EnclosingMethod(null, "InitializeLayout", "()V")]
		internal class RefreshListener : java.lang.Object, java.awt.@event.ActionListener, java.util.EventListener
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal cytanor.viewer.widgets.MemoryBar owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(35)]
			internal RefreshListener(cytanor.viewer.widgets.MemoryBar h)
			{
				owner = h;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 133, 98, 110 })]
			public virtual void actionPerformed(java.awt.@event.ActionEvent e)
			{
				cytanor.viewer.widgets.MemoryBar.RefreshOwner(owner);
			}
		}
	}
}
