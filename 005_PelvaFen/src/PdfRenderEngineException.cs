using System;

namespace PelvaFen
{
    /// <summary>
    /// Paper size passed to the custom printer setup as a short.
    /// </summary>
    public enum PaperSize : short { }

    /// <summary>
    /// Error of the render engine, with its error code.
    /// </summary>
    public class PdfRenderEngineException : Exception
    {
        public PdfRenderEngineException(PdfRenderEngineErrorCode code, string message) : base(message)
        {
            this.ErrorCode = code;
        }

        public PdfRenderEngineErrorCode ErrorCode { get; private set; }
    }
}
