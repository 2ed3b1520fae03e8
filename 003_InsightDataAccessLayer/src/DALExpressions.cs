/*
 * Wraps the stored procedures that add, update, delete and read the parameter expressions attached
 * to a model action, plus lookups of expression metadata and data types. Each instance owns one
 * DataAccessHelper built from the connection string. Each method except GetDataTypes builds a
 * SqlParameter array, hands it to that helper with AddParameters, and then runs a stored procedure
 * through ExecuteNonQuery or ExecuteDataSet. Procedure, parameter and column names are held as
 * constants, and they must match what the procedures declare and return, spelling included. The
 * read methods return null rather than throwing when no result table comes back.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Insight.BusinessEntities;

namespace Insight.DataAccessLayer
{
    public class DALExpressions
    {

        #region Stored Procedure

        /// <summary>
        /// Add, Update and Delete send the same five parameters to these procedures; Get receives
        /// only the model action ID and the column name.
        /// </summary>
        public const string SlnModelActionExpressionDelete = "[sln].[p_ModelActionExpression_Delete]";
        public const string SlnModelActionExpressionAdd = "[sln].[p_ModelActionExpression_Add]";
        public const string SlnModelActionExpressionUpdate = "[sln].[p_ModelActionExpression_Update]";
        public const string SlnModelActionExpressionGet = "[sln].[p_ModelActionExpression_Get]";

        public const string MetaExpressionInfoGet = "[meta].[p_ExpressionInfo_Get]";
        public const string MetaSupportedDataTypeGet = "[meta].[p_SupportedDataType_Get]";

        public const string MetaDataTypeGet = "[meta].[p_DataType_Get]";

        #endregion

        #region Parameter Names

        /// <summary>
        /// These strings must match the parameter names the procedures declare exactly, including
        /// the DisplyOrder spelling.
        /// </summary>
        private const string paramModelActionID = "@ModelActionID";
        private const string paramDisplyOrder = "@DisplyOrder";
        private const string paramFunctionID = "@FunctionID";
        private const string paramParamExp = "@ParamExp";
        private const string paramColumnName = "@ColumnName";
        private const string paramDataType = "@DataType";



        #endregion

        #region Column Names

        /// <summary>
        /// Column names that GetParamInfo reads from the result row; a name missing from the result
        /// makes the DataRow indexer throw.
        /// </summary>
        private const string DisplyOrder = "DisplyOrder";
        private const string ParamExp = "ParamExp";
        private const string ModelActionID = "ModelActionID";
        private const string FunctionID = "FunctionID";

        #endregion

        /// <summary>
        /// Shared by every method of the instance; each method adds its parameters to it
        /// immediately before the execute call that needs them.
        /// </summary>
        DataAccessHelper dataAccessHelper;

        public DALExpressions(string connectionString)
        {
            dataAccessHelper = new DataAccessHelper(connectionString);
        }

        /// <summary>
        /// Runs the Delete procedure with the same five values that AddParamInfo and
        /// UpdateParamInfo send, and returns the helper's ExecuteNonQuery result unchanged.
        /// </summary>
        public int DeleteParamInfo(int iModelActionID, int iDisplyOrder,int iFunctionID, string strParamExp,string strColName)
        {
            SqlParameter[] sqlParam = new SqlParameter[5];
            sqlParam[0] = new SqlParameter(paramModelActionID, SqlDbType.Int);
            sqlParam[0].Direction = ParameterDirection.Input;
            sqlParam[0].IsNullable = false;
            sqlParam[0].Value = iModelActionID;

            sqlParam[1] = new SqlParameter(paramDisplyOrder, SqlDbType.Int);
            sqlParam[1].Direction = ParameterDirection.Input;
            sqlParam[1].IsNullable = false;
            sqlParam[1].Value = iDisplyOrder;

            sqlParam[2] = new SqlParameter(paramFunctionID, SqlDbType.Int);
            sqlParam[2].Direction = ParameterDirection.Input;
            sqlParam[2].IsNullable = false;
            sqlParam[2].Value = iFunctionID;

            // The expression goes as VarChar sized 1024 and the column name as VarChar sized 256;
            // the Add and Update methods use the same sizes, so all three must change together.
            sqlParam[3] = new SqlParameter(paramParamExp, SqlDbType.VarChar,1024);
            sqlParam[3].Direction = ParameterDirection.Input;
            sqlParam[3].IsNullable = false;
            sqlParam[3].Value = strParamExp;

            sqlParam[4] = new SqlParameter(paramColumnName, SqlDbType.VarChar, 256);
            sqlParam[4].Direction = ParameterDirection.Input;
            sqlParam[4].IsNullable = false;
            sqlParam[4].Value = strColName;

            dataAccessHelper.AddParameters(sqlParam);
            return (dataAccessHelper.ExecuteNonQuery(SlnModelActionExpressionDelete, CommandType.StoredProcedure));
        }

        /// <summary>
        /// This method is used to save the Parameter Expressions against the Model Object
        /// </summary>
        /// <param name="iModelActionID">Model Action - Operation that has to be perfomed in the Model Object</param>
        /// <param name="iDisplyOrder">Order in which the Parametrs are populated</param>
        /// <param name="iFunctionID">Function that is applied on the Parameter.</param>
        /// <param name="strParamExp">the Parameter Expressions</param>
        /// <param name="strColName">The Paremeter details</param>
        /// <returns></returns>
        public int AddParamInfo(int iModelActionID, int iDisplyOrder, int iFunctionID, string strParamExp ,string strColName)
        {
            // Builds the same five parameters, in the same order, as DeleteParamInfo and
            // UpdateParamInfo; only the procedure that runs differs.
            SqlParameter[] sqlParam = new SqlParameter[5];
            sqlParam[0] = new SqlParameter(paramModelActionID, SqlDbType.Int);
            sqlParam[0].Direction = ParameterDirection.Input;
            sqlParam[0].IsNullable = false;
            sqlParam[0].Value = iModelActionID;

            sqlParam[1] = new SqlParameter(paramDisplyOrder, SqlDbType.Int);
            sqlParam[1].Direction = ParameterDirection.Input;
            sqlParam[1].IsNullable = false;
            sqlParam[1].Value = iDisplyOrder;

            sqlParam[2] = new SqlParameter(paramFunctionID, SqlDbType.Int);
            sqlParam[2].Direction = ParameterDirection.Input;
            sqlParam[2].IsNullable = false;
            sqlParam[2].Value = iFunctionID;

            sqlParam[3] = new SqlParameter(paramParamExp, SqlDbType.VarChar, 1024);
            sqlParam[3].Direction = ParameterDirection.Input;
            sqlParam[3].IsNullable = false;
            sqlParam[3].Value = strParamExp;

            sqlParam[4] = new SqlParameter(paramColumnName, SqlDbType.VarChar, 256);
            sqlParam[4].Direction = ParameterDirection.Input;
            sqlParam[4].IsNullable = false;
            sqlParam[4].Value = strColName;

            dataAccessHelper.AddParameters(sqlParam);
            return (dataAccessHelper.ExecuteNonQuery(SlnModelActionExpressionAdd, CommandType.StoredProcedure));
        }

        /// <summary>
        /// This method is used to update the exisitng parameter expression.
        /// </summary>
        /// <param name="iModelActionID">Model Action - Operation that has to be perfomed in the Model Object</param>
        /// <param name="iDisplyOrder">Order in which the Parametrs are populated</param>
        /// <param name="iFunctionID">Function that is applied on the Parameter.</param>
        /// <param name="strParamExp">the Parameter Expressions</param>
        /// <param name="strColName">The Paremeter details</param>
        /// <returns></returns>
        public int UpdateParamInfo(int iModelActionID, int iDisplyOrder, int iFunctionID, string strParamExp, string strColName)
        {
            // Same parameter set as AddParamInfo; the return value is whatever ExecuteNonQuery
            // reports for the Update procedure.
            SqlParameter[] sqlParam = new SqlParameter[5];
            sqlParam[0] = new SqlParameter(paramModelActionID, SqlDbType.Int);
            sqlParam[0].Direction = ParameterDirection.Input;
            sqlParam[0].IsNullable = false;
            sqlParam[0].Value = iModelActionID;

            sqlParam[1] = new SqlParameter(paramDisplyOrder, SqlDbType.Int);
            sqlParam[1].Direction = ParameterDirection.Input;
            sqlParam[1].IsNullable = false;
            sqlParam[1].Value = iDisplyOrder;

            sqlParam[2] = new SqlParameter(paramFunctionID, SqlDbType.Int);
            sqlParam[2].Direction = ParameterDirection.Input;
            sqlParam[2].IsNullable = false;
            sqlParam[2].Value = iFunctionID;

            sqlParam[3] = new SqlParameter(paramParamExp, SqlDbType.VarChar, 1024);
            sqlParam[3].Direction = ParameterDirection.Input;
            sqlParam[3].IsNullable = false;
            sqlParam[3].Value = strParamExp;

            sqlParam[4] = new SqlParameter(paramColumnName, SqlDbType.VarChar, 256);
            sqlParam[4].Direction = ParameterDirection.Input;
            sqlParam[4].IsNullable = false;
            sqlParam[4].Value = strColName;

            dataAccessHelper.AddParameters(sqlParam);

            return (dataAccessHelper.ExecuteNonQuery(SlnModelActionExpressionUpdate, CommandType.StoredProcedure));
        }

        /// <summary>
        /// Fills an SlnActionExpression from the first row the Get procedure returns for this model
        /// action and column, or returns null when it returns no table or no rows.
        /// </summary>
        public SlnActionExpression GetParamInfo(int iModelActionID, string strColumn)
        {
            SqlParameter[] sqlParam = new SqlParameter[2];
            sqlParam[0] = new SqlParameter(paramModelActionID, SqlDbType.Int);
            sqlParam[0].Direction = ParameterDirection.Input;
            sqlParam[0].IsNullable = false;
            sqlParam[0].Value = iModelActionID;

            sqlParam[1] = new SqlParameter(paramColumnName, SqlDbType.VarChar, 256);
            sqlParam[1].Direction = ParameterDirection.Input;
            sqlParam[1].IsNullable = false;
            sqlParam[1].Value = strColumn;

            dataAccessHelper.AddParameters(sqlParam);

            DataSet dsParamExp = dataAccessHelper.ExecuteDataSet(SlnModelActionExpressionGet, CommandType.StoredProcedure);

            SlnActionExpression objParamInfo = new SlnActionExpression();

            if (dsParamExp != null && dsParamExp.Tables.Count > 0)
            {
                DataTable dtParamInfo = dsParamExp.Tables[0];

                if (dtParamInfo != null && dtParamInfo.Rows.Count > 0)
                {
                    // The loop returns on its first pass, so only the first row is ever read, even
                    // when the procedure returns several.
                    foreach (DataRow dr in dtParamInfo.Rows)
                    {
                        // The -1 start value never survives a failed parse, because Int32.TryParse
                        // sets iVal to 0 on failure. For example, a DBNull DisplyOrder becomes ""
                        // through ToString and then 0. Reusing the same variable for each field
                        // works because each TryParse overwrites it.
                        int iVal = -1;
                        Int32.TryParse(dr[DisplyOrder].ToString(), out iVal);
                        objParamInfo.DisplyOrder = iVal;
                        Int32.TryParse(dr[ModelActionID].ToString(), out iVal);
                        objParamInfo.ModelActionID = iVal;
                        Int32.TryParse(dr[FunctionID].ToString(), out iVal);
                        objParamInfo.FunctionID = iVal;
                        // The expression is copied as text, and a DBNull value becomes an empty
                        // string.
                        objParamInfo.ParamExp = dr[ParamExp].ToString();

                        return objParamInfo;
                    }
                }

            }
            // Reached when the procedure returns no table, or a first table with no rows.
            return null;
        }

       
        /// <summary>
        /// This method is used to get the Expressions based on the Data Type
        /// </summary>
        /// <param name="strDataType"></param>
        /// <returns></returns>
        public DataTable GetExpressionInfo(string strDataType)
        {
            SqlParameter[] sqlParam = new SqlParameter[1];
            sqlParam[0] = new SqlParameter(paramDataType, SqlDbType.VarChar, 128);
            sqlParam[0].Direction = ParameterDirection.Input;
            sqlParam[0].IsNullable = false;
            sqlParam[0].Value = strDataType;


            dataAccessHelper.AddParameters(sqlParam);
            // Stays null only when the procedure returns no table; a first table with zero rows is
            // returned as it is, so callers need to check both for null and for Rows.Count.
            DataTable dt = null;
            DataSet dsExpInfo = dataAccessHelper.ExecuteDataSet(MetaExpressionInfoGet, CommandType.StoredProcedure);
            if (dsExpInfo != null && dsExpInfo.Tables.Count > 0)
            {
                dt = dsExpInfo.Tables[0];
            }
            return dt;
        }

        /// <summary>
        /// GET the Supported DataTypes, or all DataTypes
        /// </summary>
        /// <returns></returns>
        public DataTable GetDataTypes(bool bSupported)
        {
            DataTable dt = null;
            DataSet dsDataType = null;
            // No parameters are added here. True runs the supported-types procedure and false runs
            // the full data type procedure.
            if (bSupported)
            {
                dsDataType = dataAccessHelper.ExecuteDataSet(MetaSupportedDataTypeGet, CommandType.StoredProcedure);
            }
            else
            {
                dsDataType = dataAccessHelper.ExecuteDataSet(MetaDataTypeGet, CommandType.StoredProcedure);
                
            }
            // As in GetExpressionInfo, null means no result table came back, and only the first
            // table is returned when there are several.
            if (dsDataType != null && dsDataType.Tables.Count > 0)
            {
                dt = dsDataType.Tables[0];
            }
            return dt;
        }
    }
}
