/*
 * Maps a label position code (0 to 3) and a sign flag onto ItemLabelPosition objects that pair an
 * item label anchor with a text anchor, some of them turned by -π/2. GetStyleIndex reduces a
 * ChartStyle to a style index of 0 to 5. The public Select*LabelPosition methods combine that
 * index with an orientation flag to pick a private routine for bars, lines, areas or stacked
 * series, and those routines delegate to the Create* builders. The Get* methods build or delegate
 * in the same way for callers that already know the orientation and sign. Every member except the
 * constructor is static and no state is kept, and a position outside 0 to 3 yields null unless a
 * centering path overrides it.
 */
namespace cytanor.report.chart.plot
{
    /// <summary>
    /// Selects the item label positions used by the chart renderers.
    /// </summary>
    public sealed class LabelPositionFactory : java.lang.Object
    {
        /// <summary>
        /// For a horizontal bar, every style index from 0 to 5 gets the same uncentered
        /// side-anchored label with positive fixed to true, so this path never picks the OUTSIDE9
        /// or INSIDE3 anchors; any other index falls back to CreateStandardPosition with positive
        /// true.
        /// </summary>
        private static cytanor.jfree.chart.labels.ItemLabelPosition SelectBarHorizontal(int position, int styleIndex)
        {
            switch (styleIndex)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                    return CreateHorizontalPosition(position, false, true);
                default:
                    return CreateStandardPosition(position, true);
            }
        }
        /// <summary>
        /// Styles 0 and 3 break to the shared fallback below, while 1, 2, 4 and 5 go through
        /// CreateVerticalPosition with rotation off. Traced for position 0 that returns OUTSIDE12
        /// with BOTTOM_CENTER, and for 1 to 3 it calls CreateStandardPosition(position, true), so
        /// both branches yield the same pair.
        /// </summary>
        private static cytanor.jfree.chart.labels.ItemLabelPosition SelectBarVertical(int position, int styleIndex)
        {
            switch (styleIndex)
            {
                case 0:
                case 3:
                    break;
                case 1:
                case 2:
                case 4:
                case 5:
                    return CreateVerticalPosition(position, false, true);
            }
            return CreateStandardPosition(position, true);
        }
        /// <summary>
        /// Styles 1, 2, 4 and 5 use CreateCenteredPosition, which keeps the label unrotated for
        /// positions 0 and 1 and turns it for 2 and 3; an index outside 0 to 5 gets the standard
        /// positive pair.
        /// </summary>
        private static cytanor.jfree.chart.labels.ItemLabelPosition SelectLineHorizontal(int position, int styleIndex)
        {
            switch (styleIndex)
            {
                case 0:
                case 3:
                    // Setting centered makes CreateHorizontalPosition rewrite the position to 2,
                    // so styles 0 and 3 always get CENTER over CENTER, even for a position outside
                    // 0 to 3.
                    return CreateHorizontalPosition(position, true, true);
                case 1:
                case 2:
                case 4:
                case 5:
                    return CreateCenteredPosition(position, true);
                default:
                    return CreateStandardPosition(position, true);
            }
        }
        /// <summary>
        /// Styles 1, 2, 4 and 5 go through CreateVerticalPosition with rotation on, which for
        /// position 0 returns OUTSIDE12 with BOTTOM_CENTER, the same unrotated pair
        /// CreateRotatedPosition gives for 0, and otherwise delegates to CreateRotatedPosition.
        /// Example: position 1 with style 4 gives OUTSIDE12 with TOP_CENTER turned by -π/2.
        /// </summary>
        private static cytanor.jfree.chart.labels.ItemLabelPosition SelectLineVertical(int position, int styleIndex)
        {
            switch (styleIndex)
            {
                case 0:
                case 3:
                    return CreateRotatedPosition(position, true);
                case 1:
                case 2:
                case 4:
                case 5:
                    return CreateVerticalPosition(position, true, true);
                default:
                    return CreateStandardPosition(position, true);
            }
        }
        /// <summary>
        /// Same shape as SelectBarHorizontal but with positive fixed to false, so outside labels
        /// use OUTSIDE9 and the inside label INSIDE3; position 0 gives OUTSIDE9 with CENTER_RIGHT.
        /// </summary>
        private static cytanor.jfree.chart.labels.ItemLabelPosition SelectAreaHorizontal(int position, int styleIndex)
        {
            switch (styleIndex)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                    return CreateHorizontalPosition(position, false, false);
                default:
                    return CreateStandardPosition(position, false);
            }
        }
        /// <summary>
        /// Mirrors SelectBarVertical with positive false: position 0 resolves to OUTSIDE6 with
        /// TOP_CENTER through either branch, and positions 1 to 3 reach
        /// CreateStandardPosition(position, false) on both paths.
        /// </summary>
        private static cytanor.jfree.chart.labels.ItemLabelPosition SelectAreaVertical(int position, int styleIndex)
        {
            switch (styleIndex)
            {
                case 0:
                case 3:
                    break;
                case 1:
                case 2:
                case 4:
                case 5:
                    return CreateVerticalPosition(position, false, false);
            }
            return CreateStandardPosition(position, false);
        }
        /// <summary>
        /// Follows SelectLineHorizontal with positive false; since the centered paths ignore the
        /// sign, styles 0 to 5 give the same results as there, and only an index outside 0 to 5
        /// differs, reaching CreateStandardPosition with positive false.
        /// </summary>
        private static cytanor.jfree.chart.labels.ItemLabelPosition SelectStackedHorizontal(int position, int styleIndex)
        {
            switch (styleIndex)
            {
                case 0:
                case 3:
                    return CreateHorizontalPosition(position, true, false);
                case 1:
                case 2:
                case 4:
                case 5:
                    return CreateCenteredPosition(position, false);
                default:
                    return CreateStandardPosition(position, false);
            }
        }
        /// <summary>
        /// Follows SelectLineVertical with positive false, so position 0 resolves to OUTSIDE6 with
        /// TOP_CENTER unrotated and position 3 to OUTSIDE12 with TOP_RIGHT and CENTER_RIGHT turned
        /// by -π/2.
        /// </summary>
        private static cytanor.jfree.chart.labels.ItemLabelPosition SelectStackedVertical(int position, int styleIndex)
        {
            switch (styleIndex)
            {
                case 0:
                case 3:
                    return CreateRotatedPosition(position, false);
                case 1:
                case 2:
                case 4:
                case 5:
                    return CreateVerticalPosition(position, true, false);
                default:
                    return CreateStandardPosition(position, false);
            }
        }
        /// <summary>
        /// Builds unrotated labels on the 3 and 9 anchors: positive uses OUTSIDE3 for positions 0
        /// and 1, negative OUTSIDE9. Position 0 pairs CENTER_LEFT with the positive side and
        /// position 1 pairs CENTER_RIGHT, the text anchors swapping when positive is false.
        /// </summary>
        private static cytanor.jfree.chart.labels.ItemLabelPosition CreateHorizontalPosition(int position, bool centered, bool positive)
        {
            int centeredFlag = centered ? 1 : 0;
            int positiveFlag = positive ? 1 : 0;
            cytanor.jfree.chart.labels.ItemLabelPosition result = null;
            // centered discards the incoming position, so the switch always takes case 2;
            // CreateCenteredPosition and the line and stacked selectors depend on this override.
            if (centeredFlag != 0)
            {
                position = 2;
            }
            // A position outside 0 to 3 matches no case and leaves result null, which is returned
            // as is.
            switch (position)
            {
                case 0:
                    {
                        if (positiveFlag != 0)
                        {
                            result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.OUTSIDE3, org.jfree.ui.TextAnchor.CENTER_LEFT);
                        }
                        else
                        {
                            result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.OUTSIDE9, org.jfree.ui.TextAnchor.CENTER_RIGHT);
                        }

                        break;
                    }

                case 1:
                    {
                        if (positiveFlag != 0)
                        {
                            result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.OUTSIDE3, org.jfree.ui.TextAnchor.CENTER_RIGHT);
                        }
                        else
                        {
                            result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.OUTSIDE9, org.jfree.ui.TextAnchor.CENTER_LEFT);
                        }

                        break;
                    }

                case 2:
                    {
                        result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.CENTER, org.jfree.ui.TextAnchor.CENTER);
                        break;
                    }

                // Position 3 moves to INSIDE anchors with the numbering reversed: positive uses
                // INSIDE9, negative INSIDE3.
                case 3:
                    {
                        if (positiveFlag != 0)
                        {
                            result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.INSIDE9, org.jfree.ui.TextAnchor.CENTER_LEFT);
                        }
                        else
                        {
                            result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.INSIDE3, org.jfree.ui.TextAnchor.CENTER_RIGHT);
                        }

                        break;
                    }
            }
            return result;
        }
        /// <summary>
        /// Position 0 is handled here with the same OUTSIDE12 or OUTSIDE6 pair that
        /// CreateStandardPosition and CreateRotatedPosition both give for 0, so rotated only
        /// matters for positions 1 to 3.
        /// </summary>
        private static cytanor.jfree.chart.labels.ItemLabelPosition CreateVerticalPosition(int position, bool rotated, bool positive)
        {
            int positiveFlag = positive ? 1 : 0;
            int rotatedFlag = rotated ? 1 : 0;
            if (position == 0)
            {
                if (positiveFlag != 0)
                {
                    return new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.OUTSIDE12, org.jfree.ui.TextAnchor.BOTTOM_CENTER);
                }
                return new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.OUTSIDE6, org.jfree.ui.TextAnchor.TOP_CENTER);
            }
            else
            {
                // Any other position is passed on unchanged; a value outside 0 to 3 comes back
                // null from either builder.
                if (rotatedFlag != 0)
                {
                    return CreateRotatedPosition(position, positiveFlag != 0);
                }
                return CreateStandardPosition(position, positiveFlag != 0);
            }
        }
        /// <summary>
        /// Builds unrotated labels on the 12 and 6 anchors; positive uses OUTSIDE12 for positions 0
        /// and 1, negative OUTSIDE6. Positions 0 and 1 differ only in text anchor: positive 0 pairs
        /// OUTSIDE12 with BOTTOM_CENTER, positive 1 with TOP_CENTER.
        /// </summary>
        private static cytanor.jfree.chart.labels.ItemLabelPosition CreateStandardPosition(int position, bool positive)
        {
            int positiveFlag = positive ? 1 : 0;
            cytanor.jfree.chart.labels.ItemLabelPosition result = null;
            switch (position)
            {
                case 0:
                    {
                        if (positiveFlag != 0)
                        {
                            result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.OUTSIDE12, org.jfree.ui.TextAnchor.BOTTOM_CENTER);
                        }
                        else
                        {
                            result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.OUTSIDE6, org.jfree.ui.TextAnchor.TOP_CENTER);
                        }

                        break;
                    }

                case 1:
                    {
                        if (positiveFlag != 0)
                        {
                            result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.OUTSIDE12, org.jfree.ui.TextAnchor.TOP_CENTER);
                        }
                        else
                        {
                            result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.OUTSIDE6, org.jfree.ui.TextAnchor.BOTTOM_CENTER);
                        }

                        break;
                    }

                case 2:
                    {
                        result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.CENTER, org.jfree.ui.TextAnchor.CENTER);
                        break;
                    }

                // Position 3 switches to INSIDE anchors with the numbers swapped: positive gives
                // INSIDE6 with BOTTOM_CENTER, negative INSIDE12 with TOP_CENTER.
                case 3:
                    {
                        if (positiveFlag != 0)
                        {
                            result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.INSIDE6, org.jfree.ui.TextAnchor.BOTTOM_CENTER);
                        }
                        else
                        {
                            result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.INSIDE12, org.jfree.ui.TextAnchor.TOP_CENTER);
                        }

                        break;
                    }
            }
            return result;
        }
        /// <summary>
        /// Positions 1 to 3 use the four-argument constructor with -1.5707963267948966, which is
        /// -π/2, as the last argument; position 0 stays unrotated and matches
        /// CreateStandardPosition's position 0.
        /// </summary>
        private static cytanor.jfree.chart.labels.ItemLabelPosition CreateRotatedPosition(int position, bool positive)
        {
            int positiveFlag = positive ? 1 : 0;
            cytanor.jfree.chart.labels.ItemLabelPosition result = null;
            switch (position)
            {
                case 0:
                    {
                        if (positiveFlag != 0)
                        {
                            result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.OUTSIDE12, org.jfree.ui.TextAnchor.BOTTOM_CENTER);
                        }
                        else
                        {
                            result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.OUTSIDE6, org.jfree.ui.TextAnchor.TOP_CENTER);
                        }

                        break;
                    }

                // Position 1 ignores positive and always uses OUTSIDE12 with TOP_CENTER, so both
                // signs get the same result.
                case 1:
                    {
                        result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.OUTSIDE12, org.jfree.ui.TextAnchor.TOP_CENTER, org.jfree.ui.TextAnchor.TOP_CENTER, -1.5707963267948966);
                        break;
                    }

                case 2:
                    {
                        result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.CENTER, org.jfree.ui.TextAnchor.CENTER, org.jfree.ui.TextAnchor.CENTER, -1.5707963267948966);
                        break;
                    }

                // Position 3 stays on OUTSIDE anchors, choosing OUTSIDE6 for positive and
                // OUTSIDE12 for negative, the reverse of position 0.
                case 3:
                    {
                        if (positiveFlag != 0)
                        {
                            result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.OUTSIDE6, org.jfree.ui.TextAnchor.BOTTOM_LEFT, org.jfree.ui.TextAnchor.CENTER_LEFT, -1.5707963267948966);
                        }
                        else
                        {
                            result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.OUTSIDE12, org.jfree.ui.TextAnchor.TOP_RIGHT, org.jfree.ui.TextAnchor.CENTER_RIGHT, -1.5707963267948966);
                        }

                        break;
                    }
            }
            return result;
        }
        /// <summary>
        /// Always returns a centered label, unrotated for positions 0 and 1 and turned by -π/2 for
        /// 2 and 3; positive is passed on but neither callee reads it on these paths. Example:
        /// position 3 calls CreateRotatedPosition(2, …) and gets CENTER, CENTER, CENTER, -π/2.
        /// Other positions give null.
        /// </summary>
        private static cytanor.jfree.chart.labels.ItemLabelPosition CreateCenteredPosition(int position, bool positive)
        {
            int positiveFlag = positive ? 1 : 0;
            cytanor.jfree.chart.labels.ItemLabelPosition result = null;
            switch (position)
            {
                case 0:
                case 1:
                    {
                        // Because centered is true, CreateHorizontalPosition ignores position, so
                        // 0 and 1 both come back as CENTER over CENTER.
                        result = CreateHorizontalPosition(position, true, positiveFlag != 0);
                        break;
                    }

                case 2:
                case 3:
                    {
                        result = CreateRotatedPosition(2, positiveFlag != 0);
                        break;
                    }
            }
            return result;
        }
        /// <summary>
        /// Public entry to the uncentered side-anchored builder; unlike the bar and area selectors
        /// it lets the caller choose positive, and returns null for a position outside 0 to 3.
        /// </summary>
        public static cytanor.jfree.chart.labels.ItemLabelPosition GetHorizontalLabelPosition(int position, bool positive)
        {
            int positiveFlag = positive ? 1 : 0;
            return CreateHorizontalPosition(position, false, positiveFlag != 0);
        }
        /// <summary>
        /// Returns the same pairs as CreateStandardPosition for every input: case 0 builds its pair
        /// here and cases 1 to 3 delegate, so any other position gives null.
        /// </summary>
        public static cytanor.jfree.chart.labels.ItemLabelPosition GetStandardLabelPosition(int position, bool positive)
        {
            int positiveFlag = positive ? 1 : 0;
            cytanor.jfree.chart.labels.ItemLabelPosition result = null;
            switch (position)
            {
                case 0:
                    {
                        if (positiveFlag != 0)
                        {
                            result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.OUTSIDE12, org.jfree.ui.TextAnchor.BOTTOM_CENTER);
                        }
                        else
                        {
                            result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.OUTSIDE6, org.jfree.ui.TextAnchor.TOP_CENTER);
                        }

                        break;
                    }

                case 1:
                case 2:
                case 3:
                    {
                        result = CreateStandardPosition(position, positiveFlag != 0);
                        break;
                    }
            }
            return result;
        }
        /// <summary>
        /// Every case, position 0 included, is turned by -π/2 and uses the 3 and 9 anchors rather
        /// than 12 and 6; positive picks OUTSIDE3 or INSIDE9, negative OUTSIDE9 or INSIDE3.
        /// Example: position 1 with positive false yields OUTSIDE9 with TOP_CENTER. Other positions
        /// yield null.
        /// </summary>
        public static cytanor.jfree.chart.labels.ItemLabelPosition GetRotatedLabelPosition(int position, bool positive)
        {
            int positiveFlag = positive ? 1 : 0;
            cytanor.jfree.chart.labels.ItemLabelPosition result = null;
            switch (position)
            {
                case 0:
                    {
                        if (positiveFlag != 0)
                        {
                            result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.OUTSIDE3, org.jfree.ui.TextAnchor.TOP_CENTER, org.jfree.ui.TextAnchor.TOP_CENTER, -1.5707963267948966);
                        }
                        else
                        {
                            result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.OUTSIDE9, org.jfree.ui.TextAnchor.BOTTOM_CENTER, org.jfree.ui.TextAnchor.BOTTOM_CENTER, -1.5707963267948966);
                        }

                        break;
                    }

                case 1:
                    {
                        if (positiveFlag != 0)
                        {
                            result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.OUTSIDE3, org.jfree.ui.TextAnchor.BOTTOM_CENTER, org.jfree.ui.TextAnchor.BOTTOM_CENTER, -1.5707963267948966);
                        }
                        else
                        {
                            result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.OUTSIDE9, org.jfree.ui.TextAnchor.TOP_CENTER, org.jfree.ui.TextAnchor.TOP_CENTER, -1.5707963267948966);
                        }

                        break;
                    }

                case 2:
                    {
                        result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.CENTER, org.jfree.ui.TextAnchor.CENTER, org.jfree.ui.TextAnchor.CENTER, -1.5707963267948966);
                        break;
                    }

                case 3:
                    {
                        if (positiveFlag != 0)
                        {
                            result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.INSIDE9, org.jfree.ui.TextAnchor.TOP_CENTER, org.jfree.ui.TextAnchor.TOP_CENTER, -1.5707963267948966);
                        }
                        else
                        {
                            result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.INSIDE3, org.jfree.ui.TextAnchor.BOTTOM_CENTER, org.jfree.ui.TextAnchor.BOTTOM_CENTER, -1.5707963267948966);
                        }

                        break;
                    }
            }
            return result;
        }
        /// <summary>
        /// Also turns every case by -π/2 but keeps the 12 and 6 anchors; positions 1 and 3 pass
        /// different second and third anchors. Position 1 positive gives OUTSIDE12 with TOP_RIGHT
        /// and CENTER_RIGHT, the same four values as position 3 negative.
        /// </summary>
        public static cytanor.jfree.chart.labels.ItemLabelPosition GetDiagonalLabelPosition(int position, bool positive)
        {
            int positiveFlag = positive ? 1 : 0;
            cytanor.jfree.chart.labels.ItemLabelPosition result = null;
            switch (position)
            {
                case 0:
                    {
                        if (positiveFlag != 0)
                        {
                            result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.OUTSIDE12, org.jfree.ui.TextAnchor.CENTER_LEFT, org.jfree.ui.TextAnchor.CENTER_LEFT, -1.5707963267948966);
                        }
                        else
                        {
                            result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.OUTSIDE6, org.jfree.ui.TextAnchor.CENTER_RIGHT, org.jfree.ui.TextAnchor.CENTER_RIGHT, -1.5707963267948966);
                        }

                        break;
                    }

                case 1:
                    {
                        if (positiveFlag != 0)
                        {
                            result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.OUTSIDE12, org.jfree.ui.TextAnchor.TOP_RIGHT, org.jfree.ui.TextAnchor.CENTER_RIGHT, -1.5707963267948966);
                        }
                        else
                        {
                            result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.OUTSIDE6, org.jfree.ui.TextAnchor.BOTTOM_LEFT, org.jfree.ui.TextAnchor.CENTER_LEFT, -1.5707963267948966);
                        }

                        break;
                    }

                case 2:
                    {
                        result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.CENTER, org.jfree.ui.TextAnchor.CENTER, org.jfree.ui.TextAnchor.CENTER, -1.5707963267948966);
                        break;
                    }

                // Position 3 returns the same values as CreateRotatedPosition's position 3 for
                // either sign.
                case 3:
                    {
                        if (positiveFlag != 0)
                        {
                            result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.OUTSIDE6, org.jfree.ui.TextAnchor.BOTTOM_LEFT, org.jfree.ui.TextAnchor.CENTER_LEFT, -1.5707963267948966);
                        }
                        else
                        {
                            result = new cytanor.jfree.chart.labels.ItemLabelPosition(cytanor.jfree.chart.labels.ItemLabelAnchor.OUTSIDE12, org.jfree.ui.TextAnchor.TOP_RIGHT, org.jfree.ui.TextAnchor.CENTER_RIGHT, -1.5707963267948966);
                        }

                        break;
                    }
            }
            return result;
        }
        /// <summary>
        /// horizontal picks the side-anchored routine, otherwise the vertical one. styleIndex is
        /// meant to be the 0 to 5 value from GetStyleIndex and position a code from 0 to 3.
        /// Example: horizontal true, position 3, style 1 gives INSIDE9 with CENTER_LEFT.
        /// </summary>
        public static cytanor.jfree.chart.labels.ItemLabelPosition SelectBarLabelPosition(bool horizontal, int position, int styleIndex)
        {
            int horizontalFlag = horizontal ? 1 : 0;
            if (horizontalFlag != 0)
            {
                return SelectBarHorizontal(position, styleIndex);
            }
            return SelectBarVertical(position, styleIndex);
        }
        /// <summary>
        /// For a horizontal chart, styles 0 and 3 collapse to a centered label whatever the
        /// position; for a vertical chart, positions 1 to 3 come back turned by -π/2.
        /// </summary>
        public static cytanor.jfree.chart.labels.ItemLabelPosition SelectLineLabelPosition(bool horizontal, int position, int styleIndex)
        {
            int horizontalFlag = horizontal ? 1 : 0;
            if (horizontalFlag != 0)
            {
                return SelectLineHorizontal(position, styleIndex);
            }
            return SelectLineVertical(position, styleIndex);
        }
        /// <summary>
        /// Area labels use positive false throughout, the counterpart of the bar selection.
        /// </summary>
        public static cytanor.jfree.chart.labels.ItemLabelPosition SelectAreaLabelPosition(bool horizontal, int position, int styleIndex)
        {
            int horizontalFlag = horizontal ? 1 : 0;
            if (horizontalFlag != 0)
            {
                return SelectAreaHorizontal(position, styleIndex);
            }
            return SelectAreaVertical(position, styleIndex);
        }
        /// <summary>
        /// Same routing as lines with positive false, which changes only the vertical results and
        /// the fallback for a style index outside 0 to 5.
        /// </summary>
        public static cytanor.jfree.chart.labels.ItemLabelPosition SelectStackedLabelPosition(bool horizontal, int position, int styleIndex)
        {
            int horizontalFlag = horizontal ? 1 : 0;
            if (horizontalFlag != 0)
            {
                return SelectStackedHorizontal(position, styleIndex);
            }
            return SelectStackedVertical(position, styleIndex);
        }
        /// <summary>
        /// Equivalent to CreateStandardPosition with positive true: position 0 gives OUTSIDE12 with
        /// BOTTOM_CENTER, and anything outside 0 to 3 gives null.
        /// </summary>
        public static cytanor.jfree.chart.labels.ItemLabelPosition GetDefaultLabelPosition(int position)
        {
            return CreateStandardPosition(position, true);
        }
        /// <summary>
        /// Translates 11, 12 and 13 into position codes 1, 2 and 3; every other value, including 0
        /// and negatives, becomes 0, so the result is always a code the builders accept.
        /// </summary>
        public static int MapAnchorToIndex(int anchor)
        {
            switch (anchor)
            {
                case 11:
                    return 1;
                case 12:
                    return 2;
                case 13:
                    return 3;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Returns 0 to 5: the 2D bar styles give 0 to 2 and the 3D ones 3 to 5, each group ordered
        /// plain, stacked, percent. The selectors never separate 0 from 3, nor 1, 2, 4 and 5 from
        /// each other. A null chartStyle throws at the first equals call.
        /// </summary>
        public static int GetStyleIndex(ChartStyle chartStyle)
        {
            // Stock and continuous bar styles are matched by type, so a subclass of either also
            // maps to 0; the bar styles are compared with equals.
            if (chartStyle.equals(BarStyle.Bar2D) || chartStyle is StockStyle || chartStyle is ContinuousBarStyle)
            {
                return 0;
            }
            if (chartStyle.equals(BarStyle.Bar3D))
            {
                return 3;
            }
            if (chartStyle.equals(BarStyle.Bar2DStacked))
            {
                return 1;
            }
            if (chartStyle.equals(BarStyle.Bar3DStacked))
            {
                return 4;
            }
            if (chartStyle.equals(BarStyle.Bar2DPercent))
            {
                return 2;
            }
            if (chartStyle.equals(BarStyle.Bar3DPercent))
            {
                return 5;
            }
            // A style matching none of the tests also gets 0, the same as Bar2D.
            return 0;
        }
        /// <summary>
        /// Chooses between the side-anchored builder and the standard one, with the caller
        /// supplying positive. Example: horizontal false, position 1, positive false gives OUTSIDE6
        /// with BOTTOM_CENTER.
        /// </summary>
        public static cytanor.jfree.chart.labels.ItemLabelPosition SelectHorizontalLabelPosition(bool horizontal, int position, bool positive)
        {
            int horizontalFlag = horizontal ? 1 : 0;
            int positiveFlag = positive ? 1 : 0;
            if (horizontalFlag != 0)
            {
                return GetHorizontalLabelPosition(position, positiveFlag != 0);
            }
            return GetStandardLabelPosition(position, positiveFlag != 0);
        }
        /// <summary>
        /// Both targets turn every label by -π/2, so rotated chooses between two anchor sets, 3 and
        /// 9 when true and 12 and 6 when false, not between rotated and unrotated text.
        /// </summary>
        public static cytanor.jfree.chart.labels.ItemLabelPosition SelectVerticalLabelPosition(bool rotated, int position, bool positive)
        {
            int rotatedFlag = rotated ? 1 : 0;
            int positiveFlag = positive ? 1 : 0;
            if (rotatedFlag != 0)
            {
                return GetRotatedLabelPosition(position, positiveFlag != 0);
            }
            return GetDiagonalLabelPosition(position, positiveFlag != 0);
        }
        /// <summary>
        /// All other members are static, so no instance is needed; the internal constructor keeps
        /// code outside the assembly from creating one.
        /// </summary>
        internal LabelPositionFactory()
        {
        }
    }
}
