/*
 * Adds an ePrescriptionErrorType to the usual exception message and inner exception, and carries
 * it through serialization as an integer under the "ErrorType" key. Only the constructor that
 * takes an error type sets it; the others leave it at the enum's zero value.
 */
using System;
using System.Runtime.Serialization;

namespace Beans {
    [Serializable]
    public class ePrescriptionException : System.Exception {

        private ePrescriptionErrorType errortype;

        public ePrescriptionException() { }
        public ePrescriptionException(string message) : base(message) { }
        public ePrescriptionException(string message, Exception inner) : base(message, inner) { }
        /// <summary>
        /// Serialization constructor; it restores message, inner exception and errortype.
        /// </summary>
        protected ePrescriptionException(
            SerializationInfo info,
            StreamingContext context) : base(info, context) {
            // Reading a payload with no "ErrorType" entry throws SerializationException, so this
            // key must match the one GetObjectData writes.
            errortype = (ePrescriptionErrorType)info.GetInt32("ErrorType");
        }
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);
            // Stored as an int, so a serialized value keeps its meaning only while the enum's
            // numeric values stay the same.
            info.AddValue("ErrorType", (int)errortype);
        }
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
