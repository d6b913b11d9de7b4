/*
 * Collects the text of one XML element from a character stream. The constructor builds the opening
 * and closing tags once from the element name. ReadUntilCloseTag seeds a buffer with the opening
 * tag, appends characters one at a time and asks IsBeforeCloseTag after each one whether the
 * buffer now ends with the closing tag, then returns the buffer as a StringReader.
 */
using System.Security;
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable 1591

namespace cytanor.report.chart
{
	[SourceFile("SourceFile")]
	public class ElementContentReader : global::java.lang.Object
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string openTag;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string closeTag;

		[LineNumberTable(new byte[]
		{ 159, 130, 98, 127, 7, 127, 13, 131, 163 })]
		private bool IsBeforeCloseTag(global::java.lang.StringBuilder stringBuilder)
		{
			// True means keep reading. The length and '>' tests come first, so the substring
			// comparison runs only once a '>' has arrived; for name "Data" the buffer
			// "<Data>7</Data>" ends with "</Data>" and yields false.
			if (stringBuilder.length() >= global::java.lang.String.instancehelper_length(closeTag) && stringBuilder.charAt(stringBuilder.length() - 1) == '>' && global::java.lang.String.instancehelper_equals(stringBuilder.substring(stringBuilder.length() - global::java.lang.String.instancehelper_length(closeTag), stringBuilder.length()), closeTag))
			{
				return false;
			}
			return true;
		}

		[LineNumberTable(new byte[] { 159, 137, 66, 105, 127, 6, 127, 9 })]
		public ElementContentReader(string str)
		{
			openTag = new global::java.lang.StringBuilder().append('<').append(str).append('>').toString();
			closeTag = new global::java.lang.StringBuilder().append("</").append(str).append('>').toString();
		}

		[Throws(new string[] { "java.io.IOException" })]
		[LineNumberTable(new byte[]
		{ 159, 134, 98, 103, 174, 105, 105, 114 })]
		public virtual global::java.io.StringReader ReadUntilCloseTag(global::java.io.BufferedReader bufferedReader)
		{
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
			stringBuilder.append(openTag);
			int ch;
			do
			{
				// read() returns -1 at end of stream, which the char cast turns into 65535, so the
				// loop also ends there.
				ch = (char)bufferedReader.read();
				stringBuilder.append((char)ch);
			}
			while (ch != 65535 && IsBeforeCloseTag(stringBuilder));
			return new global::java.io.StringReader(stringBuilder.toString());
		}
	}
}
