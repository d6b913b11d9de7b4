/*
 * Defines the "permissions" search tag, a string-map tag whose map data and display name come from
 * Permission and UsersAndGroups. Whether it is offered as a suggested tag depends on two switches:
 * a configuration value read through suggestionEnabled, and a per-session Boolean that callers can
 * set through DO_NOT_INCLUDE_IN_TEXT_SEARCH.
 */
using System.Runtime.CompilerServices;
using cytanor.config;
using cytanor.permissions;
using cytanor.search;
using cytanor.search.tokenizers;
using cytanor.thread;
using java.lang;
using java.util;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.usersandgroups.user.search
{
	[SourceFile("SourceFile")]
	public class SearchTagUserPermissions : SearchTag
	{
		/// <summary>
		/// Holds a Boolean per session. True hides the tag from suggestions for that session, and
		/// an unset or false value leaves it suggested.
		/// </summary>
		[Signature("Lcom/solrivik/thread/SessionLocal<Ljava/lang/Boolean;>;")]
		internal static SessionLocal doNotIncludeInTextSearch;


		/// <summary>
		/// Wraps the PERMISSION_ENABLED configuration key, which isSuggestedTag checks before
		/// looking at the session flag.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Boolean;>;")]
		private static ConfigValue suggestionEnabled;

		[LineNumberTable(new byte[] {159, 136, 130, 139})]
		static SearchTagUserPermissions()
		{
			SearchTagUserPermissions.doNotIncludeInTextSearch = new SessionLocal();
			ConfigValue.ans();
			SearchTagUserPermissions.suggestionEnabled = new ConfigValue(ConfigKey.PERMISSION_ENABLED);
		}

		/// <summary>Runs this class's static initialisation (the trigger subclasses call).</summary>
		[HideFromJava]
		public static void EnsureStaticInit()
		{
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static SessionLocal DO_NOT_INCLUDE_IN_TEXT_SEARCH
		{
		
			[HideFromJava]
			get { return doNotIncludeInTextSearch; }
		}

		public const string KEY = "permissions";

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 133, 66, 127, 0})]
		public SearchTagUserPermissions() : base("permissions", SearchDataType.StringMap, new PermissionsTokenizer(), 0, "permissions", true)
		{
	
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(44)]
		public override string getDisplayName()
		{
			return UsersAndGroups.getFieldDisplayName(KEY);
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(53)]
		
		[Signature("()Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
		[DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})]
		public override Map getMapData()
		{
			return Permission.getDisplayNameMap();
		}

		/// <summary>
		/// Configuration wins: when it is off the result is false, whatever the session holds.
		/// Otherwise only a session flag of true turns suggestion off, and a null flag, meaning
		/// none was set for the session, leaves the tag suggested.
		/// </summary>
		[LineNumberTable(new byte[] {159, 127, 98, 119, 131, 113})]
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool isSuggestedTag()
		{
			if (!((Boolean) SearchTagUserPermissions.suggestionEnabled.get()).booleanValue())
			{
				return false;
			}

			Boolean @boolean = (Boolean) SearchTagUserPermissions.doNotIncludeInTextSearch.get();

			return !(@boolean != null && @boolean.booleanValue());
		}

	}
}
