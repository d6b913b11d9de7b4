/*
 * Defines a fixed set of eight error constants, each pairing a name and ordinal with an integer
 * error number exposed through the ErrorCode interface. The static constructor creates every
 * constant and fills the shared array that values() reads. Only after that does it register the
 * class with ErrorCodeHelper, so registration sees the full set. Callers reach constants through
 * the static properties or valueOf, read the number with getErrorCodeNumber, and get text from
 * getMsg, which delegates to the interface's default message logic.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;

#pragma warning disable 1691, 0162

namespace cytanor.error
{
    /// <summary>
    /// Behaves as a Java-style enum: the Enum base supplies name and ordinal, and the private
    /// constructor allows no constants beyond those built in the static constructor.
    /// </summary>
    [Implements(new string[1] { "cytanor.error.ErrorCode" })]
    [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
    [SourceFile("SourceFile")]
    [Signature("Ljava/lang/Enum<Lcom/solrivik/error/BaseErrorCode;>;Lcom/solrivik/error/ErrorCode;")]
    [System.Serializable]
    public sealed class BaseErrorCode : Enum, ErrorCode
    {
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static BaseErrorCode _userNotLoggedIn;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static BaseErrorCode _userLoginRequired;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static BaseErrorCode _illegalPath;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static BaseErrorCode _accessDeniedOrFileNotExists;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static BaseErrorCode _forbidden;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static BaseErrorCode _serviceUnavailable;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static BaseErrorCode _licenseInvalid;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static BaseErrorCode _maxClients;

        // Error number set at construction and returned unchanged by getErrorCodeNumber; two
        // constants use negative numbers (-1502, -1503) and the rest positive ones.
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int code;

        // Holds the constants in ordinal order; values() hands out clones, so callers cannot
        // reorder or replace entries in this shared array.
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
        private static BaseErrorCode[] allValues;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static BaseErrorCode UserNotLoggedIn
        {
            [HideFromJava]
            get => _userNotLoggedIn;
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static BaseErrorCode UserLoginRequired
        {
            [HideFromJava]
            get => _userLoginRequired;
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static BaseErrorCode IllegalPath
        {
            [HideFromJava]
            get => _illegalPath;
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static BaseErrorCode AccessDeniedOrFileNotExists
        {
            [HideFromJava]
            get => _accessDeniedOrFileNotExists;
        }

        // Unlike its siblings, this property and its constant name are lowercase, so valueOf and
        // name() use "forbidden" exactly.
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static BaseErrorCode forbidden
        {
            [HideFromJava]
            get => _forbidden;
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static BaseErrorCode ServiceUnavailable
        {
            [HideFromJava]
            get => _serviceUnavailable;
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static BaseErrorCode LicenseInvalid
        {
            [HideFromJava]
            get => _licenseInvalid;
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static BaseErrorCode MaxClients
        {
            [HideFromJava]
            get => _maxClients;
        }

        // str becomes the constant's name and i its ordinal through the Enum base; the static
        // constructor passes ordinals 0 through 7, matching each constant's position in allValues.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(I)V")]
        [LineNumberTable(new byte[] { 159, 133, 98, 107, 104 })]
        private BaseErrorCode(string str, int i, int code)
            : base(str, i)
        {
            this.code = code;
            System.GC.KeepAlive(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(8)]
        public static BaseErrorCode[] values()
        {
            // Returns a fresh copy on each call, e.g. setting values()[0] to null leaves allValues
            // and later calls unaffected.
            return (BaseErrorCode[])allValues.Clone();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(8)]
        public static BaseErrorCode valueOf(string name)
        {
            // Lookup is by exact constant name: "MaxClients" yields the constant numbered 28,
            // while a name matching no constant, such as "maxclients", makes Enum.valueOf throw
            // IllegalArgumentException.
            return (BaseErrorCode)(object)Enum.valueOf(ClassLiteral<BaseErrorCode>.Value, name);
        }

        [LineNumberTable(new byte[]
        {
            159, 140, 130, 118, 118, 118, 118, 118, 118, 118,
            243, 55, 255, 45, 85, 109
        })]
        static BaseErrorCode()
        {
            _userNotLoggedIn = new BaseErrorCode("UserNotLoggedIn", 0, -1502);
            _userLoginRequired = new BaseErrorCode("UserLoginRequired", 1, -1503);
            _illegalPath = new BaseErrorCode("IllegalPath", 2, 1501);
            _accessDeniedOrFileNotExists = new BaseErrorCode("AccessDeniedOrFileNotExists", 3, 1510);
            _forbidden = new BaseErrorCode("forbidden", 4, 1512);
            _serviceUnavailable = new BaseErrorCode("ServiceUnavailable", 5, 1514);
            _licenseInvalid = new BaseErrorCode("LicenseInvalid", 6, 308);
            _maxClients = new BaseErrorCode("MaxClients", 7, 28);
            // Array order must match the ordinals passed above, since the index of each entry
            // equals its constant's ordinal.
            allValues = new BaseErrorCode[8] { _userNotLoggedIn, _userLoginRequired, _illegalPath, _accessDeniedOrFileNotExists, _forbidden, _serviceUnavailable, _licenseInvalid, _maxClients };
            // Runs last so that ErrorCodeHelper finds all eight constants and allValues already
            // assigned.
            ErrorCodeHelper.register(ClassLiteral<BaseErrorCode>.Value);
        }

        // Forwards to Enum.name(), so ErrorCode.name() returns the declared constant name, such as
        // "IllegalPath".
        string ErrorCode.name()
        {
            return name();
        }

        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        public string getMsg(object[] paramArray)
        {
            // The message text is built by ErrorCode.__DefaultMethods.getMsg from this constant and the given
            // parameters.
            return ErrorCode.__DefaultMethods.getMsg(this, paramArray);
        }

        [LineNumberTable((ushort)46)]
        public int getErrorCodeNumber()
        {
            return this.code;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void cbp()
        {
        }

        // Mirrors the constants in the same order, so each member's underlying value equals the
        // matching constant's ordinal (IllegalPath = 2).
        [System.Serializable]
        [HideFromJava]
        public enum __Enum
        {
            UserNotLoggedIn,
            UserLoginRequired,
            IllegalPath,
            AccessDeniedOrFileNotExists,
            forbidden,
            ServiceUnavailable,
            LicenseInvalid,
            MaxClients
        }
    }
}
