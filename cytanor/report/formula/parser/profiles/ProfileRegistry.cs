/*
 * Keeps a process-wide map from profile name to ProfileChecker. The static constructor fills it
 * once with the default, prompt and user-function profiles. GetProfile reads the map and falls
 * back to the default checker for any unknown name.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util.concurrent;

namespace cytanor.report.formula.parser.profiles
{
	[SourceFile("SourceFile")]
	public class ProfileRegistry : Object
	{
		[Signature("Ljava/util/concurrent/ConcurrentHashMap<Ljava/lang/String;Lcom/solrivik/report/formula/parser/profiles/e;>;")]
		private static ConcurrentHashMap profiles;

		internal static ProfileChecker DefaultProfileInstance;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeRegistry()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			132,
			130,
			114,
			100,
			131
		})]
		public static ProfileChecker GetProfile(string str)
		{
			// ConcurrentHashMap rejects a null key, so a null str throws NullPointerException
			// instead of falling back to the default.
			ProfileChecker profile = (ProfileChecker)profiles.@get(str);
			if (profile != null)
			{
				return profile;
			}
			return DefaultProfileInstance;
		}

		[LineNumberTable(new byte[]
		{
			159,
			138,
			98,
			139,
			176,
			118,
			123,
			123
		})]
		static ProfileRegistry()
		{
			profiles = new ConcurrentHashMap();
			// The default checker is kept in this field and also stored under "ProfileDefault", so
			// the fallback and the named entry are one instance.
			DefaultProfileInstance = new ProfileChecker(new DefaultProfile());
			profiles.put("ProfileDefault", DefaultProfileInstance);
			profiles.put("ProfilePrompt", new ProfileChecker(new PromptParserProfile()));
			profiles.put("ProfileUserFunction", new ProfileChecker(new UserFunctionParserProfile()));
		}

		internal ProfileRegistry()
			: base()
		{
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static ProfileChecker DefaultProfile
		{
			[HideFromJava]
			get
			{
				return DefaultProfileInstance;
			}
		}
	}
}
