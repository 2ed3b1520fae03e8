/*
 * Reads one setting by name from the [meta].[Config] table. The constructor builds a
 * DataAccessHelper from the connection string. GetConfigValue adds a single @ConfigName parameter
 * to that helper, runs a text query, and returns the first column of the first row, or an empty
 * string when no row matches.
 */
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace Insight.DataAccessLayer
{
    public class DALConfig
    {
        DataAccessHelper dataAccessHelper;
        public DALConfig(string connectionString)
        {
            dataAccessHelper = new DataAccessHelper(connectionString);
        }

        /// <summary>
        /// To get the Value from Config Table
        /// </summary>
        /// <param name="strConfigName">Config Parameter Name</param>
        /// <returns>Config Param Value if found else returns string.Empty ("")</returns>
        public string GetConfigValue(string strConfigName)
        {
            string strConfigValue = string.Empty;
            string strConfigQry = "SELECT ConfigValue FROM [meta].[Config] WHERE ConfigName=@ConfigName";
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[1];
                sqlParam[0] = new SqlParameter("@ConfigName", SqlDbType.VarChar);
                sqlParam[0].Direction = ParameterDirection.Input;
                // A null name is replaced by an empty string before it is sent.
                sqlParam[0].Value = strConfigName ?? string.Empty;
                dataAccessHelper.AddParameters(sqlParam);

                DataSet ds = dataAccessHelper.ExecuteDataSet(strConfigQry, CommandType.Text);
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // Only the first row's first column is read, so any further rows with the same
                    // name are ignored, and a DBNull value comes back as an empty string.
                    strConfigValue = ds.Tables[0].Rows[0][0].ToString(); 
                }
                return strConfigValue;
            }
            catch(SqlException sqlEx)
            {
                throw sqlEx;
            }
        }
    }
}
