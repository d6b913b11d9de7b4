/*
 * Data holders for plugins and their GUI settings. ClientPlugin holds a plugin's id, base package,
 * jar file and extensions. Each extension is kept in an ExtensionContainer as its class name and
 * JSON text, not as the object. The container rebuilds the object on demand through the current
 * thread's context class loader and caches the first successful result. RemoteGuiInformation is a
 * separate holder for product title, module priority, icon URLs and editor font; its title gets
 * the current user's display name in recovery mode.
 */
using System;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

namespace cytanor.plugin.client
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::cytanor.annotations.JsonData(new object[] {
		(byte)64,
		"Lcom/solrivik/annotations/JsonData;"
	})]
	public class ClientPlugin : global::java.lang.Object
	{
		private string id;
		
		private string basePackage;
		
		private string jarFile;
		
		// Extension containers. The public constructor always sets this, but the private
		// no-argument one leaves it null, which getExtensions allows for.
		[global::IKVM.Attributes.Signature("Ljava/util/ArrayList<Lcom/solrivik/plugin/client/ClientPlugin$ExtensionContainer;>;")]
		private global::java.util.ArrayList extensions;
		
		// Leaves every field null; the null check in getExtensions covers this case.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 135, 66, 137
		})]
		private ClientPlugin()
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/util/ArrayList<Lcom/solrivik/plugin/extensionpoint/abstracts/AbstractExtension;>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 133, 162, 105, 104, 104, 104, 108,
			101, 125, 115, 131
		})]
		public ClientPlugin(string id, string basePackage, string jarFile, global::java.util.ArrayList extensions)
		{
			this.id = id;
			this.basePackage = basePackage;
			this.jarFile = jarFile;
			// The caller's list is not kept. Each extension is serialised into a new container
			// now, so later changes to the passed objects do not reach this plugin.
			this.extensions = new global::java.util.ArrayList();
			// A null list gives an empty extensions list rather than null.
			if (extensions != null)
			{
				global::java.util.Iterator it = extensions.iterator();
				while (it.hasNext())
				{
					global::cytanor.plugin.extensionpoint.abstracts.AbstractExtension ext = (global::cytanor.plugin.extensionpoint.abstracts.AbstractExtension)it.next();
					this.extensions.add(new global::cytanor.plugin.client.ClientPlugin.ExtensionContainer(ext));
				}
			}
		}
		
		[global::IKVM.Attributes.LineNumberTable(56)]
		public virtual string getID()
		{
			return id;
		}
		
		[global::IKVM.Attributes.LineNumberTable(64)]
		public virtual string getBasePackage()
		{
			return this.basePackage;
		}
		
		[global::IKVM.Attributes.LineNumberTable(72)]
		public virtual string getJarFile()
		{
			return this.jarFile;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("()Ljava/util/ArrayList<Lcom/solrivik/plugin/client/ClientPlugin$ExtensionContainer;>;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 122, 66, 103, 105, 127, 2, 105,
			131
		})]
		public virtual global::java.util.ArrayList getExtensions()
		{
			// A new list on each call, so callers cannot add or remove containers here, though the
			// containers themselves are shared.
			global::java.util.ArrayList newList = new global::java.util.ArrayList();
			if (this.extensions != null)
			{
				global::java.util.Iterator it = this.extensions.iterator();
				while (it.hasNext())
				{
					global::cytanor.plugin.client.ClientPlugin.ExtensionContainer extContainer = (global::cytanor.plugin.client.ClientPlugin.ExtensionContainer)it.next();
					newList.add(extContainer);
				}
			}
			return newList;
		}
		
		[global::cytanor.annotations.JsonData(new object[] {
			(byte)64,
			"Lcom/solrivik/annotations/JsonData;"
		})]
		public class ExtensionContainer : global::java.lang.Object
		{
			// Binary name from getName, later given to Class.forName.
			private string className;
			
			// JSON form of the extension; set to null after the first successful rebuild.
			private string extensionAsJson;
			
			// Cache of the rebuilt object. The constructor does not store the object it receives,
			// so even a new container returns a deserialised copy.
			[global::System.NonSerialized]
			private global::cytanor.plugin.extensionpoint.abstracts.AbstractExtension extension;
			
			[global::System.Runtime.CompilerServices.SpecialName]
			private static global::ikvm.@internal.CallerID callerID;
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] {
				159, 115, 162, 105, 114, 114
			})]
			public ExtensionContainer(global::cytanor.plugin.extensionpoint.abstracts.AbstractExtension extension)
			{
				// A null extension fails here with NullPointerException.
				this.className = global::java.lang.Object.instancehelper_getClass(extension).getName();
				this.extensionAsJson = new global::cytanor.lib.json.Json().toJson(extension);
			}
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] {
				159, 116, 66, 105
			})]
			private ExtensionContainer()
			{
			}
			
			// Synchronized on the instance, so concurrent first callers share one deserialised
			// object and do not race on clearing the JSON.
			[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] {
				159, 112, 130, 137, 125, 125, 186, 3,
				194
			})]
			public virtual global::cytanor.plugin.extensionpoint.abstracts.AbstractExtension getExtension()
			{
				if (this.extension == null)
				{
					try
					{
						// Finds and initialises the class through the calling thread's context
						// class loader. If that loader cannot see the class, the result is null.
						global::java.lang.Class extColz = global::java.lang.Class.forName(this.className, true, global::java.lang.Thread.currentThread().getContextClassLoader(), getCallerID());
						this.extension = (global::cytanor.plugin.extensionpoint.abstracts.AbstractExtension)new global::cytanor.lib.json.Json().fromJson(this.extensionAsJson, extColz);
						// Cleared only after fromJson succeeds, so a failed class lookup keeps the
						// JSON for a later try with another context loader.
						this.extensionAsJson = null;
					}
					catch (global::System.Exception ex)
					{
						// Only ClassNotFoundException is swallowed, which yields null. Other
						// failures, such as from fromJson, propagate and also keep the JSON.
						global::java.lang.ClassNotFoundException ex2 = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.ClassNotFoundException>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.NoRemapping);
						if (ex2 == null)
						{
							throw ;
						}
					}
				}
				return this.extension;
			}
			
			internal static global::ikvm.@internal.CallerID getCallerID()
			{
				if (callerID == null)
				{
					callerID = new global::cytanor.plugin.client.ClientPlugin.ExtensionContainer.CallerIDImpl();
				}
				return callerID;
			}
			
			internal sealed class CallerIDImpl : global::ikvm.@internal.CallerID
			{
				internal CallerIDImpl()
				{
				}
			}
		}
	}
}
namespace cytanor.plugin
{
	/// <summary>
	/// Only modulePriority and productTitle are set at construction; the URLs and font start null
	/// until their setters run.
	/// </summary>
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class RemoteGuiInformation : global::java.lang.Object
	{
		private global::cytanor.config.ModulePriority modulePriority;
		
		private string productTitle;
		
		private global::java.net.URL logoURL;
		
		private global::java.net.URL authenticationIconURL;
		
		private global::java.net.URL faviconURL;
		
		private global::java.net.URL favIcnsURL;
		
		private global::java.awt.Font defaultHtmlEditorFont;
		
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 114, 129, 67
		})]
		public virtual global::java.net.URL getFaviconURL(bool icns)
		{
			// With icns true, favIcnsURL wins, falling back to faviconURL when it is null. With
			// false, faviconURL is returned even if null.
			return (!icns || this.favIcnsURL == null) ? this.faviconURL : this.favIcnsURL;
		}
		
		[global::IKVM.Attributes.LineNumberTable(65)]
		public virtual string getProductTitle()
		{
			return this.productTitle;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 135, 162, 105, 104, 104
		})]
		public RemoteGuiInformation(cytanor.config.ModulePriority modulePriority, string title)
		{
			this.modulePriority = modulePriority;
			this.productTitle = title;
		}
		
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 124, 98, 104
		})]
		public virtual void setLogoURL(global::java.net.URL logoURL)
		{
			this.logoURL = logoURL;
		}
		
		[global::IKVM.Attributes.LineNumberTable(41)]
		public virtual global::cytanor.config.ModulePriority getModulePriority()
		{
			return this.modulePriority;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 130, 130, 104, 108, 100, 191, 15
		})]
		public virtual string getTitle()
		{
			// Only in recovery mode with a current user. For display name "Admin" and title "X"
			// the result is "Admin - X", with non-breaking spaces beside the dash.
			if (global::cytanor.config.ConfigurationManager.isRecoveryMode())
			{
				global::cytanor.usersandgroups.api.user.UserAccount ua = global::cytanor.usersandgroups.api.user.UserManager.getInstance().getCurrentUserAccount();
				if (ua != null)
				{
					return new global::java.lang.StringBuilder().append(ua.getDisplayName()).append("\u00a0 - \u00a0").append(this.productTitle).toString();
				}
			}
			// Otherwise the same value as getProductTitle.
			return this.productTitle;
		}
		
		[global::IKVM.Attributes.LineNumberTable(81)]
		public virtual global::java.net.URL getLogoURL()
		{
			return this.logoURL;
		}
		
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 120, 98, 104
		})]
		public virtual void setFaviconURL(global::java.net.URL faviconURL)
		{
			this.faviconURL = faviconURL;
		}
		
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 118, 98, 104
		})]
		public virtual void setFavIcnsURL(global::java.net.URL favIcnsURL)
		{
			this.favIcnsURL = favIcnsURL;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(105)]
		public virtual global::java.net.URL getFaviconURL()
		{
			// Equal to getFaviconURL(false), so it never returns the icns variant.
			return this.getFaviconURL(false);
		}
		
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 112, 130, 104
		})]
		public virtual void setAuthenticationIconURL(global::java.net.URL authenticationIconURL)
		{
			this.authenticationIconURL = authenticationIconURL;
		}
		
		[global::IKVM.Attributes.LineNumberTable(130)]
		public virtual global::java.net.URL getAuthenticationIconURL()
		{
			return this.authenticationIconURL;
		}
		
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 108, 130, 104
		})]
		public virtual void setDefaultHtmlEditorFont(global::java.awt.Font defaultHtmlEditorFont)
		{
			this.defaultHtmlEditorFont = defaultHtmlEditorFont;
		}
		
		[global::IKVM.Attributes.LineNumberTable(146)]
		public virtual global::java.awt.Font getDefaultHtmlEditorFont()
		{
			return this.defaultHtmlEditorFont;
		}
	}
}
