/*
 * Holds one arbitrary object as a report field that has no children and writes nothing itself.
 * setValue stores the object and getValue returns it unchanged. SetType writes the inherited type
 * code, and renaming is accepted and ignored.
 */
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace cytanor.report
{
	[SourceFile("SourceFile")]
	[Serializable]
	public class ValueField : Field
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(11)]
		public ValueField()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 137, 66, 104
		})]
		public virtual void SetType(int i)
		{
			base.type = i;
		}

		[LineNumberTable(new byte[]
		{
			159, 136, 162, 104
		})]
		public virtual void setValue(object value)
		{
			this.value = value;
		}

		[LineNumberTable(34)]
		internal override Field[] GetChildren(int i)
		{
			// Returns null, not an empty array, whatever the index, so any caller walking children
			// must handle null.
			return null;
		}

		[LineNumberTable(42)]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		public override void setName(string newValue)
		{
		}

		[LineNumberTable(49)]
		protected internal override void WriteContent(java.io.PrintWriter pw, int i)
		{
		}

		[LineNumberTable(56)]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		internal override object getValue()
		{
			return this.value;
		}

		[HideFromJava]
		protected ValueField(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		private object value;
	}
}
