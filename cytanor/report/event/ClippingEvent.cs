/*
 * Event for an Element whose value was clipped. It carries the value before clipping and the
 * resulting string.
 */
using System;
using System.Runtime.Serialization;
using java.util;

namespace cytanor.report.@event
{

    [Serializable]
    public class ClippingEvent : EventObject
    {

        private Element element;

        private object valueBeforeClip;

        private string clippedResult;

        public ClippingEvent(object source, object value, string valueAfter) : 
                this(source)
        {
            // The source must be an Element or the cast throws. The chained constructor has
            // already made the same cast.
            element = (Element)source;

            valueBeforeClip = value;

            clippedResult = valueAfter;
        }

        /// <summary>
        /// Leaves the value before clipping and the clipped result null.
        /// </summary>
        public ClippingEvent(object source) : base(source)
        {
            element = (Element)source;
        }

        public virtual Element getElement()
        {
            return element;
        }

        public virtual object getValueBeforeClip()
        {
            return valueBeforeClip;
        }

        public virtual string getClippedResult()
        {
            return clippedResult;
        }

        protected ClippingEvent(SerializationInfo info, StreamingContext context) : 
                base(info, context)
        {
        }

    }

}
