/*
 * Collects the names of report columns that the data source lacks and reports them as one
 * exception. Names are kept once each, in the order they were first added, and toString lists them
 * in that order.
 */
using System;

using System.Runtime.CompilerServices;

using System.Runtime.Serialization;

using cytanor.report.i18n;

using IKVM.Attributes;

using java.lang;

using java.util;


namespace cytanor.report
{
	[SourceFile("SourceFile")]
	[Serializable]
	public class MissedColumnException : ReportException
	{
		/// <summary>
		/// Holds insertion order, and addColumn keeps out duplicates.
		/// </summary>
		[Signature("Ljava/util/ArrayList<Ljava/lang/String;>;")]
		private ArrayList columns;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 137, 162, 127, 
			9, 108
		})]
		public MissedColumnException()
			: base(Msg.getMsg(ReportErrorCode.fql.name(), new object[0]), ReportErrorCode.fql.getErrorCodeNumber())
		{
			columns = new ArrayList();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 134, 66, 111, 
			142
		})]
		public virtual void addColumn(string name)
		{
			// The contains check makes repeats harmless: adding "a", "b", "a" keeps [a, b].
			if (!columns.contains(name))
			{
				columns.add(name);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		[LineNumberTable(42)]
		public virtual List getColumns()
		{
			// Returns a read-only view rather than a copy, so later addColumn calls show through
			// it.
			return Collections.unmodifiableList(columns);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 130, 162, 108, 
			113, 115, 101, 141, 
			233, 59, 231, 71
		})]
		public override string toString()
		{
			// Names are joined by ", ", so [a, b] yields the prefix followed by "a, b".
			StringBuilder stringBuilder = new StringBuilder("Following field not exist on source, remove these from report: ");
			int num = 0;
			while (num < columns.size())
			{
				string text = (string)columns.get(num);
				if (num > 0)
				{
					stringBuilder.append(", ");
				}
				stringBuilder.append(text);
				num++;
			}
			return stringBuilder.toString();
		}

		[HideFromJava]
		protected MissedColumnException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
