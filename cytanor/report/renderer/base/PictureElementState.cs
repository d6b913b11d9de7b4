/*
 * Holds per-render state for a picture element: a picture decoder, and whether the picture has a
 * non-empty image location. ResolveDecoder finds a decoder but does not store it, so the two
 * rendering factors only use a decoder handed to SetDecoder.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO.Compression;
using System.Net.Security;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Timers;
using System.Xml.Serialization;
using global::cytanor.report.encode;

namespace cytanor.report.renderer.@base
{
	public class PictureElementState : ElementRenderer
	{
		private IPictureData decoder;

		private bool hasEncodedData;

		public PictureElementState(SectionRenderer session, AbstractPictureElement e)
			: base(session, e)
		{
		}

		public virtual void SetDecoder(IPictureData pictureData)
		{
			decoder = pictureData;
		}

		public virtual double getHeightRenderingFactor()
		{
			// The scale stays 1 unless a decoder is set and the element's holder reports standard
			// paper. For example, a height scaling factor of 2 with a Y resolution scale of 0.5
			// gives 1.0.
			float scale = 1f;
			if (decoder != null && ReportRuntimeSupport.GetElementHolder(GetElement()).HasStandardPaper())
			{
				scale = (float)decoder.getResolutionScaleY();
			}
			return ((AbstractPictureElement)GetElement()).getHeightScalingFactor() * (double)scale;
		}

		public virtual double getWidthRenderingFactor()
		{
			float scale = 1f;
			if (decoder != null && ReportRuntimeSupport.GetElementHolder(GetElement()).HasStandardPaper())
			{
				scale = (float)decoder.getResolutionScaleX();
			}
			return ((AbstractPictureElement)GetElement()).getWidthScalingFactor() * (double)scale;
		}

		public virtual IPictureData ResolveDecoder()
		{
			AbstractPictureElement element = (AbstractPictureElement)GetElement();
			// Non-Picture elements get null, and hasEncodedData keeps its earlier value.
			if (!(element is Picture))
			{
				return null;
			}
			Picture picture = (Picture)element;
			string html = PictureImageHelper.GetImageLocation(picture);
			hasEncodedData = html != null && !global::java.lang.String.instancehelper_isEmpty(html);
			// The bytes read from the location are tried first. The method falls back to the
			// picture's own decoder when reading returns null or no decoder accepts the whole
			// array.
			if (hasEncodedData)
			{
				byte[] array = PictureImageHelper.ReadImageBytes(html);
				if (array == null)
				{
					return PictureImageHelper.GetPictureDecoder(picture);
				}
				IPictureData data = DecoderFactory.getDecoder(array, 0, array.Length);
				if (data != null)
				{
					return data;
				}
			}
			return PictureImageHelper.GetPictureDecoder(picture);
		}

		public virtual bool HasEncodedData()
		{
			return hasEncodedData;
		}

		public virtual IPictureData GetDecoder()
		{
			return decoder;
		}
	}
}
