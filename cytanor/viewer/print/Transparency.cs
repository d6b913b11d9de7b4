namespace cytanor.viewer.print
{
	/// <summary>
	/// Print attribute whose presence asks the page renderer to keep image transparency (the image
	/// export sets it; printers get opaque images). Like FormPrint it carries no value beyond its
	/// class.
	/// </summary>
	[global::System.Serializable]
	public class Transparency : global::java.lang.Object, global::javax.print.attribute.DocAttribute, global::javax.print.attribute.PrintJobAttribute, global::javax.print.attribute.PrintRequestAttribute, global::java.io.Serializable.__Interface
	{
		public Transparency()
		{
		}

		public virtual global::java.lang.Class getCategory()
		{
			return global::java.lang.Object.instancehelper_getClass(this);
		}

		public virtual string getName()
		{
			return "Transparency";
		}
	}
}
