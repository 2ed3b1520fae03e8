-- What feeds the package engine: scenarios (facets, their hierarchy and properties) built from a
-- model's actions, read back by scn.p_Scenario_Get and scn.p_FacetHierarchy_Get; preview state.
DELIMITER //

-- Adds one facet under pParent (0 = root) with its Name and the properties mapped from the
-- action; pSide 1 or 2 picks the left or right sort of a Join or Union.
DROP PROCEDURE IF EXISTS scn.p_Facet_Add//
CREATE PROCEDURE scn.p_Facet_Add(IN pScenarioID INT, IN pFacetID TINYINT UNSIGNED, IN pModelActionID INT,
	IN pName VARCHAR(200), IN pParent INT, IN pSide INT, OUT pScnFacetID INT)
BEGIN
	INSERT INTO scn.Facet (ScenarioID, FacetID, ModelActionID, FacetInstanceName) VALUES (pScenarioID, pFacetID, pModelActionID, pName);
	SET pScnFacetID = LAST_INSERT_ID();
	IF pParent IS NOT NULL THEN
		INSERT INTO scn.FacetHierarchy (ScenarioID, ChildScnFacetID, ParentScnFacetID, ParentSeq) VALUES (pScenarioID, pScnFacetID, pParent, 1);
	END IF;
	INSERT INTO scn.FacetProperty (ScnFacetID, FacetPropertyID, PropertyValue) VALUES (pScnFacetID, 1, pName);
	INSERT INTO scn.FacetProperty (ScnFacetID, FacetPropertyID, PropertyValue)
	SELECT pScnFacetID, CASE WHEN pSide = 0 THEN afp.FacetPropertyID ELSE 2 END, p.PropertyValue
	FROM sln.ModelAction ma
	JOIN meta.Action a ON a.ActionID = ma.ActionID
	JOIN meta.ActionFacetProperty afp ON afp.ActionName = a.ActionName AND afp.FacetID = pFacetID
	JOIN meta.ActionProperty ap ON ap.ActionID = ma.ActionID AND ap.PropertyName = afp.ActionPropertyName
	JOIN sln.ModelActionProperty p ON p.ModelActionID = ma.ModelActionID AND p.ActionPropertyID = ap.ActionPropertyID
	WHERE ma.ModelActionID = pModelActionID AND p.PropertyValue <> '' AND (pSide = 0 OR afp.FacetPropertyID = pSide + 1);
END//

-- Starts a new scenario for the model, dropping the previous one of the same kind.
DROP PROCEDURE IF EXISTS scn.p_Scenario_Start//
CREATE PROCEDURE scn.p_Scenario_Start(IN pModelID INT, IN pIsPreview BOOLEAN, IN pPreviewOption INT, IN pSrcModelActionID INT, OUT pScenarioID INT)
BEGIN
	DELETE fp FROM scn.FacetProperty fp JOIN scn.Facet f ON f.ScnFacetID = fp.ScnFacetID JOIN scn.Scenario s ON s.ScenarioID = f.ScenarioID
	WHERE s.ModelID = pModelID AND s.IsPreview = pIsPreview;
	DELETE h FROM scn.FacetHierarchy h JOIN scn.Scenario s ON s.ScenarioID = h.ScenarioID WHERE s.ModelID = pModelID AND s.IsPreview = pIsPreview;
	DELETE f FROM scn.Facet f JOIN scn.Scenario s ON s.ScenarioID = f.ScenarioID WHERE s.ModelID = pModelID AND s.IsPreview = pIsPreview;
	DELETE sa FROM scn.ScenarioAction sa JOIN scn.Scenario s ON s.ScenarioID = sa.ScenarioID WHERE s.ModelID = pModelID AND s.IsPreview = pIsPreview;
	DELETE sp FROM scn.Param sp JOIN scn.Scenario s ON s.ScenarioID = sp.ScenarioID WHERE s.ModelID = pModelID AND s.IsPreview = pIsPreview;
	DELETE s FROM scn.Scenario s WHERE s.ModelID = pModelID AND s.IsPreview = pIsPreview;
	INSERT INTO scn.Scenario (ModelID, IsPreview, PreviewOption, SrcModelActionID, BuildStartDate)
	VALUES (pModelID, pIsPreview, pPreviewOption, pSrcModelActionID, NOW());
	SET pScenarioID = LAST_INSERT_ID();
END//

-- Builds the facets of the scenario's actions (scn.ScenarioAction), parents before children:
-- Package, Data Flow Task, then per action its facet(s); a source or destination sits under its
-- OLE DB connection, Join and Union sort each input first, logged actions get a Row Count and an
-- action feeding several others a Multicast.
DROP PROCEDURE IF EXISTS scn.p_Scenario_Build//
CREATE PROCEDURE scn.p_Scenario_Build(IN pScenarioID INT)
BEGIN
	DECLARE vModelID, vAct, vPkg, vFlow, vConn, vLeft, vRight, vMain, vOut INT;
	DECLARE vFacetID TINYINT UNSIGNED;
	DECLARE vName VARCHAR(100);
	SELECT s.ModelID INTO vModelID FROM scn.Scenario s WHERE s.ScenarioID = pScenarioID;
	SET vName = (SELECT ma.ModelActionName FROM scn.ScenarioAction sa
		JOIN sln.ModelAction ma ON ma.ModelActionID = sa.ModelActionID
		JOIN meta.Action a ON a.ActionID = ma.ActionID JOIN meta.ActionFacet af ON af.ActionName = a.ActionName
		WHERE sa.ScenarioID = pScenarioID AND af.FacetID <> 4
		AND (SELECT COUNT(*) FROM sln.ModelActionHierarchy h WHERE h.ChildModelActionID = ma.ModelActionID) < IF(af.FacetID IN (13, 14), 2, 1)
		ORDER BY ma.ModelActionOrder LIMIT 1);
	IF vName IS NOT NULL THEN
		SET vName = CONCAT('The source of action ', vName, ' is missing.');
		SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = vName;
	END IF;

	CALL scn.p_Facet_Add(pScenarioID, 1, NULL, 'Package', 0, 0, vPkg);
	CALL scn.p_Facet_Add(pScenarioID, 2, NULL, 'Data Flow Task', vPkg, 0, vFlow);
	build: LOOP
		SET vAct = (SELECT sa.ModelActionID FROM scn.ScenarioAction sa JOIN sln.ModelAction ma ON ma.ModelActionID = sa.ModelActionID
			WHERE sa.ScenarioID = pScenarioID AND sa.OutScnFacetID IS NULL
			AND NOT EXISTS (SELECT 1 FROM sln.ModelActionHierarchy h JOIN scn.ScenarioAction p ON p.ScenarioID = pScenarioID AND p.ModelActionID = h.ParentModelActionID
				WHERE h.ChildModelActionID = sa.ModelActionID AND p.OutScnFacetID IS NULL)
			ORDER BY ma.ModelActionOrder, ma.ModelActionID LIMIT 1);
		IF vAct IS NULL THEN LEAVE build; END IF;
		SELECT af.FacetID, ma.ModelActionName INTO vFacetID, vName FROM sln.ModelAction ma
			JOIN meta.Action a ON a.ActionID = ma.ActionID JOIN meta.ActionFacet af ON af.ActionName = a.ActionName
			WHERE ma.ModelActionID = vAct;
		SELECT p.OutScnFacetID INTO vOut FROM sln.ModelActionHierarchy h
			JOIN scn.ScenarioAction p ON p.ScenarioID = pScenarioID AND p.ModelActionID = h.ParentModelActionID
			WHERE h.ChildModelActionID = vAct ORDER BY h.ParentPosition LIMIT 1;
		IF vFacetID = 4 THEN
			CALL scn.p_Facet_Add(pScenarioID, 3, vAct, vName, vFlow, 0, vConn);
			CALL scn.p_Facet_Add(pScenarioID, 4, vAct, vName, vConn, 0, vMain);
		ELSEIF vFacetID = 5 THEN
			CALL scn.p_Facet_Add(pScenarioID, 3, vAct, vName, vOut, 0, vConn);
			CALL scn.p_Facet_Add(pScenarioID, 5, vAct, vName, vConn, 0, vMain);
		ELSEIF vFacetID IN (13, 14) THEN
			CALL scn.p_Facet_Add(pScenarioID, 6, vAct, CONCAT(vName, ' Sort Left'), vOut, 1, vLeft);
			SELECT p.OutScnFacetID INTO vOut FROM sln.ModelActionHierarchy h
				JOIN scn.ScenarioAction p ON p.ScenarioID = pScenarioID AND p.ModelActionID = h.ParentModelActionID
				WHERE h.ChildModelActionID = vAct ORDER BY h.ParentPosition LIMIT 1, 1;
			CALL scn.p_Facet_Add(pScenarioID, 6, vAct, CONCAT(vName, ' Sort Right'), vOut, 2, vRight);
			CALL scn.p_Facet_Add(pScenarioID, vFacetID, vAct, vName, vLeft, 0, vMain);
			INSERT INTO scn.FacetHierarchy (ScenarioID, ChildScnFacetID, ParentScnFacetID, ParentSeq) VALUES (pScenarioID, vMain, vRight, 2);
		ELSE
			CALL scn.p_Facet_Add(pScenarioID, vFacetID, vAct, vName, NULL, 0, vMain);
			INSERT INTO scn.FacetHierarchy (ScenarioID, ChildScnFacetID, ParentScnFacetID, ParentSeq)
			SELECT pScenarioID, vMain, p.OutScnFacetID, h.ParentPosition FROM sln.ModelActionHierarchy h
			JOIN scn.ScenarioAction p ON p.ScenarioID = pScenarioID AND p.ModelActionID = h.ParentModelActionID
			WHERE h.ChildModelActionID = vAct;
		END IF;
		SET vOut = vMain;
		IF vFacetID <> 5 AND EXISTS (SELECT 1 FROM sln.ModelActionProperty p JOIN meta.ActionProperty ap ON ap.ActionPropertyID = p.ActionPropertyID
			WHERE p.ModelActionID = vAct AND ap.PropertyName = 'LogStatistics' AND p.PropertyValue IN ('Log', 'Default Log')) THEN
			CALL scn.p_Facet_Add(pScenarioID, 9, vAct, CONCAT(vName, ' Row Count'), vOut, 0, vOut);
		END IF;
		IF (SELECT COUNT(*) FROM sln.ModelActionHierarchy h JOIN scn.ScenarioAction c ON c.ScenarioID = pScenarioID AND c.ModelActionID = h.ChildModelActionID
			WHERE h.ParentModelActionID = vAct) > 1 THEN
			CALL scn.p_Facet_Add(pScenarioID, 11, vAct, CONCAT(vName, ' Multicast'), vOut, 0, vOut);
		END IF;
		UPDATE scn.ScenarioAction sa SET sa.OutScnFacetID = vOut WHERE sa.ScenarioID = pScenarioID AND sa.ModelActionID = vAct;
	END LOOP;

	INSERT INTO scn.Param (ScenarioID, Name, DataType, Value)
	SELECT DISTINCT pScenarioID, p.Name, p.DataType, p.Value FROM sln.ModelParam mp JOIN sln.Param p ON p.ParamID = mp.ParamID
	JOIN scn.ScenarioAction sa ON sa.ScenarioID = pScenarioID AND sa.ModelActionID = mp.ModelActionID;
	UPDATE scn.Scenario s SET s.BuildEndDate = NOW() WHERE s.ScenarioID = pScenarioID;
END//

DROP PROCEDURE IF EXISTS sln.p_Build_Scenario//
CREATE PROCEDURE sln.p_Build_Scenario(IN ModelID INT)
BEGIN
	DECLARE vScenarioID INT;
	CALL scn.p_Scenario_Start(ModelID, 0, NULL, NULL, vScenarioID);
	INSERT INTO scn.ScenarioAction (ScenarioID, ModelActionID) SELECT vScenarioID, ma.ModelActionID FROM sln.ModelAction ma WHERE ma.ModelID = ModelID;
	CALL scn.p_Scenario_Build(vScenarioID);
END//

-- The preview runs the selected action with every action upstream of it, and writes its output
-- to its preview table in the database of connection RSET, made anew from the action's columns.
DROP PROCEDURE IF EXISTS sln.p_Build_Preview_Hierarchy//
CREATE PROCEDURE sln.p_Build_Preview_Hierarchy(IN ModelID INT, IN PreviewOption INT, IN SrcModelActionID INT)
BEGIN
	DECLARE vScenarioID, vConnFacet, vFacet INT;
	DECLARE vDb, vTable, vConn, vCols, vMap TEXT;
	CALL scn.p_Scenario_Start(ModelID, 1, PreviewOption, SrcModelActionID, vScenarioID);
	INSERT INTO scn.ScenarioAction (ScenarioID, ModelActionID)
	WITH RECURSIVE up (ModelActionID) AS (
		SELECT SrcModelActionID
		UNION SELECT h.ParentModelActionID FROM sln.ModelActionHierarchy h JOIN up ON up.ModelActionID = h.ChildModelActionID)
	SELECT vScenarioID, up.ModelActionID FROM up;
	DELETE ph FROM sln.PreviewHierarchy ph WHERE ph.ModelID = ModelID;
	INSERT INTO sln.PreviewHierarchy (ModelID, SrcModelActionID, ModelActionID, PreviewOption, ReadFromPreviewTable, PreviewTable, BuildDate)
	SELECT ModelID, SrcModelActionID, sa.ModelActionID, PreviewOption, 0, CONCAT('[', m.ModelName, '_', ma.ModelActionName, '_Preview]'), NOW()
	FROM scn.ScenarioAction sa JOIN sln.ModelAction ma ON ma.ModelActionID = sa.ModelActionID JOIN sln.Model m ON m.ModelID = ma.ModelID
	WHERE sa.ScenarioID = vScenarioID;
	UPDATE sln.ModelAction ma JOIN sln.PreviewHierarchy ph ON ph.ModelActionID = ma.ModelActionID
	SET ma.IsPreviewed = 1, ma.LastPreviewDate = NOW(), ma.PreviewTable = ph.PreviewTable WHERE ph.ModelID = ModelID;
	CALL scn.p_Scenario_Build(vScenarioID);

	SELECT c.InitialCatalog, CONCAT('Data Source=', c.DataSource, ';Initial Catalog=', c.InitialCatalog, ';Provider=SQLNCLI.1',
		IF(c.AuthUsername IS NULL, ';Integrated Security=SSPI', CONCAT(';User ID=', c.AuthUsername, ';Password=', IFNULL(c.AuthPassword, ''))))
		INTO vDb, vConn FROM sln.Connection c WHERE c.ConnectionName = 'RSET';
	SELECT GROUP_CONCAT(CONCAT('`', ci.COLUMN_NAME, '` ', CASE
			WHEN ci.DATA_TYPE LIKE '%char' THEN IF(ci.CHARACTER_MAXIMUM_LENGTH > 0, CONCAT(ci.DATA_TYPE, '(', ci.CHARACTER_MAXIMUM_LENGTH, ')'), 'TEXT')
			WHEN ci.DATA_TYPE IN ('decimal', 'numeric') THEN CONCAT('DECIMAL(', ci.NUMERIC_PRECISION, ',', ci.NUMERIC_SCALE, ')')
			WHEN ci.DATA_TYPE = 'bit' THEN 'BOOLEAN' WHEN ci.DATA_TYPE LIKE '%datetime' THEN 'DATETIME' ELSE ci.DATA_TYPE END) ORDER BY ci.ModelActionColumnInfoID),
		GROUP_CONCAT(CONCAT(ci.COLUMN_NAME, '|', ci.COLUMN_NAME) ORDER BY ci.ModelActionColumnInfoID SEPARATOR ';')
		INTO vCols, vMap FROM sln.ModelActionColumnInfo ci WHERE ci.ModelActionID = SrcModelActionID;
	IF vConn IS NOT NULL AND vCols IS NOT NULL THEN
		SELECT SUBSTRING(ma.PreviewTable, 2, CHAR_LENGTH(ma.PreviewTable) - 2) INTO vTable FROM sln.ModelAction ma WHERE ma.ModelActionID = SrcModelActionID;
		EXECUTE IMMEDIATE CONCAT('DROP TABLE IF EXISTS `', vDb, '`.`', vTable, '`');
		EXECUTE IMMEDIATE CONCAT('CREATE TABLE `', vDb, '`.`', vTable, '` (', vCols, ')');
		SELECT sa.OutScnFacetID INTO vFacet FROM scn.ScenarioAction sa WHERE sa.ScenarioID = vScenarioID AND sa.ModelActionID = SrcModelActionID;
		CALL scn.p_Facet_Add(vScenarioID, 3, NULL, 'Preview', vFacet, 0, vConnFacet);
		CALL scn.p_Facet_Add(vScenarioID, 5, NULL, 'Preview', vConnFacet, 0, vFacet);
		INSERT INTO scn.FacetProperty (ScnFacetID, FacetPropertyID, PropertyValue)
		VALUES (vConnFacet, 2, vConn), (vFacet, 2, '0'), (vFacet, 3, CONCAT('[', vTable, ']')), (vFacet, 4, vMap);
	END IF;
END//

-- IsPreview = 1 when the preview must be rebuilt: none for this action and option, or an action
-- in it changed since.
DROP PROCEDURE IF EXISTS sln.p_Action_IsLatestPreviewed//
CREATE PROCEDURE sln.p_Action_IsLatestPreviewed(IN ModelID INT, IN ModelActionID INT, IN PreviewOption INT, OUT IsPreview BOOLEAN)
BEGIN
	SET IsPreview = NOT EXISTS (SELECT 1 FROM sln.PreviewHierarchy ph WHERE ph.ModelID = ModelID
			AND ph.SrcModelActionID = ModelActionID AND ph.PreviewOption = PreviewOption)
		OR EXISTS (SELECT 1 FROM sln.PreviewHierarchy ph JOIN sln.ModelAction ma ON ma.ModelActionID = ph.ModelActionID
			WHERE ph.ModelID = ModelID AND ma.ModifiedDate > ph.BuildDate);
END//

DROP PROCEDURE IF EXISTS sln.p_Action_IsPreviewed//
CREATE PROCEDURE sln.p_Action_IsPreviewed(IN ModelActionID INT, OUT IsPreviewed BOOLEAN)
BEGIN
	SET IsPreviewed = COALESCE((SELECT ma.IsPreviewed FROM sln.ModelAction ma WHERE ma.ModelActionID = ModelActionID), 0);
END//

DROP PROCEDURE IF EXISTS sln.p_Action_GetPreviewTable//
CREATE PROCEDURE sln.p_Action_GetPreviewTable(IN ModelActionID INT, OUT PreviewTable TEXT)
BEGIN
	SET PreviewTable = (SELECT ma.PreviewTable FROM sln.ModelAction ma WHERE ma.ModelActionID = ModelActionID);
END//

-- The "Preview Rows" setting at the nearest level that sets it, else its default.
DROP PROCEDURE IF EXISTS sln.p_Action_GetRowsToDisplay//
CREATE PROCEDURE sln.p_Action_GetRowsToDisplay(IN ModelID INT, OUT RowsToDisplay INT)
BEGIN
	SET RowsToDisplay = COALESCE((SELECT sv.Value FROM sln.Model m JOIN sln.Project pr ON pr.ProjectID = m.ProjectID
		JOIN meta.Setting st ON st.Name = 'Preview Rows'
		JOIN sln.SettingValue sv ON sv.MetaSettingID = st.MetaSettingID AND sv.Value <> ''
			AND (sv.ModelID = m.ModelID OR sv.ProjectID = pr.ProjectID OR sv.SolutionID = pr.SolutionID OR sv.SettingLevel = 0)
		WHERE m.ModelID = ModelID ORDER BY sv.SettingLevel DESC LIMIT 1),
		(SELECT st.DefaultValue FROM meta.Setting st WHERE st.Name = 'Preview Rows'), 100);
END//

DROP PROCEDURE IF EXISTS scn.p_Scenario_Get//
CREATE PROCEDURE scn.p_Scenario_Get(IN ModelID INT, IN IsPreview BOOLEAN)
BEGIN
	DECLARE vScenarioID INT;
	SET vScenarioID = (SELECT MAX(s.ScenarioID) FROM scn.Scenario s WHERE s.ModelID = ModelID AND s.IsPreview = IsPreview);
	IF vScenarioID IS NOT NULL THEN
		SELECT s.ScenarioID, s.ModelID, s.IsPreview, s.BuildStartDate, s.BuildEndDate FROM scn.Scenario s WHERE s.ScenarioID = vScenarioID;
		SELECT f.ScenarioID AS ScnScenarioID, f.FacetID, f.ScnFacetID, mf.FacetName
		FROM scn.Facet f JOIN meta.Facet mf ON mf.FacetID = f.FacetID WHERE f.ScenarioID = vScenarioID ORDER BY f.ScnFacetID;
		SELECT ModelID, h.ChildScnFacetID, h.ParentScnFacetID FROM scn.FacetHierarchy h
		WHERE h.ScenarioID = vScenarioID ORDER BY h.ChildScnFacetID, h.ParentSeq;
		SELECT fp.ScnFacetID, fp.FacetPropertyID, fp.PropertyValue FROM scn.FacetProperty fp
		JOIN scn.Facet f ON f.ScnFacetID = fp.ScnFacetID WHERE f.ScenarioID = vScenarioID;
		SELECT mp.FacetID, mp.FacetPropertyID, mp.PropertyName, mp.IsCommonProperty FROM meta.FacetProperty mp;
		SELECT mf.FacetID, mf.FacetType, mf.FacetName, mf.FacetClassID FROM meta.Facet mf;
		SELECT d.ScnFacetDatasetID, d.ScnFacetID, d.DatasetID FROM scn.FacetDataset d
		JOIN scn.Facet f ON f.ScnFacetID = d.ScnFacetID WHERE f.ScenarioID = vScenarioID;
		SELECT dp.ScnFacetDatasetID, dp.DatasetPropertyID, dp.PropertyValue FROM scn.FacetDatasetProperty dp
		JOIN scn.FacetDataset d ON d.ScnFacetDatasetID = dp.ScnFacetDatasetID JOIN scn.Facet f ON f.ScnFacetID = d.ScnFacetID
		WHERE f.ScenarioID = vScenarioID;
		SELECT md.DatasetID, md.FacetID, md.DatasetType, md.ContainsMappings, md.MinAllowed, md.MaxAllowed FROM meta.FacetDataset md;
		SELECT mdp.DatasetID, mdp.DatasetPropertyID, mdp.PropertyName, mdp.PropertyScope, mdp.IsCommonProperty FROM meta.FacetDatasetProperty mdp;
		SELECT sp.Name, sp.DataType, sp.Value FROM scn.Param sp WHERE sp.ScenarioID = vScenarioID;
	END IF;
END//

-- One row per (child, parent) link in build order; the root's parent is 0.
DROP PROCEDURE IF EXISTS scn.p_FacetHierarchy_Get//
CREATE PROCEDURE scn.p_FacetHierarchy_Get(IN ModelID INT, IN IsPreview BOOLEAN)
BEGIN
	SELECT mf.FacetName, f.FacetID, h.ChildScnFacetID, h.ParentScnFacetID, COALESCE(ma.ModelActionName, mf.FacetName) AS ActionName
	FROM scn.FacetHierarchy h JOIN scn.Facet f ON f.ScnFacetID = h.ChildScnFacetID JOIN meta.Facet mf ON mf.FacetID = f.FacetID
	LEFT JOIN sln.ModelAction ma ON ma.ModelActionID = f.ModelActionID
	WHERE h.ScenarioID = (SELECT MAX(s.ScenarioID) FROM scn.Scenario s WHERE s.ModelID = ModelID AND s.IsPreview = IsPreview)
	ORDER BY h.ChildScnFacetID, h.ParentSeq;
END//

DELIMITER ;
