/*
 * Holds two VariableState objects, Primary and Secondary, which the public constructor creates
 * empty. It joins .NET ISerializable serialization by handing both writing and reading to the IKVM
 * serialization helper.
 */
namespace cytanor.report.formula
{
    [global::System.Serializable]
    public class SerializableStore : java.lang.Object, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
    {
        internal VariableState Primary;

        internal VariableState Secondary;

        public SerializableStore()
        {
            this.Primary = new VariableState();
            this.Secondary = new VariableState();
        }

        /// <summary>
        /// Writes this object's state into info through the helper. It is virtual so subclasses can
        /// override it, and the explicit interface method below forwards to it.
        /// </summary>
        [global::System.Security.SecurityCritical]
        protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
        {
            global::ikvm.@internal.Serialization.writeObject(this, info);
        }

        void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
        {
            this.GetObjectData(info, context);
        }

        /// <summary>
        /// Deserialization constructor: the helper fills the fields from info, so the default
        /// constructor's fresh states are not created here.
        /// </summary>
        protected SerializableStore(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
        {
            global::ikvm.@internal.Serialization.readObject(this, info);
        }
    }
}
