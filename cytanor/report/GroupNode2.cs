/*
 * Holds one node of a report's group tree. It stores the node's display name, its 1-based group
 * level, a kind byte, a position and offset, and a drill-down URL fragment built from the
 * renderer's output name and group offset. Every int marker starts at -1 to mean "not set". The
 * name either comes from a value given to the constructor or is read later from the group's name
 * field by RefreshGroupName, which shares a cached decision on the Group object with other nodes
 * of the same group.
 */
using System;
using System.Text;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using cytanor.lib.util;

namespace cytanor.report
{
    [IKVM.Attributes.SourceFile("SourceFile")]
    public class GroupNode2 : global::java.lang.Object
    {
        /// <summary>
        /// Offset that includes the renderer's drill instance; it stays -1 until SetOffset is
        /// called.
        /// </summary>
        private int offset;

        private ReportRendererBase renderer;

        private string name;

        private int position;

        private int startRow;

        private byte level;

        private byte kind;

        private string urlParams;

        internal int leftmostRow;

        internal int leftmostColumn;

        internal int leftmostRowKey;

        internal int leftmostColumnKey;

        /// <summary>
        /// True once name holds a formatted value. While it is false, RefreshGroupName tries again.
        /// </summary>
        private bool nameResolved;

        [IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			93,
			129,
			68,
			104
		})]
        internal virtual void SetLevel(byte level)
        {
            this.level = level;
        }

        [IKVM.Attributes.LineNumberTable(221)]
        public virtual byte GetLevel()
        {
            return this.level;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			130,
			98,
			233,
			36,
			232,
			72,
			232,
			69,
			104,
			104,
			104,
			232,
			69,
			232,
			72,
			108,
			104,
			108,
			104
		})]
        internal GroupNode2(ReportRendererBase renderer, string name)
        {
            this.startRow = -1;
            this.offset = -1;
            this.leftmostRow = -1;
            this.leftmostColumn = -1;
            this.leftmostRowKey = -1;
            this.leftmostColumnKey = -1;
            this.nameResolved = false;
            this.name = name;
            this.urlParams = "";
            this.renderer = renderer;
        }

        /// <summary>
        /// Builds a node for a given level and group index. When resolveName is false, the name
        /// stays unset until RefreshGroupName fills it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			125,
			65,
			68,
			233,
			17,
			232,
			72,
			232,
			69,
			104,
			104,
			104,
			232,
			69,
			232,
			91,
			104,
			132,
			117,
			119,
			136,
			105,
			114,
			174,
			159,
			77
		})]
        internal GroupNode2(ReportRendererBase renderer, int level, int groupIndex, global::java.lang.StringBuilder path, bool resolveName, object value)
        {
            this.startRow = -1;
            this.offset = -1;
            this.leftmostRow = -1;
            this.leftmostColumn = -1;
            this.leftmostRowKey = -1;
            this.leftmostColumnKey = -1;
            this.nameResolved = false;
            this.renderer = renderer;
            // FormatObject output is used as the name, and a null result becomes an empty string.
            if (resolveName)
            {
                string text = renderer.GetFormulaContext().GetAstFactory().FormatObject(value, true);
                this.name = text != null ? text : "";
                this.nameResolved = true;
            }
            this.SetLevel((byte)(sbyte)level);
            // Level-1 nodes under a drill-down engine get no URL parameters. Every other node gets
            // "&sf=" followed by the URL-encoded path plus output name, then "&group=" with the
            // index shifted by drillGroupOffset (index 2 with offset 10 gives "&group=12").
            if (level == 1 && renderer.getEngine().isDrillDownEngine())
            {
                this.urlParams = "";
            }
            else
            {
                this.urlParams = new global::java.lang.StringBuilder().append("&sf=").append(cytanor.lib.util.EncodingFunctions.encodeUrlParameter(global::java.lang.String.valueOf(new global::java.lang.StringBuilder().append((object)path).append(this.renderer.outputName).toString()))).append("&group=").append(global::java.lang.String.valueOf(groupIndex + this.renderer.drillGroupOffset)).toString();
            }
        }

        /// <summary>
        /// Reads the group name from the current data row when the name is not yet resolved or when
        /// force is true. The group is found at level - 1 because levels start at 1. That lookup
        /// sits outside the try, so a failure there reaches the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			119,
			129,
			67,
			118,
			143,
			163,
			100,
			104,
			137,
			154,
			122,
			143,
			173,
			100,
			122,
			123,
			121,
			252,
			71,
			227,
			60,
			99,
			107,
			104,
			172
		})]
        public virtual void RefreshGroupName(bool force)
        {
            cytanor.report.Group group = this.renderer.getGroup((sbyte)GetLevel() - 1);
            if (!this.nameResolved || force)
            {
                try
                {
                    bool useNameField;
                    if (force)
                    {
                        useNameField = true;
                    }
                    else
                    {
                        // Whether to read the name field is worked out once per Group and kept in
                        // group.cachedFlag for all its nodes. The name field is read only if the
                        // name formula references no SummaryField and either the sort is not 4 or
                        // the custom name field is 0.
                        if (group.cachedFlag == null)
                        {
                            bool noSummary = !ReportRuntimeSupport.ContainsReferencedObject(group.getGroupNameFormula(), ClassLiteral<cytanor.report.SummaryField>.Value, true);
                            bool nameFieldAllowed = group.getSort() != 4 || group.getCustomizeGroupNameField() == 0;
                            useNameField = noSummary & nameFieldAllowed;
                            group.cachedFlag = global::java.lang.Boolean.valueOf(useNameField);
                        }
                        else
                        {
                            useNameField = group.cachedFlag.booleanValue();
                        }
                    }
                    // When the flag is false, the name and nameResolved keep their previous
                    // values.
                    if (useNameField)
                    {
                        object value = this.renderer.GetDataSource().GetFieldValue(true, group.getGroupNameField());
                        string text = this.renderer.GetFormulaContext().GetAstFactory().FormatObject(value, true);
                        this.name = text != null ? text : "";
                        this.nameResolved = true;
                    }
                }
                catch (global::System.Exception ex)
                {
                    BaseUtils.error("problem in retrieving group value for tree node.");
                    BaseUtils.printStackTrace(ex);
                    this.name = "";
                }
            }
        }

        /// <summary>
        /// Stores the value plus the renderer's drill instance, e.g. 4 with drill instance 2 is
        /// stored as 6.
        /// </summary>
        [IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			109,
			66,
			116
		})]
        internal virtual void SetOffset(int value)
        {
            this.offset = value + this.renderer.drillInstance;
        }

        [IKVM.Attributes.LineNumberTable(140)]
        protected internal virtual int GetStartRow()
        {
            return this.startRow;
        }

        [IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			105,
			66,
			104
		})]
        public virtual void SetStartRow(int value)
        {
            this.startRow = value;
        }

        [IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			103,
			66,
			105
		})]
        internal virtual void SetKind(int value)
        {
            this.kind = (byte)(sbyte)value;
        }

        [IKVM.Attributes.LineNumberTable(182)]
        public virtual string getName()
        {
            return this.name;
        }

        [IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			95,
			130,
			104
		})]
        internal virtual void SetPosition(int value)
        {
            this.position = value;
        }

        /// <summary>
        /// Each key is replaced only by a smaller value, and the current position is recorded with
        /// it. Starting from -1, a value of -5 replaces both keys while 3 changes neither.
        /// SetPosition must be called before this so the right position is recorded.
        /// </summary>
        [IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			91,
			130,
			106,
			104,
			141,
			106,
			104,
			141
		})]
        internal virtual void UpdateMinimums(int value)
        {
            if (this.leftmostRowKey > value)
            {
                this.leftmostRowKey = value;
                this.leftmostRow = this.position;
            }
            if (this.leftmostColumnKey > value)
            {
                this.leftmostColumnKey = value;
                this.leftmostColumn = this.position;
            }
        }

        [IKVM.Attributes.LineNumberTable(229)]
        public virtual byte GetKind()
        {
            return this.kind;
        }

        [IKVM.Attributes.LineNumberTable(245)]
        public virtual string GetUrlParams()
        {
            return this.urlParams;
        }

        [IKVM.Attributes.LineNumberTable(254)]
        public virtual int GetOffset()
        {
            return this.offset;
        }
    }
}
