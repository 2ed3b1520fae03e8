/*
 * Reads and writes projects through SQL Server stored procedures in the sln schema, using one
 * DataAccessHelper that each method fills with SqlParameter arrays before it runs a procedure. The
 * simple methods build their parameters, execute, and then either read back an output parameter or
 * map the first table of the returned DataSet onto SlnProject, PropertySet or SlnParam objects.
 * The AddProject and UpdateProject overloads that take lists begin a transaction on the helper and
 * reuse the single-project overloads for the project row. They then loop over parameters and
 * settings, clearing the helper's command parameters between procedure calls, and commit or roll
 * back at the end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using Insight.BusinessEntities;

namespace Insight.DataAccessLayer
{
    /// <summary>
    /// Each instance wraps one connection string and one helper, and every method goes through that
    /// helper. Parameters and a transaction begun by one call are therefore on the same object the
    /// next call uses, which is what lets the list-taking overloads run the single-project calls
    /// inside their transaction.
    /// </summary>
    public class DALProjects
    {
        #region Constants
        /// <summary>
        /// Stored procedure names, passed to the helper together with CommandType.StoredProcedure.
        /// The project procedures are private; the param, setting and all-levels procedures are
        /// public.
        /// </summary>
        private const string SlnProjectAdd = "[sln].[p_Project_Add]";
        private const string SlnProjectCopy = "[sln].[p_Project_Copy]";
        private const string SlnProjectDelete = "[sln].[p_Project_Delete]";
        private const string SlnProjectGet = "[sln].[p_Project_Get]";
        private const string SlnProjectGetModels = "[sln].[p_Project_GetModels]";
        private const string SlnProjectGetProperties = "[sln].[p_Project_GetProperties]";
        private const string SlnProjectSetLockStatus = "[sln].[p_Project_SetLockStatus]";
        private const string SlnProjectUpdate = "[sln].[p_Project_Update]";
        private const string SlnProjectGetAllParameters = "[sln].[p_Project_GetAllParameters]";
        public const string SlnParamAdd = "[sln].[p_Param_Add]";
        public const string SlnParamUpdate = "[sln].[p_Param_Update]";
        public const string SlnParamDelete = "[sln].[p_Param_Delete]";
        public const string SlnSettingsAdd = "[sln].[p_Insight_Setting_Add]";
        public const string SlnSettingsUpdate = "[sln].[p_Insight_Setting_Update]";
        public const string SlnParamGetAllLevels = "[sln].[p_Param_GetAllLevels]";
        /// <summary>
        /// Parameter names for the project procedures. With CommandType.StoredProcedure, SqlClient
        /// binds arguments by name, so each name must match the procedure's declared parameter.
        /// </summary>
        private const string paramProjectID = "@ProjectID";
        private const string paramProjectPropertyID = "@ProjectPropertyID";
        private const string paramActiveModelsCount = "@ActiveModelsCount";
        private const string paramDeletedModelsCount = "@DeletedModelsCount";
        private const string paramSolutionID = "@SolutionID";
        private const string paramProjectName = "@ProjectName";
        private const string paramProjectDescription = "@ProjectDescription";
        private const string paramProjectProperties = "@ProjectProperties";
        private const string paramUser = "@User";
        private const string paramProjectNameCopy = "@ProjectNameCopy";
        private const string paramDeletePermanantly = "@DeletePermanently";
        private const string paramIsLocked = "@IsLocked";
        /// <summary>
        /// Public parameter names used by the param add, update, delete and all-levels calls.
        /// </summary>
        public const string paramName = "@Name";
        public const string paramDescription = "@Description";
        public const string paramDataType = "@DataType";
        public const string paramTypeId = "@TypeId";
        public const string paramValue = "@Value";
        public const string paramModelId = "@ModelId";
        public const string paramInherited = "@Inherited";
        public const string paramParamId = "@ParamId";
        public const string paramLevel = "@Level";
        public const string paramID = "@ID";
        public const string paramParamName = "@ParamName";
        /// <summary>
        /// Parameter names for the setting procedures. Value and Level hold the same text as
        /// paramValue and paramLevel; the settings loops use these private copies.
        /// </summary>
        private const string SettingID = "@SettingID";
        private const string Value = "@Value";
        private const string TwoPartValue = "@TwoPartValue";
        private const string IsInherited = "@IsInherited";
        private const string Level = "@Level";

        #region Fields
        /// <summary>
        /// Column names read from result rows by the mapping methods. ProjectID is also used as a
        /// parameter name, without an @ prefix, in both settings loops.
        /// </summary>
        private const string ProjectID = "ProjectID";
        private const string ProjectName = "ProjectName";
        private const string ProjectDescription = "ProjectDescription";
        private const string LockedDate = "LockedDate";
        private const string LockedByUser = "LockedByUser";
        private const string CreatedDate = "CreatedDate";
        private const string CreatedByUser = "CreatedByUser";
        private const string ModifiedDate = "ModifiedDate";
        private const string ModifiedByUser = "ModifiedByUser";
        private const string DeletedDate = "DeletedDate";
        private const string ModelsCount = "ModelsCount";
        private const string ProjectPropertyID = "ProjectPropertyID";
        private const string PropertyName = "PropertyName";
        private const string PropertyDisplayName = "PropertyDisplayName";
        private const string PropertyDataType = "PropertyDataType";
        private const string PropertyValuesList = "PropertyValuesList";
        private const string PropertyValue = "PropertyValue";
        private const string ID = "ID";
        private const string Name = "Name";
        private const string Description = "Description";
        private const string DataType = "DataType";
        private const string TypeID = "TypeID";
        private const string ModelValue = "ModelValue";
        private const string ModelID = "ModelID";
        private const string SolutionID = "SolutionID";
        private const string Inherited = "Inherited";
        private const string GlobalValue = "GlobalValue";
        private const string SolutionInherited = "SolutionInherited";
        private const string SolutionValue = "SolutionValue";
        #endregion
        #endregion
        #region FieldDeclarations
        /// <summary>
        /// Kept so the list-taking methods can construct a DALParam for the same database.
        /// </summary>
        private string connectionString;
        /// <summary>
        /// Shared by every method on this instance, so command parameters and transaction state
        /// live here between calls.
        /// </summary>
        private DataAccessHelper dataAccessHelper;
        #endregion

        #region Constructor
        /// <summary>
        /// The helper is built from the same string that is stored, so both refer to the same
        /// database.
        /// </summary>
        public DALProjects(string _connectionString)
        {
            this.connectionString = _connectionString;
            this.dataAccessHelper = new DataAccessHelper(_connectionString);
        }
        #endregion

        #region GetProjectModels - DataSet
        /// <summary>
        /// To get the Project Model Details using project Id
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet GetProjectModels(int iProjectID)
        {
            // @ActiveModelsCount and @DeletedModelsCount are InputOutput but have no value set.
            // Only the DataSet is returned, so whatever the procedure writes into them stays on
            // this local array and is discarded.
            var parameters = new SqlParameter[]
            {
                new SqlParameter(paramProjectID, SqlDbType.Int)
                    {
                        Direction = ParameterDirection.Input,
						IsNullable = false,
                        Value = iProjectID
                    },                
                new SqlParameter(paramActiveModelsCount, SqlDbType.Int)
                    {
                        Direction = ParameterDirection.InputOutput,
						IsNullable = false
                    },                 
                new SqlParameter(paramDeletedModelsCount, SqlDbType.Int)
                    {
                        Direction = ParameterDirection.InputOutput,
						IsNullable = false
                    }              
            };

            dataAccessHelper.AddParameters(parameters);
            // The DataSet is returned as the helper produces it; the caller interprets its tables.
            return dataAccessHelper.ExecuteDataSet(SlnProjectGetModels, CommandType.StoredProcedure);
        }
        #endregion

     
        /// <summary>
        /// To add the project details
        /// </summary>
        public int AddProject(SlnProject slnProject)
        {
            // Parameter order matters: the new id is read back by index 5, the @ProjectID output,
            // so inserting a parameter earlier in the array would shift that index.
            var parameters = new SqlParameter[]
            {
                new SqlParameter(paramSolutionID, SqlDbType.Int)
                    {
                        // ProjectName is trimmed, so it must not be null. A null
                        // ProjectDescription is sent as an empty string, and @ProjectProperties is
                        // declared nullable with no value set. The -1 size declares varchar(max).
                        Direction = ParameterDirection.Input,
                        Value = slnProject.SolutionID
                    },
                new SqlParameter(paramProjectName, SqlDbType.VarChar, 100)
                    {
                        Direction = ParameterDirection.Input,
                        Value = slnProject.ProjectName.Trim()
                    },
                new SqlParameter(paramProjectDescription, SqlDbType.VarChar, -1)
                    {
                        Direction = ParameterDirection.Input,
                        Value = slnProject.ProjectDescription == null? string.Empty : slnProject.ProjectDescription
                    },           
                new SqlParameter(paramProjectProperties, SqlDbType.VarChar, -1)
                    {
                        Direction = ParameterDirection.Input,
                        IsNullable = true
                    },                    
                new SqlParameter(paramUser, SqlDbType.VarChar, 100)
                    {
                        Direction = ParameterDirection.Input,
                        Value = slnProject.CreatedByUser
                    },
                new SqlParameter(paramProjectID, SqlDbType.Int)
                    {
                        Direction = ParameterDirection.Output
                    }  
            };

            // KeepOpen is passed on this call, as on every call made inside the transactional
            // overloads. The list-taking AddProject runs this overload first.
            dataAccessHelper.AddParameters(parameters);
            dataAccessHelper.ExecuteNonQuery(SlnProjectAdd, CommandType.StoredProcedure, ConnectionState.KeepOpen);

            // The cast unboxes the output value, so if the procedure leaves @ProjectID as DBNull
            // the cast throws InvalidCastException. Example: the procedure sets 42, this returns
            // 42, and the caller stores it as the ProjectID.
            return (int)parameters[5].Value;
        }

        /// <summary>
        /// To add the project details along with the parameters
        /// </summary>
        public int AddProject(SlnProject slnProject, List<TreeGridBaseData> lstParameter, List<TreeGridBaseData> slnSettingList)
        {
            // All writes run in one transaction. Any exception rolls back the helper's transaction
            // and the method returns -1 instead of an id, so callers test for -1 rather than
            // catching.
            try
            {
                dataAccessHelper.BeginTransaction();

                // Writing the new id back into slnProject lets both loops below stamp it onto each
                // parameter and setting.
                slnProject.ProjectID = AddProject(slnProject);

                // A null or empty list skips its loop. The foreach casts each element to SlnParam,
                // so an element of another TreeGridBaseData type throws and triggers the rollback.
                if (lstParameter != null && lstParameter.Count > 0)
                {
                    DALParam DalParameter = new DALParam(connectionString);

                    foreach (SlnParam paramaterItem in lstParameter)
                    {
                        // Items already marked deleted are never inserted.
                        if (!paramaterItem.IsDeleted)
                        {
                            // The helper's command is shared, so its parameter collection is
                            // cleared before each insert. This stops the project's or the previous
                            // item's parameters from staying on it.
                            dataAccessHelper.Command.Parameters.Clear();
                            // This overwrites ProjectId on the caller's list item, not on a copy.
                            paramaterItem.ProjectId = slnProject.ProjectID;

                            // Name and DataType are trimmed, so both must be non-null. Description
                            // and ModelValue are sent as they are, and ModelId and SolutionId come
                            // straight from the item.
                            var parameters = new SqlParameter[]
                            {
                            new SqlParameter(paramName, SqlDbType.VarChar,
                                50)
                                {
                                    Direction = ParameterDirection.Input,
                                    Value = paramaterItem.Name.Trim()
                                },
                            new SqlParameter(paramDescription, SqlDbType.VarChar,
                                100)
                                {
                                    Direction = ParameterDirection.Input,
                                    Value =paramaterItem.Description
                                },
                            new SqlParameter(paramDataType, SqlDbType.VarChar,
                                10)
                                {
                                    Direction = ParameterDirection.Input,
                                    Value = paramaterItem.DataType.Trim()
                                },
                            new SqlParameter(paramTypeId, SqlDbType.SmallInt)
                            {
                                Direction = ParameterDirection.Input,
                                Value = paramaterItem.TypeId

                            },
                            new SqlParameter(paramValue, SqlDbType.VarChar, 100)
                            {
                                Direction = ParameterDirection.Input,
                                Value = paramaterItem.ModelValue
                            },                            
                            new SqlParameter(paramModelId, SqlDbType.Int)
                            {
                                Direction = ParameterDirection.Input,
                                Value = paramaterItem.ModelId
                            },

                            new SqlParameter(paramProjectID, SqlDbType.Int)
                            {
                                Direction = ParameterDirection.Input,
                                Value = paramaterItem.ProjectId
                            },
                            new SqlParameter(paramSolutionID, SqlDbType.Int)
                            {
                                Direction = ParameterDirection.Input,
                                Value = paramaterItem.SolutionId
                            },                            
                            new SqlParameter(paramInherited, SqlDbType.Bit)
                            {
                                Direction = ParameterDirection.Input,
                                Value = paramaterItem.Inherited
                            },

                            new SqlParameter(paramParamId, SqlDbType.Bit)
                            {
                                Direction = ParameterDirection.Output
                                
                            }  

                            };
                            dataAccessHelper.AddParameters(parameters);
                            // One insert per surviving item. The @ParamId output declared above is
                            // not read back.
                            dataAccessHelper.ExecuteNonQuery(SlnParamAdd, CommandType.StoredProcedure, ConnectionState.KeepOpen);
                        }
                    }

                }
                // Settings are written after all parameters. Each is stamped with the new project
                // id and the numeric Project level.
                if (slnSettingList != null && slnSettingList.Count > 0)
                {
                    foreach (SlnSetting settingItem in slnSettingList)
                    {
                        dataAccessHelper.Command.Parameters.Clear();
                        // As with parameters, this mutates the caller's setting object.
                        settingItem.ProjectId = slnProject.ProjectID;
                        // @Level here is the integer value of ELevel.Project, whereas the
                        // parameter delete in UpdateProject sends the enum's name as text.
                        var parameters = new SqlParameter[]
                            {
                            new SqlParameter(SettingID, SqlDbType.Int)
                                {
                                    Direction = ParameterDirection.Input,
                                    Value = settingItem.SettingId
                                },
                            new SqlParameter(ProjectID, SqlDbType.Int)
                                {
                                    Direction = ParameterDirection.Input,
                                    Value = settingItem.ProjectId
                                },
                              new SqlParameter(Value, SqlDbType.VarChar,
                                100)
                                {
                                    Direction = ParameterDirection.Input,
                                    Value =settingItem.ProjectValue
                                },
                            new SqlParameter(TwoPartValue, SqlDbType.VarChar,
                                100)
                                {
                                    Direction = ParameterDirection.Input,
                                    Value = settingItem.ProjectTwoPart
                                },

                            new SqlParameter(IsInherited, SqlDbType.Bit)
                                {
                                    Direction = ParameterDirection.Input,
                                    Value =settingItem.ProjectInherited
                                },
                            new SqlParameter(Level, SqlDbType.Int)
                            {
                                Direction = ParameterDirection.Input,
                                Value = (int)ELevel.Project
                            }
                            };
                        dataAccessHelper.AddParameters(parameters);
                        // The first failing setting insert jumps to the catch, so earlier inserts
                        // are rolled back with it.
                        dataAccessHelper.ExecuteNonQuery(SlnSettingsAdd, CommandType.StoredProcedure, ConnectionState.KeepOpen);
                    }

                }
                // Commit happens only after both loops finish. The id returned is the one assigned
                // to slnProject above.
                dataAccessHelper.CommitTransaction();
                return slnProject.ProjectID;


            }
            catch (Exception ex)
            {
                // The exception is not rethrown; -1 is the only failure signal the caller
                // receives.
                dataAccessHelper.RollbackTransaction();
                return -1;
            }
        }

        public int CopyProject(int solutionId, int projectId, string user)
        {
            var parameters = new SqlParameter[]
            {
                new SqlParameter(paramSolutionID, SqlDbType.Int)
                    {
                        Direction = ParameterDirection.Input,
                        Value = solutionId
                    },
                new SqlParameter(paramProjectID, SqlDbType.Int)
                    {
                        Direction = ParameterDirection.InputOutput,
                        Value = projectId
                    },
                new SqlParameter(paramUser, SqlDbType.VarChar, 100)
                    {
                        Direction = ParameterDirection.Input,
                        Value = user
                    },
                new SqlParameter(paramProjectNameCopy, SqlDbType.Int)
                    {
                        Direction = ParameterDirection.Input,
                        Value = 1
                    }
            };

            dataAccessHelper.AddParameters(parameters);
            dataAccessHelper.ExecuteNonQuery(SlnProjectCopy, CommandType.StoredProcedure);

            // Index 1 is @ProjectID. The unboxing cast throws if the procedure sets it to DBNull.
            return (int)parameters[1].Value;
        }

        /// <summary>
        /// Sends the project id, the deletePermanantly flag as a bit, and the user, then reads no
        /// result back.
        /// </summary>
        public void DeleteProject(int projectId, bool deletePermanantly, string user)
        {
            var parameters = new SqlParameter[]
            {
                new SqlParameter(paramProjectID, SqlDbType.Int)
                    {
                        Direction = ParameterDirection.Input,
                        Value = projectId
                    },
                new SqlParameter(paramDeletePermanantly, SqlDbType.Bit)
                    {
                        Direction = ParameterDirection.Input,
                        Value = deletePermanantly
                    },
                new SqlParameter(paramUser, SqlDbType.VarChar, 100)
                    {
                        Direction = ParameterDirection.Input,
                        Value = user
                    }
            };

            dataAccessHelper.AddParameters(parameters);
            dataAccessHelper.ExecuteNonQuery(SlnProjectDelete, CommandType.StoredProcedure, ConnectionState.KeepOpen);
        }

        /// <summary>
        /// Returns null when the procedure yields no table or no rows; otherwise it maps only the
        /// first row. Values pass through ToString and Trim before conversion, so SolutionID,
        /// ProjectID and CreatedDate must not be DBNull: DBNull becomes an empty string, which
        /// Convert.ToInt32 and Convert.ToDateTime reject with FormatException.
        /// </summary>
        public SlnProject GetSelectedProject(int projectId)
        {
            var parameter = new SqlParameter(paramProjectID, SqlDbType.Int)
            {
                Direction = ParameterDirection.Input,
                Value = projectId
            };

            dataAccessHelper.AddParameter(parameter);
            DataSet dataSet = dataAccessHelper.ExecuteDataSet(SlnProjectGet, CommandType.StoredProcedure);

            SlnProject slnProject = null;
            if (dataSet != null && dataSet.Tables != null && dataSet.Tables.Count > 0)
            {
                DataTable dataTable = dataSet.Tables[0];
                if (dataTable != null && dataTable.Rows != null && dataTable.Rows.Count > 0)
                {
                    DataRow dataRow = dataTable.Rows[0];
                    if (dataRow != null)
                    {
                        slnProject = new SlnProject();

                        slnProject.SolutionID = Convert.ToInt32(dataRow[SolutionID].ToString().Trim());
                        slnProject.ProjectID = Convert.ToInt32(dataRow[ProjectID].ToString().Trim());
                        slnProject.ProjectName = dataRow[ProjectName].ToString().Trim();
                        slnProject.ProjectDescription = dataRow[ProjectDescription].ToString().Trim();
                        // LockedDate and ModifiedDate map DBNull to null instead of converting.
                        slnProject.LockedDate = dataRow[LockedDate] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(dataRow[LockedDate].ToString().Trim());
                        // For text columns, DBNull becomes an empty string rather than null.
                        slnProject.LockedByUser = dataRow[LockedByUser].ToString().Trim();
                        slnProject.CreatedDate = Convert.ToDateTime(dataRow[CreatedDate].ToString().Trim());
                        slnProject.CreatedByUser = dataRow[CreatedByUser].ToString().Trim();
                        slnProject.ModifiedDate = dataRow[ModifiedDate] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(dataRow[ModifiedDate].ToString().Trim());
                        // ModifiedByUser is the only text field here that is not trimmed.
                        slnProject.ModifiedByUser = dataRow[ModifiedByUser].ToString();
                    }
                }
            }

            return slnProject;
        }

        /// <summary>
        /// Both filters are nullable: a null argument becomes a null Value on a parameter marked
        /// IsNullable. Returns null rather than an empty list when there are no rows, so callers
        /// must test for null before iterating.
        /// </summary>
        public List<PropertySet> GetProjectProperties(int? projectId, byte? projectPropertyId)
        {
            var parameters = new SqlParameter[]
            {
                new SqlParameter(paramProjectID, SqlDbType.Int)
                    {
                        Direction = ParameterDirection.Input,
                        IsNullable = true,
                        Value = projectId
                    },
                new SqlParameter(paramProjectPropertyID, SqlDbType.TinyInt)
                    {
                        Direction = ParameterDirection.Input,
                        IsNullable = true,
                        Value = projectPropertyId
                    }
            };

            dataAccessHelper.AddParameters(parameters);
            DataSet dataSet = dataAccessHelper.ExecuteDataSet(SlnProjectGetProperties, CommandType.StoredProcedure);

            List<PropertySet> propertySet = null;
            if (dataSet != null && dataSet.Tables != null && dataSet.Tables.Count > 0)
            {
                DataTable dataTable = dataSet.Tables[0];
                if (dataTable != null && dataTable.Rows != null && dataTable.Rows.Count > 0)
                {
                    propertySet = new List<PropertySet>();
                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        PropertySet paramSet = new PropertySet();

                        // PropertyID is parsed from text into a byte. Values outside 0 to 255
                        // throw OverflowException, and DBNull, turned into an empty string, throws
                        // FormatException. Example: "7" gives 7.
                        paramSet.PropertyID = Convert.ToByte(dataRow[ProjectPropertyID].ToString().Trim());
                        paramSet.PropertyName = dataRow[PropertyName].ToString().Trim();
                        paramSet.PropertyDisplayName = dataRow[PropertyDisplayName].ToString().Trim();
                        paramSet.PropertyDataType = dataRow[PropertyDataType].ToString().Trim();
                        paramSet.PropertyValuesList = dataRow[PropertyValuesList].ToString().Trim();
                        paramSet.PropertyValue = dataRow[PropertyValue].ToString().Trim();
                        // ModifiedDate is cast directly rather than parsed, so a non-null column
                        // value must already be a DateTime.
                        paramSet.ModifiedDate = dataRow[ModifiedDate] == DBNull.Value ? (DateTime?)null : (DateTime?)dataRow[ModifiedDate];

                        propertySet.Add(paramSet);

                    }
                }
            }

            return propertySet;
        }

        public void SetProjectLockStatus(int projectId, bool isLocked, string user)
        {
            var parameters = new SqlParameter[]
            {
                new SqlParameter(paramProjectID, SqlDbType.Int)
                    {
                        Direction = ParameterDirection.Input,
                        Value = projectId
                    },
                new SqlParameter(paramIsLocked, SqlDbType.Bit)
                    {
                        Direction = ParameterDirection.Input,
                        Value = isLocked
                    },
                new SqlParameter(paramUser, SqlDbType.VarChar, 50)
                    {
                        Direction = ParameterDirection.Input,
                        Value = user
                    }
            };

            dataAccessHelper.AddParameters(parameters);
            dataAccessHelper.ExecuteNonQuery(SlnProjectSetLockStatus, CommandType.StoredProcedure);
        }

        public void UpdateProject(int solutionId, int projectId, string projectName, string projectDescription, string projectProperties, string user)
        {
            var parameters = new SqlParameter[]
            {
                new SqlParameter(paramSolutionID, SqlDbType.Int)
                    {
                        Direction = ParameterDirection.Input,
                        Value = solutionId
                    },
                new SqlParameter(paramProjectID, SqlDbType.Int)
                    {
                        Direction = ParameterDirection.Input,
                        Value = projectId
                    },
                new SqlParameter(paramProjectName, SqlDbType.VarChar, 100)
                    {
                        Direction = ParameterDirection.Input,
                        Value = projectName
                    },
                new SqlParameter(paramProjectDescription, SqlDbType.VarChar, -1)
                    {
                        Direction = ParameterDirection.Input,
                        Value = projectDescription
                    },
                new SqlParameter(paramProjectProperties, SqlDbType.VarChar, -1)
                    {
                        Direction = ParameterDirection.Input,
                        Value = projectProperties
                    },
                new SqlParameter(paramUser, SqlDbType.VarChar, 50)
                    {
                        Direction = ParameterDirection.Input,
                        Value = user
                    }
            };

            dataAccessHelper.AddParameters(parameters);
            dataAccessHelper.ExecuteNonQuery(SlnProjectUpdate, CommandType.StoredProcedure);
        }

        public void UpdateProject(SlnProject slnProject)
        {
            var parameters = new SqlParameter[]
            {
                new SqlParameter(paramSolutionID, SqlDbType.Int)
                    {
                        Direction = ParameterDirection.Input,
                        Value = slnProject.SolutionID
                    },
                new SqlParameter(paramProjectID, SqlDbType.Int)
                    {
                        Direction = ParameterDirection.Input,
                        Value = slnProject.ProjectID
                    },
                new SqlParameter(paramProjectName, SqlDbType.VarChar, 100)
                    {
                        Direction = ParameterDirection.Input,
                        Value =  slnProject.ProjectName.Trim()
                    },
                new SqlParameter(paramProjectDescription, SqlDbType.VarChar, -1)
                    {
                        Direction = ParameterDirection.Input,
                        Value = slnProject.ProjectDescription == null? string.Empty : slnProject.ProjectDescription
                    },
                new SqlParameter(paramProjectProperties, SqlDbType.VarChar, -1)
                    {
                        Direction = ParameterDirection.Input,
                        IsNullable = true
                    },
                new SqlParameter(paramUser, SqlDbType.VarChar, 50)
                    {
                        Direction = ParameterDirection.Input,
                        Value = slnProject.ModifiedByUser.Trim()
                    }
            };

            dataAccessHelper.AddParameters(parameters);
            dataAccessHelper.ExecuteNonQuery(SlnProjectUpdate, CommandType.StoredProcedure, ConnectionState.KeepOpen);
        }

       
        public void UpdateProject(SlnProject slnProject, List<TreeGridBaseData> lstParameter,List<TreeGridBaseData> slnSettingList)
        {
            try
            {
                // The transaction begins before the project update, so the row change and all
                // parameter and setting changes commit or roll back together.
                dataAccessHelper.BeginTransaction();

                //To update the project details
                UpdateProject(slnProject);


                if (lstParameter != null && lstParameter.Count > 0)
                {
                    //Loop through each parameter
                    DALParam DalParameter = new DALParam(connectionString);
                    // Each element is cast to SlnParam; an element of another type throws and
                    // leads to rollback and rethrow.
                    foreach (SlnParam paramaterItem in lstParameter)
                    {
                        //Add the parameters
                        if (paramaterItem.ID == 0 && !paramaterItem.IsDeleted)
                        {
                            // As in AddProject, the shared command is cleared and the item's
                            // ProjectId restamped before the insert.
                            dataAccessHelper.Command.Parameters.Clear();
                            paramaterItem.ProjectId = slnProject.ProjectID;

                            // The same parameter set as the insert in AddProject, with Name and
                            // DataType trimmed, so both must be non-null.
                            var parameters = new SqlParameter[]
                                {
                                    new SqlParameter(paramName, SqlDbType.VarChar,
                                                     50)
                                        {
                                            Direction = ParameterDirection.Input,
                                            Value = paramaterItem.Name.Trim()
                                        },
                                    new SqlParameter(paramDescription, SqlDbType.VarChar,
                                                     100)
                                        {
                                            Direction = ParameterDirection.Input,
                                            Value =paramaterItem.Description
                                        },
                                    new SqlParameter(paramDataType, SqlDbType.VarChar,
                                                     10)
                                        {
                                            Direction = ParameterDirection.Input,
                                            Value = paramaterItem.DataType.Trim()
                                        },
                                    new SqlParameter(paramTypeId, SqlDbType.SmallInt)
                                    {
                                        Direction = ParameterDirection.Input,
                                        Value = paramaterItem.TypeId

                                    },
                                    new SqlParameter(paramValue, SqlDbType.VarChar, 100)
                                    {
                                        Direction = ParameterDirection.Input,
                                        Value = paramaterItem.ModelValue
                                    },                            
                                    new SqlParameter(paramModelId, SqlDbType.Int)
                                    {
                                        Direction = ParameterDirection.Input,
                                        Value = paramaterItem.ModelId
                                    },

                                    new SqlParameter(paramProjectID, SqlDbType.Int)
                                    {
                                        Direction = ParameterDirection.Input,
                                        Value = paramaterItem.ProjectId
                                    },
                                    new SqlParameter(paramSolutionID, SqlDbType.Int)
                                    {
                                        Direction = ParameterDirection.Input,
                                        Value = paramaterItem.SolutionId
                                    },                            
                                    new SqlParameter(paramInherited, SqlDbType.Bit)
                                    {
                                        Direction = ParameterDirection.Input,
                                        Value = paramaterItem.Inherited
                                    },
                                    new SqlParameter(paramParamId, SqlDbType.Bit)
                                    {
                                        Direction = ParameterDirection.Output
                                    }
                                };

                            dataAccessHelper.AddParameters(parameters);
                            dataAccessHelper.ExecuteNonQuery(SlnParamAdd, CommandType.StoredProcedure, ConnectionState.KeepOpen);
                        }
                        //To delete the params
                        else if (paramaterItem.IsDeleted)
                        {
                            // The delete identifies the param only by ID and sends @Level as the
                            // text name of ELevel.Project, not its number.
                            var parameters = new SqlParameter[]
                                {
                                    new SqlParameter(paramParamId, SqlDbType.Int)
                                        {
                                            Direction = ParameterDirection.Input,
                                            Value = paramaterItem.ID
                                        },
                                    new SqlParameter(paramLevel, SqlDbType.VarChar, 10)
                                        {
                                            Direction = ParameterDirection.Input,
                                            Value = ELevel.Project.ToString()
                                        }
                                };

                            dataAccessHelper.AddParameters(parameters);
                            dataAccessHelper.ExecuteNonQuery(SlnParamDelete, CommandType.StoredProcedure, ConnectionState.KeepOpen);
                        }
                        //To update the params
                        else
                        {
                            // The update sends Name and DataType untrimmed and carries no model,
                            // project or solution id. It rewrites only the row identified by ID.
                            var parameters = new SqlParameter[]
                                {
                                    new SqlParameter(paramParamId, SqlDbType.Int)
                                        {
                                            Direction = ParameterDirection.Input,
                                            Value = paramaterItem.ID
                                        },
                                    new SqlParameter(paramName, SqlDbType.VarChar,
                                                     50)
                                        {
                                            Direction = ParameterDirection.Input,
                                            Value = paramaterItem.Name
                                        },
                                    new SqlParameter(paramDescription, SqlDbType.VarChar,
                                                     100)
                                        {
                                            Direction = ParameterDirection.Input,
                                            Value = paramaterItem.Description
                                        },
                                    new SqlParameter(paramDataType, SqlDbType.VarChar,
                                                     10)
                                        {
                                            Direction = ParameterDirection.Input,
                                            Value = paramaterItem.DataType
                                        },
                                    new SqlParameter(paramTypeId, SqlDbType.SmallInt)
                                        {
                                            Direction = ParameterDirection.Input,
                                            Value = paramaterItem.TypeId
                                        },
                                    new SqlParameter(paramValue, SqlDbType.VarChar, 100)
                                        {
                                            Direction = ParameterDirection.Input,
                                            Value = paramaterItem.ModelValue
                                        },
                                    new SqlParameter(paramInherited, SqlDbType.Bit)
                                        {
                                            Direction = ParameterDirection.Input,
                                            Value = paramaterItem.Inherited
                                        }
                                };

                            dataAccessHelper.AddParameters(parameters);
                            dataAccessHelper.ExecuteNonQuery(SlnParamUpdate, CommandType.StoredProcedure, ConnectionState.KeepOpen);
                        }

                    }
                }
                    // Settings here always go through the update procedure, never the add one.
                    // Each is stamped with this project's id and the numeric Project level.
                    if (slnSettingList != null && slnSettingList.Count > 0)
                    {
                        foreach (SlnSetting settingItem in slnSettingList)
                        {
                            dataAccessHelper.Command.Parameters.Clear();
                            settingItem.ProjectId = slnProject.ProjectID;
                            var parameters = new SqlParameter[]
                            {
                            new SqlParameter(SettingID, SqlDbType.Int)
                                {
                                    Direction = ParameterDirection.Input,
                                    Value = settingItem.SettingId
                                },
                            new SqlParameter(ProjectID, SqlDbType.Int)
                                {
                                    Direction = ParameterDirection.Input,
                                    Value = settingItem.ProjectId
                                },
                              new SqlParameter(Value, SqlDbType.VarChar,
                                100)
                                {
                                    Direction = ParameterDirection.Input,
                                    Value =settingItem.ProjectValue
                                },
                            new SqlParameter(TwoPartValue, SqlDbType.VarChar,
                                100)
                                {
                                    Direction = ParameterDirection.Input,
                                    Value = settingItem.ProjectTwoPart
                                },

                            new SqlParameter(IsInherited, SqlDbType.Bit)
                                {
                                    Direction = ParameterDirection.Input,
                                    Value =settingItem.ProjectInherited
                                },
                            new SqlParameter(Level, SqlDbType.Int)
                            {
                                Direction = ParameterDirection.Input,
                                Value = (int)ELevel.Project
                            }
                            };
                            dataAccessHelper.AddParameters(parameters);
                            dataAccessHelper.ExecuteNonQuery(SlnSettingsUpdate, CommandType.StoredProcedure, ConnectionState.KeepOpen);
                        }

                    }

                    // Reached only when the project update and every parameter and setting call
                    // succeeded.
                    dataAccessHelper.CommitTransaction();


            }
            catch (Exception)
            {
                // After rollback the exception is passed on, so callers know the update was not
                // stored.
                dataAccessHelper.RollbackTransaction();
                throw;
            }

        }

        /// <summary>
        /// To get the Project Parameters and Settings
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns>list of Tree Grid base data class</returns>
        public List<TreeGridBaseData> GetProjectParameters(int projectId)
        {
  
             // Only @ProjectID is sent; each row of the first returned table becomes one SlnParam.
             var  parameter = new SqlParameter(paramProjectID, SqlDbType.Int)
            {
                Direction = ParameterDirection.Input,
                Value = projectId
            };

            dataAccessHelper.AddParameter(parameter);
            DataSet dataSet = dataAccessHelper.ExecuteDataSet(SlnProjectGetAllParameters, CommandType.StoredProcedure);

            // Returns null when there is no table or the first table has no rows. Otherwise it
            // returns a list with one SlnParam per row, in row order.
            if (dataSet != null && dataSet.Tables != null && dataSet.Tables.Count > 0)
            {
                DataTable dataTable = dataSet.Tables[0];

                List<TreeGridBaseData> lstTreeGridUser = new List<TreeGridBaseData>();
                if (dataTable != null && dataTable.Rows != null && dataTable.Rows.Count > 0)
                {

                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        SlnParam paramItem = new SlnParam();
                        // ID is unboxed directly, so the column must be a non-null int. ModelID,
                        // ProjectID, SolutionID and Inherited map DBNull to null.
                        paramItem.ID = (int)dataRow[ID];
                        paramItem.Name = dataRow[Name].ToString().Trim();
                        // Description, GlobalValue and SolutionValue keep DBNull as null, whereas
                        // Name, DataType and ModelValue turn it into an empty string.
                        paramItem.Description = dataRow[Description] != DBNull.Value ? dataRow[Description].ToString().Trim() : null;
                        paramItem.DataType = dataRow[DataType].ToString().Trim();
                        paramItem.ModelId = dataRow[ModelID] == DBNull.Value ? (int?)null : (int?)dataRow[ModelID];
                        paramItem.ProjectId = dataRow[ProjectID] == DBNull.Value ? (int?)null : (int?)dataRow[ProjectID];
                        paramItem.SolutionId = dataRow[SolutionID] == DBNull.Value ? (int?)null : (int?)dataRow[SolutionID];
                        paramItem.ModelValue = dataRow[ModelValue].ToString().Trim();
                        paramItem.Inherited = dataRow[Inherited] == DBNull.Value ? (bool?)null : (bool?)dataRow[Inherited];
                        // The TypeID column feeds TypeId, the new ParameterType's ParamTypeId, and
                        // GroupID. Only GroupID checks for DBNull, falling back to 0. Example: a
                        // TypeID of 3 gives TypeId 3, ParamTypeId 3 and GroupID 3.
                        paramItem.TypeId = Convert.ToInt16(dataRow[TypeID]);
                        paramItem.ParameterType = new MetaParamType();
                        paramItem.ParameterType.ParamTypeId = paramItem.TypeId;
                        paramItem.GroupID = dataRow[TypeID] != DBNull.Value ? Convert.ToInt32(dataRow[TypeID]) : 0;
                        paramItem.GlobalValue = dataRow[GlobalValue] != DBNull.Value ? dataRow[GlobalValue].ToString().Trim() : null;
                        paramItem.SolutionInherited = dataRow[SolutionInherited] == DBNull.Value ? (bool?)null : (bool?)dataRow[SolutionInherited];
                        paramItem.SolutionValue = dataRow[SolutionValue] != DBNull.Value ? dataRow[SolutionValue].ToString().Trim() : null;
                       

                        lstTreeGridUser.Add(paramItem);
                    }

                    return lstTreeGridUser;
                }
              
            }
           return null;
        }


        /// <summary>
        /// Looks up one parameter by name at project level. It returns an SlnParam with only Name,
        /// SolutionInherited, SolutionValue and GlobalValue taken from the lookup. An object is
        /// always returned: with no rows, only Name is assigned.
        /// </summary>
        public SlnParam GetAllLevelParams(string paramName, int id)
        {
            SlnParam param = new SlnParam();
            param.Name = paramName;
            // The argument paramName hides the class constant of the same name, so here it is the
            // looked-up text, and the SQL name comes from paramParamName. All three parameters
            // keep the default Input direction, and @Level carries the text name of
            // ELevel.Project.
            var parameters = new SqlParameter[]
            {
                new SqlParameter(paramParamName,SqlDbType.VarChar,50)
                { 
            Value=paramName
                },
                new SqlParameter(paramID,SqlDbType.Int)
                {
                  Value =id
                },
                new SqlParameter(paramLevel,SqlDbType.VarChar,10)
                {
                   Value=ELevel.Project.ToString()
                }
            };
            dataAccessHelper.AddParameters(parameters);


            DataSet dataSet = dataAccessHelper.ExecuteDataSet(SlnParamGetAllLevels,CommandType.StoredProcedure);
           

            if (dataSet != null && dataSet.Tables != null && dataSet.Tables.Count > 0)
            {
                DataTable dataTable = dataSet.Tables[0];

                if (dataTable != null && dataTable.Rows != null && dataTable.Rows.Count > 0)
                {

                    // Only the first row is read; any further rows are ignored.
                    DataRow dataRow = dataTable.Rows[0];
                    param.SolutionInherited = dataRow[SolutionInherited] == DBNull.Value ? (bool?)null : (bool?)dataRow[SolutionInherited];
                    param.SolutionValue = dataRow[SolutionValue] != DBNull.Value ? dataRow[SolutionValue].ToString().Trim() : null;
                    param.GlobalValue = dataRow[GlobalValue] != DBNull.Value ? dataRow[GlobalValue].ToString().Trim() : null;
                    
                }

            }

            return param;
        }
    }
}
