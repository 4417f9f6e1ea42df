namespace Galbenia
{
    /// <summary>
    /// Selects the target database for a sequential Guid.
    /// </summary>
    public enum SequentialGuidDatabaseType
    {
        /// <summary>
        /// Sql Server
        /// </summary>
        SqlServer,

        /// <summary>
        /// Oracle
        /// </summary>
        Oracle,

        /// <summary>
        /// My Sql
        /// </summary>
        MySql,

        /// <summary>
        /// Post gre Sql
        /// </summary>
        PostgreSql,
    }
}
