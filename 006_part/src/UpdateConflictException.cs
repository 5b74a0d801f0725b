namespace CyviRel.Server.Extensions {
    /// <summary>
    /// <para>
    /// A conflict exception to be thrown when the item being updated in the external source had changed since last the
    /// plugin retrieved the value. In this case, a user should reload the external source and try again.
    /// </para>
    /// </summary>
    [System.Serializable]
    public class UpdateConflictException : System.Exception {
        public UpdateConflictException() : base("The object has changed in the external location since the last update. Refresh the data source and try again.") { }
        protected UpdateConflictException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
