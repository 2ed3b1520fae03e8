-- Procedures for parameters (Global 0, Solution 1, Project 2, Model 3), their use by model actions,
-- scenarios with their parameter values, execution statistics and the parameter type lists.
DELIMITER //

CREATE OR REPLACE FUNCTION sln.f_LevelNo(lvl VARCHAR(10)) RETURNS INT DETERMINISTIC
	RETURN CASE lvl WHEN 'Model' THEN 3 WHEN 'Project' THEN 2 WHEN 'Solution' THEN 1 ELSE 0 END //

-- The value a parameter has for an owner: its own value, or, when it is inherited or absent there,
-- the value one level up, up to Global.
CREATE OR REPLACE FUNCTION sln.f_ParamValue(lvl INT, ownerID INT, nm VARCHAR(50)) RETURNS VARCHAR(100) READS SQL DATA
BEGIN
	DECLARE v VARCHAR(100);
	DECLARE inh, n INT;
	LOOP
		SELECT MAX(p.Value), MAX(IFNULL(p.Inherited, 0)), COUNT(*) INTO v, inh, n FROM sln.Param p WHERE p.ParamLevel = lvl AND p.OwnerID = ownerID AND p.Name = nm;
		IF (n > 0 AND inh = 0) OR lvl <= 0 THEN RETURN v; END IF;
		SET ownerID = sln.f_ParentID(lvl, ownerID), lvl = lvl - 1;
	END LOOP;
END //

-- The parameters owned at one level, with the same-name values of the levels above.
CREATE OR REPLACE PROCEDURE sln.p_Param_List(lvl INT, ownerID INT)
BEGIN
	DECLARE prj INT DEFAULT IF(lvl = 3, sln.f_ParentID(3, ownerID), NULL);
	DECLARE sol INT DEFAULT CASE lvl WHEN 3 THEN sln.f_ParentID(2, prj) WHEN 2 THEN sln.f_ParentID(2, ownerID) END;
	SELECT p.ParamID AS ID, p.Name, p.Description, p.DataType, p.ModelID, p.ProjectID, p.SolutionID, sln.f_ParamValue(lvl, ownerID, p.Name) AS ModelValue,
		p.Inherited, p.TypeID, sln.f_ParamValue(0, 0, p.Name) AS GlobalValue,
		pp.Inherited AS ProjectInherited, IF(prj IS NULL, NULL, sln.f_ParamValue(2, prj, p.Name)) AS ProjectValue,
		sp.Inherited AS SolutionInherited, IF(sol IS NULL, NULL, sln.f_ParamValue(1, sol, p.Name)) AS SolutionValue
	FROM sln.Param p
	LEFT JOIN sln.Param pp ON pp.ParamLevel = 2 AND pp.OwnerID = prj AND pp.Name = p.Name
	LEFT JOIN sln.Param sp ON sp.ParamLevel = 1 AND sp.OwnerID = sol AND sp.Name = p.Name
	WHERE p.ParamLevel = lvl AND p.OwnerID = ownerID ORDER BY p.TypeID, p.Name;
END //

CREATE OR REPLACE PROCEDURE sln.p_Solution_GetAllParameters(SolutionID INT) CALL sln.p_Param_List(1, SolutionID) //
CREATE OR REPLACE PROCEDURE sln.p_Project_GetAllParameters(ProjectID INT) CALL sln.p_Param_List(2, ProjectID) //
CREATE OR REPLACE PROCEDURE sln.p_Model_GetAllParameters(ModelID INT) CALL sln.p_Param_List(3, ModelID) //

-- @ID is the parent owner of a new parameter at @Level: a project for 'Model', a solution for 'Project'.
CREATE OR REPLACE PROCEDURE sln.p_Param_GetAllLevels(ParamName VARCHAR(50), ID INT, Level VARCHAR(10))
BEGIN
	DECLARE lvl INT DEFAULT sln.f_LevelNo(Level);
	DECLARE prj INT DEFAULT IF(lvl = 3, ID, NULL);
	DECLARE sol INT DEFAULT CASE lvl WHEN 3 THEN sln.f_ParentID(2, ID) WHEN 2 THEN NULLIF(ID, 0) END;
	CREATE OR REPLACE TEMPORARY TABLE sln.tmp_Levels (ProjectInherited BOOLEAN, ProjectValue VARCHAR(100), SolutionInherited BOOLEAN, SolutionValue VARCHAR(100), GlobalValue VARCHAR(100));
	INSERT INTO sln.tmp_Levels VALUES (
		(SELECT p.Inherited FROM sln.Param p WHERE p.ParamLevel = 2 AND p.OwnerID = prj AND p.Name = ParamName), IF(prj IS NULL, NULL, sln.f_ParamValue(2, prj, ParamName)),
		(SELECT p.Inherited FROM sln.Param p WHERE p.ParamLevel = 1 AND p.OwnerID = sol AND p.Name = ParamName), IF(sol IS NULL, NULL, sln.f_ParamValue(1, sol, ParamName)),
		sln.f_ParamValue(0, 0, ParamName));
	SELECT * FROM sln.tmp_Levels;
	DROP TEMPORARY TABLE sln.tmp_Levels;
END //

-- The owner is the most specific level given (an ID above 0).
CREATE OR REPLACE PROCEDURE sln.p_Param_Add(Name VARCHAR(50), Description VARCHAR(100), DataType VARCHAR(10), TypeId SMALLINT, Value VARCHAR(100),
	ModelId INT, ProjectId INT, SolutionId INT, Inherited BOOLEAN, OUT ParamId INT)
BEGIN
	SET ModelId = NULLIF(ModelId, 0), ProjectId = IF(ModelId IS NULL, NULLIF(ProjectId, 0), NULL);
	SET SolutionId = IF(ModelId IS NULL AND ProjectId IS NULL, NULLIF(SolutionId, 0), NULL);
	INSERT INTO sln.Param (Name, Description, DataType, TypeID, Value, ModelID, ProjectID, SolutionID, Inherited)
	VALUES (Name, Description, DataType, TypeId, Value, ModelId, ProjectId, SolutionId, IFNULL(Inherited, 0));
	SET ParamId = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE sln.p_Param_Get(ParamId INT)
	SELECT p.ParamID AS ID, p.Name, p.Description, p.DataType, p.TypeID, t.ParamType, p.Value AS ModelValue, p.Inherited, p.ModelID, p.ProjectID, p.SolutionID
	FROM sln.Param p LEFT JOIN meta.ParamType t ON t.ParamTypeID = p.TypeID WHERE p.ParamID = ParamId //

CREATE OR REPLACE PROCEDURE sln.p_Param_Update(ParamId INT, Name VARCHAR(50), Description VARCHAR(100), DataType VARCHAR(10), TypeId SMALLINT, Value VARCHAR(100), Inherited BOOLEAN)
	UPDATE sln.Param p SET p.Name = Name, p.Description = Description, p.DataType = DataType, p.TypeID = TypeId, p.Value = Value,
		p.Inherited = IFNULL(Inherited, 0), p.ModifiedDate = NOW()
	WHERE p.ParamID = ParamId //

CREATE OR REPLACE PROCEDURE sln.p_Param_Delete(ParamId INT, Level VARCHAR(10))
BEGIN
	DELETE x FROM sln.ModelParam x WHERE x.ParamID = ParamId;
	DELETE x FROM sln.ScenarioParam x WHERE x.ParamID = ParamId;
	DELETE x FROM sln.Param x WHERE x.ParamID = ParamId;
END //

CREATE OR REPLACE PROCEDURE sln.p_Param_GetGlobal()
	SELECT p.ParamID AS ID, p.Name, p.Description, p.DataType, p.Value AS ModelValue, p.TypeID
	FROM sln.Param p WHERE p.ParamLevel = 0 ORDER BY p.TypeID, p.Name //

-- The value a parameter at @ParamLevel of owner @ID would inherit from the level above.
CREATE OR REPLACE PROCEDURE sln.p_Param_GetDerivedValue(ID INT, ParamName VARCHAR(50), ParamLevel VARCHAR(10), OUT ParamValue VARCHAR(100), ParentID INT)
BEGIN
	DECLARE lvl INT DEFAULT sln.f_LevelNo(ParamLevel);
	SET ParamValue = sln.f_ParamValue(GREATEST(lvl - 1, 0), IFNULL(ParentID, sln.f_ParentID(lvl, ID)), ParamName);
END //

CREATE OR REPLACE PROCEDURE sln.p_Param_CheckIfUsed(ParamID INT, OUT Used BOOLEAN)
	SET Used = EXISTS (SELECT 1 FROM sln.ModelParam x WHERE x.ParamID = ParamID) OR EXISTS (SELECT 1 FROM sln.ScenarioParam x WHERE x.ParamID = ParamID) //

-- Whether a parameter of that name exists on any level above.
CREATE OR REPLACE PROCEDURE sln.p_Param_IsInheritable(ParamLevel VARCHAR(10), ParentID INT, ParamName VARCHAR(50), OUT Inheritable BOOLEAN)
BEGIN
	DECLARE lvl INT DEFAULT sln.f_LevelNo(ParamLevel) - 1;
	SET Inheritable = FALSE;
	WHILE lvl >= 0 AND NOT Inheritable DO
		SET Inheritable = EXISTS (SELECT 1 FROM sln.Param p WHERE p.ParamLevel = lvl AND p.OwnerID = IFNULL(ParentID, 0) AND p.Name = ParamName);
		SET ParentID = sln.f_ParentID(lvl, ParentID), lvl = lvl - 1;
	END WHILE;
END //

-- The parameters a model's actions use, at whatever level they are defined.
CREATE OR REPLACE PROCEDURE sln.p_Model_GetParameters(ModelID INT)
	SELECT p.ParamID AS ID, p.Name, p.DataType, p.ModelID, p.ProjectID, p.SolutionID, sln.f_ParamValue(p.ParamLevel, p.OwnerID, p.Name) AS ModelValue, p.Inherited
	FROM sln.Param p WHERE p.ParamID IN (SELECT mp.ParamID FROM sln.ModelParam mp WHERE mp.ModelID = ModelID) ORDER BY p.Name //

-- The parameters visible to a model, the nearest level first, of one data type and type (0 or unknown: all).
CREATE OR REPLACE PROCEDURE sln.p_Parameters_Get(DataType VARCHAR(50), ModelActionID INT, ModelID INT, TypeID INT)
BEGIN
	DECLARE m INT DEFAULT IFNULL(NULLIF(ModelID, 0), (SELECT a.ModelID FROM sln.ModelAction a WHERE a.ModelActionID = ModelActionID));
	DECLARE prj INT DEFAULT sln.f_ParentID(3, m);
	DECLARE sol INT DEFAULT sln.f_ParentID(2, prj);
	SELECT v.ParamID AS ID, v.Name, v.Description, v.DataType, v.TypeID, sln.f_ParamValue(v.ParamLevel, v.OwnerID, v.Name) AS ModelValue
	FROM (SELECT p.*, ROW_NUMBER() OVER (PARTITION BY p.Name ORDER BY p.ParamLevel DESC) AS r FROM sln.Param p
		WHERE (p.ParamLevel = 3 AND p.OwnerID = m) OR (p.ParamLevel = 2 AND p.OwnerID = prj) OR (p.ParamLevel = 1 AND p.OwnerID = sol) OR p.ParamLevel = 0) v
	WHERE v.r = 1 AND v.DataType = DataType
		AND (IFNULL(TypeID, 0) = 0 OR v.TypeID = TypeID OR NOT EXISTS (SELECT 1 FROM meta.ParamType t WHERE t.ParamTypeID = TypeID))
	ORDER BY v.Name;
END //

-- ---------------------------------------------------------------- Model parameters
-- Replaces the action's links by the IDs in @ParameterList ("3,7,"), or @ParamID when it is empty.
CREATE OR REPLACE PROCEDURE sln.p_ModelParam_Add(ModelID INT, ParamID INT, ModelActionID INT, ParameterList TEXT, ActionID INT)
BEGIN
	DECLARE lst TEXT DEFAULT IF(TRIM(IFNULL(ParameterList, '')) = '', ParamID, ParameterList);
	DECLARE item VARCHAR(20);
	DELETE x FROM sln.ModelParam x WHERE x.ModelActionID = ModelActionID;
	WHILE IFNULL(lst, '') <> '' DO
		SET item = TRIM(SUBSTRING_INDEX(lst, ',', 1));
		SET lst = IF(LOCATE(',', lst) > 0, SUBSTRING(lst, LOCATE(',', lst) + 1), '');
		IF item <> '' THEN
			INSERT IGNORE INTO sln.ModelParam (ModelID, ModelActionID, ParamID, ActionID, ParameterList) VALUES (ModelID, ModelActionID, item, ActionID, ParameterList);
		END IF;
	END WHILE;
END //

CREATE OR REPLACE PROCEDURE sln.p_ModelParam_Delete(ModelActionID INT)
	DELETE x FROM sln.ModelParam x WHERE x.ModelActionID = ModelActionID //

-- ---------------------------------------------------------------- Scenarios (@Mode 1 Add, 2 Update, 3 Delete)
CREATE OR REPLACE PROCEDURE sln.p_Scenario_AddUpdate(INOUT ScenarioID INT, ModelID INT, ScenarioName TEXT, Mode INT)
BEGIN
	IF Mode = 1 THEN
		INSERT INTO sln.Scenario (ModelID, ScenarioName, CreatedDate) VALUES (ModelID, ScenarioName, NOW());
		SET ScenarioID = LAST_INSERT_ID();
	ELSEIF Mode = 2 THEN
		UPDATE sln.Scenario s SET s.ModelID = ModelID, s.ScenarioName = ScenarioName, s.ModifiedDate = NOW() WHERE s.ScenarioID = ScenarioID;
	ELSEIF Mode = 3 THEN
		DELETE x FROM sln.ScenarioParam x WHERE x.ScenarioID = ScenarioID;
		DELETE x FROM sln.Scenario x WHERE x.ScenarioID = ScenarioID;
	END IF;
END //

CREATE OR REPLACE PROCEDURE sln.p_Scenarios_Get(ProjectID INT)
	SELECT s.ScenarioID, s.ModelID, s.ScenarioName FROM sln.Scenario s JOIN sln.Model m ON m.ModelID = s.ModelID
	WHERE m.ProjectID = ProjectID AND m.DeletedDate IS NULL ORDER BY s.ScenarioName //

-- Add and Update both store the value.
CREATE OR REPLACE PROCEDURE sln.p_ScenarioParam_AddUpdate(INOUT ScenarioID INT, ParamID INT, ParamValue TEXT, Mode INT)
	IF Mode = 3 THEN
		DELETE x FROM sln.ScenarioParam x WHERE x.ScenarioID = ScenarioID AND x.ParamID = ParamID;
	ELSE
		INSERT INTO sln.ScenarioParam (ScenarioID, ParamID, ParamValue) VALUES (ScenarioID, ParamID, ParamValue)
		ON DUPLICATE KEY UPDATE ParamValue = VALUES(ParamValue);
	END IF //

CREATE OR REPLACE PROCEDURE sln.p_ScenarioParameters_Get(ProjectID INT)
	SELECT s.ScenarioID, s.ScenarioName, m.ModelName, sp.ParamID, p.Name, p.DataType, sp.ParamValue
	FROM sln.Scenario s JOIN sln.Model m ON m.ModelID = s.ModelID
	LEFT JOIN sln.ScenarioParam sp ON sp.ScenarioID = s.ScenarioID LEFT JOIN sln.Param p ON p.ParamID = sp.ParamID
	WHERE m.ProjectID = ProjectID AND m.DeletedDate IS NULL ORDER BY s.ScenarioID, p.Name //

CREATE OR REPLACE PROCEDURE sln.p_ScenarioParam_Get(ScenarioID INT)
	SELECT sp.ParamID, p.Name, p.DataType, sp.ParamValue FROM sln.ScenarioParam sp JOIN sln.Param p ON p.ParamID = sp.ParamID
	WHERE sp.ScenarioID = ScenarioID ORDER BY p.Name //

-- ---------------------------------------------------------------- Statistics
CREATE OR REPLACE PROCEDURE sln.p_ActionStatistics_Add(ModelID INT, INOUT StatisticsID INT, ExecutionStatus TEXT, ExecutionException TEXT,
	ExecutionStartDate DATETIME, ExecutionEndDate DATETIME, PackageRunID VARCHAR(36), PackageName VARCHAR(260))
BEGIN
	INSERT INTO sln.ActionStatistics (ModelID, ExecutionStatus, ExecutionException, ExecutionStartDate, ExecutionEndDate, PackageRunID, PackageName)
	VALUES (ModelID, ExecutionStatus, ExecutionException, ExecutionStartDate, ExecutionEndDate, PackageRunID, PackageName);
	SET StatisticsID = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE sln.p_ActionStatisticsDetail_Add(StatisticsID INT, StatisticsActionName VARCHAR(260), Value INT)
	INSERT INTO sln.ActionStatisticsDetail (StatisticsID, StatisticsActionName, Value) VALUES (StatisticsID, StatisticsActionName, Value) //

-- ---------------------------------------------------------------- Type lists
CREATE OR REPLACE PROCEDURE meta.p_ParamType_GetAll()
	SELECT t.ParamTypeID, t.ParamType FROM meta.ParamType t ORDER BY t.ParamTypeID //

-- Row 1 must be varchar: the parameter dialog picks it for a new parameter.
CREATE OR REPLACE PROCEDURE meta.p_DataType_GetParameterDataTypes()
	SELECT d.ID, d.DataType, d.IsSupported, d.TypeID AS TypeId, d.NullExp FROM meta.DataType d WHERE d.IsParameterType = 1 ORDER BY d.ParamSortOrder //

CREATE OR REPLACE PROCEDURE meta.p_Action_GetAll()
	SELECT a.ActionID, a.ActionName, a.ActionDescription, a.CreatedDate, a.ModifiedDate FROM meta.Action a ORDER BY a.ActionID //

DELIMITER ;
