namespace CyviRel.Server.Extensions
{
    /// <summary>
    /// PluginException is an exception class that allows multi-application error passing.
    /// Reinstate is an optional parameter that will allow certain DMS messages to be reinstated when passed back 'INTO' DMS.
    /// </summary>
    [System.Serializable]
    public class PluginException : System.Exception
    {
        private string m_szMessage;
        private string m_szSource;
        private string m_szStackTrace;
        private System.Collections.IDictionary m_data;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public PluginException()
        {
        }

        /// <summary>
        /// Special constructor that stores information about an exception to store 
        /// for later use.
        /// </summary>
        /// <param name="ex">The original exception that you caught in your code.</param>
        public PluginException(System.Exception ex)
            : base("", ex.InnerException != null ? new PluginException(ex.InnerException) : null)
        {
            this.HResult = System.Runtime.InteropServices.Marshal.GetHRForException(ex);

            this.m_szMessage = ex.Message;
            this.m_szSource = ex.Source;
            this.m_szStackTrace = ex.StackTrace;

            this.m_data = new System.Collections.SortedList();

            foreach (System.Collections.DictionaryEntry d in ex.Data)
            {
                string szKey = "";
                if (d.Key != null)
                {
                    szKey = d.Key.ToString();
                }

                string szValue = "";
                if (d.Value != null)
                {
                    szValue = d.Value.ToString();
                }

                this.m_data.Add(szKey, szValue);
            }
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected PluginException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            this.m_szMessage = info.GetString("OriginalMessage");
            this.m_szSource = info.GetString("OriginalSource");
            this.m_szStackTrace = info.GetString("OriginalStackTrace");
            this.m_data = (System.Collections.IDictionary)info.GetValue("OriginalData", typeof(System.Collections.IDictionary));
        }

        /// <summary>
        /// Serialization function.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            if (info == null)
            {
                throw new System.ArgumentNullException("info");
            }

            info.AddValue("OriginalMessage", this.m_szMessage);
            info.AddValue("OriginalSource", this.m_szSource);
            info.AddValue("OriginalStackTrace", this.m_szStackTrace);
            info.AddValue("OriginalData", this.m_data, typeof(System.Collections.IDictionary));

            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Returns a description of the error.
        /// </summary>
        public override string Message
        {
            get { return this.m_szMessage; }
        }

        /// <summary>
        /// Returns the source of the error.
        /// </summary>
        public override string Source
        {
            get { return this.m_szSource; }
        }

        /// <summary>
        /// Returns the call stack at the point of error.
        /// </summary>
        public override string StackTrace
        {
            get { return m_szStackTrace; }
        }

        /// <summary>
        /// Returns extra user data for the exception.
        /// </summary>
        public override System.Collections.IDictionary Data
        {
            get
            {
                return this.m_data;
            }
        }
    }
}
