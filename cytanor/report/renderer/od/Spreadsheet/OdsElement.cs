/*
 * Base for ODS output objects that holds the shared OdsWriter. WriteElement always runs WriteOpen
 * before WriteAttributes. Each call goes through a wrapper that rethrows any XMLStreamException as
 * a report exception, so subclasses can write to the XML stream without handling it.
 */
using System.Runtime.CompilerServices;
using javax.xml.stream;
using cytanor.report;

namespace cytanor.report.renderer.od.Spreadsheet
{
	internal abstract class OdsElement : global::java.lang.Object
	{
		private OdsWriter writer;

		internal abstract void WriteOpen();

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void InvokeWriteOpen()
		{
			try
			{
				WriteOpen();
			}
			catch (XMLStreamException exception)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(exception);
			}
		}

		internal abstract void WriteAttributes();

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void InvokeWriteAttributes()
		{
			try
			{
				WriteAttributes();
			}
			catch (XMLStreamException exception)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(exception);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void WriteElement()
		{
			// WriteOpen must come first, because whatever it writes precedes the attributes.
			InvokeWriteOpen();
			InvokeWriteAttributes();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal OdsElement(OdsWriter writer)
			: base()
		{
			this.writer = writer;
		}

		internal virtual OdsWriter GetWriter()
		{
			return writer;
		}
	}
}
