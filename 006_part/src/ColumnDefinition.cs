namespace CyviRel.Server.Extensions
{
    /// <summary>
    /// Stores information about a column from an external source that was well defined
    /// and can be retrieved in this plugin.
    /// </summary>
    [System.Serializable]
    public class ColumnDefinition
    {
        /// <summary>
        /// <para>
        /// Each column has an order.
        /// At the time of data retrieval this can be used: <see cref="BasicDataSourceConnection.SetColumnsToRetrieve"/>.
        /// </para>
        /// </summary>
        public int Ordinal { get; set; }

        /// <summary>
        /// The name of the column. Does not have to be unique.
        /// </summary>
        public string Name { get; set; }
        
        /// <summary>
        /// <para>
        /// The data type of the column.
        /// Can be one of:
        /// System.String
        /// System.Int
        /// System.Double
        /// System.DateTime
        /// System.Boolean
        /// System.DecimalFix 
        /// </para>
        /// </summary>
        public System.Type Type { get; set; }
    }
}
