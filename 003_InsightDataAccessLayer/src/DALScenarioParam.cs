/*
 * Writes and reads scenario parameter values through stored procedures. Add, update and delete all
 * call the same p_ScenarioParam_AddUpdate procedure and differ only in the @Mode value taken from
 * LANLETRAUpdateScenarioParam. Every method stages its SqlParameters on one private
 * DataAccessHelper before executing. The two read methods either return the first result table as
 * it is, or map its rows into a list of SlnParam objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Insight.BusinessEntities;

namespace Insight.DataAccessLayer
{
    public class DALScenarioParam
    {
        #region Stored procedures
        private const string SlnScenarioParamAddUpdate = "[sln].[p_ScenarioParam_AddUpdate]";
        #endregion

        #region Parameters
        private const string paramScenarioID = "@ScenarioID";
        private const string paramID = "@ParamID";
        private const string paramValue = "@ParamValue";
        private const string mode = "@Mode";
        #endregion

        /// <summary>
        /// Created in the constructor and shared by all five methods, each of which adds parameters
        /// and then executes.
        /// </summary>
        private DataAccessHelper dataAccessHelper;

        public DALScenarioParam(string connectionString)
        {
            this.dataAccessHelper = new DataAccessHelper(connectionString);
        }

        #region DALScenarioParam methods
        public int AddScenarioParam(int scenarioId, int paramId, string strParam)
        {
            // The four parameters are scenario, param, value and mode, in that order. Index 0 is
            // read back after execution.
            SqlParameter[] sqlScenarioParam = new SqlParameter[4];
            sqlScenarioParam[0] = new SqlParameter(paramScenarioID, SqlDbType.Int);
            // InputOutput only in this add path, so the procedure can hand back a scenario ID,
            // which the method returns.
            sqlScenarioParam[0].Direction = ParameterDirection.InputOutput;
            sqlScenarioParam[0].Value = scenarioId;
            sqlScenarioParam[1] = new SqlParameter(paramID, SqlDbType.Int);
            sqlScenarioParam[1].Direction = ParameterDirection.Input;
            sqlScenarioParam[1].Value = paramId;
            sqlScenarioParam[2] = new SqlParameter(paramValue, SqlDbType.VarChar);
            sqlScenarioParam[2].Direction = ParameterDirection.Input;
            sqlScenarioParam[2].Value = strParam;
            sqlScenarioParam[3] = new SqlParameter(mode, SqlDbType.Int);
            sqlScenarioParam[3].Direction = ParameterDirection.Input;
            // The mode is sent as the enum's integer value, so renumbering the enum changes which
            // operation the procedure performs.
            sqlScenarioParam[3].Value = (int)LANLETRAUpdateScenarioParam.Add; ;

            this.dataAccessHelper.AddParameters(sqlScenarioParam);
            this.dataAccessHelper.ExecuteNonQuery(SlnScenarioParamAddUpdate,
                CommandType.StoredProcedure);
            // Read after execution from the same parameter object. A NULL output would make the
            // unboxing cast throw InvalidCastException.
            return (int)sqlScenarioParam[0].Value;
        }


        public int UpdateScenarioParam(int scenarioId, int paramId, string strParam)
        {
            SqlParameter[] sqlScenarioParam = new SqlParameter[4];
            sqlScenarioParam[0] = new SqlParameter(paramScenarioID, SqlDbType.Int);
            // Plain Input here, unlike in the add path, so nothing is read back and the method
            // returns the execute result instead of an ID.
            sqlScenarioParam[0].Direction = ParameterDirection.Input;
            sqlScenarioParam[0].Value = scenarioId;
            sqlScenarioParam[1] = new SqlParameter(paramID, SqlDbType.Int);
            sqlScenarioParam[1].Direction = ParameterDirection.Input;
            sqlScenarioParam[1].Value = paramId;
            sqlScenarioParam[2] = new SqlParameter(paramValue, SqlDbType.VarChar);
            sqlScenarioParam[2].Direction = ParameterDirection.Input;
            sqlScenarioParam[2].Value = strParam;
            sqlScenarioParam[3] = new SqlParameter(mode, SqlDbType.Int);
            sqlScenarioParam[3].Direction = ParameterDirection.Input;
            sqlScenarioParam[3].Value = (int)LANLETRAUpdateScenarioParam.Update; ;

            this.dataAccessHelper.AddParameters(sqlScenarioParam);
            // Returns the helper's ExecuteNonQuery result directly.
            return this.dataAccessHelper.ExecuteNonQuery(SlnScenarioParamAddUpdate,
                CommandType.StoredProcedure);            
        }



        public int DeleteScenarioParam(int scenarioId, int paramId)
        {
            // Sends the same four parameters as add and update, so the shared procedure gets the
            // full set in every mode.
            SqlParameter[] sqlScenarioParam = new SqlParameter[4];
            sqlScenarioParam[0] = new SqlParameter(paramScenarioID, SqlDbType.Int);
            sqlScenarioParam[0].Direction = ParameterDirection.Input;
            sqlScenarioParam[0].Value = scenarioId;
            sqlScenarioParam[1] = new SqlParameter(paramID, SqlDbType.Int);
            sqlScenarioParam[1].Direction = ParameterDirection.Input;
            sqlScenarioParam[1].Value = paramId;
            sqlScenarioParam[2] = new SqlParameter(paramValue, SqlDbType.VarChar);
            sqlScenarioParam[2].Direction = ParameterDirection.Input;
            // The value is an empty string, not DBNull, because only the mode tells the procedure
            // to delete.
            sqlScenarioParam[2].Value = String.Empty;
            sqlScenarioParam[3] = new SqlParameter(mode, SqlDbType.Int);
            sqlScenarioParam[3].Direction = ParameterDirection.Input;
            sqlScenarioParam[3].Value = (int)LANLETRAUpdateScenarioParam.Delete; ;

            this.dataAccessHelper.AddParameters(sqlScenarioParam);
            return this.dataAccessHelper.ExecuteNonQuery(SlnScenarioParamAddUpdate,
                CommandType.StoredProcedure);            
        }
        #endregion


        #region GetScenarioParameters

        private const string SlnScenarioParametersGet = "[sln].[p_ScenarioParameters_Get]";
        /// <summary>
        /// Returns the first result table even if it has zero rows. It returns null only when no
        /// DataSet or no table comes back.
        /// </summary>
        public DataTable GetScenarioParameters(int iProjectID)
        {
            SqlParameter[] sqlParams = new SqlParameter[1];
            // The parameter name is written inline here rather than taken from a constant.
            sqlParams[0] = new SqlParameter("@ProjectID", SqlDbType.Int);
            sqlParams[0].Direction = ParameterDirection.Input;
            sqlParams[0].Value = iProjectID;
            dataAccessHelper.AddParameters(sqlParams);
            // Run only after the project ID has been added to the helper.
            DataSet ds = this.dataAccessHelper.ExecuteDataSet(SlnScenarioParametersGet, CommandType.StoredProcedure);

            if (ds != null && ds.Tables.Count > 0)
                return ds.Tables[0];
            return null;
        }
        #endregion // GetScenarioParameters

        #region Get parameters for selected Scenario

        /// <summary>
        /// Gets the parameters for a selected scenario
        /// </summary>
        /// <param name="iScenarioID"></param>
        /// <returns></returns>
        public List<SlnParam> GetParametersForScenario(int iScenarioID)
        {                        
            //scenario identifier
            SqlParameter[] arrSqlpScenarioParam = new SqlParameter[1];
            arrSqlpScenarioParam[0] = new SqlParameter(paramScenarioID, SqlDbType.Int);
            arrSqlpScenarioParam[0].Direction = ParameterDirection.Input;
            arrSqlpScenarioParam[0].Value = iScenarioID;
            // Staged before the execute call below, which sends it to p_ScenarioParam_Get.
            dataAccessHelper.AddParameters(arrSqlpScenarioParam);
            
            //executing the stored procedure
            DataSet dsScenarioParam = this.dataAccessHelper.ExecuteDataSet("[sln].[p_ScenarioParam_Get]",
                CommandType.StoredProcedure);
            //getting the scenario parameters for detail dataset
            List<SlnParam> lstScenarioParams = new List<SlnParam>();
            // Stays null when there is no table; the list below is returned either way.
            DataTable dtScenarioParam = null;
            // When nothing comes back, the method returns an empty list, never null.
            if (dsScenarioParam != null && dsScenarioParam.Tables.Count > 0)
            {                
                dtScenarioParam = dsScenarioParam.Tables[0];
                if (dtScenarioParam != null && dtScenarioParam.Rows != null && dtScenarioParam.Rows.Count > 0)
                {
                    SlnParam slnScenarioParam;
                    //iterating all the rows and building the results
                    foreach (DataRow dtrScenarioParam in dtScenarioParam.Rows)
                    {
                        slnScenarioParam = new SlnParam();
                        // The cast requires ParamID to hold an int; a NULL or a different numeric
                        // type throws InvalidCastException.
                        slnScenarioParam.ID = (int)dtrScenarioParam["ParamID"];
                        // Trim strips padding, for example "Rate   " becomes "Rate"; a NULL name
                        // becomes an empty string.
                        slnScenarioParam.Name = dtrScenarioParam["Name"].ToString().Trim();
                        slnScenarioParam.DataType = dtrScenarioParam["DataType"].ToString().Trim();
                        // A database NULL arrives as DBNull, not null, but its ToString is empty.
                        // So NULL and empty values both leave ModelValue unset, while " 5 " is
                        // stored as "5".
                        if (dtrScenarioParam["ParamValue"] != null && dtrScenarioParam["ParamValue"].ToString() != String.Empty)
                        {
                            slnScenarioParam.ModelValue = dtrScenarioParam["ParamValue"].ToString().Trim();
                        }
                        lstScenarioParams.Add(slnScenarioParam);
                    }
                }
            }
            // Holds one SlnParam per row, in the order the procedure returned them.
            return lstScenarioParams;
        }

        #endregion
    }
}
