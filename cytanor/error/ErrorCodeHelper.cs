/*
 * Classifies exceptions into HTTP outcomes by looking up the integer code an exception exposes
 * through HasErrorCode in five static sorted int arrays: unauthorized, not found, forbidden,
 * service unavailable and hide-stack-trace. getHttpStatusCode runs the category checks in a fixed
 * order, each through containsErrorCode's binary search. The add methods grow a category at
 * runtime by swapping in a new sorted copy under the class monitor. A separate map records the
 * code number of each constant registered from ErrorCode enums, and register throws when two
 * constants claim the same number. getBundle resolves resource bundles for the calling thread's
 * client locale.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.classloader;
using cytanor.http.error;
using cytanor.http.servlet;
using cytanor.permissions.url;
using cytanor.plugin.veto;
using java.io;
using java.lang;
using java.util;
using javax.annotation;
using javax.servlet.http;

namespace cytanor.error
{
	/// <summary>
	/// Central registry of error codes plus the per-category code sets used to classify exceptions
	/// that carry a code.
	/// </summary>
	[SourceFile("SourceFile")]
	public class ErrorCodeHelper : java.lang.Object
	{
		/// <summary>
		/// Maps each code number to the ErrorCode constant that register stored for it; register
		/// uses put's return value to spot numbers already taken.
		/// </summary>
		[Modifiers(Modifiers.Static | Modifiers.Final)]
		[Signature("Ljava/util/HashMap<Ljava/lang/Integer;Lcom/solrivik/error/ErrorCode;>;")]
		internal static java.util.HashMap registeredCodes;

		/// <summary>
		/// Each category array is kept sorted ascending because lookups use binary search; only
		/// addCode may replace them.
		/// </summary>
		private static int[] noStackCodes;

		/// <summary>
		/// Codes that getHttpStatusCode turns into 401; this set is checked before every other
		/// category.
		/// </summary>
		private static int[] unauthorizedCodes;

		/// <summary>
		/// Codes turned into 403, consulted only after the unauthorized and not-found checks fail.
		/// </summary>
		private static int[] forbiddenCodes;

		/// <summary>
		/// Codes turned into 404; isNotFoundCode also accepts a FileNotFoundException whose code is
		/// not in this set.
		/// </summary>
		private static int[] notFoundCodes;

		/// <summary>
		/// Codes turned into 503, checked last of the four status sets.
		/// </summary>
		private static int[] serviceUnavailableCodes;

		[LineNumberTable(new byte[]
		{
			159, 136, 98, 139, 153,
			159, 7, 153, 153
		})]
		static ErrorCodeHelper()
		{
			// The map starts empty and is filled only by register. Each category begins with one
			// or two base codes, and a one-element array already meets the sorted rule.
			ErrorCodeHelper.registeredCodes = new java.util.HashMap();
			// The same code starts in both the no-stack set and the forbidden set, so such errors
			// give 403 and also hide their trace.
			ErrorCodeHelper.noStackCodes = new int[]
			{
				BaseErrorCode.forbidden.getErrorCodeNumber()
			};
			ErrorCodeHelper.unauthorizedCodes = new int[]
			{
				BaseErrorCode.UserLoginRequired.getErrorCodeNumber(),
				BaseErrorCode.UserNotLoggedIn.getErrorCodeNumber()
			};
			ErrorCodeHelper.forbiddenCodes = new int[]
			{
				BaseErrorCode.forbidden.getErrorCodeNumber()
			};
			ErrorCodeHelper.notFoundCodes = new int[]
			{
				BaseErrorCode.AccessDeniedOrFileNotExists.getErrorCodeNumber()
			};
			ErrorCodeHelper.serviceUnavailableCodes = new int[]
			{
				BaseErrorCode.ServiceUnavailable.getErrorCodeNumber()
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(163)]
		public static bool isUnauthorizedCode(System.Exception th)
		{
			return ErrorCodeHelper.containsErrorCode(th, ErrorCodeHelper.unauthorizedCodes);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 92, 162, 105, 103,
			105, 103, 105, 103, 105,
			103, 105, 143
		})]
		public static int getHttpStatusCode(System.Exception th)
		{
			// The first matching category wins, so a code placed in both the unauthorized and
			// forbidden sets yields 401, and one in both the not-found and forbidden sets yields
			// 404.
			bool unauthorized = ErrorCodeHelper.isUnauthorizedCode(th);
			int result;
			if (unauthorized)
			{
				result = HttpServletResponse__Fields.SC_UNAUTHORIZED;
			}
			else
			{
				bool notFound = ErrorCodeHelper.isNotFoundCode(th);
				if (notFound)
				{
					result = HttpServletResponse__Fields.SC_NOT_FOUND;
				}
				else
				{
					bool forbidden = ErrorCodeHelper.isForbiddenCode(th);
					if (forbidden)
					{
						result = HttpServletResponse__Fields.SC_FORBIDDEN;
					}
					else
					{
						bool unavailable = ErrorCodeHelper.isServiceUnavailable(th);
						if (unavailable)
						{
							result = HttpServletResponse__Fields.SC_SERVICE_UNAVAILABLE;
						}
						else
						{
							// Reached only when no code set matched, so a code in any category
							// overrides the status an HttpFailedException carries; an exception
							// matching nothing here yields 500.
							bool httpFailed = th is HttpFailedException;
							if (httpFailed)
							{
								result = ((HttpFailedException)th).getHttpStatusCode();
							}
							else
							{
								result = HttpServletResponse__Fields.SC_INTERNAL_SERVER_ERROR;
							}
						}
					}
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 108, 130, 105, 131,
			114
		})]
		public static bool isHideStackTraceToUser([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] System.Exception th, [DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nullable;"
		})] HttpServletRequest request)
		{
			// A no-stack code hides the trace from every caller, local or remote.
			bool hideByCode = ErrorCodeHelper.isHideStackTraceToUser(th);
			bool result;
			if (hideByCode)
			{
				result = true;
			}
			else
			{
				string ip;
				if (request != null)
				{
					ip = request.getRemoteAddr();
				}
				else
				{
					// Without a request the check runs against the loopback address, so the
					// outcome then rests on how URLPermissionChecker judges that address.
					ip = "127.0.0.1";
				}
				// Traces are hidden from any address isLocalHost rejects; callers it accepts see
				// the trace unless the code is in the no-stack set.
				result = !URLPermissionChecker.isLocalHost(ip);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(153)]
		private static bool containsErrorCode(System.Exception t, int[] codes)
		{
			// Exceptions that do not implement HasErrorCode never match. Example: with codes [4,
			// 9], a code of 9 is found at index 1 and matches, while 5 returns -2 (insertion point
			// 1) and does not.
			int found;
			if (t is HasErrorCode)
			{
				// Arrays.binarySearch gives undefined results on an unsorted array; this relies on
				// the sorted-array rule.
				found = (Arrays.binarySearch(codes, ((HasErrorCode)t).getErrorCode()) >= 0 ? 1 : 0);
			}
			else
			{
				found = 0;
			}
			return (byte)found != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 115, 65, 77, 104,
			107, 100, 107, 101, 103,
			132
		})]
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synchronized)]
		private static int[] addCode(int[] codes, ErrorCode errorCode)
		{
			// Locks the same class monitor that the public add methods already hold; Monitor is
			// reentrant, so this nested enter succeeds.
			object obj = ikvm.@internal.ClassLiteral<ErrorCodeHelper>.Value;
			System.Threading.Monitor.Enter(obj);
			int[] result;
			try
			{
				int errorCodeNumber = errorCode.getErrorCodeNumber();
				bool missing = Arrays.binarySearch(codes, errorCodeNumber) < 0;
				// A code already in the set returns the same array unchanged, so adding a
				// duplicate changes nothing.
				if (missing)
				{
					int num = codes.Length;
					// Copying keeps the previous array unchanged for lookups that run at the same
					// time.
					int[] array = Arrays.copyOf(codes, num + 1);
					array[num] = errorCodeNumber;
					// Example: adding 5 to [2, 8] copies to [2, 8, 0], stores 5 at index 2 giving
					// [2, 8, 5], and sorting yields [2, 5, 8], keeping binary search valid.
					Arrays.sort(array);
					codes = array;
				}
				result = codes;
			}
			finally
			{
				System.Threading.Monitor.Exit(obj);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(173)]
		public static bool isForbiddenCode(System.Exception th)
		{
			return ErrorCodeHelper.containsErrorCode(th, ErrorCodeHelper.forbiddenCodes);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(127)]
		[Obsolete]
		[DeprecatedAttribute(new object[]
		{
			64,
			"Ljava/lang/Deprecated;"
		})]
		public static bool isHideStackTraceToUser(System.Exception th)
		{
			// Checks only the no-stack set and ignores the caller's address; the request-aware
			// overload calls this first.
			int found;
			if (th is HasErrorCode)
			{
				found = (Arrays.binarySearch(ErrorCodeHelper.noStackCodes, ((HasErrorCode)th).getErrorCode()) >= 0 ? 1 : 0);
			}
			else
			{
				found = 0;
			}
			return (byte)found != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(183)]
		public static bool isNotFoundCode(System.Exception th)
		{
			bool notFound;
			if (!ErrorCodeHelper.containsErrorCode(th, ErrorCodeHelper.notFoundCodes))
			{
				// A java.io.FileNotFoundException counts as not found even without a matching
				// code, which getHttpStatusCode turns into 404.
				notFound = (th is FileNotFoundException);
			}
			else
			{
				notFound = true;
			}
			return (byte)((notFound ? 1 : 0)) != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(193)]
		public static bool isServiceUnavailable(System.Exception th)
		{
			return ErrorCodeHelper.containsErrorCode(th, ErrorCodeHelper.serviceUnavailableCodes);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(23)]
		public ErrorCodeHelper()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("<T:Ljava/lang/Enum<*>;:Lcom/solrivik/error/ErrorCode;>(Ljava/lang/Class<+TT;>;)V")]
		[LineNumberTable(new byte[]
		{
			159, 131, 98, 109, 116,
			127, 1, 133, 255, 51,
			60, 234, 71
		})]
		[Throws(new string[]
		{
			"java.lang.IllegalStateException"
		})]
		public static void register(java.lang.Class clazz)
		{
			// getEnumConstants lists the enum's constants in declaration order, and each number is
			// put into the shared map in that order.
			ErrorCode[] enumConstants = (ErrorCode[])clazz.getEnumConstants();
			ErrorCode[] array = enumConstants;
			int num = array.Length;
			int i = 0;
			while (i < num)
			{
				ErrorCode errorCode = array[i];
				// put stores the new constant before the duplicate test. When the exception is
				// thrown, the map already holds this constant for that number, and the earlier
				// constants of the class stay registered.
				ErrorCode errorCode2 = (ErrorCode)ErrorCodeHelper.registeredCodes.put(Integer.valueOf(errorCode.getErrorCodeNumber()), errorCode);
				bool duplicate = errorCode2 != null;
				if (duplicate)
				{
					// The message names the number, the class that held it first and the class
					// being registered.
					throw new IllegalStateException(new StringBuilder().append("Duplicate code: ").append(errorCode.getErrorCodeNumber()).append(", ").append(((java.lang.Object)errorCode2).getClass()).append(", ").append(clazz).ToString());
				}
				i++;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Synchronized)]
		[LineNumberTable(new byte[]
		{
			159, 127, 97, 77, 113
		})]
		public static void addNoStackCode(ErrorCode errorCode)
		{
			object obj = ikvm.@internal.ClassLiteral<ErrorCodeHelper>.Value;
			System.Threading.Monitor.Enter(obj);
			try
			{
				// The new array is assigned while the monitor is held, so two concurrent adds to
				// the same set cannot drop each other's code.
				ErrorCodeHelper.noStackCodes = ErrorCodeHelper.addCode(ErrorCodeHelper.noStackCodes, errorCode);
			}
			finally
			{
				System.Threading.Monitor.Exit(obj);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Synchronized)]
		[LineNumberTable(new byte[]
		{
			159, 125, 129, 77, 113
		})]
		public static void addUnauthorizedCode(ErrorCode errorCode)
		{
			object obj = ikvm.@internal.ClassLiteral<ErrorCodeHelper>.Value;
			System.Threading.Monitor.Enter(obj);
			try
			{
				// Each add method follows this same pattern and differs only in which field it
				// replaces.
				ErrorCodeHelper.unauthorizedCodes = ErrorCodeHelper.addCode(ErrorCodeHelper.unauthorizedCodes, errorCode);
			}
			finally
			{
				System.Threading.Monitor.Exit(obj);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Synchronized)]
		[LineNumberTable(new byte[]
		{
			159, 123, 161, 77, 113
		})]
		public static void addForbiddenCode(ErrorCode errorCode)
		{
			object obj = ikvm.@internal.ClassLiteral<ErrorCodeHelper>.Value;
			System.Threading.Monitor.Enter(obj);
			try
			{
				ErrorCodeHelper.forbiddenCodes = ErrorCodeHelper.addCode(ErrorCodeHelper.forbiddenCodes, errorCode);
			}
			finally
			{
				System.Threading.Monitor.Exit(obj);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Synchronized)]
		[LineNumberTable(new byte[]
		{
			159, 120, 65, 77, 113
		})]
		public static void addNotFoundCode(ErrorCode errorCode)
		{
			object obj = ikvm.@internal.ClassLiteral<ErrorCodeHelper>.Value;
			System.Threading.Monitor.Enter(obj);
			try
			{
				ErrorCodeHelper.notFoundCodes = ErrorCodeHelper.addCode(ErrorCodeHelper.notFoundCodes, errorCode);
			}
			finally
			{
				System.Threading.Monitor.Exit(obj);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Synchronized)]
		[LineNumberTable(new byte[]
		{
			159, 118, 97, 77, 113
		})]
		public static void addServiceUnavailable(ErrorCode errorCode)
		{
			object obj = ikvm.@internal.ClassLiteral<ErrorCodeHelper>.Value;
			System.Threading.Monitor.Enter(obj);
			try
			{
				ErrorCodeHelper.serviceUnavailableCodes = ErrorCodeHelper.addCode(ErrorCodeHelper.serviceUnavailableCodes, errorCode);
			}
			finally
			{
				System.Threading.Monitor.Exit(obj);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(226)]
		internal static java.util.ResourceBundle getBundle(string bundleName, [DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nullable;"
		})] object context)
		{
			// The locale comes from ClientLocale for the current thread, so the same bundle name
			// can resolve differently on different threads; context may be null and is passed to
			// LoaderUtils as given.
			return LoaderUtils.getBundle(bundleName, ClientLocale.getThreadLocale(), context);
		}
	}
}
