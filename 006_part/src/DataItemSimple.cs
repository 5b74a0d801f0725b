using System.Collections.Generic;

namespace CyviRel.Server.Extensions
{
    /// <summary>
    /// <para>
    /// A simple implementation of <see cref="DataItem"/>
    /// </para>
    /// </summary>
    [System.Serializable]
    public class DataItemSimple : DataItem
    {
        /// <summary>
        /// A dictionary of the values in the item.
        /// </summary>
        private Dictionary<int, object> _values;

        /// <summary>
        /// The only constructor. Sets the data to return.
        /// </summary>
        /// <param name="values">The data to return.</param>
        public DataItemSimple(Dictionary<int, object> values)
        {
            this._values = values;
        }

        /// <summary>
        /// Retrieve the value for a column, by ordinal.
        /// </summary>
        /// <param name="columnOrdinal">The ordinal of the column whose value to return</param>
        /// <returns>An instance of one of the supported types, above.</returns>
        public override object GetValue(int columnOrdinal)
        {
            return this._values[columnOrdinal];
        }
    }
}
