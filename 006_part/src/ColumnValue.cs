namespace CyviRel.Server.Extensions
{
    /// <summary>
    /// Stores information about a value in a column that has been retrieved or will be updated.
    /// </summary>
    [System.Serializable]
    public class ColumnValue
    {
        /// <summary>
        /// The definition for the column this value belongs to.
        /// </summary>
        public ColumnDefinition Definition { get; set; }

        /// <summary>
        /// The previous value of the column.
        /// </summary>
        public object PreviousValue { get; set; }

        /// <summary>
        /// <para>
        /// The new value for the column.
        /// Can be one of these types (or Null)
        /// System.String
        /// System.Int
        /// System.Double
        /// System.DateTime
        /// System.Boolean
        /// System.DecimalFix 
        /// </para>
        /// </summary>
        public object Value { get; set; }
    }
}
