/*
 * String and character constants shared across the presentation layer: the keys under which
 * component settings are read and written, names used for list binding and schema lookups,
 * connection string keywords, and separator text. Being const, each value is compiled into every
 * caller, so changing one means rebuilding everything that uses it.
 */
namespace Insight.PresentationLayer.Common
{
    /// <summary>
    /// Property names, schema names and separators used by the destination action. The values
    /// follow GlobalVariables; they are const so they can be used as case labels.
    /// </summary>
    public static class GlobalConstants
    {
        #region Action Properties
        /// <summary>
        /// Each ComponentProperty value is the exact key text, so editing a value changes the key
        /// for every reader and writer at once.
        /// </summary>
        public const string ComponentTypeDestination = "Model Destination";
        public const string ComponentPropertyActionName = "Name";
        public const string ComponentPropertySourceName = "SourceName";
        public const string ComponentPropertyAccessMode = "AccessMode";
        public const string ComponentPropertyColumnName = "ColumnName";
        public const string ComponentPropertyConnectionString = "ConnectionString";
        public const string ComponentPropertyDestinationType = "DestinationType";
        public const string ComponentPropertyDestinationConnectionName = "DestinationConnectionName";
        public const string ComponentPropertyDestinationServerName = "DestinationServerName";
        public const string ComponentPropertyDestinationDatabaseName = "DestinationDatabaseName";
        public const string ComponentPropertyDestinationTableName = "DestinationTableName";
        public const string ComponentPropertyMappedColumns = "MappedColumns";
        public const string ComponentPropertyInputColumns = "InputColumns";
        public const string ComponentPropertyOutputColumns = "OutputColumns";
        public const string ComponentPropertyLogStatistics = "LogStatistics";
        public const string ComponentPropertyLogTableScript = "LogTableScript";
        public const string ComponentPropertyLogColumnMap = "LogColumnMap";
        public const string ComponentPropertyLogTableName = "LogTableName";
        public const string ComponentPropertyLogConnectionString = "LogConnectionString";
        public const string DefaultLoggingSettings = "Default Log";
        public const string DefaultDontLoggingSettings = "Default Don't Log";
        /// <summary>
        /// Text of the extra list entries for creating a table or connection; as consts they can be
        /// used directly in switch labels against the selected text.
        /// </summary>
        public const string CreateNewTable = "Create new table...";
        public const string NewConnection = "New Connection ...";
        public const string DefaultComboboxnNullText = "<NULL>";
        #endregion

        #region Lists and Schema
        /// <summary>
        /// Member names handed to list binding; data binding looks them up by property name, so
        /// they must match the bound item's properties exactly.
        /// </summary>
        public const string CbItemDisplayMember = "ActionName";
        public const string CbItemValueMember = "ActionID";
        public const string CbItemSelfValueMember = "Self";
        public const string AliasName = "AliasName";
        public const string ConnectionNameColumn = "ConnectionName";
        public const string ConnectionTypeColumn = "ConnectionType";
        public const string DataSourceColumn = "DataSource";
        public const string InitialCatalogColumn = "InitialCatalog";
        /// <summary>
        /// Names matching the ADO.NET schema collections "Tables" and "Columns" and their
        /// TABLE_SCHEMA and TABLE_NAME result columns; dbo is SQL Server's default schema.
        /// </summary>
        public const string TablesCollection = "Tables";
        public const string ColumnsCollection = "Columns";
        public const string TableSchemaColumn = "TABLE_SCHEMA";
        public const string TableNameColumn = "TABLE_NAME";
        public const string DefaultSchemaName = "dbo";
        #endregion

        #region Connection String
        /// <summary>
        /// Connection string keywords and values, joined as key=value pairs separated by
        /// semicolons; Integrated Security=SSPI selects Windows authentication.
        /// </summary>
        public const string DataSource = "Data Source";
        public const string InitialCatalog = "Initial Catalog";
        public const string Provider = "Provider";
        public const string IntegratedSecurity = "Integrated Security";
        public const string IntegratedSecurityStringValue = "SSPI";
        public const string AutoTranslate = "Auto Translate";
        public const string AutoTranslateStringValue = "False";
        public const string SourceDefaultProvider = "SQLNCLI.1";
        public const string SQLServer = "SQL Server";
        public const string Oracle = "Oracle";
        #endregion

        #region Separators
        public const string ParameterSymbol = "@";
        public const string PackageUserVariableStart = "User::";
        public const string EqualsCharacter = "=";
        /// <summary>
        /// Several characters long, so splitting on it needs the string[] overload of Split rather
        /// than a char.
        /// </summary>
        public const string LineSeparator = "[;;]";
        public const string Dot = ".";
        public const string Pipe = "|";
        public const string Semicolon = ";";
        public const string CommaWithBlankSpace = ", ";
        /// <summary>
        /// Char forms of Dot, Pipe and Semicolon for Split and IndexOf overloads that take a char.
        /// </summary>
        public const char DotChar = '.';
        public const char PipeChar = '|';
        public const char SemicolonChar = ';';
        #endregion
    }
}
