/*
 * Loads every parameter type from a stored procedure into MetaParamType objects, reading each
 * type's ID and name from the first result table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Insight.BusinessEntities;

namespace Insight.DataAccessLayer
{
    /// <summary>
    /// Retrieves Type of Parameters.
    /// </summary>
    public class DALParamType
    {
        #region Private Variables

        /// <summary>
        /// Procedure name and the two result column names read for each row.
        /// </summary>
        private const string MetaParamTypeGetAll = "[meta].[p_ParamType_GetAll]";
        private const string ParamTypeID = "ParamTypeID";
        private const string ParamType = "ParamType";

        /// <summary>
        /// Created once in the constructor and used by each call.
        /// </summary>
        private DataAccessHelper dataAccessHelper;

        #endregion

        #region Public Methods

        public DALParamType(string connectionString)
        {
            this.dataAccessHelper = new DataAccessHelper(connectionString);
        }

        /// <summary>
        /// Get All Types of Parameters
        /// </summary>
        /// <returns>List of Parameters</returns>
        public List<MetaParamType> GetAllParameterTypes()
        {
            //Step 1: Execute Stored procedure 
            DataSet ds = dataAccessHelper.ExecuteDataSet(MetaParamTypeGetAll, CommandType.StoredProcedure);

            //Step 2: Get list of parameter types
            if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                // A missing table or zero rows both end in null, never an empty list.
                if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
                {
                    List<MetaParamType> lstParamType = new List<MetaParamType>();
                    MetaParamType slnParameterType;
                    foreach (DataRow dr in dt.Rows)
                    {
                        slnParameterType = new MetaParamType();
                        // The ID is read as text and converted with Convert.ToInt16, so a value
                        // outside the short range throws OverflowException.
                        slnParameterType.ParamTypeId = Convert.ToInt16(dr[ParamTypeID].ToString().Trim());
                        slnParameterType.ParamType = dr[ParamType].ToString().Trim();
                        lstParamType.Add(slnParameterType);
                    }
                    return lstParamType;
                }
            }
            return null;
        }
        #endregion
    }
}
