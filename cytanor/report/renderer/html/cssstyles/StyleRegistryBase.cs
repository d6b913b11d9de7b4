/*
 * Gives every style registry a running offset that is added to its entry count when numbering
 * names, and requires subclasses to supply Reset.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.html;
using java.lang;

namespace cytanor.report.renderer.html.cssstyles
{
    [SourceFile("SourceFile")]
    public abstract class StyleRegistryBase : global::java.lang.Object
    {
        /// <summary>
        /// Starts at 0 and only grows through AddOffset, so names stay unique across resets of one
        /// registry.
        /// </summary>
        private int offset;

		[LineNumberTable(9)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StyleRegistryBase()
        {
			return;
        }

		[LineNumberTable(19)]
		internal int GetOffset()
        {
			return this.offset;
        }

		[LineNumberTable(new byte[]
		{
			159,
			136,
			162,
			111
		})]
		internal void AddOffset(int num)
        {
			// Each subclass Reset passes the count of entries being discarded, so resets that drop
			// 3 and then 2 entries leave the offset at 5.
			this.offset += num;
        }

		public abstract void Reset();
	}
}
