/*
 * Maps each SearchDataType ordinal to a fixed case number that SearchTag switches on in its
 * constructor and in getDisplayValue: String 1, ID 2, StringMap 3, IntegerMap 4.
 */
using System;
namespace cytanor.search
{
internal class SearchDataTypeCases : java.lang.Object
{
    /// <summary>
    /// Slots for types not assigned below stay 0, so those types take the default branch of those
    /// switches.
    /// </summary>
    internal static int[] ordinalCases;
    static SearchDataTypeCases()
    {
        SearchDataTypeCases.ordinalCases = new int[SearchDataType.values().Length];
        // A missing constant raises NoSuchFieldError, which is swallowed so the other entries
        // still fill in and that slot stays 0.
        try
        {
            SearchDataTypeCases.ordinalCases[SearchDataType.String.ordinal()] = 1;
        }
        catch (java.lang.NoSuchFieldError)
        {
        }
        try
        {
            SearchDataTypeCases.ordinalCases[SearchDataType.ID.ordinal()] = 2;
        }
        catch (java.lang.NoSuchFieldError)
        {
        }
        try
        {
            SearchDataTypeCases.ordinalCases[SearchDataType.StringMap.ordinal()] = 3;
        }
        catch (java.lang.NoSuchFieldError)
        {
        }
        try
        {
            SearchDataTypeCases.ordinalCases[SearchDataType.IntegerMap.ordinal()] = 4;
        }
        catch (java.lang.NoSuchFieldError)
        {
        }
    }
}
}
