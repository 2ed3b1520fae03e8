/*
 * Maps solution parameter records between SlnParam objects and SQL Server stored procedures. It
 * adds, reads, updates and deletes single parameters, loads the global list and a model's
 * parameters, and asks the database for derived values, usage and inheritability. Each method
 * builds SqlParameter objects, hands them to the one DataAccessHelper made in the constructor and
 * runs a procedure. Results come from the first table of a DataSet or from output parameters read
 * after execution. UpdateGlobalParameters routes edited grid rows to AddParameter, UpdateParameter
 * or DeleteParameter, and GetSelectedParameter loads a linked model or project through other DAL
 * classes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Insight.BusinessEntities;


namespace Insight.DataAccessLayer
{
    /// <summary>
    /// DALParameter.
    /// </summary>
    public class DALParam
    {
        #region Constants

        /// <summary>
        /// Slns the param add.
        /// </summary>
        public const string SlnParamAdd = "[sln].[p_Param_Add]";

        /// <summary>
        /// Slns the param get.
        /// </summary>
        public const string SlnParamGet = "[sln].[p_Param_Get]";

        /// <summary>
        /// Slns the param update.
        /// </summary>
        public const string SlnParamUpdate = "[sln].[p_Param_Update]";

        /// <summary>
        /// Slns the param delete.
        /// </summary>
        public const string SlnParamDelete = "[sln].[p_Param_Delete]";

        /// <summary>
        /// Slns the param get global.
        /// </summary>
        public const string SlnParamGetGlobal = "[sln].[p_Param_GetGlobal]";

        /// <summary>
        /// Slns the param get derived value.
        /// </summary>
        public const string SlnParamGetDerivedValue = "[sln].[p_Param_GetDerivedValue]";

        /// <summary>
        /// Slns the param check if used.
        /// </summary>
        public const string SlnParamCheckIfUsed = "[sln].[p_Param_CheckIfUsed]";

        /// <summary>
        /// Slns the param is inheritable.
        /// </summary>
        public const string SlnParamIsInheritable = "[sln].[p_Param_IsInheritable]";

        /// <summary>
        /// param Name
        /// </summary>
        public const string paramName = "@Name";

        /// <summary>
        /// paramDescription
        /// </summary>
        public const string paramDescription = "@Description";

        /// <summary>
        /// paramDataType
        /// </summary>
        public const string paramDataType = "@DataType";

        /// <summary>
        /// paramTypeId
        /// </summary>
        public const string paramTypeId = "@TypeId";

        /// <summary>
        /// paramValue
        /// </summary>
        public const string paramValue = "@Value";

        /// <summary>
        /// paramModelId
        /// </summary>
        public const string paramModelId = "@ModelId";

        /// <summary>
        /// paramProjectId
        /// </summary>
        public const string paramProjectId = "@ProjectId";

        /// <summary>
        /// paramSolutionId
        /// </summary>
        public const string paramSolutionId = "@SolutionId";

        /// <summary>
        /// paramInherited
        /// </summary>
        public const string paramInherited = "@Inherited";

        /// <summary>
        /// paramParamId
        /// </summary>
        public const string paramParamId = "@ParamId";

        /// <summary>
        /// paramId
        /// </summary>
        public const string paramId = "@ID";

        /// <summary>
        /// paramParamName
        /// </summary>
        public const string paramParamName = "@ParamName";

        /// <summary>
        /// paramParamLevel
        /// </summary>
        public const string paramParamLevel = "@ParamLevel";

        /// <summary>
        /// paramParamValue
        /// </summary>
        public const string paramParamValue = "@ParamValue";

        /// <summary>
        /// paramParentID
        /// </summary>
        public const string paramParentID = "@ParentID";

        /// <summary>
        /// paramUsedParamID
        /// </summary>
        public const string paramUsedParamID = "@ParamID";

        /// <summary>
        /// paramUsed
        /// </summary>
        public const string paramUsed = "@Used";

        /// <summary>
        /// paramInheritable
        /// </summary>
        public const string paramInheritable = "@Inheritable";

        /// <summary>
        /// Constant for level
        /// </summary>
        public const string paramLevel = "@Level";

        /// <summary>
        /// Constsnt for ID
        /// </summary>
        public const string ID = "ID";

        /// <summary>
        /// Constsnt for Name
        /// </summary>
        public const string Name = "Name";

        /// <summary>
        /// Constsnt for Description
        /// </summary>
        public const string Description = "Description";

        /// <summary>
        /// Constsnt for DataType
        /// </summary>
        public const string DataType = "DataType";

        /// <summary>
        /// Constsnt for TypeID
        /// </summary>
        public const string TypeID = "TypeID";

        /// <summary>
        /// Constsnt for ParamType
        /// </summary>
        public const string ParamType = "ParamType";

        /// <summary>
        /// Constsnt for ModelID
        /// </summary>
        public const string ModelID = "ModelID";

        /// <summary>
        /// Constsnt for ModelValue
        /// </summary>
        public const string ModelValue = "ModelValue";

        /// <summary>
        /// Constsnt for ProjectID
        /// </summary>
        public const string ProjectID = "ProjectID";

        /// <summary>
        /// Constsnt for SolutionID
        /// </summary>
        public const string SolutionID = "SolutionID";

        /// <summary>
        /// Constsnt for Inherited
        /// </summary>
        public const string Inherited = "Inherited";

        /// <summary>
        /// Constant for model ID
        /// </summary>
        private const string paramModelID = "@ModelID";

        /// <summary>
        /// Constant for param ID
        /// </summary>
        private const string paramParamID = "@ParamID";

        /// <summary>
        /// Constant for Model action ID
        /// </summary>
        private const string paramModelActionID = "@ModelActionID";

        #endregion

        #region Private Variables

        /// <summary>
        /// Kept so GetSelectedParameter can construct DALModels and DALProjects against the same
        /// database as this instance.
        /// </summary>
        private string connString;
        /// <summary>
        /// The DataAccessHelper instance.
        /// </summary>
        private DataAccessHelper dataAccessHelper;

        #endregion

        #region Constructor and public Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="DALParam"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public DALParam(string connectionString)
        {
            // The helper is created once here and reused by every method, so all commands issued
            // by one DALParam go through the same DataAccessHelper in the order the methods are
            // called.
            connString = connectionString;
            dataAccessHelper = new DataAccessHelper(connectionString);
        }

        /// <summary>
        /// Adds the parameter.
        /// </summary>
        /// <param name="slnParam">The SLN param.</param>
        /// <returns></returns>
        public int AddParameter(SlnParam slnParam)
        {

            // Ten slots, one per procedure argument; index 9 is the output that carries the new
            // row's ID back after execution.
            SqlParameter[] param = new SqlParameter[10];

            // Only a non-null slnParam builds parameters and runs the procedure.
            if (slnParam != null)
            {
                //Creating Parameter Object and Setting Input values
                param[0] = new SqlParameter(paramName, SqlDbType.VarChar, 50);
                param[0].Direction = ParameterDirection.Input;
                // Name and DataType are trimmed before sending; Description and ModelValue are
                // sent exactly as held on the entity.
                param[0].Value = slnParam.Name.Trim();

                param[1] = new SqlParameter(paramDescription, SqlDbType.VarChar, 100);
                param[1].Direction = ParameterDirection.Input;
                param[1].Value = slnParam.Description;

                param[2] = new SqlParameter(paramDataType, SqlDbType.VarChar, 10);
                param[2].Direction = ParameterDirection.Input;
                param[2].Value = slnParam.DataType.Trim();

                param[3] = new SqlParameter(paramTypeId, SqlDbType.SmallInt);
                param[3].Direction = ParameterDirection.Input;
                param[3].Value = slnParam.TypeId;

                param[4] = new SqlParameter(paramValue, SqlDbType.VarChar, 100);
                param[4].Direction = ParameterDirection.Input;
                // The entity's ModelValue is what the procedure receives as @Value.
                param[4].Value = slnParam.ModelValue;

                param[5] = new SqlParameter(paramModelId, SqlDbType.Int);
                param[5].Direction = ParameterDirection.Input;
                // Model, project and solution IDs are all sent together; the entity's nullable
                // values decide which owner the procedure sees.
                param[5].Value = slnParam.ModelId;

                param[6] = new SqlParameter(paramProjectId, SqlDbType.Int);
                param[6].Direction = ParameterDirection.Input;
                param[6].Value = slnParam.ProjectId;

                param[7] = new SqlParameter(paramSolutionId, SqlDbType.Int);
                param[7].Direction = ParameterDirection.Input;
                param[7].Value = slnParam.SolutionId;

                param[8] = new SqlParameter(paramInherited, SqlDbType.Bit);
                param[8].Direction = ParameterDirection.Input;
                param[8].Value = slnParam.Inherited;

                param[9] = new SqlParameter(paramParamId, SqlDbType.Int);
                // No value is set here: the procedure fills @ParamId, and it is only meaningful
                // once ExecuteNonQuery has returned.
                param[9].Direction = ParameterDirection.Output;

                //Adding Parameters to DataAccessHelper
                dataAccessHelper.AddParameters(param);

                //Executing Add stored procedure
                dataAccessHelper.ExecuteNonQuery(SlnParamAdd, CommandType.StoredProcedure);
            }

            // Convert.ToInt32 turns the output value into the new parameter's ID, which is the
            // method's result.
            return Convert.ToInt32(param[9].Value);
        }

        /// <summary>
        /// Gets the selected parameter.
        /// </summary>
        /// <param name="paramId">The param id.</param>
        /// <returns></returns>
        public SlnParam GetSelectedParameter(int paramId)
        {
            // The ID goes in under @ParamId, the same name AddParameter uses as its output.
            SqlParameter param = new SqlParameter(paramParamId, SqlDbType.Int);
            param.Direction = ParameterDirection.Input;
            param.Value = paramId;

            // A single parameter goes through AddParameter rather than the array overload used
            // elsewhere.
            dataAccessHelper.AddParameter(param);

            DataSet ds = dataAccessHelper.ExecuteDataSet(SlnParamGet, CommandType.StoredProcedure);
            // Stays null unless a table with at least one row comes back.
            SlnParam slnParam = null;
            // Each guard falls through to the final return, so a missing DataSet, no tables or
            // zero rows all give null rather than an empty object.
            if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
                {
                    // Only the first row is used; any further rows returned by the procedure are
                    // ignored.
                    DataRow dr = dt.Rows[0];
                    if (dr != null)
                    {
                        slnParam = new SlnParam();
                        // DataType, ModelValue and Name are read with ToString and Trim without a
                        // DBNull check, while Description and the nullable ID and flag columns map
                        // DBNull to null.
                        slnParam.DataType = dr[DALParam.DataType].ToString().Trim();
                        slnParam.Description = dr[Description] != DBNull.Value ? dr[Description].ToString().Trim() : null;
                        // ID is passed through its text and Convert.ToInt32, so the column only
                        // has to render as an integer string.
                        slnParam.ID = Convert.ToInt32(dr[ID].ToString().Trim());
                        // The boxed column is unboxed to bool?, so Inherited must come back as a
                        // bit column when it is not NULL.
                        slnParam.Inherited = dr[DALParam.Inherited] != DBNull.Value ? (bool?)dr[DALParam.Inherited] : null;
                        slnParam.ModelId = dr[DALParam.ModelID] != DBNull.Value ? (int?)dr[DALParam.ModelID] : null;
                        slnParam.ModelValue = dr[DALParam.ModelValue].ToString().Trim();
                        slnParam.Name = dr[DALParam.Name].ToString().Trim();
                        slnParam.ProjectId = dr[DALParam.ProjectID] != DBNull.Value ? (int?)dr[DALParam.ProjectID] : null;
                        slnParam.SolutionId = dr[DALParam.SolutionID] != DBNull.Value ? (int?)dr[DALParam.SolutionID] : null;
                        // The direct cast to short requires TypeID to come back as a non-null
                        // smallint; any other column type throws InvalidCastException.
                        slnParam.TypeId = (short)dr[DALParam.TypeID];
                        // A linked model takes precedence: the project is loaded only when ModelId
                        // is null, and no solution is loaded here. Example: ModelId 4 with
                        // ProjectId 9 loads model 4 and leaves Project unset.
                        if (slnParam.ModelId != null)
                        {
                            // A fresh DALModels built from the stored connection string runs the
                            // nested lookup on its own helper, not on this instance's command.
                            DALModels dalModel = new DALModels(connString);
                            slnParam.Model = dalModel.GetSelectedModel((int)slnParam.ModelId);
                        }
                        else if (slnParam.ProjectId !=null)
                        {
                            // Same pattern for the project, through a new DALProjects on the same
                            // connection string.
                            DALProjects dalProject = new DALProjects(connString);
                            slnParam.Project = dalProject.GetSelectedProject((int)slnParam.ProjectId);
                        }
                        // The parameter type object is assembled from the TypeId just read and the
                        // ParamType column of the same row, with no separate lookup.
                        MetaParamType paramType = new MetaParamType();
                        paramType.ParamTypeId = slnParam.TypeId;
                        paramType.ParamType = dr[ParamType].ToString().Trim();
                        slnParam.ParameterType = paramType;
                    }
                }
            }
            return slnParam;
        }

        /// <summary>
        /// Updates the parameter.
        /// </summary>
        /// <param name="slnParam">The SLN param.</param>
        public void UpdateParameter(SlnParam slnParam)
        {
            // Seven inputs and no output; the model, project and solution IDs are not part of this
            // call.
            SqlParameter[] param = new SqlParameter[7];

            //Creating Parameter Object and Setting Input values
            param[0] = new SqlParameter(paramParamId, SqlDbType.Int);
            param[0].Direction = ParameterDirection.Input;
            // ID selects the existing row; unlike AddParameter, Name and DataType are sent without
            // trimming.
            param[0].Value = slnParam.ID;

            param[1] = new SqlParameter(paramName, SqlDbType.VarChar, 50);
            param[1].Direction = ParameterDirection.Input;
            param[1].Value = slnParam.Name;

            param[2] = new SqlParameter(paramDescription, SqlDbType.VarChar, 100);
            param[2].Direction = ParameterDirection.Input;
            param[2].Value = slnParam.Description;

            param[3] = new SqlParameter(paramDataType, SqlDbType.VarChar, 10);
            param[3].Direction = ParameterDirection.Input;
            param[3].Value = slnParam.DataType;

            param[4] = new SqlParameter(paramTypeId, SqlDbType.SmallInt);
            param[4].Direction = ParameterDirection.Input;
            param[4].Value = slnParam.TypeId;

            param[5] = new SqlParameter(paramValue, SqlDbType.VarChar, 100);
            param[5].Direction = ParameterDirection.Input;
            param[5].Value = slnParam.ModelValue;

            param[6] = new SqlParameter(paramInherited, SqlDbType.Bit);
            param[6].Direction = ParameterDirection.Input;
            param[6].Value = slnParam.Inherited;

            dataAccessHelper.AddParameters(param);

            // Runs through the shared helper, the same way AddParameter does, without a
            // ConnectionState argument.
            dataAccessHelper.ExecuteNonQuery(SlnParamUpdate, CommandType.StoredProcedure);
        }

        /// <summary>
        /// Deletes the parameter.
        /// </summary>
        /// <param name="slnParam">The SLN param.</param>
        public void DeleteParameter(SlnParam slnParam)
        {
            // Only the ID and a level are sent.
            SqlParameter[] param = new SqlParameter[2];

            //Creating Parameter Object and Setting Input values
            param[0] = new SqlParameter(paramParamId, SqlDbType.Int);
            param[0].Direction = ParameterDirection.Input;
            param[0].Value = slnParam.ID;

            param[1] = new SqlParameter(paramLevel, SqlDbType.VarChar, 10);
            param[1].Direction = ParameterDirection.Input;
            // The level is always the text Global, whatever model, project or solution the entity
            // belongs to.
            param[1].Value = "Global";

            dataAccessHelper.AddParameters(param);

            dataAccessHelper.ExecuteNonQuery(SlnParamDelete, CommandType.StoredProcedure);
        }

        /// <summary>
        /// Gets the global parameters.
        /// </summary>
        /// <returns>List of global parameters.</returns>
        public List<TreeGridBaseData> GetGlobalParameters()
        {
            // No input parameters are added before this call.
            DataSet ds = dataAccessHelper.ExecuteDataSet(SlnParamGetGlobal, CommandType.StoredProcedure);

            if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                // The list is created before the row check but returned only when rows exist, so
                // an empty result set gives null, not an empty list.
                List<TreeGridBaseData> lstGlobalParameters = new List<TreeGridBaseData>();

                if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
                {
                    SlnParam globalParam;
                    foreach (DataRow dr in dt.Rows)
                    {
                        globalParam = new SlnParam();
                        // The direct cast requires ID to be a non-null int column.
                        globalParam.ID = (int)dr[ID];
                        globalParam.Name = dr[Name].ToString().Trim();
                        // Description is the only column here mapped from DBNull to null; the
                        // other strings go through ToString.
                        globalParam.Description = dr[DALParam.Description] != DBNull.Value ? dr[Description].ToString().Trim() : null;
                        globalParam.DataType = dr[DataType].ToString().Trim();
                        globalParam.ModelValue = dr[ModelValue].ToString().Trim();
                        // TypeId goes through the column's text and Convert.ToInt16, so a value
                        // outside -32768..32767 throws OverflowException.
                        globalParam.TypeId = Convert.ToInt16(dr[TypeID].ToString());
                        // GroupID comes from the same TypeID column, widened to int. Example: a
                        // TypeID of 3 gives TypeId 3 and GroupID 3.
                        globalParam.GroupID = dr[TypeID] != DBNull.Value ? Convert.ToInt32(dr[TypeID]) : 0;
                        lstGlobalParameters.Add(globalParam);
                    }
                    return lstGlobalParameters;

                }
            }
            return null;
        }

        /// <summary>
        /// Updates the global parameters.
        /// </summary>
        /// <param name="lstGlobalParameters">The LST global parameters.</param>
        public void UpdateGlobalParameters(List<TreeGridBaseData> lstGlobalParameters)
        {
            // A null or empty list does nothing.
            if (lstGlobalParameters != null && lstGlobalParameters.Count > 0)
            {
                // The foreach casts each element to SlnParam; an element of another
                // TreeGridBaseData type throws InvalidCastException.
                foreach (SlnParam globalParam in lstGlobalParameters)
                {
                    // Null entries are skipped.
                    if (globalParam != null)
                    {
                        //if new row is being added & new row is completed..
                        if (globalParam.ID == 0)
                        {
                            // An ID of 0 marks a row not yet in the database; if it is also
                            // flagged deleted it is dropped without any call, since there is no
                            // row to remove.
                            if (!globalParam.IsDeleted)
                            {
                                // The ID returned by AddParameter is discarded, so the entity
                                // keeps ID 0 after the insert.
                                AddParameter(globalParam);
                            }
                        }
                        else if (globalParam.IsDeleted)
                        {
                            // Existing rows flagged deleted go to DeleteParameter, which always
                            // sends the level Global.
                            DeleteParameter(globalParam);
                        }
                        else
                        {
                            // Every other existing row is sent in full to UpdateParameter, changed
                            // or not.
                            UpdateParameter(globalParam);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Gets the derived parameter value.
        /// </summary>
        /// <param name="slnParam">The SLN param.</param>
        /// <returns></returns>
        public string GetDerivedParameterValue(SlnParam slnParam)
        {
            // Four arguments: the owner ID, the parameter name, the owner level and an output
            // carrying the derived value.
            SqlParameter[] param = new SqlParameter[4];

            //Creating Parameter Object and Setting Input values
            param[0] = new SqlParameter(paramId, SqlDbType.Int);
            param[0].IsNullable = true;
            param[0].Direction = ParameterDirection.Input;
            // The owner ID is the first non-null of ModelId, ProjectId and SolutionId; if all
            // three are null the value is left unset.
            if (slnParam.ModelId != null)
            {
                param[0].Value = slnParam.ModelId;
            }
            else if (slnParam.ProjectId != null)
            {
                param[0].Value = slnParam.ProjectId;
            }
            else if (slnParam.SolutionId != null)
            {
                param[0].Value = slnParam.SolutionId;
            }

            param[1] = new SqlParameter(paramParamName, SqlDbType.VarChar, 50);
            param[1].IsNullable = false;
            param[1].Direction = ParameterDirection.Input;
            param[1].Value = slnParam.Name;

            param[2] = new SqlParameter(paramParamLevel, SqlDbType.VarChar, 10);
            param[2].IsNullable = false;
            param[2].Direction = ParameterDirection.Input;
            // The level check also requires a positive ID, so it can choose a different level than
            // the ID above. Example: ModelId 0 with ProjectId 7 sends @ID 0 and level Project.
            if (slnParam.ModelId != null && slnParam.ModelId > 0)
            {
                param[2].Value = "Model";
            }
            else if (slnParam.ProjectId != null && slnParam.ProjectId > 0)
            {
                param[2].Value = "Project";
            }
            else if (slnParam.SolutionId != null && slnParam.SolutionId > 0)
            {
                param[2].Value = "Solution";
            }

            param[3] = new SqlParameter(paramParamValue, SqlDbType.VarChar, 100);
            param[3].IsNullable = false;
            param[3].Direction = ParameterDirection.Output;
            // The entity's ModelValue is placed in the output parameter before the call; after
            // execution Value holds what the procedure wrote back.
            param[3].Value = slnParam.ModelValue;

            dataAccessHelper.AddParameters(param);

            // ExecuteDataSet only runs the procedure here; the returned DataSet is discarded and
            // the answer comes from the output parameter.
            dataAccessHelper.ExecuteDataSet(SlnParamGetDerivedValue, CommandType.StoredProcedure);
            // Returns the output's text, or null when Value is null.
            if (param[3].Value != null)
            {
                return param[3].Value.ToString();
            }
            return null;
        }
        /// <summary>
        /// Gets the derived parameter value.
        /// </summary>
        /// <param name="slnParam">The SLN param.</param>
        /// <param name="parentID">The parent ID.</param>
        /// <returns></returns>
        public string GetDerivedParameterValue(SlnParam slnParam, int parentID)
        {
            // Same arguments as the overload above plus @ParentID.
            SqlParameter[] param = new SqlParameter[5];

            //Creating Parameter Object and Setting Input values
            param[0] = new SqlParameter(paramId, SqlDbType.Int);
            param[0].IsNullable = true;
            param[0].Direction = ParameterDirection.Input;
            // Here the ID needs a positive value while the level only needs a non-null one, the
            // reverse of the overload above. Example: ModelId 0 with ProjectId 7 sends @ID 7 and
            // level Model.
            if (slnParam.ModelId != null && slnParam.ModelId > 0)
            {
                param[0].Value = slnParam.ModelId;
            }
            else if (slnParam.ProjectId != null && slnParam.ProjectId > 0)
            {
                param[0].Value = slnParam.ProjectId;
            }
            else if (slnParam.SolutionId != null && slnParam.SolutionId > 0)
            {
                param[0].Value = slnParam.SolutionId;
            }

            param[1] = new SqlParameter(paramParamName, SqlDbType.VarChar, 50);
            param[1].IsNullable = false;
            param[1].Direction = ParameterDirection.Input;
            param[1].Value = slnParam.Name;

            param[2] = new SqlParameter(paramParamLevel, SqlDbType.VarChar, 10);
            param[2].IsNullable = false;
            param[2].Direction = ParameterDirection.Input;
            if (slnParam.ModelId != null)
            {
                param[2].Value = "Model";
            }
            else if (slnParam.ProjectId != null)
            {
                param[2].Value = "Project";
            }
            else if (slnParam.SolutionId != null)
            {
                param[2].Value = "Solution";
            }

            param[3] = new SqlParameter(paramParamValue, SqlDbType.VarChar, 100);
            param[3].IsNullable = false;
            param[3].Direction = ParameterDirection.Output;
            param[3].Value = slnParam.ModelValue;

            param[4] = new SqlParameter(paramParentID, SqlDbType.Int);
            param[4].IsNullable = true;
            param[4].Direction = ParameterDirection.Input;
            // parentID is always sent, including 0.
            param[4].Value = parentID;

            dataAccessHelper.AddParameters(param);


            // As in the other overload, the DataSet is discarded and the result is read from the
            // output parameter.
            dataAccessHelper.ExecuteDataSet(SlnParamGetDerivedValue, CommandType.StoredProcedure);
            if (param[3].Value != null)
            {
                return param[3].Value.ToString();
            }
            return null;
        }

        /// <summary>
        /// Checks if parameter in use.
        /// </summary>
        /// <param name="paramId">The param id.</param>
        /// <returns></returns>
        public bool CheckIfParameterInUse(int paramId)
        {
            // One input ID and one bit output that the procedure sets to report use.
            SqlParameter[] param = new SqlParameter[2];

            //Creating Parameter Object and Setting Input values
            param[0] = new SqlParameter(paramUsedParamID, SqlDbType.Int);
            param[0].Direction = ParameterDirection.Input;
            param[0].Value = paramId;

            param[1] = new SqlParameter(paramUsed, SqlDbType.Bit);
            param[1].Direction = ParameterDirection.Output;

            dataAccessHelper.AddParameters(param);

            // The answer arrives in @Used once the procedure has run.
            dataAccessHelper.ExecuteDataSet(SlnParamCheckIfUsed, CommandType.StoredProcedure);
            // A null Value gives false; otherwise the output is unboxed to bool.
            if (param[1].Value != null)
            {
                return (bool)param[1].Value;
            }

            return false;
        }

        /// <summary>
        /// Checks if parameter is inheritable.
        /// </summary>
        /// <param name="level">The level.</param>
        /// <param name="parentID">The parent ID.</param>
        /// <param name="parameterName">Name of the parameter.</param>
        /// <returns></returns>
        public bool IsParamInheritable(string level, int parentID, string parameterName)
        {
            // The three inputs keep the default Input direction, since Direction is set only on
            // the output.
            SqlParameter[] param = new SqlParameter[4];

            //Creating Parameter Object and Setting Input values
            param[0] = new SqlParameter(paramParamLevel, SqlDbType.VarChar, 10);
            // The level text is passed as given; elsewhere in this class the texts sent are Model,
            // Project, Solution and Global.
            param[0].Value = level;

            param[1] = new SqlParameter(paramParentID, SqlDbType.Int);
            param[1].Value = parentID;

            param[2] = new SqlParameter(paramParamName, SqlDbType.VarChar, 50);
            param[2].Value = parameterName;

            param[3] = new SqlParameter(paramInheritable, SqlDbType.Bit);
            param[3].Direction = ParameterDirection.Output;

            dataAccessHelper.AddParameters(param);

            dataAccessHelper.ExecuteDataSet(SlnParamIsInheritable, CommandType.StoredProcedure);

            // Same rule as CheckIfParameterInUse: a null output gives false, otherwise it is
            // unboxed to bool.
            if (param[3].Value != null)
            {
                return (bool)param[3].Value;
            }

            return false;
        }

        /// <summary>
        /// Gets the model parameters.
        /// </summary>
        /// <param name="modelID">The model ID.</param>
        /// <returns></returns>
        public List<SlnParam> GetModelParameters(int modelID)
        {
            // Uses the private @ModelID name, and the call below names its procedure inline rather
            // than through a class constant.
            SqlParameter param = new SqlParameter(paramModelID, SqlDbType.Int);
            param.Direction = ParameterDirection.Input;
            param.Value = modelID;

            dataAccessHelper.AddParameter(param);

            DataSet ds = dataAccessHelper.ExecuteDataSet("sln.p_Model_GetParameters", CommandType.StoredProcedure);
            if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                // The list is returned only when rows exist; otherwise the method falls through to
                // null.
                List<SlnParam> lstParams = new List<SlnParam>();

                if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
                {
                    SlnParam slnParam;
                    foreach (DataRow dr in dt.Rows)
                    {
                        slnParam = new SlnParam();
                        // Only ID, name, data type, owner IDs, ModelValue and Inherited are
                        // filled; description and type are not read for model parameters.
                        slnParam.ID = (int)dr[ID];
                        slnParam.Name = dr[Name].ToString().Trim();
                        slnParam.DataType = dr[DALParam.DataType].ToString().Trim();
                        // Each owner column maps DBNull to null and otherwise unboxes to int?, so
                        // these columns must be int when present.
                        slnParam.ModelId = dr[ModelID] != DBNull.Value ? (int?)dr[ModelID] : null;
                        slnParam.ProjectId = dr[ProjectID] != DBNull.Value ? (int?)dr[ProjectID] : null;
                        slnParam.SolutionId = dr[SolutionID] != DBNull.Value ? (int?)dr[SolutionID] : null;
                        slnParam.ModelValue = dr[DALParam.ModelValue].ToString().Trim();
                        slnParam.Inherited = dr[DALParam.Inherited] != DBNull.Value ? (bool?)dr[DALParam.Inherited] : null;
                        lstParams.Add(slnParam);
                    }

                    return lstParams;

                }
            }
            // Null when the procedure returns no table or no rows.
            return null;
        }

        #endregion
    }

}
