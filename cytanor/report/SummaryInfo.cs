/*
 * Holds a report's descriptive metadata (title, author, keywords, subject, template, comments,
 * created and last-saved dates) and a thumbnail, and serializes through the Java-serialization
 * bridge. The thumbnail is kept in two forms: a decoded image and its PNG bytes. Each setter
 * clears the other form, and each getter lazily rebuilds its own form from the other, so either
 * side can be filled first. Only the byte form is serialized, so after deserialization
 * getThumbnail decodes the bytes on first use.
 */
using System;
using System.Runtime.Serialization;
using ikvm.@internal;
using IKVM.Attributes;
using java.awt;
using java.awt.image;
using java.io;
using java.util;
using javax.imageio;

namespace cytanor.report
{
	[Implements(new string[]
	{
		"java.io.Serializable"
	})]
	[SourceFile("SourceFile")]
	[System.Serializable]
	public class SummaryInfo : java.lang.Object, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable
	{
		private string reportTitle;

		private string author;

		private string keywords;

		private string subject;

		private string template;

		private string comments;

		private Date lastSaved;

		private Date created;

		// Left out of serialization; getThumbnail rebuilds it from thumbnailData when needed.
		[NonSerialized]
		private BufferedImage thumbnail;

		// PNG encoding of thumbnail, and the only thumbnail form that survives serialization.
		private byte[] thumbnailData;

		public virtual string getReportTitle()
		{
			return this.reportTitle;
		}

		public virtual void setReportTitle(string title)
		{
			this.reportTitle = title;
		}

		public virtual void setAuthor(string author)
		{
			this.author = author;
		}

		public virtual byte[] getThumbnailData()
		{
			// Encodes the image to PNG only when no bytes are cached yet. If encoding fails, the
			// trace is printed and null is returned, and the next call tries again.
			bool flag = this.thumbnailData == null && this.thumbnail != null;
			if (flag)
			{
				try
				{
					ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
					ImageIO.write(this.thumbnail, "png", byteArrayOutputStream);
					this.thumbnailData = byteArrayOutputStream.toByteArray();
				}
				catch (IOException ex)
				{
					BaseUtils.printStackTrace(ex);
				}
			}
			return this.thumbnailData;
		}

		public virtual void setLastSaved(Date lastSave)
		{
			this.lastSaved = lastSave;
		}

		public virtual Date getLastSaved()
		{
			return this.lastSaved;
		}

		public virtual void setCreated(Date createTime)
		{
			this.created = createTime;
		}

		public virtual Date getCreated()
		{
			return this.created;
		}

		public virtual void setTemplate(string template)
		{
			this.template = template;
		}

		public virtual string getTemplate()
		{
			return this.template;
		}

		public virtual void setKeywords(string keywords)
		{
			this.keywords = keywords;
		}

		public virtual void setSubject(string subject)
		{
			this.subject = subject;
		}

		public virtual void setThumbnailData(byte[] data)
		{
			// Replacing the bytes drops the decoded image, so getThumbnail decodes the new data
			// instead of returning the old image.
			this.thumbnail = null;
			this.thumbnailData = data;
		}

		public virtual void setThumbnail(Image img)
		{
			this.thumbnailData = null;
			bool flag = img == null;
			if (flag)
			{
				this.thumbnail = null;
			}
			else
			{
				// Scales so the longer side becomes 96 pixels and the other side keeps the aspect
				// ratio; a square image takes the else branch. Example: 400x200 gives a scale of
				// 400/96≈4.17, width 96 and height (int)(200/4.17)=48.
				int num = img.getWidth(null);
				int num2 = img.getHeight(null);
				int num4;
				int width;
				if (num > num2)
				{
					double num3 = num / 96.0;
					width = 96;
					num4 = (int)(num2 / num3);
				}
				else
				{
					double num5 = num2 / 96.0;
					num4 = 96;
					width = (int)(num / num5);
				}
				img = img.getScaledInstance(width, num4, 4);
				BufferedImage bufferedImage = new BufferedImage(width, num4, 6);
				Graphics graphics = bufferedImage.getGraphics();
				// The scaled image is painted over a white background into a fresh buffer.
				graphics.drawImage(img, 0, 0, Color.WHITE, null);
				graphics.dispose();
				this.thumbnail = bufferedImage;
				// Encodes the PNG bytes at once, so the serializable form is filled as soon as a
				// thumbnail is set.
				this.getThumbnailData();
			}
		}

		public virtual Image getThumbnail()
		{
			bool flag = this.thumbnail == null && this.thumbnailData != null;
			if (flag)
			{
				try
				{
					ByteArrayInputStream byteArrayInputStream = new ByteArrayInputStream(this.thumbnailData);
					this.thumbnail = ImageIO.read(byteArrayInputStream);
				}
				catch (IOException ex)
				{
					BaseUtils.printStackTrace(ex);
					// Discarding bytes that cannot be decoded makes later calls return null
					// without retrying the decode.
					this.thumbnailData = null;
				}
			}
			return this.thumbnail;
		}

		public virtual void setComments(string comments)
		{
			this.comments = comments;
		}

		public virtual string getAuthor()
		{
			return this.author;
		}

		public virtual string getComments()
		{
			return this.comments;
		}

		public virtual string getKeywords()
		{
			return this.keywords;
		}

		public virtual string getSubject()
		{
			return this.subject;
		}

		[System.Security.SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Serialization.writeObject(this, info);
		}

		// Forwards to the protected virtual method so subclasses can override what gets written.
		void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		internal SummaryInfo()
		{
		}

		protected SummaryInfo(SerializationInfo info, StreamingContext context)
		{
			Serialization.readObject(this, info);
		}
	}
}
