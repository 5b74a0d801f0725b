using System;
using CyviRel.Extensibility.Common.Exceptions;

namespace CyviRel.ExternalConnectorHost
{
    /// <summary>
    /// CyviRel Internal exception class for HResult exceptions.
    /// </summary>
    [Serializable]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "The exception must be initialized with HRESULT.")]
    public class CyviRelInternalHRException : CyviRelException
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="hrCode">HResult code</param>
        public CyviRelInternalHRException(uint hrCode)
        {
            this.HResult = (int)CyviRelException.GetCyviRelErrorCode(hrCode);
        }

        /// <summary>
        /// Constructor for serializing
        /// </summary>
        /// <param name="info">Serializing information</param>
        /// <param name="context">CyviRel Error Context</param>
        protected CyviRelInternalHRException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {

        }
    }
}
