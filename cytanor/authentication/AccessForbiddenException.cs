/*
 * Signals that access is forbidden, with the fixed message "Access Forbidden." and, through
 * HasErrorCode, the forbidden base error code.
 */
using System;
using cytanor.error;

namespace cytanor.authentication {

    [Serializable]
    public class AccessForbiddenException : java.lang.RuntimeException, HasErrorCode {

        public AccessForbiddenException()
            : base("Access Forbidden.") {
        }

        /// <summary>
        /// Every instance reports the same code, whatever caused it.
        /// </summary>
        public virtual int getErrorCode() {
            return BaseErrorCode.forbidden.getErrorCodeNumber();
        }

        protected AccessForbiddenException( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
            : base( info, context ) {
        }
    }
}
