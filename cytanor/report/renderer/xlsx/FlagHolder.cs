/*
 * Holds three independent boolean flags, each with a getter and a setter. All three start false,
 * and each setter changes only its own flag.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace cytanor.report.renderer.xlsx
{
	[SourceFile("SourceFile")]
	public class FlagHolder : global::java.lang.Object
	{
		[LineNumberTable(17)]
		public virtual bool GetFirstFlag()
		{
			return this.firstFlag;
		}

		[LineNumberTable(49)]
		public virtual bool GetThirdFlag()
		{
			return this.thirdFlag;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(7)]
		public FlagHolder()
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			136,
			97,
			67,
			104
		})]
		public virtual void SetFirstFlag(bool value)
		{
			int flag;
			// The round trip through an int leaves the stored flag equal to the value passed; the
			// same holds for the other two setters.
			flag = (value ? 1 : 0);
			this.firstFlag = (flag != 0);
		}

		[LineNumberTable(33)]
		public virtual bool GetSecondFlag()
		{
			return this.secondFlag;
		}

		[LineNumberTable(new byte[]
		{
			159,
			132,
			97,
			67,
			104
		})]
		public virtual void SetSecondFlag(bool value)
		{
			int flag;
			flag = (value ? 1 : 0);
			this.secondFlag = (flag != 0);
		}

		[LineNumberTable(new byte[]
		{
			159,
			128,
			97,
			67,
			104
		})]
		public virtual void SetThirdFlag(bool value)
		{
			int flag;
			flag = (value ? 1 : 0);
			this.thirdFlag = (flag != 0);
		}

		private bool firstFlag;

		private bool secondFlag;

		private bool thirdFlag;
	}
}
