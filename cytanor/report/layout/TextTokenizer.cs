/*
 * Splits a string into layout tokens: runs of text that stop before the next break character, with
 * newline, carriage return (alone or as CRLF, both given back as "\n") and tab returned as their
 * own one-character tokens. SetText must be called first. NextToken then returns tokens in order
 * and null once the end has been passed. GetRemainingText gives the text from the start of the
 * last token onward. The offsets of the next break, newline, carriage return and tab are cached in
 * fields, with int.MaxValue meaning none. FindNext and FindNextBreak only rescan when position has
 * moved past a cached offset.
 */
using System;
using System.Runtime;
using java.lang;
using java.io;
namespace cytanor.report.layout {
    
    [IKVM.Attributes.SourceFile("SourceFile")]
    [System.Serializable()]
    [IKVM.Attributes.Implements(new string[] {
        "java.io.Serializable"})]
    sealed class TextTokenizer : java.lang.Object, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable {
        
        // Text being split; it starts as the empty string and is replaced only by SetText.
        private string text;
        
        // Offset of the next character to read; it only moves forward, which is what keeps the
        // cached next-* offsets valid.
        internal int position;
        
        // Offset where the most recent NextToken call began, used by GetRemainingText to hand back
        // that token together with everything after it.
        internal int tokenStart;
        
        private bool finished;
        
        // Cached offset of the next break found by FindNextBreak, or int.MaxValue when none
        // remains; -1 forces a fresh scan.
        private int nextSpace;
        
        // Cached offsets of the next '\n', '\r' and tab at or after position, kept by FindNext
        // with the same int.MaxValue meaning.
        private int nextNewline;
        
        private int nextCarriageReturn;
        
        private int nextTab;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {
            159, 140, 162, 137})]
        internal TextTokenizer() {
            this.text = "";
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {
            159, 136, 130, 104, 104, 104, 112, 112, 112, 112})]
        internal void SetText(string text) {
            this.text = text;
            this.position = 0;
            this.finished = false;
            // The -1 values are below position 0, so FindNextBreak and these three FindNext calls
            // all search the new text from its start instead of reusing offsets from the old text.
            this.nextSpace = (-1);
            this.nextNewline = this.FindNext('\n', (-1));
            this.nextCarriageReturn = this.FindNext('\r', (-1));
            this.nextTab = this.FindNext('\t', (-1));
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {
            159, 122, 130, 109, 105, 163, 121, 123, 123, 188, 
            100, 102, 132, 103, 133, 102, 100, 106, 135, 236, 
            69, 143, 199, 138, 104, 114, 181, 102, 106, 111, 
            199, 103, 107, 111, 231, 69, 105, 105, 107, 143})]
        internal string NextToken() {
            // Recorded before anything else, so GetRemainingText also covers the token this call
            // returns; once the end is reached it equals the text length and the remainder is
            // empty.
            this.tokenStart = this.position;
            if (this.finished) {
                return null;
            }
            // Refresh each cache; an offset still at or beyond position is reused instead of
            // searching again.
            int i = this.FindNextBreak(this.nextSpace);
            int num = i;
            this.nextSpace = i;
            int num2 = num;
            i = this.FindNext('\n', this.nextNewline);
            int num3 = i;
            this.nextNewline = i;
            int num4 = num3;
            i = this.FindNext('\r', this.nextCarriageReturn);
            int num5 = i;
            this.nextCarriageReturn = i;
            int num6 = num5;
            i = this.FindNext('\t', this.nextTab);
            int num7 = i;
            this.nextTab = i;
            int num8 = num7;
            // num9 becomes the nearest of the break, newline and tab offsets; carriage return is
            // checked separately because it may pair with a following newline.
            int num9 = num2;
            if ((num4 < num9)) {
                num9 = num4;
            }
            if ((num8 < num9)) {
                num9 = num8;
            }
            if ((num6 < num9)) {
                // A carriage return at the current position becomes a "\n" token; for "\r\n" both
                // characters are consumed, so CRLF gives one "\n" token, not two.
                if ((this.position == num6)) {
                    if ((num4 == (num6 + 1))) {
                        this.position = (num4 + 1);
                    }
                    else {
                        this.position++;
                    }
                    return "\n";
                }
                // Otherwise the text token stops just before the carriage return.
                num9 = num6;
            }
            // No break of any kind remains, so the rest of the text from tokenStart is the last
            // token and later calls return null; empty text yields "" once.
            if ((num9 == 2147483647)) {
                this.finished = true;
                this.position = java.lang.String.instancehelper_length(this.text);
                return java.lang.String.instancehelper_substring(this.text, this.tokenStart);
            }
            // A newline or tab at the current position is returned alone; one further ahead only
            // ends the current text token.
            if ((num9 == num4)) {
                if ((this.position == num4)) {
                    this.position++;
                    return "\n";
                }
            }
            else if (((num9 == num8) 
                        && (this.position == num8))) {
                this.position++;
                return "\t";
            }
            // Text token from position up to the nearest break. If that break sits at position
            // itself, one character is taken so every call makes progress. Example: "ab\ncd"
            // yields "ab", "\n", "cd", then null.
            int start = this.position;
            this.position = num9;
            if ((start == this.position)) {
                this.position++;
            }
            return java.lang.String.instancehelper_substring(this.text, start, this.position);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(146)]
        internal string GetRemainingText() {
            // For "ab cd", after NextToken has returned "ab" this gives "ab cd", because the
            // returned token is included.
            return java.lang.String.instancehelper_substring(this.text, this.tokenStart);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {
            159, 131, 97, 67, 106, 163, 116})]
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private int FindNext(char ch, int i) {
            char ch2 = ch;
            // A cached offset at or after position is still the first occurrence from there, since
            // position only advances and the earlier search found nothing before it; int.MaxValue
            // stays valid for the same reason.
            if ((i >= this.position)) {
                return i;
            }
            int indexOf = java.lang.String.instancehelper_indexOf(this.text, ch2, this.position);
            if ((indexOf != (-1))) {
                return indexOf;
            }
            // int.MaxValue marks not found, so it never wins the minimum comparisons in NextToken.
            return 2147483647;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {
            159, 129, 130, 205, 123, 101, 131, 103, 110, 191, 
            7, 227, 59, 231, 72})]
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private int FindNextBreak(int i) {
            int length = java.lang.String.instancehelper_length(this.text);
            // Past offset 0 the search starts one beyond position, so a break at position stays at
            // the front of the current token instead of ending it: for "ab cd" the second token is
            // " cd". At offset 0 a leading break is found at 0 itself.
            int num = ((this.position <= 0) 
                        ? this.position
                        : (this.position + 1));
            if ((i >= num)) {
                return i;
            }
            for (int j = num; (j < length); j++) {
                int charAt = java.lang.String.instancehelper_charAt(this.text, j);
                // Break characters are the space (32) and every code in 11904–55295 or
                // 57344–64255; each one ends the token before it.
                if (((charAt == 32) 
                            || ((charAt >= 11904) 
                            && (charAt < 55296)) 
                            || ((charAt > 57343) 
                            && (charAt < 64256)))) {
                    return j;
                }
            }
            return 2147483647;
        }
        
        // Serialization in both directions goes through the IKVM runtime's Java serialization
        // helpers.
        [System.Security.SecurityCritical()]
        [IKVM.Attributes.HideFromJava()]
        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) => ikvm.@internal.Serialization.writeObject(this, info);
        
        [IKVM.Attributes.HideFromJava()]
        private TextTokenizer(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) => ikvm.@internal.Serialization.readObject(this, info);
    }
}
