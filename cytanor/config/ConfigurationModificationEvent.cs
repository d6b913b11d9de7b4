/*
 * Represents a configuration change of the modify kind, carrying the list of setting keys that
 * changed. The internal constructor passes the configuration, the current-configuration flag and
 * TYPE_MODIFY to the base event, then stores the key list. getChangedKeys returns that same list.
 */
using System.Collections.Generic;
using IKVM.Attributes;
using java.util;
using CharSequence = java.lang.CharSequence;
using Comparable = java.lang.Comparable;
using Runnable = java.lang.Runnable;
using String = System.String;
using System.Runtime.CompilerServices;

namespace cytanor.config
{
	[SourceFile("SourceFile")]
	public class ConfigurationModificationEvent : cytanor.config.ConfigurationChangeEvent
	{
		/// <summary>
		/// Keeps the caller's list as given, without a copy, so later edits to that list show
		/// through getChangedKeys; it is null if null was passed in.
		/// </summary>
		[Signature("Ljava/util/List<Ljava/lang/String;>;")]
		private List changedKeys;

		// A modification (TYPE_MODIFY) of the configuration's settings with these keys.
		[Signature("(Lcom/solrivik/config/Configuration;ZLjava/util/List<Ljava/lang/String;>;)V")]
		internal ConfigurationModificationEvent(Configuration configuration, bool isCurrentConfiguration, List changedKeys)
			: base(configuration, isCurrentConfiguration, TYPE_MODIFY)
		{
			this.setChangedKeys(changedKeys);
		}

		[Signature("(Ljava/util/List<Ljava/lang/String;>;)V")]
		[LineNumberTable(new byte[]
		{
			159,
			135,
			66,
			104
		})]
		private void setChangedKeys(List l)
		{
			this.changedKeys = l;
		}

		[LineNumberTable(36)]
		[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		public virtual List getChangedKeys()
		{
			// Returns the stored reference, not a snapshot.
			return this.changedKeys;
		}
	}
}
