/*
 * Turns a texture paint into a named draw:fill-image element that embeds the paint's image. The
 * constructor encodes the image as PNG through the writer and keeps only the returned reference.
 * The written element, equality and hashing all build on that reference, so two fills are equal
 * exactly when their references match, whatever their names.
 */
using System;
using System.Runtime.CompilerServices;

using java.awt;
using java.awt.geom;
using java.awt.image;
using java.io;
using java.lang;
using java.lang.annotation;
using java.net;
using java.util;
using java.util.concurrent;
using java.util.concurrent.atomic;
using java.util.regex;
using javax.accessibility;
using javax.security.auth;

namespace cytanor.report.renderer.od.Spreadsheet
{
	internal class ImageFill : ElementBase
	{
		internal ImageFill(OdsWriter writer, global::java.awt.TexturePaint tp) :
			base(writer)
		{
			global::java.awt.image.BufferedImage image = tp.getImage();
			// The encoded reference is the fill's only own state, and equals and hashCode compare
			// nothing else.
			imageHref = writer.EncodeImagePng(image);
		}

		internal override void SetNumberedName(int i)
		{
			// For example, i = 4 gives the name "Image_4".
			this.setName(new global::java.lang.StringBuilder().append("Image_").append(i).toString());
		}

		internal override void WriteOpen()
		{
		}

		internal override void WriteAttributes()
		{
			OdsWriter writer = this.GetWriter();
			writer.StartElement("draw:fill-image");
			writer.WriteAttribute("draw:name", this.getName());
			writer.WriteAttribute("xlink:href", imageHref);
			writer.WriteAttribute("xlink:type", "simple");
			writer.WriteAttribute("xlink:show", "embed");
			writer.WriteAttribute("xlink:actuate", "onLoad");
			writer.EndElement();
		}

		public override int hashCode()
		{
			int result = 1;
			// With a null reference the result is 31 * 1 + 0 = 31; otherwise it is 31 plus the
			// string's hash.
			return 31 * result + ((imageHref != null) ? global::java.lang.String.instancehelper_hashCode(imageHref) : 0);
		}

		public override bool equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			if (obj == null)
			{
				return false;
			}
			if (this.GetType() != obj.GetType())
			{
				return false;
			}
			ImageFill other = (ImageFill)obj;
			// Two null references count as equal, while a null and a non-null one do not.
			if (imageHref == null)
			{
				if (other.imageHref != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(imageHref, other.imageHref))
			{
				return false;
			}
			return true;
		}

		private string imageHref;
	}
}
