namespace cytanor.report.formula.javafunctions
{
	/// <summary>
	/// Marks a plugin class whose public methods and public static fields become formula
	/// functions and constants (collected by ConfigBasedMethodProvider from the plugin manager).
	/// </summary>
	public interface UserDefinedFunction
	{
	}
}
