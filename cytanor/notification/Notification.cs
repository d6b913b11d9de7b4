/*
 * Holds one notification's data: title, message, an identifier, a creation time, a grouping key, a
 * target URL and four flags. The public constructor fills in a new GUID and the current time. The
 * private no-argument constructor sets only the defaults the two constructors share. All other
 * members read or write one field directly, except setGroupingKey, which replaces an empty key
 * with "system".
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.annotations;
using cytanor.id;
using cytanor.lib.util;
using ikvm.@internal;
using IKVM.Attributes;
using java.lang;

namespace cytanor.notification
{
	[JsonData]
	[SourceFile("Notification.java")]
	public class Notification : java.lang.Object
	{
		private string title;

		private string message;

		private GUID id;

		/// <summary>
		/// Milliseconds from System.currentTimeMillis when the public constructor sets it;
		/// setCreated can overwrite it with any value.
		/// </summary>
		private long created;

		/// <summary>
		/// Both constructors start this at "system", and setGroupingKey stores "system" instead of
		/// any value StringFunctions.isEmpty reports as empty.
		/// </summary>
		private string groupingKey;

		private string targetUrl;

		private bool permanent;

		private bool critical;

		/// <summary>
		/// New notifications start unread; only setUnread changes this.
		/// </summary>
		private bool unread;

		private bool fromGenerator;

		[LineNumberTable(new byte[]
		{
			159, 133, 162, 233, 45, 204, 104, 232, 79, 104,
			104, 108, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Notification(string title, string message)
		{
			// These three defaults repeat those in the private constructor, so a change to one set
			// must be made in the other too.
			this.groupingKey = "system";
			this.unread = true;
			this.fromGenerator = false;
			this.title = title;
			this.message = message;
			// Each notification built this way gets a newly generated GUID; setId can replace it
			// afterwards.
			this.id = GUID.generateNew();
			this.created = java.lang.System.currentTimeMillis();
		}

		[LineNumberTable(new byte[]
		{
			159, 103, 129, 67, 104
		})]
		public virtual void setCritical(bool critical)
		{
			int num = (critical ? 1 : 0);
			this.critical = (num != 0);
		}

		[LineNumberTable(new byte[]
		{
			159, 93, 162, 104
		})]
		public virtual void setTargetUrl(string targetUrl)
		{
			this.targetUrl = targetUrl;
		}

		[LineNumberTable(new byte[]
		{
			159, 135, 162, 233, 53, 204, 104, 232, 71
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Notification()
		{
			// Unlike the public constructor, this one leaves title, message, id and targetUrl null
			// and created at zero until setters run.
			this.groupingKey = "system";
			this.unread = true;
			this.fromGenerator = false;
		}

		[LineNumberTable(new byte[]
		{
			159, 130, 162, 104
		})]
		public virtual void setTitle(string title)
		{
			this.title = title;
		}

		[LineNumberTable(new byte[]
		{
			159, 128, 162, 104
		})]
		public virtual void setMessage(string message)
		{
			this.message = message;
		}

		[LineNumberTable(new byte[]
		{
			159, 126, 162, 104
		})]
		public virtual void setId(GUID id)
		{
			this.id = id;
		}

		[LineNumberTable(75)]
		public virtual GUID getId()
		{
			return this.id;
		}

		[LineNumberTable(new byte[]
		{
			159, 122, 162, 104
		})]
		public virtual void setCreated(long created)
		{
			this.created = created;
		}

		[LineNumberTable(91)]
		public virtual long getCreated()
		{
			return this.created;
		}

		[LineNumberTable(99)]
		public virtual string getTitle()
		{
			return this.title;
		}

		[LineNumberTable(107)]
		public virtual string getMessage()
		{
			return this.message;
		}

		[LineNumberTable(115)]
		public virtual string getGroupingKey()
		{
			return this.groupingKey;
		}

		[LineNumberTable(new byte[]
		{
			159, 112, 162, 105, 136, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setGroupingKey(string groupingKey)
		{
			// Example: setGroupingKey("") stores "system", while setGroupingKey("build") stores
			// "build" unchanged.
			bool flag = StringFunctions.isEmpty(groupingKey);
			if (flag)
			{
				groupingKey = "system";
			}
			this.groupingKey = groupingKey;
		}

		[LineNumberTable(134)]
		public virtual bool isPermanent()
		{
			return this.permanent;
		}

		[LineNumberTable(new byte[]
		{
			159, 107, 129, 67, 104
		})]
		public virtual void setPermanent(bool permanent)
		{
			int num = (permanent ? 1 : 0);
			this.permanent = (num != 0);
		}

		[LineNumberTable(150)]
		public virtual bool isCritical()
		{
			return this.critical;
		}

		[LineNumberTable(new byte[]
		{
			159, 101, 129, 67, 104
		})]
		public virtual void setUnread(bool unread)
		{
			int num = (unread ? 1 : 0);
			this.unread = (num != 0);
		}

		[LineNumberTable(174)]
		public virtual bool isUnread()
		{
			return this.unread;
		}

		[LineNumberTable(new byte[]
		{
			159, 97, 129, 67, 104
		})]
		public virtual void setFromGenerator(bool fromGenerator)
		{
			int num = (fromGenerator ? 1 : 0);
			this.fromGenerator = (num != 0);
		}

		[LineNumberTable(190)]
		public virtual bool isFromGenerator()
		{
			return this.fromGenerator;
		}

		[LineNumberTable(207)]
		public virtual string getTargetUrl()
		{
			return this.targetUrl;
		}
	}
}
