namespace CyviRel.Server.Extensions
{
    /// <summary>
    /// <para>
    /// Interface defining the entry point to this plugin.
    /// 
    /// This plugin enables for arbitrary queries of data from an external data source.
    /// </para>
    /// </summary>
    public interface IDataSource
    {
        /// <summary>
        /// <para>
        /// Retrieve or create a connection to the data source's underlying connection facilities.
        /// </para>
        /// </summary>
        /// <param name="connectionString">The connection string for the external data source. Empty if none was provided on configuration.</param>
        /// <param name="configurationId">A unique identifier for a connection as configured on the server.</param>
        /// <returns>The connection to manage. Interface defines methods to open/close connections, and methods to retrieve data from the source.</returns>
        IDataSourceConnection OpenConnection(string connectionString, System.Guid configurationId);

        /// <summary>
        /// <para>
        /// Return whether an instance of this class will also implement <see cref="IDataAlteration"/>
        /// Note that even if it does, some or all methods on that interface might be unimplemented 
        /// (something decided by <see cref="IDataAlteration.CanDelete"/>, <see cref="IDataAlteration.CanUpdate"/>, and <see cref="IDataAlteration.CanInsert"/>.
        /// </para>
        /// </summary>
        /// <returns>Whether this instance will implement <see cref="IDataAlteration"/> at all.</returns>
        bool CanAlterData();
    }
}
