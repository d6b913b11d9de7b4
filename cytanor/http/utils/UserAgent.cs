/*
 * Parses a raw user-agent header once, at construction, into an operating system and a Browser,
 * and exposes both through properties.
 */
using cytanor.lib.core;
using IKVM.Attributes;
using System.Runtime.CompilerServices;


namespace cytanor.http.utils
{

	[SourceFile("SourceFile")]
	public class UserAgent : java.lang.Object
	{
		internal OS operatingSystem;

		internal Browser detectedBrowser;

		/// <summary>
		/// Null is accepted; Browser.parseBrowser turns it into Browser.unknown.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 137, 98, 105, 109, 109 })]
		public UserAgent([DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })] string userAgentStr)
		{
			operatingSystem = OS.parseOS(userAgentStr);
			detectedBrowser = Browser.parseBrowser(userAgentStr);
		}

		/// <summary>
		/// The setters are private, so code outside this class reads only the values parsed in the
		/// constructor through these properties.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Final)]
		
		public OS os
		{
			[HideFromJava]
			
			get
			{
				return operatingSystem;
			}

			[HideFromJava]
			
			private set
			{
				operatingSystem = value;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Final)]
		
		public Browser browser
		{
			[HideFromJava]
			
			get
			{
				return detectedBrowser;
			}

			[HideFromJava]
			
			private set
			{
				detectedBrowser = value;
			}
		}
	}
}
