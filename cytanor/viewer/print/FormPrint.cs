/*
 * A stateless print attribute that can go into document, print job and print request attribute
 * sets. Its category is its own runtime class, so an attribute set keyed by category holds at most
 * one FormPrint. Its name is the fixed string "FormPrint". The remaining members make it
 * serializable both as a Java object and through .NET ISerializable.
 */
namespace cytanor.viewer.print
{
	
	
	[global::System.Serializable]
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::IKVM.Attributes.Implements(new string[] {"javax.print.attribute.DocAttribute", "javax.print.attribute.PrintJobAttribute", "javax.print.attribute.PrintRequestAttribute"})]
	public class FormPrint : global::java.lang.Object, global::javax.print.attribute.DocAttribute, global::javax.print.attribute.Attribute, global::java.io.Serializable.__Interface, global::javax.print.attribute.PrintJobAttribute, global::javax.print.attribute.PrintRequestAttribute, global::System.Runtime.Serialization.ISerializable
	{
		
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 137, 66, 137})]
		public FormPrint()
		{
		}
		
		// Uses the runtime class, so a subclass would form a category of its own.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(35)]
		public virtual global::java.lang.Class getCategory()
		{
			return global::java.lang.Object.instancehelper_getClass(this);
		}
		
		[global::IKVM.Attributes.LineNumberTable(53)]
		public virtual string getName()
		{
			return "FormPrint";
		}
		
		// Lets a FormPrint be passed where a java.io.Serializable value is expected by wrapping
		// this reference.
		[global::IKVM.Attributes.HideFromJava]
		public static implicit operator global::java.io.Serializable(global::cytanor.viewer.print.FormPrint i)
		{
			global::java.io.Serializable j;
			j.__ref__ = i;
			return j;
		}
		
		// Writes the object's fields through the runtime's Java serialization; the explicit
		// interface method below forwards here so subclasses can override it.
		[global::System.Security.SecurityCritical]
		[global::IKVM.Attributes.HideFromJava]
		protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			global::ikvm.@internal.Serialization.writeObject(this, info);
		}
		
		void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			GetObjectData(info, context);
		}
		
		// Deserialization constructor that restores the fields with the matching read call.
		[global::IKVM.Attributes.HideFromJava]
		protected FormPrint(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
