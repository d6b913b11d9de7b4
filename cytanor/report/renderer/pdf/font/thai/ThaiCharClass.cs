/*
 * Maps each char to one of 19 shared constants that sort Thai text into consonants, leading,
 * following, above and below vowels, tone marks, diacritics and an everything-else class. The
 * static constructor creates the constants first, then fills allValues in ordinal order and the
 * 92-slot charTable that covers U+0E00 through U+0E5B. ForChar range-checks the char, indexes
 * charTable by its offset from 3584, and returns NON when the char falls outside. The named
 * properties, valueOf and values() all hand back those same instances, and __Enum repeats their
 * ordinal order as a plain .NET enum. No state changes after static initialization; every later
 * call only reads the fields and arrays.
 */
namespace cytanor.report.renderer.pdf.font.thai {
    using global::System;
    using global::System.Collections.Generic;
    using global::System.ComponentModel;
    using global::System.Diagnostics;
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    using global::cytanor.report.renderer.pdf.font.thai;
    using global::ikvm.@internal;
    using global::ikvm.runtime;
    
    
    /// <summary>
    /// Layout class of each Thai character, used to decide where a character is drawn relative to
    /// its base: leading, following, above or below, and so on. ForChar maps chars in
    /// U+0E00..U+0E5B through a fixed table. Every other char is NonClass.
    /// </summary>
    [global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lcom/solrivik/report/renderer/pdf/font/thai/ThaiCharClass;>;")]
    [Serializable()]
    [global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
    [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
    public sealed class ThaiCharClass : global::java.lang.Enum {
        
        /// <summary>
        /// Class for characters that take no special placement. It is also the result for every
        /// char outside the Thai range.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal static ThaiCharClass NON;
        
        /// <summary>
        /// Ordinal and value 1. It fills 37 of the 92 table slots, more than any other constant,
        /// covering codes U+0E01 to U+0E2E except the descender, above and following-vowel-3
        /// exceptions inside that stretch.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal static ThaiCharClass CON;
        
        /// <summary>
        /// Ordinal and value 2. Its three slots, 27, 29 and 31, alternate with ConsonantClass at 28
        /// and 30, so shifting the table by one slot would swap the two classes across all five
        /// codes U+0E1B to U+0E1F.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal static ThaiCharClass COA;
        
        /// <summary>
        /// Ordinal and value 3. It takes the contiguous slots 13 through 16, straight after the
        /// first run of twelve ConsonantClass entries and before the next ConsonantClass run.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal static ThaiCharClass COD;
        
        /// <summary>
        /// Ordinal and value 4. Its five slots, 64 through 68, form one run; slot 63 before it is
        /// NonClass and slot 69 after it is FollowingVowel2Class.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal static ThaiCharClass LVO;
        
        /// <summary>
        /// Ordinal and value 5. It takes slots 48, 50 and 51; slot 49 between them is
        /// AboveVowel2Class, so its codes are not contiguous and cannot be tested with a single
        /// range check.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal static ThaiCharClass FV1;
        
        /// <summary>
        /// Ordinal and value 6. It has one slot, 69, right after the LeadingVowelClass run and
        /// before the NonClass entry at slot 70.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal static ThaiCharClass FV2;
        
        /// <summary>
        /// Ordinal and value 7. Its slots 36 and 38 sit inside the consonant block, with
        /// ConsonantClass at slot 37 between them, so a consonant range test on raw codes would
        /// wrongly include them.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal static ThaiCharClass FV3;
        
        /// <summary>
        /// Ordinal and value 8. Slot 56, the first of three single-slot classes at 56, 57 and 58.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal static ThaiCharClass BV1;
        
        /// <summary>
        /// Ordinal and value 9. Slot 57, between BelowVowel1Class and BelowDiacriticClass.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal static ThaiCharClass BV2;
        
        /// <summary>
        /// Ordinal and value 10. Slot 58, the last entry before the five NonClass slots 59 through
        /// 63.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal static ThaiCharClass BDI;
        
        /// <summary>
        /// Ordinal and value 11. Slots 72 through 75, a run of four that starts right after the
        /// AboveDiacritic2Class entry at slot 71.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal static ThaiCharClass TON;
        
        /// <summary>
        /// Ordinal and value 12. Slot 76, directly after the last tone mark slot.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal static ThaiCharClass AD1;
        
        /// <summary>
        /// Ordinal and value 13. Slot 71 places it before the tone marks even though its ordinal
        /// comes after theirs; ordinal order and table order are independent of each other.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal static ThaiCharClass AD2;
        
        /// <summary>
        /// Ordinal and value 14. Slot 78 is the last slot in the table that is not NonClass; the 13
        /// slots after it all are.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal static ThaiCharClass AD3;
        
        /// <summary>
        /// Ordinal and value 15. Slot 77, between AboveDiacritic1Class at 76 and
        /// AboveDiacritic3Class at 78.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal static ThaiCharClass NIK;
        
        /// <summary>
        /// Ordinal and value 16. Slot 52 is its only entry, while the other two above-vowel classes
        /// take two slots each.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal static ThaiCharClass AV1;
        
        /// <summary>
        /// Ordinal and value 17. Slots 49 and 54; slot 49 sits among the FollowingVowel1Class
        /// entries rather than with the other above vowels.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal static ThaiCharClass AV2;
        
        /// <summary>
        /// Ordinal and value 18, the highest, so it is the last element of values() and matches the
        /// last member of __Enum. Its slots 53 and 55 interleave with AboveVowel2Class at 54.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal static ThaiCharClass AV3;
        
        /// <summary>
        /// The number exposed through getValue. The static initializer always passes the same
        /// number as the ordinal, so the two agree for every constant.
        /// </summary>
        private int value;
        
        /// <summary>
        /// Holds 92 entries, one per code U+0E00 through U+0E5B (3584 through 3675). Entry i
        /// describes char 3584 + i. Adding or removing an entry shifts the class of every later
        /// code.
        /// </summary>
        private static ThaiCharClass[] charTable;
        
        /// <summary>
        /// All constants in declaration order. values() returns a copy so callers cannot reorder or
        /// replace the shared array.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
        private static ThaiCharClass[] allValues;
        
        /// <summary>
        /// Private, so the 19 objects built in the static constructor are the only instances; name
        /// and ordinal go to the base enum, which uses them for name(), ordinal(), compareTo and
        /// valueOf.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.SignatureAttribute("(I)V")]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159, 139, 162, 107, 104})]
        private ThaiCharClass(string name, int ordinal, int value) : 
                base(name, ordinal) {
            // Constants are created only in the static initializer, which makes value and ordinal
            // equal for every one of them.
            this.value = value;
            GC.KeepAlive(this);
        }
        
        /// <summary>
        /// The body is empty, yet calling it still makes the runtime run the static constructor
        /// first, so the constants and both tables exist before later code reads them.
        /// </summary>
        [SpecialName]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitializeStatics() {
        }
        
        /// <summary>
        /// The result has 19 elements in ordinal order, NON first and AV3 last, so index i holds
        /// the constant whose ordinal is i.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(6)]
        public static global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass[] values() {
            // A fresh clone on each call, so writes into the returned array never affect later
            // callers.
            return ((global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass[])(global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.allValues.Clone()));
        }
        
        /// <summary>
        /// The match is exact and case-sensitive, so "con" is rejected, and a null name throws
        /// NullPointerException. A match returns one of the shared instances, so reference
        /// comparison with the fields works.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(6)]
        public static global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass valueOf(string name) {
            // Matches the Java constant names such as "CON" or "TON", not the property names such
            // as ConsonantClass. An unknown name throws IllegalArgumentException.
            return ((global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass)(global::java.lang.Enum.valueOf(ClassLiteral<cytanor.report.renderer.pdf.font.thai.ThaiCharClass>.Value, name)));
        }
        
        /// <summary>
        /// Returns 0 for NON through 18 for AV3, the same number ordinal() gives and the integer
        /// value of the matching __Enum member.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTableAttribute(24)]
        public int getValue() {
            // The field is assigned only in the constructor, so this number never changes once a
            // constant exists.
            return this.value;
        }
        
        /// <summary>
        /// One range check and at most one array read per char, with no allocation. For 'A' (65)
        /// the check fails and NonClass comes back; for U+0E30 (3632) the index is 48, which gives
        /// FollowingVowel1Class.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159, 134, 97, 67, 113, 143})]
        public static global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass ForChar(char ch) {
            // The bounds are inclusive: 3584 (U+0E00) maps to entry 0, and 3675 (U+0E5B) maps to
            // entry 91, the last slot.
            int code = ch;
            // This bounds check keeps the lookup inside the 92-entry table. Any char outside it,
            // including Latin text and digits, gets NonClass without touching the table.
            if (((code >= 3584) 
                        && (code <= 3675))) {
                // Worked example: U+0E01 is 3585, which gives entry 1, ConsonantClass. U+0E48 is
                // 3656, which gives entry 72, ToneMarkClass.
                return global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.charTable[code - 3584];
            }
            // This is the same instance that slot 0 and NonClass return, so a result of NonClass
            // alone does not tell an out-of-range char from U+0E00 or U+0E2F.
            return global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.NON;
        }
        
        /// <summary>
        /// Runs once, before the first use of any static member of this type, including ForChar,
        /// values(), valueOf and the named properties.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159, 141, 162, 63, 160, 249, 255, 160, 80, 98})]
        static ThaiCharClass() {
            // The constants must be created before allValues and charTable, because both arrays
            // store references to them. Arrays built earlier would contain nulls.
            global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.NON = new global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass("NON", 0, 0);
            // The string becomes the name that valueOf matches and toString returns, so a typo
            // here changes what valueOf accepts without touching the field it is stored in.
            global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON = new global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass("CON", 1, 1);
            // Ordinals must be unique and consecutive, because compareTo orders constants by them
            // and allValues places each constant at its ordinal.
            global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.COA = new global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass("COA", 2, 2);
            global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.COD = new global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass("COD", 3, 3);
            global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.LVO = new global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass("LVO", 4, 4);
            global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.FV1 = new global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass("FV1", 5, 5);
            global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.FV2 = new global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass("FV2", 6, 6);
            global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.FV3 = new global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass("FV3", 7, 7);
            global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.BV1 = new global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass("BV1", 8, 8);
            global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.BV2 = new global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass("BV2", 9, 9);
            // BDI gets 10, so BelowDiacriticClass must stay the eleventh member of __Enum for the
            // two numberings to agree.
            global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.BDI = new global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass("BDI", 10, 10);
            // TON's value 11 is what getValue returns for every tone mark char, U+0E48 through
            // U+0E4B.
            global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.TON = new global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass("TON", 11, 11);
            global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.AD1 = new global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass("AD1", 12, 12);
            global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.AD2 = new global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass("AD2", 13, 13);
            global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.AD3 = new global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass("AD3", 14, 14);
            global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.NIK = new global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass("NIK", 15, 15);
            global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.AV1 = new global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass("AV1", 16, 16);
            global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.AV2 = new global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass("AV2", 17, 17);
            // AV3 is created last, so all 19 constants exist before either array below is filled.
            global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.AV3 = new global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass("AV3", 18, 18);
            // Order must match the ordinals 0 through 18, because values() and Enum.valueOf rely
            // on this array.
            global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.allValues = new global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass[] {
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.NON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.COA, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.COD, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.LVO, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.FV1, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.FV2, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.FV3, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.BV1, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.BV2, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.BDI, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.TON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.AD1, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.AD2, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.AD3, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.NIK, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.AV1, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.AV2, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.AV3};
            // Layout of entries by code: U+0E00 NonClass. U+0E01 to U+0E0C ConsonantClass. U+0E0D
            // to U+0E10 ConsonantDescenderClass. U+0E1B, U+0E1D and U+0E1F ConsonantAboveClass.
            // U+0E24 and U+0E26 FollowingVowel3Class. U+0E2F NonClass. U+0E30 to U+0E3A vowels and
            // the below diacritic. U+0E3B to U+0E3F NonClass. U+0E40 to U+0E44 LeadingVowelClass.
            // U+0E45 FollowingVowel2Class. U+0E46 NonClass. U+0E47 to U+0E4E tone marks and above
            // marks. U+0E4F to U+0E5B NonClass.
            global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.charTable = new global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass[] {
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.NON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.COD, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.COD, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.COD, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.COD, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.COA, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.COA, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.COA, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.FV3, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.FV3, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.NON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.FV1, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.AV2, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.FV1, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.FV1, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.AV1, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.AV3, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.AV2, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.AV3, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.BV1, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.BV2, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.BDI, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.NON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.NON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.NON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.NON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.NON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.LVO, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.LVO, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.LVO, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.LVO, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.LVO, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.FV2, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.NON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.AD2, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.TON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.TON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.TON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.TON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.AD1, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.NIK, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.AD3, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.NON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.NON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.NON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.NON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.NON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.NON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.NON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.NON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.NON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.NON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.NON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.NON, 
                    global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.NON};
        }

        /// <summary>
        /// Named .NET-side accessors, one per Java constant. Each returns the same shared instance
        /// that ForChar returns, so reference comparison works between the two.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static cytanor.report.renderer.pdf.font.thai.ThaiCharClass NonClass {
            // Hidden from the Java side, which reaches the same object through the NON field
            // instead.
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                // A first read here triggers the static constructor, which sets the field before
                // this returns. ForChar with U+0E00 and ForChar with 'A' both return this same
                // object.
                return global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.NON;
            }
        }
        
        /// <summary>
        /// Ordinary Thai consonants from the table, for example U+0E01 through U+0E0C.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static cytanor.report.renderer.pdf.font.thai.ThaiCharClass ConsonantClass {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                // ForChar with U+0E01 computes 3585 minus 3584, slot 1, and returns this instance;
                // U+0E2E at slot 46 does too.
                return global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.CON;
            }
        }
        
        /// <summary>
        /// Consonants from U+0E1B, U+0E1D and U+0E1F only. The table sets them apart from
        /// ConsonantClass.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static cytanor.report.renderer.pdf.font.thai.ThaiCharClass ConsonantAboveClass {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                // ForChar with U+0E1B reads slot 27 and returns this instance, while U+0E1C at
                // slot 28 returns ConsonantClass.
                return global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.COA;
            }
        }
        
        /// <summary>
        /// Consonants from U+0E0D through U+0E10 only.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static cytanor.report.renderer.pdf.font.thai.ThaiCharClass ConsonantDescenderClass {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                // ForChar with U+0E0D computes 3597 minus 3584, slot 13, and returns this; U+0E11
                // at slot 17 is ConsonantClass again.
                return global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.COD;
            }
        }
        
        /// <summary>
        /// Chars from U+0E40 through U+0E44, the only codes in the table with this class.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static cytanor.report.renderer.pdf.font.thai.ThaiCharClass LeadingVowelClass {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                // ForChar with U+0E40 computes 3648 minus 3584, slot 64, and returns this; U+0E44
                // at slot 68 is the last code in the run.
                return global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.LVO;
            }
        }
        
        /// <summary>
        /// Chars from U+0E30, U+0E32 and U+0E33.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static cytanor.report.renderer.pdf.font.thai.ThaiCharClass FollowingVowel1Class {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                // ForChar with U+0E32 computes 3634 minus 3584, slot 50, and returns this
                // instance.
                return global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.FV1;
            }
        }
        
        /// <summary>
        /// Only U+0E45 maps here.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static cytanor.report.renderer.pdf.font.thai.ThaiCharClass FollowingVowel2Class {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                // ForChar with U+0E45 computes 3653 minus 3584, slot 69, and returns this
                // instance.
                return global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.FV2;
            }
        }
        
        /// <summary>
        /// Only U+0E24 and U+0E26 map here. They sit among the consonant entries but have a class
        /// of their own.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static cytanor.report.renderer.pdf.font.thai.ThaiCharClass FollowingVowel3Class {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                // ForChar with U+0E24 computes 3620 minus 3584, slot 36, and returns this; U+0E25
                // at slot 37 returns ConsonantClass.
                return global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.FV3;
            }
        }
        
        /// <summary>
        /// Only U+0E38 maps here.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static cytanor.report.renderer.pdf.font.thai.ThaiCharClass BelowVowel1Class {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                // ForChar with U+0E38 computes 3640 minus 3584, slot 56, and returns this
                // instance.
                return global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.BV1;
            }
        }
        
        /// <summary>
        /// Only U+0E39 maps here.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static cytanor.report.renderer.pdf.font.thai.ThaiCharClass BelowVowel2Class {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                // ForChar with U+0E39, code 3641, reads slot 57 and returns this instance.
                return global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.BV2;
            }
        }
        
        /// <summary>
        /// Only U+0E3A maps here.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static cytanor.report.renderer.pdf.font.thai.ThaiCharClass BelowDiacriticClass {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                // ForChar with U+0E3A, code 3642, reads slot 58; the next code, U+0E3B at slot 59,
                // is NonClass.
                return global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.BDI;
            }
        }
        
        /// <summary>
        /// Chars from U+0E48 through U+0E4B.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static cytanor.report.renderer.pdf.font.thai.ThaiCharClass ToneMarkClass {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                // ForChar with U+0E4B computes 3659 minus 3584, slot 75, the last of the four tone
                // mark slots.
                return global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.TON;
            }
        }
        
        /// <summary>
        /// Only U+0E4C maps here.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static cytanor.report.renderer.pdf.font.thai.ThaiCharClass AboveDiacritic1Class {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                // ForChar with U+0E4C, code 3660, reads slot 76 and returns this instance.
                return global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.AD1;
            }
        }
        
        /// <summary>
        /// Only U+0E47 maps here.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static cytanor.report.renderer.pdf.font.thai.ThaiCharClass AboveDiacritic2Class {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                // ForChar with U+0E47, code 3655, reads slot 71 and returns this instance.
                return global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.AD2;
            }
        }
        
        /// <summary>
        /// Only U+0E4E maps here.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static cytanor.report.renderer.pdf.font.thai.ThaiCharClass AboveDiacritic3Class {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                // ForChar with U+0E4E, code 3662, reads slot 78; U+0E4F at slot 79 begins the
                // closing NonClass run.
                return global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.AD3;
            }
        }
        
        /// <summary>
        /// Only U+0E4D maps here.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static cytanor.report.renderer.pdf.font.thai.ThaiCharClass NikhahitClass {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                // ForChar with U+0E4D, code 3661, reads slot 77 and returns this instance.
                return global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.NIK;
            }
        }
        
        /// <summary>
        /// Only U+0E34 maps here.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static cytanor.report.renderer.pdf.font.thai.ThaiCharClass AboveVowel1Class {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                // ForChar with U+0E34, code 3636, reads slot 52 and returns this instance.
                return global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.AV1;
            }
        }
        
        /// <summary>
        /// Chars from U+0E31 and U+0E36.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static cytanor.report.renderer.pdf.font.thai.ThaiCharClass AboveVowel2Class {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                // ForChar with U+0E31, code 3633, reads slot 49, and U+0E36, code 3638, reads slot
                // 54; both return this instance.
                return global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.AV2;
            }
        }
        
        /// <summary>
        /// Chars from U+0E35 and U+0E37.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static cytanor.report.renderer.pdf.font.thai.ThaiCharClass AboveVowel3Class {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                // ForChar with U+0E35, code 3637, reads slot 53, and U+0E37, code 3639, reads slot
                // 55; both return this instance.
                return global::cytanor.report.renderer.pdf.font.thai.ThaiCharClass.AV3;
            }
        }
        
        /// <summary>
        /// Plain .NET mirror of the constants. Member order follows the ordinals 0 through 18, so
        /// casting a constant's ordinal to this type gives the matching member only while both
        /// orders stay aligned.
        /// </summary>
        [Serializable()]
        [global::IKVM.Attributes.HideFromJavaAttribute()]
        public enum __Enum {
            
            /// <summary>
            /// Value 0, the default of any __Enum variable, so an unset field of this type reads as
            /// NonClass.
            /// </summary>
            NonClass,
            
            /// <summary>
            /// Value 1, the number getValue returns for CON.
            /// </summary>
            ConsonantClass,
            
            /// <summary>
            /// Value 2, matching COA.
            /// </summary>
            ConsonantAboveClass,
            
            /// <summary>
            /// Value 3, matching COD.
            /// </summary>
            ConsonantDescenderClass,
            
            /// <summary>
            /// Value 4, matching LVO.
            /// </summary>
            LeadingVowelClass,
            
            /// <summary>
            /// Value 5, matching FV1.
            /// </summary>
            FollowingVowel1Class,
            
            /// <summary>
            /// Value 6, matching FV2.
            /// </summary>
            FollowingVowel2Class,
            
            /// <summary>
            /// Value 7, matching FV3.
            /// </summary>
            FollowingVowel3Class,
            
            /// <summary>
            /// Value 8, matching BV1.
            /// </summary>
            BelowVowel1Class,
            
            /// <summary>
            /// Value 9, matching BV2.
            /// </summary>
            BelowVowel2Class,
            
            /// <summary>
            /// Value 10, matching BDI.
            /// </summary>
            BelowDiacriticClass,
            
            /// <summary>
            /// Value 11, matching TON.
            /// </summary>
            ToneMarkClass,
            
            /// <summary>
            /// Value 12, matching AD1.
            /// </summary>
            AboveDiacritic1Class,
            
            /// <summary>
            /// Value 13, matching AD2.
            /// </summary>
            AboveDiacritic2Class,
            
            /// <summary>
            /// Value 14, matching AD3.
            /// </summary>
            AboveDiacritic3Class,
            
            /// <summary>
            /// Value 15, matching NIK.
            /// </summary>
            NikhahitClass,
            
            /// <summary>
            /// Value 16, matching AV1.
            /// </summary>
            AboveVowel1Class,
            
            /// <summary>
            /// Value 17, matching AV2.
            /// </summary>
            AboveVowel2Class,
            
            /// <summary>
            /// Value 18, the last member; a new constant needs the same position here, in allValues
            /// and in the static constructor's creation order to keep all three numberings aligned.
            /// </summary>
            AboveVowel3Class,
        }
    }
}
