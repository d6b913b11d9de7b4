/*
 * Records a list position with Mark and later drops every element added after it with TrimToMark.
 */
using System;
using System.Runtime.Serialization;
using cytanor.report.renderer.@base;
using java.util;

namespace cytanor.report.renderer.doc.controller
{
	[Serializable]
	internal sealed class ListCheckpoint : LineRenderState
	{
		private int markIndex;

		internal int pendingCount;

		internal StartSection lastStart;

		internal ListCheckpoint()
		{
		}

		public void Mark(List list)
		{
			markIndex = list.size() - 1;
		}

		/// <summary>
		/// If markIndex is 4 from a five-element list, trimming an eight-element list removes
		/// indexes 7, 6 and 5.
		/// </summary>
		public void TrimToMark(List list)
		{
			int i = list.size() - 1;
			while (i > markIndex)
			{
				list.remove(i);
				i += -1;
			}
		}

		private ListCheckpoint(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
