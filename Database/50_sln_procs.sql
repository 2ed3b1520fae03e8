-- Procedures for solutions, projects, models, their properties and settings, and connections.
-- Columns are always qualified: a parameter with a column's name shadows the column.
DELIMITER //

-- Counts come back as BIGINT; callers cast ID and count columns with (int).
CREATE OR REPLACE FUNCTION sln.f_Int(x BIGINT) RETURNS INT DETERMINISTIC RETURN x //

-- The owner one level up: a model's project, a project's solution, else 0 (Global).
CREATE OR REPLACE FUNCTION sln.f_ParentID(lvl INT, ownerID INT) RETURNS INT READS SQL DATA
	RETURN CASE lvl WHEN 3 THEN (SELECT m.ProjectID FROM sln.Model m WHERE m.ModelID = ownerID)
		WHEN 2 THEN (SELECT p.SolutionID FROM sln.Project p WHERE p.ProjectID = ownerID) ELSE 0 END //

-- A free name "Copy of X", "Copy (2) of X", ... among the live rows of one parent.
CREATE OR REPLACE FUNCTION sln.f_CopyName(kind VARCHAR(10), parentID INT, nm VARCHAR(100)) RETURNS VARCHAR(100) READS SQL DATA
BEGIN
	DECLARE n INT DEFAULT 1;
	DECLARE c VARCHAR(100) DEFAULT CONCAT('Copy of ', nm);
	WHILE (kind = 'Solution' AND EXISTS (SELECT 1 FROM sln.Solution s WHERE s.SolutionName = c AND s.DeletedDate IS NULL))
		OR (kind = 'Project' AND EXISTS (SELECT 1 FROM sln.Project p WHERE p.SolutionID = parentID AND p.ProjectName = c AND p.DeletedDate IS NULL))
		OR (kind = 'Model' AND EXISTS (SELECT 1 FROM sln.Model m WHERE m.ProjectID = parentID AND m.ModelName = c AND m.DeletedDate IS NULL)) DO
		SET n = n + 1, c = CONCAT('Copy (', n, ') of ', nm);
	END WHILE;
	RETURN LEFT(c, 100);
END //

-- Stores "<PropertyID>=<Value>[;;]<PropertyID>=<Value>" in sln.<kind>Property.
CREATE OR REPLACE PROCEDURE sln.p_Properties_Save(kind VARCHAR(10), ownerID INT, props TEXT, usr VARCHAR(100))
BEGIN
	DECLARE item TEXT;
	SET @sql = CONCAT('REPLACE INTO sln.', kind, 'Property (', kind, 'ID, ', kind, 'PropertyID, PropertyValue, ModifiedDate, ModifiedByUser) VALUES (?, ?, ?, NOW(), ?)');
	PREPARE st FROM @sql;
	WHILE IFNULL(props, '') <> '' DO
		SET item = SUBSTRING_INDEX(props, '[;;]', 1);
		SET props = IF(LOCATE('[;;]', props) > 0, SUBSTRING(props, LOCATE('[;;]', props) + 4), '');
		SET @o = ownerID, @i = SUBSTRING_INDEX(item, '=', 1), @v = SUBSTRING(item, LOCATE('=', item) + 1), @u = usr;
		EXECUTE st USING @o, @i, @v, @u;
	END WHILE;
	DEALLOCATE PREPARE st;
END //

-- Copies the properties, own parameters and settings of one owner to another of the same level.
CREATE OR REPLACE PROCEDURE sln.p_Owner_CopyChildren(kind VARCHAR(10), fromID INT, toID INT, usr VARCHAR(100))
BEGIN
	DECLARE lvl INT DEFAULT CASE kind WHEN 'Solution' THEN 1 WHEN 'Project' THEN 2 ELSE 3 END;
	SET @sql = CONCAT('INSERT INTO sln.', kind, 'Property (', kind, 'ID, ', kind, 'PropertyID, PropertyValue, ModifiedDate, ModifiedByUser) SELECT ?, x.',
		kind, 'PropertyID, x.PropertyValue, NOW(), ? FROM sln.', kind, 'Property x WHERE x.', kind, 'ID = ?');
	SET @t = toID, @u = usr, @f = fromID;
	EXECUTE IMMEDIATE @sql USING @t, @u, @f;
	INSERT INTO sln.Param (Name, Description, DataType, TypeID, Value, SolutionID, ProjectID, ModelID, Inherited, CreatedByUser)
		SELECT p.Name, p.Description, p.DataType, p.TypeID, p.Value, IF(lvl = 1, toID, NULL), IF(lvl = 2, toID, NULL), IF(lvl = 3, toID, NULL), p.Inherited, usr
		FROM sln.Param p WHERE p.ParamLevel = lvl AND p.OwnerID = fromID;
	INSERT INTO sln.SettingValue (MetaSettingID, SettingLevel, SolutionID, ProjectID, ModelID, Value, TwoPartValue, IsInherited, ModifiedDate)
		SELECT v.MetaSettingID, lvl, IF(lvl = 1, toID, NULL), IF(lvl = 2, toID, NULL), IF(lvl = 3, toID, NULL), v.Value, v.TwoPartValue, v.IsInherited, NOW()
		FROM sln.SettingValue v WHERE v.SettingLevel = lvl AND v.OwnerID = fromID;
	-- The copied models' actions use the copied parameters of this owner.
	UPDATE sln.ModelParam mp JOIN sln.Param o ON o.ParamID = mp.ParamID AND o.ParamLevel = lvl AND o.OwnerID = fromID
		JOIN sln.Param n ON n.ParamLevel = lvl AND n.OwnerID = toID AND n.Name = o.Name
		JOIN sln.Model m ON m.ModelID = mp.ModelID JOIN sln.Project pr ON pr.ProjectID = m.ProjectID
		SET mp.ParamID = n.ParamID
		WHERE toID = CASE lvl WHEN 1 THEN pr.SolutionID WHEN 2 THEN pr.ProjectID ELSE m.ModelID END;
END //

-- Removes a model and everything under it.
CREATE OR REPLACE PROCEDURE sln.p_Model_Purge(mID INT)
BEGIN
	DELETE sp FROM sln.ScenarioParam sp JOIN sln.Scenario s ON s.ScenarioID = sp.ScenarioID WHERE s.ModelID = mID;
	DELETE sp FROM sln.ScenarioParam sp JOIN sln.Param p ON p.ParamID = sp.ParamID WHERE p.ModelID = mID;
	DELETE s FROM sln.Scenario s WHERE s.ModelID = mID;
	DELETE d FROM sln.ActionStatisticsDetail d JOIN sln.ActionStatistics a ON a.StatisticsID = d.StatisticsID WHERE a.ModelID = mID;
	DELETE a FROM sln.ActionStatistics a WHERE a.ModelID = mID;
	DELETE x FROM scn.FacetDatasetProperty x JOIN scn.FacetDataset d ON d.ScnFacetDatasetID = x.ScnFacetDatasetID
		JOIN scn.Facet f ON f.ScnFacetID = d.ScnFacetID JOIN scn.Scenario s ON s.ScenarioID = f.ScenarioID WHERE s.ModelID = mID;
	DELETE d FROM scn.FacetDataset d JOIN scn.Facet f ON f.ScnFacetID = d.ScnFacetID JOIN scn.Scenario s ON s.ScenarioID = f.ScenarioID WHERE s.ModelID = mID;
	DELETE x FROM scn.FacetProperty x JOIN scn.Facet f ON f.ScnFacetID = x.ScnFacetID JOIN scn.Scenario s ON s.ScenarioID = f.ScenarioID WHERE s.ModelID = mID;
	DELETE x FROM scn.FacetHierarchy x JOIN scn.Scenario s ON s.ScenarioID = x.ScenarioID WHERE s.ModelID = mID;
	DELETE x FROM scn.Facet x JOIN scn.Scenario s ON s.ScenarioID = x.ScenarioID WHERE s.ModelID = mID;
	DELETE x FROM scn.ScenarioAction x JOIN scn.Scenario s ON s.ScenarioID = x.ScenarioID WHERE s.ModelID = mID;
	DELETE x FROM scn.Param x JOIN scn.Scenario s ON s.ScenarioID = x.ScenarioID WHERE s.ModelID = mID;
	DELETE s FROM scn.Scenario s WHERE s.ModelID = mID;
	DELETE x FROM sln.ModelActionProperty x JOIN sln.ModelAction a ON a.ModelActionID = x.ModelActionID WHERE a.ModelID = mID;
	DELETE x FROM sln.ModelActionColumnInfo x JOIN sln.ModelAction a ON a.ModelActionID = x.ModelActionID WHERE a.ModelID = mID;
	DELETE x FROM sln.ModelActionExpression x JOIN sln.ModelAction a ON a.ModelActionID = x.ModelActionID WHERE a.ModelID = mID;
	DELETE x FROM sln.ModelActionHierarchy x WHERE x.ModelID = mID;
	DELETE x FROM sln.PreviewHierarchy x WHERE x.ModelID = mID;
	DELETE x FROM sln.ModelAction x WHERE x.ModelID = mID;
	DELETE x FROM sln.ModelActionGroup x WHERE x.ModelID = mID;
	DELETE x FROM sln.ModelParam x WHERE x.ModelID = mID;
	DELETE x FROM sln.Param x WHERE x.ModelID = mID;
	DELETE x FROM sln.SettingValue x WHERE x.ModelID = mID;
	DELETE x FROM sln.ModelProperty x WHERE x.ModelID = mID;
	DELETE x FROM sln.Model x WHERE x.ModelID = mID;
END //

CREATE OR REPLACE PROCEDURE sln.p_Project_Purge(pID INT)
BEGIN
	DECLARE mID INT DEFAULT 0;
	WHILE mID IS NOT NULL DO
		SET mID = (SELECT MIN(m.ModelID) FROM sln.Model m WHERE m.ProjectID = pID);
		IF mID IS NOT NULL THEN CALL sln.p_Model_Purge(mID); END IF;
	END WHILE;
	DELETE sp FROM sln.ScenarioParam sp JOIN sln.Param p ON p.ParamID = sp.ParamID WHERE p.ProjectID = pID;
	DELETE mp FROM sln.ModelParam mp JOIN sln.Param p ON p.ParamID = mp.ParamID WHERE p.ProjectID = pID;
	DELETE x FROM sln.Param x WHERE x.ProjectID = pID;
	DELETE x FROM sln.SettingValue x WHERE x.ProjectID = pID;
	DELETE x FROM sln.ProjectProperty x WHERE x.ProjectID = pID;
	DELETE x FROM sln.Project x WHERE x.ProjectID = pID;
END //

-- ---------------------------------------------------------------- Solutions
CREATE OR REPLACE PROCEDURE sln.p_Solution_GetALL()
	SELECT s.SolutionID, s.SolutionName, sln.f_Int(s.DeletedDate IS NOT NULL) AS IsDeleted,
		sln.f_Int((SELECT COUNT(*) FROM sln.Project p WHERE p.SolutionID = s.SolutionID AND p.DeletedDate IS NULL)) AS ProjectsCount
	FROM sln.Solution s ORDER BY s.SolutionName //

CREATE OR REPLACE PROCEDURE sln.p_Solution_GetProjects(SolutionID INT, OUT ActiveProjectsCount INT, OUT DeletedProjectsCount INT)
BEGIN
	SELECT p.ProjectID, p.ProjectName, p.SolutionID, sln.f_Int(p.DeletedDate IS NOT NULL) AS IsDeleted,
		sln.f_Int((SELECT COUNT(*) FROM sln.Model m WHERE m.ProjectID = p.ProjectID AND m.DeletedDate IS NULL)) AS ModelsCount
	FROM sln.Project p WHERE p.SolutionID = SolutionID ORDER BY p.ProjectName;
	SELECT COUNT(p.DeletedDate), COUNT(*) - COUNT(p.DeletedDate) INTO DeletedProjectsCount, ActiveProjectsCount FROM sln.Project p WHERE p.SolutionID = SolutionID;
END //

CREATE OR REPLACE PROCEDURE sln.p_Solution_Get(SolutionID INT)
	SELECT s.SolutionID, s.SolutionName, s.SolutionDescription, s.CreatedDate, s.CreatedByUser, s.ModifiedDate, s.ModifiedByUser
	FROM sln.Solution s WHERE s.SolutionID = SolutionID //

CREATE OR REPLACE PROCEDURE sln.p_Solution_Add(SolutionName VARCHAR(100), SolutionDescription TEXT, SolutionProperties TEXT, `User` VARCHAR(100), INOUT SolutionID INT)
BEGIN
	IF TRIM(IFNULL(SolutionName, '')) = '' OR EXISTS (SELECT 1 FROM sln.Solution s WHERE s.SolutionName = SolutionName AND s.DeletedDate IS NULL) THEN
		SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The solution name is empty or already in use.';
	END IF;
	INSERT INTO sln.Solution (SolutionName, SolutionDescription, CreatedDate, CreatedByUser) VALUES (SolutionName, SolutionDescription, NOW(), `User`);
	SET SolutionID = LAST_INSERT_ID();
	CALL sln.p_Properties_Save('Solution', SolutionID, SolutionProperties, `User`);
END //

CREATE OR REPLACE PROCEDURE sln.p_Solution_Update(SolutionID INT, SolutionName VARCHAR(100), SolutionDescription TEXT, SolutionProperties TEXT, `User` VARCHAR(100))
BEGIN
	IF TRIM(IFNULL(SolutionName, '')) = '' OR EXISTS (SELECT 1 FROM sln.Solution s WHERE s.SolutionName = SolutionName AND s.DeletedDate IS NULL AND s.SolutionID <> SolutionID) THEN
		SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The solution name is empty or already in use.';
	END IF;
	UPDATE sln.Solution s SET s.SolutionName = SolutionName, s.SolutionDescription = SolutionDescription, s.ModifiedDate = NOW(), s.ModifiedByUser = `User`
	WHERE s.SolutionID = SolutionID;
	CALL sln.p_Properties_Save('Solution', SolutionID, SolutionProperties, `User`);
END //

CREATE OR REPLACE PROCEDURE sln.p_Solution_Delete(SolutionID INT, DeletePermanently BOOLEAN, `User` VARCHAR(100))
BEGIN
	DECLARE pID INT DEFAULT 0;
	IF IFNULL(DeletePermanently, 0) = 0 THEN
		UPDATE sln.Solution s SET s.DeletedDate = NOW(), s.DeletedByUser = `User` WHERE s.SolutionID = SolutionID;
	ELSE
		WHILE pID IS NOT NULL DO
			SET pID = (SELECT MIN(p.ProjectID) FROM sln.Project p WHERE p.SolutionID = SolutionID);
			IF pID IS NOT NULL THEN CALL sln.p_Project_Purge(pID); END IF;
		END WHILE;
		DELETE sp FROM sln.ScenarioParam sp JOIN sln.Param p ON p.ParamID = sp.ParamID WHERE p.SolutionID = SolutionID;
		DELETE mp FROM sln.ModelParam mp JOIN sln.Param p ON p.ParamID = mp.ParamID WHERE p.SolutionID = SolutionID;
		DELETE x FROM sln.Param x WHERE x.SolutionID = SolutionID;
		DELETE x FROM sln.SettingValue x WHERE x.SolutionID = SolutionID;
		DELETE x FROM sln.SolutionProperty x WHERE x.SolutionID = SolutionID;
		DELETE x FROM sln.Solution x WHERE x.SolutionID = SolutionID;
	END IF;
END //

CREATE OR REPLACE PROCEDURE sln.p_Solution_Copy(INOUT SolutionID INT, `User` VARCHAR(100))
BEGIN
	DECLARE src INT DEFAULT SolutionID;
	DECLARE pID INT DEFAULT 0;
	DECLARE newP INT;
	INSERT INTO sln.Solution (SolutionName, SolutionDescription, CreatedDate, CreatedByUser)
		SELECT sln.f_CopyName('Solution', 0, s.SolutionName), s.SolutionDescription, NOW(), `User` FROM sln.Solution s WHERE s.SolutionID = src;
	SET SolutionID = LAST_INSERT_ID();
	WHILE pID IS NOT NULL DO
		SET pID = (SELECT MIN(p.ProjectID) FROM sln.Project p WHERE p.SolutionID = src AND p.DeletedDate IS NULL AND p.ProjectID > pID);
		IF pID IS NOT NULL THEN
			SET newP = pID;
			CALL sln.p_Project_Copy(SolutionID, newP, `User`, 0);
		END IF;
	END WHILE;
	CALL sln.p_Owner_CopyChildren('Solution', src, SolutionID, `User`);
END //

CREATE OR REPLACE PROCEDURE sln.p_Solution_GetProperties(SolutionID INT, SolutionPropertyID TINYINT UNSIGNED)
	SELECT m.SolutionPropertyID, m.PropertyName, m.PropertyDisplayName, m.PropertyDataType, m.PropertyValueList AS PropertyValuesList,
		IFNULL(v.PropertyValue, m.PropertyDefaultValue) AS PropertyValue
	FROM meta.SolutionProperty m LEFT JOIN sln.SolutionProperty v ON v.SolutionPropertyID = m.SolutionPropertyID AND v.SolutionID = SolutionID
	WHERE SolutionPropertyID IS NULL OR m.SolutionPropertyID = SolutionPropertyID ORDER BY m.SolutionPropertyID //

-- ---------------------------------------------------------------- Projects
CREATE OR REPLACE PROCEDURE sln.p_Project_GetModels(ProjectID INT, INOUT ActiveModelsCount INT, INOUT DeletedModelsCount INT)
BEGIN
	SELECT m.ModelID, m.ModelName, m.ProjectID, sln.f_Int(0) AS IsDeleted,
		sln.f_Int((SELECT COUNT(*) FROM sln.ModelAction a WHERE a.ModelID = m.ModelID)) AS ActionsCount
	FROM sln.Model m WHERE m.ProjectID = ProjectID AND m.DeletedDate IS NULL ORDER BY m.ModelName;
	SELECT COUNT(m.DeletedDate), COUNT(*) - COUNT(m.DeletedDate) INTO DeletedModelsCount, ActiveModelsCount FROM sln.Model m WHERE m.ProjectID = ProjectID;
END //

CREATE OR REPLACE PROCEDURE sln.p_Project_Add(SolutionID INT, ProjectName VARCHAR(100), ProjectDescription TEXT, ProjectProperties TEXT, `User` VARCHAR(100), OUT ProjectID INT)
BEGIN
	IF TRIM(IFNULL(ProjectName, '')) = '' OR EXISTS (SELECT 1 FROM sln.Project p WHERE p.SolutionID = SolutionID AND p.ProjectName = ProjectName AND p.DeletedDate IS NULL) THEN
		SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The project name is empty or already in use in this solution.';
	END IF;
	INSERT INTO sln.Project (SolutionID, ProjectName, ProjectDescription, CreatedDate, CreatedByUser) VALUES (SolutionID, ProjectName, ProjectDescription, NOW(), `User`);
	SET ProjectID = LAST_INSERT_ID();
	CALL sln.p_Properties_Save('Project', ProjectID, ProjectProperties, `User`);
END //

CREATE OR REPLACE PROCEDURE sln.p_Project_Update(SolutionID INT, ProjectID INT, ProjectName VARCHAR(100), ProjectDescription TEXT, ProjectProperties TEXT, `User` VARCHAR(100))
BEGIN
	IF TRIM(IFNULL(ProjectName, '')) = '' OR EXISTS (SELECT 1 FROM sln.Project p WHERE p.SolutionID = SolutionID AND p.ProjectName = ProjectName AND p.DeletedDate IS NULL AND p.ProjectID <> ProjectID) THEN
		SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The project name is empty or already in use in this solution.';
	END IF;
	UPDATE sln.Project p SET p.ProjectName = ProjectName, p.ProjectDescription = ProjectDescription, p.ModifiedDate = NOW(), p.ModifiedByUser = `User`
	WHERE p.ProjectID = ProjectID;
	CALL sln.p_Properties_Save('Project', ProjectID, ProjectProperties, `User`);
END //

CREATE OR REPLACE PROCEDURE sln.p_Project_Delete(ProjectID INT, DeletePermanently BOOLEAN, `User` VARCHAR(100))
	IF IFNULL(DeletePermanently, 0) = 0 THEN
		UPDATE sln.Project p SET p.DeletedDate = NOW(), p.DeletedByUser = `User` WHERE p.ProjectID = ProjectID;
	ELSE
		CALL sln.p_Project_Purge(ProjectID);
	END IF //

CREATE OR REPLACE PROCEDURE sln.p_Project_Copy(SolutionID INT, INOUT ProjectID INT, `User` VARCHAR(100), ProjectNameCopy INT)
BEGIN
	DECLARE src INT DEFAULT ProjectID;
	DECLARE mID INT DEFAULT 0;
	DECLARE newM INT;
	SET SolutionID = IFNULL(NULLIF(SolutionID, 0), (SELECT p.SolutionID FROM sln.Project p WHERE p.ProjectID = src));
	INSERT INTO sln.Project (SolutionID, ProjectName, ProjectDescription, CreatedDate, CreatedByUser)
		SELECT SolutionID, IF(ProjectNameCopy = 1 OR EXISTS (SELECT 1 FROM sln.Project x WHERE x.SolutionID = SolutionID AND x.ProjectName = p.ProjectName AND x.DeletedDate IS NULL),
			sln.f_CopyName('Project', SolutionID, p.ProjectName), p.ProjectName), p.ProjectDescription, NOW(), `User`
		FROM sln.Project p WHERE p.ProjectID = src;
	SET ProjectID = LAST_INSERT_ID();
	WHILE mID IS NOT NULL DO
		SET mID = (SELECT MIN(m.ModelID) FROM sln.Model m WHERE m.ProjectID = src AND m.DeletedDate IS NULL AND m.ModelID > mID);
		IF mID IS NOT NULL THEN
			SET newM = mID;
			CALL sln.p_Model_Copy(ProjectID, newM, `User`);
		END IF;
	END WHILE;
	CALL sln.p_Owner_CopyChildren('Project', src, ProjectID, `User`);
END //

CREATE OR REPLACE PROCEDURE sln.p_Project_Get(ProjectID INT)
	SELECT p.SolutionID, p.ProjectID, p.ProjectName, p.ProjectDescription, p.LockedDate, p.LockedByUser, p.CreatedDate, p.CreatedByUser, p.ModifiedDate, p.ModifiedByUser
	FROM sln.Project p WHERE p.ProjectID = ProjectID //

CREATE OR REPLACE PROCEDURE sln.p_Project_GetProperties(ProjectID INT, ProjectPropertyID TINYINT UNSIGNED)
	SELECT m.ProjectPropertyID, m.PropertyName, m.PropertyDisplayName, m.PropertyDataType, m.PropertyValueList AS PropertyValuesList,
		IFNULL(v.PropertyValue, m.PropertyDefaultValue) AS PropertyValue, v.ModifiedDate
	FROM meta.ProjectProperty m LEFT JOIN sln.ProjectProperty v ON v.ProjectPropertyID = m.ProjectPropertyID AND v.ProjectID = ProjectID
	WHERE ProjectPropertyID IS NULL OR m.ProjectPropertyID = ProjectPropertyID ORDER BY m.ProjectPropertyID //

CREATE OR REPLACE PROCEDURE sln.p_Project_SetLockStatus(ProjectID INT, IsLocked BOOLEAN, `User` VARCHAR(50))
	UPDATE sln.Project p SET p.LockedDate = IF(IsLocked, NOW(), NULL), p.LockedByUser = IF(IsLocked, `User`, NULL) WHERE p.ProjectID = ProjectID //

-- ---------------------------------------------------------------- Models
CREATE OR REPLACE PROCEDURE sln.p_Model_Get(ModelID INT)
	SELECT m.ModelID, m.ProjectID, m.ModelName, m.ModelDescription, m.CreatedDate, m.CreatedByUser, m.ModifiedDate, m.ModifiedByUser,
		m.ProdDemotionDate, m.ProdPromotionDate
	FROM sln.Model m WHERE m.ModelID = ModelID //

CREATE OR REPLACE PROCEDURE sln.p_Model_Add(ProjectID INT, ModelName VARCHAR(100), ModelDescription TEXT, ModelProperties TEXT, `User` VARCHAR(100), INOUT ModelID INT)
BEGIN
	IF TRIM(IFNULL(ModelName, '')) = '' OR EXISTS (SELECT 1 FROM sln.Model m WHERE m.ProjectID = ProjectID AND m.ModelName = ModelName AND m.DeletedDate IS NULL) THEN
		SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The model name is empty or already in use in this project.';
	END IF;
	INSERT INTO sln.Model (ProjectID, ModelName, ModelDescription, CreatedDate, CreatedByUser) VALUES (ProjectID, ModelName, ModelDescription, NOW(), `User`);
	SET ModelID = LAST_INSERT_ID();
	CALL sln.p_Properties_Save('Model', ModelID, ModelProperties, `User`);
END //

CREATE OR REPLACE PROCEDURE sln.p_Model_Update(ProjectID INT, ModelID INT, ModelName VARCHAR(100), ModelDescription TEXT, ModelProperties TEXT, `User` VARCHAR(100))
BEGIN
	IF TRIM(IFNULL(ModelName, '')) = '' OR EXISTS (SELECT 1 FROM sln.Model m WHERE m.ProjectID = ProjectID AND m.ModelName = ModelName AND m.DeletedDate IS NULL AND m.ModelID <> ModelID) THEN
		SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The model name is empty or already in use in this project.';
	END IF;
	UPDATE sln.Model m SET m.ModelName = ModelName, m.ModelDescription = ModelDescription, m.ModifiedDate = NOW(), m.ModifiedByUser = `User`
	WHERE m.ModelID = ModelID;
	CALL sln.p_Properties_Save('Model', ModelID, ModelProperties, `User`);
END //

CREATE OR REPLACE PROCEDURE sln.p_Model_Delete(ModelID INT, DeletePermanently BOOLEAN, `User` VARCHAR(100))
	IF IFNULL(DeletePermanently, 0) = 0 THEN
		UPDATE sln.Model m SET m.DeletedDate = NOW(), m.DeletedByUser = `User` WHERE m.ModelID = ModelID;
	ELSE
		CALL sln.p_Model_Purge(ModelID);
	END IF //

CREATE OR REPLACE PROCEDURE sln.p_Model_Copy(ProjectID INT, INOUT ModelID INT, `User` VARCHAR(100))
BEGIN
	DECLARE src INT DEFAULT ModelID;
	SET ProjectID = IFNULL(NULLIF(ProjectID, 0), (SELECT m.ProjectID FROM sln.Model m WHERE m.ModelID = src));
	INSERT INTO sln.Model (ProjectID, ModelName, ModelDescription, CreatedDate, CreatedByUser)
		SELECT ProjectID, IF(EXISTS (SELECT 1 FROM sln.Model x WHERE x.ProjectID = ProjectID AND x.ModelName = m.ModelName AND x.DeletedDate IS NULL),
			sln.f_CopyName('Model', ProjectID, m.ModelName), m.ModelName), m.ModelDescription, NOW(), `User`
		FROM sln.Model m WHERE m.ModelID = src;
	SET ModelID = LAST_INSERT_ID();
	-- New rows are inserted in the order of the old IDs, so old and new IDs pair up by rank.
	INSERT INTO sln.ModelActionGroup (ModelID, ParentGroupID, GroupName, GroupDescription, CreatedDate, CreatedByUser)
		SELECT ModelID, g.ParentGroupID, g.GroupName, g.GroupDescription, NOW(), `User` FROM sln.ModelActionGroup g WHERE g.ModelID = src ORDER BY g.GroupID;
	CREATE OR REPLACE TEMPORARY TABLE sln.tmp_GroupMap (OldID INT PRIMARY KEY, NewID INT) AS
		SELECT o.GroupID AS OldID, n.GroupID AS NewID
		FROM (SELECT g.GroupID, ROW_NUMBER() OVER (ORDER BY g.GroupID) r FROM sln.ModelActionGroup g WHERE g.ModelID = src) o
		JOIN (SELECT g.GroupID, ROW_NUMBER() OVER (ORDER BY g.GroupID) r FROM sln.ModelActionGroup g WHERE g.ModelID = ModelID) n ON n.r = o.r;
	UPDATE sln.ModelActionGroup g JOIN sln.tmp_GroupMap t ON t.OldID = g.ParentGroupID SET g.ParentGroupID = t.NewID WHERE g.ModelID = ModelID;
	INSERT INTO sln.ModelAction (ModelID, ActionID, ModelActionName, ModelActionDescription, ModelActionOrder, GroupID, CreatedDate, CreatedByUser, ModifiedDate, ModifiedByUser)
		SELECT ModelID, a.ActionID, a.ModelActionName, a.ModelActionDescription, a.ModelActionOrder, t.NewID, NOW(), IFNULL(`User`, ''), NOW(), `User`
		FROM sln.ModelAction a LEFT JOIN sln.tmp_GroupMap t ON t.OldID = a.GroupID WHERE a.ModelID = src ORDER BY a.ModelActionID;
	CREATE OR REPLACE TEMPORARY TABLE sln.tmp_ActionMap (OldID INT PRIMARY KEY, NewID INT) AS
		SELECT o.ModelActionID AS OldID, n.ModelActionID AS NewID
		FROM (SELECT a.ModelActionID, ROW_NUMBER() OVER (ORDER BY a.ModelActionID) r FROM sln.ModelAction a WHERE a.ModelID = src) o
		JOIN (SELECT a.ModelActionID, ROW_NUMBER() OVER (ORDER BY a.ModelActionID) r FROM sln.ModelAction a WHERE a.ModelID = ModelID) n ON n.r = o.r;
	INSERT INTO sln.ModelActionHierarchy (ModelID, ParentModelActionID, ChildModelActionID, ParentPosition)
		SELECT ModelID, p.NewID, c.NewID, h.ParentPosition FROM sln.ModelActionHierarchy h
		JOIN sln.tmp_ActionMap p ON p.OldID = h.ParentModelActionID JOIN sln.tmp_ActionMap c ON c.OldID = h.ChildModelActionID;
	INSERT INTO sln.ModelActionProperty (ModelActionID, ActionPropertyID, PropertyValue, ModifiedDate, ModifiedByUser)
		SELECT t.NewID, x.ActionPropertyID, x.PropertyValue, NOW(), `User` FROM sln.ModelActionProperty x JOIN sln.tmp_ActionMap t ON t.OldID = x.ModelActionID;
	INSERT INTO sln.ModelActionColumnInfo (ModelActionID, TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME, DATA_TYPE, COLUMN_DEFAULT, IS_NULLABLE, CHARACTER_MAXIMUM_LENGTH,
			NUMERIC_PRECISION, NUMERIC_PRECISION_RADIX, NUMERIC_SCALE, ALIAS_NAME, Prefix, Suffix)
		SELECT t.NewID, x.TABLE_SCHEMA, x.TABLE_NAME, x.COLUMN_NAME, x.DATA_TYPE, x.COLUMN_DEFAULT, x.IS_NULLABLE, x.CHARACTER_MAXIMUM_LENGTH,
			x.NUMERIC_PRECISION, x.NUMERIC_PRECISION_RADIX, x.NUMERIC_SCALE, x.ALIAS_NAME, x.Prefix, x.Suffix
		FROM sln.ModelActionColumnInfo x JOIN sln.tmp_ActionMap t ON t.OldID = x.ModelActionID ORDER BY x.ModelActionColumnInfoID;
	INSERT INTO sln.ModelActionExpression (ModelActionID, ColumnName, DisplyOrder, FunctionID, ParamExp)
		SELECT t.NewID, x.ColumnName, x.DisplyOrder, x.FunctionID, x.ParamExp FROM sln.ModelActionExpression x JOIN sln.tmp_ActionMap t ON t.OldID = x.ModelActionID;
	INSERT INTO sln.ModelParam (ModelID, ModelActionID, ParamID, ActionID, ParameterList)
		SELECT ModelID, t.NewID, x.ParamID, x.ActionID, x.ParameterList FROM sln.ModelParam x JOIN sln.tmp_ActionMap t ON t.OldID = x.ModelActionID;
	DROP TEMPORARY TABLE sln.tmp_GroupMap, sln.tmp_ActionMap;
	CALL sln.p_Owner_CopyChildren('Model', src, ModelID, `User`);
END //

CREATE OR REPLACE PROCEDURE sln.p_Model_GetProperties(ModelID INT, ModelPropertyID INT)
	SELECT m.ModelPropertyID, m.PropertyName, m.PropertyDisplayName, m.PropertyDataType, m.PropertyValueList AS PropertyValuesList,
		IFNULL(v.PropertyValue, m.PropertyDefaultValue) AS PropertyValue
	FROM meta.ModelProperty m LEFT JOIN sln.ModelProperty v ON v.ModelPropertyID = m.ModelPropertyID AND v.ModelID = ModelID
	WHERE ModelPropertyID IS NULL OR m.ModelPropertyID = ModelPropertyID ORDER BY m.ModelPropertyID //

CREATE OR REPLACE PROCEDURE sln.p_Model_GetActions(ModelID INT, INOUT ActionsCount INT)
BEGIN
	SELECT a.ModelActionID, a.ModelID, a.ActionID, ma.ActionName, a.ModelActionName, a.ModelActionDescription, a.ModelActionOrder,
		a.CreatedDate, a.CreatedByUser, IFNULL(a.GroupID, 0) AS GroupID
	FROM sln.ModelAction a JOIN meta.Action ma ON ma.ActionID = a.ActionID WHERE a.ModelID = ModelID ORDER BY a.ModelActionOrder;
	SET ActionsCount = (SELECT COUNT(*) FROM sln.ModelAction a WHERE a.ModelID = ModelID);
END //

CREATE OR REPLACE PROCEDURE sln.p_Model_GetGlobalAction(ModelID INT)
	SELECT a.ActionID, a.ModelID, a.ModelActionID, a.ModelActionName, a.ModelActionDescription, a.ModelActionOrder
	FROM sln.ModelAction a JOIN meta.Action ma ON ma.ActionID = a.ActionID WHERE a.ModelID = ModelID AND ma.ActionName = 'Global Action' //

-- Groups in tree order: every parent before its children.
CREATE OR REPLACE PROCEDURE sln.p_Model_GetGroups(ModelID INT, INOUT GroupsCount INT)
BEGIN
	WITH RECURSIVE t AS (
		SELECT g.GroupID, 0 AS Depth FROM sln.ModelActionGroup g WHERE g.ModelID = ModelID AND IFNULL(g.ParentGroupID, 0) = 0
		UNION ALL SELECT g.GroupID, t.Depth + 1 FROM sln.ModelActionGroup g JOIN t ON g.ParentGroupID = t.GroupID)
	SELECT g.GroupID, g.GroupName, g.ModelID, g.GroupDescription, IFNULL(g.ParentGroupID, 0) AS ParentGroupID
	FROM t JOIN sln.ModelActionGroup g ON g.GroupID = t.GroupID ORDER BY t.Depth, g.GroupID;
	SET GroupsCount = (SELECT COUNT(*) FROM sln.ModelActionGroup g WHERE g.ModelID = ModelID);
END //

-- ---------------------------------------------------------------- Settings
-- T0 the groups, T1 every setting with its value at each level given (NULL with no row); an inherited
-- row shows the value of the level above, and Global falls back to the defaults.
CREATE OR REPLACE PROCEDURE sln.p_Insight_GetSettings(ModelID INT, ProjectID INT, SolutionID INT)
BEGIN
	SELECT g.SettingGroupID, g.Name, IFNULL(h.ParentGroupID, 0) AS ParentGroupID
	FROM meta.SettingGroup g LEFT JOIN meta.SettingGroupHierarchy h ON h.ChildGroupID = g.SettingGroupID
	ORDER BY IFNULL(h.ParentGroupID, 0), g.DisplayOrder;
	CREATE OR REPLACE TEMPORARY TABLE sln.tmp_Settings (MetaSettingID INT, GroupID INT, Name VARCHAR(100), ValueList TEXT, DefaultValue VARCHAR(100), TwoPartValue VARCHAR(100),
		ModelValue VARCHAR(100), ModelInherited BOOLEAN, ModelTwoPart VARCHAR(100), ProjectValue VARCHAR(100), ProjInherited BOOLEAN, ProjectTwoPart VARCHAR(100),
		SolutionValue VARCHAR(100), SolInherited BOOLEAN, SolutionTwoPart VARCHAR(100), GlobalValue VARCHAR(100), GlobalTwoPart VARCHAR(100), DataType VARCHAR(20), SortKey INT);
	INSERT INTO sln.tmp_Settings (MetaSettingID, GroupID, Name, ValueList, DefaultValue, TwoPartValue, GlobalValue, GlobalTwoPart, DataType, SortKey)
		SELECT s.MetaSettingID, s.GroupID, s.Name, s.ValueList, s.DefaultValue, s.TwoPartValue, IFNULL(v.Value, s.DefaultValue), IFNULL(v.TwoPartValue, s.TwoPartValue),
			s.DataType, s.GroupID * 1000 + s.DisplayOrder
		FROM meta.Setting s LEFT JOIN sln.SettingValue v ON v.MetaSettingID = s.MetaSettingID AND v.SettingLevel = 0;
	IF SolutionID IS NOT NULL THEN
		UPDATE sln.tmp_Settings t LEFT JOIN sln.SettingValue v ON v.MetaSettingID = t.MetaSettingID AND v.SettingLevel = 1 AND v.SolutionID = SolutionID
		SET t.SolInherited = v.IsInherited, t.SolutionValue = IF(v.IsInherited, t.GlobalValue, v.Value),
			t.SolutionTwoPart = IF(v.IsInherited, t.GlobalTwoPart, v.TwoPartValue);
	END IF;
	IF ProjectID IS NOT NULL THEN
		UPDATE sln.tmp_Settings t LEFT JOIN sln.SettingValue v ON v.MetaSettingID = t.MetaSettingID AND v.SettingLevel = 2 AND v.ProjectID = ProjectID
		SET t.ProjInherited = v.IsInherited, t.ProjectValue = IF(v.IsInherited, IFNULL(t.SolutionValue, t.GlobalValue), v.Value),
			t.ProjectTwoPart = IF(v.IsInherited, IFNULL(t.SolutionTwoPart, t.GlobalTwoPart), v.TwoPartValue);
	END IF;
	IF ModelID IS NOT NULL THEN
		UPDATE sln.tmp_Settings t LEFT JOIN sln.SettingValue v ON v.MetaSettingID = t.MetaSettingID AND v.SettingLevel = 3 AND v.ModelID = ModelID
		SET t.ModelInherited = v.IsInherited, t.ModelValue = IF(v.IsInherited, IFNULL(t.ProjectValue, t.GlobalValue), v.Value),
			t.ModelTwoPart = IF(v.IsInherited, IFNULL(t.ProjectTwoPart, t.GlobalTwoPart), v.TwoPartValue);
	END IF;
	SELECT t.MetaSettingID, t.GroupID, t.Name, t.ValueList, t.DefaultValue, t.TwoPartValue, t.ModelValue, t.ModelInherited, t.ModelTwoPart,
		t.ProjectValue, t.ProjInherited, t.ProjectTwoPart, t.SolutionValue, t.SolInherited, t.SolutionTwoPart, t.GlobalValue, t.GlobalTwoPart, t.DataType
	FROM sln.tmp_Settings t ORDER BY t.SortKey;
	DROP TEMPORARY TABLE sln.tmp_Settings;
END //

-- Add and Update both write the row of (setting, level, owner).
CREATE OR REPLACE PROCEDURE sln.p_Insight_Setting_Update(SettingID INT, SolutionID INT, ProjectID INT, ModelID INT, Value VARCHAR(100), TwoPartValue VARCHAR(100),
	IsInherited BOOLEAN, Level INT)
	INSERT INTO sln.SettingValue (MetaSettingID, SettingLevel, SolutionID, ProjectID, ModelID, Value, TwoPartValue, IsInherited, ModifiedDate)
	VALUES (SettingID, Level, IF(Level = 1, SolutionID, NULL), IF(Level = 2, ProjectID, NULL), IF(Level = 3, ModelID, NULL), Value, TwoPartValue, IFNULL(IsInherited, 0), NOW())
	ON DUPLICATE KEY UPDATE Value = VALUES(Value), TwoPartValue = VALUES(TwoPartValue), IsInherited = VALUES(IsInherited), ModifiedDate = NOW() //

CREATE OR REPLACE PROCEDURE sln.p_Insight_Setting_Add(SettingID INT, SolutionID INT, ProjectID INT, ModelID INT, Value VARCHAR(100), TwoPartValue VARCHAR(100),
	IsInherited BOOLEAN, Level INT)
	CALL sln.p_Insight_Setting_Update(SettingID, SolutionID, ProjectID, ModelID, Value, TwoPartValue, IsInherited, Level) //

-- ---------------------------------------------------------------- Connections
CREATE OR REPLACE PROCEDURE sln.p_Connection_GetConnectionNames()
	SELECT c.ConnectionName FROM sln.Connection c ORDER BY c.ConnectionName //

CREATE OR REPLACE PROCEDURE sln.p_Connection_Get(ConnectionName VARCHAR(50))
	SELECT c.ConnectionID, c.ConnectionName, c.ConnectionType, c.DataProvider, c.DataSource, c.InitialCatalog, c.AuthUsername, c.AuthPassword
	FROM sln.Connection c WHERE c.ConnectionName = ConnectionName //

CREATE OR REPLACE PROCEDURE sln.p_Connection_Add(ConnectionName VARCHAR(50), ConnectionType VARCHAR(50), DataSource VARCHAR(256), DataProvider VARCHAR(100),
	InitialCatalog VARCHAR(256), AuthUsername VARCHAR(128), AuthPassword VARCHAR(256), INOUT ConnectionID INT)
BEGIN
	INSERT INTO sln.Connection (ConnectionName, ConnectionType, DataSource, DataProvider, InitialCatalog, AuthUsername, AuthPassword)
	VALUES (ConnectionName, ConnectionType, DataSource, DataProvider, InitialCatalog, AuthUsername, AuthPassword);
	SET ConnectionID = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE sln.p_Connection_Update(ConnectionName VARCHAR(50), ConnectionType VARCHAR(50), DataSource VARCHAR(256), DataProvider VARCHAR(100),
	InitialCatalog VARCHAR(256), AuthUsername VARCHAR(128), AuthPassword VARCHAR(256), INOUT ConnectionID INT)
	UPDATE sln.Connection c SET c.ConnectionName = ConnectionName, c.ConnectionType = ConnectionType, c.DataSource = DataSource, c.DataProvider = DataProvider,
		c.InitialCatalog = InitialCatalog, c.AuthUsername = AuthUsername, c.AuthPassword = AuthPassword, c.ModifiedDate = NOW()
	WHERE c.ConnectionID = ConnectionID //

CREATE OR REPLACE PROCEDURE sln.p_Connection_Delete(ConnectionID INT)
	DELETE c FROM sln.Connection c WHERE c.ConnectionID = ConnectionID //

DELIMITER ;
