/*
 * Abstract base for text commands. It stores a text string, its font layout and a maximum height,
 * all assigned only in the constructor and exposed through getters to subclasses such as
 * DateElement.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.font.layout;
using IKVM.Attributes;
namespace cytanor.report.renderer.doc.controller
{
    [Serializable]
    [SourceFile("SourceFile")]
    internal abstract class TextBase : cytanor.report.renderer.doc.controller.CommandBase
    {
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string text;
    
        /// <summary>
        /// Font layout data returned by GetFont; DateElement passes it on to the formatter.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private FontLayout lineLayoutData;
    
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int maxHeight;
    
        [LineNumberTable(new byte[]
            {159, 135, 98, 105, 104, 104, 104})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TextBase(string text, FontLayout lineLayoutData, int maxHeight)
        {
            this.text = text;
            this.lineLayoutData = lineLayoutData;
            this.maxHeight = maxHeight;
        }
    
        [LineNumberTable(40)]
        internal virtual string GetText()
        {
            return text;
        }
    
        [LineNumberTable(48)]
        internal virtual FontLayout GetFont()
        {
            return lineLayoutData;
        }
    
        [LineNumberTable(56)]
        public virtual int GetSize()
        {
            // Returns the maximum height given to the constructor, not a font or text size.
            return maxHeight;
        }
    
        [HideFromJava]
        protected TextBase(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

}
