/*
 * Extends the discrete number axis with three display flags and an ordered list of axis markers,
 * and serializes both to and from chart XML on top of what the base class handles. BuildProperties
 * appends one value element for each flag that is set, and SaveAdditionalProperties writes the
 * markers inside a Markers element. readProperties reads the same element names back. An internal
 * update-pending flag is only stored and returned here.
 */
using System;

namespace cytanor.report.chart.axis
{

	[Serializable]
	public class ContinuousNumberAxis : DiscreteNumberAxis, ChartAxis, IAxisMarkers
	{
		private bool logarithmicScale;

		private bool automaticScale;

		private bool rotateLabels;

		private java.util.ArrayList markers;

		private bool updatePending;

		public ContinuousNumberAxis()
		{
			this.logarithmicScale = false;
			this.automaticScale = false;
			this.rotateLabels = false;
			this.markers = new java.util.ArrayList();
			this.updatePending = false;
		}

		/// <summary>
		/// Null markers are refused so that saving can call saveProperties on every entry.
		/// Duplicates are allowed and kept in insertion order.
		/// </summary>
		public virtual void addMarker(AbstractMarker marker)
		{
			if (marker == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("marker");
			}
			this.markers.add(marker);
		}

		protected internal override java.lang.StringBuilder BuildProperties(int depth)
		{
			java.lang.StringBuilder stringBuilder = base.BuildProperties(depth);
			// Flags that are false are left out, so a saved axis with all three flags off adds
			// nothing beyond the base properties.
			if (this.isAutomaticScale())
			{
				ChartXmlWriter.WriteValueElement(stringBuilder, depth, "AutomaticScale", java.lang.String.valueOf(this.isAutomaticScale()));
			}
			if (this.rotateLabels)
			{
				ChartXmlWriter.WriteValueElement(stringBuilder, depth, "LabelVertical", java.lang.String.valueOf(this.isRotateLabels()));
			}
			if (this.isLogarithmicScale())
			{
				ChartXmlWriter.WriteValueElement(stringBuilder, depth, "LogarithmicScale", java.lang.String.valueOf(this.isLogarithmicScale()));
			}
			return stringBuilder;
		}

		/// <summary>
		/// The index is zero-based; an index outside 0 to getMarkersCount() - 1 makes the list
		/// throw IndexOutOfBoundsException.
		/// </summary>
		public virtual AbstractMarker getMarker(int index)
		{
			return (AbstractMarker)this.markers.get(index);
		}

		public virtual int getMarkersCount()
		{
			return this.markers.size();
		}

		public virtual bool isAutomaticScale()
		{
			return this.automaticScale;
		}

		public virtual bool isLogarithmicScale()
		{
			return this.logarithmicScale;
		}

		public virtual bool isRotateLabels()
		{
			return this.rotateLabels;
		}

		protected internal override void SaveAdditionalProperties(java.io.PrintWriter printWriter, int depth)
		{
			base.SaveAdditionalProperties(printWriter, depth);
			string indentation = BaseUtils.getIndent(depth);
			depth = depth + 1;
			// With no markers the Markers element is omitted entirely. Otherwise each marker
			// writes its own tag one level deeper, in list order.
			if (this.getMarkersCount() > 0)
			{
				java.lang.StringBuilder str = new java.lang.StringBuilder(java.lang.String.instancehelper_length("count") + 4);
				ChartXmlWriter.WriteTagToWriter(printWriter, indentation, "Markers", str, false);
				for (int i = 0; i < this.getMarkersCount(); i++)
				{
					this.getMarker(i).saveProperties(printWriter, depth);
				}
				ChartXmlWriter.WriteTagToWriter(printWriter, indentation, "Markers", null, true);
			}
		}

		public override void readProperties(org.w3c.dom.Element element, Chart2 chart)
		{
			// The base class reads its own children first. This loop then scans the same children
			// for the elements written by BuildProperties and SaveAdditionalProperties.
			base.readProperties(element, chart);
			org.w3c.dom.NodeList childNodes = element.getChildNodes();
			for (int i = 0; i < childNodes.getLength(); i++)
			{
				if (childNodes.item(i) is org.w3c.dom.Element)
				{
					org.w3c.dom.Element child = (org.w3c.dom.Element)childNodes.item(i);
					if (java.lang.String.instancehelper_equals(child.getNodeName(), "AutomaticScale"))
					{
						string value = child.getAttribute("value");
						if (java.lang.String.instancehelper_length(value) > 0)
						{
							// Boolean.valueOf yields true only for the text true in any letter
							// case, so any other non-empty value sets the flag to false.
							this.setAutomaticScale(java.lang.Boolean.valueOf(value).booleanValue());
						}
					}
					else if (java.lang.String.instancehelper_equals(child.getNodeName(), "LabelVertical"))
					{
						string value = child.getAttribute("value");
						if (java.lang.String.instancehelper_length(value) > 0)
						{
							this.setRotateLabels(java.lang.Boolean.valueOf(value).booleanValue());
						}
					}
					else if (java.lang.String.instancehelper_equals(child.getNodeName(), "LogarithmicScale"))
					{
						string value = child.getAttribute("value");
						if (java.lang.String.instancehelper_length(value) > 0)
						{
							this.setLogarithmicScale(java.lang.Boolean.valueOf(value).booleanValue());
						}
					}
					else if (java.lang.String.instancehelper_equals(child.getNodeName(), "Markers"))
					{
						// The markers read from XML replace the whole current list instead of
						// being added to it.
						this.markers = ChartXmlWriter.ReadMarkers(child, chart);
					}
				}
			}
		}

		public virtual void removeMarker(int index)
		{
			// Shifts later markers down by one index; an out-of-range index throws from the list.
			this.markers.remove(index);
		}

		public virtual void setAutomaticScale(bool isAutomaticScale)
		{
			this.automaticScale = isAutomaticScale;
		}

		internal virtual void SetUpdatePending(bool pending)
		{
			this.updatePending = pending;
		}

		public virtual void setLogarithmicScale(bool isLogarithmicScale)
		{
			this.logarithmicScale = isLogarithmicScale;
		}

		public virtual void setRotateLabels(bool rotate)
		{
			this.rotateLabels = rotate;
		}

		internal virtual bool IsUpdatePending()
		{
			return this.updatePending;
		}
	}
}
