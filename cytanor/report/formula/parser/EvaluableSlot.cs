/*
 * Holds an index paired with an Evaluable, which Update replaces together. toString gives the
 * Evaluable's own text, or an empty string when no Evaluable is set.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.report.i18n;
using java.io;
using java.lang;
using java.lang.reflect;
using java.util;
using java.util.concurrent;
using java.util.concurrent.atomic;
using java.util.concurrent.locks;

namespace cytanor.report.formula.parser
{
	[SourceFile("SourceFile")]
	public class EvaluableSlot : Object
	{
		[LineNumberTable(38)]
		public virtual Evaluable GetEvaluable()
		{
			return this.evaluable;
		}

		[LineNumberTable(new byte[]
		{
			159, 136, 98, 105, 104, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EvaluableSlot(int index, Evaluable evaluable)
		{
			this.index = index;
			this.evaluable = evaluable;
		}

		/// <summary>
		/// Overwrites the index and the Evaluable together without any checks, so a null Evaluable
		/// can be stored here as well as through the constructor.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 128, 130, 104, 104
		})]
		public virtual void Update(int index, Evaluable evaluable)
		{
			this.index = index;
			this.evaluable = evaluable;
		}

		[LineNumberTable(48)]
		public virtual int GetIndex()
		{
			return this.index;
		}

		[LineNumberTable(67)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// A null Evaluable prints as an empty string rather than failing.
			return (this.evaluable != null) ? Object.instancehelper_toString(this.evaluable) : "";
		}

		private Evaluable evaluable;

		private int index;
	}
}
