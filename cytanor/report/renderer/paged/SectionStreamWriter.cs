/*
 * Groups three drawing recorders that share one font writer and page origin, and writes them to a
 * stream in a fixed order: primary, then optional, then trailer.
 */
using cytanor.shared.utils;
using java.awt;
using java.lang;

namespace cytanor.report.renderer.paged
{
	public class SectionStreamWriter : Object
	{
		private DrawingRecorder primarySection;

		private DrawingRecorder optionalSection;

		private DrawingRecorder trailerSection;

		private Point offset;

		public SectionStreamWriter(EmbeddedFontWriter fontWriter, Point offset)
		{
			this.offset = offset;
			this.primarySection = new DrawingRecorder(fontWriter, offset);
			this.optionalSection = new DrawingRecorder(fontWriter, offset);
			this.trailerSection = new DrawingRecorder(fontWriter, offset);
		}

		/// <summary>
		/// Primary and optional are reset before flushing but the trailer is not; an empty optional
		/// section is skipped entirely.
		/// </summary>
		public virtual void WriteTo(MemoryStream ms)
		{
			this.primarySection.Reset();
			this.primarySection.FlushTo(ms);
			if (!this.optionalSection.isEmpty())
			{
				this.optionalSection.Reset();
				this.optionalSection.FlushTo(ms);
			}
			this.trailerSection.FlushTo(ms);
		}

		public virtual Point GetOrigin()
		{
			return this.offset;
		}

		public virtual DrawingRecorder GetPrimarySection()
		{
			return this.primarySection;
		}

		public virtual DrawingRecorder GetTrailerSection()
		{
			return this.trailerSection;
		}

		public virtual DrawingRecorder GetOptionalSection()
		{
			return this.optionalSection;
		}
	}
}
