/*
 * Runnable that asks the scroll pane whether it has a fixed size and, only if it does not, starts
 * a load on the page view with false. Both objects are fixed at construction.
 */
using System;
using IKVM.Attributes;

namespace cytanor.viewer
{
	[SourceFile("SourceFile")]
	public class PendingCheckTask : java.lang.Object, java.lang.Runnable
	{
		[LineNumberTable(new byte[]
		{
			159,
			138,
			162,
			105,
			104,
			104
		})]
		internal PendingCheckTask(ReportScrollPane checker, SwingPageView completion) : base()
		{
			this.checker = checker;
			this.completion = completion;
		}

		[LineNumberTable(new byte[]
		{
			159,
			136,
			130,
			110,
			143
		})]
		public virtual void run()
		{
			if (!this.checker.IsFixedSize())
			{
				this.completion.StartLoad(false);
			}
		}

		internal SwingPageView completion;

		internal ReportScrollPane checker;
	}
}
