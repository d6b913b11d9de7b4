/*
 * Supplies the HelpProvider behaviour shared by concrete providers. Each constructor calls init
 * once, which fixes the help-set path. The URL is resolved lazily from that path. Providers sort
 * by priority and then by path. A page is hidden only when a required permission is set and the
 * current user lacks it.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using cytanor.config;
using cytanor.lib.util;
using cytanor.permissions;
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;
using java.net;

namespace cytanor.plugin.help
{
	[Implements(new string[] {"cytanor.plugin.help.HelpProvider"})]
	[SourceFile("HelpProviderImpl.java")]
	public abstract class HelpProviderImpl : java.lang.Object, HelpProvider, Comparable
	{
		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})]
		private string helpSetPath;

		// Stays null until getHelpSet finds the resource; while it is null, each call tries the
		// lookup again.
		private URL helpSet;

		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})]
		private string helpSetName;

		private int priority;

		// Null means no permission is needed to see this provider's pages.
		private Permission requiredPermission;

		[LineNumberTable(new byte[]
		{
			159, 117, 66, 110, 154, 110, 154, 125, 104, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void init(string str1, string str2, int i, Permission p)
		{
			// Example: "docs" becomes "/docs/", "/docs/" stays as it is, and "" becomes "/". The
			// file name is then appended, giving "/docs/main.hs".
			bool flag = !str1.StartsWith("/", StringComparison.Ordinal);
			if (flag)
			{
				str1 = new StringBuilder().append('/').append(str1).toString();
			}
			bool flag2 = !str1.EndsWith("/", StringComparison.Ordinal);
			if (flag2)
			{
				str1 = new StringBuilder().append(str1).append('/').toString();
			}
			this.helpSetPath = new StringBuilder().append(str1).append(str2).toString();
			this.priority = i;
			this.requiredPermission = p;
		}

		[LineNumberTable(26)]
		[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compareTo(object obj)
		{
			// Bridge for untyped comparisons; an argument that is not a HelpProvider makes the
			// cast throw InvalidCastException.
			HelpProvider provider = (HelpProvider)obj;
			return this.compareTo(provider);
		}

		int IComparable.CompareTo(object obj)
		{
			return this.compareTo(obj);
		}

		[LineNumberTable(new byte[]
		{
			159, 98, 66, 111, 100, 149
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compareTo(HelpProvider o)
		{
			// Example: priorities 10 and 20 give -10, so 10 sorts first. With equal priorities, an
			// ordinal path comparison decides, placing "/a/x.hs" before "/b/x.hs".
			int value = this.getPriority() - o.getPriority();
			bool flag = value == 0;
			bool flag8 = flag;
			int result;
			if (flag8)
			{
				result = string.CompareOrdinal(this.getHelpSetPath(), o.getHelpSetPath());
			}
			else
			{
				result = value;
			}
			return result;
		}

		[LineNumberTable(117)]
		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})]
		public virtual string getHelpSetPath()
		{
			return this.helpSetPath;
		}

		[LineNumberTable(145)]
		public virtual int getPriority()
		{
			return this.priority;
		}

		[LineNumberTable(new byte[]
		{
			159, 125, 66, 105, 114, 108, 124, 157, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HelpProviderImpl([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] string helpSetName, int priority, Permission requiredPermission)
		{
			// getClass returns the runtime subclass, so the folder comes from the subclass's
			// package. Example: package a.b.c and name "main" give "a/b/c/help", which init turns
			// into "/a/b/c/help/main.hs".
			string name = this.getClass().getPackage().getName();
			string text = name.Replace('.', '/');
			string str1 = new StringBuilder().append(text).append("/help").toString();
			string text2 = new StringBuilder().append(helpSetName).append(".hs").toString();
			this.init(str1, text2, priority, requiredPermission);
		}

		[LineNumberTable(new byte[]
		{
			159, 120, 66, 105, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HelpProviderImpl([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] string helpPackage, string helpSetFileName, int priority, Permission requiredPermission)
		{
			// Here the caller supplies the folder and the full file name, and no ".hs" is added.
			this.init(helpPackage, helpSetFileName, priority, requiredPermission);
		}

		[LineNumberTable(new byte[]
		{
			159, 111, 130, 105, 152
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nullable;"
		})]
		public virtual URL getHelpSet()
		{
			bool flag = this.helpSet == null;
			if (flag)
			{
				// The leading "/" that init guarantees makes Class.getResource treat the path as
				// absolute from the classpath root.
				this.helpSet = this.getClass().getResource(this.helpSetPath);
			}
			return this.helpSet;
		}

		[LineNumberTable(137)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})]
		public virtual string getHelpPackage()
		{
			// Keeps everything up to and including the last "/", so "/a/b/help/main.hs" gives
			// "/a/b/help/".
			return this.helpSetPath.Substring(0, this.helpSetPath.LastIndexOf('/') + 1);
		}

		[LineNumberTable(new byte[]
		{
			159, 104, 130, 112, 110, 195
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isVisible([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] HelpPage helpPage)
		{
			// The page is hidden only if all three hold: a permission is required, help-center
			// mode is off, and the access check fails. In help-center mode, every page is shown.
			bool flag = this.requiredPermission != null && !ConfigurationManager.isHelpCenterMode() && !SystemPermissionChecker.checkAccess(this.requiredPermission);
			bool flag8 = flag;
			bool result;
			if (flag8)
			{
				result = false;
			}
			else
			{
				result = true;
			}
			return result;
		}

		[LineNumberTable(168)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			return new StringBuilder().append(this.helpSetPath).append('|').append(this.helpSetName).toString();
		}
	}
}
