-- Procedures for model actions, their properties, hierarchy, column info and expressions, and groups.
-- Columns are always qualified: a parameter with a column's name shadows the column.
DELIMITER //

-- "<base>_<n>" with the first n not used by another action of the model.
CREATE OR REPLACE FUNCTION sln.f_NewActionName(mID INT, base VARCHAR(100)) RETURNS VARCHAR(100) READS SQL DATA
BEGIN
	DECLARE n INT DEFAULT 1;
	WHILE EXISTS (SELECT 1 FROM sln.ModelAction a WHERE a.ModelID = mID AND a.ModelActionName = CONCAT(LEFT(base, 90), '_', n)) DO
		SET n = n + 1;
	END WHILE;
	RETURN CONCAT(LEFT(base, 90), '_', n);
END //

-- A setting's value for a model: the nearest level that sets it without inheriting, else its default.
CREATE OR REPLACE FUNCTION sln.f_ModelSetting(nm VARCHAR(100), mID INT) RETURNS VARCHAR(100) READS SQL DATA
BEGIN
	DECLARE prj INT DEFAULT sln.f_ParentID(3, mID);
	DECLARE sol INT DEFAULT sln.f_ParentID(2, prj);
	RETURN (SELECT IFNULL((SELECT v.Value FROM sln.SettingValue v WHERE v.MetaSettingID = s.MetaSettingID AND v.IsInherited = 0
		AND ((v.SettingLevel = 3 AND v.OwnerID = mID) OR (v.SettingLevel = 2 AND v.OwnerID = prj) OR (v.SettingLevel = 1 AND v.OwnerID = sol) OR v.SettingLevel = 0)
		ORDER BY v.SettingLevel DESC LIMIT 1), s.DefaultValue) FROM meta.Setting s WHERE s.Name = nm);
END //

-- Stores "<ActionPropertyID>=<Value>[;;]..." (split at the first '='; empty items skipped).
CREATE OR REPLACE PROCEDURE sln.p_ActionProperties_Save(maID INT, props MEDIUMTEXT, usr VARCHAR(100))
BEGIN
	DECLARE item MEDIUMTEXT;
	WHILE IFNULL(props, '') <> '' DO
		SET item = SUBSTRING_INDEX(props, '[;;]', 1);
		SET props = IF(LOCATE('[;;]', props) > 0, SUBSTRING(props, LOCATE('[;;]', props) + 4), '');
		IF LOCATE('=', item) > 0 THEN
			REPLACE INTO sln.ModelActionProperty (ModelActionID, ActionPropertyID, PropertyValue, ModifiedDate, ModifiedByUser)
			VALUES (maID, TRIM(SUBSTRING_INDEX(item, '=', 1)), SUBSTRING(item, LOCATE('=', item) + 1), NOW(), usr);
		END IF;
	END WHILE;
END //

-- Sets one property of an action, when its type has it and the value is not NULL.
CREATE OR REPLACE PROCEDURE sln.p_ActionProperty_Set(maID INT, nm VARCHAR(50), val MEDIUMTEXT)
	INSERT INTO sln.ModelActionProperty (ModelActionID, ActionPropertyID, PropertyValue, ModifiedDate)
	SELECT a.ModelActionID, ap.ActionPropertyID, val, NOW() FROM sln.ModelAction a JOIN meta.ActionProperty ap ON ap.ActionID = a.ActionID AND ap.PropertyName = nm
	WHERE a.ModelActionID = maID AND val IS NOT NULL
	ON DUPLICATE KEY UPDATE PropertyValue = VALUES(PropertyValue), ModifiedDate = NOW() //

-- Writes the parent IDs of the hierarchy into the source properties of a model's actions:
-- SourceName, Source, SourceLeft and Source1 are position 1, SourceRight position 2, SourceN position N.
CREATE OR REPLACE PROCEDURE sln.p_ModelAction_SyncSources(mID INT)
	INSERT INTO sln.ModelActionProperty (ModelActionID, ActionPropertyID, PropertyValue, ModifiedDate)
	SELECT a.ModelActionID, ap.ActionPropertyID, IFNULL(h.ParentModelActionID, ''), NOW()
	FROM sln.ModelAction a JOIN meta.ActionProperty ap ON ap.ActionID = a.ActionID AND ap.PropertyName REGEXP '^Source(Name|Left|Right|[0-9]*)$'
	LEFT JOIN sln.ModelActionHierarchy h ON h.ChildModelActionID = a.ModelActionID AND h.ParentPosition =
		CASE WHEN ap.PropertyName = 'SourceRight' THEN 2 WHEN ap.PropertyName REGEXP '[0-9]$' THEN SUBSTRING(ap.PropertyName, 7) + 0 ELSE 1 END
	WHERE a.ModelID = mID
	ON DUPLICATE KEY UPDATE PropertyValue = VALUES(PropertyValue) //

-- Deletes the actions listed in sln.tmp_Del with every row that depends on them; the steps left close up.
CREATE OR REPLACE PROCEDURE sln.p_ModelAction_DeleteListed()
BEGIN
	CREATE OR REPLACE TEMPORARY TABLE sln.tmp_DelModels AS SELECT DISTINCT a.ModelID FROM sln.ModelAction a JOIN sln.tmp_Del d ON d.ID = a.ModelActionID;
	DELETE x FROM sln.ModelActionProperty x JOIN sln.tmp_Del d ON d.ID = x.ModelActionID;
	DELETE x FROM sln.ModelActionColumnInfo x JOIN sln.tmp_Del d ON d.ID = x.ModelActionID;
	DELETE x FROM sln.ModelActionExpression x JOIN sln.tmp_Del d ON d.ID = x.ModelActionID;
	DELETE x FROM sln.ModelParam x JOIN sln.tmp_Del d ON d.ID = x.ModelActionID;
	DELETE x FROM sln.PreviewHierarchy x JOIN sln.tmp_Del d ON d.ID = x.ModelActionID;
	DELETE x FROM sln.ModelActionHierarchy x JOIN sln.tmp_Del d ON d.ID IN (x.ChildModelActionID, x.ParentModelActionID);
	DELETE x FROM sln.ModelAction x JOIN sln.tmp_Del d ON d.ID = x.ModelActionID;
	UPDATE sln.ModelAction a JOIN (SELECT x.ModelActionID, ROW_NUMBER() OVER (PARTITION BY x.ModelID ORDER BY x.ModelActionOrder, x.ModelActionID) n
		FROM sln.ModelAction x JOIN sln.tmp_DelModels m ON m.ModelID = x.ModelID) o ON o.ModelActionID = a.ModelActionID SET a.ModelActionOrder = o.n;
	DROP TEMPORARY TABLE sln.tmp_Del, sln.tmp_DelModels;
END //

-- ---------------------------------------------------------------- Actions
CREATE OR REPLACE PROCEDURE sln.p_Action_GetNewName(ModelID INT, ActionID INT, SelectedTableName VARCHAR(100), OUT NewActionName VARCHAR(100))
	SET NewActionName = sln.f_NewActionName(ModelID, IFNULL(NULLIF(TRIM(SelectedTableName), ''), (SELECT a.ActionName FROM meta.Action a WHERE a.ActionID = ActionID))) //

CREATE OR REPLACE PROCEDURE sln.p_GetSingleConnectionName(ModelID INT, OUT ConnectionName VARCHAR(100))
	SET ConnectionName = IF(sln.f_ModelSetting('Single Connection String Mode', ModelID) = 'On', IFNULL(sln.f_ModelSetting('Single Connection String', ModelID), ''), '') //

CREATE OR REPLACE PROCEDURE sln.p_GetSingleConnetionLog(ModelID INT, OUT ConnectionName VARCHAR(100))
	SET ConnectionName = IFNULL(sln.f_ModelSetting('Archive Connection String', ModelID), '') //

CREATE OR REPLACE PROCEDURE sln.p_ActionSetting_Get(ActionPropertyID INT, ModelID INT, OUT SettingValue VARCHAR(250))
	SET SettingValue = IFNULL(sln.f_ModelSetting((SELECT ap.SettingName FROM meta.ActionProperty ap WHERE ap.ActionPropertyID = ActionPropertyID), ModelID), '') //

-- The ADO.NET connection string of the result-set connection "RSET".
CREATE OR REPLACE PROCEDURE sln.p_Setting_GetConnection(ModelID INT, OUT ConnectionString TEXT)
	SET ConnectionString = (SELECT CONCAT('Data Source=', c.DataSource, ';Initial Catalog=', c.InitialCatalog,
		IF(c.AuthUsername IS NULL, ';Integrated Security=SSPI', CONCAT(';User ID=', c.AuthUsername, ';Password=', IFNULL(c.AuthPassword, ''))))
		FROM sln.Connection c WHERE c.ConnectionName = 'RSET') //

CREATE OR REPLACE PROCEDURE sln.p_Action_Add(ModelID INT, ActionID INT, ModelActionName VARCHAR(100), ModelActionDescription TEXT, `User` VARCHAR(100),
	ModelActionProperties MEDIUMTEXT, ParentModelActionID INT, ParentModelActionIDSec INT, INOUT ModelActionID INT)
BEGIN
	IF IFNULL(ModelActionID, 0) <= 0 THEN
		IF EXISTS (SELECT 1 FROM sln.ModelAction a WHERE a.ModelID = ModelID AND a.ModelActionName = ModelActionName) THEN
			SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'An action with this name already exists in the model.';
		END IF;
		INSERT INTO sln.ModelAction (ModelID, ActionID, ModelActionName, ModelActionDescription, ModelActionOrder, CreatedDate, CreatedByUser, ModifiedDate, ModifiedByUser)
		SELECT ModelID, ActionID, ModelActionName, ModelActionDescription, IFNULL(MAX(a.ModelActionOrder), 0) + 1, NOW(), IFNULL(`User`, ''), NOW(), `User`
		FROM sln.ModelAction a WHERE a.ModelID = ModelID;
		SET ModelActionID = LAST_INSERT_ID();
		CALL sln.p_ActionProperties_Save(ModelActionID, ModelActionProperties, `User`);
		INSERT INTO sln.ModelActionHierarchy (ChildModelActionID, ParentPosition, ModelID, ParentModelActionID)
		SELECT ModelActionID, p.pos, ModelID, p.id FROM (SELECT 1 pos, ParentModelActionID id UNION ALL SELECT 2, ParentModelActionIDSec) p WHERE p.id > 0;
	END IF;
END //

-- @ActionID is the ModelActionID here.
CREATE OR REPLACE PROCEDURE sln.p_Action_Update(ModelID INT, ActionID INT, ActionName VARCHAR(100), ActionDescription TEXT, `User` VARCHAR(100),
	ActionProperties MEDIUMTEXT, ParentModelActionID INT, ParentModelActionIDSec INT)
BEGIN
	IF EXISTS (SELECT 1 FROM sln.ModelAction a WHERE a.ModelID = ModelID AND a.ModelActionName = ActionName AND a.ModelActionID <> ActionID) THEN
		SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'An action with this name already exists in the model.';
	END IF;
	UPDATE sln.ModelAction a SET a.ModelActionName = ActionName, a.ModelActionDescription = ActionDescription, a.ModifiedDate = NOW(), a.ModifiedByUser = `User`,
		a.IsPreviewed = 0 WHERE a.ModelActionID = ActionID;
	DELETE p FROM sln.ModelActionProperty p WHERE p.ModelActionID = ActionID;
	CALL sln.p_ActionProperties_Save(ActionID, ActionProperties, `User`);
	DELETE h FROM sln.ModelActionHierarchy h WHERE h.ChildModelActionID = ActionID;
	INSERT INTO sln.ModelActionHierarchy (ChildModelActionID, ParentPosition, ModelID, ParentModelActionID)
	SELECT ActionID, p.pos, ModelID, p.id FROM (SELECT 1 pos, ParentModelActionID id UNION ALL SELECT 2, ParentModelActionIDSec) p WHERE p.id > 0;
END //

CREATE OR REPLACE PROCEDURE sln.p_Action_Delete(ActionID INT)
BEGIN
	CREATE OR REPLACE TEMPORARY TABLE sln.tmp_Del (ID INT PRIMARY KEY) AS SELECT ActionID AS ID;
	CALL sln.p_ModelAction_DeleteListed();
END //

CREATE OR REPLACE PROCEDURE sln.p_Action_Get(ActionID INT)
	SELECT a.ModelID, a.ActionID, m.ActionName, IFNULL(a.GroupID, 0) AS GroupID, a.ModelActionID, a.ModelActionName, a.ModelActionDescription, a.ModelActionOrder,
		a.CreatedDate, a.CreatedByUser, a.ModifiedDate, a.ModifiedByUser
	FROM sln.ModelAction a JOIN meta.Action m ON m.ActionID = a.ActionID WHERE a.ModelActionID = ActionID //

-- The properties of an action type (@ActionID) or of a model action's type, with the saved values or the defaults.
CREATE OR REPLACE PROCEDURE sln.p_Action_GetProperties(ActionID INT, ModelActionID INT, ActionPropertyID INT)
	SELECT ap.ActionPropertyID, ap.PropertyName, ap.PropertyDisplayName, ap.PropertyDataType, ap.PropertyValuesList,
		IFNULL(v.PropertyValue, ap.PropertyDefaultValue) AS PropertyValue, ap.IsVisible, ap.IsLogicProperty
	FROM meta.ActionProperty ap LEFT JOIN sln.ModelActionProperty v ON v.ActionPropertyID = ap.ActionPropertyID AND v.ModelActionID = ModelActionID
	WHERE ap.ActionID = IFNULL(ActionID, (SELECT a.ActionID FROM sln.ModelAction a WHERE a.ModelActionID = ModelActionID))
		AND (ActionPropertyID IS NULL OR ap.ActionPropertyID = ActionPropertyID)
	ORDER BY ap.DisplayOrder //

-- The saved logic properties; the regular expression ones only when IsRegEx is True.
CREATE OR REPLACE PROCEDURE meta.p_Action_GetLogicProperties(ModelActionID INT)
	SELECT ap.PropertyName, ap.PropertyDisplayName, v.PropertyValue
	FROM sln.ModelAction a JOIN meta.ActionProperty ap ON ap.ActionID = a.ActionID AND ap.IsLogicProperty = 1
	JOIN sln.ModelActionProperty v ON v.ModelActionID = a.ModelActionID AND v.ActionPropertyID = ap.ActionPropertyID AND v.PropertyValue <> ''
	WHERE a.ModelActionID = ModelActionID AND (ap.PropertyName NOT IN ('RegExColName', 'RegEx') OR EXISTS (SELECT 1 FROM sln.ModelActionProperty r
		JOIN meta.ActionProperty rp ON rp.ActionPropertyID = r.ActionPropertyID AND rp.PropertyName = 'IsRegEx' WHERE r.ModelActionID = a.ModelActionID AND r.PropertyValue = 'True'))
	ORDER BY ap.DisplayOrder //

CREATE OR REPLACE PROCEDURE sln.p_Action_UpdateProperty(ModelActionID INT, LogTableScript MEDIUMTEXT, LogColumnMap MEDIUMTEXT, ColumnName MEDIUMTEXT, SsisExp MEDIUMTEXT)
BEGIN
	CALL sln.p_ActionProperty_Set(ModelActionID, 'LogTableScript', LogTableScript);
	CALL sln.p_ActionProperty_Set(ModelActionID, 'LogColumnMap', LogColumnMap);
	CALL sln.p_ActionProperty_Set(ModelActionID, 'ColumnName', ColumnName);
	CALL sln.p_ActionProperty_Set(ModelActionID, 'SSISExp', SsisExp);
END //

CREATE OR REPLACE PROCEDURE sln.p_Action_UpdateMappedColumns(ModelActionID INT, MappedColumn MEDIUMTEXT)
	CALL sln.p_ActionProperty_Set(ModelActionID, 'MappedColumns', MappedColumn) //

-- The parameters visible to the model of an action, nearest level first; type 0 or unknown: all.
CREATE OR REPLACE PROCEDURE sln.p_Action_GetParameters(ModelActionID INT, ModelID INT, TypeID INT)
BEGIN
	DECLARE m INT DEFAULT IFNULL(NULLIF(ModelID, 0), (SELECT a.ModelID FROM sln.ModelAction a WHERE a.ModelActionID = ModelActionID));
	DECLARE prj INT DEFAULT sln.f_ParentID(3, m);
	DECLARE sol INT DEFAULT sln.f_ParentID(2, prj);
	SELECT v.ParamID AS ID, v.Name, sln.f_ParamValue(v.ParamLevel, v.OwnerID, v.Name) AS ModelValue
	FROM (SELECT p.*, ROW_NUMBER() OVER (PARTITION BY p.Name ORDER BY p.ParamLevel DESC) AS r FROM sln.Param p
		WHERE (p.ParamLevel = 3 AND p.OwnerID = m) OR (p.ParamLevel = 2 AND p.OwnerID = prj) OR (p.ParamLevel = 1 AND p.OwnerID = sol) OR p.ParamLevel = 0) v
	WHERE v.r = 1 AND (IFNULL(TypeID, 0) = 0 OR v.TypeID = TypeID OR NOT EXISTS (SELECT 1 FROM meta.ParamType t WHERE t.ParamTypeID = TypeID))
	ORDER BY v.Name;
END //

CREATE OR REPLACE PROCEDURE sln.p_DestinationTable_Delete(DatabaseName VARCHAR(256), TableName VARCHAR(128))
	EXECUTE IMMEDIATE CONCAT('DROP TABLE IF EXISTS `', REPLACE(DatabaseName, '`', '``'), '`.`', REPLACE(TableName, '`', '``'), '`') //

-- ---------------------------------------------------------------- Order
CREATE OR REPLACE PROCEDURE sln.p_ModelActionOrder_Reset(ModelActionID INT, NewOrder INT)
	UPDATE sln.ModelAction a SET a.ModelActionOrder = NewOrder WHERE a.ModelActionID = ModelActionID //

-- A new row goes right after its parent row; a dragged row moves to the parent row's place.
CREATE OR REPLACE PROCEDURE sln.p_ModelActionOrder_Update(ModelID INT, ModelActionOrderRowAddedParent INT, ModelActionOrderRowDrag INT,
	ModelActionIDRowAdded INT, RowAdded INT, ModelActionOrderLast INT)
BEGIN
	DECLARE t INT DEFAULT IF(RowAdded = 1, ModelActionOrderRowAddedParent + 1, ModelActionOrderRowAddedParent);
	UPDATE sln.ModelAction a SET a.ModelActionOrder = a.ModelActionOrder + CASE
		WHEN RowAdded = 1 THEN a.ModelActionOrder >= t
		WHEN ModelActionOrderRowDrag < t THEN -(a.ModelActionOrder > ModelActionOrderRowDrag AND a.ModelActionOrder <= t)
		ELSE a.ModelActionOrder >= t AND a.ModelActionOrder < ModelActionOrderRowDrag END
	WHERE a.ModelID = ModelID AND a.ModelActionID <> ModelActionIDRowAdded;
	UPDATE sln.ModelAction a SET a.ModelActionOrder = t WHERE a.ModelActionID = ModelActionIDRowAdded;
END //

-- ---------------------------------------------------------------- Hierarchy
CREATE OR REPLACE PROCEDURE sln.p_Action_AddParent(ModelID INT, ActionID INT, ParentModelActionID INT)
	INSERT INTO sln.ModelActionHierarchy (ChildModelActionID, ParentPosition, ModelID, ParentModelActionID)
	SELECT ActionID, GREATEST(IFNULL(MAX(h.ParentPosition), 0) + 1, 3), ModelID, ParentModelActionID FROM sln.ModelActionHierarchy h WHERE h.ChildModelActionID = ActionID
	HAVING NOT EXISTS (SELECT 1 FROM sln.ModelActionHierarchy x WHERE x.ChildModelActionID = ActionID AND x.ParentModelActionID = ParentModelActionID) //

-- Inputs (1, by position) and outputs (2, direct children by order).
CREATE OR REPLACE PROCEDURE sln.p_ModelAction_GetSourceAndDestination(ModelID INT, ModelActionID INT)
	SELECT t.HierarchyType, a.ModelActionID, a.ModelActionName, m.ActionName FROM (
		SELECT 1 AS HierarchyType, h.ParentModelActionID AS ID, h.ParentPosition AS Seq FROM sln.ModelActionHierarchy h WHERE h.ChildModelActionID = ModelActionID
		UNION ALL SELECT 2, h.ChildModelActionID, 0 FROM sln.ModelActionHierarchy h WHERE h.ParentModelActionID = ModelActionID) t
	JOIN sln.ModelAction a ON a.ModelActionID = t.ID JOIN meta.Action m ON m.ActionID = a.ActionID
	ORDER BY t.HierarchyType, t.Seq, a.ModelActionOrder //

-- Every hierarchy edge below an action.
CREATE OR REPLACE PROCEDURE sln.p_Action_GetDownStreamActions(ModelActionID INT)
	WITH RECURSIVE d AS (
		SELECT h.ModelID, h.ParentModelActionID, h.ChildModelActionID FROM sln.ModelActionHierarchy h WHERE h.ParentModelActionID = ModelActionID
		UNION SELECT h.ModelID, h.ParentModelActionID, h.ChildModelActionID FROM sln.ModelActionHierarchy h JOIN d ON h.ParentModelActionID = d.ChildModelActionID)
	SELECT d.ModelID, d.ParentModelActionID AS ParentActionID, d.ChildModelActionID AS ChildActionID, a.ModelActionName AS ActionName
	FROM d JOIN sln.ModelAction a ON a.ModelActionID = d.ChildModelActionID //

-- Splices a new action in after its parent: the parent's other children now read from it.
CREATE OR REPLACE PROCEDURE sln.p_ModelAction_UpdateChildHierarchy(ModelActionID INT, ParentModelActionID INT)
	IF ParentModelActionID > 0 THEN
		IF NOT EXISTS (SELECT 1 FROM sln.ModelActionHierarchy h WHERE h.ChildModelActionID = ModelActionID AND h.ParentModelActionID = ParentModelActionID) THEN
			REPLACE INTO sln.ModelActionHierarchy (ChildModelActionID, ParentPosition, ModelID, ParentModelActionID)
			SELECT a.ModelActionID, 1, a.ModelID, ParentModelActionID FROM sln.ModelAction a WHERE a.ModelActionID = ModelActionID;
		END IF;
		UPDATE sln.ModelActionHierarchy h SET h.ParentModelActionID = ModelActionID WHERE h.ParentModelActionID = ParentModelActionID AND h.ChildModelActionID <> ModelActionID;
		CALL sln.p_ModelAction_SyncSources((SELECT a.ModelID FROM sln.ModelAction a WHERE a.ModelActionID = ModelActionID));
	END IF //

-- The copied actions whose parent is not among the copied ones.
CREATE OR REPLACE PROCEDURE sln.p_ModelAction_PasteHierarchy_Get(CopiedActionIDList VARCHAR(256))
	SELECT h.ChildModelActionID AS ModelActionID, h.ParentModelActionID FROM sln.ModelActionHierarchy h
	WHERE FIND_IN_SET(h.ChildModelActionID, REPLACE(CopiedActionIDList, ' ', '')) AND NOT FIND_IN_SET(h.ParentModelActionID, REPLACE(CopiedActionIDList, ' ', ''))
	ORDER BY h.ChildModelActionID, h.ParentPosition //

-- A pasted run goes in after the target: its first action reads from the target, the target's other children from its last.
CREATE OR REPLACE PROCEDURE sln.p_ModelAction_SetHierarchy_Paste(ModelActionID INT, ParentModelActionID INT, LastModelActionID INT)
BEGIN
	REPLACE INTO sln.ModelActionHierarchy (ChildModelActionID, ParentPosition, ModelID, ParentModelActionID)
	SELECT a.ModelActionID, 1, a.ModelID, ParentModelActionID FROM sln.ModelAction a WHERE a.ModelActionID = ModelActionID;
	UPDATE sln.ModelActionHierarchy h SET h.ParentModelActionID = LastModelActionID WHERE h.ParentModelActionID = ParentModelActionID AND h.ChildModelActionID <> ModelActionID;
	CALL sln.p_ModelAction_SyncSources((SELECT a.ModelID FROM sln.ModelAction a WHERE a.ModelActionID = ModelActionID));
END //

-- Clones an action after @ParentModelActionID; parents among the copied IDs map to the pasted ones, others to @ParentModelActionID.
CREATE OR REPLACE PROCEDURE sln.P_ModelAction_Copy(ModelActionID INT, ParentModelActionID INT, CopiedActionIDList VARCHAR(256), PastedActionIDList VARCHAR(256), OUT NewActionID INT)
BEGIN
	DECLARE cp VARCHAR(256) DEFAULT REPLACE(IFNULL(CopiedActionIDList, ''), ' ', '');
	DECLARE ps VARCHAR(256) DEFAULT REPLACE(IFNULL(PastedActionIDList, ''), ' ', '');
	DECLARE mID, ord INT;
	SELECT t.ModelID, t.ModelActionOrder INTO mID, ord FROM sln.ModelAction t WHERE t.ModelActionID = ParentModelActionID;
	UPDATE sln.ModelAction a SET a.ModelActionOrder = a.ModelActionOrder + 1 WHERE a.ModelID = mID AND a.ModelActionOrder > ord;
	INSERT INTO sln.ModelAction (ModelID, ActionID, ModelActionName, ModelActionDescription, ModelActionOrder, GroupID, CreatedDate, CreatedByUser, ModifiedDate, ModifiedByUser)
	SELECT mID, a.ActionID, sln.f_NewActionName(mID, CONCAT(a.ModelActionName, '_Copy')), a.ModelActionDescription, ord + 1,
		(SELECT t.GroupID FROM sln.ModelAction t WHERE t.ModelActionID = ParentModelActionID), NOW(), a.CreatedByUser, NOW(), a.CreatedByUser
	FROM sln.ModelAction a WHERE a.ModelActionID = ModelActionID;
	SET NewActionID = LAST_INSERT_ID();
	INSERT INTO sln.ModelActionProperty (ModelActionID, ActionPropertyID, PropertyValue, ModifiedDate, ModifiedByUser)
	SELECT NewActionID, x.ActionPropertyID, x.PropertyValue, NOW(), x.ModifiedByUser FROM sln.ModelActionProperty x WHERE x.ModelActionID = ModelActionID;
	INSERT INTO sln.ModelActionColumnInfo (ModelActionID, TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME, DATA_TYPE, COLUMN_DEFAULT, IS_NULLABLE, CHARACTER_MAXIMUM_LENGTH,
		NUMERIC_PRECISION, NUMERIC_PRECISION_RADIX, NUMERIC_SCALE, ALIAS_NAME, Prefix, Suffix)
	SELECT NewActionID, x.TABLE_SCHEMA, x.TABLE_NAME, x.COLUMN_NAME, x.DATA_TYPE, x.COLUMN_DEFAULT, x.IS_NULLABLE, x.CHARACTER_MAXIMUM_LENGTH,
		x.NUMERIC_PRECISION, x.NUMERIC_PRECISION_RADIX, x.NUMERIC_SCALE, x.ALIAS_NAME, x.Prefix, x.Suffix
	FROM sln.ModelActionColumnInfo x WHERE x.ModelActionID = ModelActionID ORDER BY x.ModelActionColumnInfoID;
	INSERT INTO sln.ModelActionExpression (ModelActionID, ColumnName, DisplyOrder, FunctionID, ParamExp)
	SELECT NewActionID, x.ColumnName, x.DisplyOrder, x.FunctionID, x.ParamExp FROM sln.ModelActionExpression x WHERE x.ModelActionID = ModelActionID;
	INSERT INTO sln.ModelParam (ModelID, ModelActionID, ParamID, ActionID, ParameterList)
	SELECT x.ModelID, NewActionID, x.ParamID, x.ActionID, x.ParameterList FROM sln.ModelParam x WHERE x.ModelActionID = ModelActionID;
	INSERT INTO sln.ModelActionHierarchy (ChildModelActionID, ParentPosition, ModelID, ParentModelActionID)
	SELECT NewActionID, h.ParentPosition, mID, IF(FIND_IN_SET(h.ParentModelActionID, cp) BETWEEN 1 AND IF(ps = '', 0, LENGTH(ps) - LENGTH(REPLACE(ps, ',', '')) + 1),
		SUBSTRING_INDEX(SUBSTRING_INDEX(ps, ',', FIND_IN_SET(h.ParentModelActionID, cp)), ',', -1), ParentModelActionID)
	FROM sln.ModelActionHierarchy h WHERE h.ChildModelActionID = ModelActionID;
	CALL sln.p_ModelAction_SyncSources(mID);
	SET NewActionID = IFNULL(NewActionID, 0);
END //

-- Deletes an action only: its children read from its own first parent instead, or lose the link.
CREATE OR REPLACE PROCEDURE sln.p_ModelAction_DeleteParentOnly(ModelActionID INT)
BEGIN
	DECLARE p INT DEFAULT (SELECT h.ParentModelActionID FROM sln.ModelActionHierarchy h WHERE h.ChildModelActionID = ModelActionID AND h.ParentPosition = 1);
	DECLARE mID INT DEFAULT (SELECT a.ModelID FROM sln.ModelAction a WHERE a.ModelActionID = ModelActionID);
	UPDATE sln.ModelActionHierarchy h SET h.ParentModelActionID = p WHERE h.ParentModelActionID = ModelActionID AND p IS NOT NULL;
	CALL sln.p_Action_Delete(ModelActionID);
	CALL sln.p_ModelAction_SyncSources(mID);
END //

CREATE OR REPLACE PROCEDURE sln.p_ModelAction_DeleteChildHierarchy(ModelActionID INT)
BEGIN
	CREATE OR REPLACE TEMPORARY TABLE sln.tmp_Del (ID INT PRIMARY KEY) AS
	WITH RECURSIVE d (ID) AS (SELECT ModelActionID UNION SELECT h.ChildModelActionID FROM sln.ModelActionHierarchy h JOIN d ON h.ParentModelActionID = d.ID)
	SELECT d.ID FROM d;
	CALL sln.p_ModelAction_DeleteListed();
END //

-- ---------------------------------------------------------------- Column info
CREATE OR REPLACE PROCEDURE sln.p_ModelActionColumnInfo_Add(ModelActionID INT, TableSchema VARCHAR(256), TableName VARCHAR(128), ColumnName VARCHAR(128),
	DataType VARCHAR(256), ColumnDefault VARCHAR(4000), IsNullable VARCHAR(3), CharacterMaximumLength INT, NumericPrecision TINYINT UNSIGNED,
	NumericPrecisionRadix SMALLINT, NumericScale INT, AliasName VARCHAR(128), Prefix VARCHAR(50), Suffix VARCHAR(50))
	INSERT INTO sln.ModelActionColumnInfo (ModelActionID, TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME, DATA_TYPE, COLUMN_DEFAULT, IS_NULLABLE, CHARACTER_MAXIMUM_LENGTH,
		NUMERIC_PRECISION, NUMERIC_PRECISION_RADIX, NUMERIC_SCALE, ALIAS_NAME, Prefix, Suffix)
	VALUES (ModelActionID, TableSchema, TableName, ColumnName, DataType, ColumnDefault, IsNullable, CharacterMaximumLength,
		NumericPrecision, NumericPrecisionRadix, NumericScale, AliasName, Prefix, Suffix) //

CREATE OR REPLACE PROCEDURE sln.p_ModelActionColumnInfo_Delete(ModelActionID INT)
	DELETE c FROM sln.ModelActionColumnInfo c WHERE c.ModelActionID = ModelActionID //

-- In insertion order; @ColumnName NULL gives every column.
CREATE OR REPLACE PROCEDURE sln.p_ModelActionColumnInfo_GetSelected(ModelActionID INT, ColumnName VARCHAR(128))
	SELECT c.ModelActionID, c.TABLE_SCHEMA, c.TABLE_NAME, c.COLUMN_NAME, c.DATA_TYPE, c.COLUMN_DEFAULT, c.IS_NULLABLE, c.CHARACTER_MAXIMUM_LENGTH,
		c.NUMERIC_PRECISION, c.NUMERIC_PRECISION_RADIX, c.NUMERIC_SCALE, IFNULL(c.ALIAS_NAME, c.COLUMN_NAME) AS ALIAS_NAME, c.Prefix, c.Suffix
	FROM sln.ModelActionColumnInfo c WHERE c.ModelActionID = ModelActionID AND (ColumnName IS NULL OR c.COLUMN_NAME = ColumnName)
	ORDER BY c.ModelActionColumnInfoID //

CREATE OR REPLACE PROCEDURE sln.p_ModelActionColumnInfo_Get(ModelActionID INT)
	CALL sln.p_ModelActionColumnInfo_GetSelected(ModelActionID, NULL) //

CREATE OR REPLACE PROCEDURE sln.p_ModelAction_AddNewColumn(ModelActionID INT, TABLE_SCHEMA VARCHAR(256), TABLE_NAME VARCHAR(128), COLUMN_NAME VARCHAR(128),
	DATA_TYPE VARCHAR(256), COLUMN_DEFAULT VARCHAR(4000), IS_NULLABLE VARCHAR(3), CHARACTER_MAXIMUM_LENGTH INT, NUMERIC_PRECISION TINYINT UNSIGNED,
	NUMERIC_PRECISION_RADIX SMALLINT, NUMERIC_SCALE INT, ALIAS_NAME VARCHAR(128))
	IF EXISTS (SELECT 1 FROM sln.ModelActionColumnInfo c WHERE c.ModelActionID = ModelActionID AND c.COLUMN_NAME = COLUMN_NAME) THEN
		UPDATE sln.ModelActionColumnInfo c SET c.TABLE_SCHEMA = TABLE_SCHEMA, c.TABLE_NAME = TABLE_NAME, c.DATA_TYPE = DATA_TYPE, c.COLUMN_DEFAULT = COLUMN_DEFAULT,
			c.IS_NULLABLE = IS_NULLABLE, c.CHARACTER_MAXIMUM_LENGTH = CHARACTER_MAXIMUM_LENGTH, c.NUMERIC_PRECISION = NUMERIC_PRECISION,
			c.NUMERIC_PRECISION_RADIX = NUMERIC_PRECISION_RADIX, c.NUMERIC_SCALE = NUMERIC_SCALE, c.ALIAS_NAME = ALIAS_NAME
		WHERE c.ModelActionID = ModelActionID AND c.COLUMN_NAME = COLUMN_NAME;
	ELSE
		CALL sln.p_ModelActionColumnInfo_Add(ModelActionID, TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME, DATA_TYPE, COLUMN_DEFAULT, IS_NULLABLE,
			CHARACTER_MAXIMUM_LENGTH, NUMERIC_PRECISION, NUMERIC_PRECISION_RADIX, NUMERIC_SCALE, ALIAS_NAME, NULL, NULL);
	END IF //

-- The child takes the parent's new columns and drops those the parent lost, keeping its own derived ones.
CREATE OR REPLACE PROCEDURE sln.p_Action_UpdateColumnInfo(ParentActionID INT, ChildActionID INT)
BEGIN
	DELETE c FROM sln.ModelActionColumnInfo c LEFT JOIN sln.ModelActionColumnInfo p ON p.ModelActionID = ParentActionID AND p.COLUMN_NAME = c.COLUMN_NAME
		LEFT JOIN sln.ModelActionExpression e ON e.ModelActionID = c.ModelActionID AND e.ColumnName = c.COLUMN_NAME
	WHERE c.ModelActionID = ChildActionID AND p.ModelActionID IS NULL AND e.ModelActionID IS NULL;
	INSERT INTO sln.ModelActionColumnInfo (ModelActionID, TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME, DATA_TYPE, COLUMN_DEFAULT, IS_NULLABLE, CHARACTER_MAXIMUM_LENGTH,
		NUMERIC_PRECISION, NUMERIC_PRECISION_RADIX, NUMERIC_SCALE, ALIAS_NAME, Prefix, Suffix)
	SELECT ChildActionID, p.TABLE_SCHEMA, p.TABLE_NAME, p.COLUMN_NAME, p.DATA_TYPE, p.COLUMN_DEFAULT, p.IS_NULLABLE, p.CHARACTER_MAXIMUM_LENGTH,
		p.NUMERIC_PRECISION, p.NUMERIC_PRECISION_RADIX, p.NUMERIC_SCALE, p.ALIAS_NAME, p.Prefix, p.Suffix
	FROM sln.ModelActionColumnInfo p WHERE p.ModelActionID = ParentActionID
		AND NOT EXISTS (SELECT 1 FROM sln.ModelActionColumnInfo c WHERE c.ModelActionID = ChildActionID AND c.COLUMN_NAME = p.COLUMN_NAME)
	ORDER BY p.ModelActionColumnInfoID;
END //

CREATE OR REPLACE PROCEDURE sln.p_Action_DeleteColumnInfo(ModelActionID INT, ColumnName VARCHAR(128))
BEGIN
	DELETE c FROM sln.ModelActionColumnInfo c WHERE c.ModelActionID = ModelActionID AND c.COLUMN_NAME = ColumnName;
	DELETE e FROM sln.ModelActionExpression e WHERE e.ModelActionID = ModelActionID AND e.ColumnName = ColumnName;
END //

-- True when the action or one of its ancestors aggregates or unions.
CREATE OR REPLACE PROCEDURE sln.p_ModelActionColumnInfo_ContainsUnionOrAggregate(ModelActionID INT, OUT ContainsAggregateOrUnion BOOLEAN)
	SET ContainsAggregateOrUnion = EXISTS (
		WITH RECURSIVE u (ID) AS (SELECT ModelActionID UNION SELECT h.ParentModelActionID FROM sln.ModelActionHierarchy h JOIN u ON h.ChildModelActionID = u.ID)
		SELECT 1 FROM u JOIN sln.ModelAction a ON a.ModelActionID = u.ID JOIN meta.Action m ON m.ActionID = a.ActionID
		WHERE m.ActionName IN ('Aggregate', 'Union', 'Union All')) //

-- Alias = prefix + column + suffix, numbered when it repeats.
CREATE OR REPLACE PROCEDURE sln.p_ModelActionColumnInfo_UpdateAliasName(ModelActionID INT)
BEGIN
	UPDATE sln.ModelActionColumnInfo c SET c.ALIAS_NAME = CONCAT(IFNULL(c.Prefix, ''), c.COLUMN_NAME, IFNULL(c.Suffix, '')) WHERE c.ModelActionID = ModelActionID;
	UPDATE sln.ModelActionColumnInfo c JOIN (SELECT x.ModelActionColumnInfoID, ROW_NUMBER() OVER (PARTITION BY x.ALIAS_NAME ORDER BY x.ModelActionColumnInfoID) r
		FROM sln.ModelActionColumnInfo x WHERE x.ModelActionID = ModelActionID) d ON d.ModelActionColumnInfoID = c.ModelActionColumnInfoID
	SET c.ALIAS_NAME = CONCAT(c.ALIAS_NAME, d.r - 1) WHERE d.r > 1;
END //

-- ---------------------------------------------------------------- Expressions and data types
CREATE OR REPLACE PROCEDURE sln.p_ModelActionExpression_Add(ModelActionID INT, DisplyOrder INT, FunctionID INT, ParamExp VARCHAR(1024), ColumnName VARCHAR(256))
	INSERT INTO sln.ModelActionExpression (ModelActionID, ColumnName, DisplyOrder, FunctionID, ParamExp) VALUES (ModelActionID, ColumnName, DisplyOrder, FunctionID, ParamExp)
	ON DUPLICATE KEY UPDATE DisplyOrder = VALUES(DisplyOrder), FunctionID = VALUES(FunctionID), ParamExp = VALUES(ParamExp) //

CREATE OR REPLACE PROCEDURE sln.p_ModelActionExpression_Update(ModelActionID INT, DisplyOrder INT, FunctionID INT, ParamExp VARCHAR(1024), ColumnName VARCHAR(256))
	UPDATE sln.ModelActionExpression e SET e.DisplyOrder = DisplyOrder, e.FunctionID = FunctionID, e.ParamExp = ParamExp
	WHERE e.ModelActionID = ModelActionID AND e.ColumnName = ColumnName //

CREATE OR REPLACE PROCEDURE sln.p_ModelActionExpression_Delete(ModelActionID INT, DisplyOrder INT, FunctionID INT, ParamExp VARCHAR(1024), ColumnName VARCHAR(256))
	DELETE e FROM sln.ModelActionExpression e WHERE e.ModelActionID = ModelActionID AND e.ColumnName = ColumnName //

CREATE OR REPLACE PROCEDURE sln.p_ModelActionExpression_Get(ModelActionID INT, ColumnName VARCHAR(256))
	SELECT e.DisplyOrder, e.ModelActionID, e.FunctionID, e.ParamExp, e.ColumnName FROM sln.ModelActionExpression e
	WHERE e.ModelActionID = ModelActionID AND e.ColumnName = ColumnName //

-- One row per function parameter, for the functions that apply to the type's group or to every type.
CREATE OR REPLACE PROCEDURE meta.p_ExpressionInfo_Get(DataType VARCHAR(128))
	SELECT DataType AS DataType, f.FunctionID, f.Name, f.Description, p.ParamName, p.ParamDataType AS ParamDataType1, p.ParamDescription, p.ParamDisplayType,
		IFNULL(f.ReturnType, '') AS ReturnType, f.Operator, f.IsSupported, p.UseColumn
	FROM meta.Function f JOIN meta.FunctionParam p ON p.FunctionID = f.FunctionID
	WHERE f.IsSupported = 1 AND (NOT EXISTS (SELECT 1 FROM meta.FunctionDataType fd WHERE fd.FunctionID = f.FunctionID)
		OR EXISTS (SELECT 1 FROM meta.FunctionDataType fd JOIN meta.DataType d ON d.TypeID = fd.TypeID WHERE fd.FunctionID = f.FunctionID AND d.DataType = DataType))
	ORDER BY f.DisplayOrder, f.FunctionID, p.ParamOrder //

CREATE OR REPLACE PROCEDURE meta.p_DataType_Get()
	SELECT d.ID, d.DataType, d.TypeID, d.NullExp, d.DataTypeType, d.IsSupported FROM meta.DataType d ORDER BY d.TypeID, d.NullExp, d.DataType //

CREATE OR REPLACE PROCEDURE meta.p_SupportedDataType_Get()
	SELECT d.ID, d.DataType, d.TypeID, d.NullExp, d.DataTypeType, d.IsSupported FROM meta.DataType d WHERE d.IsSupported = 1 ORDER BY d.TypeID, d.NullExp, d.DataType //

-- ---------------------------------------------------------------- Groups
-- @GroupID comes in as the parent group (NULL or 0: root) and goes out as the new group.
CREATE OR REPLACE PROCEDURE sln.p_Group_Add(ModelID INT, GroupName VARCHAR(100), GroupDescription TEXT, INOUT GroupID INT)
BEGIN
	INSERT INTO sln.ModelActionGroup (ModelID, ParentGroupID, GroupName, GroupDescription) VALUES (ModelID, NULLIF(GroupID, 0), GroupName, GroupDescription);
	SET GroupID = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE sln.p_Group_Update(ModelID INT, GroupID INT, GroupName VARCHAR(100), GroupDescription TEXT)
	UPDATE sln.ModelActionGroup g SET g.GroupName = GroupName, g.GroupDescription = GroupDescription, g.ModifiedDate = NOW()
	WHERE g.GroupID = GroupID AND g.ModelID = ModelID //

CREATE OR REPLACE PROCEDURE sln.p_Group_Get(GroupID INT)
	SELECT g.GroupID, g.ModelID, g.GroupName, g.GroupDescription, IFNULL(g.ParentGroupID, 0) AS ParentGroupID FROM sln.ModelActionGroup g WHERE g.GroupID = GroupID //

-- The group and its descendant groups, into sln.tmp_Groups (Depth 0 = the group).
CREATE OR REPLACE PROCEDURE sln.p_Group_Subtree(gID INT)
	CREATE OR REPLACE TEMPORARY TABLE sln.tmp_Groups (GroupID INT PRIMARY KEY, Depth INT) AS
	WITH RECURSIVE t (GroupID, Depth) AS (SELECT gID, 0 UNION SELECT g.GroupID, t.Depth + 1 FROM sln.ModelActionGroup g JOIN t ON g.ParentGroupID = t.GroupID)
	SELECT t.GroupID, t.Depth FROM t //

CREATE OR REPLACE PROCEDURE sln.p_Group_DeleteHierarchy_Get(GroupID INT)
BEGIN
	CALL sln.p_Group_Subtree(GroupID);
	SELECT a.ModelActionID FROM sln.ModelAction a JOIN sln.tmp_Groups t ON t.GroupID = a.GroupID ORDER BY a.ModelActionOrder;
	DROP TEMPORARY TABLE sln.tmp_Groups;
END //

-- Deletes the group and its descendant groups; their actions move to the group's parent.
CREATE OR REPLACE PROCEDURE sln.p_Group_Delete(GroupID INT)
BEGIN
	DECLARE p INT DEFAULT (SELECT g.ParentGroupID FROM sln.ModelActionGroup g WHERE g.GroupID = GroupID);
	CALL sln.p_Group_Subtree(GroupID);
	UPDATE sln.ModelAction a JOIN sln.tmp_Groups t ON t.GroupID = a.GroupID SET a.GroupID = p;
	DELETE g FROM sln.ModelActionGroup g JOIN sln.tmp_Groups t ON t.GroupID = g.GroupID;
	DROP TEMPORARY TABLE sln.tmp_Groups;
END //

CREATE OR REPLACE PROCEDURE sln.p_GroupHierarchy_Update(GroupID INT, ParentGroupID INT)
BEGIN
	CALL sln.p_Group_Subtree(GroupID);
	IF EXISTS (SELECT 1 FROM sln.tmp_Groups t WHERE t.GroupID = ParentGroupID) THEN
		SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'A group cannot be placed inside itself.';
	END IF;
	DROP TEMPORARY TABLE sln.tmp_Groups;
	UPDATE sln.ModelActionGroup g SET g.ParentGroupID = NULLIF(ParentGroupID, 0) WHERE g.GroupID = GroupID;
END //

CREATE OR REPLACE PROCEDURE sln.p_GroupActionHierarchy_Update(ModelActionID INT, ParentGroupID INT)
	UPDATE sln.ModelAction a SET a.GroupID = NULLIF(ParentGroupID, 0) WHERE a.ModelActionID = ModelActionID //

-- Copies a group with its subgroups and actions after the target action, into the target's group.
CREATE OR REPLACE PROCEDURE sln.P_Group_Copy(GroupID INT, ParentModelActionID INT, INOUT OutGroupID INT)
BEGIN
	DECLARE n, i INT DEFAULT 0;
	DECLARE prev INT DEFAULT ParentModelActionID;
	DECLARE src, newID, f INT;
	DECLARE cp, ps VARCHAR(256) DEFAULT '';
	CALL sln.p_Group_Subtree(GroupID);
	CREATE OR REPLACE TEMPORARY TABLE sln.tmp_GroupCopy (OldID INT PRIMARY KEY, NewID INT);
	INSERT INTO sln.ModelActionGroup (ModelID, ParentGroupID, GroupName, GroupDescription, CreatedDate)
	SELECT g.ModelID, g.ParentGroupID, g.GroupName, g.GroupDescription, NOW() FROM sln.tmp_Groups t JOIN sln.ModelActionGroup g ON g.GroupID = t.GroupID
	ORDER BY t.Depth, t.GroupID;
	-- Auto-increment IDs follow the insert order, so the rank pairs old and new groups.
	SET f = LAST_INSERT_ID();
	INSERT INTO sln.tmp_GroupCopy SELECT x.GroupID, f + x.r - 1 FROM (SELECT t.GroupID, ROW_NUMBER() OVER (ORDER BY t.Depth, t.GroupID) r FROM sln.tmp_Groups t) x;
	UPDATE sln.ModelActionGroup g JOIN sln.tmp_GroupCopy c ON c.NewID = g.GroupID LEFT JOIN sln.tmp_GroupCopy p ON p.OldID = g.ParentGroupID
	SET g.ParentGroupID = IF(c.OldID = GroupID, (SELECT a.GroupID FROM sln.ModelAction a WHERE a.ModelActionID = ParentModelActionID), p.NewID);
	CREATE OR REPLACE TEMPORARY TABLE sln.tmp_CopyActions (r INT PRIMARY KEY, ID INT, NewGroupID INT) AS
	SELECT ROW_NUMBER() OVER (ORDER BY a.ModelActionOrder, a.ModelActionID) r, a.ModelActionID ID, c.NewID NewGroupID
	FROM sln.ModelAction a JOIN sln.tmp_GroupCopy c ON c.OldID = a.GroupID;
	SELECT COUNT(*), IFNULL(GROUP_CONCAT(x.ID ORDER BY x.r SEPARATOR ', '), '') INTO n, cp FROM sln.tmp_CopyActions x;
	WHILE i < n DO
		SET i = i + 1;
		SELECT x.ID INTO src FROM sln.tmp_CopyActions x WHERE x.r = i;
		CALL sln.P_ModelAction_Copy(src, prev, cp, ps, newID);
		UPDATE sln.ModelAction a JOIN sln.tmp_CopyActions x ON x.r = i SET a.GroupID = x.NewGroupID WHERE a.ModelActionID = newID;
		SET ps = IF(ps = '', newID, CONCAT(ps, ', ', newID)), prev = newID;
	END WHILE;
	SET OutGroupID = (SELECT c.NewID FROM sln.tmp_GroupCopy c WHERE c.OldID = GroupID);
	DROP TEMPORARY TABLE sln.tmp_Groups, sln.tmp_GroupCopy, sln.tmp_CopyActions;
END //

DELIMITER ;
