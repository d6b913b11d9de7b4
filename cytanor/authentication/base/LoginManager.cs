/*
 * Decides how each HTTP request is authenticated and keeps a static cache of the configured
 * authentication providers. reloadProviders matches each configured entry to a registered
 * AuthenticationProvider. From those matches it builds four immutable description lists
 * (application or web, direct or proxy), along with the provider list, the guest name and the
 * registration status. initHttpRequest and forceLogin take a request through one of three sources:
 * the session's stored login processor, a stay-logged-in cookie, or a newly created processor. The
 * chosen processor is stored in the session under WEB_USER_INFO or inside a pending SignUpState.
 * Sign-up mode keeps its own processor in the session so a further login can be attached to an
 * existing account, and getAddSignUpModeResult collects the outcome.
 */
using System;
using cytanor.authentication;
using cytanor.authentication.stayloggedin;
using cytanor.config;
using cytanor.error;
using cytanor.http;
using cytanor.http.error;
using cytanor.http.servlet;
using cytanor.http.utils;
using cytanor.id;
using cytanor.lib.util;
using cytanor.logging;
using cytanor.plugin;
using cytanor.plugin.veto;
using cytanor.shared.servlet;
using cytanor.usersandgroups.api.user;
using java.util;
using java.util.concurrent;
using javax.servlet.http;
namespace cytanor.authentication.@base
{
	/// <summary>
	/// All state is static and shared by every request; the static constructor registers listeners
	/// so that provider or configuration changes call reloadProviders.
	/// </summary>
	public class LoginManager : java.lang.Object
	{
		/// <summary>
		/// Global switch read as a java.lang.Boolean by isUserCanRegister; when false, registration
		/// is off whatever the providers allow.
		/// </summary>
		private static RecoveryConfigValue userCanRegister;

		/// <summary>
		/// Holds an array of HashMap entries, one per configured provider, read through the keys
		/// "provider", "logintype" and "userCanRegister"; assigning it a new value reloads the
		/// providers.
		/// </summary>
		private static RecoveryConfigValue authenticationProviderList;

		/// <summary>
		/// Descriptions for non-proxy application requests; all four description lists are rebuilt
		/// together from the same entries, differing only in the flags passed to
		/// getAuthenticationDescription.
		/// </summary>
		private static List applicationDescriptions;

		/// <summary>
		/// Descriptions for application requests arriving through a proxy.
		/// </summary>
		private static List applicationProxyDescriptions;

		/// <summary>
		/// Descriptions for non-proxy browser requests.
		/// </summary>
		private static List webDescriptions;

		/// <summary>
		/// Descriptions for browser requests arriving through a proxy.
		/// </summary>
		private static List webProxyDescriptions;

		/// <summary>
		/// Matched providers in configuration order; also serves as the initialization flag, since
		/// it stays null until reloadProviders gets past its guard.
		/// </summary>
		private static List providers;

		/// <summary>
		/// "guest" when the configuration contains a guest entry, otherwise null.
		/// </summary>
		private static string guestAccountName;

		/// <summary>
		/// Set from the last "product" entry during reload; No when there is none.
		/// </summary>
		private static UserCanRegisterStatus userCanRegisterStatus;

		/// <summary>
		/// Session attribute holding the active LoginProcessor.
		/// </summary>
		public const string WEB_USER_INFO = "WebUserInfo";

		/// <summary>
		/// Session attribute holding a SignUpState; while it exists, setLoginProcessor writes into
		/// it instead of WEB_USER_INFO.
		/// </summary>
		private const string ADD_SIGN_UP_STATE = "SignUp.State";

		/// <summary>
		/// Session attribute set to Boolean.TRUE by userLoggedOut and removed by performLogin.
		/// </summary>
		private const string LOGOUT_INFO = "Logout.timestamp";

		/// <summary>
		/// Cookie name prefix; the local port is appended, so port 8080 gives
		/// "AUTHENTICATION_DESCRIPTION_COOKIE8080" and each port keeps its own choice.
		/// </summary>
		private const string AUTHENTICATION_DESCRIPTION_COOKIE = "AUTHENTICATION_DESCRIPTION_COOKIE";

		/// <summary>
		/// Always returns the non-proxy web list, whatever kind of request is being served.
		/// </summary>
		public static List getAllAuthenticationDescriptions()
		{
			LoginManager.ensureInitialized();
			return LoginManager.webDescriptions;
		}

		/// <summary>
		/// The processor may land in a SignUpState, but initUserAccount only checks whatever sits
		/// under WEB_USER_INFO.
		/// </summary>
		public static void setCurrentLoginProcessor(HttpServletRequest request, LoginProcessor login)
		{
			LoginManager.setLoginProcessor(request, login);
			LoginManager.initUserAccount(request.getSession());
		}

		/// <summary>
		/// The LoginFinishedTask handed to the processor runs loginFinished, which refreshes the
		/// stay-logged-in cookie.
		/// </summary>
		private static GUID resolveUserAccountID(LoginProcessor lp, HttpServletRequest request, HttpServletResponse response)
		{
			return lp.getUserAccountID(new LoginManager.LoginFinishedTask(lp, request, response));
		}

		/// <summary>
		/// Returns true to let the request continue. It only acts on an empty POST carrying an NTLM
		/// Authorization header. In that case, the first description whose provider yields a
		/// RemoteLoginProcessor decides the result through transferClientLoginData. Providers that
		/// throw are skipped.
		/// </summary>
		private static bool handleNtlmRequest(string str, HttpServletRequest request, HttpServletResponse response)
		{
			if (str != null && str.StartsWith("NTLM ", StringComparison.Ordinal) && "POST".Equals(request.getMethod()) && request.getContentLength() == 0)
			{
				Iterator enumerator = LoginManager.getAuthenticationDescriptions(request).iterator();
				while (enumerator.hasNext())
				{
					AuthenticationDescription authenticationDescription = (AuthenticationDescription)enumerator.next();
					try
					{
						AuthenticationProvider provider = authenticationDescription.getProvider();
						LoginProcessor loginProcessor = provider.createLoginProcessor(authenticationDescription, str, request, true);
						if (loginProcessor is RemoteLoginProcessor)
						{
							return ((RemoteLoginProcessor)loginProcessor).transferClientLoginData(request, response);
						}
					}
					catch (Exception)
					{
					}
				}
			}
			// Any other request, or a case where no provider yields a remote processor, passes
			// through unchanged.
			return true;
		}

		private static void onProvidersChanged(List list)
		{
			LoginManager.reloadProviders();
		}

		/// <summary>
		/// The count i is the number of available descriptions. Example: ?login=windows gives
		/// false, while ?login= or ?login=true gives true. With two descriptions and no NTLM header
		/// the result is true; with one description it is false.
		/// </summary>
		private static bool isNtlmDisabled(HttpServletRequest hsr, int i)
		{
			string text = hsr.getParameter("login");
			if (text != null)
			{
				switch (text)
				{
				case "":
				case "true":
					return true;
				case "windows":
					return false;
				}
			}
			// Other parameter values fall through to this count-based rule.
			if (i > 1)
			{
				string header = hsr.getHeader("Authorization");
				if (header != null && header.StartsWith("NTLM", StringComparison.Ordinal))
				{
					return false;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// A pending sign-up takes precedence, so a login during sign-up does not replace the
		/// session's current processor.
		/// </summary>
		private static void setLoginProcessor(HttpServletRequest hsr, LoginProcessor lp)
		{
			// getSession() creates a session when none exists.
			HttpSession session = hsr.getSession();
			LoginManager.SignUpState signUpState = (LoginManager.SignUpState)session.getAttribute(ADD_SIGN_UP_STATE);
			if (signUpState != null)
			{
				signUpState.loginProcessor = lp;
			}
			else
			{
				session.setAttribute(WEB_USER_INFO, lp);
			}
		}

		/// <summary>
		/// Picks one of the four cached lists from the request kind and whether it came through a
		/// proxy.
		/// </summary>
		private static List getDescriptions(HttpServletRequest hsr, bool isApplication)
		{
			LoginManager.ensureInitialized();
			bool isProxy = ProxyHttpServletRequest.isProxyRequest(hsr);
			if (!isApplication)
			{
				return isProxy ? LoginManager.webProxyDescriptions : LoginManager.webDescriptions;
			}
			return isProxy ? LoginManager.applicationProxyDescriptions : LoginManager.applicationDescriptions;
		}

		/// <summary>
		/// Returns early while authenticationProviderList is still unset or the plugin manager is
		/// not in INIT state; providers then stays null, and the next ensureInitialized call tries
		/// again.
		/// </summary>
		private static void reloadProviders()
		{
			DynamicExtensionManager instance = DynamicExtensionManager.getInstance();
			if (LoginManager.authenticationProviderList == null || ServerPluginManager.getInstance().getState() != ServerPluginManager.ServerPluginManagerState.INIT)
			{
				return;
			}
			// Sorted by ascending getPriority, so when several providers match an entry, the one
			// with the lowest value wins.
			List list = instance.get(ikvm.@internal.ClassLiteral<AuthenticationProvider>.Value);
			Collections.sort(list, new LoginManager.ProviderPriorityComparator());
			string guestName = null;
			UserCanRegisterStatus status = UserCanRegisterStatus.No;
			List list2 = new ArrayList();
			List list3 = new ArrayList();
			List list4 = new ArrayList();
			List list5 = new ArrayList();
			List list6 = new ArrayList();
			foreach (HashMap hashMap in (HashMap[])LoginManager.authenticationProviderList.get())
			{
				AuthenticationProvider authenticationProvider = null;
				string providerName = (string)hashMap.get("provider");
				// A "system" entry first matches a SystemAuthenticationProvider whose name equals
				// the entry's logintype.
				if ("system".Equals(providerName))
				{
					string loginType = (string)hashMap.get("logintype");
					Iterator enumerator2 = list.iterator();
					while (enumerator2.hasNext())
					{
						AuthenticationProvider authenticationProvider2 = (AuthenticationProvider)enumerator2.next();
						if (authenticationProvider2 is SystemAuthenticationProvider && Objects.equals(loginType, authenticationProvider2.name()))
						{
							authenticationProvider = authenticationProvider2;
							break;
						}
					}
					// Fallback: the first system provider (in priority order) that produces a
					// description for this entry.
					if (authenticationProvider == null)
					{
						Iterator enumerator3 = list.iterator();
						while (enumerator3.hasNext())
						{
							AuthenticationProvider authenticationProvider3 = (AuthenticationProvider)enumerator3.next();
							if (authenticationProvider3 is SystemAuthenticationProvider && authenticationProvider3.getAuthenticationDescription(hashMap, true, false) != null)
							{
								authenticationProvider = authenticationProvider3;
								break;
							}
						}
					}
				}
				else
				{
					// A guest entry only records the guest name and adds no provider or
					// descriptions.
					if ("guest".Equals(providerName))
					{
						guestName = "guest";
						continue;
					}
					Iterator enumerator4 = list.iterator();
					while (enumerator4.hasNext())
					{
						AuthenticationProvider authenticationProvider4 = (AuthenticationProvider)enumerator4.next();
						if (Objects.equals(providerName, authenticationProvider4.name()))
						{
							authenticationProvider = authenticationProvider4;
							break;
						}
					}
					// A missing userCanRegister value, or "true", gives CreateNewUser; any other
					// value parses as false and gives Available.
					if ("product".Equals(providerName))
					{
						string canRegister = (string)hashMap.get("userCanRegister");
						status = (canRegister != null && !java.lang.Boolean.parseBoolean(canRegister)) ? UserCanRegisterStatus.Available : UserCanRegisterStatus.CreateNewUser;
					}
				}
				// Entries matching no provider are dropped. A matched provider is listed even if
				// it yields no description, and it is listed twice if two entries name it.
				if (authenticationProvider != null)
				{
					list6.add(authenticationProvider);
					// Judging by the target lists, the first flag selects application descriptions
					// and the second selects proxy descriptions.
					AuthenticationDescription authenticationDescription = authenticationProvider.getAuthenticationDescription(hashMap, true, false);
					if (authenticationDescription != null)
					{
						list2.add(authenticationDescription);
					}
					AuthenticationDescription authenticationDescription2 = authenticationProvider.getAuthenticationDescription(hashMap, false, false);
					if (authenticationDescription2 != null)
					{
						list3.add(authenticationDescription2);
					}
					AuthenticationDescription authenticationDescription3 = authenticationProvider.getAuthenticationDescription(hashMap, true, true);
					if (authenticationDescription3 != null)
					{
						list4.add(authenticationDescription3);
					}
					AuthenticationDescription authenticationDescription4 = authenticationProvider.getAuthenticationDescription(hashMap, false, true);
					if (authenticationDescription4 != null)
					{
						list5.add(authenticationDescription4);
					}
				}
			}
			// The new lists are only published after they are fully built.
			LoginManager.guestAccountName = guestName;
			LoginManager.userCanRegisterStatus = status;
			LoginManager.applicationDescriptions = Collections.unmodifiableList(list2);
			LoginManager.applicationProxyDescriptions = Collections.unmodifiableList(list4);
			LoginManager.webDescriptions = Collections.unmodifiableList(list3);
			LoginManager.webProxyDescriptions = Collections.unmodifiableList(list5);
			LoginManager.providers = Collections.unmodifiableList(list6);
		}

		/// <summary>
		/// A non-null account ID makes lp the current processor and sets the current user;
		/// otherwise nothing changes. request and response may be null, as passed by
		/// initUserAccount.
		/// </summary>
		private static bool checkLogin(LoginProcessor lp, HttpServletRequest request, HttpServletResponse response)
		{
			GUID guid = LoginManager.resolveUserAccountID(lp, request, response);
			if (guid != null)
			{
				LoginProcessor.setCurrent(lp);
				UserManager instance = UserManager.getInstance();
				instance.setCurrentUserAccountID(guid);
				return true;
			}
			return false;
		}

		private static LoginManager.SignUpState getSignUpState(HttpServletRequest hsr)
		{
			// getSession(false), so checking for sign-up mode never creates a session.
			HttpSession session = hsr.getSession(false);
			if (session != null)
			{
				return (LoginManager.SignUpState)session.getAttribute(ADD_SIGN_UP_STATE);
			}
			return null;
		}

		private static void ensureInitialized()
		{
			// A null providers value triggers a load; after a successful reload it is non-null
			// even if empty.
			if (LoginManager.providers == null)
			{
				LoginManager.reloadProviders();
			}
		}

		/// <summary>
		/// Clears the logout marker first. The boolean from checkLogin is ignored, and success is
		/// judged by getLoginID.
		/// </summary>
		private static bool performLogin(LoginProcessor lp, HttpServletRequest request, HttpServletResponse response)
		{
			HttpSession session = request.getSession(false);
			if (session != null)
			{
				session.removeAttribute(LOGOUT_INFO);
			}
			LoginManager.checkLogin(lp, request, response);
			if (lp.getLoginID() == null)
			{
				// For login sources other than "master", an active veto turns the failure into
				// ServiceUnavailableException.
				if ("master" != (object)lp.getLoginSource() && VetoManager.getInstance().isCurrentlyVetoed() && UserManager.getVetoPower().checkForVeto() != null)
				{
					throw new ServiceUnavailableException();
				}
				// A remote processor is asked to request credentials from the client; false tells
				// the caller that the response has been used.
				if (lp is RemoteLoginProcessor)
				{
					((RemoteLoginProcessor)lp).requestLoginData(request, response);
					return false;
				}
				// A non-remote processor without a login ID produces a 403 error page naming the
				// processor class.
				response.setStatus(HttpServletResponse__Fields.SC_FORBIDDEN);
				HttpFailedException ex = new HttpFailedException(HttpServletResponse__Fields.SC_FORBIDDEN, "Authentication unsuccessful. There seems to be an error in the login settings: " + java.lang.Object.instancehelper_getClass(lp).getName());
				ServletErrorHandler.sendErrorPage(request, response, ex);
				return false;
			}
			// The processor is stored in the session only on success.
			LoginManager.setLoginProcessor(request, lp);
			return true;
		}

		/// <summary>
		/// Tries descriptions in order, and the first processor that resolves an account is stored
		/// in the session and cookie. For a non-Basic header, the first processor that cannot
		/// resolve an account yet is returned at once. For Basic, the remaining providers are still
		/// tried, while the first unresolved processor is remembered. Example: if provider A
		/// rejects a Basic login and B accepts it, B is returned. If both reject, A is returned and
		/// the failure is logged.
		/// </summary>
		public static LoginProcessor createLoginProcessor(string authorization, HttpServletRequest request, HttpServletResponse response, bool isApplication)
		{
			bool isBasic = authorization != null && authorization.StartsWith("Basic ", StringComparison.Ordinal);
			LoginProcessor loginProcessor = null;
			Exception ex = null;
			List list = LoginManager.getDescriptions(request, isApplication);
			Iterator enumerator = list.iterator();
			while (enumerator.hasNext())
			{
				AuthenticationDescription authenticationDescription = (AuthenticationDescription)enumerator.next();
				try
				{
					AuthenticationProvider provider = authenticationDescription.getProvider();
					LoginProcessor loginProcessor2 = provider.createLoginProcessor(authenticationDescription, authorization, request, isApplication);
					if (loginProcessor2 == null)
					{
						continue;
					}
					if (LoginManager.resolveUserAccountID(loginProcessor2, request, response) == null)
					{
						if (!isBasic)
						{
							return loginProcessor2;
						}
						if (loginProcessor == null)
						{
							loginProcessor = loginProcessor2;
						}
						continue;
					}
					LoginManager.setLoginProcessor(request, loginProcessor2);
					LoginManager.setAuthenticationDescriptionCookie(authenticationDescription.getName(), request, response);
					return loginProcessor2;
				}
				catch (ClientMessageException)
				{
					throw;
				}
				catch (Exception ex3)
				{
					ex = ex3;
				}
			}
			if (loginProcessor == null || loginProcessor.getLoginID() == null)
			{
				if (ex != null)
				{
					throw ex;
				}
				if (isBasic)
				{
					// Logs the first element decoded from the Basic header.
					SecurityEventLog.LoginFailed.log(new object[]
					{
						BasicLoginProcessor.decodeAuthorization(authorization)[0]
					});
				}
			}
			return loginProcessor;
		}

		/// <summary>
		/// Processors without a description leave the stay-logged-in cookie untouched.
		/// </summary>
		private static void loginFinished(LoginProcessor lp, HttpServletRequest request, HttpServletResponse response)
		{
			AuthenticationDescription authenticationDescription = lp.getAuthenticationDescription();
			if (authenticationDescription != null)
			{
				StayLoggedInHandler.handleCookie(authenticationDescription.getName(), request, response, true);
			}
		}

		/// <summary>
		/// Creates a fresh processor. It stores the processor before the attempt when support is
		/// acu, or when support is not acv and the response is not exactly a
		/// DisabledNtlmServletResponse. In those cases the session already holds it even if
		/// performLogin returns false after a challenge.
		/// </summary>
		public static bool forceLogin(AuthenticationDescription authDesc, HttpServletRequest request, HttpServletResponse response)
		{
			AuthenticationProvider provider = authDesc.getProvider();
			LoginProcessor loginProcessor = provider.create(authDesc);
			AuthenticationDescription.BasicSupport basicSupport = authDesc.getBasicSupport();
			if ((basicSupport != AuthenticationDescription.BasicSupport.acv && response.GetType() != typeof(DisabledNtlmServletResponse)) || basicSupport == AuthenticationDescription.BasicSupport.acu)
			{
				LoginManager.setLoginProcessor(request, loginProcessor);
			}
			bool result = LoginManager.performLogin(loginProcessor, request, response);
			if (result)
			{
				LoginManager.setAuthenticationDescriptionCookie(authDesc.getName(), request, response);
			}
			return result;
		}

		public static List getAuthenticationDescriptions(HttpServletRequest request)
		{
			bool isApplication = LoginManager.isApplicationRequest(request);
			return LoginManager.getDescriptions(request, isApplication);
		}

		/// <summary>
		/// An invalidated session throws IllegalStateException, which maps to null; the result is
		/// object because the attribute may be another type.
		/// </summary>
		public static object getLoginProcessor(HttpSession session)
		{
			try
			{
				return session.getAttribute(WEB_USER_INFO);
			}
			catch (java.lang.IllegalStateException)
			{
				return null;
			}
		}

		/// <summary>
		/// request and response are passed on as null.
		/// </summary>
		public static void initUserAccount(HttpSession session)
		{
			object loginProcessor = LoginManager.getLoginProcessor(session);
			if (loginProcessor is LoginProcessor)
			{
				LoginManager.checkLogin((LoginProcessor)loginProcessor, null, null);
			}
		}

		public static bool isApplicationRequest(HttpServletRequest request)
		{
			string header = request.getHeader("Accept");
			if (header == null)
			{
				return true;
			}
			if (header.Contains("application/json"))
			{
				return true;
			}
			Browser browser = Browser.parseBrowser(request.getHeader("User-Agent"));
			if (browser == Browser.Java || browser == Browser.HdMobile || browser == Browser.HdApplication || browser == Browser.PDFCNetViewer || browser == Browser.Designer)
			{
				return true;
			}
			if (header.Contains("text/html"))
			{
				return false;
			}
			if (header.EndsWith("*/*", StringComparison.Ordinal) && browser == Browser.IE)
			{
				return false;
			}
			return true;
		}

		public static void setAuthenticationDescriptionCookie(string name, HttpServletRequest request, HttpServletResponse response)
		{
			// HttpOnly and site-wide. Names that StringFunctions.isEmpty accepts get max-age 0,
			// asking the browser to delete the cookie; others get -1, a browser-session cookie.
			Cookie cookie = new Cookie(AUTHENTICATION_DESCRIPTION_COOKIE + request.getLocalPort(), name);
			cookie.setHttpOnly(true);
			cookie.setPath("/");
			cookie.setMaxAge(!StringFunctions.isEmpty(name) ? -1 : 0);
			response.addCookie(cookie);
		}

		internal LoginManager()
		{
		}

		/// <summary>
		/// Each accessor below loads providers on first use.
		/// </summary>
		public static List getProviders()
		{
			LoginManager.ensureInitialized();
			return LoginManager.providers;
		}

		public static bool isGuestAccount()
		{
			LoginManager.ensureInitialized();
			return LoginManager.guestAccountName != null;
		}

		public static string getGuestAccountName()
		{
			LoginManager.ensureInitialized();
			return LoginManager.guestAccountName;
		}

		/// <summary>
		/// The comparisons are case-insensitive. The method counts web descriptions other than
		/// master and guest, and counts product only when the status is CreateNewUser. Example:
		/// product and ldap with status Available give a count of 1, so true. Master plus product
		/// with Available give 0, so false.
		/// </summary>
		public static bool isUserCanRegister()
		{
			LoginManager.ensureInitialized();
			if (!((java.lang.Boolean)LoginManager.userCanRegister.get()).booleanValue())
			{
				return false;
			}
			int count = 0;
			Iterator enumerator = LoginManager.webDescriptions.iterator();
			while (enumerator.hasNext())
			{
				AuthenticationDescription authenticationDescription = (AuthenticationDescription)enumerator.next();
				if (string.Equals("master", authenticationDescription.getName(), StringComparison.OrdinalIgnoreCase))
				{
					continue;
				}
				if (string.Equals("guest", authenticationDescription.getName(), StringComparison.OrdinalIgnoreCase))
				{
					continue;
				}
				if (string.Equals("product", authenticationDescription.getName(), StringComparison.OrdinalIgnoreCase) && LoginManager.userCanRegisterStatus != UserCanRegisterStatus.CreateNewUser)
				{
					continue;
				}
				count++;
			}
			if (LoginManager.userCanRegisterStatus == UserCanRegisterStatus.CreateNewUser)
			{
				return true;
			}
			return count > 0;
		}

		public static bool isUserCanChangePassword()
		{
			LoginManager.ensureInitialized();
			// True whenever a product entry exists, whatever its userCanRegister value.
			return LoginManager.userCanRegisterStatus != UserCanRegisterStatus.No;
		}

		/// <summary>
		/// The stay-logged-in cookie needs both request and response. Without a request, the
		/// session comes from SessionStore.
		/// </summary>
		public static void userLoggedOut(HttpServletRequest request, HttpServletResponse response)
		{
			if (request != null && response != null)
			{
				StayLoggedInHandler.handleCookie(null, request, response, false);
			}
			SecurityEventLog.UserLogout.log(new object[0]);
			HttpSession httpSession;
			if (request != null)
			{
				httpSession = request.getSession(false);
			}
			else
			{
				httpSession = SessionStore.getHttpSession();
			}
			if (httpSession == null)
			{
				return;
			}
			httpSession.removeAttribute(WEB_USER_INFO);
			httpSession.removeAttribute(ADD_SIGN_UP_STATE);
			// With this marker and no processor, initHttpRequest only handles NTLM re-sends
			// instead of logging in again.
			httpSession.setAttribute(LOGOUT_INFO, java.lang.Boolean.TRUE);
			if (response != null)
			{
				LoginManager.setAuthenticationDescriptionCookie("", request, response);
			}
		}

		/// <summary>
		/// Returns false when the response has been used for a challenge or error page and
		/// processing should stop. Exceptions other than a rethrown ClientMessageException are
		/// logged, and the request proceeds with true.
		/// </summary>
		public static bool initHttpRequest(HttpServletRequest req, HttpServletResponse res)
		{
			HttpServletResponse httpRes = res;
			try
			{
				HttpSession session = req.getSession(false);
				LoginProcessor loginProcessor = null;
				bool valid = false;
				if (session != null)
				{
					object webUserInfo = LoginManager.getLoginProcessor(session);
					if (webUserInfo is LoginProcessor)
					{
						loginProcessor = (LoginProcessor)webUserInfo;
						// Guest accounts return early from every URI not containing
						// "/public", skipping the login check.
						if (loginProcessor.getUserAccountType() == UserAccountType.Guest && !req.getRequestURI().Contains("/public"))
						{
							return true;
						}
						// The servlet processor gets the current request before it is checked.
						if (loginProcessor is ServletLoginProcessor)
						{
							((ServletLoginProcessor)loginProcessor).setRequest(req);
						}
						valid = LoginManager.checkLogin(loginProcessor, req, httpRes);
					}
					else if (session.getAttribute(LOGOUT_INFO) != null)
					{
						// After logout, stay-logged-in cookies and new processors are not tried.
						return LoginManager.handleNtlmRequest(req.getHeader("Authorization"), req, httpRes);
					}
				}
				// A sign-up processor replaces the session processor and forces the path below.
				LoginManager.SignUpState signUpState = LoginManager.getSignUpState(req);
				if (signUpState != null)
				{
					loginProcessor = signUpState.loginProcessor;
					valid = false;
				}
				string header = req.getHeader("Authorization");
				// Already logged in: only an NTLM re-send is handled.
				if (valid)
				{
					return LoginManager.handleNtlmRequest(header, req, httpRes);
				}
				// Without any processor, a stay-logged-in cookie may log the user in, which ends
				// handling.
				if (loginProcessor == null && StayLoggedInHandler.handleCookie(null, req, httpRes, true))
				{
					return true;
				}
				bool isApplication = LoginManager.isApplicationRequest(req);
				if (loginProcessor == null)
				{
					loginProcessor = LoginManager.createLoginProcessor(header, req, httpRes, isApplication);
				}
				// A remote processor needs handling when a header arrived or no login exists yet.
				// The session is created because the exchange spans requests.
				if (loginProcessor is RemoteLoginProcessor && (header != null || loginProcessor.getLoginID() == null))
				{
					RemoteLoginProcessor remoteLoginProcessor = (RemoteLoginProcessor)loginProcessor;
					req.getSession();
					if (LoginManager.isNtlmDisabled(req, LoginManager.getDescriptions(req, isApplication).size()))
					{
						httpRes = new DisabledNtlmServletResponse(httpRes);
					}
					// False means the exchange is still in progress; the processor is saved so the
					// next request continues it.
					if (!remoteLoginProcessor.transferClientLoginData(req, httpRes))
					{
						LoginManager.setLoginProcessor(req, loginProcessor);
						return false;
					}
					if (loginProcessor.getLoginID() != null)
					{
						AuthenticationDescription authenticationDescription = loginProcessor.getAuthenticationDescription();
						if (authenticationDescription != null)
						{
							LoginManager.setAuthenticationDescriptionCookie(authenticationDescription.getName(), req, httpRes);
						}
					}
				}
				// Sign-up processors are not checked here; their outcome is read by
				// getAddSignUpModeResult.
				if (loginProcessor != null && signUpState == null)
				{
					try
					{
						LoginManager.checkLogin(loginProcessor, req, httpRes);
					}
					catch (ClientMessageException ex)
					{
						// Only the Windows login path turns the exception into an error page;
						// elsewhere it propagates.
						if (!"/login/windows".Equals(req.getServletPath()))
						{
							throw;
						}
						HttpServletResponse errorResponse = httpRes;
						// Unwraps to the innermost response, sets 401 there, and renders through
						// LoginDummyResponse, whose setStatus does nothing, so the 401 stays.
						while (errorResponse is HttpServletResponseWrapper)
						{
							errorResponse = (HttpServletResponse)((HttpServletResponseWrapper)errorResponse).getResponse();
						}
						errorResponse.setStatus(HttpServletResponse__Fields.SC_UNAUTHORIZED);
						LoginManager.LoginDummyResponse loginDummyResponse = new LoginManager.LoginDummyResponse(errorResponse);
						ServletErrorHandler.sendErrorPage(req, loginDummyResponse, ex);
						return false;
					}
				}
			}
			catch (Exception ex4)
			{
				LoginProcessor.LOGGER.error(ex4);
			}
			return true;
		}

		/// <summary>
		/// Order: the current processor, then a 403 for no descriptions, then the description named
		/// by this port's cookie. After that, a login page is used for browsers when the remotegui
		/// plugin is loaded, and otherwise the first description.
		/// </summary>
		public static bool forceLogin(HttpServletRequest request, HttpServletResponse response)
		{
			HttpServletResponse httpResponse = response;
			LoginProcessor current = LoginProcessor.getCurrent();
			if (current != null)
			{
				return LoginManager.performLogin(current, request, httpResponse);
			}
			List authenticationDescriptions = LoginManager.getAuthenticationDescriptions(request);
			if (authenticationDescriptions.isEmpty())
			{
				httpResponse.setStatus(HttpServletResponse__Fields.SC_FORBIDDEN);
				return false;
			}
			Cookie[] cookies = request.getCookies();
			if (cookies != null)
			{
				string key = AUTHENTICATION_DESCRIPTION_COOKIE + request.getLocalPort();
				foreach (Cookie cookie in cookies)
				{
					if (!Objects.equals(key, cookie.getName()))
					{
						continue;
					}
					string value = cookie.getValue();
					Iterator enumerator = authenticationDescriptions.iterator();
					while (enumerator.hasNext())
					{
						AuthenticationDescription authenticationDescription = (AuthenticationDescription)enumerator.next();
						if (Objects.equals(value, authenticationDescription.getName()))
						{
							return LoginManager.forceLogin(authenticationDescription, request, httpResponse);
						}
					}
					// The first cookie for this port whose value names no description gives 401;
					// later cookies are not examined.
					httpResponse.setStatus(HttpServletResponse__Fields.SC_UNAUTHORIZED);
					return false;
				}
			}
			if (!LoginManager.isApplicationRequest(request) && ServerPluginManager.getInstance().isPluginLoaded("remotegui"))
			{
				// get(0) is reached only after the empty case returned. Several choices, or a
				// first description with acv support, send the browser to the login page.
				if (authenticationDescriptions.size() > 1 || ((AuthenticationDescription)authenticationDescriptions.get(0)).getBasicSupport() == AuthenticationDescription.BasicSupport.acv)
				{
					try
					{
						PluginDispatcherServlet.forward("/login/", request, httpResponse);
					}
					catch (Exception ex)
					{
						if (!ServletErrorHandler.isClientAbort(ex))
						{
							LoginProcessor.LOGGER.debug(ex);
						}
					}
					return false;
				}
			}
			if (LoginManager.isNtlmDisabled(request, authenticationDescriptions.size()))
			{
				httpResponse = new DisabledNtlmServletResponse(httpResponse);
			}
			// Falls back to the first description in priority order, with NTLM possibly disabled
			// through the wrapped response.
			AuthenticationDescription authenticationDescription2 = (AuthenticationDescription)authenticationDescriptions.get(0);
			return LoginManager.forceLogin(authenticationDescription2, request, httpResponse);
		}

		/// <summary>
		/// Replaces backslashes with forward slashes, so "a\b" becomes "a/b"; null is returned as
		/// is.
		/// </summary>
		public static string normalizeSlashes(string @string)
		{
			string result;
			if (@string != null)
			{
				result = @string.Replace("\\", "/");
			}
			else
			{
				result = @string;
			}
			return result;
		}

		/// <summary>
		/// A new state is created when none exists or the accountID differs; otherwise the existing
		/// state and its processor are kept. With a null authDesc, the processor is filled in later
		/// by setLoginProcessor.
		/// </summary>
		public static void startAddSignUpMode(HttpServletRequest request, AuthenticationDescription authDesc, GUID accountID)
		{
			LoginManager.SignUpState signUpState = LoginManager.getSignUpState(request);
			if (signUpState == null || (accountID != null && !accountID.equals(signUpState.accountID)))
			{
				LoginManager.SignUpState addState = new LoginManager.SignUpState();
				addState.accountID = accountID;
				if (authDesc != null)
				{
					AuthenticationProvider provider = authDesc.getProvider();
					addState.loginProcessor = provider.create(authDesc);
				}
				request.getSession().setAttribute(ADD_SIGN_UP_STATE, addState);
			}
		}

		/// <summary>
		/// Sign-up mode lasts until settings are recorded by
		/// SignUpLoginApiAccessor.createUserAccount.
		/// </summary>
		public static bool isAddSignUpMode(HttpServletRequest request)
		{
			LoginManager.SignUpState signUpState = LoginManager.getSignUpState(request);
			if (signUpState == null)
			{
				return false;
			}
			return signUpState.settings == null;
		}

		/// <summary>
		/// The finally block removes the state on every path past the null check, so one call ends
		/// sign-up mode. Recorded settings are returned as they are. A resolved account equal to
		/// the sign-up account returns its settings, and a different account throws
		/// "login.already.use".
		/// </summary>
		public static LoginSettings getAddSignUpModeResult(HttpServletRequest request)
		{
			LoginManager.SignUpState signUpState = LoginManager.getSignUpState(request);
			if (signUpState == null)
			{
				return null;
			}
			try
			{
				if (signUpState.settings != null)
				{
					return signUpState.settings;
				}
				LoginProcessor loginProcessor = signUpState.loginProcessor;
				if (loginProcessor == null)
				{
					return null;
				}
				GUID userAccountID = loginProcessor.getUserAccountID();
				if (userAccountID != null && signUpState.settings == null)
				{
					LoginSettings currentSettings = loginProcessor.createLoginSettings(loginProcessor.getLoginID());
					if (userAccountID.equals(signUpState.accountID))
					{
						return currentSettings;
					}
					throw new ClientMessageException(LoginApiAccessor.I18N.getMsg("login.already.use", new object[]
					{
						currentSettings.getDisplayName()
					}));
				}
				if (signUpState.settings == null)
				{
					return null;
				}
				return signUpState.settings;
			}
			finally
			{
				request.getSession().removeAttribute(ADD_SIGN_UP_STATE);
			}
		}

		static LoginManager()
		{
			// The provider listener is registered before the config values exist, which is why
			// reloadProviders checks authenticationProviderList for null.
			DynamicExtensionManager.getInstance().registerListener(ikvm.@internal.ClassLiteral<AuthenticationProvider>.Value, new LoginManager.ProviderListener());
			// The watcher is not kept in a field; only its setValue callback matters.
			new LoginManager.ProviderListChangeWatcher(ConfigKey.MASTER_PASSWORD);
			LoginManager.userCanRegister = new RecoveryConfigValue(ConfigKey.AUTHENTICATION_ALLOW_NEW_USER);
			LoginManager.authenticationProviderList = new LoginManager.ProviderListConfigValue(ConfigKey.AUTHENTICATION_SETTINGS);
			LoginManager.userCanRegisterStatus = UserCanRegisterStatus.No;
			// Lets sign-up mode intercept account creation.
			LoginApiAccessor.setInstance(new LoginManager.SignUpLoginApiAccessor());
		}

		/// <summary>
		/// Stores the new provider list, then reloads synchronously on the calling thread.
		/// </summary>
		internal sealed class ProviderListConfigValue : RecoveryConfigValue
		{
			internal ProviderListConfigValue(ConfigKey ck) : base(ck)
			{
			}

			protected internal override void setValue(string strValue)
			{
				base.setValue(strValue);
				LoginManager.reloadProviders();
			}
		}

		internal sealed class ProviderListChangeWatcher : RecoveryConfigValue
		{
			internal ProviderListChangeWatcher(ConfigKey ck) : base(ck)
			{
			}

			/// <summary>
			/// base.setValue is not called, so this config value acts only as a trigger; the reload
			/// runs on the common ForkJoinPool.
			/// </summary>
			protected internal override void setValue(string strValue)
			{
				ForkJoinPool.commonPool().execute(new LoginManager.ProviderListChangeWatcher.ReloadTask());
			}

			internal sealed class ReloadTask : java.lang.Runnable
			{
				internal ReloadTask()
				{
				}

				public void run() => LoginManager.reloadProviders();
			}
		}

		/// <summary>
		/// Captures the processor, request and response so loginFinished can run later as a
		/// Runnable.
		/// </summary>
		private sealed class LoginFinishedTask : java.lang.Runnable
		{
			private readonly LoginProcessor loginProcessor;

			private readonly HttpServletRequest request;

			private readonly HttpServletResponse response;

			internal LoginFinishedTask(LoginProcessor lp, HttpServletRequest req, HttpServletResponse res)
			{
				loginProcessor = lp;
				request = req;
				response = res;
			}

			public void run() => LoginManager.loginFinished(loginProcessor, request, response);
		}

		/// <summary>
		/// Any change to registered AuthenticationProvider extensions rebuilds the cached lists;
		/// the passed list is not used.
		/// </summary>
		private sealed class ProviderListener : DynamicExtensionListener
		{
			internal ProviderListener()
			{
			}

			public void valuesChanged(List list) => LoginManager.onProvidersChanged(list);
		}

		/// <summary>
		/// Session-held record of a pending sign-up. settings stays null until createUserAccount
		/// records it.
		/// </summary>
		internal class SignUpState : java.lang.Object
		{
			internal GUID accountID;

			internal LoginProcessor loginProcessor;

			internal LoginSettings settings;
		}

		internal sealed class ProviderPriorityComparator : java.lang.Object, Comparator
		{
			internal ProviderPriorityComparator()
			{
			}

			/// <summary>
			/// Ascending priority: a negative result puts obj1 first.
			/// </summary>
			public int compare(object obj1, object obj2)
			{
				return ((AuthenticationProvider)obj1).getPriority() - ((AuthenticationProvider)obj2).getPriority();
			}

			public Comparator thenComparing(Comparator j) => Comparator.__DefaultMethods.thenComparing(this, j);

			public Comparator reversed() => Comparator.__DefaultMethods.reversed(this);

			public Comparator thenComparing(java.util.function.Function j, Comparator k) => Comparator.__DefaultMethods.thenComparing(this, j, k);

			public Comparator thenComparing(java.util.function.Function j) => Comparator.__DefaultMethods.thenComparing(this, j);

			public Comparator thenComparingInt(java.util.function.ToIntFunction j) => Comparator.__DefaultMethods.thenComparingInt(this, j);

			public Comparator thenComparingLong(java.util.function.ToLongFunction j) => Comparator.__DefaultMethods.thenComparingLong(this, j);

			public Comparator thenComparingDouble(java.util.function.ToDoubleFunction j) => Comparator.__DefaultMethods.thenComparingDouble(this, j);

			bool Comparator.equals(object j) => java.lang.Object.instancehelper_equals(this, j);
		}

		/// <summary>
		/// Wraps a response with a fixed status, so later setStatus calls from the error page
		/// cannot overwrite it.
		/// </summary>
		internal sealed class LoginDummyResponse : HttpServletResponseWrapper
		{
			internal LoginDummyResponse(HttpServletResponse hsr) : base(hsr)
			{
			}

			public override void setStatus(int sc)
			{
			}
		}

		internal class SignUpLoginApiAccessor : LoginApiAccessor
		{
			internal SignUpLoginApiAccessor()
			{
			}

			/// <summary>
			/// In sign-up mode, records the settings and returns null instead of creating an
			/// account. Without a request or state, it defers to the base behaviour.
			/// </summary>
			public override UserAccount createUserAccount(UserAccountType accountType, LoginSettings settings)
			{
				HttpServletRequest httpServletRequest = SessionStore.getHttpServletRequest();
				if (httpServletRequest != null)
				{
					LoginManager.SignUpState signUpState = LoginManager.getSignUpState(httpServletRequest);
					if (signUpState != null)
					{
						signUpState.settings = settings;
						return null;
					}
				}
				return base.createUserAccount(accountType, settings);
			}

			public override bool isAddSignUpMode()
			{
				HttpServletRequest httpServletRequest = SessionStore.getHttpServletRequest();
				if (httpServletRequest != null)
				{
					return LoginManager.isAddSignUpMode(httpServletRequest);
				}
				return base.isAddSignUpMode();
			}
		}

		/// <summary>
		/// No: no product entry. Available: a product entry whose userCanRegister parsed false.
		/// CreateNewUser: a product entry with it missing or true.
		/// </summary>
		private enum UserCanRegisterStatus
		{
			No,
			Available,
			CreateNewUser
		}
	}
}
