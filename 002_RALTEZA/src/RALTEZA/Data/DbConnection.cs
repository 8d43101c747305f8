namespace RALTEZA.Data
{
    /// <summary>
    /// Hands the screens that build their own SQL the connection string of the current database.
    /// </summary>
    public class DbConnection
    {
        public static DbConnection GetDbConnection()
        {
            return new DbConnection();
        }

        /// <summary>
        /// Read on every call, like the data classes, so it follows GlobalSettings.ConnectionString.
        /// </summary>
        public string DbConnectionString
        {
            get
            {
                return GlobalSettings.ConnectionString;
            }
        }
    }
}
