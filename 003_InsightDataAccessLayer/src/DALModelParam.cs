/*
 * Stores and removes model parameter rows through two stored procedures. Each call stages its
 * SqlParameters on a private DataAccessHelper and then runs the procedure, without reading
 * anything back. AddModelParam sends one row's four IDs and its parameter list text, while
 * DeleteModelParam removes rows by model action ID alone. Neither method returns a result, so
 * callers cannot see how many rows were affected.
 */
using System.Data;
using System.Data.SqlClient;

namespace Insight.DataAccessLayer
{
    /// <summary>
    /// Class used to access the stored procedures
    /// </summary>
    public class DALModelParam
    {
        #region Stored procedures
        /// <summary>
        /// Stored Procedure for adding the model parameter
        /// </summary>
        private const string SlnModelParamAdd = "[sln].[p_ModelParam_Add]";

        /// <summary>
        /// Stored procedure for deleting the model parameters
        /// </summary>
        private const string SlnModelParamDelete = "[sln].[p_ModelParam_Delete]";
        #endregion

        #region Parameters
        private const string paramModelID = "@ModelID";
        private const string paramParamID = "@ParamID";
        private const string paramModelActionID = "@ModelActionID";
        /// <summary>
        /// Sent as VarChar with no size, so the whole parameter list string goes over and its
        /// length sets the size.
        /// </summary>
        private const string paramParameterList = "@ParameterList";
        private const string paramactionID = "@ActionID";
        #endregion

        /// <summary>
        /// Built once in the constructor; both methods stage their parameters on it and then
        /// execute through it.
        /// </summary>
        private DataAccessHelper dataAccessHelper;


        /// <summary>
        /// Constructor to Initialize Data Access Layer
        /// </summary>
        /// <param name="connectionString"></param>
        public DALModelParam(string connectionString)
        {
            this.dataAccessHelper = new DataAccessHelper(connectionString);
        }

        #region DALModelParamparam Public Methods
        /// <summary>
        /// Add the Model parameter
        /// </summary>
        /// <param name="modelId"></param>
        /// <param name="paramId"></param>
        /// <param name="modelActionId"></param>
        /// <param name="strParameterList"></param>
        /// <param name="actionID"></param>
        public void AddModelParam(int modelId, int paramId, int modelActionId, string strParameterList, int actionID)
        {
            // All five entries are plain inputs and none is marked nullable. Every value is an int
            // except the parameter list string at index 3.
            SqlParameter[] sqlModelParam = new SqlParameter[5];
            sqlModelParam[0] = new SqlParameter(paramModelID, SqlDbType.Int);
            sqlModelParam[0].Direction = ParameterDirection.Input;
            sqlModelParam[0].Value = modelId;
            sqlModelParam[1] = new SqlParameter(paramParamID, SqlDbType.Int);
            sqlModelParam[1].Direction = ParameterDirection.Input;
            sqlModelParam[1].Value = paramId;
            sqlModelParam[2] = new SqlParameter(paramModelActionID, SqlDbType.Int);
            sqlModelParam[2].Direction = ParameterDirection.Input;
            sqlModelParam[2].Value = modelActionId;
            sqlModelParam[3] = new SqlParameter(paramParameterList, SqlDbType.VarChar);
            sqlModelParam[3].Direction = ParameterDirection.Input;
            sqlModelParam[3].Value = strParameterList;
            sqlModelParam[4] = new SqlParameter(paramactionID, SqlDbType.Int);
            sqlModelParam[4].Direction = ParameterDirection.Input;
            sqlModelParam[4].Value = actionID;

            // Must come before the execute call, which takes only the procedure name and command
            // type.
            this.dataAccessHelper.AddParameters(sqlModelParam);
            // The ExecuteNonQuery result is discarded, so a call that matched nothing looks the
            // same to the caller as one that succeeded.
            this.dataAccessHelper.ExecuteNonQuery(SlnModelParamAdd,
                CommandType.StoredProcedure);
        }
        
        /// <summary>
        /// Delete the Model parameters of a model action
        /// </summary>
        /// <param name="modelActionId"></param>
        public void DeleteModelParam(int modelActionId)
        {
            // The model action ID alone is passed; no model or param ID narrows the delete, so
            // every parameter row for that action is targeted.
            SqlParameter sqlModelActionID = new SqlParameter(paramModelActionID, SqlDbType.Int);
            sqlModelActionID.Direction = ParameterDirection.Input;
            sqlModelActionID.Value = modelActionId;
            this.dataAccessHelper.AddParameter(sqlModelActionID);
            // As in AddModelParam, the execute result is dropped.
            this.dataAccessHelper.ExecuteNonQuery(SlnModelParamDelete,
                CommandType.StoredProcedure);
        }
        #endregion
    }
}
