/*
 * Describes a date interval that is either automatic or bounded by two dates, keeping the lower
 * bound not after the upper one whenever both are set. Dates are cloned on the way in and out, so
 * callers never hold the stored instances. The range is saved to and read from a RangeDate XML
 * element as millisecond times.
 */
using System;

namespace cytanor.report.chart.axis
{
	[Serializable]
	public class DateRange : java.lang.Object, java.io.Serializable.__Interface
	{
		private java.util.Date lowerBound;

		private java.util.Date upperBound;

		private bool autoRange;

		/// <summary>
		/// Bounds stay null here, so HasBothBounds is false until both setters are used.
		/// </summary>
		public DateRange()
		{
			this.autoRange = true;
		}

		public DateRange(java.util.Date lower, java.util.Date upper)
		{
			if (lower == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("lower");
			}
			if (upper == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("upper");
			}
			// Equal dates are allowed because after is a strict comparison.
			if (lower.after(upper))
			{
				string str = "Parameter 'upper' before 'lower'.";
				throw new java.lang.IllegalArgumentException(str);
			}
			this.autoRange = false;
			this.lowerBound = (java.util.Date)lower.clone();
			this.upperBound = (java.util.Date)upper.clone();
		}

		public virtual java.util.Date getLowerBound()
		{
			if (this.lowerBound != null)
			{
				return (java.util.Date)this.lowerBound.clone();
			}
			return null;
		}

		public virtual java.util.Date getUpperBound()
		{
			if (this.upperBound != null)
			{
				return (java.util.Date)this.upperBound.clone();
			}
			return null;
		}

		public virtual bool isAutoRange()
		{
			return this.autoRange;
		}

		internal virtual bool HasBothBounds()
		{
			return (this.getUpperBound() == null || this.getLowerBound() == null ? false : true);
		}

		internal virtual void saveProperties(java.lang.StringBuilder builder, int depth)
		{
			// Nothing is written for an automatic range or one missing a bound, so the two null
			// checks below always pass when reached.
			if (!this.isAutoRange() && this.HasBothBounds())
			{
				builder.append(BaseUtils.getIndent(depth));
				builder.append("<");
				builder.append("RangeDate");
				builder.append(' ');
				if (this.lowerBound != null)
				{
					ChartXmlWriter.AppendAttribute(builder, "lowerBound", java.lang.Long.toString(this.lowerBound.getTime()));
				}
				if (this.upperBound != null)
				{
					ChartXmlWriter.AppendAttribute(builder, "upperBound", java.lang.Long.toString(this.upperBound.getTime()));
				}
				builder.append("/");
				builder.append(">\n");
			}
		}

		internal virtual void readProperties(org.w3c.dom.Element element)
		{
			// Reading a RangeDate element always marks the range as fixed, even if neither
			// attribute is present.
			this.setAutoRange(false);
			string lower = element.getAttribute("lowerBound");
			if (java.lang.String.instancehelper_length(lower) > 0)
			{
				// Values are milliseconds since the epoch, as written by saveProperties.
				// Non-numeric text makes Long.valueOf throw NumberFormatException.
				long time = java.lang.Long.valueOf(lower).longValue();
				// The lower bound is set first and checked against the upper bound already held.
				// Reading into a range whose stored upper bound precedes the new lower bound
				// therefore throws.
				this.setLowerBound(new java.util.Date(time));
			}
			string upper = element.getAttribute("upperBound");
			if (java.lang.String.instancehelper_length(upper) > 0)
			{
				long time = java.lang.Long.valueOf(upper).longValue();
				this.setUpperBound(new java.util.Date(time));
			}
		}

		public virtual void setAutoRange(bool autoRange)
		{
			this.autoRange = autoRange;
		}

		public virtual void setLowerBound(java.util.Date lower)
		{
			// A null bound skips the order check and clears the field. Equal dates pass because
			// before is strict.
			if (lower != null && this.upperBound != null && this.upperBound.before(lower))
			{
				string str = "Parameter 'lower' greater than upper bound.";
				throw new java.lang.IllegalArgumentException(str);
			}
			if (lower == null)
			{
				this.lowerBound = null;
			}
			else
			{
				this.lowerBound = (java.util.Date)lower.clone();
			}
		}

		public virtual void setUpperBound(java.util.Date upper)
		{
			if (upper != null && this.lowerBound != null && this.lowerBound.after(upper))
			{
				string str = "Parameter 'upper' less than 'lower'.";
				throw new java.lang.IllegalArgumentException(str);
			}
			if (upper == null)
			{
				this.upperBound = null;
			}
			else
			{
				this.upperBound = (java.util.Date)upper.clone();
			}
		}
	}
}
