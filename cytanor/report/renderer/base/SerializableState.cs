/*
 * A serializable render state that extends LineRenderState with a public query counter, created
 * either empty or from serialization data.
 */
namespace cytanor.report.renderer.@base
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    using IKVM.Attributes;

    [Serializable]
    [SourceFile("SourceFile")]
    public class SerializableState : LineRenderState
    {
        public int QueryCount;

        [LineNumberTable(12)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SerializableState()
        {
        }

        /// <summary>
        /// Passes the serialization data to the base constructor; this body reads nothing itself.
        /// </summary>
        [HideFromJava]
        protected SerializableState(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
