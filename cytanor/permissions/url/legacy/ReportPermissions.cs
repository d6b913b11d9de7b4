/*
 * Holds legacy report permission flags as separate bit values plus a static enabled switch; the
 * class is marked obsolete and has no behaviour beyond these fields.
 */
namespace cytanor.permissions.url.legacy{
	using global::System;


	[global::java.lang.DeprecatedAttribute(new object[] { (byte)64, "Ljava/lang/Deprecated;" })]
	[global::System.ObsoleteAttribute]
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class ReportPermissions : global::java.lang.Object
	{
	
	    public const global::System.Int32 TYPE_NONE = 0;
	
	    public const global::System.Int32 TYPE_EXECUTE = 1;
	
	    public const global::System.Int32 TYPE_WRITE = 2;
	
	    public const global::System.Int32 TYPE_READ = 4;
	
	    // Execute, write and read combined: 1 | 2 | 4 = 7.
	    public const global::System.Int32 TYPE_ALL = 7;
	
	    internal static global::System.Boolean enabled = true;
	
	    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    [global::IKVM.Attributes.LineNumberTable(11)]
	    public ReportPermissions()
	        : base()
	    {
	    }
	}
}
