/*
 * Shared definitions for the presentation layer. A static class holds string and number constants
 * used as setting keys, dictionary keys, column names, captions and SQL type names. Small classes
 * hold data for sort and aggregate columns, filter rows, column mappings, connection parts, action
 * errors and id-name settings. These classes have no logic beyond field-backed properties, so each
 * value is whatever a caller last assigned. GlobalVariables keeps the only run-time state, in
 * InsightConnString and User.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Insight.BusinessLayer;
using Insight.BusinessEntities;
using Insight.PresentationLayer.Common;
using Insight.PresentationLayer;


namespace Insight.PresentationLayer.Common
{
    #region Glogbal Variable
    /// <summary>
    /// Most members are const, which the compiler copies into every place that uses them, so a
    /// changed value reaches other assemblies only after they are rebuilt. The bracket arrays,
    /// InsightConnString and User are static fields read at run time instead. Several constants
    /// share the same text, such as ColumnInfoTableSchema and TableSchema, or DataSource and
    /// DatagridSource. Each one is still separate, so editing one leaves the others unchanged.
    /// </summary>
    public static class GlobalVariables
    {
        /// <summary>
        /// This key is looked up in the appSettings of the executable's config file at startup in
        /// LaunchApp. When its value is not empty, that value replaces InsightConnString.
        /// </summary>
        public const string DefaultConnection = "DefaultConnection";
        public const string ResultSetConnString = "ResultSetDbConnectionString";

        public const string ResultSetConnectionName = "RSET";
        public const string ResultSetDatabaseName = "ResultSet_Development";

        #region Insight Connection
        /// <summary>
        /// These are bare connection-string keywords. A complete entry needs an equals sign and a
        /// value appended, for example the Data Source keyword, then =, then a server name.
        /// </summary>
        public const string DataSourceAttribute = "Data Source";
        public const string InitialCatalogAttribute = "Initial Catalog";
        public const string ProviderAttribute = "Provider";
        public const string ConnectionSqlProviderType = "SQL Server";
        public const string ConnectionOracleProviderType = "Oracle";

        public const string ConnectionSqlDataProviderName = "SQLNCLI.1";
        public const string ConnectionOracleDataProviderName = "MSODORA";
        /// <summary>
        /// Unlike the bare keywords above, these two are complete key=value fragments.
        /// DataConnection's constructor uses them as its default Authentication and AutoTranslate.
        /// </summary>
        public const string ConnectionIntegratedSecurity = "Integrated Security=SSPI";
        public const string ConnectionAutoTranslate = "Auto Translate=False";
        #endregion

        #region Solution
        /// <summary>
        /// Names for the four levels of the Solution, Project, Model, Action hierarchy that the
        /// parameter paths further down also walk through.
        /// </summary>
        public const string Solution = "Solution";
        public const string Project = "Project";
        public const string Model = "Model";
        public const string Action = "Action";
        #endregion

        #region Setting Properties and Task
        /// <summary>
        /// Being plain text, these names are not checked by the compiler against any member. A
        /// rename on the other side must be copied here by hand.
        /// </summary>
        public const string PropertyID = "PropertyID";
        public const string PropertyName = "PropertyName";
        public const string PropertyValue = "PropertyValue";
        public const string PropertyDataType = "PropertyDataType";
        public const string PropertyDisplayName = "PropertyDisplayName";
        public const string PropertyValuesList = "PropertyValuesList";
        public const string IsVisible = "IsVisible";
        #endregion

        #region Tree Node Text
        public const string SolutionID = "SolutionID";
        public const string ProjectsCount = "ProjectsCount";
        public const string ModelsCount = "ModelsCount";
        public const string ActionsCount = "ActionsCount";
        #endregion

        #region Labels
        /// <summary>
        /// Dotted paths of the form Selected&lt;Entity&gt;.&lt;Member&gt;, for example
        /// SelectedSolution followed by SolutionName. Each segment names a member, so a rename at
        /// either level must be reflected here.
        /// </summary>
        public const string SolutionName = "SelectedSolution.SolutionName";
        public const string SolutionDescription = "SelectedSolution.SolutionDescription";
        /// <summary>
        /// A caption pair for creating versus editing an item. The same pairing repeats below for
        /// Project, Model and Parameter.
        /// </summary>
        public const string NewSolution = "New Solution";
        public const string EditSolution = "Edit Solution";
        public const string ProjectID = "ProjectID";
        public const string ProjectName = "SelectedProject.ProjectName";
        public const string ProjectDescription = "SelectedProject.ProjectDescription";
        public const string NewProject = "New Project";
        public const string EditProject = "Edit Project";
        /// <summary>
        /// ModelName and ModelDescription are bare member names. TextModelName and
        /// TextModelDescription carry the SelectedModel prefix instead.
        /// </summary>
        public const string ModelName = "ModelName";
        public const string ModelDescription = "ModelDescription";
        public const string TextModelName = "SelectedModel.ModelName";
        public const string TextModelDescription = "SelectedModel.ModelDescription";
        public const string NewModel = "New Model";
        public const string EditModel = "Edit Model";
        public const string IsDeleted = "IsDeleted";
        public const string IdProperty = "ID";

        public const string TextParamName = "SelectedParam.Name";
        public const string TextParamDescription = "SelectedParam.Description";
        public const string TextParamDataType = "SelectedParam.ParamDataType";
        public const string TextParamValue = "SelectedParam.ModelValue";
        public const string TextParamType = "SelectedParam.ParameterType";
        /// <summary>
        /// These three paths go one level deeper. They run from the selected parameter to the
        /// model, project or solution it is attached to, and then to that item's name.
        /// </summary>
        public const string TextParamAttachedToModel = "SelectedParam.Model.ModelName";
        public const string TextParamAttachedToProject = "SelectedParam.Project.ProjectName";
        public const string TextParamAttachedToSolution = "SelectedParam.Solution.SolutionName";
        public const string NewParam = "New Parameter";
        public const string EditParam = "Edit Parameter";
        #endregion

        #region Solution Treeview
        public const int ActionZero = 0;
        public const string ActionZeroString = "ActionZero";
        /// <summary>
        /// These are texts a user reads, so a text can differ from its member name. For example,
        /// MergeDataAction reads Union, and Destination reads Model Destination.
        /// </summary>
        public const string GlobalAction = "Global Action";
        public const string OleDBSource = "GetSource - OLE DB";
        public const string Sort = "Sort";
        public const string Destination = "Model Destination";
        public const string StartFlowAction = "Start Flow";
        public const string Join = "Join";
        public const string FilterAction = "Filter";
        public const string MergeDataAction = "Union";
        public const string UnionAll = "Union All";
        public const string Aggregate = "Aggregate";
        public const string DerivedFieldAction = "Derived Column";
        public const string NameProperty = "Name";

        public const string ActionID = "ActionID";
        public const string ActionName = "ActionName";
        public const string ActionDescription = "ActionDescription";

        public const string ModelActionID = "ModelActionID";
        public const string ModelActionName = "ModelActionName";
        public const string ModelActionDescription = "ModelActionDescription";

        /// <summary>
        /// ColumnInfoModelActionID has the same text as ModelActionID above. The ten names after
        /// it, up to ColumnInfoNumericScale, spell columns of the standard
        /// INFORMATION_SCHEMA.COLUMNS view. ALIAS_NAME is an extra name that is not part of that
        /// view.
        /// </summary>
        public const string ColumnInfoModelActionID = "ModelActionID";
        public const string ColumnInfoTableSchema = "TABLE_SCHEMA";
        public const string ColumnInfoTableName = "TABLE_NAME";
        public const string ColumnInfoColumnName = "COLUMN_NAME";
        public const string ColumnInfoDataType = "DATA_TYPE";
        public const string ColumnInfoColumnDefault = "COLUMN_DEFAULT";
        public const string ColumnInfoIsNullable = "IS_NULLABLE";
        public const string ColumnInfoCharacterMaximumLength = "CHARACTER_MAXIMUM_LENGTH";
        public const string ColumnInfoNumericPrecision = "NUMERIC_PRECISION";
        public const string ColumnInfoNumericPrecisionRadix = "NUMERIC_PRECISION_RADIX";
        public const string ColumnInfoNumericScale = "NUMERIC_SCALE";
        public const string ColumnInfoAliasName = "ALIAS_NAME";
        #endregion

        #region Sql Data Type

        /// <summary>
        /// SQL Server data type names in lower case, matching how the DATA_TYPE column of
        /// INFORMATION_SCHEMA.COLUMNS reports them. Ordinary string equality against them is
        /// case-sensitive, so INT would not equal SqlInt.
        /// </summary>
        public const string SqlInt = "int";
        public const string SqlBigInt = "bigint";
        public const string SqlBinary = "binary";
        public const string SqlBit = "bit";
        public const string SqlChar = "char";
        public const string SqlDateTime = "datetime";
        public const string SqlDecimal = "decimal";
        public const string SqlFloat = "float";
        public const string SqlImage = "image";
        public const string SqlMoney = "money";
        public const string SqlNChar = "nchar";
        public const string SqlNText = "ntext";
        public const string SqlNVarchar = "nvarchar";
        public const string SqlNumeric = "numeric";
        public const string SqlReal = "real";
        public const string SqlSmallDateTime = "smalldatetime";
        public const string SqlSmallInt = "smallint";
        public const string SqlSmallMoney = "smallmoney";
        public const string SqlVariant = "sql_variant";
        public const string SqlText = "text";
        public const string SqlTimestamp = "timestamp";
        public const string SqlTinyInt = "tinyint";
        public const string SqlUniqueIdentifier = "uniqueidentifier";
        public const string SqlVarBinary = "varbinary";
        public const string SqlVarChar = "varchar";
        public const string SqlXml = "xml";
        #endregion

        #region Action Key
        public const string LogTableScript = "LogTableScript";
        public const string LogColumnMap = "LogColumnMap";
        public const string LogTableName = "LogTableName";
        public const string LogConnectionString = "LogConnectionString";
        #endregion

        #region Model Source Destination

        public const string NewConnection = "New Connection ...";

        #region Model Source Destination
        /// <summary>
        /// Property keys for sources and destinations. SqlCommandProperty's text is SQLCommand, so
        /// this key does not match its member name.
        /// </summary>
        public const string ConnectionString = "ConnectionString";
        public const string ServerType = "ServerType";
        public const string ConnectionName = "ConnectionName";
        public const string ServerName = "ServerName";
        public const string DatabaseName = "DatabaseName";
        public const string TableViewName = "TableViewName";
        public const string SqlCommandProperty = "SQLCommand";
        public const string AccessMode = "AccessMode";
        public const string SelectAll = "SelectAll";

        //Sort
        public const string SourceName = "SourceName";
        public const string SortedColumnName = "SortedColumn";
        //Aggregation
        public const string ColumnName = "ColumnName";
        public const string AliasName = "AliasName";
        //Union & Join
        public const string Self = "Self";
        public const string SortCriteriaLeft = "SortCriteriaLeft";
        public const string SortCriteriaRight = "SortCriteriaRight";
        public const string AggregateColumnName = "AggregateColumn";
        public const string Operations = "Operations";
        //Insert destination
        public const string DestinationType = "DestinationType";
        public const string DestinationConnectionName = "DestinationConnectionName";
        public const string DestinationServerName = "DestinationServerName";
        public const string DestinationDatabaseName = "DestinationDatabaseName";
        public const string DestinationTableName = "DestinationTableName";
        public const string MappedColumns = "MappedColumns";
        public const string CreateNewTable = "Create new table...";

        //Filter
        public const string FilterParam = "Filter Value";
        public const string FilterConditions = "FilterCriteria";
        /// <summary>
        /// The key texts differ from the member names: IsRegExp holds IsRegEx, and RegExValue holds
        /// RegEx.
        /// </summary>
        public const string IsRegExp = "IsRegEx";                   /// IsRegEx flag
        public const string RegExColName = "RegExColName";          /// RegExColName
        public const string RegExValue = "RegEx";                   /// RegEx Expression
        public const string ListCriteria = "ListCriteria";
        public const string BlankClause = "BLANK";


        //Left and Right Source for Union and Intersect
        public const string SourceLeft = "SourceLeft";
        public const string SourceRight = "SourceRight";
        public const string JoinColumn = "JoinColumn";
        public const string JoinType = "JoinType";
        public const string FilterCriteriaLeft = "FilterCriteriaLeft";
        public const string FilterCriteriaRight = "FilterCriteriaRight";
        public const string LeftColumns = "LeftColumns";
        public const string RightColumns = "RightColumns";

        //General
        public const string NoValue = "No";

        /// <summary>
        /// Index n holds n opening brackets, for n from 0 to 3. OpeningBracket[0] is empty and
        /// OpeningBracket[2] is ((. The DefaultValue attribute initialises nothing; the empty first
        /// element is what supplies the no-bracket choice.
        /// </summary>
        [DefaultValue("")]
        public static readonly string[] OpeningBracket = { "", "(", "((", "(((" }; 

        /// <summary>
        /// Mirrors OpeningBracket, so the same index closes the same depth: ClosingBracket[3] is
        /// ))) to match OpeningBracket[3]. Both arrays must keep equal lengths for an index valid
        /// in one to be valid in the other.
        /// </summary>
        [DefaultValue("")]
        public static readonly string[] ClosingBracket = { "", ")", "))", ")))" };

        #region Union
        /// <summary>
        /// MergeSourceLeft and MergeSourceRight repeat the texts of SourceLeft and SourceRight
        /// above, yet they remain separate constants.
        /// </summary>
        public const string MergeSourceLeft = "SourceLeft";
        public const string MergeSourceRight = "SourceRight";
        public const string MergeUnionColumn = "UnionColumn";
        #endregion

        #region Union All
        /// <summary>
        /// Source1 and Source2 are the text of MergeAllSource followed by 1 and 2.
        /// </summary>
        public const string MergeAllSource = "Source";
        public const string MergeAllColumn = "UnionAllColumn";
        public const int MergeAllMaxCount = 10;
        public const string MergeAllSourceOne = "Source1";
        public const string MergeAllSourceTwo = "Source2";
        #endregion

        #region Log Properties
        public const string LogResults = "LogResults";
        public const string LogStatistics = "LogStatistics";
        #endregion

        #region DerivedFeild Columns
        /// <summary>
        /// The key text SSISExp differs from the member name DerivedFieldExp.
        /// </summary>
        public const string DerivedFieldExp = "SSISExp";
        public const string Source = "Source";
        public const string DataType = "DataType";
        public const string TypeID = "TypeID";
        public const string NullExp = "NullExp";
        public const string DataTypeType = "DataTypeType";
        public const string CharacterMaxLength = "CharacterMaxLength";
        public const string DecimalScale = "DecimalScale";
        public const string DecimalPrecision = "DecimalPrecision";
        #endregion
        #endregion
        #endregion
        #region Column Info
        public const string ConnectionType = "ConnectionType";
        public const string DataSource = "DataSource";
        public const string InitialCatalog = "InitialCatalog";

        /// <summary>
        /// These repeat the values of ColumnInfoTableSchema, ColumnInfoTableName,
        /// ColumnInfoColumnName, ColumnInfoAliasName and ColumnInfoDataType.
        /// </summary>
        public const string TableSchema = "TABLE_SCHEMA";
        public const string TableName = "TABLE_NAME";
        public const string GridColumnName = "COLUMN_NAME";
        public const string GridAliasName = "ALIAS_NAME";
        public const string GridColumnDataType = "DATA_TYPE";
        public const string NullValue = "<NULL>";
        #endregion
        #region Chk Properties
        public const string InputColumns = "InputColumns";
        public const string OutputColumns = "OutputColumns";
        public const string Columns = "Columns";
        public const string ColumnNames = "columnName";
        public const string Text = "Text";
        public const string SelectedValue = "SelectedValue";
        public const string SelectedItem = "SelectedItem";
        /// <summary>
        /// DatagridSource has the same text as DataSource in the Column Info group.
        /// </summary>
        public const string DatagridSource = "DataSource";
        #endregion
        #region Filter Result
        public const string Tables = "Tables";
        public const string ColOpeningBracket = "ColOpeningBracket";
        public const string ColColumnName = "ColColumnName";
        public const string ColCondition = "ColCondition";
        public const string ColValue = "ColEnteredValue";
        public const string ColIsExpression = "ColIsExpression";
        public const string ColClosingBracket = "ColClosingBracket";
        public const string ColClause = "ColClause";
        #endregion

        #region Constants
        /// <summary>
        /// Key and Value are the property names of KeyValuePair&lt;TKey,TValue&gt;.
        /// </summary>
        public const string DictionaryValue = "Value";
        public const string DictionaryKey = "Key";
        public const string ColActionLeft = "colActionLeft";
        public const string ColActionRight = "colActionRight";
        public const string ColDisplayName = "colDisplayName";
        public const string SortColumnsOrder = "Order";
        #endregion
        #region Insert Setting Properties
        public const string ArchiveConnectionString = "Archive Connection String";
        public const string SingleConnectionString = "Single Connection String";
        public const string SingleConnectionStringMode = "Single Connection String Mode";
        public const string DefaultLog = "Default Log";
        public const string DefaultDontLog = "Default Don't Log";
        public const string DefaultArchive = "Default Archive";
        public const string DefaultDontArchive = "Default Don't Archive";
        #endregion
        #region Simulation Results Preview
        public const string ScenarioColumn = "Scenario";
        public const string ScenarioIDColumn = "ID";
        public const string ScenarioDisplayIDColumn = "DisplayID";
        public const string ModelNameColumn = "ModelName";
        public const string ModifiedFlag = "ModifiedFlag";
        public const string StartingFromSource = "Starting from Source";
        public const string RecentModifiedAction = "Recent Modified Action";
        public const string SelectedActionOnly = "Selected Action Only";
        public const string ClearPreview = "Clear All";
        #endregion
       
        #region SQL Property Constants

        /// <summary>
        /// Sort expressions of the form column ASC. SortTableBySchemaName orders by schema first,
        /// then by table name within each schema.
        /// </summary>
        public const string SortTableByOrdinal = "ORDINAL_POSITION ASC";
        public const string SortTableBySchemaName = "TABLE_SCHEMA ASC, TABLE_Name ASC";
        public const string SortTableByColumnName = "COLUMN_NAME ASC";
        public const string SortAscendingOrder = "ASC";
        /// <summary>
        /// IS_NULLABLE in INFORMATION_SCHEMA.COLUMNS holds YES or NO, so YES is the value that
        /// marks a column as allowing null.
        /// </summary>
        public const string IsNullable = "YES";
        /// <summary>
        /// The size keyword used in types such as varchar(max) and nvarchar(max).
        /// </summary>
        public const string MaxSize = "max";
        public const string SystemNamespace = "System";
        #endregion

        public const string SourceError = "Source Not available.";

        /// <summary>
        /// A static field rather than a const, so it can change at run time. It starts as the text
        /// InsightDbConnectionString. LaunchApp replaces it with the config value when that value
        /// is not empty.
        /// </summary>
        public static string InsightConnString = "InsightDbConnectionString";
        public static string User = SystemInformation.UserDomainName + "\\" + SystemInformation.UserName;
    }
    #endregion
    #region Sort Action Columns Class
    /// <summary>
    /// Holds one column's settings: position, name, sort order, aggregate operation and alias. Each
    /// property only stores and returns its own field, so nothing validates a value or links one
    /// property to another.
    /// </summary>
    public class TableViewColumns
    {
        private int index;
        private string columnName;
        private SortOrderType order;
        private AggregateOperation operation;
        private string aliasName;
        private bool isDeleted;

        public int Index
        { 
            get{ return index; }
             set{ index = value; }
        }
        public string ColumnName
        { 
            get{ return columnName; }
             set{ columnName = value; }
        }
        public SortOrderType Order
        { 
            get{ return order; }
             set{ order = value; }
        }
        public AggregateOperation Operation
        { 
            get{ return operation; }
             set{ operation = value; }
        }
        public string AliasName
        {
            get { return aliasName; }
            set { aliasName = value; }
        }
        /// <summary>
        /// IsDeleted is only a flag; setting it removes nothing. Whoever reads the row decides what
        /// a flagged entry means.
        /// </summary>
        public bool IsDeleted
        {
            get { return isDeleted; }
            set { isDeleted = value; }
        }
    }
    #endregion
    #region Filter Criteria Class
    // Serilization for Copy & Paste Command
    [Serializable]
    public class FilterCriteriaColumns
    {
        // don't serialize this flag
        [NonSerialized]
        private string openingBracket;
        /// <summary>
        /// One filter row: opening bracket text, a column, a condition, an entered value, closing
        /// bracket text and a clause. The bracket properties take texts like the entries of
        /// GlobalVariables.OpeningBracket and ClosingBracket. DefaultValue("") only informs
        /// designers, so the field stays null until it is set.
        /// </summary>
        [DefaultValue("")]
        public string OpeningBracket
        {
            get { return openingBracket; }
            set { openingBracket = value; }
        }
        // don't serialize this flag
        [NonSerialized]
        private string columnName;
        public string ColumnName
        {
            get { return columnName;}
            set { columnName = value; }
        }

        // don't serialize this flag
        [NonSerialized]
        private System.Type columnType;
        /// <summary>
        /// Browsable(false) hides ColumnType from property browsers and grids that honour the
        /// attribute. The value can still be read and set in code.
        /// </summary>
        [Browsable(false)]
        public System.Type ColumnType
        {
            get { return columnType; }
            set { columnType = value; }
        }

        // don't serialize this flag
        [NonSerialized]
        private FilterCondition condition;
        public FilterCondition Condition
        {
            get { return condition; }
            set { condition = value; }
        }

        // don't serialize this flag
        [NonSerialized]
        private string enteredValue;
        public string EnteredValue
        {
            get { return enteredValue; }
            set { enteredValue = value; }
        }

        // don't serialize this flag
        [NonSerialized]
        private string closingBracket;
        [DefaultValue("")]
        public string ClosingBracket
        {
            get { return closingBracket; }
            set { closingBracket = value; }
        }

        // don't serialize this flag
        [NonSerialized]
        private FilterClause clause;
        public FilterClause Clause
        {
            get { return clause; }
            set { clause = value; }
        }
	
    }
    #endregion
    #region MappingColumns Class
    [Serializable]
    public class MappingColumns
    {
        // don't serialize this flag
        [NonSerialized]
        private string columnLeft;
        /// <summary>
        /// Pairs a left column with a right column, plus the name shown for the pair. Nothing
        /// checks that either side names an existing column.
        /// </summary>
        public string ColumnLeft
        {
            get { return columnLeft; }
            set { columnLeft = value; }
        }


        // don't serialize this flag 
        [NonSerialized]
        private string columnRight;
        public string ColumnRight
        {
            get { return columnRight; }
            set { columnRight = value; }
        }

        // don't serialize this flag 
        [NonSerialized]
        private string displayName;
        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }
    }
    #endregion 
    #region DataConnection Class
    [Serializable]
    public class DataConnection
    {
        // don't serialize this flag
        [NonSerialized]
        private string dataSource;
        /// <summary>
        /// Connection parts are kept separately here. DataSource, InitialCatalog and Provider start
        /// null, while Authentication and AutoTranslate get defaults in the constructor.
        /// </summary>
        public string DataSource
        {
            get { return dataSource; }
            set { dataSource = value; }
        }

        // don't serialize this flag
        [NonSerialized]
        private string initialCatalog;
        public string InitialCatalog
        {
            get { return initialCatalog; }
            set { initialCatalog = value; }
        }

        // don't serialize this flag
        [NonSerialized]
        private string provider;
        public string Provider
        {
            get { return provider; }
            set { provider = value; }
        }

        // don't serialize this flag
        [NonSerialized]
        private string authentication;
        /// <summary>
        /// Defulative value 
        /// </summary>
        public DataConnection()
        {
            // The defaults are the complete fragments Integrated Security=SSPI and Auto
            // Translate=False. A new instance therefore asks for Windows authentication unless
            // Authentication is replaced.
            authentication = GlobalVariables.ConnectionIntegratedSecurity;
            // autoTranslate is declared further down the class. C# fields are in scope throughout
            // their class, so declaration order does not matter here.
            autoTranslate = GlobalVariables.ConnectionAutoTranslate;
        }
        public string Authentication
        {
            get {return authentication;}
            set { authentication = value; }
        }

        // don't serialize this flag
        [NonSerialized]
        private string autoTranslate;
        public string AutoTranslate
        {
            get { return autoTranslate; }
            set { autoTranslate = value; }
        }
        
    }
    #endregion
    #region ActionErrorInfo
    /// <summary>
    /// Links error text to the id of the model action it belongs to. A new instance holds id 0 and
    /// null text.
    /// </summary>
    public class ActionErrorInfo
    {
        private int iModelActionID;
        public int ModelActionID
        {
            get { return iModelActionID; }
            set { iModelActionID = value; }
        }
        private string strErrorInfo;
        public string ErrorInfo
        {
            get { return strErrorInfo; }
            set { strErrorInfo = value; }
        }
    }

    #endregion
    #region CommonSettingValue
    /// <summary>
    /// Id and name pair. Nothing here keeps IDs unique across instances.
    /// </summary>
    public class SettingValue
    {
        private int id;
        public int ID
        {
            get { return id; }
            set { id= value; }
        }
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
    #endregion
}
