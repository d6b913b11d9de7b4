// Stand-in for java.awt.font.FontRenderContext.
namespace java.awt.font
{
    public partial class FontRenderContext : java.lang.Object
    {
        private readonly geom.AffineTransform tx;
        private readonly bool aa, fm;
        public FontRenderContext() : this(null, false, false) { }
        public FontRenderContext(geom.AffineTransform tx, bool isAntiAliased, bool usesFractionalMetrics)
        {
            this.tx = tx == null || tx.isIdentity() ? null : new geom.AffineTransform(tx); aa = isAntiAliased; fm = usesFractionalMetrics;
        }
        /// <summary>
        /// Only the ON values count as set here; the real constructor rejects null or invalid hints
        /// and treats the LCD text hints as antialiased.
        /// </summary>
        public FontRenderContext(geom.AffineTransform tx, object aaHint, object fmHint)
            : this(tx, aaHint == RenderingHints.VALUE_TEXT_ANTIALIAS_ON, fmHint == RenderingHints.VALUE_FRACTIONALMETRICS_ON) { }
        public virtual bool isTransformed() => tx != null;
        public virtual int getTransformType() => tx == null ? geom.AffineTransform.TYPE_IDENTITY : tx.getType();
        public virtual geom.AffineTransform getTransform() => tx == null ? new geom.AffineTransform() : new geom.AffineTransform(tx);
        public virtual bool isAntiAliased() => aa;
        public virtual bool usesFractionalMetrics() => fm;
        public virtual object getAntiAliasingHint() => aa ? RenderingHints.VALUE_TEXT_ANTIALIAS_ON : RenderingHints.VALUE_TEXT_ANTIALIAS_OFF;
        public virtual object getFractionalMetricsHint() => fm ? RenderingHints.VALUE_FRACTIONALMETRICS_ON : RenderingHints.VALUE_FRACTIONALMETRICS_OFF;
        public override bool equals(object obj) => obj is FontRenderContext o && o.aa == aa && o.fm == fm && java.lang.Object.instancehelper_equals(getTransform(), o.getTransform());
        public override int hashCode() => getTransform().hashCode() ^ (aa ? 1 : 0) ^ (fm ? 2 : 0);
    }
}
