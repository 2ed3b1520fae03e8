/*
 * Reads and writes saved database connection definitions through stored procedures in the sln
 * schema, using one DataAccessHelper built from the connection string given to the constructor.
 * Each public method first stages its SqlParameters on that shared helper and then runs one
 * procedure, so the parameters must be added before the execute call. GetConnection maps the first
 * returned row into an SlnConnection. AddConnection and UpdateConnection share UpdateParams and
 * read the connection ID back from its last parameter, which is input-output.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Insight.BusinessEntities;

namespace Insight.DataAccessLayer
{
    public class DALConnections
    {
        #region Stored procedures
        public const string SlnConnectionGetConnectionNames = "[sln].[p_Connection_GetConnectionNames]";
        public const string SlnConnectionGet = "[sln].[p_Connection_Get]";
        #endregion // Stored procedures

        #region Table column names & parameters
        /// <summary>
        /// Only GetConnection uses this @-prefixed name. The other constants serve both as result
        /// column names and, in UpdateParams and DeleteConnection, as parameter names exactly as
        /// written.
        /// </summary>
        public const string paramConnectionName = "@ConnectionName";
        public const string ConnectionID = "ConnectionID";
        public const string ConnectionName = "ConnectionName";
        public const string ConnectionType = "ConnectionType";
        public const string DataProvider = "DataProvider";
        public const string DataSource = "DataSource";
        public const string InitialCatalog = "InitialCatalog";
        public const string AuthUsername = "AuthUsername";
        public const string AuthPassword = "AuthPassword";
        #endregion // Table column names

        /// <summary>
        /// Created once in the constructor; every method below stages parameters on it and executes
        /// through it.
        /// </summary>
        private DataAccessHelper dataAccessHelper;

        public DALConnections(string _connectionString)
        {
            dataAccessHelper = new DataAccessHelper(_connectionString);
        }

        #region Methods
        /// <summary>
        /// Returns the procedure's DataSet unchanged, so callers read the names out of its tables
        /// themselves.
        /// </summary>
        public DataSet GetConnectionNames()
        {
            return dataAccessHelper.ExecuteDataSet(SlnConnectionGetConnectionNames, CommandType.StoredProcedure);
        }

        public SlnConnection GetConnection(string strConnectionName)
        {
            // With Size 50, a name longer than 50 characters is sent truncated to 50.
            SqlParameter pConnectionName = new SqlParameter(paramConnectionName, SqlDbType.NVarChar, 50);
            pConnectionName.Direction = ParameterDirection.Input;
            pConnectionName.Value = strConnectionName;

            // Stays null when no table or no row comes back, and that null is what the method
            // returns.
            SlnConnection cnxCurrent = null;
            dataAccessHelper.AddParameter(pConnectionName);
            DataSet dsCouplers = dataAccessHelper.ExecuteDataSet(SlnConnectionGet, CommandType.StoredProcedure);

            if (dsCouplers != null && dsCouplers.Tables.Count > 0)
            {
                DataTable dtCouplers = dsCouplers.Tables[0];
                if (dtCouplers != null && dtCouplers.Rows.Count > 0)
                {
                    // Only the first row is mapped; any further rows are ignored.
                    DataRow drCurrRow = dtCouplers.Rows[0];

                    if (drCurrRow != null)
                    {
                        // ToString turns a database NULL into an empty string for the text
                        // columns, but Convert.ToInt32 on a NULL ConnectionID throws
                        // InvalidCastException.
                        cnxCurrent = new SlnConnection(Convert.ToInt32(drCurrRow[ConnectionID]), drCurrRow[ConnectionName].ToString(),
                            drCurrRow[ConnectionType].ToString(), drCurrRow[DataProvider].ToString(), drCurrRow[DataSource].ToString(),
                            drCurrRow[InitialCatalog].ToString(), drCurrRow[AuthUsername].ToString(), drCurrRow[AuthPassword].ToString());
                    }
                }
            }
            return cnxCurrent;
        }//GetConnection


        /// <summary>
        /// Builds the eight parameters shared by add and update. Index 7 must stay the
        /// ConnectionID, because both callers read the returned ID from that position.
        /// </summary>
        private SqlParameter[] UpdateParams(SlnConnection connection)
        {
            SqlParameter[] arrUpdateProject = new SqlParameter[8];
            // VarChar with no size given, so each parameter's size follows the length of its
            // value.
            SqlParameter pConnectionName = new SqlParameter(ConnectionName, SqlDbType.VarChar);
            pConnectionName.Direction = ParameterDirection.Input;
            pConnectionName.Value = connection.ConnectionName;
            SqlParameter pConnectionType = new SqlParameter(ConnectionType, SqlDbType.VarChar);
            pConnectionType.Direction = ParameterDirection.Input;
            pConnectionType.Value = connection.ConnectionType;
            SqlParameter pDataSource = new SqlParameter(DataSource, SqlDbType.VarChar);
            pDataSource.Direction = ParameterDirection.Input;
            pDataSource.Value = connection.DataSource;
            SqlParameter pDataProvider = new SqlParameter(DataProvider, SqlDbType.VarChar);
            pDataProvider.Direction = ParameterDirection.Input;
            pDataProvider.Value = connection.DataProvider;
            SqlParameter pInitialCatalog = new SqlParameter(InitialCatalog, SqlDbType.VarChar);
            pInitialCatalog.Direction = ParameterDirection.Input;
            pInitialCatalog.Value = connection.InitialCatalog;
            SqlParameter pAuthUsername = new SqlParameter(AuthUsername, SqlDbType.VarChar);
            pAuthUsername.Direction = ParameterDirection.Input;
            pAuthUsername.IsNullable = true;
            // A null or empty username is sent as DBNull; for example, AuthUsername "" is stored
            // as NULL rather than as an empty string.
            if (String.IsNullOrEmpty(connection.AuthUsername))
                pAuthUsername.Value = System.DBNull.Value;
            else
                pAuthUsername.Value = connection.AuthUsername;
            SqlParameter pAuthPassword = new SqlParameter(AuthPassword, SqlDbType.VarChar);
            pAuthPassword.Direction = ParameterDirection.Input;
            pAuthPassword.IsNullable = true;
            if(String.IsNullOrEmpty(connection.AuthUsername))
                pAuthPassword.Value = System.DBNull.Value;
            else
                pAuthPassword.Value = connection.AuthPassword;
            SqlParameter pConnectionID = new SqlParameter(ConnectionID, SqlDbType.Int);
            // InputOutput, so the entity's current ID goes in and the procedure can send an ID
            // back in the same parameter.
            pConnectionID.Direction = ParameterDirection.InputOutput;
            pConnectionID.Value = connection.ConnectionID;
            arrUpdateProject[0] = pConnectionName;
            arrUpdateProject[1] = pConnectionType;
            arrUpdateProject[2] = pDataSource;
            arrUpdateProject[3] = pDataProvider;
            arrUpdateProject[4] = pInitialCatalog;
            arrUpdateProject[5] = pAuthUsername;
            arrUpdateProject[6] = pAuthPassword;
            arrUpdateProject[7] = pConnectionID;
            return arrUpdateProject;
        }//UpdateParams()


        public int AddConnection(SlnConnection connection)
        {
            SqlParameter[] arrAddConnection = UpdateParams(connection);
            dataAccessHelper.AddParameters(arrAddConnection);
            dataAccessHelper.ExecuteNonQuery("[sln].[p_Connection_Add]", CommandType.StoredProcedure);
            // After execution, ADO.NET writes the output value into this same parameter object. If
            // the procedure leaves it NULL, the unboxing cast throws InvalidCastException.
            return (int)arrAddConnection[7].Value;
        }//AddConnection()

        public int UpdateConnection(SlnConnection connection)
        {
            SqlParameter[] arrUpdateConnection = UpdateParams(connection);
            dataAccessHelper.AddParameters(arrUpdateConnection);
            dataAccessHelper.ExecuteNonQuery("[sln].[p_Connection_Update]", CommandType.StoredProcedure);
            // Returns the ID read back from the output parameter, not a count of affected rows.
            return (int)arrUpdateConnection[7].Value;
        }//UpdateConnection()

        public int DeleteConnection(SlnConnection connection)
        {
            SqlParameter[] arrDeleteConnection = new SqlParameter[1];
            SqlParameter pConnectionID = new SqlParameter(ConnectionID, SqlDbType.Int);
            pConnectionID.Direction = ParameterDirection.Input;
            pConnectionID.Value = connection.ConnectionID;
            arrDeleteConnection[0] = pConnectionID;
            dataAccessHelper.AddParameters(arrDeleteConnection);                        
            // Only the ID is sent to the procedure; the helper's ExecuteNonQuery result is passed
            // straight back.
            return dataAccessHelper.ExecuteNonQuery("[sln].[p_Connection_Delete]", CommandType.StoredProcedure);
        }//DeleteConnection()
        #endregion // Methods
    }
}
