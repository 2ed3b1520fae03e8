-- Solutions, projects, models, their properties, parameters, settings, scenarios, connections and statistics.
CREATE TABLE IF NOT EXISTS meta.ParamType (
	ParamTypeID SMALLINT NOT NULL PRIMARY KEY,
	ParamType VARCHAR(50) NOT NULL
);
INSERT IGNORE INTO meta.ParamType VALUES (1, 'Table Name'), (2, 'Column Name'), (3, 'Value');

CREATE TABLE IF NOT EXISTS meta.SolutionProperty (
	SolutionPropertyID TINYINT UNSIGNED NOT NULL PRIMARY KEY,
	PropertyName VARCHAR(100) NOT NULL,
	PropertyDisplayName VARCHAR(100) NOT NULL,
	PropertyDataType VARCHAR(50) NOT NULL DEFAULT 'String',
	PropertyValueList TEXT NULL,
	PropertyDefaultValue TEXT NULL,
	CreatedDate DATETIME NOT NULL DEFAULT NOW(),
	ModifiedDate DATETIME NULL
);
CREATE TABLE IF NOT EXISTS meta.ProjectProperty LIKE meta.SolutionProperty;
ALTER TABLE meta.ProjectProperty CHANGE COLUMN IF EXISTS SolutionPropertyID ProjectPropertyID TINYINT UNSIGNED NOT NULL;
CREATE TABLE IF NOT EXISTS meta.ModelProperty LIKE meta.SolutionProperty;
ALTER TABLE meta.ModelProperty CHANGE COLUMN IF EXISTS SolutionPropertyID ModelPropertyID TINYINT UNSIGNED NOT NULL;
INSERT IGNORE INTO meta.SolutionProperty (SolutionPropertyID, PropertyName, PropertyDisplayName, PropertyDataType, PropertyDefaultValue) VALUES
	(1, 'Owner', 'Owner', 'String', '');
INSERT IGNORE INTO meta.ProjectProperty (ProjectPropertyID, PropertyName, PropertyDisplayName, PropertyDataType, PropertyDefaultValue) VALUES
	(1, 'Owner', 'Owner', 'String', '');
INSERT IGNORE INTO meta.ModelProperty (ModelPropertyID, PropertyName, PropertyDisplayName, PropertyDataType, PropertyValueList, PropertyDefaultValue) VALUES
	(1, 'Owner', 'Owner', 'String', NULL, ''),
	(2, 'Status', 'Status', 'String', 'Development,Production', 'Development');

CREATE TABLE IF NOT EXISTS meta.SettingGroup (
	SettingGroupID INT NOT NULL PRIMARY KEY,
	Name VARCHAR(100) NOT NULL,
	DisplayOrder INT NOT NULL
);
CREATE TABLE IF NOT EXISTS meta.SettingGroupHierarchy (
	ChildGroupID INT NOT NULL PRIMARY KEY,
	ParentGroupID INT NOT NULL
);
CREATE TABLE IF NOT EXISTS meta.Setting (
	MetaSettingID INT NOT NULL PRIMARY KEY,
	GroupID INT NOT NULL,
	Name VARCHAR(100) NOT NULL UNIQUE,
	ValueList TEXT NULL,
	DefaultValue VARCHAR(100) NULL,
	TwoPartValue VARCHAR(100) NULL,
	DataType VARCHAR(20) NOT NULL DEFAULT 'string',
	DisplayOrder INT NOT NULL
);
INSERT IGNORE INTO meta.SettingGroup VALUES (1, 'Connections', 1), (2, 'Logging', 2), (3, 'Package', 3), (4, 'Display', 4), (5, 'Column Widths', 5);
INSERT IGNORE INTO meta.SettingGroupHierarchy VALUES (5, 4);
INSERT IGNORE INTO meta.Setting VALUES
	(1, 1, 'Single Connection String Mode', 'On,Off', 'Off', NULL, 'string', 1),
	(2, 1, 'Single Connection String', NULL, NULL, NULL, 'string', 2),
	(3, 1, 'Archive Connection String', NULL, NULL, NULL, 'string', 3),
	(4, 2, 'Log Statistics', 'Default Log,Default Don''t Log,Log,Don''t Log', 'Log', NULL, 'string', 1),
	(5, 2, 'Log Results', 'Default Archive,Default Don''t Archive,Archive,Don''t Archive', 'Don''t Archive', NULL, 'string', 2),
	(6, 3, 'Package Path', NULL, NULL, '/tmp/insight-packages', 'string', 1),
	(7, 4, 'Preview Rows', '100,500,1000', '100', NULL, 'int', 1),
	(8, 5, 'Step Number', NULL, NULL, NULL, 'int', 1),
	(9, 5, 'Name', NULL, NULL, NULL, 'int', 2),
	(10, 5, 'Description', NULL, NULL, NULL, 'int', 3),
	(11, 5, 'Action Type', NULL, NULL, NULL, 'int', 4),
	(12, 5, 'Logic', NULL, NULL, NULL, 'int', 5),
	(13, 5, 'Inputs', NULL, NULL, NULL, 'int', 6),
	(14, 5, 'Destinations', NULL, NULL, NULL, 'int', 7);

CREATE TABLE IF NOT EXISTS sln.Solution (
	SolutionID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	SolutionName VARCHAR(100) NOT NULL,
	SolutionDescription TEXT NULL,
	CreatedDate DATETIME NOT NULL DEFAULT NOW(),
	CreatedByUser VARCHAR(100) NULL,
	ModifiedDate DATETIME NULL,
	ModifiedByUser VARCHAR(100) NULL,
	DeletedDate DATETIME NULL,
	DeletedByUser VARCHAR(100) NULL
);
CREATE TABLE IF NOT EXISTS sln.Project (
	ProjectID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	SolutionID INT NOT NULL,
	ProjectName VARCHAR(100) NOT NULL,
	ProjectDescription TEXT NULL,
	LockedDate DATETIME NULL,
	LockedByUser VARCHAR(100) NULL,
	CreatedDate DATETIME NOT NULL DEFAULT NOW(),
	CreatedByUser VARCHAR(100) NULL,
	ModifiedDate DATETIME NULL,
	ModifiedByUser VARCHAR(100) NULL,
	DeletedDate DATETIME NULL,
	DeletedByUser VARCHAR(100) NULL,
	KEY (SolutionID)
);
CREATE TABLE IF NOT EXISTS sln.Model (
	ModelID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	ProjectID INT NOT NULL,
	ModelName VARCHAR(100) NOT NULL,
	ModelDescription TEXT NULL,
	ProdPromotionDate DATETIME NULL,
	ProdDemotionDate DATETIME NULL,
	CreatedDate DATETIME NOT NULL DEFAULT NOW(),
	CreatedByUser VARCHAR(100) NULL,
	ModifiedDate DATETIME NULL,
	ModifiedByUser VARCHAR(100) NULL,
	DeletedDate DATETIME NULL,
	DeletedByUser VARCHAR(100) NULL,
	KEY (ProjectID)
);
CREATE TABLE IF NOT EXISTS sln.SolutionProperty (
	SolutionID INT NOT NULL,
	SolutionPropertyID TINYINT UNSIGNED NOT NULL,
	PropertyValue TEXT NULL,
	ModifiedDate DATETIME NULL,
	ModifiedByUser VARCHAR(100) NULL,
	PRIMARY KEY (SolutionID, SolutionPropertyID)
);
CREATE TABLE IF NOT EXISTS sln.ProjectProperty LIKE sln.SolutionProperty;
ALTER TABLE sln.ProjectProperty CHANGE COLUMN IF EXISTS SolutionID ProjectID INT NOT NULL, CHANGE COLUMN IF EXISTS SolutionPropertyID ProjectPropertyID TINYINT UNSIGNED NOT NULL;
CREATE TABLE IF NOT EXISTS sln.ModelProperty LIKE sln.SolutionProperty;
ALTER TABLE sln.ModelProperty CHANGE COLUMN IF EXISTS SolutionID ModelID INT NOT NULL, CHANGE COLUMN IF EXISTS SolutionPropertyID ModelPropertyID TINYINT UNSIGNED NOT NULL;
CREATE TABLE IF NOT EXISTS sln.Param (
	ParamID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(50) NOT NULL,
	Description VARCHAR(100) NULL,
	DataType VARCHAR(10) NOT NULL,
	TypeID SMALLINT NOT NULL,
	Value VARCHAR(100) NULL,
	SolutionID INT NULL,
	ProjectID INT NULL,
	ModelID INT NULL,
	Inherited BOOLEAN NULL DEFAULT FALSE,
	CreatedDate DATETIME NOT NULL DEFAULT NOW(),
	CreatedByUser VARCHAR(100) NULL,
	ModifiedDate DATETIME NULL,
	ModifiedByUser VARCHAR(100) NULL,
	ParamLevel TINYINT AS (CASE WHEN ModelID IS NOT NULL THEN 3 WHEN ProjectID IS NOT NULL THEN 2 WHEN SolutionID IS NOT NULL THEN 1 ELSE 0 END) PERSISTENT,
	OwnerID INT AS (COALESCE(ModelID, ProjectID, SolutionID, 0)) PERSISTENT,
	UNIQUE KEY (ParamLevel, OwnerID, Name)
);
CREATE TABLE IF NOT EXISTS sln.SettingValue (
	SettingValueID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	MetaSettingID INT NOT NULL,
	SettingLevel TINYINT NOT NULL,
	SolutionID INT NULL,
	ProjectID INT NULL,
	ModelID INT NULL,
	Value VARCHAR(100) NULL,
	TwoPartValue VARCHAR(100) NULL,
	IsInherited BOOLEAN NOT NULL DEFAULT FALSE,
	ModifiedDate DATETIME NULL,
	OwnerID INT AS (COALESCE(ModelID, ProjectID, SolutionID, 0)) PERSISTENT,
	UNIQUE KEY (MetaSettingID, SettingLevel, OwnerID)
);
CREATE TABLE IF NOT EXISTS sln.ModelParam (
	ModelParamID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	ModelID INT NOT NULL,
	ModelActionID INT NOT NULL,
	ParamID INT NOT NULL,
	ActionID TINYINT UNSIGNED NULL,
	ParameterList TEXT NULL,
	UNIQUE KEY (ModelActionID, ParamID),
	KEY (ParamID)
);
CREATE TABLE IF NOT EXISTS sln.Scenario (
	ScenarioID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	ModelID INT NOT NULL,
	ScenarioName VARCHAR(100) NOT NULL,
	CreatedDate DATETIME NOT NULL DEFAULT NOW(),
	CreatedByUser VARCHAR(100) NULL,
	ModifiedDate DATETIME NULL,
	ModifiedByUser VARCHAR(100) NULL,
	KEY (ModelID)
);
CREATE TABLE IF NOT EXISTS sln.ScenarioParam (
	ScenarioParamID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	ScenarioID INT NOT NULL,
	ParamID INT NOT NULL,
	ParamValue TEXT NULL,
	UNIQUE KEY (ScenarioID, ParamID),
	KEY (ParamID)
);
CREATE TABLE IF NOT EXISTS sln.Connection (
	ConnectionID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	ConnectionName VARCHAR(50) NOT NULL UNIQUE,
	ConnectionType VARCHAR(50) NULL,
	DataProvider VARCHAR(100) NULL,
	DataSource VARCHAR(256) NULL,
	InitialCatalog VARCHAR(256) NULL,
	AuthUsername VARCHAR(128) NULL,
	AuthPassword VARCHAR(256) NULL,
	CreatedDate DATETIME NOT NULL DEFAULT NOW(),
	CreatedByUser VARCHAR(100) NULL,
	ModifiedDate DATETIME NULL,
	ModifiedByUser VARCHAR(100) NULL
);
CREATE TABLE IF NOT EXISTS sln.ActionStatistics (
	StatisticsID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	ModelID INT NOT NULL,
	ExecutionStatus VARCHAR(50) NULL,
	ExecutionException TEXT NULL,
	ExecutionStartDate DATETIME NULL,
	ExecutionEndDate DATETIME NULL,
	PackageRunID VARCHAR(36) NULL,
	PackageName VARCHAR(260) NULL,
	CreatedDate DATETIME NOT NULL DEFAULT NOW(),
	KEY (ModelID)
);
CREATE TABLE IF NOT EXISTS sln.ActionStatisticsDetail (
	StatisticsDetailID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	StatisticsID INT NOT NULL,
	StatisticsActionName VARCHAR(260) NULL,
	Value INT NULL,
	KEY (StatisticsID)
);

-- The result-set connection "RSET" that the preview and log procedures read.
INSERT IGNORE INTO sln.Connection (ConnectionName, ConnectionType, DataSource, InitialCatalog, AuthUsername, AuthPassword)
	VALUES ('RSET', 'SQL Server', '127.0.0.1,11433', 'ResultSet', 'insight', 'insight');
