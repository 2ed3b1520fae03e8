/*
 * Builds an Execute SQL task in an SSIS package that truncates one table named by an
 * ExecuteSQLScript. ExecuteSQLTask adds an ADO.NET connection manager with the script's connection
 * string, creates the task from the given class ID and names it. It then fills in the inner task
 * object, and BuildTruncateStatement supplies the T-SQL text. When AccessMode is 1 the table name
 * comes at run time from a bound package variable; otherwise it is embedded as an escaped literal.
 * The properties only store values, and ExecuteSQLTask reads none of them.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.SqlServer.Dts.Runtime;
using Insight.SSISEngine.Common;

namespace Insight.SSISEngine.SSISComponents
{
    public class ExecuteSQLTaskComponent
    {
        #region PRIVATE_MEMBERS
        /// <summary>
        /// Backing fields for the public properties below; nothing else in this class reads or
        /// writes them.
        /// </summary>
        private string name;
        private string description;
        private bool delayValidation;
        private bool disable;
        private bool disableEventHandlers;
        private bool failPackageOnFailure;
        private bool failParentOnFailure;
        private int maximumErrorCount;
        private int loggingMode;
        //Buffer Task Settings
        private string bufferTempStoragePath;
        private int isolationLevel;

        private int transactionOption;
        //Configuration
        private string bLOBTempStoragePath;
        private int defaultBufferMaxRows;
        private int defaultBufferSize;
        private int engineThreads;
        private int runInOptimizedMode;
        private bool bypassPrepare;        
        private string connection;
        private string sqlStatementSourceType;
        private string sqlStatementSource;
        private string fileConnection;
        private string resultSetType;
        private int timeout;
        private bool isStoredProcedure;
        private bool forceExecutionResult;        
        #endregion

        #region PUBLIC_PROPERTIES
        public string Name 
        {
            get { return name; }
            set { name = value; }
        }
        public string Description 
        {
            get { return description; }
            set { description = value; }
        }

        public bool DelayValidation 
        {
            get { return delayValidation; }
            set { delayValidation = value; }
        }
        public bool Disable 
        {
            get { return disable; }
            set { disable = value; }
        }
        public bool DisableEventHandlers 
        {
            get { return disableEventHandlers; }
            set { disableEventHandlers = value; }
        }
        public bool FailPackageOnFailure 
        {
            get { return failPackageOnFailure; }
            set { failPackageOnFailure = value; }
        }
        public bool FailParentOnFailure 
        {
            get { return failParentOnFailure; }
            set { failParentOnFailure = value; }
        }
        public int MaximumErrorCount 
        {
            get { return maximumErrorCount; }
            set { maximumErrorCount = value; }
        }
        public int LoggingMode 
        {
            get { return loggingMode; }
            set { loggingMode = value; }
        }
        public int IsolationLevel 
        {
            get { return isolationLevel; }
            set { isolationLevel = value; }
        }
        public int TransactionOption 
        {
            get { return transactionOption; }
            set { transactionOption = value; }
        }
        public string BLOBTempStoragePath 
        {
            get { return bLOBTempStoragePath; }
            set { bLOBTempStoragePath = value; }
        }        
        public string BufferTempStoragePath 
        {
            get { return bufferTempStoragePath; }
            set { bufferTempStoragePath = value; }
        }
        public int DefaultBufferMaxRows 
        {
            get { return defaultBufferMaxRows; }
            set { defaultBufferMaxRows = value; }
        }
        public int DefaultBufferSize 
        {
            get { return defaultBufferSize; }
            set { defaultBufferSize = value; }
        }
        public int EngineThreads 
        {
            get { return engineThreads; }
            set { engineThreads = value; }
        }        
        public int RunInOptimizedMode 
        {
            get { return runInOptimizedMode; }
            set { runInOptimizedMode = value; }
        }
        public bool BypassPrepare 
        {
            get { return bypassPrepare; }
            set { bypassPrepare = value; }
        }
        public string Connection
        {
            get { return connection; }
            set { connection = value; }
        }
        public string SqlStatementSourceType
        {
            get { return sqlStatementSourceType; }
            set { sqlStatementSourceType = value; }
        }
        public string SqlStatementSource
        {
            get { return sqlStatementSource; }
            set { sqlStatementSource = value; }
        }
        public string FileConnection
        {
            get { return fileConnection; }
            set { fileConnection = value; }
        }
        public string ResultSetType
        {
            get { return resultSetType; }
            set { resultSetType = value; }
        }
        public int Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }
        public bool IsStoredProcedure
        {
            get { return isStoredProcedure; }
            set { isStoredProcedure = value; }
        }
        public bool ForceExecutionResult
        {
            get { return forceExecutionResult; }
            set { forceExecutionResult = value; }
        }
        #endregion

        /// <summary>
        /// Requires package, executeSQLScript and its ConnectionManager to be non-null, and
        /// requires classId to create a TaskHost whose inner object is an Execute SQL task, such as
        /// SSISGlobalData.ExecuteSQLTaskClassId. If classId creates anything else, the as cast
        /// gives null and setting Name throws, or the explicit cast throws InvalidCastException.
        /// The returned TaskHost is already part of package.Executables.
        /// </summary>
        public TaskHost ExecuteSQLTask(Package package, ExecuteSQLScript executeSQLScript, string classId)
        {
            // Each call adds a new connection manager to the package, so building two tasks leaves
            // two of them.
            ConnectionManager connMgr = package.Connections.Add("ADO.NET");
            connMgr.ConnectionString = executeSQLScript.ConnectionManager.ConnectionString;
            Executable pkgExecuteSQLTask = package.Executables.Add(classId);
            TaskHost pkgExecuteSQLTaskHost = pkgExecuteSQLTask as TaskHost;
            pkgExecuteSQLTaskHost.Name = executeSQLScript.Name;
            Microsoft.SqlServer.Dts.Tasks.ExecuteSQLTask.ExecuteSQLTask pkgExecuteSQLTaskObj = (Microsoft.SqlServer.Dts.Tasks.ExecuteSQLTask.ExecuteSQLTask)pkgExecuteSQLTaskHost.InnerObject;
            // AccessMode 1 binds the package variable named by TableName to positional parameter
            // 0, using the data type and size given here, so the statement below can use ? in
            // place of a literal name.
            if (executeSQLScript.AccessMode == 1)
            {
                Microsoft.SqlServer.Dts.Tasks.ExecuteSQLTask.IDTSParameterBinding pkgExecuteSQLTaskBinding = pkgExecuteSQLTaskObj.ParameterBindings.Add();
                pkgExecuteSQLTaskBinding.DtsVariableName = executeSQLScript.TableName;
                pkgExecuteSQLTaskBinding.DataType = 129;
                pkgExecuteSQLTaskBinding.ParameterName = 0;
                pkgExecuteSQLTaskBinding.ParameterSize = -1;
            }
            // The task finds its connection by the name held in the script's connection manager.
            pkgExecuteSQLTaskObj.Connection = executeSQLScript.ConnectionManager.Name;
            pkgExecuteSQLTaskObj.SqlStatementSourceType = Microsoft.SqlServer.Dts.Tasks.ExecuteSQLTask.SqlStatementSourceType.DirectInput;
            // The same AccessMode test decides the statement text, so the ? marker appears only
            // when the binding above exists.
            if (executeSQLScript.AccessMode == 1)
            {
                pkgExecuteSQLTaskObj.SqlStatementSource = BuildTruncateStatement("?");
            }
            else
            {
                // A null TableName becomes empty, and doubling each single quote keeps the name
                // inside the N'...' literal: dbo.Cust'x becomes N'dbo.Cust''x'.
                string tableName = executeSQLScript.TableName ?? string.Empty;
                pkgExecuteSQLTaskObj.SqlStatementSource = BuildTruncateStatement("N'" + tableName.Replace("'", "''") + "'");
            }
            // No result set is requested: the statement runs only for its effect.
            pkgExecuteSQLTaskObj.ResultSetType = Microsoft.SqlServer.Dts.Tasks.ExecuteSQLTask.ResultSetType.ResultSetType_None;
            return pkgExecuteSQLTaskHost;
        }

        private static string BuildTruncateStatement(string tableNameExpression)
        {
            StringBuilder sbSQLQueryString = new StringBuilder();
            sbSQLQueryString.Append("DECLARE @table NVARCHAR(4000) \n");
            sbSQLQueryString.Append("DECLARE @sql NVARCHAR(4000) \n");
            // The expression is pasted in unquoted, so ? acts as a positional parameter marker,
            // and a literal must already be wrapped and escaped by the caller.
            sbSQLQueryString.Append("SET @table = " + tableNameExpression + " \n");
            sbSQLQueryString.Append("SELECT @sql = 'TRUNCATE TABLE ' + CASE WHEN PARSENAME(@table, 3) IS NOT NULL THEN QUOTENAME(PARSENAME(@table, 3)) + '.' + ISNULL(QUOTENAME(PARSENAME(@table, 2)), '') + '.' ELSE ISNULL(QUOTENAME(PARSENAME(@table, 2)) + '.', '') END + QUOTENAME(PARSENAME(@table, 1)) \n");
            // @sql is NULL when @table is NULL, when PARSENAME returns NULL for part 1 (for
            // example with more than four parts), or when QUOTENAME returns NULL for a part longer
            // than 128 characters; a severity 16 error is then raised instead of running anything.
            sbSQLQueryString.Append("IF @sql IS NULL RAISERROR('Invalid table name.', 16, 1) ELSE EXEC sp_ExecuteSQL @sql");
            return sbSQLQueryString.ToString();
        }
    }
}
