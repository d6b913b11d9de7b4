/*
 * Opens a band at a fixed vertical position and sets the painter's tab stops for it. CalcHeight
 * takes this band and the items that follow it in the shared group list, up to the next EndBand,
 * runs them through LayoutDriver, and caches the resulting array. Execute computes that array on
 * first use, and reset discards it so that the next Execute computes it again.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.@report;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.doc.layout.operations;
using IKVM.Attributes;
using java.util;
namespace cytanor.report.renderer.doc.controller
{
    [Serializable]
    [SourceFile("SourceFile")]
    public class StartBand : cytanor.report.renderer.doc.controller.RenderCommand
    {
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int bandY;
    
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [Signature("Ljava/util/List<Lcom/solrivik/report/renderer/doc/controller/IRenderedPageInfo;>;")]
        private java.util.List groupList;
    
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nullable;"})]
        private LayoutMode layoutMode;
    
        /// <summary>
        /// Array returned by ComputeLayout; its sum is the value CalcHeight returns. It is null
        /// until first computed and again after reset.
        /// </summary>
        private int[] edge;
    
        [LineNumberTable(59)]
        public virtual int GetTop()
        {
            return bandY;
        }
    
        [LineNumberTable(new byte[] {159, 118, 162, 104})]
        internal virtual void reset()
        {
            edge = null;
        }
    
        [LineNumberTable(new byte[]
            {159, 125, 98, 110, 135, 119, 105, 105, 131, 163, 
                109, 142, 100, 126, 40, 201, 104, 191, 2})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int CalcHeight()
        {
            // If this band appears more than once in the list, collection starts from its last
            // occurrence.
            int num1 = groupList.lastIndexOf(this);
            ArrayList arrayList = new ArrayList();
            IRenderedPageInfo obj;
            // Collects this band and each item after it, stopping after the first EndBand and
            // including it. The loop has no other exit, so an EndBand must follow.
            while (true)
            {
                obj = (IRenderedPageInfo) groupList.get(num1);
                num1++;
                arrayList.add(obj);
                if (obj is EndBand)
                    break;
            }
            edge = new LayoutDriver(layoutMode).ComputeLayout(arrayList);
            int num2 = 0;
            int[] array = edge;
            int num4 = array.Length;
            int num5 = 0;
            while (num5 < num4)
            {
                int num6 = array[num5];
                // Adds up the layout values; for example, {100, 200, 50} gives 350.
                num2 += num6;
                num5++;
            }
            if (cytanor.report.BaseUtils.isDebug())
                cytanor.report.BaseUtils.debug(new java.lang.StringBuilder().append("StartBand.calcHeight():").append(num2).toString());
            return num2;
        }
    
        [LineNumberTable(new byte[] {159, 133, 98, 105, 104, 104, 104})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(ILjava/util/List<Lcom/solrivik/report/renderer/doc/controller/IRenderedPageInfo;>;Lcom/solrivik/report/renderer/doc/LayoutMode;)V")]
        public StartBand(int bandY, java.util.List groupList, [DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nullable;"})] LayoutMode layoutMode)
        {
            this.bandY = bandY;
            this.groupList = groupList;
            this.layoutMode = layoutMode;
        }
    
        [Throws(new string[] {"cytanor.report.ReportException"})]
        [LineNumberTable(new byte[] {159, 130, 66, 105, 136, 117})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void Execute(IDocumentPainter painter)
        {
            if (edge == null)
                CalcHeight();
            painter.SetTabStops(bandY, edge);
        }
    
        [LineNumberTable(107)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
        {
            // Prints [] for the layout part when it has not yet been computed.
            return new java.lang.StringBuilder().append("StartBand[y:").append(bandY).append("-").append(edge == null ? "[]" : Arrays.toString(edge)).append("]").toString();
        }
    
        [HideFromJava]
        protected StartBand(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
