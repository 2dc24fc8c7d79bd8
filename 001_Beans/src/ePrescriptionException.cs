using System;
using System.Runtime.Serialization;

namespace Beans {
    /// <summary>
    /// Prescription error carrying an optional ErrorType alongside the message.
    /// </summary>
    [Serializable]
    public class ePrescriptionException : System.Exception {

        private ePrescriptionErrorType errortype;

        /// <summary>
        /// ErrorType keeps the enum default unless the (errortype, message) constructor is used.
        /// </summary>
        public ePrescriptionException() { }
        public ePrescriptionException(string message) : base(message) { }
        public ePrescriptionException(string message, Exception inner) : base(message, inner) { }
        /// <summary>
        /// Serialization constructor; errortype is not restored from info, and the base
        /// serialization constructor is not called, so message and inner exception are not restored
        /// either.
        /// </summary>
        protected ePrescriptionException(
            SerializationInfo info,
            StreamingContext context) { }
        public ePrescriptionException(ePrescriptionErrorType errortype, string message) : base(message) {
            this.errortype = errortype;
        }
        public ePrescriptionErrorType ErrorType {
            get {
                return errortype;
            }
        }
    }
}
