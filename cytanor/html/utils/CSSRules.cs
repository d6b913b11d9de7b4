/*
 * Decides whether a box view is laid out as a block, from its CSS display value and, as a
 * fallback, its position and float codes. Both block tests switch on the display, and any display
 * outside their lists counts as block only when isInFlow says the box is out of normal flow.
 * convertDisplayOnNonFlow remaps a raw display code through a fixed table.
 */
using System;
using cytanor.html.views;
using System.Runtime.CompilerServices;
using j = global::java;

namespace cytanor.html.utils
{
    /// <summary>
    /// Describes some helper methods depending on the CSS rulles
    /// </summary>
    public class CSSRules : j.lang.Object
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool isBlockFormatRequired(BoxView view) {
            // Unlike isBlock, inline tables and inline blocks are not listed here, so they count
            // as block only when out of flow.
            switch (view.getDisplay())
            {
                case cytanor.html.parser.converter.DisplayValue.BLOCK:
                case cytanor.html.parser.converter.DisplayValue.LIST_ITEM:
                case cytanor.html.parser.converter.DisplayValue.RUN_IN:
                case cytanor.html.parser.converter.DisplayValue.COMPACT:
                case cytanor.html.parser.converter.DisplayValue.TABLE:
                    return true;
                case cytanor.html.parser.converter.DisplayValue.MARKER:
                default:
                    // MARKER and every unlisted display land here, so a floated or positioned box
                    // is treated as block. For example, position 2 with float 0 fails isInFlow, so
                    // this returns true.
                    return !CSSRules.isInFlow(view.getPosition(), view.getFloat());
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool isBlock(BoxView view) {
            switch (view.getDisplay())
            {
                case cytanor.html.parser.converter.DisplayValue.BLOCK:
                case cytanor.html.parser.converter.DisplayValue.LIST_ITEM:
                case cytanor.html.parser.converter.DisplayValue.RUN_IN:
                case cytanor.html.parser.converter.DisplayValue.COMPACT:
                case cytanor.html.parser.converter.DisplayValue.TABLE:
                case cytanor.html.parser.converter.DisplayValue.INLINE_TABLE:
                case cytanor.html.parser.converter.DisplayValue.INLINE_BLOCK:
                    return true;
                default:
                    return !CSSRules.isInFlow(view.getPosition(), view.getFloat());
            }
        }
        
        /// <summary>
        /// A box floats only when its float code is 2 or more and its position code is at most 1. A
        /// position above 1 rules out both floating and in-flow.
        /// </summary>
        public static bool isFloating(int position, int floating) => floating >= 2 && position <= 1;
        
        public static bool isInFlow(int position, int floating) => floating < 2 && position <= 1;
        
        /// <summary>
        /// Code 9 becomes 8, and codes 2, 5 and 10 to 18 become 3. Every other code is returned
        /// unchanged.
        /// </summary>
        public static byte convertDisplayOnNonFlow(byte display) {
            // Bytes above 127 turn negative here, match no case, and come back as the same byte
            // through the default cast.
            int value = (sbyte)display;
            switch (value) {
                case 9:
                    return 8;
                case 2:
                case 5:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                case 18:
                    return 3;
                default:
                    return (byte)value;
            }
        }

        #region Constructors
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CSSRules() {
        }
        #endregion
    }
}
