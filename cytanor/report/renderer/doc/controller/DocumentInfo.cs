/*
 * Adapts a report renderer job to IDocumentProperties, so a format writer can read title, author,
 * dates, locale, currency, certificate, enabled formats and permission flags. Each getter
 * delegates at call time to the job, to its summary info or to its report properties. getCreator
 * reads a static value from Engine instead. Only the job reference and the format string given to
 * the constructor are held.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.@report;
using cytanor.@report.certificate;
using cytanor.report.renderer.doc;
using IKVM.Attributes;
using java.util;
namespace cytanor.report.renderer.doc.controller
{
    /// <summary>
    /// A read-only view of document properties. Every getter reads the renderer live, so its values
    /// follow later changes to the job.
    /// </summary>
    [SourceFile("SourceFile")]
    public class DocumentInfo : java.lang.Object, cytanor.report.renderer.doc.IDocumentProperties
    {
        /// <summary>
        /// Every getter except getCreator reads from this job, and it is assigned once in the
        /// constructor. GetCertificate touches it only when a certificate factory exists.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [Signature("Lcom/solrivik/report/ReportRendererBase<*>;")]
        private cytanor.report.ReportRendererBase job;
    
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string format;
    
        [LineNumberTable(new byte[]
            {159, 134, 66, 105, 104, 104})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Lcom/solrivik/report/ReportRendererBase<*>;Ljava/lang/String;)V")]
        public DocumentInfo(cytanor.report.ReportRendererBase a, string str)
        {
            job = a;
            format = str;
        }
    
        [LineNumberTable(42)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual byte[] getThumbnailData()
        {
            // Every summary-info getter calls getSummaryInfo anew, so it reads whatever summary
            // the job holds at that moment.
            return job.getSummaryInfo().getThumbnailData();
        }
    
        [LineNumberTable(50)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getTitle()
        {
            return job.getSummaryInfo().getReportTitle();
        }
    
        [LineNumberTable(58)]
        public virtual Locale GetLocale()
        {
            // Reads the job's currentLocale field directly instead of going through a getter.
            return job.currentLocale;
        }
    
        [LineNumberTable(66)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Currency GetCurrency()
        {
            return job.GetCurrency();
        }
    
        [LineNumberTable(74)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getAuthor()
        {
            return job.getSummaryInfo().getAuthor();
        }
    
        [LineNumberTable(82)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getComments()
        {
            return job.getSummaryInfo().getComments();
        }
    
        [LineNumberTable(90)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Date GetCreationDate()
        {
            // The creation date comes from the summary info, while the modification date below
            // comes from the job's report date.
            return job.getSummaryInfo().getCreated();
        }
    
        [LineNumberTable(98)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Date GetModificationDate()
        {
            return job.GetReportDate();
        }
    
        [LineNumberTable(106)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string GetKeywords()
        {
            return job.getSummaryInfo().getKeywords();
        }
    
        [LineNumberTable(114)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getSubject()
        {
            return job.getSummaryInfo().getSubject();
        }
    
        [LineNumberTable(122)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getTemplate()
        {
            return job.getSummaryInfo().getTemplate();
        }
    
        [LineNumberTable(new byte[]
            {159, 108, 130, 103, 100, 131})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CertificateInfo GetCertificate()
        {
            CertificateInfoFactory certInfoFac = cytanor.report.RenderDataCache.getCertificateFactory();
            // Returns null when no certificate factory is registered, so callers must handle a
            // missing certificate.
            if (certInfoFac == null)
            {
                return null;
            }
            else
            {
                // The factory receives the job's engine, so the certificate returned depends on
                // that engine and not on this object.
                return certInfoFac.getCertificateInfo(job.getEngine());
            }
        }
    
        [LineNumberTable(150)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isClipboardEnabled()
        {
            return job.getReportProperties().isClipboardEnabled();
        }
    
        /// <summary>
        /// Shows the group tree only when it is enabled and the report is not a multi-column label
        /// layout, and only when there are enough groups.
        /// </summary>
        [LineNumberTable(new byte[]
            {
                159, 103, 130, 109, 121, 163, 109, 118, 164, 152
            })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isGroupTreeVisible()
        {
            ReportProperties props = job.getReportProperties();
            // && binds tighter than ||, so a label width of 0 never hides the tree, whatever the
            // multi-column flag. For example, a label width of 2 with multiple columns returns
            // false.
            if (!props.isGroupTreeVisible() || props.getLabelWidth() != 0 && props.isFormatWithMultipleColumns())
            {
                return false;
            }
            else
            {
                bool isOnDemand = cytanor.report.ReportHelpers.IsOnDemand(job);
                // Subreports that are not on-demand never show the tree. On-demand reports need at
                // least 3 groups, and the main report needs at least 4.
                if (!job.IsMainReport() || isOnDemand)
                {
                    // For example, an on-demand report with 3 groups returns true, and one with 2
                    // groups returns false.
                    return isOnDemand && job.GetGroups().Length > 2;
                }
                else
                {
                    // A main report that is not on-demand returns true with 4 groups and false
                    // with 3.
                    return job.GetGroups().Length > 3;
                }
            }
        }
    
        [LineNumberTable(179)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isPrintingEnabled()
        {
            return job.getReportProperties().isPrintingEnabled();
        }
    
        [LineNumberTable(187)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Date GetSaveDate()
        {
            // Returns the same report date as GetModificationDate.
            return job.GetReportDate();
        }
    
        [LineNumberTable(195)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getCreator()
        {
            // Reads a static on Engine, not the job, so every DocumentInfo returns the same
            // creator.
            return Engine.getCreator();
        }
    
        [LineNumberTable(new byte[]
            {159, 92, 162, 109, 105, 144})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string[] getEnabledFormats()
        {
            ReportProperties props = job.getReportProperties();
            // When export is disabled, the list holds one marker entry instead of being empty, so
            // callers must compare against that marker.
            if (!props.isExportEnabled())
            {
                return new string[]{"export-not-enabled"};
            }
            return props.getEnabledFormats();
        }
    
        [LineNumberTable(213)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.net.URL GetHomeUrl()
        {
            // The home URL is the job's report URL.
            return job.GetReportUrl();
        }
    
        [LineNumberTable(219)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isFormPrint()
        {
            return job.getReportProperties().isFormPrint();
        }
    }
}
