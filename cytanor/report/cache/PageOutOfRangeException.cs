using System.Runtime.Serialization;

namespace cytanor.report.cache
{
    /// <summary>
    /// A page (or other chunk) was asked for that the finished or stopped render does not have.
    /// </summary>
    public class PageOutOfRangeException : ReportException
    {
        public PageOutOfRangeException(int page, int pageCount, string stopCause)
            : base(new java.lang.StringBuilder().append("Page ").append(page).append(" is out of range, the report has ").append(pageCount).append(" pages").append(stopCause != null ? ". Rendering stopped: " + stopCause : "").toString(), 0)
        {
        }

        protected PageOutOfRangeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
