/*
 * Reads and writes solution records, their parameters and their settings by running stored
 * procedures in the sln schema through one DataAccessHelper per instance. Each method builds an
 * array of SqlParameter objects, hands it to the helper and then either maps the returned DataSet
 * into entity objects or reads output values back. The two list-taking overloads, AddSolution and
 * UpdateSolution, begin a transaction on the shared helper, call the single-solution overload on
 * that same helper, then loop over parameter and setting items, clearing and refilling the
 * helper's command parameters for each stored procedure call before committing. Read methods
 * return null when the procedure yields no table or no row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Insight.BusinessEntities;
using System.Data.SqlClient;

namespace Insight.DataAccessLayer
{
    public class DALSolutions
    {
        /// <summary>
        /// Stored procedure names; every database call in this class passes one of these with
        /// CommandType.StoredProcedure.
        /// </summary>
        public const string SlnSolutionAdd = "[sln].[p_Solution_Add]";
        public const string SlnSolutionCopy = "[sln].[p_Solution_Copy]";
        public const string SlnSolutionDelete = "[sln].[p_Solution_Delete]";
        public const string SlnSolutionGet = "[sln].[p_Solution_Get]";
        public const string SlnSolutionGetAll = "[sln].[p_Solution_GetALL]";
        public const string SlnSolutionGetProjects = "[sln].[p_Solution_GetProjects]";
        public const string SlnSolutionGetProperties = "[sln].[p_Solution_GetProperties]";
        public const string SlnSolutionUpdate = "[sln].[p_Solution_Update]";
        public const string SlnSolutionGetAllParameters = "[sln].[p_Solution_GetAllParameters]";
        public const string SlnParamAdd = "[sln].[p_Param_Add]";
        public const string SlnParamUpdate = "[sln].[p_Param_Update]";
        public const string SlnParamDelete = "[sln].[p_Param_Delete]";
        public const string SlnSettingsAdd = "[sln].[p_Insight_Setting_Add]";
        public const string SlnSettingsUpdate = "[sln].[p_Insight_Setting_Update]";
        public const string SlnParamGetAllLevels = "[sln].[p_Param_GetAllLevels]";
        
        #region Parameters
        /// <summary>
        /// Procedure parameter names for SqlParameter objects; the public ones are also reachable
        /// from outside the class.
        /// </summary>
        public const string paramSolutionID = "@SolutionID";
        private const string paramSolutionName = "@SolutionName";
        private const string paramSolutionDescription = "@SolutionDescription";
        private const string paramSolutionProperties = "@SolutionProperties";
        private const string paramUser = "@User";
        public const string paramActiveProjectsCount = "@ActiveProjectsCount";
        public const string paramDeletedProjectsCount = "@DeletedProjectsCount";
        private const string paramDeletePermanently = "@DeletePermanently";
        private const string paramSolutionPropertyID = "@SolutionPropertyID";
        private const string paramActionsCount = "@ActionsCount";
        public const string paramName = "@Name";
        public const string paramDescription = "@Description";
        public const string paramDataType = "@DataType";
        public const string paramTypeId = "@TypeId";
        public const string paramValue = "@Value";
        public const string paramModelId = "@ModelId";
        private const string paramProjectID = "@ProjectID";
        public const string paramInherited = "@Inherited";
        public const string paramParamId = "@ParamId";
        public const string paramLevel = "@Level";
        public const string paramID = "@ID";
        public const string paramParamName = "@ParamName";
        /// <summary>
        /// Names used only by the settings add and update calls inside the transactional overloads.
        /// </summary>
        private const string SettingID = "@SettingID";
        private const string Value = "@Value";
        private const string TwoPartValue = "@TwoPartValue";
        private const string IsInherited = "@IsInherited";
        private const string Level = "@Level";
        #endregion
        #region Columns
        /// <summary>
        /// Column names used as DataRow indexers when mapping result rows; SolutionID is also used
        /// as a settings-procedure parameter name, without the @ prefix.
        /// </summary>
        private const string SolutionID = "SolutionID";
        private const string SolutionName = "SolutionName";
        private const string SolutionDescription = "SolutionDescription";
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
        private const string ModelID = "ModelID";
        private const string Inherited = "Inherited";
        private const string GlobalValue = "GlobalValue";
        #endregion
        /// <summary>
        /// Kept so the transactional overloads can construct a DALParam with the same connection
        /// string.
        /// </summary>
        private string connectionString;
        /// <summary>
        /// Single helper shared by every method of this instance; parameters are added to it before
        /// each execute, and the transactional overloads rely on their inner calls using this same
        /// helper on which BeginTransaction was called.
        /// </summary>
        private DataAccessHelper dataAccessHelper;

        /// <summary>
        /// Stores the connection string and creates the one helper that all later calls on this
        /// instance go through.
        /// </summary>
        public DALSolutions(string _connectionString)
        {
            this.connectionString = _connectionString;
            this.dataAccessHelper = new DataAccessHelper(_connectionString);         
        }

        /// <summary>
        /// Takes no parameters and returns the procedure's DataSet unchanged, without mapping it to
        /// entities.
        /// </summary>
        public DataSet GetSolutions()
        {
            return dataAccessHelper.ExecuteDataSet(SlnSolutionGetAll, CommandType.StoredProcedure);
        }

        /// <summary>
        /// Returns the raw DataSet of the solution's projects; the two count parameters are
        /// declared as outputs because the procedure takes them, and this method returns only the
        /// DataSet.
        /// </summary>
        public DataSet GetSolutionProjects(int iSolutionID)
        {
            // The trailing comments give each parameter's array index, which the Direction and
            // Value lines below rely on.
            SqlParameter[] paramArray = {
                new SqlParameter(paramSolutionID, SqlDbType.Int),            //ID 0
                new SqlParameter(paramActiveProjectsCount, SqlDbType.Int),   //ID 1
                new SqlParameter(paramDeletedProjectsCount, SqlDbType.Int)   //ID 2
                                        };

            paramArray[0].Direction = ParameterDirection.Input;
            paramArray[0].IsNullable = false;

            // The solution id is the only input; both counts start without a value and are filled
            // by the procedure.
            paramArray[0].Value = iSolutionID;

            paramArray[1].Direction = ParameterDirection.Output;
            paramArray[1].IsNullable = true;

            paramArray[2].Direction = ParameterDirection.Output;
            paramArray[2].IsNullable = true;

            // Parameters go onto the helper first; ExecuteDataSet then runs the procedure with
            // them.
            dataAccessHelper.AddParameters(paramArray);

            return dataAccessHelper.ExecuteDataSet(SlnSolutionGetProjects, CommandType.StoredProcedure);
        }

        /// <summary>
        /// Get details of the selected solution 
        /// </summary>
        public SlnSolution GetSelectedSolution(int iSolutionID)
        {
            // Builds the single non-nullable @SolutionID input, then runs the get procedure and
            // maps at most one row.
            SqlParameter paramSolutionid = new SqlParameter(paramSolutionID, SqlDbType.Int);
            paramSolutionid.IsNullable = false;
            paramSolutionid.Direction = ParameterDirection.Input;
            paramSolutionid.Value = iSolutionID;

            dataAccessHelper.AddParameter(paramSolutionid);
            DataSet dsSolution = dataAccessHelper.ExecuteDataSet(SlnSolutionGet, CommandType.StoredProcedure);
            // Returns null when the DataSet is null, has no tables or the first table has no rows;
            // when several rows come back only the first is mapped.
            if (dsSolution != null && dsSolution.Tables.Count > 0 && dsSolution.Tables[0].Rows.Count > 0)
            {
                SlnSolution _slnSolution;

                DataRow drSolution = dsSolution.Tables[0].Rows[0];
                {
                    _slnSolution = new SlnSolution();

                    // SolutionID and CreatedDate are cast directly, so a DBNull in either column
                    // throws InvalidCastException; the string columns use ToString, which turns
                    // DBNull into an empty string.
                    _slnSolution.SolutionID = (int)drSolution[SolutionID];
                    _slnSolution.SolutionName = drSolution[SolutionName].ToString();
                    _slnSolution.SolutionDescription = drSolution[SolutionDescription].ToString();
                    _slnSolution.CreatedDate = (DateTime)drSolution[CreatedDate];
                    _slnSolution.CreatedByUser = drSolution[CreatedByUser].ToString();
                    // ModifiedDate is the one nullable column handled explicitly: DBNull becomes a
                    // null DateTime?, and any other value is unboxed, e.g. a stored date comes
                    // back as that DateTime.
                    _slnSolution.ModifiedDate = drSolution[ModifiedDate] == DBNull.Value ? (DateTime?)null : (DateTime?)drSolution[ModifiedDate];
                    _slnSolution.ModifiedByUser = drSolution[ModifiedByUser].ToString();
                }

                return _slnSolution;
            }

            return null;
        }

        public int AddSolution(string strSolutionName, string strSolutionDescription, string strSolutionProperties, string strUser, Nullable<int> iSolutionID)
        {
            SqlParameter[] paramArray = {
                new SqlParameter(paramSolutionName, SqlDbType.VarChar, 100),        //0
                new SqlParameter(paramSolutionDescription, SqlDbType.VarChar),      //1
                new SqlParameter(paramSolutionProperties, SqlDbType.VarChar),      //2                
                new SqlParameter(paramUser, SqlDbType.VarChar, 100),                //3
                new SqlParameter(paramSolutionID, SqlDbType.Int)                    //4
            };

            paramArray[0].Direction = ParameterDirection.Input;
            paramArray[0].Value = strSolutionName;

            paramArray[1].Direction = ParameterDirection.Input;
            paramArray[1].Value = strSolutionDescription;

            paramArray[2].Direction = ParameterDirection.Input;
            paramArray[2].Value = strSolutionProperties;            

            paramArray[3].Direction = ParameterDirection.Input;
            paramArray[3].IsNullable = true;
            paramArray[3].Value = strUser;

            //Default value is null
            //Output value when solution is added                       
            paramArray[4].Direction = ParameterDirection.InputOutput;
            // Marking @SolutionID nullable lets a caller pass a null iSolutionID, the default case
            // described above, while a number is sent as given.
            paramArray[4].IsNullable = true;
            paramArray[4].Value = iSolutionID;

            dataAccessHelper.AddParameters(paramArray);

            // The output value is read from the same SqlParameter object after the execute; if the
            // procedure leaves it DBNull or null, the int cast on return throws.
            dataAccessHelper.ExecuteNonQuery(SlnSolutionAdd, CommandType.StoredProcedure);

            //Return SolutionID
            return (int)paramArray[4].Value;


        }

        public int AddSolution(SlnSolution slnSolution)
        {
            SqlParameter[] paramArray = {
                new SqlParameter(paramSolutionName, SqlDbType.VarChar, 100),        //0
                new SqlParameter(paramSolutionDescription, SqlDbType.VarChar),      //1
                new SqlParameter(paramSolutionProperties, SqlDbType.VarChar),      //2                
                new SqlParameter(paramUser, SqlDbType.VarChar, 100),                //3
                new SqlParameter(paramSolutionID, SqlDbType.Int)                    //4
            };

            paramArray[0].Direction = ParameterDirection.Input;
            paramArray[0].Value = slnSolution.SolutionName;

            paramArray[1].Direction = ParameterDirection.Input;
            // A null description is sent as an empty string, so the procedure never receives null
            // for @SolutionDescription from this overload.
            paramArray[1].Value = slnSolution.SolutionDescription == null ? string.Empty : slnSolution.SolutionDescription; ;

            paramArray[2].Direction = ParameterDirection.Input;
            paramArray[2].IsNullable = false;

            paramArray[3].Direction = ParameterDirection.Input;
            paramArray[3].IsNullable = true;
            paramArray[3].Value = slnSolution.CreatedByUser;

            //Output value when solution is added                       
            paramArray[4].Direction = ParameterDirection.InputOutput;
            paramArray[4].IsNullable = true;
            // SolutionID is a non-nullable-looking property sent as input, e.g. 0 for a new
            // entity, and overwritten in the parameter by the procedure's output.
            paramArray[4].Value = slnSolution.SolutionID;

            dataAccessHelper.AddParameters(paramArray);

            // Passes ConnectionState.KeepOpen, the same option every call inside the transactional
            // overloads uses, so the connection used by the transaction is not released between
            // steps.
            dataAccessHelper.ExecuteNonQuery(SlnSolutionAdd, CommandType.StoredProcedure, ConnectionState.KeepOpen);

            //Return SolutionID
            return (int)paramArray[4].Value;


        }

        /// <summary>
        /// Adds a solution together with its parameter and setting rows as one unit: either every
        /// insert commits, or the transaction is rolled back and -1 is returned instead of
        /// throwing.
        /// </summary>
        public int AddSolution(SlnSolution slnSolution, List<TreeGridBaseData> lstParameter, List<TreeGridBaseData> slnSettingList)
        {
            try
            {
                // The transaction is begun before the solution insert so that the solution row,
                // parameters and settings all run under it on the shared helper.
                dataAccessHelper.BeginTransaction();
                // The new id is stored back on the caller's entity; it stays there even if a later
                // step fails and the transaction is rolled back.
                slnSolution.SolutionID = AddSolution(slnSolution);
                if (lstParameter != null && lstParameter.Count > 0)
                {
                    DALParam dalParam = new DALParam(connectionString);
                    // The foreach casts each TreeGridBaseData element to SlnParam, so an element
                    // of any other type throws InvalidCastException, which the catch turns into a
                    // rollback and -1.
                    foreach (SlnParam item in lstParameter)
                    {
                        // Removes the parameters left on the shared command by the previous call
                        // before this item's set is added, so each insert sends only its own
                        // values.
                        dataAccessHelper.Command.Parameters.Clear();
                        // Each item is stamped with the new solution id on the caller's object
                        // before its parameters are built.
                        item.SolutionId = slnSolution.SolutionID;

                        // Ten parameters for the parameter insert; indexes 0 to 9 in the trailing
                        // comments match the assignments below.
                        SqlParameter[] paramArray = { 
                            new SqlParameter(paramName, SqlDbType.VarChar, 50),     //0                      
                            new SqlParameter(paramDescription, SqlDbType.VarChar, 100),     //1
                            new SqlParameter(paramDataType, SqlDbType.VarChar, 10),     //2
                            new SqlParameter(paramTypeId, SqlDbType.SmallInt),     //3
                            new SqlParameter(paramValue, SqlDbType.VarChar, 100),     //4
                            new SqlParameter(paramModelId, SqlDbType.Int),     //5
                            new SqlParameter(paramProjectID, SqlDbType.Int),     //6
                            new SqlParameter(paramSolutionID, SqlDbType.Int),       //7
                            new SqlParameter(paramInherited, SqlDbType.Bit),        //8
                            new SqlParameter(paramParamId, SqlDbType.Bit)     //9                                                                                                       
                        };
                        paramArray[0].Direction = ParameterDirection.Input;
                        // Name and DataType are trimmed before sending, so a null value in either
                        // throws NullReferenceException and rolls the whole add back.
                        paramArray[0].Value = item.Name.Trim();

                        paramArray[1].Direction = ParameterDirection.Input;
                        paramArray[1].Value = item.Description;

                        paramArray[2].Direction = ParameterDirection.Input;
                        paramArray[2].Value = item.DataType.Trim();

                        paramArray[3].Direction = ParameterDirection.Input;
                        paramArray[3].Value = item.TypeId;

                        paramArray[4].Direction = ParameterDirection.Input;
                        paramArray[4].Value = item.ModelValue;

                        paramArray[5].Direction = ParameterDirection.Input;
                        paramArray[5].Value = item.ModelId;

                        paramArray[6].Direction = ParameterDirection.Input;
                        paramArray[6].Value = item.ProjectId;

                        paramArray[7].Direction = ParameterDirection.Input;
                        paramArray[7].Value = item.SolutionId;

                        paramArray[8].Direction = ParameterDirection.Input;
                        paramArray[8].Value = item.Inherited;

                        paramArray[9].Direction = ParameterDirection.Output;

                        dataAccessHelper.AddParameters(paramArray);
                        dataAccessHelper.ExecuteNonQuery(SlnParamAdd, CommandType.StoredProcedure, ConnectionState.KeepOpen);
                    }
                }
                // Settings are inserted after all parameters, each through its own add call with
                // the same clear-and-refill pattern on the shared command.
                if (slnSettingList != null && slnSettingList.Count > 0)
                {
                    foreach (SlnSetting item in slnSettingList)
                    {
                        // Clearing here also removes whatever the last parameter insert left on
                        // the command.
                        dataAccessHelper.Command.Parameters.Clear();
                        item.SolutionId = slnSolution.SolutionID;

                        SqlParameter[] paramArray = { 
                            new SqlParameter(SettingID, SqlDbType.Int),     //0                      
                            new SqlParameter(SolutionID, SqlDbType.Int),     //1                      
                            new SqlParameter(Value, SqlDbType.VarChar,100),     //2
                            new SqlParameter(TwoPartValue, SqlDbType.VarChar,100),     //3
                            new SqlParameter(IsInherited, SqlDbType.Bit),     //4
                            new SqlParameter(Level, SqlDbType.Int)     //5                                                                                                  
                        };
                        paramArray[0].Direction = ParameterDirection.Input;
                        paramArray[0].Value = item.SettingId;

                        paramArray[1].Direction = ParameterDirection.Input;
                        paramArray[1].Value = item.SolutionId;

                        paramArray[2].Direction = ParameterDirection.Input;
                        paramArray[2].Value = item.SolutionValue;

                        paramArray[3].Direction = ParameterDirection.Input;
                        paramArray[3].Value = item.SolutionTwoPart;

                        paramArray[4].Direction = ParameterDirection.Input;
                        paramArray[4].Value = item.SolutionInherited;

                        paramArray[5].Direction = ParameterDirection.Input;
                        // Settings saved from this class are always stored at the solution level.
                        paramArray[5].Value = (int)ELevel.Solution;

                        dataAccessHelper.AddParameters(paramArray);
                        dataAccessHelper.ExecuteNonQuery(SlnSettingsAdd, CommandType.StoredProcedure, ConnectionState.KeepOpen);
                    }
                }
                // Commit runs only after the solution, every parameter and every setting have been
                // written; any exception before it skips the commit.
                dataAccessHelper.CommitTransaction();

                // Returns the id written back by the inner AddSolution call, which is the same
                // value now stored on slnSolution.
                return slnSolution.SolutionID;
            }
            catch (Exception)
            {
                // Any exception, including cast or null failures in the loops, rolls back and
                // yields -1; the exception itself is not passed on, so callers must check for -1.
                dataAccessHelper.RollbackTransaction();
                return -1;
            }

        }

        /// <summary>
        /// Updates a solution from loose values and returns the helper's ExecuteNonQuery result;
        /// unlike the entity overload it sends the properties string supplied by the caller.
        /// </summary>
        public int UpdateSolution(int iSolutionID, string strSolutionName, string strSolutionDescription, string strSolutionProperties,
                                   string strUser)
        {
            SqlParameter[] paramArray = { 
                                    new SqlParameter(paramSolutionID, SqlDbType.Int),                   //0
                                    new SqlParameter(paramSolutionName, SqlDbType.VarChar, 100),        //1
                                   new SqlParameter(paramSolutionDescription, SqlDbType.VarChar),       //2    
                                   new SqlParameter(paramSolutionProperties, SqlDbType.VarChar),       //3                                                                                                    
                                    new SqlParameter(paramUser, SqlDbType.VarChar, 100)                 //4
                                        };

            paramArray[0].Direction = ParameterDirection.Input;
            paramArray[0].Value = iSolutionID;

            paramArray[1].Direction = ParameterDirection.Input;
            paramArray[1].Value = strSolutionName;

            paramArray[2].Direction = ParameterDirection.Input;            
            paramArray[2].Value = strSolutionDescription;

            paramArray[3].Direction = ParameterDirection.Input;            
            paramArray[3].Value = strSolutionProperties;            

            paramArray[4].Direction = ParameterDirection.Input;
            paramArray[4].IsNullable = true;
            paramArray[4].Value = strUser;

            dataAccessHelper.AddParameters(paramArray);

            // No ConnectionState option is passed here, matching the other stand-alone calls of
            // this class.
            return dataAccessHelper.ExecuteNonQuery(SlnSolutionUpdate, CommandType.StoredProcedure);
        }

        /// <summary>
        /// Entity-based update used by the transactional overload; it returns nothing and runs with
        /// KeepOpen so it can take part in that transaction.
        /// </summary>
        public void UpdateSolution(SlnSolution slnSolution)
        {
            SqlParameter[] paramArray = { 
                                    new SqlParameter(paramSolutionID, SqlDbType.Int),                   //0
                                    new SqlParameter(paramSolutionName, SqlDbType.VarChar, 100),        //1
                                   new SqlParameter(paramSolutionDescription, SqlDbType.VarChar),       //2    
                                   new SqlParameter(paramSolutionProperties, SqlDbType.VarChar),       //3                                                                                                    
                                    new SqlParameter(paramUser, SqlDbType.VarChar, 100)                 //4
                                        };

            paramArray[0].Direction = ParameterDirection.Input;
            paramArray[0].Value = slnSolution.SolutionID;

            paramArray[1].Direction = ParameterDirection.Input;
            paramArray[1].Value = slnSolution.SolutionName;

            paramArray[2].Direction = ParameterDirection.Input;
            // As in the entity add, a null description is turned into an empty string before
            // sending.
            paramArray[2].Value = slnSolution.SolutionDescription == null ? string.Empty : slnSolution.SolutionDescription;

            paramArray[3].Direction = ParameterDirection.Input;
            paramArray[3].IsNullable = true;

            paramArray[4].Direction = ParameterDirection.Input;
            paramArray[4].IsNullable = true;
            // ModifiedByUser is sent as @User, and the parameter is marked nullable so a null user
            // can be passed.
            paramArray[4].Value = slnSolution.ModifiedByUser;

            dataAccessHelper.AddParameters(paramArray);

            // Runs on the shared helper, so when called from the transactional overload it
            // executes after BeginTransaction on that helper.
            dataAccessHelper.ExecuteNonQuery(SlnSolutionUpdate, CommandType.StoredProcedure, ConnectionState.KeepOpen);
        }


        /// <summary>
        /// Saves a solution's header, parameters and settings in one transaction. Any exception
        /// rolls everything back and is rethrown to the caller.
        /// </summary>
        public void UpdateSolution(SlnSolution slnSolution, List<TreeGridBaseData> lstParameter, List<TreeGridBaseData> slnSettingList)
        {
            try
            {
                // Begins the transaction before the header update so the header, parameter changes
                // and settings commit or roll back together.
                dataAccessHelper.BeginTransaction();
                // Header update runs first on the same helper, so its parameters are on the
                // command when the loop below begins.
                UpdateSolution(slnSolution);
                if (lstParameter != null && lstParameter.Count > 0)
                {
                    DALParam dalParam = new DALParam(connectionString);
                    // Each element is cast to SlnParam; any other TreeGridBaseData type throws,
                    // which triggers the rollback and rethrow below.
                    foreach (SlnParam item in lstParameter)
                    {
                        // ID and IsDeleted decide the action per item: ID 0 and not deleted
                        // inserts, ID 0 and deleted does nothing, a nonzero ID that is deleted is
                        // removed, and a nonzero ID that is not deleted is updated; e.g. ID 12
                        // with IsDeleted true runs the delete procedure for parameter 12.
                        if (item.ID == 0)
                        {
                            // A new item marked deleted never reached the database, so there is
                            // nothing to insert or delete for it.
                            if (item.IsDeleted == false)
                            {
                                dataAccessHelper.Command.Parameters.Clear();
                                item.SolutionId = slnSolution.SolutionID;

                                SqlParameter[] paramArray = { 
                                    new SqlParameter(paramName, SqlDbType.VarChar, 50),     //0                      
                                    new SqlParameter(paramDescription, SqlDbType.VarChar, 100),     //1
                                    new SqlParameter(paramDataType, SqlDbType.VarChar, 10),     //2
                                    new SqlParameter(paramTypeId, SqlDbType.SmallInt),     //3
                                    new SqlParameter(paramValue, SqlDbType.VarChar, 100),     //4
                                    new SqlParameter(paramModelId, SqlDbType.Int),     //5
                                    new SqlParameter(paramProjectID, SqlDbType.Int),     //6
                                    new SqlParameter(paramSolutionID, SqlDbType.Int),       //7
                                    new SqlParameter(paramInherited, SqlDbType.Bit),        //8
                                    new SqlParameter(paramParamId, SqlDbType.Bit)     //9                                                                                                       
                                }
                                    ;
                                paramArray[0].Direction = ParameterDirection.Input;
                                paramArray[0].Value = item.Name.Trim();

                                paramArray[1].Direction = ParameterDirection.Input;
                                paramArray[1].Value = item.Description;

                                paramArray[2].Direction = ParameterDirection.Input;
                                paramArray[2].Value = item.DataType.Trim();

                                paramArray[3].Direction = ParameterDirection.Input;
                                paramArray[3].Value = item.TypeId;

                                paramArray[4].Direction = ParameterDirection.Input;
                                paramArray[4].Value = item.ModelValue;

                                paramArray[5].Direction = ParameterDirection.Input;
                                paramArray[5].Value = item.ModelId;

                                paramArray[6].Direction = ParameterDirection.Input;
                                paramArray[6].Value = item.ProjectId;

                                paramArray[7].Direction = ParameterDirection.Input;
                                paramArray[7].Value = item.SolutionId;

                                paramArray[8].Direction = ParameterDirection.Input;
                                paramArray[8].Value = item.Inherited;

                                paramArray[9].Direction = ParameterDirection.Output;

                                dataAccessHelper.AddParameters(paramArray);
                                dataAccessHelper.ExecuteNonQuery(SlnParamAdd, CommandType.StoredProcedure, ConnectionState.KeepOpen);
                            }
                        }
                        else
                        {
                            // Deletes an existing parameter by its id, always naming the solution
                            // level.
                            if (item.IsDeleted == true)
                            {
                                SqlParameter[] paramArray = { 
                                    new SqlParameter(paramParamId, SqlDbType.Int),     //0                      
                                    new SqlParameter(paramLevel, SqlDbType.VarChar,10)     //1                                                                                                       
                                    
                                };

                                paramArray[0].Direction = ParameterDirection.Input;
                                paramArray[0].Value = item.ID;

                                paramArray[1].Direction = ParameterDirection.Input;
                                // The level is passed as the string "Solution", whereas settings
                                // below pass the ELevel.Solution value as an int.
                                paramArray[1].Value = "Solution";
                                
                                dataAccessHelper.AddParameters(paramArray);
                                dataAccessHelper.ExecuteNonQuery(SlnParamDelete, CommandType.StoredProcedure, ConnectionState.KeepOpen);
                            }
                            else
                            {
                                // Existing parameter update sends seven values keyed by @ParamId;
                                // Name and DataType go through as stored on the item, without the
                                // Trim applied on insert.
                                SqlParameter[] paramArray = { 
                                    new SqlParameter(paramParamId, SqlDbType.Int),     //0                      
                                    new SqlParameter(paramName, SqlDbType.VarChar, 50),     //1
                                    new SqlParameter(paramDescription, SqlDbType.VarChar, 100),     //2
                                    new SqlParameter(paramDataType, SqlDbType.VarChar, 10),     //3
                                    new SqlParameter(paramTypeId, SqlDbType.SmallInt),     //4
                                    new SqlParameter(paramValue, SqlDbType.VarChar, 100),     //5
                                    new SqlParameter(paramInherited, SqlDbType.Bit)        //6
                                                                                                       
                                };
                                paramArray[0].Direction = ParameterDirection.Input;
                                paramArray[0].Value = item.ID;

                                paramArray[1].Direction = ParameterDirection.Input;
                                paramArray[1].Value = item.Name;

                                paramArray[2].Direction = ParameterDirection.Input;
                                paramArray[2].Value = item.Description;

                                paramArray[3].Direction = ParameterDirection.Input;
                                paramArray[3].Value = item.DataType;

                                paramArray[4].Direction = ParameterDirection.Input;
                                paramArray[4].Value = item.TypeId;

                                paramArray[5].Direction = ParameterDirection.Input;
                                paramArray[5].Value = item.ModelValue;

                                paramArray[6].Direction = ParameterDirection.Input;
                                paramArray[6].Value = item.Inherited;
                                dataAccessHelper.AddParameters(paramArray);
                                // Runs the update procedure with KeepOpen so it stays inside the
                                // open transaction.
                                dataAccessHelper.ExecuteNonQuery(SlnParamUpdate, CommandType.StoredProcedure, ConnectionState.KeepOpen);
                            }

                        }
                    }
                }

                // Every setting goes through the settings update procedure; no setting is inserted
                // or deleted by this overload.
                if (slnSettingList != null && slnSettingList.Count > 0)
                {
                    foreach (SlnSetting item in slnSettingList)
                    {
                        dataAccessHelper.Command.Parameters.Clear();
                        // Items are stamped with this solution's id on the caller's objects before
                        // their parameters are built.
                        item.SolutionId = slnSolution.SolutionID;

                        SqlParameter[] paramArray = { 
                            new SqlParameter(SettingID, SqlDbType.Int),     //0                      
                            new SqlParameter(SolutionID, SqlDbType.Int),     //1                      
                            new SqlParameter(Value, SqlDbType.VarChar,100),     //2
                            new SqlParameter(TwoPartValue, SqlDbType.VarChar,100),     //3
                            new SqlParameter(IsInherited, SqlDbType.Bit),     //4
                            new SqlParameter(Level, SqlDbType.Int)     //5                                                                                                     
                        };
                        paramArray[0].Direction = ParameterDirection.Input;
                        paramArray[0].Value = item.SettingId;

                        paramArray[1].Direction = ParameterDirection.Input;
                        paramArray[1].Value = item.SolutionId;

                        paramArray[2].Direction = ParameterDirection.Input;
                        paramArray[2].Value = item.SolutionValue;

                        paramArray[3].Direction = ParameterDirection.Input;
                        paramArray[3].Value = item.SolutionTwoPart;

                        paramArray[4].Direction = ParameterDirection.Input;
                        paramArray[4].Value = item.SolutionInherited;

                        paramArray[5].Direction = ParameterDirection.Input;
                        // Settings are written at the solution level, as in the add overload.
                        paramArray[5].Value = (int)ELevel.Solution;

                        dataAccessHelper.AddParameters(paramArray);
                        dataAccessHelper.ExecuteNonQuery(SlnSettingsUpdate, CommandType.StoredProcedure, ConnectionState.KeepOpen);
                    }

                }
                // Commit is reached only when every header, parameter and setting call has
                // completed without an exception.
                dataAccessHelper.CommitTransaction();
            }
            catch (Exception)
            {
                // The rollback runs and the error is passed on, so the caller learns that the save
                // failed.
                dataAccessHelper.RollbackTransaction();
                throw;
            }

        }

        /// <summary>
        /// Deletes a solution and returns the helper's ExecuteNonQuery result; the permanence flag
        /// and the user may both be null.
        /// </summary>
        public int DeleteSolution(int iSolutionID, Nullable<bool> bDeletePermanently, string strUser)
        {
            SqlParameter[] paramArray = {
                                new SqlParameter(paramSolutionID, SqlDbType.Int),                   //0                                
                                new SqlParameter(paramDeletePermanently, SqlDbType.Bit),            //1
                                new SqlParameter(paramUser, SqlDbType.VarChar, 100)                 //2
                                        };

            paramArray[0].Direction = ParameterDirection.Input;
            paramArray[0].IsNullable = false;
            paramArray[0].Value = iSolutionID;

            paramArray[1].Direction = ParameterDirection.Input;
            paramArray[1].IsNullable = true;
            // A null bDeletePermanently is sent as a nullable bit, leaving the choice between
            // permanent and other deletion to the procedure.
            paramArray[1].Value = bDeletePermanently;

            paramArray[2].Direction = ParameterDirection.Input;
            paramArray[2].IsNullable = true;
            paramArray[2].Value = strUser;

            dataAccessHelper.AddParameters(paramArray);

            return dataAccessHelper.ExecuteNonQuery(SlnSolutionDelete, CommandType.StoredProcedure);
        }


        public int CopySolution(int solutionId, String user)
        {
            SqlParameter[] paramArray = 
            {
                new SqlParameter(paramSolutionID, SqlDbType.Int),                   //0
                new SqlParameter(paramUser, SqlDbType.VarChar, 100)                 //1
            };

            // InputOutput lets one parameter carry the source id in and the result out; if the
            // procedure does not write it, the source id is returned unchanged.
            paramArray[0].Direction = ParameterDirection.InputOutput;
            paramArray[0].Value = solutionId;

            paramArray[1].Direction = ParameterDirection.Input;
            paramArray[1].Value = user;

            dataAccessHelper.AddParameters(paramArray);
            dataAccessHelper.ExecuteNonQuery(SlnSolutionCopy, CommandType.StoredProcedure);
            // The int cast throws if the procedure leaves the parameter DBNull.
            return (int)paramArray[0].Value;
        }
        #region Solution Properties
        /// <summary>
        /// Returns property rows as a raw DataSet; both filters are nullable and are sent as given,
        /// so null in either leaves that filter to the procedure.
        /// </summary>
        public DataSet GetSolutionProperties(Nullable<int> iSolutionID, Nullable<short> iSolutionPropertyID)
        {
            // The property id is a short in C# but is declared as TinyInt, which holds 0 to 255.
            SqlParameter[] paramArray = {
                                    new SqlParameter(paramSolutionID, SqlDbType.Int),           //0
                                    new SqlParameter(paramSolutionPropertyID, SqlDbType.TinyInt)//1
                                        };

            paramArray[0].Direction = ParameterDirection.Input;
            paramArray[0].IsNullable = true;
            paramArray[0].Value = iSolutionID;

            paramArray[1].Direction = ParameterDirection.Input;
            paramArray[1].IsNullable = true;
            paramArray[1].Value = iSolutionPropertyID;

            dataAccessHelper.AddParameters(paramArray);

            return dataAccessHelper.ExecuteDataSet(SlnSolutionGetProperties, CommandType.StoredProcedure);
        }


        #endregion

        /// <summary>
        /// Get the solution Parameters
        /// </summary>
        public List<TreeGridBaseData> GetSolutionParameters(int solutionId)
        {
            // Sends the solution id, then maps every row of the first result table into an
            // SlnParam, returned as TreeGridBaseData.
            SqlParameter paramSolutionId = new SqlParameter(paramSolutionID, SqlDbType.Int);

            paramSolutionId.Direction = ParameterDirection.Input;
            paramSolutionId.Value = solutionId;

            dataAccessHelper.AddParameter(paramSolutionId);
            DataSet dsParams = dataAccessHelper.ExecuteDataSet(SlnSolutionGetAllParameters, CommandType.StoredProcedure);

            // Returns null when there is no DataSet or no table, and also when the table has rows
            // count zero, since the list is returned only inside the row check.
            if (dsParams != null && dsParams.Tables != null && dsParams.Tables.Count > 0)
            {
                DataTable dtParams = dsParams.Tables[0];

                List<TreeGridBaseData> baseParamsList = new List<TreeGridBaseData>();

                if (dtParams != null && dtParams.Rows != null && dtParams.Rows.Count > 0)
                {
                    foreach (DataRow drParams in dtParams.Rows)
                    {
                        SlnParam slnParams = new SlnParam();

                        // ID is cast directly and throws on DBNull; Name and DataType use
                        // ToString, so DBNull becomes an empty string before Trim.
                        slnParams.ID = (int)drParams[ID];
                        slnParams.Name = drParams[Name].ToString().Trim();
                        // Description, like GlobalValue below, becomes null rather than an empty
                        // string when the column is DBNull.
                        slnParams.Description = drParams[Description] != DBNull.Value ? drParams[Description].ToString().Trim() : null;
                        slnParams.DataType = drParams[DataType].ToString().Trim();
                                                
                        slnParams.ParamDataType = new MetaDataType();
                        slnParams.ParamDataType.DataType = slnParams.DataType;
                        // ModelID, ProjectID and SolutionID are nullable: DBNull maps to null, and
                        // any other value is unboxed as an int.
                        slnParams.ModelId = drParams[ModelID] == DBNull.Value ? (int?)null : (int?)drParams[ModelID];                        
                        slnParams.ProjectId = drParams[ProjectID] == DBNull.Value ? (int?)null : (int?)drParams[ProjectID];
                        slnParams.SolutionId = drParams[SolutionID] == DBNull.Value ? (int?)null : (int?)drParams[SolutionID];
                        // ModelValue uses ToString, so a DBNull model value comes back as an empty
                        // string, not null.
                        slnParams.ModelValue = drParams[ModelValue].ToString().Trim();
                        slnParams.Inherited = drParams[Inherited] == DBNull.Value ? (bool?)null : (bool?)drParams[Inherited];
                        // TypeID feeds three fields: TypeId, the nested ParameterType id and
                        // GroupID; e.g. a stored 3 gives TypeId 3, ParamTypeId 3 and GroupID 3.
                        slnParams.TypeId = Convert.ToInt16(drParams[TypeID]);

                        slnParams.ParameterType = new MetaParamType();
                        slnParams.ParameterType.ParamTypeId = slnParams.TypeId;
                                                
                        slnParams.GroupID = drParams[TypeID] != DBNull.Value ? Convert.ToInt32(drParams[TypeID]) : 0;
                        slnParams.GlobalValue = drParams[GlobalValue] != DBNull.Value ? drParams[GlobalValue].ToString().Trim() : null;
                        baseParamsList.Add(slnParams);
                    }
                    // The list holds one SlnParam per row, in the order the procedure returned
                    // them.
                    return baseParamsList;
                }
            }
            // Reached when no table came back or the first table had no rows.
            return null;

        }

        /// <summary>
        /// Builds an SlnParam carrying only the given name and, when found, the global value from
        /// the all-levels procedure; it never returns null.
        /// </summary>
        public SlnParam GetAllLevelParams(string paramName, int id)
        {
            SlnParam slnParam = new SlnParam();
            slnParam.Name = paramName;
            
            // No Direction is set, so all three parameters use the SqlParameter default of Input.
            SqlParameter[] paramArray = { 
                                    new SqlParameter(paramParamName, SqlDbType.VarChar, 50),        //0                                
                                    new SqlParameter(paramID, SqlDbType.Int),            //1
                                    new SqlParameter(paramLevel, SqlDbType.VarChar, 10)                 //2
                                        };

            paramArray[0].Value = paramName;            
            paramArray[1].Value = id;
            // The level is always the string "Solution" in this class, matching the parameter
            // delete call.
            paramArray[2].Value = "Solution";

            
            dataAccessHelper.AddParameters(paramArray);
            DataSet ds = dataAccessHelper.ExecuteDataSet(SlnParamGetAllLevels, CommandType.StoredProcedure);

            // When no table or no row comes back, GlobalValue is left as the new SlnParam had it
            // and only Name is set.
            if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
            {
                DataTable dtParams = ds.Tables[0];

                if (dtParams != null && dtParams.Rows != null && dtParams.Rows.Count > 0)
                {
                    DataRow drParams = dtParams.Rows[0];

                    // Only the first row is read; a DBNull GlobalValue becomes null and any other
                    // value is trimmed text.
                    slnParam.GlobalValue = drParams[GlobalValue] != DBNull.Value ? drParams[GlobalValue].ToString().Trim() : null;
                }
            }

            // The caller always receives an object, with Name set from the argument whether or not
            // a row was found.
            return slnParam;
           
        }

    }
}
