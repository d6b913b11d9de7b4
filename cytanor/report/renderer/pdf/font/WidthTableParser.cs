/*
 * Parses a bracketed text table of per-character widths into a 65535-entry array indexed by
 * character code, where every code not listed holds the supplied missing width. ParseWidths pulls
 * tokens one at a time from a private tokenizer. The tokenizer returns -1 for a space, -2 for '[',
 * -3 for ']', and otherwise an integer. ParseWidths checks the order of these tokens to accept two
 * entry forms: a start code followed by a bracketed list of consecutive widths, or a code range
 * sharing one width. A misplaced token raises IllegalStateException, and its message includes the
 * tokenizer's position and nearby text.
 */
namespace cytanor.report.renderer.pdf.font {
    using global::System;
    using global::System.Collections.Generic;
    using global::System.ComponentModel;
    using global::System.Diagnostics;
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    using global::cytanor.report.renderer.pdf.font;
    using global::ikvm.@internal;
    using global::ikvm.runtime;
    
    
    [global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
    public class WidthTableParser : global::java.lang.Object {
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159, 121, 97, 67, 108, 136, 136, 107, 191, 7, 108, 104, 110, 102, 101, 191, 
                7, 137, 155, 105, 106, 159, 7, 105, 114, 159, 7, 106, 40, 169, 163, 111, 
                106, 131, 159, 7, 102})]
        public static short[] ParseWidths(string widthsText, short missingWidth) {
            // Codes run from 0 to 65534, and each one starts at the missing width so that only the
            // listed codes are overwritten.
            int defaultWidth = missingWidth;
            short[] widths = new short[65535];
            global::java.util.Arrays.fill(widths, ((short)(defaultWidth)));
            WidthTableParser.WidthTokenizer tokenizer = new WidthTableParser.WidthTokenizer(widthsText);
            // The whole table must open with '['. This first call also consumes that bracket, so
            // later tokens start at the first entry.
            if ((tokenizer.NextToken() != -2)) {
                throw new global::java.lang.IllegalStateException(new global::java.lang.StringBuilder().append("Open bracket expected ").append(tokenizer).toString());
            }
            for (; ; ) {
                if (tokenizer.IsAtEnd()) {
                    break;
                }
                int code = tokenizer.NextToken();
                // A ']' counts as the table's end only when it is the last character. For example,
                // "[32[250]]" ends here after its inner list.
                if (((code == -3) 
                            && tokenizer.IsAtEnd())) {
                    break;
                }
                if ((code < 0)) {
                    throw new global::java.lang.IllegalStateException(new global::java.lang.StringBuilder().append("Integer expected ").append(tokenizer).toString());
                }
                // The token after the start code chooses the form. '[' begins a width list, and a
                // space begins a range "first last width".
                int separator = tokenizer.NextToken();
                if (((separator != -2) 
                            && (separator != -1))) {
                    throw new global::java.lang.IllegalStateException(new global::java.lang.StringBuilder().append("Space or opening bracket expected ").append(tokenizer).toString());
                }
                else {
                    if ((separator == -1)) {
                        // Range form. For example, in "40 45 500" the code is 40, the last code is
                        // 45, and the width is 500.
                        int lastCode = tokenizer.NextToken();
                        if ((tokenizer.NextToken() != -1)) {
                            throw new global::java.lang.IllegalStateException(new global::java.lang.StringBuilder().append("Space expected ").append(tokenizer).toString());
                        }
                        int width = tokenizer.NextToken();
                        // After the width there must be a space before the next entry, unless the
                        // consumed token leaves the tokenizer at the end, as a final ']' does.
                        if (((tokenizer.NextToken() != -1) 
                                    && !tokenizer.IsAtEnd())) {
                            throw new global::java.lang.IllegalStateException(new global::java.lang.StringBuilder().append("Space expected ").append(tokenizer).toString());
                        }
                        int c = code;
                        // The range is inclusive, so 40 through 45 writes six entries.
                        for (; (c <= lastCode); c = (c + 1)) {
                            widths[c] = ((short)(width));
                        }
                    }
                    else {
                        // List form. Each width goes to the next code in turn, and the list stops
                        // at the first non-space token after a width. For example, "32[250 333]"
                        // sets code 32 to 250 and code 33 to 333. The next entry must then follow
                        // the ']' with no space between them.
                        do {
                            widths[code++] = ((short)(tokenizer.NextToken()));
                        }
                        while ((tokenizer.NextToken() == -1));
                    }
                }
            }
            return widths;
        }
        
        [global::IKVM.Attributes.InnerClassAttribute(null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
        internal class WidthTokenizer : global::java.lang.Object {
            
            private string text;
            
            private int position;
            
            /// <summary>
            /// This buffer is reused for every integer token and cleared before each one.
            /// </summary>
            private global::java.lang.StringBuilder buffer;
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                    159, 136, 130, 233, 58, 236, 71, 104, 104})]
            public WidthTokenizer(string text) {
                this.buffer = new global::java.lang.StringBuilder();
                this.text = text;
                this.position = 0;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTableAttribute(64)]
            public virtual bool IsAtEnd() {
                return (this.position == global::java.lang.String.instancehelper_length(this.text));
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                    159, 133, 98, 127, 1, 157, 131, 132, 164, 109, 110, 116, 115, 112, 131, 238, 
                    59, 241, 71})]
            public virtual int NextToken() {
                // The position advances before the character is classified, so one-character
                // tokens are fully consumed. Calling this at the end of the text throws from
                // charAt.
                int ch = global::java.lang.String.instancehelper_charAt(this.text, this.position++);
                if ((ch == 32)) {
                    return -1;
                }
                if ((ch == 91)) {
                    return -2;
                }
                if ((ch == 93)) {
                    return -3;
                }
                this.buffer.setLength(0);
                this.buffer.append(((char)(ch)));
                // Collects digits up to, but not including, the next space or bracket, which stays
                // in place to become the following token.
                for (; (this.position < global::java.lang.String.instancehelper_length(this.text)); ) {
                    int next = global::java.lang.String.instancehelper_charAt(this.text, this.position);
                    if ((((next == 32) 
                                || (next == 91)) 
                                || (next == 93))) {
                        break;
                    }
                    this.buffer.append(((char)(next)));
                    this.position = (this.position + 1);
                }
                // Text that is not an integer makes parseInt throw NumberFormatException instead
                // of IllegalStateException.
                return global::java.lang.Integer.parseInt(this.buffer.toString());
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTableAttribute(70)]
            public override string toString() {
                // Shows the current position and up to ten following characters, and it is used in
                // the parser's error messages.
                return new global::java.lang.StringBuilder().append("pos=").append(this.position).append(" at:").append(global::java.lang.String.instancehelper_substring(this.text, this.position, global::java.lang.Math.min(global::java.lang.String.instancehelper_length(this.text), (this.position + 10)))).toString();
            }
        }
    }
}
