/*
 * Flags SQL text as suspicious using plain string checks, returning true for a red flag. Text that
 * does not start with a query-style keyword followed by whitespace is always flagged. Query text
 * is flagged when, after collapsing separators, it contains DROP TABLE or DELETE FROM, or when a
 * later SELECT follows a DROP, DELETE or UPDATE and the text contains a semicolon.
 */
namespace cytanor.lib.util
{
    using System;
    using global::System.Runtime.CompilerServices;
    
    
    [global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
    public class SqlFunctions : global::java.lang.Object
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SqlFunctions()
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool isRedFlagSQL(string sql)
        {
            // sql must not be null; upper-casing and trimming let the prefix checks ignore case
            // and leading spaces.
            string upperSql = global::java.lang.String.instancehelper_trim(global::java.lang.String.instancehelper_toUpperCase(sql));
            string[] prefixes = new string[] {
                    "SELECT",
                    "CALL",
                    "{CALL",
                    "{?=CALL",
                    "WITH",
                    "EXEC"};
            bool isQuery = false;
            for (int i = 0; i < prefixes.Length; i++)
            {
                string prefix = prefixes[i];
                // The keyword must be followed by whitespace: "SELECT *" counts as a query, while
                // "SELECT*" or "SELECTED x" does not and is flagged.
                if (global::java.lang.String.instancehelper_startsWith(upperSql, prefix) && global::java.lang.String.instancehelper_length(upperSql) > global::java.lang.String.instancehelper_length(prefix) && global::java.lang.Character.isWhitespace(global::java.lang.String.instancehelper_charAt(upperSql, global::java.lang.String.instancehelper_length(prefix))))
                {
                    isQuery = true;
                    break;
                }
            }
            if (!isQuery)
            {
                return true;
            }
            // Runs of semicolons, whitespace and quotes become single spaces, e.g. "X';DROP  TABLE
            // T" becomes "X DROP TABLE T", so the spaced phrases below also match text joined by
            // quotes or semicolons.
            string normalized = string.Join(" ", global::java.lang.String.instancehelper_split(upperSql, "[;\\s'\"]+"));
            if (normalized.Contains(" DROP TABLE ") || normalized.Contains(" DELETE FROM "))
            {
                return true;
            }
            if (global::java.lang.String.instancehelper_matches(normalized, ".*SELECT.* DROP .* TABLE .*SELECT.*") || global::java.lang.String.instancehelper_matches(normalized, ".*SELECT.* DELETE .* FROM .*SELECT.*") || global::java.lang.String.instancehelper_matches(normalized, ".*SELECT.* UPDATE .*SELECT.*"))
            {
                // Checked on upperSql because normalization has already removed every semicolon.
                if (upperSql.Contains(";"))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
