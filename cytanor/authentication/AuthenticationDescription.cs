/*
 * Holds one configured login: the provider serving it, its string settings, its name and whether
 * it takes HTTP Basic authentication, all fixed at construction. Accessors return the held objects
 * as they are, while getColor reads one entry from the settings and getDisplayName asks the
 * provider. BasicSupport is a two-constant Java-style enum whose instances are built in its static
 * constructor.
 */
using System;
using IKVM.Attributes;
using ikvm.@internal;
using java.util;

namespace cytanor.authentication
{
	/// <summary>
	/// One configured login: the provider that serves it, its settings, its name and whether it
	/// takes HTTP Basic authentication.
	/// </summary>
	public class AuthenticationDescription : java.lang.Object
	{
		private readonly AuthenticationProvider provider;

		private readonly Map settings;

		private readonly string name;

		private readonly BasicSupport basicSupport;

		[Signature("(Lcom/solrivik/authentication/AuthenticationProvider;Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;Ljava/lang/String;Lcom/solrivik/authentication/AuthenticationDescription$BasicSupport;)V")]
		public AuthenticationDescription(AuthenticationProvider provider, Map settings, string name, BasicSupport basicSupport)
		{
			this.provider = provider;
			this.settings = settings;
			this.name = name;
			this.basicSupport = basicSupport;
		}

		public virtual AuthenticationProvider getProvider()
		{
			return provider;
		}

		[Signature("()Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
		public virtual Map getSettings()
		{
			return settings;
		}

		public virtual string getName()
		{
			return name;
		}

		public virtual BasicSupport getBasicSupport()
		{
			return basicSupport;
		}

		// The provider's name for these settings.
		public virtual string getColor()
		{
			// Map.get gives null when the settings have no "color" entry; a non-string value fails
			// the cast.
			return (string)settings.get("color");
		}

		public virtual string getDisplayName()
		{
			// The provider takes a HashMap, so a settings map of another kind is copied into a new
			// HashMap, while a HashMap is passed on itself.
			return provider.getDisplayName(settings is HashMap ? (HashMap)settings : new HashMap(settings));
		}

		/// <summary>
		/// Whether the login takes HTTP Basic authentication: acu, it does not (the login runs in
		/// the browser or not at all); acv, it does.
		/// </summary>
		[Signature("Ljava/lang/Enum<Lcom/solrivik/authentication/AuthenticationDescription$BasicSupport;>;")]
		[Serializable]
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public sealed class BasicSupport : java.lang.Enum
		{
			[Serializable]
			[HideFromJava]
			public enum __Enum
			{
				acu = 0,
				acv = 1
			}

			private static readonly BasicSupport acuValue;

			private static readonly BasicSupport acvValue;

			private static readonly BasicSupport[] allValues;

			public static BasicSupport acu
			{
				[HideFromJava]
				get { return acuValue; }
			}

			public static BasicSupport acv
			{
				[HideFromJava]
				get { return acvValue; }
			}

			private BasicSupport(string name, int ordinal) : base(name, ordinal)
			{
			}

			public static BasicSupport[] values()
			{
				// The clone keeps callers from writing into the shared array; its order acu, acv
				// matches ordinals 0 and 1.
				return (BasicSupport[])allValues.Clone();
			}

			public static BasicSupport valueOf(string name)
			{
				// Only the exact names "acu" and "acv" resolve; Enum.valueOf throws for any other
				// name.
				return (BasicSupport)java.lang.Enum.valueOf(ClassLiteral<BasicSupport>.Value, name);
			}

			static BasicSupport()
			{
				acuValue = new BasicSupport("acu", 0);
				acvValue = new BasicSupport("acv", 1);
				// Built after both instances exist, so the array holds them and not nulls.
				allValues = new BasicSupport[] { acuValue, acvValue };
			}
		}
	}
}
