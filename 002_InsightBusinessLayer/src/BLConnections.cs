/*
 * Reads, adds, updates and deletes named connections by forwarding each call to one DALConnections
 * instance created in the constructor. The int results of add, update and delete come straight
 * from that data layer, and no exceptions are caught here.
 */
using System.Data;

using Insight.DataAccessLayer;
using Insight.BusinessEntities;

namespace Insight.BusinessLayer
{
    public class BLConnections
    {
        DALConnections objDALConnections;

        public BLConnections(string _connectionString)
        {
            objDALConnections = new DALConnections(_connectionString);
        }

        public DataSet GetConnectionNames()
        {
            return objDALConnections.GetConnectionNames();
        }

        public SlnConnection GetConnection(string strConnectionName)
        {
            return objDALConnections.GetConnection(strConnectionName);
        }

        /// <summary>
        /// The caller's SlnConnection reference itself is passed, not a copy.
        /// </summary>
        public int AddConnection(SlnConnection connection)
        {
            return objDALConnections.AddConnection(connection);
        }

        public int UpdateConnection(SlnConnection connection)
        {
            return objDALConnections.UpdateConnection(connection);
        }

        public int DeleteConnection(SlnConnection connection)
        {
            return objDALConnections.DeleteConnection(connection);
        }

    }
}
