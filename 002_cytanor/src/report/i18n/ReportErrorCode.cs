using IKVM.Attributes;
using ikvm.@internal;
using java.lang;

namespace cytanor.report.i18n
{
	/// <summary>
	/// The error codes of the report engine. The message of a code is the text of its name in the
	/// report message bundle (Msg), filled with the parameters. Every constant carries its own number,
	/// registered with ErrorCodeHelper so that ErrorCode.valueOf(number) finds it; the numbers run in
	/// declaration order from 3000, above the numbers of BaseErrorCode.
	/// </summary>
	[Implements(new string[] { "cytanor.error.ErrorCode" })]
	[Signature("Ljava/lang/Enum<Lcytanor/report/i18n/ReportErrorCode;>;Lcytanor/error/ErrorCode;")]
	[System.Serializable]
	public sealed class ReportErrorCode : Enum, global::cytanor.error.ErrorCode
	{
		public static readonly ReportErrorCode fec = new ReportErrorCode("fec", 0, 3000);
		public static readonly ReportErrorCode fej = new ReportErrorCode("fej", 1, 3001);
		public static readonly ReportErrorCode fel = new ReportErrorCode("fel", 2, 3002);
		public static readonly ReportErrorCode fen = new ReportErrorCode("fen", 3, 3003);
		public static readonly ReportErrorCode feo = new ReportErrorCode("feo", 4, 3004);
		public static readonly ReportErrorCode fep = new ReportErrorCode("fep", 5, 3005);
		public static readonly ReportErrorCode fes = new ReportErrorCode("fes", 6, 3006);
		public static readonly ReportErrorCode feu = new ReportErrorCode("feu", 7, 3007);
		public static readonly ReportErrorCode few = new ReportErrorCode("few", 8, 3008);
		public static readonly ReportErrorCode fex = new ReportErrorCode("fex", 9, 3009);
		public static readonly ReportErrorCode fey = new ReportErrorCode("fey", 10, 3010);
		public static readonly ReportErrorCode ffa = new ReportErrorCode("ffa", 11, 3011);
		public static readonly ReportErrorCode ffb = new ReportErrorCode("ffb", 12, 3012);
		public static readonly ReportErrorCode ffc = new ReportErrorCode("ffc", 13, 3013);
		public static readonly ReportErrorCode ffe = new ReportErrorCode("ffe", 14, 3014);
		public static readonly ReportErrorCode fff = new ReportErrorCode("fff", 15, 3015);
		public static readonly ReportErrorCode ffg = new ReportErrorCode("ffg", 16, 3016);
		public static readonly ReportErrorCode ffh = new ReportErrorCode("ffh", 17, 3017);
		public static readonly ReportErrorCode ffi = new ReportErrorCode("ffi", 18, 3018);
		public static readonly ReportErrorCode ffj = new ReportErrorCode("ffj", 19, 3019);
		public static readonly ReportErrorCode ffk = new ReportErrorCode("ffk", 20, 3020);
		public static readonly ReportErrorCode ffl = new ReportErrorCode("ffl", 21, 3021);
		public static readonly ReportErrorCode ffm = new ReportErrorCode("ffm", 22, 3022);
		public static readonly ReportErrorCode ffn = new ReportErrorCode("ffn", 23, 3023);
		public static readonly ReportErrorCode ffo = new ReportErrorCode("ffo", 24, 3024);
		public static readonly ReportErrorCode ffp = new ReportErrorCode("ffp", 25, 3025);
		public static readonly ReportErrorCode ffq = new ReportErrorCode("ffq", 26, 3026);
		public static readonly ReportErrorCode ffr = new ReportErrorCode("ffr", 27, 3027);
		public static readonly ReportErrorCode ffs = new ReportErrorCode("ffs", 28, 3028);
		public static readonly ReportErrorCode ffu = new ReportErrorCode("ffu", 29, 3029);
		public static readonly ReportErrorCode ffv = new ReportErrorCode("ffv", 30, 3030);
		public static readonly ReportErrorCode ffw = new ReportErrorCode("ffw", 31, 3031);
		public static readonly ReportErrorCode ffx = new ReportErrorCode("ffx", 32, 3032);
		public static readonly ReportErrorCode ffy = new ReportErrorCode("ffy", 33, 3033);
		public static readonly ReportErrorCode fga = new ReportErrorCode("fga", 34, 3034);
		public static readonly ReportErrorCode fgb = new ReportErrorCode("fgb", 35, 3035);
		public static readonly ReportErrorCode fgc = new ReportErrorCode("fgc", 36, 3036);
		public static readonly ReportErrorCode fgd = new ReportErrorCode("fgd", 37, 3037);
		public static readonly ReportErrorCode fge = new ReportErrorCode("fge", 38, 3038);
		public static readonly ReportErrorCode fgf = new ReportErrorCode("fgf", 39, 3039);
		public static readonly ReportErrorCode fgh = new ReportErrorCode("fgh", 40, 3040);
		public static readonly ReportErrorCode fgk = new ReportErrorCode("fgk", 41, 3041);
		public static readonly ReportErrorCode fgl = new ReportErrorCode("fgl", 42, 3042);
		public static readonly ReportErrorCode fgm = new ReportErrorCode("fgm", 43, 3043);
		public static readonly ReportErrorCode fgs = new ReportErrorCode("fgs", 44, 3044);
		public static readonly ReportErrorCode fgt = new ReportErrorCode("fgt", 45, 3045);
		public static readonly ReportErrorCode fgv = new ReportErrorCode("fgv", 46, 3046);
		public static readonly ReportErrorCode fgw = new ReportErrorCode("fgw", 47, 3047);
		public static readonly ReportErrorCode fgx = new ReportErrorCode("fgx", 48, 3048);
		public static readonly ReportErrorCode fgy = new ReportErrorCode("fgy", 49, 3049);
		public static readonly ReportErrorCode fha = new ReportErrorCode("fha", 50, 3050);
		public static readonly ReportErrorCode fhc = new ReportErrorCode("fhc", 51, 3051);
		public static readonly ReportErrorCode fhe = new ReportErrorCode("fhe", 52, 3052);
		public static readonly ReportErrorCode fhf = new ReportErrorCode("fhf", 53, 3053);
		public static readonly ReportErrorCode fhg = new ReportErrorCode("fhg", 54, 3054);
		public static readonly ReportErrorCode fhh = new ReportErrorCode("fhh", 55, 3055);
		public static readonly ReportErrorCode fhi = new ReportErrorCode("fhi", 56, 3056);
		public static readonly ReportErrorCode fhj = new ReportErrorCode("fhj", 57, 3057);
		public static readonly ReportErrorCode fhk = new ReportErrorCode("fhk", 58, 3058);
		public static readonly ReportErrorCode fhl = new ReportErrorCode("fhl", 59, 3059);
		public static readonly ReportErrorCode fhm = new ReportErrorCode("fhm", 60, 3060);
		public static readonly ReportErrorCode fhn = new ReportErrorCode("fhn", 61, 3061);
		public static readonly ReportErrorCode fho = new ReportErrorCode("fho", 62, 3062);
		public static readonly ReportErrorCode fhq = new ReportErrorCode("fhq", 63, 3063);
		public static readonly ReportErrorCode fhr = new ReportErrorCode("fhr", 64, 3064);
		public static readonly ReportErrorCode fhs = new ReportErrorCode("fhs", 65, 3065);
		public static readonly ReportErrorCode fhu = new ReportErrorCode("fhu", 66, 3066);
		public static readonly ReportErrorCode fhv = new ReportErrorCode("fhv", 67, 3067);
		public static readonly ReportErrorCode fhw = new ReportErrorCode("fhw", 68, 3068);
		public static readonly ReportErrorCode fhx = new ReportErrorCode("fhx", 69, 3069);
		public static readonly ReportErrorCode fhy = new ReportErrorCode("fhy", 70, 3070);
		public static readonly ReportErrorCode fhz = new ReportErrorCode("fhz", 71, 3071);
		public static readonly ReportErrorCode fia = new ReportErrorCode("fia", 72, 3072);
		public static readonly ReportErrorCode fib = new ReportErrorCode("fib", 73, 3073);
		public static readonly ReportErrorCode fic = new ReportErrorCode("fic", 74, 3074);
		public static readonly ReportErrorCode fie = new ReportErrorCode("fie", 75, 3075);
		public static readonly ReportErrorCode fif = new ReportErrorCode("fif", 76, 3076);
		public static readonly ReportErrorCode fig = new ReportErrorCode("fig", 77, 3077);
		public static readonly ReportErrorCode fih = new ReportErrorCode("fih", 78, 3078);
		public static readonly ReportErrorCode fii = new ReportErrorCode("fii", 79, 3079);
		public static readonly ReportErrorCode fij = new ReportErrorCode("fij", 80, 3080);
		public static readonly ReportErrorCode fik = new ReportErrorCode("fik", 81, 3081);
		public static readonly ReportErrorCode fil = new ReportErrorCode("fil", 82, 3082);
		public static readonly ReportErrorCode fim = new ReportErrorCode("fim", 83, 3083);
		public static readonly ReportErrorCode fip = new ReportErrorCode("fip", 84, 3084);
		public static readonly ReportErrorCode fiq = new ReportErrorCode("fiq", 85, 3085);
		public static readonly ReportErrorCode fir = new ReportErrorCode("fir", 86, 3086);
		public static readonly ReportErrorCode fis = new ReportErrorCode("fis", 87, 3087);
		public static readonly ReportErrorCode fit = new ReportErrorCode("fit", 88, 3088);
		public static readonly ReportErrorCode fiu = new ReportErrorCode("fiu", 89, 3089);
		public static readonly ReportErrorCode fiv = new ReportErrorCode("fiv", 90, 3090);
		public static readonly ReportErrorCode fix = new ReportErrorCode("fix", 91, 3091);
		public static readonly ReportErrorCode fja = new ReportErrorCode("fja", 92, 3092);
		public static readonly ReportErrorCode fjb = new ReportErrorCode("fjb", 93, 3093);
		public static readonly ReportErrorCode fjc = new ReportErrorCode("fjc", 94, 3094);
		public static readonly ReportErrorCode fjd = new ReportErrorCode("fjd", 95, 3095);
		public static readonly ReportErrorCode fjg = new ReportErrorCode("fjg", 96, 3096);
		public static readonly ReportErrorCode fjh = new ReportErrorCode("fjh", 97, 3097);
		public static readonly ReportErrorCode fji = new ReportErrorCode("fji", 98, 3098);
		public static readonly ReportErrorCode fjj = new ReportErrorCode("fjj", 99, 3099);
		public static readonly ReportErrorCode fjk = new ReportErrorCode("fjk", 100, 3100);
		public static readonly ReportErrorCode fjl = new ReportErrorCode("fjl", 101, 3101);
		public static readonly ReportErrorCode fjm = new ReportErrorCode("fjm", 102, 3102);
		public static readonly ReportErrorCode fjn = new ReportErrorCode("fjn", 103, 3103);
		public static readonly ReportErrorCode fjq = new ReportErrorCode("fjq", 104, 3104);
		public static readonly ReportErrorCode fkc = new ReportErrorCode("fkc", 105, 3105);
		public static readonly ReportErrorCode fkf = new ReportErrorCode("fkf", 106, 3106);
		public static readonly ReportErrorCode fkg = new ReportErrorCode("fkg", 107, 3107);
		public static readonly ReportErrorCode fkh = new ReportErrorCode("fkh", 108, 3108);
		public static readonly ReportErrorCode fki = new ReportErrorCode("fki", 109, 3109);
		public static readonly ReportErrorCode fkj = new ReportErrorCode("fkj", 110, 3110);
		public static readonly ReportErrorCode fkk = new ReportErrorCode("fkk", 111, 3111);
		public static readonly ReportErrorCode fko = new ReportErrorCode("fko", 112, 3112);
		public static readonly ReportErrorCode fkp = new ReportErrorCode("fkp", 113, 3113);
		public static readonly ReportErrorCode fkq = new ReportErrorCode("fkq", 114, 3114);
		public static readonly ReportErrorCode fkt = new ReportErrorCode("fkt", 115, 3115);
		public static readonly ReportErrorCode fkw = new ReportErrorCode("fkw", 116, 3116);
		public static readonly ReportErrorCode fkx = new ReportErrorCode("fkx", 117, 3117);
		public static readonly ReportErrorCode fky = new ReportErrorCode("fky", 118, 3118);
		public static readonly ReportErrorCode fkz = new ReportErrorCode("fkz", 119, 3119);
		public static readonly ReportErrorCode fle = new ReportErrorCode("fle", 120, 3120);
		public static readonly ReportErrorCode flf = new ReportErrorCode("flf", 121, 3121);
		public static readonly ReportErrorCode flg = new ReportErrorCode("flg", 122, 3122);
		public static readonly ReportErrorCode flh = new ReportErrorCode("flh", 123, 3123);
		public static readonly ReportErrorCode fli = new ReportErrorCode("fli", 124, 3124);
		public static readonly ReportErrorCode flj = new ReportErrorCode("flj", 125, 3125);
		public static readonly ReportErrorCode flk = new ReportErrorCode("flk", 126, 3126);
		public static readonly ReportErrorCode fll = new ReportErrorCode("fll", 127, 3127);
		public static readonly ReportErrorCode fln = new ReportErrorCode("fln", 128, 3128);
		public static readonly ReportErrorCode flo = new ReportErrorCode("flo", 129, 3129);
		public static readonly ReportErrorCode flp = new ReportErrorCode("flp", 130, 3130);
		public static readonly ReportErrorCode flq = new ReportErrorCode("flq", 131, 3131);
		public static readonly ReportErrorCode flr = new ReportErrorCode("flr", 132, 3132);
		public static readonly ReportErrorCode fls = new ReportErrorCode("fls", 133, 3133);
		public static readonly ReportErrorCode flt = new ReportErrorCode("flt", 134, 3134);
		public static readonly ReportErrorCode flu = new ReportErrorCode("flu", 135, 3135);
		public static readonly ReportErrorCode flv = new ReportErrorCode("flv", 136, 3136);
		public static readonly ReportErrorCode flw = new ReportErrorCode("flw", 137, 3137);
		public static readonly ReportErrorCode flx = new ReportErrorCode("flx", 138, 3138);
		public static readonly ReportErrorCode fly = new ReportErrorCode("fly", 139, 3139);
		public static readonly ReportErrorCode flz = new ReportErrorCode("flz", 140, 3140);
		public static readonly ReportErrorCode fmc = new ReportErrorCode("fmc", 141, 3141);
		public static readonly ReportErrorCode fmd = new ReportErrorCode("fmd", 142, 3142);
		public static readonly ReportErrorCode fme = new ReportErrorCode("fme", 143, 3143);
		public static readonly ReportErrorCode fmf = new ReportErrorCode("fmf", 144, 3144);
		public static readonly ReportErrorCode fmg = new ReportErrorCode("fmg", 145, 3145);
		public static readonly ReportErrorCode fmh = new ReportErrorCode("fmh", 146, 3146);
		public static readonly ReportErrorCode fmi = new ReportErrorCode("fmi", 147, 3147);
		public static readonly ReportErrorCode fmj = new ReportErrorCode("fmj", 148, 3148);
		public static readonly ReportErrorCode fmk = new ReportErrorCode("fmk", 149, 3149);
		public static readonly ReportErrorCode fml = new ReportErrorCode("fml", 150, 3150);
		public static readonly ReportErrorCode fmm = new ReportErrorCode("fmm", 151, 3151);
		public static readonly ReportErrorCode fmn = new ReportErrorCode("fmn", 152, 3152);
		public static readonly ReportErrorCode fms = new ReportErrorCode("fms", 153, 3153);
		public static readonly ReportErrorCode fna = new ReportErrorCode("fna", 154, 3154);
		public static readonly ReportErrorCode fnc = new ReportErrorCode("fnc", 155, 3155);
		public static readonly ReportErrorCode fnd = new ReportErrorCode("fnd", 156, 3156);
		public static readonly ReportErrorCode fnk = new ReportErrorCode("fnk", 157, 3157);
		public static readonly ReportErrorCode fnl = new ReportErrorCode("fnl", 158, 3158);
		public static readonly ReportErrorCode fnn = new ReportErrorCode("fnn", 159, 3159);
		public static readonly ReportErrorCode fnp = new ReportErrorCode("fnp", 160, 3160);
		public static readonly ReportErrorCode fnq = new ReportErrorCode("fnq", 161, 3161);
		public static readonly ReportErrorCode fnr = new ReportErrorCode("fnr", 162, 3162);
		public static readonly ReportErrorCode fns = new ReportErrorCode("fns", 163, 3163);
		public static readonly ReportErrorCode fnw = new ReportErrorCode("fnw", 164, 3164);
		public static readonly ReportErrorCode fny = new ReportErrorCode("fny", 165, 3165);
		public static readonly ReportErrorCode fnz = new ReportErrorCode("fnz", 166, 3166);
		public static readonly ReportErrorCode fod = new ReportErrorCode("fod", 167, 3167);
		public static readonly ReportErrorCode fon = new ReportErrorCode("fon", 168, 3168);
		public static readonly ReportErrorCode foo = new ReportErrorCode("foo", 169, 3169);
		public static readonly ReportErrorCode foq = new ReportErrorCode("foq", 170, 3170);
		public static readonly ReportErrorCode fov = new ReportErrorCode("fov", 171, 3171);
		public static readonly ReportErrorCode foy = new ReportErrorCode("foy", 172, 3172);
		public static readonly ReportErrorCode fpa = new ReportErrorCode("fpa", 173, 3173);
		public static readonly ReportErrorCode fpb = new ReportErrorCode("fpb", 174, 3174);
		public static readonly ReportErrorCode fpc = new ReportErrorCode("fpc", 175, 3175);
		public static readonly ReportErrorCode fpf = new ReportErrorCode("fpf", 176, 3176);
		public static readonly ReportErrorCode fpg = new ReportErrorCode("fpg", 177, 3177);
		public static readonly ReportErrorCode fph = new ReportErrorCode("fph", 178, 3178);
		public static readonly ReportErrorCode fpi = new ReportErrorCode("fpi", 179, 3179);
		public static readonly ReportErrorCode fpj = new ReportErrorCode("fpj", 180, 3180);
		public static readonly ReportErrorCode fpl = new ReportErrorCode("fpl", 181, 3181);
		public static readonly ReportErrorCode fpm = new ReportErrorCode("fpm", 182, 3182);
		public static readonly ReportErrorCode fpo = new ReportErrorCode("fpo", 183, 3183);
		public static readonly ReportErrorCode fqa = new ReportErrorCode("fqa", 184, 3184);
		public static readonly ReportErrorCode fqg = new ReportErrorCode("fqg", 185, 3185);
		public static readonly ReportErrorCode fqi = new ReportErrorCode("fqi", 186, 3186);
		public static readonly ReportErrorCode fql = new ReportErrorCode("fql", 187, 3187);
		public static readonly ReportErrorCode fqm = new ReportErrorCode("fqm", 188, 3188);
		public static readonly ReportErrorCode fqn = new ReportErrorCode("fqn", 189, 3189);
		public static readonly ReportErrorCode fqo = new ReportErrorCode("fqo", 190, 3190);
		public static readonly ReportErrorCode fqp = new ReportErrorCode("fqp", 191, 3191);
		public static readonly ReportErrorCode fqq = new ReportErrorCode("fqq", 192, 3192);
		public static readonly ReportErrorCode fqr = new ReportErrorCode("fqr", 193, 3193);
		public static readonly ReportErrorCode fqs = new ReportErrorCode("fqs", 194, 3194);
		public static readonly ReportErrorCode fqv = new ReportErrorCode("fqv", 195, 3195);
		public static readonly ReportErrorCode fqw = new ReportErrorCode("fqw", 196, 3196);
		public static readonly ReportErrorCode fqx = new ReportErrorCode("fqx", 197, 3197);
		public static readonly ReportErrorCode fqy = new ReportErrorCode("fqy", 198, 3198);
		public static readonly ReportErrorCode fqz = new ReportErrorCode("fqz", 199, 3199);
		public static readonly ReportErrorCode frb = new ReportErrorCode("frb", 200, 3200);
		public static readonly ReportErrorCode fre = new ReportErrorCode("fre", 201, 3201);
		public static readonly ReportErrorCode frf = new ReportErrorCode("frf", 202, 3202);
		public static readonly ReportErrorCode frk = new ReportErrorCode("frk", 203, 3203);
		public static readonly ReportErrorCode fro = new ReportErrorCode("fro", 204, 3204);
		public static readonly ReportErrorCode frq = new ReportErrorCode("frq", 205, 3205);
		public static readonly ReportErrorCode frw = new ReportErrorCode("frw", 206, 3206);
		public static readonly ReportErrorCode fse = new ReportErrorCode("fse", 207, 3207);
		public static readonly ReportErrorCode fsf = new ReportErrorCode("fsf", 208, 3208);
		public static readonly ReportErrorCode fsg = new ReportErrorCode("fsg", 209, 3209);
		public static readonly ReportErrorCode fsi = new ReportErrorCode("fsi", 210, 3210);
		public static readonly ReportErrorCode fsl = new ReportErrorCode("fsl", 211, 3211);
		public static readonly ReportErrorCode fsm = new ReportErrorCode("fsm", 212, 3212);
		public static readonly ReportErrorCode fsy = new ReportErrorCode("fsy", 213, 3213);
		public static readonly ReportErrorCode fsz = new ReportErrorCode("fsz", 214, 3214);
		public static readonly ReportErrorCode fta = new ReportErrorCode("fta", 215, 3215);
		public static readonly ReportErrorCode ftb = new ReportErrorCode("ftb", 216, 3216);
		public static readonly ReportErrorCode ftc = new ReportErrorCode("ftc", 217, 3217);
		public static readonly ReportErrorCode ftf = new ReportErrorCode("ftf", 218, 3218);
		public static readonly ReportErrorCode fuc = new ReportErrorCode("fuc", 219, 3219);
		public static readonly ReportErrorCode CANNOT_CALCULATE_EXISTING_RESULTSET = new ReportErrorCode("CANNOT_CALCULATE_EXISTING_RESULTSET", 220, 3220);
		public static readonly ReportErrorCode CANNOT_CREATE_NEW_DATASOURCE_COMPONENT = new ReportErrorCode("CANNOT_CREATE_NEW_DATASOURCE_COMPONENT", 221, 3221);
		public static readonly ReportErrorCode ChartNotAllowedInSection = new ReportErrorCode("ChartNotAllowedInSection", 222, 3222);
		public static readonly ReportErrorCode CrossTabNotAllowedInSection = new ReportErrorCode("CrossTabNotAllowedInSection", 223, 3223);
		public static readonly ReportErrorCode CrosstabCellLimitExceeded = new ReportErrorCode("CrosstabCellLimitExceeded", 224, 3224);
		public static readonly ReportErrorCode CrosstabRenderFailed = new ReportErrorCode("CrosstabRenderFailed", 225, 3225);
		public static readonly ReportErrorCode CurrencyMultiplication = new ReportErrorCode("CurrencyMultiplication", 226, 3226);
		public static readonly ReportErrorCode DATASOURCE_DELETE_NOT_EMPTY = new ReportErrorCode("DATASOURCE_DELETE_NOT_EMPTY", 227, 3227);
		public static readonly ReportErrorCode DATASOURCE_USE_BY_FIELD = new ReportErrorCode("DATASOURCE_USE_BY_FIELD", 228, 3228);
		public static readonly ReportErrorCode DivisionByZero = new ReportErrorCode("DivisionByZero", 229, 3229);
		public static readonly ReportErrorCode EngineDisposed = new ReportErrorCode("EngineDisposed", 230, 3230);
		public static readonly ReportErrorCode EnumerationArrayQuery = new ReportErrorCode("EnumerationArrayQuery", 231, 3231);
		public static readonly ReportErrorCode ExportFormatNotAllowed = new ReportErrorCode("ExportFormatNotAllowed", 232, 3232);
		public static readonly ReportErrorCode ExpressionExpected = new ReportErrorCode("ExpressionExpected", 233, 3233);
		public static readonly ReportErrorCode GrandTotalNotMovable = new ReportErrorCode("GrandTotalNotMovable", 234, 3234);
		public static readonly ReportErrorCode INVALID_DATASOURCE_CONFIGURATION_NAME = new ReportErrorCode("INVALID_DATASOURCE_CONFIGURATION_NAME", 235, 3235);
		public static readonly ReportErrorCode InvalidFunctionArgument = new ReportErrorCode("InvalidFunctionArgument", 236, 3236);
		public static readonly ReportErrorCode InvalidOperandType = new ReportErrorCode("InvalidOperandType", 237, 3237);
		public static readonly ReportErrorCode InvalidOptionValue = new ReportErrorCode("InvalidOptionValue", 238, 3238);
		public static readonly ReportErrorCode InvalidRangeBoundary = new ReportErrorCode("InvalidRangeBoundary", 239, 3239);
		public static readonly ReportErrorCode InvalidSubtraction = new ReportErrorCode("InvalidSubtraction", 240, 3240);
		public static readonly ReportErrorCode JOIN_NOT_VALID = new ReportErrorCode("JOIN_NOT_VALID", 241, 3241);
		public static readonly ReportErrorCode KeywordExpected = new ReportErrorCode("KeywordExpected", 242, 3242);
		public static readonly ReportErrorCode MissingOperand = new ReportErrorCode("MissingOperand", 243, 3243);
		public static readonly ReportErrorCode MissingUnaryOperand = new ReportErrorCode("MissingUnaryOperand", 244, 3244);
		public static readonly ReportErrorCode NoDatasource = new ReportErrorCode("NoDatasource", 245, 3245);
		public static readonly ReportErrorCode NoReportLoaded = new ReportErrorCode("NoReportLoaded", 246, 3246);
		public static readonly ReportErrorCode NullComparisonOperand = new ReportErrorCode("NullComparisonOperand", 247, 3247);
		public static readonly ReportErrorCode PictureFileNotReadable = new ReportErrorCode("PictureFileNotReadable", 248, 3248);
		public static readonly ReportErrorCode RESULTSET_SQL_ERROR_NOCOLNAME = new ReportErrorCode("RESULTSET_SQL_ERROR_NOCOLNAME", 249, 3249);
		public static readonly ReportErrorCode ReportLoadFailed = new ReportErrorCode("ReportLoadFailed", 250, 3250);
		public static readonly ReportErrorCode RuntimeValueNotAllowed = new ReportErrorCode("RuntimeValueNotAllowed", 251, 3251);
		public static readonly ReportErrorCode SQLSOURCE_NO_ALIAS = new ReportErrorCode("SQLSOURCE_NO_ALIAS", 252, 3252);
		public static readonly ReportErrorCode TokenExpected = new ReportErrorCode("TokenExpected", 253, 3253);
		public static readonly ReportErrorCode TypeMismatch = new ReportErrorCode("TypeMismatch", 254, 3254);
		public static readonly ReportErrorCode TypeMismatchGeneric = new ReportErrorCode("TypeMismatchGeneric", 255, 3255);
		public static readonly ReportErrorCode UNRESOVLED_GROUP_REFERENCE = new ReportErrorCode("UNRESOVLED_GROUP_REFERENCE", 256, 3256);
		public static readonly ReportErrorCode UnexpectedToken = new ReportErrorCode("UnexpectedToken", 257, 3257);
		public static readonly ReportErrorCode UnexpectedTokenAfterEnd = new ReportErrorCode("UnexpectedTokenAfterEnd", 258, 3258);
		public static readonly ReportErrorCode UnknownFunction = new ReportErrorCode("UnknownFunction", 259, 3259);
		public static readonly ReportErrorCode UnknownReportFormat = new ReportErrorCode("UnknownReportFormat", 260, 3260);
		public static readonly ReportErrorCode UnsupportedFieldType = new ReportErrorCode("UnsupportedFieldType", 261, 3261);
		public static readonly ReportErrorCode UnsupportedMimeType = new ReportErrorCode("UnsupportedMimeType", 262, 3262);
		public static readonly ReportErrorCode VAL_IF_COND_BOOLEAN = new ReportErrorCode("VAL_IF_COND_BOOLEAN", 263, 3263);
		public static readonly ReportErrorCode VAL_IF_NO_CONDITION = new ReportErrorCode("VAL_IF_NO_CONDITION", 264, 3264);
		public static readonly ReportErrorCode VAL_IF_NO_COND_TRUE = new ReportErrorCode("VAL_IF_NO_COND_TRUE", 265, 3265);
		public static readonly ReportErrorCode VAL_IF_TRUE_FALSE_NEQ = new ReportErrorCode("VAL_IF_TRUE_FALSE_NEQ", 266, 3266);
		public static readonly ReportErrorCode WaitNotAllowed = new ReportErrorCode("WaitNotAllowed", 267, 3267);
		public static readonly ReportErrorCode emptySQLStatement = new ReportErrorCode("emptySQLStatement", 268, 3268);

		private static readonly ReportErrorCode[] allValues = new ReportErrorCode[]
		{
			fec, fej, fel, fen, feo, fep, fes, feu, few, fex,
			fey, ffa, ffb, ffc, ffe, fff, ffg, ffh, ffi, ffj,
			ffk, ffl, ffm, ffn, ffo, ffp, ffq, ffr, ffs, ffu,
			ffv, ffw, ffx, ffy, fga, fgb, fgc, fgd, fge, fgf,
			fgh, fgk, fgl, fgm, fgs, fgt, fgv, fgw, fgx, fgy,
			fha, fhc, fhe, fhf, fhg, fhh, fhi, fhj, fhk, fhl,
			fhm, fhn, fho, fhq, fhr, fhs, fhu, fhv, fhw, fhx,
			fhy, fhz, fia, fib, fic, fie, fif, fig, fih, fii,
			fij, fik, fil, fim, fip, fiq, fir, fis, fit, fiu,
			fiv, fix, fja, fjb, fjc, fjd, fjg, fjh, fji, fjj,
			fjk, fjl, fjm, fjn, fjq, fkc, fkf, fkg, fkh, fki,
			fkj, fkk, fko, fkp, fkq, fkt, fkw, fkx, fky, fkz,
			fle, flf, flg, flh, fli, flj, flk, fll, fln, flo,
			flp, flq, flr, fls, flt, flu, flv, flw, flx, fly,
			flz, fmc, fmd, fme, fmf, fmg, fmh, fmi, fmj, fmk,
			fml, fmm, fmn, fms, fna, fnc, fnd, fnk, fnl, fnn,
			fnp, fnq, fnr, fns, fnw, fny, fnz, fod, fon, foo,
			foq, fov, foy, fpa, fpb, fpc, fpf, fpg, fph, fpi,
			fpj, fpl, fpm, fpo, fqa, fqg, fqi, fql, fqm, fqn,
			fqo, fqp, fqq, fqr, fqs, fqv, fqw, fqx, fqy, fqz,
			frb, fre, frf, frk, fro, frq, frw, fse, fsf, fsg,
			fsi, fsl, fsm, fsy, fsz, fta, ftb, ftc, ftf, fuc,
			CANNOT_CALCULATE_EXISTING_RESULTSET, CANNOT_CREATE_NEW_DATASOURCE_COMPONENT, ChartNotAllowedInSection, CrossTabNotAllowedInSection, CrosstabCellLimitExceeded, CrosstabRenderFailed, CurrencyMultiplication, DATASOURCE_DELETE_NOT_EMPTY, DATASOURCE_USE_BY_FIELD, DivisionByZero,
			EngineDisposed, EnumerationArrayQuery, ExportFormatNotAllowed, ExpressionExpected, GrandTotalNotMovable, INVALID_DATASOURCE_CONFIGURATION_NAME, InvalidFunctionArgument, InvalidOperandType, InvalidOptionValue, InvalidRangeBoundary,
			InvalidSubtraction, JOIN_NOT_VALID, KeywordExpected, MissingOperand, MissingUnaryOperand, NoDatasource, NoReportLoaded, NullComparisonOperand, PictureFileNotReadable, RESULTSET_SQL_ERROR_NOCOLNAME,
			ReportLoadFailed, RuntimeValueNotAllowed, SQLSOURCE_NO_ALIAS, TokenExpected, TypeMismatch, TypeMismatchGeneric, UNRESOVLED_GROUP_REFERENCE, UnexpectedToken, UnexpectedTokenAfterEnd, UnknownFunction,
			UnknownReportFormat, UnsupportedFieldType, UnsupportedMimeType, VAL_IF_COND_BOOLEAN, VAL_IF_NO_CONDITION, VAL_IF_NO_COND_TRUE, VAL_IF_TRUE_FALSE_NEQ, WaitNotAllowed, emptySQLStatement,
		};

		private readonly int code;

		static ReportErrorCode()
		{
			// Registration runs after every constant exists, so the helper sees no null constant.
			global::cytanor.error.ErrorCodeHelper.register(ClassLiteral<ReportErrorCode>.Value);
		}

		private ReportErrorCode(string name, int ordinal, int code) : base(name, ordinal)
		{
			this.code = code;
		}

		public static ReportErrorCode[] values()
		{
			return (ReportErrorCode[])allValues.Clone();
		}

		public static ReportErrorCode valueOf(string name)
		{
			return (ReportErrorCode)Enum.valueOf(ClassLiteral<ReportErrorCode>.Value, name);
		}

		string global::cytanor.error.ErrorCode.name()
		{
			return name();
		}

		/// <summary>The message for this code from the report message bundle, filled with the parameters.</summary>
		public string getMsg(params object[] @params)
		{
			return Msg.getMsg(name(), @params);
		}

		public int getErrorCodeNumber()
		{
			return code;
		}
	}
}
