/*
 * Maps file names to MIME type strings. getMimeType takes the text after the last dot, lowercases
 * it and looks it up in a fixed extension table filled by the static constructor. When the table
 * has no entry, it asks Files.probeContentType, and it falls back to UNKNOWN when probing yields
 * nothing or fails. Some constants carry a charset parameter, so results are not always bare
 * type/subtype strings.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using System.Runtime.CompilerServices;
using java.io;
using java.lang;
using java.nio.file;
using java.util;


namespace cytanor.http.utils
{

	[SourceFile("SourceFile")]
	public class MimeTypes : java.lang.Object
	{
		/// <summary>
		/// Returned for null, empty or unrecognized names.
		/// </summary>
		public const string UNKNOWN = "application/octet-stream";

		public const string BIN = "application/crystalclear";

		public const string PDF = "application/pdf";

		public const string PS = "application/ps";

		public const string RTF = "application/msword";

		public const string XLS = "application/vnd.ms-excel";

		public const string XLSX = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";

		public const string CSV = "text/x-comma-separated-values";

		public const string XML = "text/xml; charset=utf-8";

		public const string TXT = "text/plain; charset=utf-8";

		public const string HTM = "text/html; charset=utf-8";

		public const string JPEG = "image/jpeg";

		public const string JPG = "image/jpeg";

		public const string PNG = "image/png";

		public const string GIF = "image/gif";

		public const string BMP = "image/bmp";

		public const string SVG = "image/svg+xml";

		public const string ICO = "image/x-icon";

		public const string CSS = "text/css";

		public const string ODS = "application/vnd.oasis.opendocument.spreadsheet";

		public const string JSON = "application/json";

		public const string JAVASCRIPT = "application/javascript; charset=utf-8";

		public const string WOFF = "application/font-woff";

		public const string JRA = "application/jra";

		public const string JAR = "application/java-archive";

		public const string ZIP = "application/zip";

		public const string JSON_BINARY = "application/binary-json";

		public const string JSON_ERROR = "application/error-json";

		public const string JSON_HELPDESK = "application/helpdesk-json";

		public const string JSON_HELPDESK_ERROR = "application/helpdesk-error-json";

		/// <summary>
		/// Keys are lowercase extensions without the dot; values equal the constants declared
		/// above, charset parameters included.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[Signature("Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/String;>;")]
		private static HashMap extensionMap;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(17)]
		public MimeTypes()
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 
			159, 120, 130, 108, 135, 114, 119, 135, 126, 157, 
			191, 12, 3, 163, 100, 167
		})]
		[DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})]
		public static string getMimeType(string fileName)
		{
			// A null or empty name skips both the table and probing.
			if (fileName == null || String.instancehelper_isEmpty(fileName))
			{
				return UNKNOWN;
			}
			// lastIndexOf returns -1 when there is no dot, so the whole name becomes the
			// extension: "Report.PDF" gives "PDF", lowercased to "pdf" and mapped to
			// application/pdf, while "README" gives "readme".
			var extension = String.instancehelper_substring(fileName, String.instancehelper_lastIndexOf(fileName, 46) + 1);
			var mimeType = (string)extensionMap.get(String.instancehelper_toLowerCase(extension));
			if (mimeType == null)
			{
				try
				{
					// A dotless name such as "readme" is probed as "x.readme", so the whole
					// original name is presented as the extension; a name ending in a dot, like
					// "file.", is probed unchanged.
					if (!fileName.Contains("."))
					{
						fileName = new StringBuilder().append("x.").append(fileName).toString();
					}
					mimeType = Files.probeContentType(new File(fileName).toPath());
				}
				catch (System.Exception ex)
				{
					// Java exceptions from probing are swallowed and leave mimeType null, which
					// the next check turns into UNKNOWN; other failures are rethrown.
					if (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None) == null) throw;
				}
				if (mimeType == null) return UNKNOWN;
			}
			// A table hit returns its constant as is, including any "; charset=utf-8" suffix,
			// while probed results are whatever the platform reports.
			return mimeType;
		}

		[LineNumberTable(new byte[]
		{
			159, 129, 98, 139, 118, 118, 118, 118, 118, 118,
			118, 118, 118, 118, 118, 118, 118, 118, 118, 118,
			118, 118, 118, 118, 118, 118, 118, 118, 118, 118
		})]
		static MimeTypes()
		{
			// Built once at class load and afterwards only read by getMimeType; an extension
			// missing here, such as "mp4", goes down the probe path.
			extensionMap = new HashMap();
			extensionMap.put("pdf", PDF);
			extensionMap.put("ps", PS);
			extensionMap.put("rtf", RTF);
			extensionMap.put("pdf", PDF);
			extensionMap.put("xls", XLS);
			extensionMap.put("xlsx", XLSX);
			extensionMap.put("csv", CSV);
			extensionMap.put("xml", XML);
			extensionMap.put("txt", TXT);
			extensionMap.put("html", HTM);
			extensionMap.put("htm", HTM);
			extensionMap.put("jpg", "image/jpeg");
			extensionMap.put("jpeg", "image/jpeg");
			extensionMap.put("png", PNG);
			extensionMap.put("gif", GIF);
			extensionMap.put("bmp", BMP);
			extensionMap.put("ico", ICO);
			extensionMap.put("css", CSS);
			extensionMap.put("svg", SVG);
			extensionMap.put("ods", ODS);
			extensionMap.put("json", JSON);
			extensionMap.put("js", JAVASCRIPT);
			extensionMap.put("woff", WOFF);
			extensionMap.put("jra", JRA);
			extensionMap.put("jar", JAR);
			extensionMap.put("zip", ZIP);
		}
	}
}
