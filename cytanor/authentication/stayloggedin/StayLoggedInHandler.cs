/*
 * Keeps users logged in across browser sessions with a long-lived cookie whose value is a URL-safe
 * Base64 JSON array of account ID, client ID and token. handleCookie reads that cookie, and
 * updateSessions rewrites the account's stored session list through UserManager.updateUserData,
 * where updateSessionList drops expired entries, checks the presented token against a stored hash
 * or a short-lived cache, and replaces it. The cookie value array is passed down and changed in
 * place, so its state after the update decides whether a new cookie is sent or the old one is
 * deleted. deleteSessions removes sessions from storage, invalidates matching live HTTP sessions
 * and sends an event whose registered listener invalidates matching HTTP sessions where it is
 * received.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using cytanor.annotations;
using cytanor.authentication.@base;
using cytanor.cache;
using cytanor.http;
using cytanor.http.servlet;
using cytanor.id;
using cytanor.lib.json;
using cytanor.logging;
using cytanor.lib.util;
using cytanor.persistence;
using cytanor.plugin.veto;
using cytanor.usersandgroups.api;
using cytanor.usersandgroups.api.user;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.lang.invoke;
using java.lang.reflect;
using java.lang.@ref;
using java.math;
using java.nio.charset;
using java.nio.file;
using java.time;
using java.time.format;
using java.time.temporal;
using java.util;
using java.util.function;
using java.util.stream;
using javax.servlet;
using javax.servlet.http;
using Console = System.Console;
using Exception = System.Exception;
using Object = java.lang.Object;
using RuntimeException = java.lang.RuntimeException;
using RuntimeTypeHandle = global::System.RuntimeTypeHandle;
using String = java.lang.String;
using StringBuilder = java.lang.StringBuilder;
using Thread = System.Threading.Thread;
using Type = java.lang.reflect.Type;

namespace cytanor.authentication.stayloggedin
{
	/// <summary>
	/// Entry point for the keep-logged-in cookie; all state is static, shared by every request.
	/// </summary>
	[SourceFile("StayLoggedInHandler.java")]
	public class StayLoggedInHandler : Object
	{
		/// <summary>
		/// Event payload that carries the list of deleted sessions through Persistence.sendEvent,
		/// so that NodeEventListener can invalidate the HTTP sessions tied to them when the event
		/// arrives.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		[JsonData]
		internal class StayLoggedinNodeEvent : Object
		{
			[Signature("Ljava/util/List<Lcom/solrivik/authentication/stayloggedin/StayLoggedInSession;>;")]
			private java.util.List delete;

			[LineNumberTable(461)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private StayLoggedinNodeEvent()
			{
			}

			[Modifiers(Modifiers.Synthetic)]
			[LineNumberTable(461)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal StayLoggedinNodeEvent(StayLoggedInHandler.SyntheticAccess access) : this()
			{
			}

			[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
			[LineNumberTable(461)]
			internal static java.util.List setDelete(StayLoggedInHandler.StayLoggedinNodeEvent nodeEvent, java.util.List sessions)
			{
				// Returns the list it stored so the call can be used as an expression.
				nodeEvent.delete = sessions;
				return sessions;
			}

			[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
			[LineNumberTable(461)]
			internal static java.util.List getDelete(StayLoggedInHandler.StayLoggedinNodeEvent nodeEvent)
			{
				return nodeEvent.delete;
			}
		}

		/// <summary>
		/// Receives StayLoggedinNodeEvent instances from Persistence; it is registered once in the
		/// static constructor.
		/// </summary>
		[Signature("Ljava/lang/Object;Lcom/solrivik/persistence/PersistenceListener<Lcom/solrivik/authentication/stayloggedin/StayLoggedInHandler$StayLoggedinNodeEvent;>;")]
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class NodeEventListener : Object, PersistenceListener
		{
			[Modifiers(Modifiers.Synthetic)]
			[LineNumberTable(449)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal NodeEventListener(StayLoggedInHandler.SyntheticAccess access)
				: this()
			{
			}

			[LineNumberTable(449)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private NodeEventListener()
			{
			}

			[LineNumberTable(new byte[] { 159, 29, 98, 110 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void handleEvent(cytanor.authentication.stayloggedin.StayLoggedInHandler.StayLoggedinNodeEvent nodeEvent)
			{
				// Only invalidates matching HTTP sessions; the stored session list was already
				// changed by deleteSessions before the event was sent.
				StayLoggedInHandler.invalidateSessions(cytanor.authentication.stayloggedin.StayLoggedInHandler.StayLoggedinNodeEvent.getDelete(nodeEvent));
			}

			[Modifiers(Modifiers.Synthetic | Modifiers.Public)]
			[LineNumberTable(449)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void eventReceived(object obj)
			{
				// The persistence layer delivers the event untyped, so the cast here relies on
				// this listener being registered for node events only.
				handleEvent((StayLoggedInHandler.StayLoggedinNodeEvent)obj);
			}
		}

		/// <summary>
		/// Marker type used only as a parameter of the internal constructors; callers pass null.
		/// </summary>
		[InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
		[EnclosingMethod(null, null, null)]
		[SpecialName]
		internal class SyntheticAccess : Object
		{
			internal SyntheticAccess()
			{
			}
		}

		/// <summary>
		/// Captures the arguments of updateSessions so updateUserData can apply updateSessionList
		/// to the account's stored session JSON.
		/// </summary>
		[InnerClass(null, Modifiers.Final | Modifiers.Static | Modifiers.Synthetic)]
		[Signature("Ljava/lang/Object;Ljava/util/function/Function<Ljava/lang/String;Ljava/lang/String;>;")]
		[EnclosingMethod(null, null, null)]
		[SpecialName]
		private sealed class SessionListUpdater : Object, Function
		{
			[Signature("Ljava/lang/String;")]
			private readonly string loginProvider;

			private readonly bool addNewSession;

			[Signature("[Ljava/lang/String;")]
			private readonly string[] cookieValues;

			private readonly UserAccount userAccount;

			private readonly GUID accountID;

			private readonly HttpServletRequest request;

			[Signature("(Ljava/lang/String;Z[Ljava/lang/String;Lcom/solrivik/usersandgroups/api/user/UserAccount;Lcom/solrivik/id/GUID;Ljavax/servlet/http/HttpServletRequest;)V")]
			internal SessionListUpdater(string loginProvider, bool addNewSession, string[] cookieValues, UserAccount userAccount, GUID accountID, HttpServletRequest request)
			{
				this.loginProvider = loginProvider;
				this.addNewSession = addNewSession;
				this.cookieValues = cookieValues;
				this.userAccount = userAccount;
				this.accountID = accountID;
				this.request = request;
			}

			[Signature("(Ljava/lang/String;)Ljava/lang/String;")]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public object apply(object obj)
			{
				// The incoming object is the current stored JSON string and the returned string
				// replaces it; cookieValues is the same array the caller holds, so changes made
				// here are visible to handleCookie.
				return StayLoggedInHandler.updateSessionList(loginProvider, addNewSession, cookieValues, userAccount, accountID, request, (string)obj);
			}

			[Signature("(Ljava/util/function/Function<-TT;+TV;>;)Ljava/util/function/Function<TT;TR;>;")]
			[Modifiers(Modifiers.Synthetic | Modifiers.Public)]
			[LineNumberTable(544)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public Function compose(Function function)
			{
				return java.util.function.Function.__DefaultMethods.compose(this, function);
			}

			[Signature("<V:Ljava/lang/Object;>(Ljava/util/function/Function<-TR;+TV;>;)Ljava/util/function/Function<TT;TV;>;")]
			[Modifiers(Modifiers.Synthetic | Modifiers.Public)]
			[LineNumberTable(561)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public Function andThen(Function function)
			{
				return java.util.function.Function.__DefaultMethods.andThen(this, function);
			}
		}

		/// <summary>
		/// Captures the sessions to delete so updateUserData can apply removeSessions to the stored
		/// session JSON.
		/// </summary>
		[EnclosingMethod(null, null, null)]
		[InnerClass(null, Modifiers.Final | Modifiers.Static | Modifiers.Synthetic)]
		[Signature("Ljava/lang/Object;Ljava/util/function/Function<Ljava/lang/String;Ljava/lang/String;>;")]
		[SpecialName]
		private sealed class SessionListRemover : Object, Function
		{
			[Signature("Ljava/util/List<Lcom/solrivik/authentication/stayloggedin/StayLoggedInSession;>;")]
			private readonly java.util.List toDelete;

			[Signature("(Ljava/util/List<Lcom/solrivik/authentication/stayloggedin/StayLoggedInSession;>;)V")]
			internal SessionListRemover(java.util.List toDelete)
			{
				this.toDelete = toDelete;
			}

			[Signature("(Ljava/lang/String;)Ljava/lang/String;")]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public object apply(object obj)
			{
				return StayLoggedInHandler.removeSessions(toDelete, (string)obj);
			}

			[Signature("(Ljava/util/function/Function<-TT;+TV;>;)Ljava/util/function/Function<TT;TR;>;")]
			[Modifiers(Modifiers.Synthetic | Modifiers.Public)]
			[LineNumberTable(544)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public Function compose(Function function)
			{
				return java.util.function.Function.__DefaultMethods.compose(this, function);
			}

			[Signature("<V:Ljava/lang/Object;>(Ljava/util/function/Function<-TR;+TV;>;)Ljava/util/function/Function<TT;TV;>;")]
			[Modifiers(Modifiers.Synthetic | Modifiers.Public)]
			[LineNumberTable(561)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public Function andThen(Function function)
			{
				return java.util.function.Function.__DefaultMethods.andThen(this, function);
			}
		}

		/// <summary>
		/// Tests whether a registered authentication description has the given provider name.
		/// </summary>
		[InnerClass(null, Modifiers.Final | Modifiers.Static | Modifiers.Synthetic)]
		[Signature("Ljava/lang/Object;Ljava/util/function/Predicate<Lcom/solrivik/authentication/base/AuthenticationDescription;>;")]
		[EnclosingMethod(null, null, null)]
		[SpecialName]
		private sealed class ProviderMatcher : Object, Predicate
		{
			[Signature("Ljava/lang/String;")]
			private readonly string loginProvider;

			[Signature("(Ljava/lang/String;)V")]
			internal ProviderMatcher(string loginProvider)
			{
				this.loginProvider = loginProvider;
			}

			[Signature("(Lcom/solrivik/authentication/base/AuthenticationDescription;)Z")]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool test(object obj)
			{
				return StayLoggedInHandler.matchesProvider(loginProvider, (AuthenticationDescription)obj);
			}

			[Signature("(Ljava/util/function/Predicate<-TT;>;)Ljava/util/function/Predicate<TT;>;")]
			[Modifiers(Modifiers.Synthetic | Modifiers.Public)]
			[LineNumberTable(527)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public Predicate and(Predicate predicate)
			{
				return java.util.function.Predicate.__DefaultMethods.and(this, predicate);
			}

			[Signature("()Ljava/util/function/Predicate<TT;>;")]
			[Modifiers(Modifiers.Synthetic | Modifiers.Public)]
			[LineNumberTable(532)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public Predicate negate()
			{
				return java.util.function.Predicate.__DefaultMethods.negate(this);
			}

			[Signature("(Ljava/util/function/Predicate<-TT;>;)Ljava/util/function/Predicate<TT;>;")]
			[Modifiers(Modifiers.Synthetic | Modifiers.Public)]
			[LineNumberTable(538)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public Predicate or(Predicate predicate)
			{
				return java.util.function.Predicate.__DefaultMethods.or(this, predicate);
			}
		}

		/// <summary>
		/// Cookie name prefix; readCookie and handleCookie append the local port, so port 8080
		/// gives the cookie name "SID8080".
		/// </summary>
		private const string COOKIE = "SID";

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Json json;

		/// <summary>
		/// Maps a recently issued session to {account ID, client ID, current token, previous
		/// token}, letting a request that still presents a token issued moments ago be accepted
		/// without a password-hash check and receive the same new token.
		/// </summary>
		[Signature("Lcom/solrivik/cache/MemoryStoreMap<Lcom/solrivik/authentication/stayloggedin/StayLoggedInSession;[Ljava/lang/String;>;")]
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static MemoryStoreMap tokenCache;

		/// <summary>
		/// 2419200 seconds is 28 days; used both as the cookie max age and as the idle limit after
		/// which a stored session is dropped.
		/// </summary>
		private const int MAX_LOGIN_TIME_SECONDS = 2419200;

		/// <summary>
		/// Upper bound on the stored session list; updateSessionList removes one entry when the
		/// list grows past it.
		/// </summary>
		private const int MAX_SESSION_COUNT = 100;

		[LineNumberTable(new byte[]
		{
			159, 69, 98, 105, 163, 109, 119, 105, 133, 112,
			133, 127, 2, 99
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string[] decodeCookieValue(string cookieValue)
		{
			// An empty or missing cookie value means no keep-logged-in cookie.
			if (StringFunctions.isEmpty(cookieValue))
			{
				return null;
			}
			try
			{
				// Reverses encodeCookieValue: URL-safe Base64, then a JSON string array.
				byte[] input = Base64.getUrlDecoder().decode(cookieValue);
				string[] array = (string[])json.fromJson(input, ClassLiteral<string[]>.Value);
				// Only a three-element array with no null entries is accepted, so any cookie this
				// returns always has an account ID, client ID and token.
				if (array != null && array.Length == 3)
				{
					if (array[0] == null || array[1] == null || array[2] == null)
					{
						return null;
					}
					return array;
				}
				return null;
			}
			catch (Exception x)
			{
				// Exceptions that map to java.lang.Exception (bad Base64, bad JSON, wrong type)
				// turn the cookie into "absent"; anything else, such as errors, is rethrown.
				if (ByteCodeHelper.MapException<java.lang.Exception>(x, ByteCodeHelper.MapFlags.None) == null)
				{
					throw;
				}
				return null;
			}
		}

		[LineNumberTable(219)]
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool matchesProvider(string loginProvider, AuthenticationDescription description)
		{
			// Compares the provider name with the description's name; a null loginProvider only
			// equals nothing.
			return String.instancehelper_equals(loginProvider, description.getName());
		}

		[LineNumberTable(new byte[]
		{
			159, 97, 97, 67, 191, 30, 3, 98, 167, 100,
			100, 102, 107, 100, 111, 117, 111, 111, 104, 109,
			223, 92, 123, 104, 106, 104, 116, 104, 122, 100,
			104, 109, 127, 0, 95, 34, 31, 43, 143, 127,
			28, 198, 104, 101, 126, 100, 104, 109, 127, 0,
			95, 34, 31, 43, 143, 127, 28, 195, 100, 112,
			163, 134, 105, 105, 100, 100, 196, 111, 101, 138,
			101, 145, 142, 109, 111, 121, 106, 99, 133, 107,
			137
		})]
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string updateSessionList(
			string loginProvider,
			bool addNewSession,
			string[] cookieValues,
			UserAccount userAccount,
			GUID accountID,
			HttpServletRequest request,
			string sessionsJson)
		{
			// Rebuilds the account's stored session list for one cookie: prunes expired sessions,
			// finds the session whose client ID the cookie carries, verifies its token, and when
			// addNewSession is set re-adds it with a new token or creates a fresh session. It
			// reports back by changing cookieValues: a cleared entry 0 means "delete the cookie",
			// a cleared entry 1 means the client ID was rejected.
			ArrayList sessions;
			try
			{
				sessions = (ArrayList)json.fromJson(sessionsJson, new JsonParameterizedType(ClassLiteral<ArrayList>.Value, new Type[1] { ClassLiteral<StayLoggedInSession>.Value }));
			}
			catch (Exception)
			{
				// Unreadable or missing stored JSON starts over from an empty list instead of
				// failing the login.
				sessions = new ArrayList();
			}
			string provider = loginProvider;
			string clientID = cookieValues[1];
			// A cookie without a client ID only comes from handleCookie building a fresh array
			// after an explicit login, so it starts as valid; a cookie with a client ID must be
			// proven by a matching stored session.
			bool valid = clientID == null;
			string[] cachedValues = null;
			// Cutoff in milliseconds: a session last used more than 2419200 * 1000 ms before now
			// is expired.
			long outdated = java.lang.System.currentTimeMillis() - MAX_LOGIN_TIME_SECONDS * 1000L;
			Iterator iterator = sessions.iterator();
			while (iterator.hasNext())
			{
				StayLoggedInSession session = (StayLoggedInSession)iterator.next();
				if (session.getLastUse() < outdated)
				{
					// Expired sessions are dropped from storage whether or not they match this
					// cookie.
					iterator.remove();
					if (LoginProcessor.LOGGER.isDebug())
					{
						LoginProcessor.LOGGER.debug(new StringBuilder().append("Login token removed because outdated: user: ").append(userAccount.getDisplayName()).append("; os: ").append(session.getOS())
							.append("; browser: ")
							.append(session.getBrowser())
							.append("; date: ")
							.append(new java.sql.Timestamp(session.getLastUse()))
							.toString());
					}
					continue;
				}
				if (clientID != null && String.instancehelper_equals(clientID, session.getClientID()))
				{
					// The matched session is always removed here; it only returns to the list as
					// the new session built below, so with addNewSession false this effectively
					// logs that client out.
					iterator.remove();
					// The provider recorded with the session wins over the argument, so a cookie
					// refresh keeps the provider of the original login.
					provider = session.getProvider();
					if (!addNewSession)
					{
						// valid stays false here because clientID is non-null, which leads to
						// cookieValues[0] being cleared below.
						break;
					}
					// If this session was replaced moments ago, the cache holds the token already
					// issued for it and the token it replaced.
					cachedValues = (string[])tokenCache.get(session);
					// A cache entry is only used when the presented token equals the cached
					// current or previous token; otherwise the stored hash decides.
					if (cachedValues != null && !matchesCachedToken(cachedValues, cookieValues[2]))
					{
						cachedValues = null;
					}
					// The session stores only a hash of the token, so the presented token is
					// checked with PasswordHashing against it.
					if (cachedValues == null && !PasswordHashing.isMatching(session.getHashToken(), String.instancehelper_toCharArray(cookieValues[2])))
					{
						valid = false;
						clientID = null;
						// Clearing the client ID in the caller's array means a new client ID is
						// generated if a fresh session is created below.
						cookieValues[1] = null;
						logSecurityEvent(accountID);
						break;
					}
					// A session whose provider is no longer among the registered authentication
					// descriptions is rejected the same way as a wrong token.
					if (!LoginManager.getAllAuthenticationDescriptions().stream().anyMatch(new ProviderMatcher(provider)))
					{
						valid = false;
						clientID = null;
						cookieValues[1] = null;
						logSecurityEvent(accountID);
						break;
					}
					valid = true;
					LoginProcessor.LOGGER.debug("Login token validated");
					break;
				}
			}
			// An explicit login (loginProvider set) still creates a fresh session when the
			// cookie's session was missing or rejected, provided an account ID is present.
			if (addNewSession && !valid && loginProvider != null && cookieValues[0] != null)
			{
				provider = loginProvider;
				clientID = null;
				valid = true;
			}
			if (addNewSession && valid)
			{
				// The token being replaced is remembered so a second request that still carries it
				// can be matched through the cache.
				string previousToken = clientID != null ? cookieValues[2] : null;
				if (cachedValues != null)
				{
					// Reuses what was issued earlier: the same new token goes back to the client
					// and the older previous token is kept. Cache entries always have four values,
					// but the length check keeps shorter arrays safe.
					previousToken = cachedValues.Length > 3 ? cachedValues[3] : null;
					cookieValues[2] = cachedValues[2];
				}
				else
				{
					if (clientID == null)
					{
						// A brand-new session gets a new client ID; an existing one keeps its
						// client ID and only gets a new token.
						cookieValues[1] = GUID.generateNew().toString();
					}
					cookieValues[2] = GUID.generateNew().toString();
				}
				// The session is built from the request, the chosen provider and the updated
				// cookie values.
				StayLoggedInSession newSession = new StayLoggedInSession(request, provider, cookieValues);
				tokenCache.put(newSession, new string[4] { cookieValues[0], cookieValues[1], cookieValues[2], previousToken });
				// Links the HTTP session to this stored session so invalidateHttpSessions and
				// getActiveSession can find it.
				request.getSession().setAttribute(ClassLiteral<StayLoggedInSession>.Value.getName(), newSession);
				sessions.add(newSession);
			}
			else
			{
				// No valid session: clearing the account ID makes encodeCookieValue return "" and
				// handleCookie delete the cookie and return false.
				cookieValues[0] = null;
			}
			if (sessions.size() > MAX_SESSION_COUNT)
			{
				// Removes only the entry at index 0; new sessions are appended at the end, so that
				// entry is not the one just added.
				sessions.remove(0);
			}
			return json.toJson(sessions);
		}

		/// <summary>
		/// Returns true when the presented token equals the cached current token (index 2) or the
		/// previous token (index 3); a null token never matches.
		/// </summary>
		private static bool matchesCachedToken(string[] cachedValues, string token)
		{
			if (token == null)
			{
				return false;
			}
			byte[] presented = String.instancehelper_getBytes(token, StandardCharsets.UTF_8);
			for (int i = 2; i < cachedValues.Length; i++)
			{
				// Uses MessageDigest.isEqual on the UTF-8 bytes, which compares whole arrays
				// instead of stopping at the first differing character.
				if (cachedValues[i] != null && java.security.MessageDigest.isEqual(presented, String.instancehelper_getBytes(cachedValues[i], StandardCharsets.UTF_8)))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Logs an invalid-cookie security event inside a user scope for the cookie's account,
		/// closing the scope even if logging throws.
		/// </summary>
		private static void logSecurityEvent(GUID accountID)
		{
			UserAccountScope scope = UserAccountScope.create(accountID);
			try
			{
				SecurityEventLog.InvalidSessionCookie.log();
			}
			finally
			{
				if (scope != null)
				{
					scope.close();
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 100, 161, 67, 106, 103, 105, 108, 101, 130,
			253, 160, 87, 110, 106, 139
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void updateSessions(string loginProvider, string[] cookieValues, HttpServletRequest request, bool addNewSession)
		{
			// cookieValues[0] holds the account ID as text, set by decodeCookieValue or by
			// handleCookie.
			GUID accountID = GUID.valueOf(cookieValues[0]);
			UserManager userManager = UserManager.getInstance();
			UserAccount userAccount = userManager.getUserAccount(accountID);
			// A cookie for a missing or inactive account is discarded by clearing its account ID,
			// and the stored list is not touched.
			if (userAccount == null || !userAccount.isActive())
			{
				cookieValues[0] = null;
				return;
			}
			// The session list is changed only through this update function; the result is read
			// back from the mutated cookieValues.
			userManager.updateUserData(accountID, FieldStayLoggedIn.INSTANCE, new SessionListUpdater(loginProvider, addNewSession, cookieValues, userAccount, accountID, request));
			// Only a cookie-based login that survived the update (no explicit provider) sets the
			// login processor for this request.
			if (!StringFunctions.isEmpty(cookieValues[0]) && loginProvider == null)
			{
				LoginProcessor nonSessionLoginProcessor = userManager.getNonSessionLoginProcessor(accountID);
				LoginManager.setCurrentLoginProcessor(request, nonSessionLoginProcessor);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 41, 98, 191, 29, 3, 98, 167, 105
		})]
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string removeSessions(java.util.List toDelete, string sessionsJson)
		{
			// Same parsing as updateSessionList, with the same fallback to an empty list.
			ArrayList sessions;
			try
			{
				sessions = (ArrayList)json.fromJson(sessionsJson, new JsonParameterizedType(ClassLiteral<ArrayList>.Value, new Type[1] { ClassLiteral<StayLoggedInSession>.Value }));
			}
			catch (Exception)
			{
				sessions = new ArrayList();
			}
			// removeAll matches by equals on StayLoggedInSession, so the deleted objects need not
			// be the same instances as the stored ones.
			sessions.removeAll(toDelete);
			return json.toJson(sessions);
		}

		[LineNumberTable(new byte[]
		{
			159, 105, 98, 127, 2, 104, 100, 116, 112, 16,
			233, 70
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string[] readCookie(HttpServletRequest request)
		{
			// The name includes the local port, so each port the server listens on has its own
			// cookie.
			string cookieName = COOKIE + request.getLocalPort();
			Cookie[] cookies = request.getCookies();
			if (cookies != null)
			{
				Cookie[] array = cookies;
				int num = array.Length;
				for (int i = 0; i < num; i++)
				{
					Cookie cookie = array[i];
					if (String.instancehelper_equals(cookieName, cookie.getName()))
					{
						// Only the first cookie with the matching name is decoded; an undecodable
						// value yields null.
						return decodeCookieValue(cookie.getValue());
					}
				}
			}
			return null;
		}

		[LineNumberTable(new byte[]
		{
			159, 73, 130, 110, 135, 103, 119
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string encodeCookieValue(string[] cookieValues)
		{
			// An empty result tells handleCookie to delete the cookie. Without an account ID there
			// is nothing to encode.
			if (cookieValues == null || StringFunctions.isEmpty(cookieValues[0]))
			{
				return "";
			}
			// The JSON is turned into bytes as ISO-8859-1 and then URL-safe Base64 encoded, so the
			// value contains no characters that need quoting in a cookie.
			return Base64.getUrlEncoder().encodeToString(
				String.instancehelper_getBytes(json.toJson(cookieValues), StandardCharsets.ISO_8859_1));
		}

		[Signature("(Ljava/util/List<Lcom/solrivik/authentication/stayloggedin/StayLoggedInSession;>;)V")]
		[LineNumberTable(new byte[]
		{
			159, 34, 98, 103, 127, 0, 114, 141, 187, 3,
			195, 102
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void invalidateHttpSessions(java.util.List sessions)
		{
			// Scans every HTTP session in ExpandableHttpSessionListener's list and invalidates
			// those whose stored-session attribute is in the given list.
			Collection activeSessions = ExpandableHttpSessionListener.getActiveSessions();
			Iterator iterator = activeSessions.iterator();
			while (iterator.hasNext())
			{
				HttpSession httpSession = (HttpSession)iterator.next();
				object attribute = httpSession.getAttribute(ClassLiteral<StayLoggedInSession>.Value.getName());
				if (attribute != null && sessions.contains(attribute))
				{
					try
					{
						// An already invalidated session throws IllegalStateException, which is
						// ignored so the scan continues.
						httpSession.invalidate();
					}
					catch (IllegalStateException)
					{
						// the session is already invalidated
					}
				}
			}
		}

		[Signature("(Lcom/solrivik/id/GUID;Ljava/util/List<Lcom/solrivik/authentication/stayloggedin/StayLoggedInSession;>;Lcom/solrivik/usersandgroups/api/user/UserManager;)V")]
		[LineNumberTable(new byte[]
		{
			159, 42, 130, 248, 78, 190, 3, 226, 69, 104,
			105, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void deleteSessions(
			GUID accountID,
			java.util.List toDelete,
			UserManager userManager)
		{
			// Removes the sessions from the account's stored list first, so a later cookie for
			// them no longer matches.
			userManager.updateUserData(accountID, FieldStayLoggedIn.INSTANCE, new SessionListRemover(toDelete));
			try
			{
				invalidateHttpSessions(toDelete);
			}
			catch (Exception x)
			{
				// NoClassDefFoundError during invalidation is swallowed so the node event below is
				// still sent; other exceptions propagate.
				if (ByteCodeHelper.MapException<NoClassDefFoundError>(x, ByteCodeHelper.MapFlags.None) == null)
				{
					throw;
				}
			}
			// Sends the deleted sessions as an event so NodeEventListener invalidates the matching
			// HTTP sessions where it receives it.
			StayLoggedinNodeEvent stayLoggedinNodeEvent = new StayLoggedinNodeEvent(null);
			StayLoggedinNodeEvent.setDelete(stayLoggedinNodeEvent, toDelete);
			Persistence.getInstance().sendEvent(stayLoggedinNodeEvent);
		}

		[Signature("(Lcom/solrivik/id/GUID;Lcom/solrivik/usersandgroups/api/user/UserManager;)Ljava/util/List<Lcom/solrivik/authentication/stayloggedin/StayLoggedInSession;>;")]
		[LineNumberTable(new byte[]
		{
			159, 60, 162, 105, 100, 137, 114, 100, 137, 127,
			11
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static java.util.List getSessions(GUID accountID, UserManager userManager)
		{
			// Returns an empty list for an unknown account or when no sessions were ever stored.
			UserAccount userAccount = userManager.getUserAccount(accountID);
			if (userAccount == null)
			{
				return Collections.emptyList();
			}
			string text = (string)userAccount.getValue(FieldStayLoggedIn.INSTANCE);
			if (text == null)
			{
				return Collections.emptyList();
			}
			// Unlike updateSessionList, bad stored JSON is not caught here and reaches the caller.
			return (java.util.List)new Json().fromJson(text,
				new JsonParameterizedType(ClassLiteral<ArrayList>.Value,
					new Type[1] { ClassLiteral<StayLoggedInSession>.Value }));
		}

		[Signature("(Lcom/solrivik/id/GUID;)Ljava/util/List<Lcom/solrivik/authentication/stayloggedin/StayLoggedInSession;>;")]
		[LineNumberTable(319)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static java.util.List getSessions(GUID accountID)
		{
			return getSessions(accountID, UserManager.getInstance());
		}

		[LineNumberTable(43)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StayLoggedInHandler()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 119, 65, 67, 109, 131, 103, 136, 127, 2,
			137, 101, 103, 156, 107, 196, 101, 100, 131, 100,
			131, 105, 139, 139, 138, 107, 105, 109, 105, 106,
			105, 146, 109, 176, 137
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool handleCookie(string loginProvider, HttpServletRequest request,
			HttpServletResponse response, bool addNewSession)
		{
			// When a veto is active, no cookie is read or written and the result is false.
			if (VetoManager.getInstance().isCurrentlyVetoed())
			{
				return false;
			}
			UserManager userManager = UserManager.getInstance();
			GUID currentUserAccountID = userManager.getCurrentUserAccountID();
			string cookieName = COOKIE + request.getLocalPort();
			string[] cookieValues = readCookie(request);
			if (cookieValues != null)
			{
				string cookieAccountID = cookieValues[0];
				// A cookie for a different account than the one logged in: that cookie's session
				// is removed from its own account (addNewSession false) and the cookie is replaced
				// as if none had been sent.
				if (currentUserAccountID != null && !StringFunctions.isEmpty(cookieAccountID) &&
				    !String.instancehelper_equals(cookieAccountID, currentUserAccountID.toString()))
				{
					updateSessions(null, cookieValues, request, false);
					cookieValues = null;
				}
			}
			if (cookieValues == null)
			{
				// Without a cookie, a new one is only made for a logged-in user during an explicit
				// login, which is when loginProvider is set.
				if (currentUserAccountID == null)
				{
					return false;
				}
				if (loginProvider == null)
				{
					return false;
				}
				// Example: user logs in with provider "x" and no cookie. The array becomes
				// {accountID, null, null}; updateSessionList treats the missing client ID as
				// valid, generates a client ID and a token, and a new cookie is sent.
				cookieValues = new string[3];
				cookieValues[0] = currentUserAccountID.toString();
			}
			// updateSessions may clear cookieValues[0]; that decides below whether the cookie is
			// refreshed or deleted.
			updateSessions(loginProvider, cookieValues, request, addNewSession);
			string cookieValue = encodeCookieValue(cookieValues);
			Cookie cookie = new Cookie(cookieName, cookieValue);
			cookie.setHttpOnly(true);
			cookie.setPath("/");
			cookie.setHttpOnly(true);
			// An empty value means the session was rejected or logged out; max age 0 tells the
			// browser to drop the cookie.
			if (StringFunctions.isEmpty(cookieValue))
			{
				cookie.setMaxAge(0);
				LoginProcessor.LOGGER.debug("Delete login cookie");
			}
			else
			{
				cookie.setMaxAge(MAX_LOGIN_TIME_SECONDS);
				LoginProcessor.LOGGER.debug("Send new login cookie");
			}
			response.addCookie(cookie);
			// True only when the cookie still names an account, meaning the user is logged in
			// through it.
			return !StringFunctions.isEmpty(cookieValues[0]);
		}

		[Signature("(Ljava/util/List<Lcom/solrivik/authentication/stayloggedin/StayLoggedInSession;>;)Lcom/solrivik/authentication/stayloggedin/StayLoggedInSession;")]
		[LineNumberTable(new byte[]
		{
			159, 55, 130, 103, 100, 131, 104, 135, 103, 103,
			104, 104, 127, 2, 112, 121, 101, 186, 166, 132,
			131, 127, 1, 114, 132, 99
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StayLoggedInSession getActiveSession(java.util.List sessions)
		{
			// Finds which of the given sessions belongs to the current request, by the client ID
			// from the cookie or, failing that, from the HTTP session's attribute.
			HttpServletRequest httpServletRequest = SessionStore.getHttpServletRequest();
			if (httpServletRequest == null)
			{
				return null;
			}
			string[] cookieValues = readCookie(httpServletRequest);
			if (cookieValues == null)
			{
				// Without a readable cookie, the current HTTP session is looked up among the
				// active sessions to get the client ID stored in its attribute.
				HttpSession httpSession = SessionStore.getHttpSession();
				if (httpSession != null)
				{
					string id = httpSession.getId();
					Collection activeSessions = ExpandableHttpSessionListener.getActiveSessions();
					Iterator iterator = activeSessions.iterator();
					while (iterator.hasNext())
					{
						HttpSession activeSession = (HttpSession)iterator.next();
						if (String.instancehelper_equals(id, activeSession.getId()))
						{
							StayLoggedInSession stayLoggedInSession =
								(StayLoggedInSession)activeSession.getAttribute(ClassLiteral<StayLoggedInSession>.Value
									.getName());
							if (stayLoggedInSession != null)
							{
								// Only the client ID is needed for the match below, so the other
								// entries stay null.
								cookieValues = new string[3]
									{ null, stayLoggedInSession.getClientID(), null };
							}
						}
					}
				}
			}
			if (cookieValues == null)
			{
				return null;
			}
			Iterator sessionIterator = sessions.iterator();
			while (sessionIterator.hasNext())
			{
				StayLoggedInSession session = (StayLoggedInSession)sessionIterator.next();
				// The cookie's client ID is the only key compared; the token is not checked here.
				if (String.instancehelper_equals(session.getClientID(), cookieValues[1]))
				{
					return session;
				}
			}
			return null;
		}

		[Signature("(Lcom/solrivik/id/GUID;Ljava/util/List<Lcom/solrivik/authentication/stayloggedin/StayLoggedInSession;>;)V")]
		[LineNumberTable(new byte[]
		{
			159, 45, 130, 111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void deleteSessions(GUID accountID, java.util.List toDelete)
		{
			// Same as the three-argument overload, using the shared UserManager.
			deleteSessions(accountID, toDelete, UserManager.getInstance());
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(43)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void invalidateSessions(java.util.List sessions)
		{
			// Called by NodeEventListener when a deletion event arrives.
			invalidateHttpSessions(sessions);
		}

		[LineNumberTable(new byte[]
		{
			159, 130, 162, 139, 171, 141, 115
		})]
		static StayLoggedInHandler()
		{
			// Creates the shared JSON codec and token cache before the listener is registered, so
			// events handled after registration find them set up.
			json = new Json();
			tokenCache = new MemoryStoreMap();
			tokenCache.setTimeout(2, false);
			// Registers the listener once per loaded class, so deletion events from deleteSessions
			// invalidate matching HTTP sessions.
			Persistence.getInstance().registerListener(new NodeEventListener(null));
		}
	}
}
