-- Package engine metadata (meta.Facet*) and the scenarios built from a model's actions (scn.*).
CREATE TABLE IF NOT EXISTS meta.Facet (
	FacetID TINYINT UNSIGNED NOT NULL PRIMARY KEY,
	FacetType VARCHAR(50) NOT NULL,
	FacetName VARCHAR(100) NOT NULL,
	FacetClassID VARCHAR(200) NULL,
	CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	ModifiedDate DATETIME NULL
);
CREATE TABLE IF NOT EXISTS meta.FacetProperty (
	FacetID TINYINT UNSIGNED NOT NULL,
	FacetPropertyID TINYINT UNSIGNED NOT NULL,
	PropertyName VARCHAR(100) NOT NULL,
	IsCommonProperty BOOLEAN NOT NULL DEFAULT 0,
	CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	ModifiedDate DATETIME NULL,
	PRIMARY KEY (FacetID, FacetPropertyID)
);
CREATE TABLE IF NOT EXISTS meta.FacetDataset (
	DatasetID SMALLINT NOT NULL PRIMARY KEY,
	FacetID TINYINT UNSIGNED NOT NULL,
	DatasetType VARCHAR(50) NOT NULL,
	ContainsMappings BOOLEAN NOT NULL DEFAULT 0,
	MinAllowed SMALLINT NOT NULL DEFAULT 0,
	MaxAllowed SMALLINT NOT NULL DEFAULT 1,
	CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	ModifiedDate DATETIME NULL
);
CREATE TABLE IF NOT EXISTS meta.FacetDatasetProperty (
	DatasetID SMALLINT NOT NULL,
	DatasetPropertyID SMALLINT NOT NULL,
	PropertyName VARCHAR(100) NOT NULL,
	PropertyScope VARCHAR(50) NULL,
	IsCommonProperty BOOLEAN NOT NULL DEFAULT 0,
	CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	ModifiedDate DATETIME NULL,
	PRIMARY KEY (DatasetID, DatasetPropertyID)
);
-- The facet each action type builds, and which action property fills which facet property
-- (facet property 'Name' always takes the action's name).
CREATE TABLE IF NOT EXISTS meta.ActionFacet (
	ActionName VARCHAR(50) NOT NULL PRIMARY KEY,
	FacetID TINYINT UNSIGNED NOT NULL
);
CREATE TABLE IF NOT EXISTS meta.ActionFacetProperty (
	ActionName VARCHAR(50) NOT NULL,
	FacetID TINYINT UNSIGNED NOT NULL,
	FacetPropertyID TINYINT UNSIGNED NOT NULL,
	ActionPropertyName VARCHAR(50) NOT NULL,
	PRIMARY KEY (ActionName, FacetID, FacetPropertyID)
);

CREATE TABLE IF NOT EXISTS scn.Scenario (
	ScenarioID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	ModelID INT NOT NULL,
	IsPreview BOOLEAN NOT NULL DEFAULT 0,
	PreviewOption INT NULL,
	SrcModelActionID INT NULL,
	BuildStartDate DATETIME NOT NULL,
	BuildEndDate DATETIME NULL,
	KEY IX_Scenario_Model (ModelID, IsPreview)
);
-- The actions a scenario is built from, with the facet that carries each action's output.
CREATE TABLE IF NOT EXISTS scn.ScenarioAction (
	ScenarioID INT NOT NULL,
	ModelActionID INT NOT NULL,
	OutScnFacetID INT NULL,
	PRIMARY KEY (ScenarioID, ModelActionID)
);
CREATE TABLE IF NOT EXISTS scn.Facet (
	ScnFacetID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	ScenarioID INT NOT NULL,
	FacetID TINYINT UNSIGNED NOT NULL,
	ModelActionID INT NULL,
	FacetInstanceName VARCHAR(200) NULL,
	KEY IX_Facet_Scenario (ScenarioID)
);
CREATE TABLE IF NOT EXISTS scn.FacetHierarchy (
	ScenarioID INT NOT NULL,
	ChildScnFacetID INT NOT NULL,
	ParentScnFacetID INT NOT NULL,
	ParentSeq TINYINT UNSIGNED NOT NULL DEFAULT 1,
	PRIMARY KEY (ChildScnFacetID, ParentScnFacetID)
);
CREATE TABLE IF NOT EXISTS scn.FacetProperty (
	ScnFacetID INT NOT NULL,
	FacetPropertyID TINYINT UNSIGNED NOT NULL,
	PropertyValue TEXT NULL,
	PRIMARY KEY (ScnFacetID, FacetPropertyID)
);
CREATE TABLE IF NOT EXISTS scn.FacetDataset (
	ScnFacetDatasetID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	ScnFacetID INT NOT NULL,
	DatasetID SMALLINT NOT NULL
);
CREATE TABLE IF NOT EXISTS scn.FacetDatasetProperty (
	ScnFacetDatasetID INT NOT NULL,
	DatasetPropertyID SMALLINT NOT NULL,
	PropertyValue TEXT NULL,
	PRIMARY KEY (ScnFacetDatasetID, DatasetPropertyID)
);
CREATE TABLE IF NOT EXISTS scn.Param (
	ScenarioID INT NOT NULL,
	Name VARCHAR(50) NOT NULL,
	DataType VARCHAR(10) NULL,
	Value VARCHAR(100) NULL,
	PRIMARY KEY (ScenarioID, Name)
);

REPLACE INTO meta.Facet (FacetID, FacetType, FacetName, FacetClassID) VALUES
	(1, 'Package', 'Package', 'SSIS.Package.2'),
	(2, 'Task', 'Data Flow Task', 'STOCK:PipelineTask'),
	(3, 'Connection', 'OLE DB', 'OLEDB'),
	(4, 'Source', 'OLE DB Source', 'DTSAdapter.OLEDBSource.1'),
	(5, 'Destination', 'OLE DB Destination', 'DTSAdapter.OLEDBDestination.1'),
	(6, 'Transform', 'Sort', 'DTSTransform.Sort.1'),
	(7, 'Transform', 'Aggregate', 'DTSTransform.Aggregate.1'),
	(8, 'Transform', 'Conditional Split', 'DTSTransform.ConditionalSplit.1'),
	(9, 'Transform', 'Row Count', 'DTSTransform.RowCount.1'),
	(10, 'Transform', 'Derived Column', 'DTSTransform.DerivedColumn.1'),
	(11, 'Transform', 'Multicast', 'DTSTransform.Multicast.1'),
	(12, 'Transform', 'Script Component', 'DTSTransform.ScriptComponent.1'),
	(13, 'Transform', 'Merge Join', 'DTSTransform.MergeJoin.1'),
	(14, 'Transform', 'Merge', 'DTSTransform.Merge.1'),
	(15, 'Transform', 'Union All', 'DTSTransform.UnionAll.1');

REPLACE INTO meta.FacetProperty (FacetID, FacetPropertyID, PropertyName, IsCommonProperty) VALUES
	(2, 1, 'Name', 1),
	(3, 1, 'Name', 1), (3, 2, 'ConnectionString', 0),
	(4, 1, 'Name', 1), (4, 2, 'AccessMode', 0), (4, 3, 'OpenRowset', 0), (4, 4, 'SqlCommand', 0), (4, 5, 'ColumnName', 0),
	(5, 1, 'Name', 1), (5, 2, 'AccessMode', 0), (5, 3, 'OpenRowset', 0), (5, 4, 'MappedColumns', 0), (5, 5, 'TruncateTable', 0),
	(6, 1, 'Name', 1), (6, 2, 'ColumnName', 0),
	(7, 1, 'Name', 1), (7, 2, 'AggregationType', 0),
	(8, 1, 'Name', 1), (8, 2, 'FriendlyExpression', 0),
	(9, 1, 'Name', 1),
	(10, 1, 'Name', 1), (10, 2, 'Expression', 0),
	(11, 1, 'Name', 1),
	(12, 1, 'Name', 1),
	(13, 1, 'Name', 1), (13, 2, 'JoinType', 0), (13, 3, 'JoinColumn', 0), (13, 4, 'LeftColumns', 0), (13, 5, 'RightColumns', 0),
	(14, 1, 'Name', 1), (14, 2, 'UnionColumn', 0), (14, 3, 'ColumnName', 0),
	(15, 1, 'Name', 1), (15, 2, 'UnionColumn', 0), (15, 3, 'ColumnName', 0);

REPLACE INTO meta.ActionFacet (ActionName, FacetID) VALUES
	('GetSource - OLE DB', 4), ('Sort', 6), ('Model Destination', 5), ('Filter', 8), ('Aggregate', 7),
	('Join', 13), ('Union', 14), ('Derived Column', 10), ('Union All', 15);

-- Join and Union sort each input first: facet 6 of those actions is the left sort (2) and the right sort (3).
REPLACE INTO meta.ActionFacetProperty (ActionName, FacetID, FacetPropertyID, ActionPropertyName) VALUES
	('GetSource - OLE DB', 3, 2, 'ConnectionString'),
	('GetSource - OLE DB', 4, 2, 'AccessMode'), ('GetSource - OLE DB', 4, 3, 'TableViewName'),
	('GetSource - OLE DB', 4, 4, 'SQLCommand'), ('GetSource - OLE DB', 4, 5, 'ColumnName'),
	('Sort', 6, 2, 'SortedColumn'),
	('Model Destination', 3, 2, 'ConnectionString'),
	('Model Destination', 5, 2, 'AccessMode'), ('Model Destination', 5, 3, 'DestinationTableName'),
	('Model Destination', 5, 4, 'MappedColumns'), ('Model Destination', 5, 5, 'TruncateTable'),
	('Filter', 8, 2, 'FilterCriteria'),
	('Aggregate', 7, 2, 'AggregateColumn'),
	('Join', 6, 2, 'SortCriteriaLeft'), ('Join', 6, 3, 'SortCriteriaRight'),
	('Join', 13, 2, 'JoinType'), ('Join', 13, 3, 'JoinColumn'), ('Join', 13, 4, 'LeftColumns'), ('Join', 13, 5, 'RightColumns'),
	('Union', 6, 2, 'SortLeft'), ('Union', 6, 3, 'SortRight'),
	('Union', 14, 2, 'UnionColumn'), ('Union', 14, 3, 'ColumnName'),
	('Derived Column', 10, 2, 'SSISExp'),
	('Union All', 15, 2, 'UnionAllColumn'), ('Union All', 15, 3, 'ColumnName');
