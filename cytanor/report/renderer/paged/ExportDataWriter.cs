/*
 * Serializes report export data into checksummed byte blocks: the outline (group tree), prompt
 * requests and error reports. Each builder starts with WriteHeader, writes sections as a leading
 * number, a byte length and the content, and finishes with AppendAdler32Checksum. The checksum
 * call must come last because it fills the reserved header slot and then checksums everything
 * before it. PagedDocumentRenderer uses WriteHeader and AppendAdler32Checksum in the same way for
 * its page blobs.
 */
using System;
using cytanor.report;
using cytanor.report.cache;
using cytanor.report.prompt;
using cytanor.report.util;
using cytanor.shared.utils;
using cytanor.viewer;
using java.io;
using java.util;
using java.util.zip;
using CharSequence = java.lang.CharSequence;

namespace cytanor.report.renderer.paged
{
	public class ExportDataWriter : global::java.lang.Object
	{
		/// <summary>
		/// Writes the fixed payload bytes and then skips four bytes, which AppendAdler32Checksum
		/// fills in later.
		/// </summary>
		public static void WriteHeader(MemoryStream ms)
		{
			ms.write(ByteConstants.Payload);
			ms.skipInt();
		}

		/// <summary>
		/// Passes the final stream length, which is the current size plus the four checksum bytes,
		/// to replaceInt before computing the checksum, so the checksum covers that value. For
		/// example, a 100-byte stream gets 104, the Adler-32 is computed over 100 bytes, and the
		/// result is 104 bytes long.
		/// </summary>
		public static void AppendAdler32Checksum(MemoryStream ms)
		{
			ms.replaceInt(ms.size() + 4, 4);
			Adler32 adler32 = new Adler32();
			adler32.update(ms.getBuffer(), 0, ms.size());
			// Adler-32 values fit in 32 bits, so the narrowing cast keeps the whole checksum.
			int value = (int)adler32.getValue();
			ms.writeInt(value);
		}

		internal static byte[] BuildGroupTree(List l)
		{
			MemoryStream memoryStream = new MemoryStream();
			ExportDataWriter.WriteHeader(memoryStream);
			// The version block: after writing the strings, insertUTF8Int records at offset n how
			// many bytes were written since n.
			memoryStream.writeUTF8Int(0);
			int n = memoryStream.size();
			memoryStream.writeStringJava2(CharSequence.Cast(Engine.getVersion()));
			memoryStream.writeStringJava2(CharSequence.Cast("2.1"));
			memoryStream.insertUTF8Int(n, memoryStream.size() - n);
			memoryStream.writeUTF8Int(90);
			int n2 = memoryStream.size();
			// The entry count comes first; each element must be a
			// JavaDocumentRenderer.OutlineEntry, or the cast below throws.
			memoryStream.writeUTF8Int(l.size());
			int num = 0;
			Iterator iterator = l.iterator();
			while (iterator.hasNext())
			{
				JavaDocumentRenderer.OutlineEntry entry = (JavaDocumentRenderer.OutlineEntry)iterator.next();
				// Each entry receives its zero-based position in the list.
				entry.WriteTo(memoryStream, num);
				num++;
			}
			memoryStream.insertUTF8Int(n2, memoryStream.size() - n2);
			ExportDataWriter.AppendAdler32Checksum(memoryStream);
			return memoryStream.toByteArray();
		}

		private static byte[] GetPromptData(PromptRequestWarning prw)
		{
			MemoryStream memoryStream = new MemoryStream();
			ExportDataWriter.WriteHeader(memoryStream);
			// Prompt data has no version block; the prompt section follows the header directly.
			memoryStream.writeUTF8Int(80);
			int n = memoryStream.size();
			Prompt[] prompts = prw.getPrompts();
			memoryStream.writeUTF8Int(prompts.Length);
			int num = 0;
			while (num < prompts.Length)
			{
				Prompt prompt = prompts[num];
				if (prompt.isNotUsed())
				{
					// An unused prompt is written as the single marker 0 with no fields. A reader
					// tells the two cases apart by this marker.
					memoryStream.writeUTF8Int(0);
				}
				else
				{
					// The field order below is the layout, so reordering or inserting fields
					// changes what a reader sees. Booleans are written as 1 or 0.
					memoryStream.writeUTF8Int(1);
					memoryStream.writeStringJava2(CharSequence.Cast(prompt.getName()));
					memoryStream.writeStringJava2(CharSequence.Cast(prompt.getSubreportName()));
					memoryStream.writeStringJava2(CharSequence.Cast(prompt.getPromptText()));
					ExportDataWriter.WriteStrings(memoryStream, prompt.getDefaultValues());
					ExportDataWriter.WriteStrings(memoryStream, prompt.getDescs());
					memoryStream.writeUTF8Int(prompt.getValueTypeNewProt());
					memoryStream.writeUTF8Int(prompt.isDiscrete() ? 1 : 0);
					memoryStream.writeUTF8Int(prompt.isRange() ? 1 : 0);
					memoryStream.writeUTF8Int(prompt.isMulti() ? 1 : 0);
					memoryStream.writeUTF8Int(prompt.isEditable() ? 1 : 0);
					memoryStream.writeUTF8Int(prompt.isOnlyDescs() ? 1 : 0);
					memoryStream.writeUTF8Int(prompt.isInformixPrompt() ? 1 : 0);
					memoryStream.writeStringJava2(CharSequence.Cast(prompt.getEditMask()));
					memoryStream.writeStringJava2(CharSequence.Cast(prompt.getMinValue()));
					memoryStream.writeStringJava2(CharSequence.Cast(prompt.getMaxValue()));
					memoryStream.writeStringJava2(CharSequence.Cast(prompt.getCascadingParent()));
					memoryStream.writeStringJava2(CharSequence.Cast(prompt.getDisplayName()));
				}
				num++;
			}
			memoryStream.insertUTF8Int(n, memoryStream.size() - n);
			ExportDataWriter.AppendAdler32Checksum(memoryStream);
			return memoryStream.toByteArray();
		}

		/// <summary>
		/// Writes the count followed by each string; an empty array writes only 0.
		/// </summary>
		private static void WriteStrings(MemoryStream stream, string[] strarr)
		{
			stream.writeUTF8Int(strarr.Length);
			for (int i = 0; i < strarr.Length; i++)
			{
				stream.writeStringJava2(CharSequence.Cast(strarr[i]));
			}
		}

		public static byte[] getErrorData(Exception th, Properties props)
		{
			// Prompt requests produce the separate prompt layout instead of an error report.
			if (th is PromptRequestWarning)
			{
				return ExportDataWriter.GetPromptData((PromptRequestWarning)th);
			}
			MemoryStream memoryStream = new MemoryStream();
			ExportDataWriter.WriteHeader(memoryStream);
			memoryStream.writeUTF8Int(0);
			int n = memoryStream.size();
			memoryStream.writeStringJava2(CharSequence.Cast(Engine.getVersion()));
			memoryStream.writeStringJava2(CharSequence.Cast("2.1"));
			memoryStream.insertUTF8Int(n, memoryStream.size() - n);
			memoryStream.writeUTF8Int(1);
			int n2 = memoryStream.size();
			if (th is ReportException)
			{
				ReportException ex = (ReportException)th;
				memoryStream.writeInt(ex.getErrorCode());
				memoryStream.writeStringJava2(CharSequence.Cast(global::java.lang.Throwable.instancehelper_getMessage(ex)));
			}
			else
			{
				memoryStream.writeInt(0);
				string text = global::java.lang.Throwable.instancehelper_getMessage(th);
				// Messages that are null or shorter than 20 characters get the simple class name,
				// which is the text after the last dot. For example, java.io.IOException with
				// "disk full" becomes "IOException: disk full", and a null message becomes
				// "IOException".
				if (text == null || text.Length < 20)
				{
					string name = global::java.lang.Object.instancehelper_getClass(th).getName();
					string text2 = name.Substring(name.LastIndexOf('.') + 1);
					text = ((text == null) ? text2 : new global::java.lang.StringBuilder().append(text2).append(": ").append(text).toString());
				}
				memoryStream.writeStringJava2(CharSequence.Cast(text));
			}
			// Uses export_fmt, falling back to init and then to an empty string.
			memoryStream.writeStringJava2(CharSequence.Cast(props.getProperty("export_fmt", props.getProperty("init", ""))));
			memoryStream.writeStringJava2(CharSequence.Cast(Engine.getVersion()));
			string javaInfo;
			// System.getProperty can throw SecurityException under a security manager, so each
			// environment string falls back to empty.
			try
			{
				javaInfo = new global::java.lang.StringBuilder().append(global::java.lang.System.getProperty("java.version", "")).append("; ").append(global::java.lang.System.getProperty("java.vm.name", "")).append("; ").append(global::java.lang.System.getProperty("java.vendor")).toString();
			}
			catch (Exception)
			{
				javaInfo = "";
			}
			memoryStream.writeStringJava2(CharSequence.Cast(javaInfo));
			string osInfo;
			try
			{
				osInfo = new global::java.lang.StringBuilder().append(global::java.lang.System.getProperty("os.name", "")).append(" ").append(global::java.lang.System.getProperty("os.version", "")).toString();
			}
			catch (Exception)
			{
				osInfo = "";
			}
			memoryStream.writeStringJava2(CharSequence.Cast(osInfo));
			Cache cache = Cache.getCache();
			// A missing cache is written as -1.
			int num = (cache == null) ? -1 : cache.getType();
			memoryStream.writeUTF8Int(num);
			StringWriter stringWriter = new StringWriter();
			PrintWriter printWriter = new PrintWriter(stringWriter);
			// The full stack trace is captured as text through a StringWriter.
			global::java.lang.Throwable.instancehelper_printStackTrace(th, printWriter);
			memoryStream.writeStringJava2(CharSequence.Cast(stringWriter.toString()));
			memoryStream.writeStringJava2(CharSequence.Cast(ClearReportsUtils.getSupportEmail()));
			memoryStream.insertUTF8Int(n2, memoryStream.size() - n2);
			ExportDataWriter.AppendAdler32Checksum(memoryStream);
			return memoryStream.toByteArray();
		}
	}
}
