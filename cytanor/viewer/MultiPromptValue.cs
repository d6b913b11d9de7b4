/*
 * Holds a prompt value made of a list of other PromptValue objects in a java.util.Vector. The list
 * is either supplied to the first constructor or starts empty, and getValue returns that same
 * Vector. toString shows the description when isOnlyDescription is true and otherwise
 * getValueString, which joins the non-null elements by their toString. getStringRepresentation
 * instead joins each element's own representation and writes null elements as null.
 */
using System;

namespace cytanor.viewer
{
	
	[System.Serializable]
	[cytanor.annotations.JsonData(new object[]{(byte) 64, "Lcom/solrivik/annotations/JsonData;"})]internal class MultiPromptValue:PromptValue
	{
		private void  InitBlock()
		{
			// Gives every instance an empty list; the first constructor then replaces it with the
			// caller's Vector.
			values = new java.util.Vector();
		}
		
		private java.util.Vector values;
		
		private const long serialVersionUID = 97567848828211L;

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
		public static void InitializeStatics()
		{}

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(99)]
        public MultiPromptValue(java.util.Vector defaultValue, System.String description, int type):base(description, type)
		{
			
			InitBlock();
			// The caller's Vector reference is stored, so later changes to that Vector show up
			// here.
			this.values = defaultValue;
		}
		
		internal virtual java.util.Vector getValues()
		{
			return values;
		}

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(105)]
        public MultiPromptValue(int type):base(type)
		{
			
			InitBlock();
		}

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]{159, 126, 98, 108, 117, 104, 100, 
            115, 141, 99, 109}
        )]
        internal override System.String getValueString()
		{
			java.lang.StringBuffer result = new java.lang.StringBuffer("[");
			java.util.Iterator iter = getValues().iterator();
			
			while (iter.hasNext())
			{
				System.Object element = iter.next();
				if (element != null)
				{
					// A non-null element that is not a PromptValue throws ClassCastException. Each
					// kept element is followed by a comma, so values a and b give [a,b,], and an
					// empty list gives [].
					result.append(((PromptValue) element).toString());
					result.append(",");
				}
			}
			result.append("]");
			return result.toString();
		}

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]{159, 131, 162, 103, 137, 138, 106, 
            156, 136}
        )]
        public override System.String toString()
		{
			// isOnlyDescription comes from PromptValue and picks the description over the list.
			if (!isOnlyDescription())
				return getValueString();
			else
			{
				return getDescription();
			}
		}

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(82)]
        public override System.Object getValue()
		{
			// Returns the stored list itself, so callers can change its contents.
			return getValues();
		}

        [IKVM.Attributes.LineNumberTable(91)]
        internal override void  initValue()
		{}

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]{159, 118, 130, 109, 108, 137, 109, 
            100, 104, 105, 99, 141, 109, 99, 106, 135, 
            113}
        )]
        public override System.String getStringRepresentation()
		{
			java.util.Iterator iter = getValues().iterator();
			java.lang.StringBuffer result = new java.lang.StringBuffer("[");
			while (iter.hasNext())
			{
				PromptValue tempPV = ((PromptValue) iter.next());
				if (tempPV != null)
				{
					System.String text = tempPV.getStringRepresentation();
					result.append(text);
				}
				else
				{
					// Null elements still take a slot, written as the text null.
					result.append("null");
				}
				result.append(",");
			}
			// A length of 1 means only the opening bracket was written, so the list was empty.
			if (result.length() == 1)
				return "[]";
			// Overwrites the trailing comma with the closing bracket: elements a, null and b give
			// [a,null,b].
			result.setCharAt(result.length() - 1, ']');
			return result.toString();
		}

        [IKVM.Attributes.LineNumberTable(123)]
        public override System.Object getSQLTypedValue()
		{
			return null;
		}
        [IKVM.Attributes.HideFromJava]
        static MultiPromptValue()
        {
            // Runs once, when the type is first used, and calls the base class's ResetStatics.
            cytanor.viewer.PromptValue.ResetStatics();
        }
        // Used for .NET serialization; all restoring is left to the base constructor.
        [IKVM.Attributes.HideFromJava]
        protected MultiPromptValue(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
	}
}
