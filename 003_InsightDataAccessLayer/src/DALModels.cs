/*
 * Reads and writes models, together with their parameters, settings, actions and groups. It does
 * this through stored procedures in the sln schema, plus one inline UPDATE statement. Each method
 * builds SqlParameter objects, gives them to the one DataAccessHelper the instance holds, and runs
 * a command. It then reads output parameter values or maps the rows of the returned DataSet into
 * business entities. The composite AddModel and UpdateModel overloads wrap a model write and its
 * parameter and setting writes in one transaction on that helper. The model is written first so
 * that its ID can be stamped on every child row. GetModelActionsList and GetModelGroupsList build
 * their lists on top of the DataSet readers in this class.
 */
using Insight.BusinessEntities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Insight.DataAccessLayer
{
    /// <summary>
    /// Every method of one instance works through the same helper object. The composite saves
    /// depend on this: they begin a transaction on the helper and then call the single-model
    /// overloads, which reach the database through that same helper until the save commits or rolls
    /// back.
    /// </summary>
    public class DALModels
    {
        #region Properties

        #region Constants

        #region Stored Procedures

        /// <summary>
        /// Stored procedure names in the sln schema. Methods pass them to the helper as command
        /// text together with CommandType.StoredProcedure. They are public, so the strings stay the
        /// same wherever the procedures are referenced.
        /// </summary>
        public const string SlnModelAdd = "[sln].[p_Model_Add]";
        public const string SlnModelCopy = "[sln].[p_Model_Copy]";
        public const string SlnModelDelete = "[sln].[p_Model_Delete]";
        public const string SlnModelGet = "[sln].[p_Model_Get]";
        public const string SlnModelGetActions = "[sln].[p_Model_GetActions]";
        public const string SlnModelGetGlobalAction = "[sln].[p_Model_GetGlobalAction]";
        public const string SlnModelGetProperties = "[sln].[p_Model_GetProperties]";
        public const string SlnModelSetProductionStatus = "[sln].[p_Model_SetProductionStatus]";
        public const string SlnModelUpdate = "[sln].[p_Model_Update]";
        public const string SlnModelGetAllParameters = "[sln].[p_Model_GetAllParameters]";
        public const string SlnModelGetGroups = "[sln].[p_Model_GetGroups]";
        public const string SlnParamAdd = "[sln].[p_Param_Add]";
        public const string SlnParamUpdate = "[sln].[p_Param_Update]";
        public const string SlnSettingsGet = "[sln].[p_Insight_GetSettings]";
        public const string SlnParamDelete = "[sln].[p_Param_Delete]";
        public const string SlnSettingsAdd = "[sln].[p_Insight_Setting_Add]";
        public const string SlnSettingsUpdate = "[sln].[p_Insight_Setting_Update]";
        public const string SlnParamGetAllLevels = "[sln].[p_Param_GetAllLevels]";
        public const string SlnActionIsPreviewed = "[sln].[p_Action_IsPreviewed]";
        #endregion

        #region Parameters

        /// <summary>
        /// These are the parameter names the model procedures declare. Two spellings exist for the
        /// same idea. paramModelID and paramProjectID feed the model procedures, while paramModelId
        /// and paramProjectId further down feed the parameter add procedure. Each procedure gets
        /// the spelling its caller uses here, so keep the pairing when you edit a call.
        /// </summary>
        private const string paramModelID = "@ModelID";
        private const string paramProjectID = "@ProjectID";
        private const string paramModelName = "@ModelName";
        private const string paramModelDescription = "@ModelDescription";
        private const string paramModelProperties = "@ModelProperties";
        private const string paramUser = "@User";
        private const string paramDeletePermanently = "@DeletePermanently";
        private const string paramModelPropertyID = "@ModelPropertyID";
        private const string paramActionsCount = "@ActionsCount";
        private const string paramGroupsCount = "@GroupsCount";
        /// <summary>
        /// Public parameter names used when rows are added to, updated in or deleted from the
        /// parameter procedures. paramLevel carries a level name as text, for example "Model".
        /// </summary>
        public const string paramName = "@Name";
        public const string paramDescription = "@Description";
        public const string paramDataType = "@DataType";
        public const string paramTypeId = "@TypeId";
        public const string paramValue = "@Value";
        public const string paramModelId = "@ModelId";
        public const string paramProjectId = "@ProjectId";
        public const string paramSolutionId = "@SolutionId";
        public const string paramInherited = "@Inherited";
        public const string paramParamId = "@ParamId";
        public const string paramLevel = "@Level";
        public const string paramID = "@ID";
        public const string paramParamName = "@ParamName";
        public const string paramModelActionID = "@ModelActionID";
        public const string paramIsPreviewed = "@IsPreviewed";
        #endregion

        #region Fields

        /// <summary>
        /// Column names read from result rows. ModelID, ProjectID and SolutionID also serve as
        /// parameter names, without the @ prefix, in GetModelParameters, GetSettingsGroup,
        /// GetSettings and the settings writes. Renaming one of them changes both uses at once.
        /// </summary>
        private const string ModelID = "ModelID";
        private const string ModelName = "ModelName";
        private const string ModelDescription = "ModelDescription";
        private const string CreatedDate = "CreatedDate";
        private const string CreatedByUser = "CreatedByUser";
        private const string ModifiedDate = "ModifiedDate";
        private const string ModifiedByUser = "ModifiedByUser";
        private const string ProdDemotionDate = "ProdDemotionDate";
        private const string ProdPromotionDate = "ProdPromotionDate";
        private const string ActionID = "ActionID";
        private const string ModelActionID = "ModelActionID";
        private const string ModelActionName = "ModelActionName";
        private const string ModelActionDescription = "ModelActionDescription";
        private const string ModelActionOrder = "ModelActionOrder";
        private const string ID = "ID";
        private const string Name = "Name";
        private const string Description = "Description";
        private const string DataType = "DataType";
        private const string TypeID = "TypeID";
        private const string ModelValue = "ModelValue";
        private const string ProjectID = "ProjectID";
        private const string SolutionID = "SolutionID";
        private const string Inherited = "Inherited";
        /// <summary>
        /// GlobalParamValue and GlobalValue hold the same column text, and so do ProjectParamValue
        /// and ProjectValue. The parameter reader uses the first of each pair and the settings
        /// reader uses the second. They can only be changed apart if the two procedures' result
        /// columns diverge.
        /// </summary>
        private const string GlobalParamValue = "GlobalValue";
        private const string ProjectInherited = "ProjectInherited";
        private const string ProjectParamValue = "ProjectValue";
        private const string SolutionInherited = "SolutionInherited";
        private const string SolutionParamValue = "SolutionValue";
        private const string MetaSettingID = "MetaSettingID";
        private const string GroupID = "GroupID";
        private const string ValueList = "ValueList";
        private const string DefaultValue = "DefaultValue";
        private const string TwoPartValueGet = "TwoPartValue";
        private const string ModelInherited = "ModelInherited";
        private const string ModelTwoPart = "ModelTwoPart";
        private const string ProjectValue = "ProjectValue";
        private const string ProjInherited = "ProjInherited";
        private const string ProjectTwoPart = "ProjectTwoPart";
        private const string SolutionValue = "SolutionValue";
        private const string SolInherited = "SolInherited";
        private const string SolutionTwoPart = "SolutionTwoPart";
        private const string GlobalValue = "GlobalValue";
        private const string GlobalTwoPart = "GlobalTwoPart";
        /// <summary>
        /// These sit among the column names but start with @. They are the parameter names for the
        /// settings add and update procedures, and the composite saves use them for that.
        /// </summary>
        private const string SettingID = "@SettingID";
        private const string Value = "@Value";
        private const string TwoPartValue = "@TwoPartValue";
        private const string IsInherited = "@IsInherited";
        private const string Level = "@Level";
        #endregion

        #endregion

        #region Private Variables

        /// <summary>
        /// Kept only so the composite save overloads can hand the same connection string to a
        /// DALParam they construct.
        /// </summary>
        private string connectionString;
        /// <summary>
        /// The single helper behind every call in this class. Both its command and any transaction
        /// begun on it are shared by all methods of this instance.
        /// </summary>
        private DataAccessHelper dataAccessHelper;

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        ///  Constructor with connection string parameter
        /// </summary>
        /// <param name="_connectionString"></param>
        public DALModels(string _connectionString)
        {
            // The raw string is stored, and the helper is built from the same value, so the two
            // always point at the same database.
            connectionString = _connectionString;
            dataAccessHelper = new DataAccessHelper(_connectionString);
        }

        #endregion

        #region Methods

        #region GetSelectedModel

        /// <summary>
        /// This method is used to get the selected model
        /// </summary>
        /// <param name="iModelID"></param>
        /// <returns></returns>
        public SlnModel GetSelectedModel(int iModelID)
        {
            // Sends one non-nullable @ModelID and runs the get procedure. The method then maps at
            // most one model from the result.
            SqlParameter objParameter = new SqlParameter(paramModelID, SqlDbType.Int);
            objParameter.IsNullable = false;
            objParameter.Direction = ParameterDirection.Input;
            objParameter.Value = iModelID;
            dataAccessHelper.AddParameter(objParameter);
            DataSet ds = dataAccessHelper.ExecuteDataSet(SlnModelGet, CommandType.StoredProcedure);
            // Each guard must pass in turn. A null DataSet, a DataSet with no tables or a first
            // table with no rows all fall through to the null return below.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                // Only the first row of the first table is mapped. Any further rows are ignored.
                DataRow dr = ds.Tables[0].Rows[0];
                // The direct unboxing casts require ModelID, ProjectID and CreatedDate to be
                // non-null. Only ModifiedDate and the two production dates are checked against
                // DBNull and mapped to a null DateTime?. String columns go through ToString, so
                // DBNull becomes an empty string.
                return new SlnModel()
                {
                    ModelID = (int)dr[ModelID],
                    ProjectID = (int)dr[ProjectID],
                    ModelName = dr[ModelName].ToString(),
                    ModelDescription = dr[ModelDescription].ToString(),
                    CreatedDate = (DateTime)dr[CreatedDate],
                    CreatedByUser = dr[CreatedByUser].ToString(),
                    ModifiedDate = dr[ModifiedDate] != DBNull.Value ? (DateTime?)dr[ModifiedDate] : null,
                    ModifiedByUser = dr[ModifiedByUser].ToString(),
                    ProdDemotionDate = dr[ProdDemotionDate] != DBNull.Value ? (DateTime?)dr[ProdDemotionDate] : null,
                    ProdPromotionDate = dr[ProdPromotionDate] != DBNull.Value ? (DateTime?)dr[ProdPromotionDate] : null
                };

            }

            // Null means the procedure returned no result table or no row.
            return null;
        }

        #endregion

        #region AddModel
        /// <summary>
        /// This method is used to add a model
        /// </summary>
        /// <param name="iProjectID"></param>
        /// <param name="strModelName"></param>
        /// <param name="strModelDescription"></param>
        /// <param name="strModelProperties"></param>
        /// <param name="strUser"></param>
        /// <param name="iModelID"></param>
        /// <returns></returns>
        public int AddModel(int iProjectID, string strModelName, string strModelDescription, string strModelProperties, string strUser,  int? iModelID)
        {
            // Six parameters are built in the order the add procedure receives them. @ModelID, the
            // last one, is InputOutput: it sends iModelID, which may be null, and after execution
            // it holds the value the procedure wrote back.
            SqlParameter[] arrParams = new SqlParameter[6];
            arrParams[0] = new SqlParameter(paramProjectID, SqlDbType.Int);
            arrParams[0].Direction = ParameterDirection.Input;
            arrParams[0].Value = iProjectID;

            // With size 100 set, SqlClient sends at most 100 characters of the name. The
            // description and properties parameters below have no size, so their length is taken
            // from the value.
            arrParams[1] = new SqlParameter(paramModelName, SqlDbType.VarChar, 100);
            arrParams[1].Direction = ParameterDirection.Input;
            arrParams[1].Value = strModelName;

            arrParams[2] = new SqlParameter(paramModelDescription, SqlDbType.VarChar);
            arrParams[2].Direction = ParameterDirection.Input;
            arrParams[2].Value = strModelDescription;

            arrParams[3] = new SqlParameter(paramModelProperties, SqlDbType.VarChar);
            arrParams[3].Direction = ParameterDirection.Input;
            arrParams[3].Value = strModelProperties;

            arrParams[4] = new SqlParameter(paramUser, SqlDbType.VarChar, 100);
            arrParams[4].Direction = ParameterDirection.Input;
            arrParams[4].IsNullable = true;
            arrParams[4].Value = strUser;

            arrParams[5] = new SqlParameter(paramModelID, SqlDbType.Int);
            arrParams[5].Direction = ParameterDirection.InputOutput;
            arrParams[5].IsNullable = true;
            arrParams[5].Value = iModelID;

            // The helper takes the array, and the non-query runs with the helper's default
            // overload, outside any transaction this class starts.
            dataAccessHelper.AddParameters(arrParams);
            dataAccessHelper.ExecuteNonQuery(SlnModelAdd, CommandType.StoredProcedure);
            // The output is read only after the procedure has run. The unboxing cast throws
            // InvalidCastException if the procedure leaves @ModelID as DBNull.
            return (int)arrParams[5].Value;
        }

        /// <summary>
        /// This method is used to add a model
        /// </summary>
        /// <param name="SlnModel"></param>
        /// <returns></returns>
        public int AddModel(SlnModel slnModel)
        {
            // The entity form of add. The composite AddModel calls it inside its transaction to
            // create the model row and obtain its new ID.
            SqlParameter[] arrParams = new SqlParameter[6];
            arrParams[0] = new SqlParameter(paramProjectID, SqlDbType.Int);
            arrParams[0].Direction = ParameterDirection.Input;
            arrParams[0].Value = slnModel.ProjectID;

            arrParams[1] = new SqlParameter(paramModelName, SqlDbType.VarChar, 100);
            arrParams[1].Direction = ParameterDirection.Input;
            arrParams[1].Value = slnModel.ModelName;

            arrParams[2] = new SqlParameter(paramModelDescription, SqlDbType.VarChar);
            arrParams[2].Direction = ParameterDirection.Input;
            // A null description is sent as an empty string, so the column receives "" rather than
            // NULL.
            arrParams[2].Value = (slnModel.ModelDescription == null) ? string.Empty : slnModel.ModelDescription;

            // No Value is assigned to the properties parameter, unlike the primitive overload,
            // which passes strModelProperties. The entity carries no properties value here.
            arrParams[3] = new SqlParameter(paramModelProperties, SqlDbType.VarChar);
            arrParams[3].Direction = ParameterDirection.Input;
            arrParams[3].IsNullable = true;

            arrParams[4] = new SqlParameter(paramUser, SqlDbType.VarChar, 100);
            arrParams[4].Direction = ParameterDirection.Input;
            arrParams[4].IsNullable = true;
            arrParams[4].Value =  slnModel.CreatedByUser;

            arrParams[5] = new SqlParameter(paramModelID, SqlDbType.Int);
            // Output rather than InputOutput, so the ModelID already on the entity is not sent.
            // The parameter only brings back the value the procedure assigns.
            arrParams[5].Direction = ParameterDirection.Output;
            arrParams[5].IsNullable = true;
            arrParams[5].Value = slnModel.ModelID;

            // Clears whatever parameters are still attached to the helper's command from earlier
            // calls before adding this set. Otherwise the procedure would receive duplicate or
            // stale parameters.
            dataAccessHelper.objCommand.Parameters.Clear();
            dataAccessHelper.AddParameters(arrParams);
            // Unlike the primitive overload, this run passes ConnectionState.KeepOpen and a fourth
            // argument of false. These are the same arguments the composite save's later writes
            // use, so they run under the transaction it opened.
            dataAccessHelper.ExecuteNonQuery(SlnModelAdd, CommandType.StoredProcedure, ConnectionState.KeepOpen, false);
            return (int)arrParams[5].Value;
        }

        /// <summary>
        /// This method is used to add a models, parameters and settings
        /// </summary>
        /// <param name="SlnModel"></param>
        /// <returns></returns>
        public int AddModel(SlnModel slnModel, List<TreeGridBaseData> lstParameter, List<TreeGridBaseData> slnSettingList)
        {
            // Order matters. First the transaction begins, then the model row is added, then each
            // live parameter, then each setting, and only then does the transaction commit. Any
            // exception along the way rolls everything back and the method returns -1 instead of
            // rethrowing. For example, if the third setting insert fails, the model and all its
            // parameters disappear and the caller receives -1.
            try
            {
                this.dataAccessHelper.BeginTransaction();
                // The new ID is written back onto the caller's SlnModel. Both child loops read it
                // from there, and the caller sees it even when the method later returns -1.
                slnModel.ModelID = this.AddModel(slnModel);

                //Code for add a new model parameter
                if (lstParameter != null)
                {
                    if (lstParameter.Count > 0)
                    {
                        DALParam dalParam = new DALParam(this.connectionString);

                        // The foreach casts each TreeGridBaseData element to SlnParam. An element
                        // of another type throws InvalidCastException, which triggers the rollback
                        // and the -1 return.
                        foreach (SlnParam Param in lstParameter)
                        {
                            // Items flagged as deleted are skipped. A model that is only being
                            // created has no stored parameter that could be removed.
                            if (!Param.IsDeleted)
                            {
                                // The command's parameters are cleared per item, so each insert
                                // carries only its own ten parameters and not the ones accumulated
                                // from the previous row.
                                this.dataAccessHelper.Command.Parameters.Clear();
                                // Stamps the freshly created model ID on the parameter object
                                // itself. The value sent below is read back from this object.
                                Param.ModelId = slnModel.ModelID;
                                SqlParameter[] arrParams = new SqlParameter[10];
                                arrParams[0] = new SqlParameter(paramName, SqlDbType.VarChar, 50);
                                arrParams[0].Direction = ParameterDirection.Input;
                                // Name and DataType are trimmed before sending, so a name of "
                                // Rate " is stored as "Rate". A null Name or DataType throws
                                // NullReferenceException and causes a rollback.
                                arrParams[0].Value = Param.Name.Trim();

                                arrParams[1] = new SqlParameter(paramDescription, SqlDbType.VarChar, 100);
                                arrParams[1].Direction = ParameterDirection.Input;
                                arrParams[1].Value = Param.Description;

                                arrParams[2] = new SqlParameter(paramDataType, SqlDbType.VarChar, 10);
                                arrParams[2].Direction = ParameterDirection.Input;
                                arrParams[2].Value = Param.DataType.Trim();

                                arrParams[3] = new SqlParameter(paramTypeId, SqlDbType.SmallInt);
                                arrParams[3].Direction = ParameterDirection.Input;
                                arrParams[3].Value = Param.TypeId;

                                arrParams[4] = new SqlParameter(paramValue, SqlDbType.VarChar, 100);
                                arrParams[4].Direction = ParameterDirection.Input;
                                arrParams[4].Value = Param.ModelValue;

                                // The model, project and solution IDs all come from the parameter
                                // object. Only ModelId is overwritten with the new model's ID, so
                                // ProjectId and SolutionId go through as the caller set them.
                                arrParams[5] = new SqlParameter(paramModelId, SqlDbType.Int);
                                arrParams[5].Direction = ParameterDirection.Input;
                                arrParams[5].Value = Param.ModelId;

                                arrParams[6] = new SqlParameter(paramProjectId, SqlDbType.Int);
                                arrParams[6].Direction = ParameterDirection.Input;
                                arrParams[6].Value = Param.ProjectId;

                                arrParams[7] = new SqlParameter(paramSolutionId, SqlDbType.Int);
                                arrParams[7].Direction = ParameterDirection.Input;
                                arrParams[7].Value = Param.SolutionId;

                                arrParams[8] = new SqlParameter(paramInherited, SqlDbType.Bit);
                                arrParams[8].Direction = ParameterDirection.Input;
                                arrParams[8].Value = Param.Inherited;

                                arrParams[9] = new SqlParameter(paramParamId, SqlDbType.Bit);
                                arrParams[9].Direction = ParameterDirection.Output;

                                this.dataAccessHelper.AddParameters(arrParams);
                                this.dataAccessHelper.ExecuteNonQuery(SlnParamAdd, CommandType.StoredProcedure, ConnectionState.KeepOpen);
                            }
                        }
                    }
                }

                //Code for add a new model setting
                if (slnSettingList != null)
                {
                    if (slnSettingList.Count > 0)
                    {
                        // Each element is cast to SlnSetting, and every element is inserted.
                        // Settings have no deleted flag check here, unlike parameters.
                        foreach (SlnSetting SlnSetting in slnSettingList)
                        {
                            // Clears the previous setting's parameters so each add call receives
                            // exactly the six built below.
                            this.dataAccessHelper.Command.Parameters.Clear();
                            SlnSetting.ModelId = slnModel.ModelID;
                            SqlParameter[] arrParams = new SqlParameter[6];
                            arrParams[0] = new SqlParameter(SettingID, SqlDbType.Int);
                            arrParams[0].Direction = ParameterDirection.Input;
                            arrParams[0].Value = SlnSetting.SettingId;

                            // The ModelID constant has no @ prefix. It is the same string used to
                            // read the ModelID column elsewhere in the class.
                            arrParams[1] = new SqlParameter(ModelID, SqlDbType.Int);
                            arrParams[1].Direction = ParameterDirection.Input;
                            arrParams[1].Value = SlnSetting.ModelId;

                            // The model-level value, its two-part companion and the inherited flag
                            // all come from the model-level properties of the setting, so the
                            // project and solution values on the object are not sent.
                            arrParams[2] = new SqlParameter(Value, SqlDbType.VarChar, 100);
                            arrParams[2].Direction = ParameterDirection.Input;
                            arrParams[2].Value = SlnSetting.ModelValue;
                            
                            arrParams[3] = new SqlParameter(TwoPartValue, SqlDbType.VarChar, 100);
                            arrParams[3].Direction = ParameterDirection.Input;
                            arrParams[3].Value = SlnSetting.ModelTwoPart;

                            arrParams[4] = new SqlParameter(IsInherited, SqlDbType.Bit);
                            arrParams[4].Direction = ParameterDirection.Input;
                            arrParams[4].Value = SlnSetting.ModelInherited;

                            // Add and update both pass ELevel.Model as the level for settings saved
                            // from a model. The two must stay in step.
                            arrParams[5] = new SqlParameter(Level, SqlDbType.Int);
                            arrParams[5].Direction = ParameterDirection.Input;
                            arrParams[5].Value = (int)ELevel.Model;

                            this.dataAccessHelper.AddParameters(arrParams);
                            this.dataAccessHelper.ExecuteNonQuery(SlnSettingsAdd, CommandType.StoredProcedure, ConnectionState.KeepOpen);
                        }
                    }
                }
                
                // The commit runs only after every parameter and setting write has succeeded. The
                // model ID is returned only on that path.
                this.dataAccessHelper.CommitTransaction();
                return slnModel.ModelID;
            }
            catch(Exception)
            {
                // The exception is not passed on. Callers must test the returned value for -1 to
                // learn that nothing was saved, whereas the composite UpdateModel rethrows.
                this.dataAccessHelper.RollbackTransaction();
                return -1;
            }
        }

        #endregion

        #region UpdateModel

        /// <summary>
        /// This method is used to update the model
        /// </summary>
        /// <param name="iProjectID"></param>
        /// <param name="iModelID"></param>
        /// <param name="strModelName"></param>
        /// <param name="strModelDescription"></param>
        /// <param name="strModelProperties"></param>
        /// <param name="strUser"></param>
        /// <returns></returns>
        public int UpdateModel(int iProjectID, int iModelID, string strModelName, string strModelDescription, string strModelProperties, string strUser)
        {
            // The update counterpart of the primitive add. Project and model IDs identify the row,
            // and the rest are new values. The method returns the count the helper's
            // ExecuteNonQuery reports, with no output parameters.
            SqlParameter[] arrParams = new SqlParameter[6];
            arrParams[0] = new SqlParameter(paramProjectID, SqlDbType.Int);
            arrParams[0].Direction = ParameterDirection.Input;
            arrParams[0].Value = iProjectID;

            arrParams[1] = new SqlParameter(paramModelID, SqlDbType.Int);
            arrParams[1].Direction = ParameterDirection.Input;
            arrParams[1].Value = iModelID;

            arrParams[2] = new SqlParameter(paramModelName, SqlDbType.VarChar, 100);
            arrParams[2].Direction = ParameterDirection.Input;
            arrParams[2].Value = strModelName;

            arrParams[3] = new SqlParameter(paramModelDescription, SqlDbType.VarChar);
            arrParams[3].Direction = ParameterDirection.Input;
            arrParams[3].Value = strModelDescription;

            arrParams[4] = new SqlParameter(paramModelProperties, SqlDbType.VarChar);
            arrParams[4].Direction = ParameterDirection.Input;
            arrParams[4].Value = strModelProperties;

            arrParams[5] = new SqlParameter(paramUser, SqlDbType.VarChar, 100);
            arrParams[5].Direction = ParameterDirection.Input;
            arrParams[5].IsNullable = true;
            arrParams[5].Value = strUser;

            dataAccessHelper.AddParameters(arrParams);
            return dataAccessHelper.ExecuteNonQuery(SlnModelUpdate, CommandType.StoredProcedure);

        }

        /// <summary>
        /// This method is used to update the model
        /// </summary>
        /// <param name="slnModel"></param>
        /// <returns></returns>
        public int UpdateModel(SlnModel slnModel)
        {
            // The entity form of update, called by the composite UpdateModel inside its
            // transaction. The user sent is ModifiedByUser, whereas the entity add sends
            // CreatedByUser.
            SqlParameter[] arrParams = new SqlParameter[6];
            arrParams[0] = new SqlParameter(paramProjectID, SqlDbType.Int);
            arrParams[0].Direction = ParameterDirection.Input;
            arrParams[0].Value = slnModel.ProjectID;

            arrParams[1] = new SqlParameter(paramModelID, SqlDbType.Int);
            arrParams[1].Direction = ParameterDirection.Input;
            arrParams[1].Value = slnModel.ModelID;

            arrParams[2] = new SqlParameter(paramModelName, SqlDbType.VarChar, 100);
            arrParams[2].Direction = ParameterDirection.Input;
            arrParams[2].Value = slnModel.ModelName;

            arrParams[3] = new SqlParameter(paramModelDescription, SqlDbType.VarChar);
            arrParams[3].Direction = ParameterDirection.Input;
            // As in the entity add, a null description is sent as an empty string.
            arrParams[3].Value = (slnModel.ModelDescription == null) ? string.Empty : slnModel.ModelDescription;

            // The properties parameter is created nullable but given no Value, matching the entity
            // add overload.
            arrParams[4] = new SqlParameter(paramModelProperties, SqlDbType.VarChar);
            arrParams[4].Direction = ParameterDirection.Input;
            arrParams[4].IsNullable = true;

            arrParams[5] = new SqlParameter(paramUser, SqlDbType.VarChar, 100);
            arrParams[5].Direction = ParameterDirection.Input;
            arrParams[5].IsNullable = true;
            arrParams[5].Value = slnModel.ModifiedByUser;

            dataAccessHelper.AddParameters(arrParams);
            // Runs with ConnectionState.KeepOpen, the same state the composite save's parameter
            // and setting writes use.
            return dataAccessHelper.ExecuteNonQuery(SlnModelUpdate, CommandType.StoredProcedure, ConnectionState.KeepOpen);
        }

        /// <summary>
        /// This method is used to save the model, parameters and settings
        /// </summary>
        /// <param name="slnModel, lstParameter, slnSettingList"></param>
        /// <returns></returns>
        public void UpdateModel(SlnModel slnModel, List<TreeGridBaseData> lstParameter, List<TreeGridBaseData> slnSettingList)
        {
            // Saves the model, then each parameter, then each setting, all in one transaction. The
            // model row is updated first, and the commit happens only after the last setting.
            try
            {
                this.dataAccessHelper.BeginTransaction();
                // The model row is updated before any child writes, so later calls run after it
                // inside the same transaction.
                int rowsAffected = this.UpdateModel(slnModel);

                //Code to save model parameters
                if (lstParameter != null)
                {
                    if (lstParameter.Count > 0)
                    {
                        DALParam dalParam = new DALParam(this.connectionString);

                        // Each element is cast to SlnParam, and the first matching branch decides
                        // the action. ID 0 and not deleted means an insert. IsDeleted true,
                        // whatever the ID, means a delete. Anything else, meaning a non-zero ID
                        // that is not deleted, means an update. For example, ID 12 with IsDeleted
                        // false is updated, while ID 12 with IsDeleted true is deleted.
                        foreach (SlnParam slnParam in lstParameter)
                        {
                            if (slnParam.ID == 0 && !slnParam.IsDeleted)
                            {
                                this.dataAccessHelper.Command.Parameters.Clear();
                                // A new parameter receives this model's ID before its parameters
                                // are built. The insert then sends the same ten parameters,
                                // trimmed in the same way, as the composite add.
                                slnParam.ModelId = slnModel.ModelID;
                                SqlParameter[] arrParams = new SqlParameter[10];
                                arrParams[0] = new SqlParameter(paramName, SqlDbType.VarChar, 50);
                                arrParams[0].Direction = ParameterDirection.Input;
                                arrParams[0].Value = slnParam.Name.Trim();

                                arrParams[1] = new SqlParameter(paramDescription, SqlDbType.VarChar, 100);
                                arrParams[1].Direction = ParameterDirection.Input;
                                arrParams[1].Value = slnParam.Description;

                                arrParams[2] = new SqlParameter(paramDataType, SqlDbType.VarChar, 10);
                                arrParams[2].Direction = ParameterDirection.Input;
                                arrParams[2].Value = slnParam.DataType.Trim();

                                arrParams[3] = new SqlParameter(paramTypeId, SqlDbType.SmallInt);
                                arrParams[3].Direction = ParameterDirection.Input;
                                arrParams[3].Value = slnParam.TypeId;

                                arrParams[4] = new SqlParameter(paramValue, SqlDbType.VarChar, 100);
                                arrParams[4].Direction = ParameterDirection.Input;
                                arrParams[4].Value = slnParam.ModelValue;

                                arrParams[5] = new SqlParameter(paramModelId, SqlDbType.Int);
                                arrParams[5].Direction = ParameterDirection.Input;
                                arrParams[5].Value = slnParam.ModelId;

                                arrParams[6] = new SqlParameter(paramProjectId, SqlDbType.Int);
                                arrParams[6].Direction = ParameterDirection.Input;
                                arrParams[6].Value = slnParam.ProjectId;

                                arrParams[7] = new SqlParameter(paramSolutionId, SqlDbType.Int);
                                arrParams[7].Direction = ParameterDirection.Input;
                                arrParams[7].Value = slnParam.SolutionId;

                                arrParams[8] = new SqlParameter(paramInherited, SqlDbType.Bit);
                                arrParams[8].Direction = ParameterDirection.Input;
                                arrParams[8].Value = slnParam.Inherited;

                                arrParams[9] = new SqlParameter(paramParamId, SqlDbType.Bit);
                                arrParams[9].Direction = ParameterDirection.Output;
                                
                                this.dataAccessHelper.AddParameters(arrParams);
                                this.dataAccessHelper.ExecuteNonQuery(SlnParamAdd, CommandType.StoredProcedure, ConnectionState.KeepOpen);
                            }
                            else if (slnParam.IsDeleted)
                            {
                                // A delete sends only the parameter ID and a level, so the
                                // procedure identifies the row by ID at model level.
                                SqlParameter[] arrParams = new SqlParameter[2];
                                arrParams[0] = new SqlParameter(paramParamId, SqlDbType.Int);
                                arrParams[0].Direction = ParameterDirection.Input;
                                arrParams[0].Value = slnParam.ID;

                                arrParams[1] = new SqlParameter(paramLevel, SqlDbType.VarChar, 10);
                                arrParams[1].Direction = ParameterDirection.Input;
                                // Parameter procedures take the level as the text "Model", while
                                // the settings procedures below take the integer
                                // (int)ELevel.Model.
                                arrParams[1].Value = "Model";

                                this.dataAccessHelper.AddParameters(arrParams);
                                this.dataAccessHelper.ExecuteNonQuery(SlnParamDelete, CommandType.StoredProcedure, ConnectionState.KeepOpen);
                            }
                            else
                            {
                                // An update sends seven parameters: the ID, the new field values
                                // and the inherited flag. Name and DataType are sent untrimmed
                                // here, unlike on insert, and no model, project or solution ID is
                                // included.
                                SqlParameter[] arrParams = new SqlParameter[7];
                                arrParams[0] = new SqlParameter(paramParamId, SqlDbType.Int);
                                arrParams[0].Direction = ParameterDirection.Input;
                                arrParams[0].Value = slnParam.ID;

                                arrParams[1] = new SqlParameter(paramName, SqlDbType.VarChar, 50);
                                arrParams[1].Direction = ParameterDirection.Input;
                                arrParams[1].Value = slnParam.Name;

                                arrParams[2] = new SqlParameter(paramDescription, SqlDbType.VarChar, 100);
                                arrParams[2].Direction = ParameterDirection.Input;
                                arrParams[2].Value = slnParam.Description;

                                arrParams[3] = new SqlParameter(paramDataType, SqlDbType.VarChar, 10);
                                arrParams[3].Direction = ParameterDirection.Input;
                                arrParams[3].Value = slnParam.DataType;

                                arrParams[4] = new SqlParameter(paramTypeId, SqlDbType.SmallInt);
                                arrParams[4].Direction = ParameterDirection.Input;
                                arrParams[4].Value = slnParam.TypeId;

                                arrParams[5] = new SqlParameter(paramValue, SqlDbType.VarChar, 100);
                                arrParams[5].Direction = ParameterDirection.Input;
                                arrParams[5].Value = slnParam.ModelValue;
                                
                                arrParams[6] = new SqlParameter(paramInherited, SqlDbType.Bit);
                                arrParams[6].Direction = ParameterDirection.Input;
                                arrParams[6].Value = slnParam.Inherited;

                                this.dataAccessHelper.AddParameters(arrParams);
                                this.dataAccessHelper.ExecuteNonQuery(SlnParamUpdate, CommandType.StoredProcedure, ConnectionState.KeepOpen);
                            }
                        }
                    }
                }
                
                //Code to save model settings
                if (slnSettingList != null)
                {
                    if (slnSettingList.Count > 0)
                    {
                        // Every setting goes to the update procedure. This loop has no insert
                        // path, so a setting is written with its model-level value, two-part value
                        // and inherited flag whether or not it existed before.
                        foreach (SlnSetting slnSetting in slnSettingList)
                        {
                            this.dataAccessHelper.Command.Parameters.Clear();
                            // Stamps the model ID onto the setting so the parameter below, and the
                            // caller's object, both carry this model's ID.
                            slnSetting.ModelId = slnModel.ModelID;
                            SqlParameter[] arrParams = new SqlParameter[6];
                            arrParams[0] = new SqlParameter(SettingID, SqlDbType.Int);
                            arrParams[0].Direction = ParameterDirection.Input;
                            arrParams[0].Value = slnSetting.SettingId;

                            arrParams[1] = new SqlParameter(ModelID, SqlDbType.Int);
                            arrParams[1].Direction = ParameterDirection.Input;
                            arrParams[1].Value = slnSetting.ModelId;

                            arrParams[2] = new SqlParameter(Value, SqlDbType.VarChar, 100);
                            arrParams[2].Direction = ParameterDirection.Input;
                            arrParams[2].Value = slnSetting.ModelValue;

                            arrParams[3] = new SqlParameter(TwoPartValue, SqlDbType.VarChar, 100);
                            arrParams[3].Direction = ParameterDirection.Input;
                            arrParams[3].Value = slnSetting.ModelTwoPart;

                            arrParams[4] = new SqlParameter(IsInherited, SqlDbType.Bit);
                            arrParams[4].Direction = ParameterDirection.Input;
                            arrParams[4].Value = slnSetting.ModelInherited;

                            // Must stay the same value as in AddModel, ELevel.Model, so updates address
                            // the same level the adds wrote.
                            arrParams[5] = new SqlParameter(Level, SqlDbType.Int);
                            arrParams[5].Direction = ParameterDirection.Input;
                            arrParams[5].Value = (int)ELevel.Model;

                            this.dataAccessHelper.AddParameters(arrParams);
                            this.dataAccessHelper.ExecuteNonQuery(SlnSettingsUpdate, CommandType.StoredProcedure, ConnectionState.KeepOpen);
                        }
                    }
                }

                // Reached only if the model update and every child write succeeded. Nothing
                // becomes permanent before this call.
                this.dataAccessHelper.CommitTransaction();
            }
            catch (Exception)
            {
                // Any failure rolls back every change made in this call and is passed on, so
                // callers know that the save failed.
                this.dataAccessHelper.RollbackTransaction();
                throw;
            }

        }
        #endregion

        #region DeleteModel

        /// <summary>
        /// This method is used to delete the model
        /// </summary>
        /// <param name="iModelID"></param>
        /// <param name="bDeletePermanently"></param>
        /// <param name="strUser"></param>
        /// <returns></returns>
        public int DeleteModel(int iModelID, bool? bDeletePermanently, string strUser)
        {
            // Sends the model ID, a nullable permanent-delete flag and the user. Null for the flag
            // or the user is passed through as given. The return value is the helper's non-query
            // result.
            SqlParameter[] arrParams = new SqlParameter[3];
            arrParams[0] = new SqlParameter(paramModelID, SqlDbType.Int);
            arrParams[0].Direction = ParameterDirection.Input;
            arrParams[0].IsNullable = false;
            arrParams[0].Value = iModelID;

            arrParams[1] = new SqlParameter(paramDeletePermanently, SqlDbType.Bit);
            arrParams[1].Direction = ParameterDirection.Input;
            arrParams[1].IsNullable = true;
            arrParams[1].Value = bDeletePermanently;

            arrParams[2] = new SqlParameter(paramUser, SqlDbType.VarChar, 100);
            arrParams[2].Direction = ParameterDirection.Input;
            arrParams[2].IsNullable = true;
            arrParams[2].Value = strUser;

            dataAccessHelper.AddParameters(arrParams);
            return dataAccessHelper.ExecuteNonQuery(SlnModelDelete, CommandType.StoredProcedure);
        }

        #endregion

        #region CopyModel

        /// <summary>
        /// This method is used to copy the model
        /// </summary>
        /// <param name="iProjectId"></param>
        /// <param name="iModelID"></param>
        /// <param name="strUser"></param>
        /// <returns></returns>
        public int? CopyModel(int? iProjectId, int? iModelID, string strUser)
        {
            // Three parameters, all nullable. @ModelID is InputOutput: it sends iModelID in and
            // returns whatever the procedure writes back, and that value is the method's result.
            SqlParameter[] arrParams = new SqlParameter[3];
            arrParams[0] = new SqlParameter(paramProjectID, SqlDbType.Int);
            arrParams[0].Direction = ParameterDirection.Input;
            arrParams[0].IsNullable = true;
            arrParams[0].Value = iProjectId;

            arrParams[1] = new SqlParameter(paramModelID, SqlDbType.Int);
            arrParams[1].Direction = ParameterDirection.InputOutput;
            arrParams[1].IsNullable = true;
            arrParams[1].Value = iModelID;

            arrParams[2] = new SqlParameter(paramUser, SqlDbType.VarChar, 100);
            arrParams[2].Direction = ParameterDirection.Input;
            arrParams[2].IsNullable = true;
            arrParams[2].Value = strUser;
            dataAccessHelper.AddParameters(arrParams);
            dataAccessHelper.ExecuteNonQuery(SlnModelCopy, CommandType.StoredProcedure);
            // The output is read after the run. The cast to int? throws InvalidCastException if
            // the procedure leaves the parameter as DBNull rather than setting it.
            return (int?)arrParams[1].Value;

        }

        #endregion

        #region GetModelProperties

        /// <summary>
        /// This method is used to get a model properties
        /// </summary>
        /// <param name="iModelID"></param>
        /// <param name="iModelPropertyID"></param>
        /// <returns></returns>
        public DataSet GetModelProperties(int? iModelID, short? iModelPropertyID)
        {
            // Both filters are nullable. The short property ID is widened into an Int parameter.
            // The DataSet is returned unmapped, exactly as the helper produced it.
            SqlParameter[] arrParams = new SqlParameter[2];
            arrParams[0] = new SqlParameter(paramModelID, SqlDbType.Int);
            arrParams[0].Direction = ParameterDirection.Input;
            arrParams[0].IsNullable = true;
            arrParams[0].Value = iModelID;

            arrParams[1] = new SqlParameter(paramModelPropertyID, SqlDbType.Int);
            arrParams[1].Direction = ParameterDirection.Input;
            arrParams[1].IsNullable = true;
            arrParams[1].Value = iModelPropertyID;

            dataAccessHelper.AddParameters(arrParams);
            return dataAccessHelper.ExecuteDataSet(SlnModelGetProperties, CommandType.StoredProcedure);
        }
        #endregion

        #region GetModelActions
        /// <summary>
        /// This method is used to get a model actions
        /// </summary>
        /// <param name="iModelID"></param>
        /// <param name="iActionsCount"></param>
        /// <returns></returns>
        public DataSet GetModelActions(int iModelID, out int? iActionsCount)
        {
            // @ActionsCount is InputOutput but is given no input value. It only brings back the
            // count the procedure sets, which goes to the out argument after execution.
            SqlParameter[] arrParams = new SqlParameter[2];
            arrParams[0] = new SqlParameter(paramModelID, SqlDbType.Int);
            arrParams[0].Direction = ParameterDirection.Input;
            arrParams[0].IsNullable = false;
            arrParams[0].Value = iModelID;

            arrParams[1] = new SqlParameter(paramActionsCount, SqlDbType.Int);
            arrParams[1].Direction = ParameterDirection.InputOutput;
            arrParams[1].IsNullable = true;

            dataAccessHelper.AddParameters(arrParams);
            DataSet dsModelActions = dataAccessHelper.ExecuteDataSet(SlnModelGetActions, CommandType.StoredProcedure);
            // This is assigned after ExecuteDataSet returns, because output values are only
            // available once the procedure has run. If the value is DBNull, the cast throws.
            iActionsCount = (int?)arrParams[1].Value;
            return dsModelActions;
        }

        #endregion

        #region GetModelGlobalAction
        /// <summary>
        /// This method is used to get a GlobalAction
        /// </summary>
        /// <param name="iModelID"></param>
        /// <returns></returns>
        public SlnModelAction GetModelGlobalAction(int iModelID)
        {
            // Builds one SlnModelAction from the first row of the first table and returns it
            // straight from inside the loop, so later rows are never read. No table or no rows
            // gives null.
            SlnModelAction objModelAction = new SlnModelAction();
            SqlParameter objParameter = new SqlParameter(paramModelID, SqlDbType.Int);
            objParameter.Direction = ParameterDirection.Input;
            objParameter.IsNullable = false;
            objParameter.Value = iModelID;
            dataAccessHelper.AddParameter(objParameter);
            DataSet dsModelGlobalAction = dataAccessHelper.ExecuteDataSet(SlnModelGetGlobalAction, CommandType.StoredProcedure);

            if (dsModelGlobalAction != null && dsModelGlobalAction.Tables.Count > 0)
            {
                DataTable dtGlobalAction = dsModelGlobalAction.Tables[0];
                if (dtGlobalAction != null && dtGlobalAction.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtGlobalAction.Rows)
                    {
                        // Every numeric column goes through ToString and then Convert. An ActionID
                        // of 7 becomes byte 7, while a value above 255 throws OverflowException
                        // and DBNull, which becomes "", throws FormatException.
                        objModelAction.ActionID = Convert.ToByte(dr[ActionID].ToString());
                        objModelAction.ModelID = Convert.ToInt32(dr[ModelID].ToString());
                        objModelAction.ModelActionID = Convert.ToInt32(dr[ModelActionID].ToString());
                        objModelAction.ModelActionName = dr[ModelActionName].ToString();
                        objModelAction.ModelActionDescription = dr[ModelActionDescription].ToString();
                        objModelAction.ModelActionOrder = Convert.ToInt32(dr[ModelActionOrder].ToString());
                        return objModelAction;
                    }
                }
            }

            return null;
        }

        #endregion

        #region GetModelParameters

        /// <summary>
        /// This method is used to get a Model Parameters
        /// </summary>
        /// <param name="modelId"></param>
        /// <returns></returns>
        public List<TreeGridBaseData> GetModelParameters(int modelId)
        {
            // Uses the bare ModelID constant as the parameter name and runs the all-parameters
            // procedure. One SlnParam is mapped per row of the first table.
            SqlParameter objParameter = new SqlParameter(ModelID, SqlDbType.Int);
            objParameter.Direction = ParameterDirection.Input;
            objParameter.Value = modelId;
            dataAccessHelper.AddParameter(objParameter);
            DataSet dsModelParameters = dataAccessHelper.ExecuteDataSet(SlnModelGetAllParameters, CommandType.StoredProcedure);

            // Returns null when there is no DataSet or no table, and also when the first table has
            // no rows. The list is only returned if at least one row was mapped, so an empty
            // result is null, never an empty list.
            if (dsModelParameters != null && dsModelParameters.Tables != null && dsModelParameters.Tables.Count > 0)
            {
                DataTable dtModelParameters = dsModelParameters.Tables[0];
                List<TreeGridBaseData> lstModelParameters = new List<TreeGridBaseData>();
                if (dtModelParameters != null && dtModelParameters.Rows != null && dtModelParameters.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtModelParameters.Rows)
                    {
                        SlnParam objModelParameter = new SlnParam();
                        // ID, Name, DataType, ModelValue and TypeID are read without DBNull
                        // checks. The unboxing cast on ID and Convert.ToInt16 on TypeID throw if
                        // those columns are null.
                        objModelParameter.ID = (int)dr[ID];
                        objModelParameter.Name = dr[Name].ToString().Trim();
                        objModelParameter.Description = dr[Description] != DBNull.Value ? dr[Description].ToString().Trim() : null;
                        objModelParameter.DataType = dr[DataType].ToString().Trim();
                        objModelParameter.ModelId = dr[ModelID] != DBNull.Value ? (int?)dr[ModelID] : null;
                        objModelParameter.ProjectId = dr[ProjectID] != DBNull.Value ? (int?)dr[ProjectID] : null;
                        objModelParameter.SolutionId = dr[SolutionID] != DBNull.Value ? (int?)dr[SolutionID] : null;
                        objModelParameter.ModelValue = dr[ModelValue].ToString().Trim();
                        objModelParameter.Inherited = dr[Inherited] != DBNull.Value ? (bool?)dr[Inherited] : null;
                        objModelParameter.TypeId = Convert.ToInt16(dr[TypeID]);
                        // Gives each parameter a fresh MetaParamType carrying the same type ID, so
                        // the nested object agrees with TypeId.
                        objModelParameter.ParameterType = new MetaParamType();
                        objModelParameter.ParameterType.ParamTypeId = objModelParameter.TypeId;
                        objModelParameter.GroupID = dr[TypeID] != DBNull.Value ? Convert.ToInt32(dr[TypeID]) : 0;
                        // Global, project and solution values and flags map DBNull to null.
                        // Non-null text is trimmed, so "  5 " becomes "5".
                        objModelParameter.GlobalValue = dr[GlobalParamValue] != DBNull.Value ? dr[GlobalParamValue].ToString().Trim() : null;
                        objModelParameter.ProjectInherited = dr[ProjectInherited] != DBNull.Value ? (bool?)dr[ProjectInherited] : null;
                        objModelParameter.ProjectValue = dr[ProjectParamValue] != DBNull.Value ? dr[ProjectParamValue].ToString().Trim() : null;
                        objModelParameter.SolutionInherited = dr[SolutionInherited] != DBNull.Value ? (bool?)dr[SolutionInherited] : null;
                        objModelParameter.SolutionValue = dr[SolutionParamValue] != DBNull.Value ? dr[SolutionParamValue].ToString().Trim() : null;
                        lstModelParameters.Add(objModelParameter);
                    }
                    return lstModelParameters;
                }
            }
            return null;
        }

        #endregion

        #region GetModelGroups

        /// <summary>
        /// This method is used to get a model groups
        /// </summary>
        /// <param name="iModelID"></param>
        /// <param name="iGroupsCount"></param>
        /// <returns></returns>
        public DataSet GetModelGroups(int iModelID, out int? iGroupsCount)
        {
            SqlParameter[] arrParams = new SqlParameter[2];
            arrParams[0] = new SqlParameter(paramModelID, SqlDbType.Int);
            arrParams[0].Direction = ParameterDirection.Input;
            arrParams[0].IsNullable = false;
            arrParams[0].Value = iModelID;

            arrParams[1] = new SqlParameter(paramGroupsCount, SqlDbType.Int);
            arrParams[1].Direction = ParameterDirection.InputOutput;
            arrParams[1].IsNullable = true;

            dataAccessHelper.AddParameters(arrParams);
            DataSet dsModelGroups = dataAccessHelper.ExecuteDataSet(SlnModelGetGroups, CommandType.StoredProcedure);
            iGroupsCount = (int?)arrParams[1].Value;
            return dsModelGroups;
        }

        /// <summary>
        /// This method is used to get the settings groups
        /// </summary>
        /// <param name="projectId, solutionId and modelId"></param>
        /// <returns></returns>
        public List<SlnModelActionGroup> GetSettingsGroup(int? modelID, int? projectID, int? solutionID)
        {
            // Three nullable IDs select which settings the procedure returns. The method maps only
            // the first table, the setting groups. Group ID and parent ID pass through
            // Convert.ToInt32, so a DBNull in either throws.
            SqlParameter[] objParameter = new SqlParameter[3];
            objParameter[0] = new SqlParameter(ModelID, SqlDbType.Int);
            objParameter[0].Direction = ParameterDirection.Input;
            objParameter[0].IsNullable = true;
            objParameter[0].Value = modelID;
            objParameter[1] = new SqlParameter(ProjectID, SqlDbType.Int);
            objParameter[1].Direction = ParameterDirection.Input;
            objParameter[1].IsNullable = true;
            objParameter[1].Value = projectID;
            objParameter[2] = new SqlParameter(SolutionID, SqlDbType.Int);
            objParameter[2].Direction = ParameterDirection.Input;
            objParameter[2].IsNullable = true;
            objParameter[2].Value = solutionID;

            dataAccessHelper.AddParameters(objParameter);
            DataSet dsModelSettings = dataAccessHelper.ExecuteDataSet(SlnSettingsGet, CommandType.StoredProcedure);

            // The list is created up front, so every path returns a list, possibly empty, and
            // never null. This differs from GetModelParameters.
            List<SlnModelActionGroup> lstModelSettingsGroup = new List<SlnModelActionGroup>();
            if (dsModelSettings != null && dsModelSettings.Tables != null && dsModelSettings.Tables.Count > 0)
            {
                DataTable dtModelSettingGroup = dsModelSettings.Tables[0];
                if (dtModelSettingGroup != null && dtModelSettingGroup.Rows != null && dtModelSettingGroup.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtModelSettingGroup.Rows)
                    {
                        SlnModelActionGroup slnSettingsGroup = new SlnModelActionGroup();
                        slnSettingsGroup.GroupID = Convert.ToInt32(dr["SettingGroupID"]);
                        slnSettingsGroup.GroupName = dr[Name].ToString().Trim();
                        slnSettingsGroup.ParentGroupID = Convert.ToInt32(dr["ParentGroupID"]);
                        lstModelSettingsGroup.Add(slnSettingsGroup);
                    }
                }
                return lstModelSettingsGroup;
            }
            return lstModelSettingsGroup;
        }

        /// <summary>
        /// This method is used to get the settings
        /// </summary>
        /// <param name="projectId, solutionId and modelId"></param>
        /// <returns></returns>
        public List<TreeGridBaseData> GetSettings(int? modelID, int? projectID, int? solutionID)
        {
            // Calls the same procedure with the same three IDs as GetSettingsGroup but maps the
            // second table, Tables[1]. That requires a non-null DataSet with at least two tables;
            // with fewer, the index throws.
            SqlParameter[] objParameter = new SqlParameter[3];
            objParameter[0] = new SqlParameter(ModelID, SqlDbType.Int);
            objParameter[0].Direction = ParameterDirection.Input;
            objParameter[0].IsNullable = true;
            objParameter[0].Value = modelID;
            objParameter[1] = new SqlParameter(ProjectID, SqlDbType.Int);
            objParameter[1].Direction = ParameterDirection.Input;
            objParameter[1].IsNullable = true;
            objParameter[1].Value = projectID;
            objParameter[2] = new SqlParameter(SolutionID, SqlDbType.Int);
            objParameter[2].Direction = ParameterDirection.Input;
            objParameter[2].IsNullable = true;
            objParameter[2].Value = solutionID;

            dataAccessHelper.AddParameters(objParameter);
            DataSet dsModelSettings = dataAccessHelper.ExecuteDataSet(SlnSettingsGet, CommandType.StoredProcedure);

            List<TreeGridBaseData> lstModelSettings = new List<TreeGridBaseData>();
            DataTable dtModelSettings = dsModelSettings.Tables[1];
            foreach (DataRow dr in dtModelSettings.Rows)
            {
                SlnSetting objModelSettings = new SlnSetting();
                // Missing values fall back to type defaults. IDs become 0, text becomes an empty
                // string and inherited flags become false. Name alone maps DBNull to null.
                objModelSettings.SettingId = dr[MetaSettingID] != DBNull.Value ? Convert.ToInt32(dr[MetaSettingID]) : 0;
                objModelSettings.GroupID = dr[GroupID] != DBNull.Value ? Convert.ToInt32(dr[GroupID]) : 0;
                objModelSettings.Name = dr[Name] != DBNull.Value ? dr[Name].ToString() : null;
                objModelSettings.ValueList = dr[ValueList] != DBNull.Value ? dr[ValueList].ToString() : string.Empty;
                objModelSettings.DefaultValue = dr[DefaultValue] != DBNull.Value ? dr[DefaultValue].ToString() : string.Empty;
                objModelSettings.TwoPartValue = dr[TwoPartValueGet] != DBNull.Value ? dr[TwoPartValueGet].ToString() : string.Empty;
                objModelSettings.ModelValue = dr[ModelValue] != DBNull.Value ? dr[ModelValue].ToString() : string.Empty;
                objModelSettings.ModelInherited = dr[ModelInherited] != DBNull.Value ? (bool)dr[ModelInherited] : false;
                objModelSettings.ModelTwoPart = dr[ModelTwoPart] != DBNull.Value ? dr[ModelTwoPart].ToString() : string.Empty;
                objModelSettings.ProjectValue = dr[ProjectValue] != DBNull.Value ? dr[ProjectValue].ToString() : string.Empty;
                objModelSettings.ProjectInherited = dr[ProjInherited] != DBNull.Value ? (bool)dr[ProjInherited] : false;
                objModelSettings.ProjectTwoPart = dr[ProjectTwoPart] != DBNull.Value ? dr[ProjectTwoPart].ToString() : string.Empty;
                objModelSettings.SolutionValue = dr[SolutionValue] != DBNull.Value ? dr[SolutionValue].ToString() : string.Empty;
                objModelSettings.SolutionInherited = dr[SolInherited] != DBNull.Value ? (bool)dr[SolInherited] : false;
                objModelSettings.SolutionTwoPart = dr[SolutionTwoPart] != DBNull.Value ? dr[SolutionTwoPart].ToString() : string.Empty;
                objModelSettings.GlobalValue = dr[GlobalValue] != DBNull.Value ? dr[GlobalValue].ToString() : string.Empty;
                objModelSettings.GlobalTwoPart = dr[GlobalTwoPart] != DBNull.Value ? dr[GlobalTwoPart].ToString() : string.Empty;
                objModelSettings.DataType = dr[DataType] != DBNull.Value ? dr[DataType].ToString() : string.Empty;
                lstModelSettings.Add(objModelSettings);
            }
            return lstModelSettings;
        }

        #endregion 

        #region IsActionPreviewed

        public bool IsActionPreviewed(int modelActionID)
        {
            SqlParameter[] arrParams = new SqlParameter[2];
            arrParams[0] = new SqlParameter(paramModelActionID, SqlDbType.Int);
            arrParams[0].Value = modelActionID;
            arrParams[1] = new SqlParameter(paramIsPreviewed, SqlDbType.Bit);
            arrParams[1].Direction = ParameterDirection.Output;
            dataAccessHelper.AddParameters(arrParams);
            dataAccessHelper.ExecuteDataSet(SlnActionIsPreviewed, CommandType.StoredProcedure);

            // A CLR null reads as false. Any other value goes to Convert.ToBoolean, so a Bit of 1
            // gives true and 0 gives false.
            return ((arrParams[1].Value == null) ? false : Convert.ToBoolean(arrParams[1].Value));
        }

        #endregion

        #region GetModelActionsList

        /// <summary>
        /// This method is used to get a model actions list
        /// </summary>
        /// <param name="iModelID"></param>
        /// <returns></returns>
        public List<TreeGridBaseData> GetModelActionsList(int iModelID)
        {
            // Builds the action list from GetModelActions and discards its count. The list starts
            // empty, so a missing table or zero rows returns an empty list, never null.
            int? iActionsCount = null;
            List<TreeGridBaseData> lstModelActions = null;
            lstModelActions = new List<TreeGridBaseData>();
            SlnModelAction OModelAction = null;

            DataSet ds = GetModelActions(iModelID, out iActionsCount);
            if (ds != null && ds.Tables.Count > 0)
            {
                DataTable objDataTable = ds.Tables[0];
                if (objDataTable != null && objDataTable.Rows.Count > 0)
                {                
                    foreach (DataRow dr in objDataTable.Rows)
                    {
                        // ModelActionID, ModelActionOrder and ActionID must be non-null. The
                        // unboxing casts and the conversions throw on DBNull.
                        int modelActionId = (int)dr[ModelActionID];
                        int modelActionOrder = (int)dr[ModelActionOrder];
                        string actionName = dr[ModelActionName].ToString();
                        string actionDescription = dr[ModelActionDescription].ToString();
                        string sActionName = dr["ActionName"].ToString();
                        int actionId = Convert.ToInt32(dr[ActionID].ToString());

                        OModelAction = new SlnModelAction();
                        // Destinations, inputs and ModifiedByUser are not in this result set, so
                        // they are set to empty strings rather than left null.
                        OModelAction.ActionDestinations = string.Empty;
                        OModelAction.ActionID = Convert.ToByte(dr[ActionID]);
                        OModelAction.ActionInputs = string.Empty;
                        OModelAction.ActionName = sActionName;
                        OModelAction.CreatedByUser = dr[CreatedByUser].ToString();
                        OModelAction.CreatedDate = Convert.ToDateTime(dr[CreatedDate]);
                        OModelAction.GroupID = Convert.ToInt32(dr[GroupID]);
                        OModelAction.ModelActionDescription = actionDescription;
                        OModelAction.ModelActionID = modelActionId;
                        OModelAction.ModelActionName = actionName;
                        OModelAction.ModelActionOrder = modelActionOrder;
                        OModelAction.ModelID = Convert.ToInt32(dr[ModelID]);
                        OModelAction.ModifiedByUser = string.Empty;
                        // Makes one extra procedure call per action. Five actions mean one list
                        // call plus five preview checks. The rows were already copied into the
                        // DataSet, so reusing the helper here does not disturb the loop.
                        OModelAction.IsPreviewed = IsActionPreviewed(modelActionId);

                        lstModelActions.Add(OModelAction);
                    }
                }
            }
            return lstModelActions;
        }

        #endregion

        #region GetModelGroupsList

        /// <summary>
        /// This method is used to get a model groups list
        /// </summary>
        /// <param name="iModelID"></param>
        /// <returns></returns>
        public List<SlnModelActionGroup> GetModelGroupsList(int iModelID)
        {
            // Mirrors GetModelActionsList for groups. It discards the count, starts with an empty
            // list, and throws if GroupID, ModelID or ParentGroupID is DBNull.
            int? iGroupsCount = null;
            List<SlnModelActionGroup> lstModelActions = new List<SlnModelActionGroup>();
            SlnModelActionGroup objModelActionGroup = null;
            DataSet ds = GetModelGroups(iModelID, out iGroupsCount);
            if (ds != null && ds.Tables.Count > 0)
            {
                DataTable objDataTable = ds.Tables[0];
                if (objDataTable != null && objDataTable.Rows.Count > 0)
                {
                    foreach (DataRow dr in objDataTable.Rows)
                    {
                        objModelActionGroup = new SlnModelActionGroup();
                        objModelActionGroup.GroupID = Convert.ToInt32(dr[GroupID]);
                        objModelActionGroup.GroupName = dr["GroupName"].ToString();
                        objModelActionGroup.ModelID = Convert.ToInt32(dr[ModelID]);
                        objModelActionGroup.GroupDescription = dr["GroupDescription"].ToString();
                        objModelActionGroup.ParentGroupID = Convert.ToInt32(dr["ParentGroupID"]);
                        lstModelActions.Add(objModelActionGroup);
                    }
                }
            }
            return lstModelActions;
        }

        #endregion

        #region SetModelModifiedDateToCurrrent

        /// <summary>
        /// This method is used to reset model modifieddate to current date
        /// </summary>
        /// <param name="iModelID"></param>
        /// <returns></returns>
        public int SetModelModifiedDateToCurrrent(int iModelID)
        {
            // Non-positive IDs never reach the database and return -1. For example, 0 returns -1,
            // while 42 updates the ModifiedDate of model 42 to the server's GetDate() time.
            if (iModelID > 0)
            {
                // The integer is rendered with ToString and concatenated into the statement text,
                // which runs through the helper's single-argument ExecuteNonQuery overload.
                string sQuery = "UPDATE sln.Model SET ModifiedDate = GetDate() WHERE ModelID =" + iModelID.ToString() + "";
                return dataAccessHelper.ExecuteNonQuery(sQuery);
            }
            return -1;
        }
        #endregion

        #region GetAllLevelParams

        /// <summary>
        /// This method is used to get a all level params list
        /// </summary>
        /// <param name="paramName, id"></param>
        /// <returns></returns>
        public SlnParam GetAllLevelParams(string paramName, int id)
        {
            // The returned object always exists and always carries the requested name. The other
            // level values are filled only when a row comes back.
            SlnParam slnParam = new SlnParam();
            slnParam.Name = paramName;

            SqlParameter[] arrParams = new SqlParameter[3];
            arrParams[0] = new SqlParameter(paramParamName, SqlDbType.VarChar, 50);
            arrParams[0].Value = paramName;
            arrParams[1] = new SqlParameter(paramID, SqlDbType.Int);
            arrParams[1].Value = id;
            // Fixed at the text "Model", matching the level the composite UpdateModel sends when
            // it deletes a parameter.
            arrParams[2] = new SqlParameter(paramLevel, SqlDbType.VarChar, 10);
            arrParams[2].Value = "Model";
       
            this.dataAccessHelper.AddParameters(arrParams);
            DataSet dsParams = this.dataAccessHelper.ExecuteDataSet(SlnParamGetAllLevels, CommandType.StoredProcedure);
            if (dsParams != null && dsParams.Tables != null && dsParams.Tables.Count > 0)
            {
                DataTable dt = dsParams.Tables[0];
                if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
                {
                    // Only the first row is read, and only the project, solution and global
                    // columns are taken. DBNull maps to null, and text values are trimmed.
                    DataRow row = dt.Rows[0];
                    slnParam.ProjectInherited = row[ProjectInherited] != DBNull.Value ? (bool?)row[ProjectInherited] : null;
                    slnParam.ProjectValue = row["ProjectValue"] != DBNull.Value ? row["ProjectValue"].ToString().Trim() : null;
                    slnParam.SolutionInherited = row[SolutionInherited] != DBNull.Value ? (bool?)row[SolutionInherited] : null;
                    slnParam.SolutionValue = row["SolutionValue"] != DBNull.Value ? row["SolutionValue"].ToString().Trim() : null;
                    slnParam.GlobalValue = row["GlobalValue"] != DBNull.Value ? row["GlobalValue"].ToString().Trim() : null;
                }
                
                return slnParam;
            }
            return slnParam; 
        }

        #endregion
        #endregion
    }
}
