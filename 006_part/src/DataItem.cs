namespace CyviRel.Server.Extensions
{
    /// <summary>
    /// <para>
    /// The base class for objects returned from the query results set in <see cref="BasicDataSourceConnection.GetItems"/>.
    /// </para>
    /// </summary>
    [System.Serializable]
    public abstract class DataItem
    {
        /// <summary>
        /// <para>
        /// Retrieve the value for a column, by ordinal.
        /// </para>
        /// <para>
        /// Can return one of the supported types:
        /// System.String
        /// System.Int
        /// System.Double
        /// System.DateTime
        /// System.Boolean
        /// System.DecimalFix 
        /// </para>
        /// </summary>
        /// <param name="columnOrdinal">The ordinal of the column whose value to return</param>
        /// <returns>An instance of one of the supported types, above.</returns>
        public abstract object GetValue(int columnOrdinal);

        /// <summary>
        /// <para>
        /// Retrieve the value for a set of columns, by ordinal.
        /// Each object in the result corresponds by index to the columns in <see cref="BasicDataSourceConnection.SetColumnsToRetrieve"/>
        /// The length of the resulting array will be the same as the length of <paramref name="columnOrdinals"/>
        /// </para>
        /// <para>
        /// Can return one of the supported types:
        /// System.String
        /// System.Int
        /// System.Double
        /// System.DateTime
        /// System.Boolean
        /// System.DecimalFix 
        /// </para>
        /// </summary>
        /// <param name="columnOrdinals">The ordinals of the column whose value to return</param>
        /// <returns>An array of instances of one of the supported types, above.</returns>
        /// <remarks>
        /// This method will improve performance if the driver can optimize retrieval of multiple columns at a time.
        /// If this is not possible, a default implementation of this method can be used.
        /// </remarks>
        public virtual object[] GetValues(int[] columnOrdinals)
        {
            var oResult = new object[columnOrdinals.Length];
            int iIndex = 0;
            foreach (var iColumOrdinal in columnOrdinals)
            {
                oResult[iIndex++] = this.GetValue(iColumOrdinal);
            }
            return oResult;
        }
    }
}
