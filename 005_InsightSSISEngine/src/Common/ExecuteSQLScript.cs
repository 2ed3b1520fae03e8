using Microsoft.SqlServer.Dts.Runtime;

namespace Insight.SSISEngine.Common
{
    /// <summary>
    /// A table to empty before the data flow runs: a destination queues one, and the build turns
    /// it into an Execute SQL task on the same connection.
    /// </summary>
    public class ExecuteSQLScript
    {
        ConnectionManager connectionManager;
        string tableName;
        string name;
        int accessMode;

        public ConnectionManager ConnectionManager
        {
            get { return connectionManager; }
            set { connectionManager = value; }
        }

        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int AccessMode
        {
            get { return accessMode; }
            set { accessMode = value; }
        }
    }
}
