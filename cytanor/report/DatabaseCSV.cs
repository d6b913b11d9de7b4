/*
 * Defines a Database subtype for CSV sources that only changes its query configuration. The
 * constructor turns off SQL-92 syntax and turns on escaping of everything. The static constructor
 * makes sure the Database base class is loaded first, and a serialization constructor passes its
 * state straight to the base.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using cytanor.shared.utils;
using cytanor.lib.util;

namespace cytanor.report
{
    [IKVM.Attributes.SourceFile("SourceFile")]
	[global::System.Serializable]
    public class DatabaseCSV : Database
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
        public static void InitializeStatics()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			140,
			130,
			233,
			69,
			111,
			112
		})]
        public DatabaseCSV()
        {
            // The setUseSQL92syntax and setUseEscapeEverything calls run after the base
            // constructor and override whatever defaults it set in the configuration.
            this.getConfiguration().setUseSQL92syntax(false, false, false);
            this.getConfiguration().setUseEscapeEverything(true, false);
            return;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.HideFromJava]
		static DatabaseCSV()
        {
            // Runs Database.EnsureLoaded before any DatabaseCSV code can use the base type.
            Database.EnsureLoaded();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.HideFromJava]
		protected DatabaseCSV(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
