-- Action types and their properties, data types, expression functions; a model's actions, groups,
-- hierarchy, column info and expressions.
CREATE TABLE IF NOT EXISTS meta.Action (
	ActionID TINYINT UNSIGNED NOT NULL PRIMARY KEY,
	ActionName VARCHAR(50) NOT NULL UNIQUE,
	ActionDescription VARCHAR(255) NULL,
	DisplayOrder TINYINT UNSIGNED NOT NULL,
	CreatedDate DATETIME NOT NULL DEFAULT NOW(),
	ModifiedDate DATETIME NULL
);
CREATE TABLE IF NOT EXISTS meta.ActionProperty (
	ActionPropertyID TINYINT UNSIGNED NOT NULL PRIMARY KEY,
	ActionID TINYINT UNSIGNED NOT NULL,
	PropertyName VARCHAR(50) NOT NULL,
	PropertyDisplayName VARCHAR(100) NOT NULL,
	PropertyDataType VARCHAR(50) NOT NULL DEFAULT 'String',
	PropertyValuesList VARCHAR(1000) NULL,
	PropertyDefaultValue TEXT NULL,
	IsVisible BOOLEAN NOT NULL DEFAULT TRUE,
	IsLogicProperty BOOLEAN NOT NULL DEFAULT FALSE,
	DisplayOrder TINYINT UNSIGNED NOT NULL,
	SettingName VARCHAR(100) NULL,
	CreatedDate DATETIME NOT NULL DEFAULT NOW(),
	ModifiedDate DATETIME NULL,
	UNIQUE KEY (ActionID, PropertyName)
);
CREATE TABLE IF NOT EXISTS meta.DataType (
	ID TINYINT UNSIGNED NOT NULL PRIMARY KEY,
	DataType VARCHAR(50) NOT NULL UNIQUE,
	IsSupported BOOLEAN NOT NULL DEFAULT FALSE,
	TypeID TINYINT UNSIGNED NULL,
	NullExp VARCHAR(200) NULL,
	DataTypeType VARCHAR(50) NULL,
	IsParameterType BOOLEAN NOT NULL DEFAULT FALSE,
	ParamSortOrder TINYINT UNSIGNED NULL
);
CREATE TABLE IF NOT EXISTS meta.Function (
	FunctionID INT NOT NULL PRIMARY KEY,
	Name VARCHAR(50) NOT NULL UNIQUE,
	Description VARCHAR(255) NULL,
	ReturnType VARCHAR(100) NULL,
	Operator VARCHAR(10) NULL,
	IsSupported BOOLEAN NOT NULL DEFAULT TRUE,
	DisplayOrder INT NOT NULL
);
CREATE TABLE IF NOT EXISTS meta.FunctionParam (
	FunctionID INT NOT NULL,
	ParamOrder TINYINT UNSIGNED NOT NULL,
	ParamName VARCHAR(50) NOT NULL,
	ParamDataType VARCHAR(50) NULL,
	ParamDescription VARCHAR(255) NULL,
	ParamDisplayType VARCHAR(10) NOT NULL,
	UseColumn BOOLEAN NOT NULL DEFAULT FALSE,
	PRIMARY KEY (FunctionID, ParamOrder)
);
-- A function with no row here applies to every type.
CREATE TABLE IF NOT EXISTS meta.FunctionDataType (
	FunctionID INT NOT NULL,
	TypeID TINYINT UNSIGNED NOT NULL,
	PRIMARY KEY (FunctionID, TypeID)
);

CREATE TABLE IF NOT EXISTS sln.ModelActionGroup (
	GroupID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	ModelID INT NOT NULL,
	ParentGroupID INT NULL,
	GroupName VARCHAR(100) NOT NULL,
	GroupDescription TEXT NULL,
	CreatedDate DATETIME NOT NULL DEFAULT NOW(),
	CreatedByUser VARCHAR(100) NULL,
	ModifiedDate DATETIME NULL,
	ModifiedByUser VARCHAR(100) NULL,
	KEY (ModelID)
);
CREATE TABLE IF NOT EXISTS sln.ModelAction (
	ModelActionID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	ModelID INT NOT NULL,
	ActionID TINYINT UNSIGNED NOT NULL,
	ModelActionName VARCHAR(100) NOT NULL,
	ModelActionDescription TEXT NULL,
	ModelActionOrder INT NOT NULL,
	GroupID INT NULL,
	CreatedDate DATETIME NOT NULL DEFAULT NOW(),
	CreatedByUser VARCHAR(100) NOT NULL DEFAULT '',
	ModifiedDate DATETIME NOT NULL DEFAULT NOW(),
	ModifiedByUser VARCHAR(100) NULL,
	IsPreviewed BOOLEAN NOT NULL DEFAULT FALSE,
	LastPreviewDate DATETIME NULL,
	PreviewTable VARCHAR(256) NULL,
	UNIQUE KEY (ModelID, ModelActionName),
	KEY (ModelID, ModelActionOrder)
);
CREATE TABLE IF NOT EXISTS sln.ModelActionProperty (
	ModelActionID INT NOT NULL,
	ActionPropertyID TINYINT UNSIGNED NOT NULL,
	PropertyValue MEDIUMTEXT NULL,
	ModifiedDate DATETIME NULL,
	ModifiedByUser VARCHAR(100) NULL,
	PRIMARY KEY (ModelActionID, ActionPropertyID)
);
-- The primary key is the clustered order, so the inline SELECT without ORDER BY gives the left parent first.
CREATE TABLE IF NOT EXISTS sln.ModelActionHierarchy (
	ChildModelActionID INT NOT NULL,
	ParentPosition TINYINT UNSIGNED NOT NULL,
	ModelActionHierarchyID INT NOT NULL AUTO_INCREMENT UNIQUE,
	ModelID INT NOT NULL,
	ParentModelActionID INT NOT NULL,
	PRIMARY KEY (ChildModelActionID, ParentPosition),
	KEY (ParentModelActionID)
);
CREATE TABLE IF NOT EXISTS sln.ModelActionColumnInfo (
	ModelActionColumnInfoID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	ModelActionID INT NOT NULL,
	TABLE_SCHEMA VARCHAR(256) NULL,
	TABLE_NAME VARCHAR(128) NULL,
	COLUMN_NAME VARCHAR(128) NOT NULL,
	DATA_TYPE VARCHAR(256) NULL,
	COLUMN_DEFAULT VARCHAR(4000) NULL,
	IS_NULLABLE VARCHAR(3) NULL,
	CHARACTER_MAXIMUM_LENGTH INT NULL,
	NUMERIC_PRECISION TINYINT UNSIGNED NULL,
	NUMERIC_PRECISION_RADIX SMALLINT NULL,
	NUMERIC_SCALE INT NULL,
	ALIAS_NAME VARCHAR(128) NULL,
	Prefix VARCHAR(50) NULL,
	Suffix VARCHAR(50) NULL,
	KEY (ModelActionID, ModelActionColumnInfoID)
);
CREATE TABLE IF NOT EXISTS sln.ModelActionExpression (
	ModelActionID INT NOT NULL,
	ColumnName VARCHAR(256) NOT NULL,
	DisplyOrder INT NOT NULL,
	FunctionID INT NOT NULL,
	ParamExp VARCHAR(1024) NOT NULL,
	PRIMARY KEY (ModelActionID, ColumnName)
);
CREATE TABLE IF NOT EXISTS sln.PreviewHierarchy (
	ModelID INT NOT NULL,
	SrcModelActionID INT NULL,
	ModelActionID INT NOT NULL,
	PreviewOption INT NULL,
	ReadFromPreviewTable BOOLEAN NOT NULL DEFAULT FALSE,
	PreviewTable VARCHAR(256) NULL,
	BuildDate DATETIME NULL,
	PRIMARY KEY (ModelID, ModelActionID)
);

-- ---------------------------------------------------------------- Seed rows
-- Union All is 9: uCtrlUnionAll sends that ID.
INSERT IGNORE INTO meta.Action (ActionID, ActionName, ActionDescription, DisplayOrder) VALUES
	(1, 'GetSource - OLE DB', 'Reads a table, view or query.', 1), (2, 'Sort', 'Sorts the rows.', 2),
	(3, 'Model Destination', 'Writes the rows to a table.', 9), (4, 'Filter', 'Keeps the rows that meet the criteria.', 3),
	(5, 'Aggregate', 'Groups and aggregates the rows.', 4), (6, 'Join', 'Joins two sorted inputs.', 5),
	(7, 'Union', 'Merges two sorted inputs.', 6), (8, 'Derived Column', 'Adds or replaces columns by expressions.', 7),
	(9, 'Union All', 'Appends up to ten inputs.', 8);

-- ActionPropertyID = (ActionID - 1) * 25 + n: n 1..19 the type's own properties, 20..25 the common ones.
-- Parent references (SourceName, SourceLeft/Right, Source, SourceN) hold the parent ModelActionID.
INSERT IGNORE INTO meta.ActionProperty (ActionPropertyID, ActionID, PropertyName, PropertyDisplayName, PropertyValuesList, PropertyDefaultValue, IsVisible, IsLogicProperty, DisplayOrder) VALUES
	(1, 1, 'Name', 'Name', NULL, '', 1, 0, 1), (2, 1, 'ConnectionName', 'Connection Name', NULL, '', 1, 1, 2),
	(3, 1, 'ServerType', 'Server Type', NULL, 'SQL Server', 1, 0, 3), (4, 1, 'ServerName', 'Server Name', NULL, '', 1, 0, 4),
	(5, 1, 'DatabaseName', 'Database Name', NULL, '', 1, 0, 5), (6, 1, 'TableViewName', 'Table or View Name', NULL, '', 1, 1, 6),
	(7, 1, 'SQLCommand', 'SQL Command', NULL, '', 1, 0, 7), (8, 1, 'AccessMode', 'Access Mode', '0,1,2', '0', 1, 0, 8),
	(9, 1, 'SelectAll', 'Select All', 'True,False', 'True', 1, 0, 9), (10, 1, 'ColumnName', 'Columns', NULL, '', 0, 1, 10),
	(11, 1, 'ConnectionString', 'Connection String', NULL, '', 0, 0, 11),
	(26, 2, 'Name', 'Name', NULL, '', 1, 0, 1), (27, 2, 'SourceName', 'Source', NULL, '', 1, 0, 2),
	(28, 2, 'SortedColumn', 'Sorted Columns', NULL, '', 0, 1, 3), (29, 2, 'GenerateRank', 'Generate Rank', 'Yes,No', 'No', 1, 0, 4),
	(30, 2, 'RankColName', 'Rank Column Name', NULL, 'Rank', 1, 0, 5), (31, 2, 'RankSSISExp', 'Rank Expression', NULL, '', 0, 0, 6),
	(32, 2, 'ColumnName', 'Columns', NULL, '', 0, 0, 7),
	(51, 3, 'Name', 'Name', NULL, '', 0, 0, 1), (52, 3, 'SourceName', 'Source', NULL, '', 1, 0, 2),
	(53, 3, 'DestinationType', 'Destination Type', NULL, 'SQL Server', 1, 0, 3),
	(54, 3, 'DestinationConnectionName', 'Connection Name', NULL, '', 1, 1, 4),
	(55, 3, 'DestinationServerName', 'Server Name', NULL, '', 1, 0, 5), (56, 3, 'DestinationDatabaseName', 'Database Name', NULL, '', 1, 0, 6),
	(57, 3, 'DestinationTableName', 'Table Name', NULL, '', 1, 1, 7), (58, 3, 'AccessMode', 'Access Mode', '0,1', '0', 1, 0, 8),
	(59, 3, 'MappedColumns', 'Mapped Columns', NULL, '', 0, 0, 9), (60, 3, 'ConnectionString', 'Connection String', NULL, '', 0, 0, 10),
	(61, 3, 'TruncateTable', 'Truncate Table', 'Yes,No', 'No', 1, 1, 11), (62, 3, 'ColumnName', 'Columns', NULL, '', 0, 0, 12),
	(76, 4, 'Name', 'Name', NULL, '', 1, 0, 1), (77, 4, 'SourceName', 'Source', NULL, '', 1, 0, 2),
	(78, 4, 'FilterCriteria', 'Filter Criteria', NULL, '', 0, 1, 3), (79, 4, 'IsRegEx', 'Regular Expression', 'True,False', 'False', 0, 0, 4),
	(80, 4, 'RegExColName', 'Regular Expression Column', NULL, '', 0, 1, 5), (81, 4, 'RegEx', 'Regular Expression Pattern', NULL, '', 0, 1, 6),
	(82, 4, 'ColumnName', 'Columns', NULL, '', 0, 0, 7),
	(101, 5, 'Name', 'Name', NULL, '', 1, 0, 1), (102, 5, 'SourceName', 'Source', NULL, '', 1, 0, 2),
	(103, 5, 'AggregateColumn', 'Aggregate Columns', NULL, '', 0, 1, 3), (104, 5, 'FilterCriteria', 'Filter Criteria', NULL, '', 0, 0, 4),
	(105, 5, 'ColumnName', 'Columns', NULL, '', 0, 0, 5),
	(126, 6, 'Name', 'Name', NULL, '', 1, 0, 1), (127, 6, 'SourceLeft', 'Left Source', NULL, '', 1, 0, 2),
	(128, 6, 'SourceRight', 'Right Source', NULL, '', 1, 0, 3), (129, 6, 'JoinType', 'Join Type', '0,1,2', '2', 1, 1, 4),
	(130, 6, 'JoinColumn', 'Join Columns', NULL, '', 0, 1, 5), (131, 6, 'SortCriteriaLeft', 'Left Sort', NULL, '', 0, 0, 6),
	(132, 6, 'SortCriteriaRight', 'Right Sort', NULL, '', 0, 0, 7), (133, 6, 'FilterCriteriaLeft', 'Left Filter', NULL, '', 0, 0, 8),
	(134, 6, 'FilterCriteriaRight', 'Right Filter', NULL, '', 0, 0, 9), (135, 6, 'LeftColumns', 'Left Columns', NULL, '', 0, 0, 10),
	(136, 6, 'RightColumns', 'Right Columns', NULL, '', 0, 0, 11), (137, 6, 'ColumnName', 'Columns', NULL, '', 0, 0, 12),
	(151, 7, 'Name', 'Name', NULL, '', 1, 0, 1), (152, 7, 'SourceLeft', 'Left Source', NULL, '', 1, 0, 2),
	(153, 7, 'SourceRight', 'Right Source', NULL, '', 1, 0, 3), (154, 7, 'SortLeft', 'Left Sort', NULL, '', 0, 0, 4),
	(155, 7, 'SortRight', 'Right Sort', NULL, '', 0, 0, 5), (156, 7, 'UnionColumn', 'Union Columns', NULL, '', 0, 0, 6),
	(157, 7, 'ColumnName', 'Columns', NULL, '', 0, 0, 7),
	(176, 8, 'Name', 'Name', NULL, '', 1, 0, 1), (177, 8, 'Source', 'Source', NULL, '', 1, 0, 2),
	(178, 8, 'SSISExp', 'Expressions', NULL, '', 0, 1, 3), (179, 8, 'ColumnName', 'Columns', NULL, '', 0, 0, 4),
	(201, 9, 'Name', 'Name', NULL, '', 1, 0, 1),
	(202, 9, 'Source1', 'Source 1', NULL, '', 1, 0, 2), (203, 9, 'Source2', 'Source 2', NULL, '', 1, 0, 3),
	(204, 9, 'Source3', 'Source 3', NULL, '', 1, 0, 4), (205, 9, 'Source4', 'Source 4', NULL, '', 1, 0, 5),
	(206, 9, 'Source5', 'Source 5', NULL, '', 1, 0, 6), (207, 9, 'Source6', 'Source 6', NULL, '', 1, 0, 7),
	(208, 9, 'Source7', 'Source 7', NULL, '', 1, 0, 8), (209, 9, 'Source8', 'Source 8', NULL, '', 1, 0, 9),
	(210, 9, 'Source9', 'Source 9', NULL, '', 1, 0, 10), (211, 9, 'Source10', 'Source 10', NULL, '', 1, 0, 11),
	(212, 9, 'UnionAllColumn', 'Union All Columns', NULL, '', 0, 0, 12), (213, 9, 'ColumnName', 'Columns', NULL, '', 0, 1, 13);
-- The common properties; Union has no log settings, and the destination neither archives nor keeps a log table.
INSERT IGNORE INTO meta.ActionProperty (ActionPropertyID, ActionID, PropertyName, PropertyDisplayName, PropertyValuesList, PropertyDefaultValue, IsVisible, DisplayOrder, SettingName)
	SELECT (a.ActionID - 1) * 25 + c.n, a.ActionID, c.nm, c.disp, c.lst, c.dflt, c.vis, c.n, c.setting
	FROM meta.Action a JOIN (
		SELECT 20 n, 'LogStatistics' nm, 'Log Statistics' disp, 'Log,Don''t Log' lst, 'Log' dflt, 1 vis, 'Log Statistics' setting
		UNION ALL SELECT 21, 'LogResults', 'Log Results', 'Archive,Don''t Archive', 'Don''t Archive', 1, 'Log Results'
		UNION ALL SELECT 22, 'LogTableScript', 'Log Table Script', NULL, '', 0, NULL
		UNION ALL SELECT 23, 'LogColumnMap', 'Log Column Map', NULL, '', 0, NULL
		UNION ALL SELECT 24, 'LogTableName', 'Log Table Name', NULL, '', 0, NULL
		UNION ALL SELECT 25, 'LogConnectionString', 'Log Connection String', NULL, '', 0, NULL) c
	WHERE NOT (a.ActionID = 7 AND c.n IN (20, 21)) AND NOT (a.ActionID = 3 AND c.n BETWEEN 21 AND 24);

-- TypeID groups; NullExp is the SSIS type. Parameter types come in ParamSortOrder (row 1 varchar).
INSERT IGNORE INTO meta.DataType (ID, DataType, IsSupported, TypeID, NullExp, DataTypeType, IsParameterType, ParamSortOrder) VALUES
	(1, 'char', 0, 1, 'DT_STR', 'String', 0, NULL), (2, 'varchar', 1, 1, 'DT_STR', 'String', 1, 2),
	(3, 'nchar', 0, 1, 'DT_WSTR', 'String', 0, NULL), (4, 'nvarchar', 0, 1, 'DT_WSTR', 'String', 0, NULL),
	(5, 'text', 0, 1, 'DT_TEXT', 'String', 0, NULL), (6, 'ntext', 0, 1, 'DT_NTEXT', 'String', 0, NULL),
	(7, 'xml', 0, 1, 'DT_NTEXT', 'String', 0, NULL), (8, 'sql_variant', 0, 1, 'DT_WSTR', 'String', 0, NULL),
	(9, 'tinyint', 0, 2, 'DT_UI1', 'Integer', 0, NULL), (10, 'smallint', 0, 2, 'DT_I2', 'Integer', 0, NULL),
	(11, 'int', 1, 2, 'DT_I4', 'Integer', 1, 1), (12, 'bigint', 1, 2, 'DT_I8', 'Integer', 0, NULL),
	(13, 'decimal', 1, 3, 'DT_NUMERIC', 'Numeric', 1, 4), (14, 'numeric', 0, 3, 'DT_NUMERIC', 'Numeric', 0, NULL),
	(15, 'money', 0, 3, 'DT_CY', 'Numeric', 0, NULL), (16, 'smallmoney', 0, 3, 'DT_CY', 'Numeric', 0, NULL),
	(17, 'float', 1, 3, 'DT_R8', 'Numeric', 0, NULL), (18, 'real', 0, 3, 'DT_R4', 'Numeric', 0, NULL),
	(19, 'datetime', 1, 4, 'DT_DBTIMESTAMP', 'Date', 1, 3), (20, 'smalldatetime', 0, 4, 'DT_DBTIMESTAMP', 'Date', 0, NULL),
	(21, 'bit', 1, 5, 'DT_BOOL', 'Boolean', 0, NULL),
	(22, 'binary', 0, 6, 'DT_BYTES', 'Binary', 0, NULL), (23, 'varbinary', 0, 6, 'DT_BYTES', 'Binary', 0, NULL),
	(24, 'timestamp', 0, 6, 'DT_BYTES', 'Binary', 0, NULL), (25, 'image', 0, 6, 'DT_IMAGE', 'Binary', 0, NULL),
	(26, 'uniqueidentifier', 0, 7, 'DT_GUID', 'Guid', 0, NULL);

-- The functions the expression builder offers, one row per parameter (at most three).
INSERT IGNORE INTO meta.Function (FunctionID, Name, Description, ReturnType, Operator, DisplayOrder) VALUES
	(1, 'ASSIGNNULL', 'Sets the column to NULL.', '', NULL, 1),
	(2, 'CONVERT', 'Converts a column to the column''s type.', '', NULL, 2),
	(3, 'SUBSTRING', 'Part of a string.', 'DT_WSTR,DT_STR', NULL, 3),
	(4, 'UPPER', 'Upper case.', 'DT_WSTR,DT_STR', NULL, 4),
	(5, 'LOWER', 'Lower case.', 'DT_WSTR,DT_STR', NULL, 5),
	(6, 'TRIM', 'Removes leading and trailing spaces.', 'DT_WSTR,DT_STR', NULL, 6),
	(7, 'DIVIDE', 'Divides a column by a number.', '', '/', 7),
	(8, 'ADD', 'Adds a number to a column.', '', '+', 8),
	(9, 'MULTIPLY', 'Multiplies a column by a number.', '', '*', 9),
	(10, 'DATEPART', 'A part of a date.', 'DT_I4', NULL, 10),
	(11, 'LEN', 'Length of a string.', 'DT_I4', NULL, 11);
INSERT IGNORE INTO meta.FunctionParam (FunctionID, ParamOrder, ParamName, ParamDataType, ParamDescription, ParamDisplayType, UseColumn) VALUES
	(1, 1, 'NullValue', NULL, '', 'Text', 1),
	(2, 1, 'DataType', NULL, 'Type', 'Combo', 0), (2, 2, 'Columns', NULL, 'Column', 'Combo', 0),
	(3, 1, 'Column', 'String', 'Column', 'Combo', 1), (3, 2, 'Start', 'Integer', 'Start', 'Text', 0), (3, 3, 'Length', 'Integer', 'Length', 'Text', 0),
	(4, 1, 'Column', 'String', 'Column', 'Combo', 1), (5, 1, 'Column', 'String', 'Column', 'Combo', 1), (6, 1, 'Column', 'String', 'Column', 'Combo', 1),
	(7, 1, 'Column', 'Numeric', 'Column', 'Combo', 1), (7, 2, 'Length', 'Integer', 'Divisor', 'Text', 0),
	(8, 1, 'Column', 'Numeric', 'Column', 'Combo', 1), (8, 2, 'Value', 'Integer', 'Value', 'Text', 0),
	(9, 1, 'Column', 'Numeric', 'Column', 'Combo', 1), (9, 2, 'Value', 'Integer', 'Value', 'Text', 0),
	(10, 1, 'DatePart', NULL, 'Part', 'Combo', 0), (10, 2, 'TypeColumns', 'Date', 'Date', 'Combo', 0),
	(11, 1, 'TypeColumns', 'String', 'Column', 'Combo', 0);
INSERT IGNORE INTO meta.FunctionDataType (FunctionID, TypeID) VALUES
	(3, 1), (4, 1), (5, 1), (6, 1), (7, 2), (7, 3), (8, 2), (8, 3), (9, 2), (9, 3), (10, 2), (11, 2);
