/*
 * Wraps stored procedures and a few direct queries that manage model actions. These cover
 * creating, reading, updating, copying, reordering and deleting actions, their parent/child
 * hierarchy, column metadata, preview settings and log information. Most public methods build a
 * SqlParameter array, register it on the one DataAccessHelper created from the constructor's
 * connection string, and execute a procedure. The result then reaches the caller in one of three
 * ways: as output parameter values, as entities mapped from the first result table, or as the raw
 * DataSet. CreateNewDestinationTable and CreateLogTable bypass the helper and open their own
 * SqlConnection to run text commands. GetParentModelActionID and GetChildModelActionID query
 * sln.ModelActionHierarchy directly, and CanDeleteThisModelAction builds on the child lookup.
 */
using System;
using System.Collections.Generic;
using Insight.BusinessEntities;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
namespace Insight.DataAccessLayer
{
    public class DALModelActions
    {
        /// <summary>
        /// Fully qualified procedure names in the sln schema. Each is passed as command text
        /// together with CommandType.StoredProcedure. They are public, so other code can name the
        /// same procedures.
        /// </summary>
        public const string SlnActionGetNewName = "[sln].[p_Action_GetNewName]";
        public const string SlnSingleConnectionNameGet = "[sln].[p_GetSingleConnectionName]";
        public const string SlnSingleConnectionNameForLoggingGet = "[sln].[p_GetSingleConnetionLog]";
        public const string SlnActionSettingGet = "[sln].[p_ActionSetting_Get]";
        public const string SlnActionAdd = "[sln].[p_Action_Add]";
        public const string SlnActionUpdate = "[sln].[p_Action_Update]";
        public const string SlnActionDelete = "[sln].[p_Action_Delete]";
        public const string SlnActionGet = "[sln].[p_Action_Get]";
        public const string SlnActionGetProperties = "[sln].[p_Action_GetProperties]";
        public const string SlnDestinationTableAdd = "[sln].[p_DestinationTable_Add]";
        public const string SlnDestinationTableDelete = "[sln].[p_DestinationTable_Delete]";
        public const string SlnModelActionOrderUpdate = "[sln].[p_ModelActionOrder_Update]";
        public const string SlnModelActionColumnInfoGet = "[sln].[p_ModelActionColumnInfo_Get]";
        public const string SlnActionAddParent = "[sln].[p_Action_AddParent]";
        public const string SlnActionOrderReset = "[sln].[p_ModelActionOrder_Reset]";
        public const string SlnActionGetParameters = "[sln].[p_Action_GetParameters]";
        public const string SlnActionAddNewColumn = "[sln].[p_ModelAction_AddNewColumn]";
        public const string SlnBuildPreviewHierarchy = "[sln].[p_Build_Preview_Hierarchy]";
        public const string SlnSettingGetConnection = "[sln].[p_Setting_GetConnection]";
        public const string SlnActionGetPreviewTable = "[sln].[p_Action_GetPreviewTable]";
        public const string SlnActionGetRowsToDisplay = "[sln].[p_Action_GetRowsToDisplay]";
        public const string SlnActionGetDownStreamActions = "[sln].[p_Action_GetDownStreamActions]";
        public const string SlnActionUpdateColumnInfo = "[sln].[p_Action_UpdateColumnInfo]";
        public const string SlnModelActionColumnInfoGetSelected = "[sln].[p_ModelActionColumnInfo_GetSelected]";
        public const string SlnActionUpdateProperty = "[sln].[p_Action_UpdateProperty]";
        public const string SlnActionLatestPreivew = "[sln].[p_Action_IsLatestPreviewed]";

        /// <summary>
        /// These strings must match the procedures' declared parameter names exactly, including the
        /// @ prefix. With CommandType.StoredProcedure, SqlClient binds parameters by name, not by
        /// their position in the array.
        /// </summary>
        private const string paramModelID = "@ModelID";
        private const string paramSettingValue = "@SettingValue";
        private const string paramActionID = "@ActionID";
        private const string paramSelectedTableName = "@SelectedTableName";
        private const string paramNewActionName = "@NewActionName";
        private const string paramModelActionName = "@ModelActionName";
        private const string paramModelActionDescription = "@ModelActionDescription";
        private const string paramUser = "@User";
        private const string paramModelActionProperties = "@ModelActionProperties";
        private const string paramParentModelActionID = "@ParentModelActionID";
        private const string paramParentModelActionIDSec = "@ParentModelActionIDSec";
        private const string paramModelActionID = "@ModelActionID";
        private const string paramActionName = "@ActionName";
        private const string paramActionDescription = "@ActionDescription";
        private const string paramActionProperties = "@ActionProperties";
        private const string paramActionPropertyID = "@ActionPropertyID";
        private const string paramDatabaseName = "@DatabaseName";
        private const string paramTableSchema = "@TableSchema";
        private const string paramTableName = "@TableName";
        private const string paramModelActionOrderRowAddedParent = "@ModelActionOrderRowAddedParent";
        private const string paramModelActionOrderRowDrag = "@ModelActionOrderRowDrag";
        private const string paramModelActionIDRowAdded = "@ModelActionIDRowAdded";
        private const string paramRowAdded = "@RowAdded";
        private const string paramModelActionOrderLast = "@ModelActionOrderLast";
        private const string paramColumns = "@Columns";
        private const string paramNewOrder = "@NewOrder";
        private const string paramTypeID = "@TypeID";
        private const string paramSingleConnectionName = "@ConnectionName";
        private const string paramSrcModelActionID = "@SrcModelActionID";
        private const string paramPreviewOption = "@PreviewOption";
        private const string paramConnectionString = "@ConnectionString";
        private const string paramPreviewTable = "@PreviewTable";
        private const string paramRowsToDisplay = "@RowsToDisplay";
        private const string paramColumnName = "@ColumnName";

        /// <summary>
        /// Inputs of UpdateLogInfo, each sent there as VarChar(max).
        /// </summary>
        private const string paramLogTableScript = "@LogTableScript";
        private const string paramLogColumnMap = "@LogColumnMap";
        private const string paramSsisExp = "@SsisExp";

        /// <summary>
        /// Upper-case names that mirror INFORMATION_SCHEMA.COLUMNS. UpdateSourceStructure sends one
        /// column's metadata under these names, and the column-info readers read result columns of
        /// the same spelling without the @.
        /// </summary>
        private const string paramInfoTableSchema = "@TABLE_SCHEMA";
        private const string paramInfoTableName = "@TABLE_NAME";
        private const string paramInfoColumnName = "@COLUMN_NAME";
        private const string paramInfoDataType = "@DATA_TYPE";
        private const string paramInfoColumnDefault = "@COLUMN_DEFAULT";
        private const string paramInfoIsNullable = "@IS_NULLABLE";
        private const string paramInfoCharacterMaximumLength = "@CHARACTER_MAXIMUM_LENGTH";
        private const string paramInfoNumericPrecision = "@NUMERIC_PRECISION";
        private const string paramInfoNumericPrecisionRadix = "@NUMERIC_PRECISION_RADIX";
        private const string paramInfoNumericScale = "@NUMERIC_SCALE";
        private const string paramInfoAliasName = "@ALIAS_NAME";

        /// <summary>
        /// Used only by UpdateColumnInfo, which sends a parent and a child action ID.
        /// </summary>
        private const string paramParentActionID ="@ParentActionID";
        private const string paramChildActionID ="@ChildActionID";

        #region Constants
        /// <summary>
        /// Result-set column names used to index DataRow values. Unlike the parameter constants
        /// above, they carry no @ prefix.
        /// </summary>
        private const string ModelID = "ModelID";
        private const string ActionID = "ActionID";
        private const string ModelActionID = "ModelActionID";
        private const string ModelActionName = "ModelActionName";
        private const string ModelActionDescription = "ModelActionDescription";
        private const string ModelActionOrder = "ModelActionOrder";
        private const string CreatedDate = "CreatedDate";
        private const string CreatedByUser = "CreatedByUser";
        private const string ModifiedDate = "ModifiedDate";
        private const string ModifiedByUser = "ModifiedByUser"; 
        /// <summary>
        /// The one procedure in the meta schema. GetModelActionLogicProperties calls it.
        /// </summary>
        private const string MetaActionGetLogicProperties = "[meta].[p_Action_GetLogicProperties]";
        public const string SlnModelActionGetSourceAndDestination = "[sln].[p_ModelAction_GetSourceAndDestination]";
        public const string SlnModelActionCopy = "[sln].[P_ModelAction_Copy]";
        public const string SlnModelActionUpdateHierarchy = "[sln].[p_ModelAction_UpdateChildHierarchy]";
        private const string paramNewActionID = "@NewActionID";
        private const string ID = "ID";
        private const string Name = "Name";
        private const string ModelValue = "ModelValue";
        private const string slnModelActionPasteHierarchyGet = "[sln].[p_ModelAction_PasteHierarchy_Get]";
        /// <summary>
        /// The copied and pasted ID lists each travel as one NVarChar(256) string, not as a table
        /// or array parameter.
        /// </summary>
        private const string paramCopiedActionIDs = "@CopiedActionIDList";
        private const string paramPastedActionIDs = "@PastedActionIDList";
        private const string paramLasttModelActionID = "@LastModelActionID";
        public const string SlnModelActionUpdateHierarchy_CopyPaste = "[sln].[p_ModelAction_SetHierarchy_Paste]";

        private const string SlnDeleteModelActionWithHierarchy = "[sln].[p_ModelAction_DeleteChildHierarchy]";
        private const string SlnDeleteParentModelActionOnly = "[sln].[p_ModelAction_DeleteParentOnly]";
        private const string ParentActionID = "ParentActionID";
        private const string ChildActionID = "ChildActionID";
        private const string ActionName = "ActionName";
        private const string PreviewOption = "@PreviewOption";
        /// <summary>
        /// Despite sitting in the column-name region, this carries an @ prefix. IsActionsUpdated
        /// uses it as the name of its output bit parameter.
        /// </summary>
        private const string IsPreview = "@IsPreview";


        #endregion 

        /// <summary>
        /// The single helper that every procedure-based method shares. Each method first registers
        /// its parameters with AddParameter or AddParameters and then executes on the same
        /// instance, so those two calls must stay in that order.
        /// </summary>
        private DataAccessHelper dataAccessHelper;
        /// <summary>
        /// The connection string goes only to the helper. CreateNewDestinationTable and
        /// CreateLogTable build their own connections and do not use it.
        /// </summary>
        public DALModelActions(string connectionString)
        {
            this.dataAccessHelper = new DataAccessHelper(connectionString);
        }

        /// <summary>
        /// Checks whether actions are updated, since there are last preview
        /// </summary>
        public bool IsActionsUpdated(int iModelID,int iActionID,int previewOption)
        {
            // Three integer inputs and one output bit. The procedure writes @IsPreview, and the
            // code reads it back from the same SqlParameter object after execution.
            SqlParameter[] paramArray = new SqlParameter[4];
            paramArray[0] = new SqlParameter(paramModelID, SqlDbType.Int);
            paramArray[0].Direction = ParameterDirection.Input;
            paramArray[0].Value = iModelID;

            paramArray[1] = new SqlParameter(ModelActionID, SqlDbType.Int);
            paramArray[1].Direction = ParameterDirection.Input;
            paramArray[1].Value = iActionID;
            
            paramArray[2] = new SqlParameter(paramPreviewOption, SqlDbType.Int);
            paramArray[2].Direction = ParameterDirection.Input;
            paramArray[2].Value = previewOption;

            // Output-only, so no Value is assigned here. The procedure supplies it.
            paramArray[3] = new SqlParameter(IsPreview, SqlDbType.Bit);
            paramArray[3].Direction = ParameterDirection.Output;

            dataAccessHelper.AddParameters(paramArray);
            dataAccessHelper.ExecuteNonQuery(SlnActionLatestPreivew, CommandType.StoredProcedure);
            // This is an unboxing cast, so the procedure must set the bit. A database NULL arrives
            // as DBNull.Value, and the cast to bool then throws InvalidCastException.
            return (bool)paramArray[3].Value;
        }

        /// <summary>
        /// Sends the model, the action and the selected table name, and reads a generated name from
        /// the VarChar(100) output. The output is trimmed before it is returned.
        /// </summary>
        public string GetNewModelActionName(int iModelID, int iActionID, string strTableName)
        {
            SqlParameter[] paramArray = new SqlParameter[4];
            paramArray[0] = new SqlParameter(paramModelID, SqlDbType.Int);
            paramArray[0].Direction = ParameterDirection.Input;
            paramArray[0].Value = iModelID;

            paramArray[1] = new SqlParameter(paramActionID, SqlDbType.Int);
            paramArray[1].Direction = ParameterDirection.Input;
            paramArray[1].Value = iActionID;

            paramArray[2] = new SqlParameter(paramSelectedTableName, SqlDbType.VarChar, 100);
            paramArray[2].Direction = ParameterDirection.Input;
            paramArray[2].Value = strTableName;

            paramArray[3] = new SqlParameter(paramNewActionName, SqlDbType.VarChar, 100);
            paramArray[3].Direction = ParameterDirection.Output;

            dataAccessHelper.AddParameters(paramArray);
            dataAccessHelper.ExecuteNonQuery(SlnActionGetNewName, CommandType.StoredProcedure);
            // A DBNull output turns into an empty string through ToString, so the caller gets ""
            // rather than null when no name is produced.
            return paramArray[3].Value.ToString().Trim();
        }

        public string GetSingleConnectionName(int iModelID)
        {
            SqlParameter[] paramArray = new SqlParameter[2];
            paramArray[0] = new SqlParameter(paramModelID, SqlDbType.Int);
            paramArray[0].Direction = ParameterDirection.Input;
            paramArray[0].Value = iModelID;

            paramArray[1] = new SqlParameter(paramSingleConnectionName, SqlDbType.VarChar, 100);
            paramArray[1].Direction = ParameterDirection.Output;

            dataAccessHelper.AddParameters(paramArray);
            dataAccessHelper.ExecuteNonQuery(SlnSingleConnectionNameGet, CommandType.StoredProcedure);
            return paramArray[1].Value.ToString().Trim();
        }

        public string GetSingleConnectionNameForLogging(int iModelID)
        {
            SqlParameter[] paramArray = new SqlParameter[2];
            paramArray[0] = new SqlParameter(paramModelID, SqlDbType.Int);
            paramArray[0].Direction = ParameterDirection.Input;
            paramArray[0].Value = iModelID;

            paramArray[1] = new SqlParameter(paramSingleConnectionName, SqlDbType.VarChar, 100);
            paramArray[1].Direction = ParameterDirection.Output;

            dataAccessHelper.AddParameters(paramArray);
            dataAccessHelper.ExecuteNonQuery(SlnSingleConnectionNameForLoggingGet, CommandType.StoredProcedure);
            return paramArray[1].Value.ToString().Trim();
        }

        /// <summary>
        /// Looks up a setting value for one action property within a model. The value is read from
        /// a VarChar(250) output and trimmed, and DBNull becomes "".
        /// </summary>
        public string GetGlobalSettingsValue(int actionPropertyID, int modelID)
        {
            SqlParameter[] paramArray = new SqlParameter[3];
            paramArray[0] = new SqlParameter(paramActionPropertyID, SqlDbType.Int);
            paramArray[0].Direction = ParameterDirection.Input;
            paramArray[0].Value = actionPropertyID;

            paramArray[1] = new SqlParameter(paramModelID, SqlDbType.Int);
            paramArray[1].Direction = ParameterDirection.Input;
            paramArray[1].Value = modelID;

            paramArray[2] = new SqlParameter(paramSettingValue, SqlDbType.VarChar, 250);
            paramArray[2].Direction = ParameterDirection.Output;

            dataAccessHelper.AddParameters(paramArray);
            dataAccessHelper.ExecuteNonQuery(SlnActionSettingGet, CommandType.StoredProcedure);
            return paramArray[2].Value.ToString().Trim();
        }

        public int AddModelAction(int iModelID, short iActionID, string strActionName, string strActionDescription,
            string strUser, string strActionProperties, int iParentModelActionIDLeft, int? iParentModelActionIDRight
            ,int? iModelActionID)
        {
            // Nine parameters map the method arguments onto p_Action_Add. The last one,
            // @ModelActionID, is InputOutput: the caller passes an existing ID or null, and
            // whatever the procedure leaves there is returned.
            SqlParameter[] paramArray = new SqlParameter[9];
            paramArray[0] = new SqlParameter(paramModelID, SqlDbType.Int);
            paramArray[0].Direction = ParameterDirection.Input;
            paramArray[0].IsNullable = false;
            paramArray[0].Value = iModelID;

            // The action ID is a short but is sent as TinyInt, so only values 0 through 255 fit.
            // Anything outside that range fails when the command converts the parameter.
            paramArray[1] = new SqlParameter(paramActionID, SqlDbType.TinyInt);
            paramArray[1].Direction = ParameterDirection.Input;
            paramArray[1].IsNullable = false;
            paramArray[1].Value = iActionID;

            paramArray[2] = new SqlParameter(paramModelActionName, SqlDbType.VarChar, 100);
            paramArray[2].Direction = ParameterDirection.Input;
            paramArray[2].IsNullable = false;
            paramArray[2].Value = strActionName;

            // Size -1 declares VarChar(max) for the description and, below, for the properties
            // text.
            paramArray[3] = new SqlParameter(paramModelActionDescription, SqlDbType.VarChar, -1);
            paramArray[3].Direction = ParameterDirection.Input;
            paramArray[3].IsNullable = true;
            paramArray[3].Value = strActionDescription;

            paramArray[4] = new SqlParameter(paramUser, SqlDbType.VarChar, 100);
            paramArray[4].Direction = ParameterDirection.Input;
            paramArray[4].IsNullable = false;
            paramArray[4].Value = strUser;

            paramArray[5] = new SqlParameter(paramModelActionProperties, SqlDbType.VarChar, -1);
            paramArray[5].Direction = ParameterDirection.Input;
            paramArray[5].IsNullable = false;            
            paramArray[5].Value = strActionProperties;

            // The left parent is a plain int, so a number is always sent. The right parent and the
            // model action ID are int? and carry a boxed null when they have no value.
            paramArray[6] = new SqlParameter(paramParentModelActionID, SqlDbType.Int);
            paramArray[6].Direction = ParameterDirection.Input;
            paramArray[6].IsNullable = true;
            paramArray[6].Value = iParentModelActionIDLeft;

            paramArray[7] = new SqlParameter(paramParentModelActionIDSec, SqlDbType.Int);
            paramArray[7].Direction = ParameterDirection.Input;
            paramArray[7].IsNullable = true;
            paramArray[7].Value = iParentModelActionIDRight;

            paramArray[8] = new SqlParameter(paramModelActionID, SqlDbType.Int);
            paramArray[8].Direction = ParameterDirection.InputOutput;
            paramArray[8].IsNullable = true;
            paramArray[8].Value = iModelActionID;

            dataAccessHelper.AddParameters(paramArray);
            dataAccessHelper.ExecuteNonQuery(SlnActionAdd, CommandType.StoredProcedure);
            // This unboxing cast needs an int in the output. If the procedure leaves
            // @ModelActionID as DBNull, the cast throws.
            return (int)paramArray[8].Value;
        }

        public int UpdateModelAction(int iModelID, int iActionID, string strActionName, string strActionDescription,
            string strUser, string strActionProperties, int? iParentModelActionID
            ,int? iParentModelActionIDRight)
        {
            // Unlike AddModelAction, the action ID here goes as Int, and name, description and
            // properties use @ActionName, @ActionDescription and @ActionProperties. The helper's
            // ExecuteNonQuery result is returned unchanged.
            SqlParameter[] paramArray = new SqlParameter[8];
            paramArray[0] = new SqlParameter(paramModelID, SqlDbType.Int);
            paramArray[0].Direction = ParameterDirection.Input;
            paramArray[0].IsNullable = false;
            paramArray[0].Value = iModelID;

            paramArray[1] = new SqlParameter(paramActionID, SqlDbType.Int);
            paramArray[1].Direction = ParameterDirection.Input;
            paramArray[1].IsNullable = true;
            paramArray[1].Value = iActionID;

            paramArray[2] = new SqlParameter(paramActionName, SqlDbType.VarChar, 100);
            paramArray[2].Direction = ParameterDirection.Input;
            paramArray[2].IsNullable = false;
            paramArray[2].Value = strActionName;

            paramArray[3] = new SqlParameter(paramActionDescription, SqlDbType.VarChar, -1);
            paramArray[3].Direction = ParameterDirection.Input;
            paramArray[3].IsNullable = false;
            paramArray[3].Value = strActionDescription;

            paramArray[4] = new SqlParameter(paramUser, SqlDbType.VarChar, 100);
            paramArray[4].Direction = ParameterDirection.Input;
            paramArray[4].IsNullable = false;
            paramArray[4].Value = strUser;

            paramArray[5] = new SqlParameter(paramActionProperties, SqlDbType.VarChar, -1);
            paramArray[5].Direction = ParameterDirection.Input;
            paramArray[5].IsNullable = false;
            paramArray[5].Value = strActionProperties;

            paramArray[6] = new SqlParameter(paramParentModelActionID, SqlDbType.Int);
            paramArray[6].Direction = ParameterDirection.Input;
            paramArray[6].IsNullable = true;
            paramArray[6].Value = iParentModelActionID;

            paramArray[7] = new SqlParameter(paramParentModelActionIDSec, SqlDbType.Int);
            paramArray[7].Direction = ParameterDirection.Input;
            paramArray[7].IsNullable = true;
            paramArray[7].Value = iParentModelActionIDRight;

            dataAccessHelper.AddParameters(paramArray);
            return dataAccessHelper.ExecuteNonQuery(SlnActionUpdate, CommandType.StoredProcedure);
        }

        public int DeleteModelAction(int iActionID)
        {
            // Only the action ID is sent. The method returns whatever the helper's ExecuteNonQuery
            // returns.
            SqlParameter param = new SqlParameter(paramActionID, SqlDbType.Int);
            param.Direction = ParameterDirection.Input;
            param.IsNullable = false;
            param.Value = iActionID;

            dataAccessHelper.AddParameter(param);
            return dataAccessHelper.ExecuteNonQuery(SlnActionDelete, CommandType.StoredProcedure);
        }

        /// <summary>
        /// Maps the first row of the first result table into an SlnModelAction. It returns null
        /// when the DataSet is null or holds no tables.
        /// </summary>
        public SlnModelAction GetSelectedModelAction(int shActionID)
        {
            SqlParameter param = new SqlParameter(paramActionID, SqlDbType.Int);
            param.Direction = ParameterDirection.Input;
            param.IsNullable = false;
            param.Value = shActionID;

            dataAccessHelper.AddParameter(param);
            DataSet ds = dataAccessHelper.ExecuteDataSet(SlnActionGet, CommandType.StoredProcedure);

            // The guard covers a missing DataSet or missing tables but not an empty table. Rows[0]
            // below needs the procedure to return at least one row.
            if (ds != null && ds.Tables.Count > 0)
            {
                SlnModelAction modelActions = new SlnModelAction();
                DataRow row = ds.Tables[0].Rows[0];
                // These columns pass through ToString before conversion. A DBNull value becomes
                // "", and Convert.ToInt32 or Convert.ToByte then throws FormatException.
                modelActions.ModelID = Convert.ToInt32(row[ModelID].ToString());
                modelActions.ActionID = Convert.ToByte(row[ActionID].ToString());
                // The result row does not supply these two fields, so they are set to empty
                // strings.
                modelActions.ActionDestinations = string.Empty;
                modelActions.ActionInputs = string.Empty;
                modelActions.ActionName = row[ActionName].ToString();
                modelActions.ModelID = Convert.ToInt32(row[ModelID]);
                ((TreeGridBaseData)modelActions).GroupID = Convert.ToInt32(row["GroupID"]);
                modelActions.ModelActionID = Convert.ToInt32(row[ModelActionID].ToString());
                modelActions.ModelActionName = row[ModelActionName].ToString();
                modelActions.ModelActionDescription = row[ModelActionDescription].ToString();
                modelActions.ModelActionOrder = Convert.ToInt32(row[ModelActionOrder].ToString());
                // CreatedDate is unboxed directly and must not be NULL. ModifiedDate, by contrast,
                // maps DBNull to a null DateTime?.
                modelActions.CreatedDate = (DateTime)row[CreatedDate];
                modelActions.CreatedByUser = row[CreatedByUser].ToString();
                modelActions.ModifiedDate = row[ModifiedDate] != DBNull.Value ? (DateTime?)row[ModifiedDate] : null;
                modelActions.ModifiedByUser = row[ModifiedByUser].ToString();
                return modelActions;
            }
            return null;
        }
        public DataSet GetModelActionProperties(int? iActionID, int? iModelActionID, short? shActionPropertyID)
        {
            // All three filters are nullable, so a caller can narrow by action, by model action,
            // by property, or any mix. The property ID is a short sent as TinyInt, so only values
            // 0 through 255 fit. The DataSet is returned without mapping.
            SqlParameter[] paramArray = new SqlParameter[3];
            paramArray[0] = new SqlParameter(paramActionID, SqlDbType.Int);
            paramArray[0].Direction = ParameterDirection.Input;
            paramArray[0].IsNullable = true;
            paramArray[0].Value = iActionID;

            paramArray[1] = new SqlParameter(paramModelActionID, SqlDbType.Int);
            paramArray[1].Direction = ParameterDirection.Input;
            paramArray[1].IsNullable = true;
            paramArray[1].Value = iModelActionID;

            paramArray[2] = new SqlParameter(paramActionPropertyID, SqlDbType.TinyInt);
            paramArray[2].Direction = ParameterDirection.Input;
            paramArray[2].IsNullable = true;
            paramArray[2].Value = shActionPropertyID;

            dataAccessHelper.AddParameters(paramArray);
            return dataAccessHelper.ExecuteDataSet(SlnActionGetProperties, CommandType.StoredProcedure);
        }

        public void   CreateNewDestinationTable(string serverName, string strDataBaseName, string strTableSchema,
            string strTableName, string strColumns, string strLogin = null)
        {
            // Builds a connection to the given server and database instead of using the helper's
            // connection. Null server or database names become empty strings.
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = serverName ?? string.Empty;
            builder.InitialCatalog = strDataBaseName ?? string.Empty;
            // A connection with its own login passes it as "User ID=..;Password=.."; the others use Windows authentication.
            builder.IntegratedSecurity = strLogin == null;
            // The login text is appended verbatim after a semicolon. For example, server "srv",
            // database "db" and login "User ID=u;Password=p" give "Data Source=srv;Initial
            // Catalog=db;Integrated Security=False;User ID=u;Password=p". When no login is given,
            // nothing is appended and integrated security is on.
            using (SqlConnection conn = new SqlConnection(builder.ConnectionString + (strLogin == null ? "" : ";" + strLogin)))
            {
                conn.Open();
                SqlCommand sqlCmd = new SqlCommand();
                sqlCmd.Connection = conn;
                // The script always targets the dbo schema. The column list is inserted as given,
                // so strColumns must already be valid column-definition SQL.
                sqlCmd.CommandText = CreateTableScript(strDataBaseName, strTableName, strColumns);
                sqlCmd.CommandType = CommandType.Text;
                sqlCmd.ExecuteNonQuery();
            }
        }

        public void CreateLogTable(string connString, string query)
        {
            // Runs the caller's query text unchanged on a connection opened from connString. The
            // helper and its connection string play no part.
            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                SqlCommand sqlCmd = new SqlCommand();
                sqlCmd.Connection = conn;
                sqlCmd.CommandText = query;
                sqlCmd.CommandType = CommandType.Text;
                sqlCmd.ExecuteNonQuery();
            }
        }

        #region Private Methods
        /// <summary>
        /// Produces a three-part CREATE TABLE. For example, database "Sales", table "T]1" and
        /// columns "Id int" give CREATE TABLE [Sales].[dbo].[T]]1]( Id int ).
        /// </summary>
        private string CreateTableScript(string strDataBaseName, string strTableName, string strColumns)
        {
            return "CREATE TABLE [" + EscapeIdentifier(strDataBaseName) + "].[dbo].[" + EscapeIdentifier(strTableName) + "]( " + strColumns + " )";
        }

        private static string EscapeIdentifier(string name)
        {
            // Doubling each ] keeps the name inside its brackets. For example, "a]b" becomes
            // "a]]b". A null name returns null, which string concatenation renders as nothing, so
            // the script gets "[]".
            return name == null ? null : name.Replace("]", "]]");
        }
        #endregion

        public void DeleteDestinationTable(string strDatabaseName, string strTableName)
        {
            // Sends the database name as NVarChar(256) and the table name as NVarChar(128). No
            // schema is passed to the procedure.
            SqlParameter[] paramArray = new SqlParameter[2];
            paramArray[0] = new SqlParameter(paramDatabaseName, SqlDbType.NVarChar,256);
            paramArray[0].Direction = ParameterDirection.Input;
            paramArray[0].Value = strDatabaseName;

            paramArray[1] = new SqlParameter(paramTableName, SqlDbType.NVarChar, 128);
            paramArray[1].Direction = ParameterDirection.Input;
            paramArray[1].Value = strTableName;

            dataAccessHelper.AddParameters(paramArray);
            dataAccessHelper.ExecuteNonQuery(SlnDestinationTableDelete, CommandType.StoredProcedure);           
        }

        public int ModelActionOrder_Update(int iModelID, int iModelActionOrderRowAddedParent, 
            int iModelActionOrderRowDrag, int iModelActionIDRowAdded, int iRowAdded, int iModelActionOrderLast)
        {
            // Passes six integers describing a row added or dragged in the action order straight
            // to the procedure. The method returns the helper's ExecuteNonQuery result.
            SqlParameter[] paramArray = new SqlParameter[6];
            paramArray[0] = new SqlParameter(paramModelID, SqlDbType.Int);
            paramArray[0].Direction = ParameterDirection.Input;
            paramArray[0].IsNullable = false;
            paramArray[0].Value = iModelID;

            paramArray[1] = new SqlParameter(paramModelActionOrderRowAddedParent, SqlDbType.Int);
            paramArray[1].Direction = ParameterDirection.Input;
            paramArray[1].IsNullable = true;
            paramArray[1].Value = iModelActionOrderRowAddedParent;

            paramArray[2] = new SqlParameter(paramModelActionOrderRowDrag, SqlDbType.Int);
            paramArray[2].Direction = ParameterDirection.Input;
            paramArray[2].IsNullable = true;
            paramArray[2].Value = iModelActionOrderRowDrag;

            paramArray[3] = new SqlParameter(paramModelActionIDRowAdded, SqlDbType.Int);
            paramArray[3].Direction = ParameterDirection.Input;
            paramArray[3].IsNullable = true;
            paramArray[3].Value = iModelActionIDRowAdded;

            paramArray[4] = new SqlParameter(paramRowAdded, SqlDbType.Int);
            paramArray[4].Direction = ParameterDirection.Input;
            paramArray[4].IsNullable = true;
            paramArray[4].Value = iRowAdded;

            paramArray[5] = new SqlParameter(paramModelActionOrderLast, SqlDbType.Int);
            paramArray[5].Direction = ParameterDirection.Input;
            paramArray[5].IsNullable = true;
            paramArray[5].Value = iModelActionOrderLast;

            dataAccessHelper.AddParameters(paramArray);
            return dataAccessHelper.ExecuteNonQuery(SlnModelActionOrderUpdate, CommandType.StoredProcedure);
        }

        /// <summary>
        /// get ModelActionColumnInfo
        /// </summary>
        /// <param name="modelActionId"></param>
        /// <returns></returns>
        public DataTable GetModelActionColumnInfo(int modelActionId)
        {
            // Returns only the first table of the result. The DataSet must contain at least one
            // table, since Tables[0] is read without a check.
            try
            {
                SqlParameter param = new SqlParameter(paramModelActionID, SqlDbType.Int);
                param.Direction = ParameterDirection.Input;
                param.Value = modelActionId;

                dataAccessHelper.AddParameter(param);
                DataSet ds = dataAccessHelper.ExecuteDataSet(SlnModelActionColumnInfoGet, CommandType.StoredProcedure);
                return ds.Tables[0];

            }
            catch (SqlException sqlEx)
            {
                throw sqlEx;
            }
        }
        /// <summary>
        /// get ModelActionColumnInfo
        /// </summary>
        /// <param name="modelActionId"></param>
        /// <returns></returns>
        public List<SlnModelActionColumnInfo> GetModelActionColumnInfoList(int modelActionId)
        {
            try
            {
                SqlParameter param = new SqlParameter(paramModelActionID, SqlDbType.Int);
                param.Direction = ParameterDirection.Input;
                param.Value = modelActionId;

                dataAccessHelper.AddParameter(param);
                DataSet ds = dataAccessHelper.ExecuteDataSet(SlnModelActionColumnInfoGet, CommandType.StoredProcedure);
                // The list starts empty, so a null DataSet, no tables or no rows all return an
                // empty list, never null.
                List<SlnModelActionColumnInfo> modelActionColumnInfoList = new List<SlnModelActionColumnInfo>();
                SlnModelActionColumnInfo modelActionColumnInfo = null;
                if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
                {
                    DataTable resultDt = ds.Tables[0];
                    if (resultDt != null && resultDt.Rows != null && resultDt.Rows.Count > 0)
                    {
                        foreach (DataRow dr in resultDt.Rows)
                        {
                            // Each surviving row becomes one SlnModelActionColumnInfo, in the
                            // order the procedure returns the rows.
                            if (dr != null)
                            {
                                modelActionColumnInfo = new SlnModelActionColumnInfo();
                                modelActionColumnInfo.ModelActionID = Convert.ToInt32(dr[ModelActionID]);
                                modelActionColumnInfo.TableSchema = dr["TABLE_SCHEMA"].ToString();
                                modelActionColumnInfo.TableName = dr["TABLE_NAME"].ToString();
                                modelActionColumnInfo.ColumnName = dr["COLUMN_NAME"].ToString();
                                modelActionColumnInfo.DataType = dr["DATA_TYPE"].ToString();
                                // COLUMN_DEFAULT, Prefix and Suffix keep null for DBNull. The
                                // plain ToString columns, such as TABLE_NAME and ALIAS_NAME, turn
                                // DBNull into "".
                                modelActionColumnInfo.ColumnDefault = dr["COLUMN_DEFAULT"] != DBNull.Value ? dr["COLUMN_DEFAULT"].ToString() : null;
                                modelActionColumnInfo.IsNullable = dr["IS_NULLABLE"].ToString();
                                // These are unboxing casts, so each boxed value must be exactly
                                // the target type: int, byte, short and int in turn. For example,
                                // NUMERIC_PRECISION must arrive as tinyint; any other SQL type
                                // throws InvalidCastException.
                                modelActionColumnInfo.CharacterMaximumLength = dr["CHARACTER_MAXIMUM_LENGTH"] == DBNull.Value ? (int?)null : (int?)dr["CHARACTER_MAXIMUM_LENGTH"];
                                modelActionColumnInfo.NumericPrecision = dr["NUMERIC_PRECISION"] == DBNull.Value ? (byte?)null : (byte?)dr["NUMERIC_PRECISION"];
                                modelActionColumnInfo.NumericPrecisionRadix = dr["NUMERIC_PRECISION_RADIX"] == DBNull.Value ? (short?)null : (short?)dr["NUMERIC_PRECISION_RADIX"];
                                modelActionColumnInfo.NumericScale = dr["NUMERIC_SCALE"] == DBNull.Value ? (int?)null : (int?)dr["NUMERIC_SCALE"];
                                modelActionColumnInfo.AliasName = dr["ALIAS_NAME"].ToString();
                                modelActionColumnInfo.Prefix = dr["Prefix"] != DBNull.Value ? dr["Prefix"].ToString() : null;
                                modelActionColumnInfo.Suffix = dr["Suffix"] != DBNull.Value ? dr["Suffix"].ToString() : null;
                                modelActionColumnInfoList.Add(modelActionColumnInfo);
                            }
                        }
                    }
                }

                return modelActionColumnInfoList;

            }
            catch (SqlException sqlEx)
            {
                throw sqlEx;
            }
        }


        /// <summary>
        /// Gets teh parent model action id of a Model action
        /// </summary>
        /// <param name="modelActionId"></param>
        /// <returns></returns>
        public int GetParentModelActionID(int modelActionId, out int iParentRgtModelActionID)
        {
            try
            {
                // Both results default to 0, and 0 stands for "no parent". With rows 7 and 9, the
                // method returns 7 and sets iParentRgtModelActionID to 9. With only row 7, it
                // returns 7 and the out value stays 0.
                iParentRgtModelActionID = 0;
                int parentModelActionID = 0;
                // The hierarchy table is queried directly with the ID formatted into the SQL text.
                // The query has no ORDER BY, so which of two parents lands in which slot follows
                // the order the server returns.
                DataSet ds = dataAccessHelper.ExecuteDataSet("SELECT ParentModelActionID FROM [sln].[ModelActionHierarchy] WHERE ChildModelActionID=" + modelActionId.ToString());
                
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // An unboxing cast, so ParentModelActionID must be an int column.
                    parentModelActionID = (int)ds.Tables[0].Rows[0][0];
                }

                // Only a second row fills the right-hand parent. A third or later row is ignored.
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 1)
                {
                    iParentRgtModelActionID = (int)ds.Tables[0].Rows[1][0];
                }

                return parentModelActionID;
            }
            catch (SqlException sqlEx)
            {
                throw sqlEx;
            }
        }

        /// <summary>
        /// Gets the child model action id of a Model action
        /// </summary>
        /// <param name="modelActionId"></param>
        /// <returns></returns>
        public int GetChildModelActionID(int modelActionId)
        {
            try
            {
                // Returns only the first child row's ID, or 0 when no row exists. A real ID of 0
                // therefore cannot be told apart from "no child".
                int childModelActionID = 0;
                DataSet ds = dataAccessHelper.ExecuteDataSet("SELECT ChildModelActionID FROM [sln].[ModelActionHierarchy] WHERE ParentModelActionID=" + modelActionId.ToString());

                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    childModelActionID = (int)ds.Tables[0].Rows[0][0];
                }
                return childModelActionID;
            }
            catch (SqlException sqlEx)
            {
                throw sqlEx;
            }
        }

        public int AddParent(int iModelID, int iActionID, int iParentModelActionID)
        {
            // Links an action to a parent model action within a model. The method returns the
            // helper's ExecuteNonQuery result.
            SqlParameter[] paramArray = new SqlParameter[3];
            paramArray[0] = new SqlParameter(paramModelID, SqlDbType.Int);
            paramArray[0].Direction = ParameterDirection.Input;
            paramArray[0].Value = iModelID;

            paramArray[1] = new SqlParameter(paramActionID, SqlDbType.Int);
            paramArray[1].Direction = ParameterDirection.Input;
            paramArray[1].Value = iActionID;

            paramArray[2] = new SqlParameter(paramParentModelActionID, SqlDbType.Int);
            paramArray[2].Direction = ParameterDirection.Input;
            paramArray[2].Value = iParentModelActionID;

            dataAccessHelper.AddParameters(paramArray);
            return dataAccessHelper.ExecuteNonQuery(SlnActionAddParent, CommandType.StoredProcedure);
        }

        public DataSet GetModelActionLogicProperties(int iModelActionID)
        {
            // A single nullable model action ID is sent, and the logic-properties result is
            // returned as a raw DataSet.
            SqlParameter[] paramArray = new SqlParameter[1];
            paramArray[0] = new SqlParameter(paramModelActionID, SqlDbType.Int);
            paramArray[0].Direction = ParameterDirection.Input;
            paramArray[0].IsNullable = true;
            paramArray[0].Value = iModelActionID;

            dataAccessHelper.AddParameters(paramArray);
            return dataAccessHelper.ExecuteDataSet(MetaActionGetLogicProperties, CommandType.StoredProcedure);
        }

        public DataSet GetModelActionSourceAndDestination(int iModelID, int iModelActionID)
        {
            // Both IDs are required, and the result is returned as a raw DataSet.
            SqlParameter[] paramArray = new SqlParameter[2];
            paramArray[0] = new SqlParameter(paramModelID, SqlDbType.Int);
            paramArray[0].Direction = ParameterDirection.Input;
            paramArray[0].IsNullable = false;
            paramArray[0].Value = iModelID;

            paramArray[1] = new SqlParameter(paramModelActionID, SqlDbType.Int);
            paramArray[1].Direction = ParameterDirection.Input;
            paramArray[1].IsNullable = false;
            paramArray[1].Value = iModelActionID;

            dataAccessHelper.AddParameters(paramArray);
            DataSet ds = dataAccessHelper.ExecuteDataSet(SlnModelActionGetSourceAndDestination, CommandType.StoredProcedure);
            return ds;
        }

        public int ResetModelActionOrder(int iModelActionID, int iNewOrder)
        {
            // Sets a new order position for one model action. The method returns the helper's
            // ExecuteNonQuery result.
            SqlParameter[] paramArray = new SqlParameter[2];
            paramArray[0] = new SqlParameter(paramModelActionID, SqlDbType.Int);
            paramArray[0].Direction = ParameterDirection.Input;
            paramArray[0].IsNullable = false;
            paramArray[0].Value = iModelActionID;

            paramArray[1] = new SqlParameter(paramNewOrder, SqlDbType.Int);
            paramArray[1].Direction = ParameterDirection.Input;
            paramArray[1].IsNullable = false;
            paramArray[1].Value = iNewOrder;

            dataAccessHelper.AddParameters(paramArray);
            return dataAccessHelper.ExecuteNonQuery(SlnActionOrderReset, CommandType.StoredProcedure);
        }

        public int CopyModelAction(int iModelActionID, int iSourceModelActionID,string strCopiedActionIDs,string strPastedActionsIDs)
        {
            // The source model action travels as @ParentModelActionID. The copied and pasted ID
            // lists go as NVarChar(256) strings, and the new action's ID comes back in
            // @NewActionID.
            SqlParameter[] paramArray = new SqlParameter[5];
            paramArray[0] = new SqlParameter(paramModelActionID, SqlDbType.Int);
            paramArray[0].Direction = ParameterDirection.Input;
            paramArray[0].Value = iModelActionID;

            paramArray[1] = new SqlParameter(paramParentModelActionID, SqlDbType.Int);
            paramArray[1].Direction = ParameterDirection.Input;
            paramArray[1].Value = iSourceModelActionID;

            paramArray[2] = new SqlParameter(paramCopiedActionIDs, SqlDbType.NVarChar,256);
            paramArray[2].Direction = ParameterDirection.Input;
            paramArray[2].Value = strCopiedActionIDs;

            paramArray[3] = new SqlParameter(paramPastedActionIDs, SqlDbType.NVarChar, 256);
            paramArray[3].Direction = ParameterDirection.Input;
            paramArray[3].Value = strPastedActionsIDs;


            paramArray[4] = new SqlParameter(paramNewActionID, SqlDbType.Int);
            paramArray[4].Direction = ParameterDirection.Output;

            dataAccessHelper.AddParameters(paramArray);
            dataAccessHelper.ExecuteNonQuery(SlnModelActionCopy, CommandType.StoredProcedure);
            // Convert.ToInt32 on a DBNull output throws InvalidCastException, so the procedure
            // must set @NewActionID.
            return Convert.ToInt32(paramArray[4].Value);
        }

        public int UpdateModelActionChildHierarchy(int iModelActionID, int iParentModelActionID)
        {
            // Sends a model action and its parent to the child-hierarchy procedure. The method
            // returns the helper's ExecuteNonQuery result.
            SqlParameter[] paramArray = new SqlParameter[2];
            paramArray[0] = new SqlParameter(paramModelActionID, SqlDbType.Int);
            paramArray[0].Direction = ParameterDirection.Input;           
            paramArray[0].Value = iModelActionID;

            paramArray[1] = new SqlParameter(paramParentModelActionID, SqlDbType.Int);
            paramArray[1].Direction = ParameterDirection.Input;            
            paramArray[1].Value = iParentModelActionID;

            dataAccessHelper.AddParameters(paramArray);
            return dataAccessHelper.ExecuteNonQuery(SlnModelActionUpdateHierarchy, CommandType.StoredProcedure);
        }
        public List<SlnParam>  GetActionParameters(int? modelActionId, int? modelId,int typeId)
        {
            SqlParameter[] paramArray = new SqlParameter[3];
            paramArray[0] = new SqlParameter(paramModelActionID, SqlDbType.Int);
            paramArray[0].Direction = ParameterDirection.Input;

            // The model action ID is set only when it has a value greater than zero. For example,
            // null, 0 or -3 leave the parameter without a Value, while 12 sends 12.
            if (modelActionId.HasValue && modelActionId>0 && modelActionId.HasValue)
            {
                paramArray[0].Value = modelActionId;
            }

            paramArray[1] = new SqlParameter(paramModelID, SqlDbType.Int);
            paramArray[1].Direction = ParameterDirection.Input;            
            // modelId is int?, so a missing model ID is assigned as a boxed null.
            paramArray[1].Value = modelId;

            paramArray[2] = new SqlParameter(paramTypeID, SqlDbType.Int);
            paramArray[2].Direction = ParameterDirection.Input;
            paramArray[2].Value = typeId;

            dataAccessHelper.AddParameters(paramArray);
            DataSet ds = dataAccessHelper.ExecuteDataSet(SlnActionGetParameters, CommandType.StoredProcedure);

            List<SlnParam> parameters = new List<SlnParam>();
            if (ds != null && ds.Tables != null && ds.Tables.Count>0)
            {
                DataTable resultDt = ds.Tables[0];
                if (resultDt != null && resultDt.Rows != null && resultDt.Rows.Count>0)
                {
                    foreach (DataRow dr in resultDt.Rows)
                    {                        
                        SlnParam param = new SlnParam();
                        // The ID is parsed from trimmed text, so a DBNull ID becomes "" and
                        // Convert.ToInt32 throws FormatException.
                        param.ID = Convert.ToInt32(dr[ID].ToString().Trim());
                        param.Name = dr[Name].ToString().Trim();
                        param.ModelValue = dr[ModelValue].ToString().Trim();                        
                        parameters.Add(param);
                    }                    
                }
            }
            return parameters;
        }

        public DataSet GetModelActionHierarchyForPaste(string strCopiedModelActionIDs)
        {
            // Sends the copied-ID list as one NVarChar(256) string and returns the hierarchy
            // DataSet unmapped.
            SqlParameter[] paramArray = new SqlParameter[1];
            paramArray[0] = new SqlParameter(paramCopiedActionIDs, SqlDbType.NVarChar, 256);
            paramArray[0].Direction = ParameterDirection.Input;
            paramArray[0].Value = strCopiedModelActionIDs;

            dataAccessHelper.AddParameters(paramArray);
            DataSet ds = dataAccessHelper.ExecuteDataSet(slnModelActionPasteHierarchyGet, CommandType.StoredProcedure);
            return ds;
        }

        public int UpdateModelActionChildHierarchyOnCopyPaste(int iModelActionID, int iParentModelActionID,int iLastModelActionID)
        {
            // Like UpdateModelActionChildHierarchy, but it also sends @LastModelActionID for the
            // paste case.
            SqlParameter[] paramArray = new SqlParameter[3];
            paramArray[0] = new SqlParameter(paramModelActionID, SqlDbType.Int);
            paramArray[0].Direction = ParameterDirection.Input;
            paramArray[0].Value = iModelActionID;

            paramArray[1] = new SqlParameter(paramParentModelActionID, SqlDbType.Int);
            paramArray[1].Direction = ParameterDirection.Input;
            paramArray[1].Value = iParentModelActionID;

            paramArray[2] = new SqlParameter(paramLasttModelActionID, SqlDbType.Int);
            paramArray[2].Direction = ParameterDirection.Input;
            paramArray[2].Value = iLastModelActionID;

            dataAccessHelper.AddParameters(paramArray);
            return dataAccessHelper.ExecuteNonQuery(SlnModelActionUpdateHierarchy_CopyPaste, CommandType.StoredProcedure);
        }

        public bool CanDeleteThisModelAction(int iActionID)
        {
            // The result is true only when GetChildModelActionID finds no child row, meaning the
            // action is not anyone's parent.
            bool canDelete = false;            
            try
            {        //if parent , return false
                int iChildModelActionID = this.GetChildModelActionID(iActionID);
                if (iChildModelActionID == 0)
                {
                    canDelete = true;
                }
            }
            catch (Exception)
            {
                canDelete = false;
                return canDelete;
            }
            return canDelete;            
        }

        public int DeleteParentModelActionOnly(int iModelActionID)
        {
            // Only the model action ID is sent. Compare DeleteModelActionWithHierarchy below,
            // which sends the same single parameter to a different procedure.
            SqlParameter[] paramArray = new SqlParameter[1];
            paramArray[0] = new SqlParameter(paramModelActionID, SqlDbType.Int);
            paramArray[0].Direction = ParameterDirection.Input;
            paramArray[0].Value = iModelActionID;

            dataAccessHelper.AddParameters(paramArray);
            return dataAccessHelper.ExecuteNonQuery(SlnDeleteParentModelActionOnly, CommandType.StoredProcedure);

        }

        public int DeleteModelActionWithHierarchy(int iModelActionID)
        {
            SqlParameter[] paramArray = new SqlParameter[1];
            paramArray[0] = new SqlParameter(paramModelActionID, SqlDbType.Int);
            paramArray[0].Direction = ParameterDirection.Input;
            paramArray[0].Value = iModelActionID;

            dataAccessHelper.AddParameters(paramArray);
            return dataAccessHelper.ExecuteNonQuery(SlnDeleteModelActionWithHierarchy, CommandType.StoredProcedure);

        }

        public void UpdateSourceStructure(SlnModelActionColumnInfo columnInfo)
        {
            // Sends one column's metadata as twelve parameters with the default input direction.
            // The nullable numeric properties are assigned as boxed values that may be null.
            SqlParameter[] paramArray = new SqlParameter[12];
            paramArray[0] = new SqlParameter(paramModelActionID, SqlDbType.Int);
            paramArray[0].Value = columnInfo.ModelActionID;

            paramArray[1] = new SqlParameter(paramInfoTableSchema, SqlDbType.NVarChar,256);
            paramArray[1].Value = columnInfo.TableSchema;

            paramArray[2] = new SqlParameter(paramInfoTableName, SqlDbType.NVarChar, 128);
            paramArray[2].Value = columnInfo.TableName;

            paramArray[3] = new SqlParameter(paramInfoColumnName, SqlDbType.NVarChar, 128);
            paramArray[3].Value = columnInfo.ColumnName;

            paramArray[4] = new SqlParameter(paramInfoDataType, SqlDbType.NVarChar, 256);
            paramArray[4].Value = columnInfo.DataType;

            // The default expression is sent as NVarChar(4000), and the nullability flag as
            // VarChar(3).
            paramArray[5] = new SqlParameter(paramInfoColumnDefault, SqlDbType.NVarChar,4000);
            paramArray[5].Value = columnInfo.ColumnDefault;

            paramArray[6] = new SqlParameter(paramInfoIsNullable, SqlDbType.VarChar,3);
            paramArray[6].Value = columnInfo.IsNullable;

            paramArray[7] = new SqlParameter(paramInfoCharacterMaximumLength, SqlDbType.Int);
            paramArray[7].Value = columnInfo.CharacterMaximumLength;

            paramArray[8] = new SqlParameter(paramInfoNumericPrecision, SqlDbType.TinyInt);
            paramArray[8].Value = columnInfo.NumericPrecision;

            paramArray[9] = new SqlParameter(paramInfoNumericPrecisionRadix, SqlDbType.SmallInt);
            paramArray[9].Value = columnInfo.NumericPrecisionRadix;

            paramArray[10] = new SqlParameter(paramInfoNumericScale, SqlDbType.Int);
            paramArray[10].Value = columnInfo.NumericScale;

            paramArray[11] = new SqlParameter(paramInfoAliasName, SqlDbType.NVarChar,128);
            paramArray[11].Value = columnInfo.AliasName;

            dataAccessHelper.AddParameters(paramArray);
            dataAccessHelper.ExecuteNonQuery(SlnActionAddNewColumn, CommandType.StoredProcedure);                               
        }

        public void BuildPreviewHierarchy(SlnModelAction modelAction,int previewOption)
        {
            // Only ModelID and ModelActionID are taken from the entity, together with the preview
            // option. The entity is otherwise not read.
            SqlParameter[] paramArray = new SqlParameter[3];
            paramArray[0] = new SqlParameter(paramModelID, SqlDbType.Int);
            paramArray[0].Value = modelAction.ModelID;

            paramArray[1] = new SqlParameter(paramPreviewOption, SqlDbType.Int);
            paramArray[1].Value = previewOption;

            paramArray[2] = new SqlParameter(paramSrcModelActionID, SqlDbType.Int);
            paramArray[2].Value = modelAction.ModelActionID;
                        
            dataAccessHelper.AddParameters(paramArray);
            dataAccessHelper.ExecuteNonQuery(SlnBuildPreviewHierarchy, CommandType.StoredProcedure);
               
        }

        /// <summary>
        /// Reads the model's connection string from a VarChar(max) output. The command runs through
        /// ExecuteDataSet, and the output is read after it completes.
        /// </summary>
        public string GetConnectionString(int modelId)
        {
            SqlParameter[] paramArray = new SqlParameter[2];
            paramArray[0] = new SqlParameter(paramModelID, SqlDbType.Int);
            paramArray[0].Value = modelId;

            paramArray[1] = new SqlParameter(paramConnectionString, SqlDbType.VarChar,-1);
            paramArray[1].Direction = ParameterDirection.Output;

            dataAccessHelper.AddParameters(paramArray);
            dataAccessHelper.ExecuteDataSet(SlnSettingGetConnection, CommandType.StoredProcedure);
            // The check excludes only a CLR null. A DBNull output passes it, and ToString then
            // returns "".
            if (paramArray[1].Value != null)
            {
                return paramArray[1].Value.ToString().Trim();
            }
            return null;                        
        }

        /// <summary>
        /// Same pattern as GetConnectionString, reading the preview table name from a VarChar(max)
        /// output. DBNull again yields "".
        /// </summary>
        public string GetActionPreviewTable(int modelActionId)
        {
            SqlParameter[] paramArray = new SqlParameter[2];
            paramArray[0] = new SqlParameter(paramModelActionID, SqlDbType.Int);
            paramArray[0].Value = modelActionId;

            paramArray[1] = new SqlParameter(paramPreviewTable, SqlDbType.VarChar, -1);
            paramArray[1].Direction = ParameterDirection.Output;

            dataAccessHelper.AddParameters(paramArray);
            dataAccessHelper.ExecuteDataSet(SlnActionGetPreviewTable, CommandType.StoredProcedure);
            if (paramArray[1].Value != null)
            {
                return paramArray[1].Value.ToString().Trim();
            }
            return null;  

        }

        /// <summary>
        /// Reads the number of preview rows from an Int output.
        /// </summary>
        public int GetPreviewRowsToDisplay(int modelID)
        {
            SqlParameter[] paramArray = new SqlParameter[2];
            paramArray[0] = new SqlParameter(paramModelID, SqlDbType.Int);
            paramArray[0].Value = modelID;

            paramArray[1] = new SqlParameter(paramRowsToDisplay, SqlDbType.Int);
            paramArray[1].Direction = ParameterDirection.Output;

            dataAccessHelper.AddParameters(paramArray);
            dataAccessHelper.ExecuteDataSet(SlnActionGetRowsToDisplay, CommandType.StoredProcedure);
            // 0 is returned only when Value is a CLR null. A DBNull output reaches
            // Convert.ToInt32, which throws InvalidCastException.
            if (paramArray[1].Value != null)
            {
                return Convert.ToInt32(paramArray[1].Value);
            }
            return 0;
        }

        public List<ModelActionHierarchy>  GetDownStreamActions(int modelactionId)
        {
            SqlParameter param = new SqlParameter(paramModelActionID, SqlDbType.Int);
            param.Value = modelactionId;

            dataAccessHelper.AddParameter(param);
            DataSet ds = dataAccessHelper.ExecuteDataSet(SlnActionGetDownStreamActions, CommandType.StoredProcedure);
            // Unlike GetModelActionColumnInfoList, this returns null rather than an empty list
            // when the procedure yields no rows. Callers must check for null.
            List<ModelActionHierarchy> list = null;
            if(ds!=null && ds.Tables!=null && ds.Tables.Count>0)
            {
                DataTable resultDt = ds.Tables[0];
                if(resultDt !=null && resultDt.Rows!=null && resultDt.Rows.Count>0)
                {
                    list = new List<ModelActionHierarchy>();
                    foreach (DataRow dr in resultDt.Rows)                    
                    {
                       // Each row maps model, parent action, child action and a trimmed action
                       // name. The integer columns go through Convert.ToInt32, so DBNull in them
                       // throws.
                       ModelActionHierarchy item = new ModelActionHierarchy();
                       item.ModelID =Convert.ToInt32(dr[ModelID]);
                       item.ParentActionID = Convert.ToInt32(dr[ParentActionID]);
                       item.ChildActionID = Convert.ToInt32(dr[ChildActionID]);
                       item.ActionName = dr[ActionName].ToString().Trim();
                       list.Add(item);                    
                    }
                }
            }
            return list;
        }

        public void UpdateColumnInfo(int parentActionID, int childActionID)
        {
            // Sends a parent and a child action ID. Nothing is returned to the caller.
            SqlParameter[] paramArray = new SqlParameter[2];
            paramArray[0] = new SqlParameter(paramParentActionID, SqlDbType.Int);
            paramArray[0].Value = parentActionID;

            paramArray[1] = new SqlParameter(paramChildActionID, SqlDbType.Int);
            paramArray[1].Value = childActionID;

            dataAccessHelper.AddParameters(paramArray);
            dataAccessHelper.ExecuteNonQuery(SlnActionUpdateColumnInfo, CommandType.StoredProcedure);
        }

        public SlnModelActionColumnInfo GetSelectModelActionColumnInfo(int modelActionId, string columnName)
        {
            
           // Stays null unless the first table has at least one row. Only that first row is
           // mapped, and extra rows are ignored.
           SlnModelActionColumnInfo modelActionColumnInfo = null;
            SqlParameter[] paramArray = new SqlParameter[2];
            paramArray[0] = new SqlParameter(paramModelActionID, SqlDbType.Int);
            paramArray[0].Value = modelActionId;

            paramArray[1] = new SqlParameter(paramColumnName, SqlDbType.NVarChar, 128);
            paramArray[1].Value = columnName;

            dataAccessHelper.AddParameters(paramArray);
            DataSet ds = dataAccessHelper.ExecuteDataSet(SlnModelActionColumnInfoGetSelected, CommandType.StoredProcedure);
       
            
           
            if(ds!=null && ds.Tables !=null && ds.Tables.Count>0)
            {
                DataTable resultDt = ds.Tables[0];
                if(resultDt!=null && resultDt.Rows!=null && resultDt.Rows.Count>0)
                {
                    DataRow dr = resultDt.Rows[0];
                    if (dr != null)
                    {
                        modelActionColumnInfo = new SlnModelActionColumnInfo();
                        // Same mapping as GetModelActionColumnInfoList, including the exact-type
                        // unboxing casts for the numeric columns and the DBNull handling for
                        // default, prefix and suffix.
                        modelActionColumnInfo.ModelActionID = Convert.ToInt32(dr[ModelActionID]);
                        modelActionColumnInfo.TableSchema = dr["TABLE_SCHEMA"].ToString();
                        modelActionColumnInfo.TableName = dr["TABLE_NAME"].ToString();
                        modelActionColumnInfo.ColumnName = dr["COLUMN_NAME"].ToString();
                        modelActionColumnInfo.DataType = dr["DATA_TYPE"].ToString();
                        modelActionColumnInfo.ColumnDefault = dr["COLUMN_DEFAULT"] != DBNull.Value ? dr["COLUMN_DEFAULT"].ToString() : null;
                        modelActionColumnInfo.IsNullable = dr["IS_NULLABLE"].ToString();
                        modelActionColumnInfo.CharacterMaximumLength = dr["CHARACTER_MAXIMUM_LENGTH"] == DBNull.Value ? (int?)null : (int?)dr["CHARACTER_MAXIMUM_LENGTH"];
                        modelActionColumnInfo.NumericPrecision = dr["NUMERIC_PRECISION"] == DBNull.Value ? (byte?)null : (byte?)dr["NUMERIC_PRECISION"];
                        modelActionColumnInfo.NumericPrecisionRadix = dr["NUMERIC_PRECISION_RADIX"] == DBNull.Value ? (short?)null : (short?)dr["NUMERIC_PRECISION_RADIX"];
                        modelActionColumnInfo.NumericScale = dr["NUMERIC_SCALE"] == DBNull.Value ? (int?)null : (int?)dr["NUMERIC_SCALE"];
                        modelActionColumnInfo.AliasName = dr["ALIAS_NAME"].ToString();

                        modelActionColumnInfo.Prefix = dr["Prefix"] != DBNull.Value ? dr["Prefix"].ToString() : null;
                        modelActionColumnInfo.Suffix = dr["Suffix"] != DBNull.Value ? dr["Suffix"].ToString() : null;                                          
                    }
                }
            }
            return modelActionColumnInfo;
            
        }

        public void UpdateLogInfo(int modelActionID, string logTableScript, string logColumnMap, string columnName,string derivedFieldExp)
        {
            // Five inputs, all VarChar(max) except the ID. Here the column name goes as
            // VarChar(max), whereas the column-info methods send @ColumnName as NVarChar(128).
            SqlParameter[] paramArray = new SqlParameter[5];
            paramArray[0] = new SqlParameter(paramModelActionID, SqlDbType.Int);
            paramArray[0].Value = modelActionID;

            paramArray[1] = new SqlParameter(paramLogTableScript, SqlDbType.VarChar,-1);
            paramArray[1].Value = logTableScript;

            paramArray[2] = new SqlParameter(paramLogColumnMap, SqlDbType.VarChar,-1);
            paramArray[2].Value = logColumnMap;

            paramArray[3] = new SqlParameter(paramColumnName,SqlDbType.VarChar,-1);
            paramArray[3].Value = columnName;

            paramArray[4] = new SqlParameter(paramSsisExp, SqlDbType.VarChar, -1);
            paramArray[4].Value = derivedFieldExp;

            dataAccessHelper.AddParameters(paramArray);
            dataAccessHelper.ExecuteNonQuery(SlnActionUpdateProperty, CommandType.StoredProcedure);
        }

        public void DeleteColumnInfo(int modelActionID, string columnName)
        {
            // The procedure name is written inline rather than taken from a constant. The column
            // name is sent as NVarChar(128).
            SqlParameter[] paramArray = new SqlParameter[2];
            paramArray[0] = new SqlParameter(paramModelActionID, SqlDbType.Int);
            paramArray[0].Value = modelActionID;

            paramArray[1] = new SqlParameter(paramColumnName, SqlDbType.NVarChar, 128);
            paramArray[1].Value = columnName;
            
            dataAccessHelper.AddParameters(paramArray);
            dataAccessHelper.ExecuteNonQuery("[sln].[p_Action_DeleteColumnInfo]", CommandType.StoredProcedure);
        }
        public void UpdateMappedColumns(int modelActionID, string mappedColumns)
        {
            // Both the procedure name and the @MappedColumn parameter name are written inline. The
            // mapped columns travel as a single VarChar(max) string.
            SqlParameter[] paramArray = new SqlParameter[2];
            paramArray[0] = new SqlParameter(paramModelActionID, SqlDbType.Int);
            paramArray[0].Value = modelActionID;

            paramArray[1] = new SqlParameter("@MappedColumn", SqlDbType.VarChar,-1);
            paramArray[1].Value = mappedColumns;

            dataAccessHelper.AddParameters(paramArray);
            dataAccessHelper.ExecuteNonQuery("[sln].[p_Action_UpdateMappedColumns]", CommandType.StoredProcedure);
        }
        
    }
}
