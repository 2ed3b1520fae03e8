/*
 * Serves as the business-layer entry point for model actions. It creates, updates, deletes,
 * reorders and copies them; reads their properties, column information, parameters and hierarchy;
 * and creates or deletes destination and log tables. Each method forwards to one DALModelActions
 * instance built from the constructor's connection string and returns that instance's result
 * unchanged. Overloads that take a single parent pass null as the second parent. Nothing here
 * checks arguments or catches exceptions, so errors from the data layer reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Insight.DataAccessLayer;
using Insight.BusinessEntities;

namespace Insight.BusinessLayer
{
    public class BLModelActions
    {
        DALModelActions objDALModelActions;

        public BLModelActions(string _connectionString)
        {
            objDALModelActions = new DALModelActions(_connectionString);
        }

        /// <summary>
        /// previewOption is passed through with no range check here.
        /// </summary>
        public bool IsActionsUpdated(int iModelID, int iActionID, int previewOption)
        {
            return objDALModelActions.IsActionsUpdated(iModelID, iActionID, previewOption);
        }

        public string GetNewModelActionName(int iModelID, int iActionID, string strTableName)
        {
            return objDALModelActions.GetNewModelActionName(iModelID, iActionID, strTableName);
        }

        /// <summary>
        /// Single-parent add: iParentModelActionID becomes the first parent argument and null is
        /// passed as the second. A null iModelActionID is also forwarded as null.
        /// </summary>
        public int AddModelAction(int iModelID, short iActionID, string strActionName, string strActionDescription, string strUser, string strActionProperties, int iParentModelActionID, int? iModelActionID)
        {
            return objDALModelActions.AddModelAction(iModelID, iActionID, strActionName, strActionDescription, strUser, strActionProperties, iParentModelActionID, null, iModelActionID);
        }

        /// <summary>
        /// Two-parent add: both parent ids are passed, so unlike AddModelAction the second parent
        /// is never null here. Both methods call the same DALModelActions.AddModelAction.
        /// </summary>
        public int ModelAction_Add(int iModelID, short iActionID, string strActionName, string strActionDescription, string strUser, string strActionProperties, int iParentModelActionIDLeft, int iParentModelActionIDRight, int? iModelActionID)
        {
            return objDALModelActions.AddModelAction(iModelID, iActionID, strActionName, strActionDescription, strUser, strActionProperties, iParentModelActionIDLeft, iParentModelActionIDRight, iModelActionID);
        }

        /// <summary>
        /// Single-parent update: the nullable parent id is passed first, and null is passed as the
        /// second parent.
        /// </summary>
        public int UpdateModelAction(int iModelID, int shActionID, string strActionName, string strActionDescription, string strUser, string strActionProperties, int? iParentModelActionID)
        {
            return objDALModelActions.UpdateModelAction(iModelID, shActionID, strActionName, strActionDescription, strUser, strActionProperties, iParentModelActionID, null);
        }

        /// <summary>
        /// Two-parent update: both ids are passed as non-null values. Overload resolution picks
        /// this version only when two int parent arguments are supplied.
        /// </summary>
        public int UpdateModelAction(int iModelID, int shActionID, string strActionName, string strActionDescription, string strUser, string strActionProperties, int iParentModelActionIDLeft, int iParentModelActionIDRight)
        {
            return objDALModelActions.UpdateModelAction(iModelID, shActionID, strActionName, strActionDescription, strUser, strActionProperties, iParentModelActionIDLeft, iParentModelActionIDRight );
        }

        /// <summary>
        /// CanDeleteThisModelAction, DeleteParentModelActionOnly and DeleteModelActionWithHierarchy
        /// are separate entry points, and no order among them is enforced here.
        /// </summary>
        public int DeleteModelAction(int shActionID)
        {
            return objDALModelActions.DeleteModelAction(shActionID);
        }

        public string GetSingleConnectionName(int iModelID)
        {
            return objDALModelActions.GetSingleConnectionName(iModelID);
        }

        public string GetSingleConnectionNameForLogging(int iModelID)
        {
            return objDALModelActions.GetSingleConnectionNameForLogging(iModelID);
        }

        public string GetGlobalSettingsValue(int actionPropertyID, int modelID)
        {
            return objDALModelActions.GetGlobalSettingsValue(actionPropertyID,modelID);
        }

        public SlnModelAction GetSelectedModelAction(int btActionID)
        {
            return objDALModelActions.GetSelectedModelAction(btActionID);
        }

        /// <summary>
        /// All three filters are nullable and are passed as given, including nulls.
        /// </summary>
        public DataSet GetModelActionProperties(int? iActionID, int? iModelActionID, short? shActionPropertyID)
        {
            return objDALModelActions.GetModelActionProperties(iActionID, iModelActionID, shActionPropertyID);
        }

        /// <summary>
        /// strLogin defaults to null, so callers that omit it pass null to the data layer.
        /// </summary>
        public void CreateNewDestinationTable(string serverName, string strDataBaseName, string strTableSchema, string strTableName, string strColumns, string strLogin = null)
        {
            objDALModelActions.CreateNewDestinationTable(serverName, strDataBaseName, strTableSchema, strTableName, strColumns, strLogin);
        }

        /// <summary>
        /// Takes its own connection string argument in addition to the one this instance's DAL was
        /// built with.
        /// </summary>
        public void CreateLogTable(string connString, string query)
        {
            objDALModelActions.CreateLogTable(connString, query);
        }

        public void DeleteDestinationTable(string strDatabaseName, string strTableName)
        {
            objDALModelActions.DeleteDestinationTable(strDatabaseName, strTableName);
        }

        /// <summary>
        /// The six ints are forwarded to ModelActionOrder_Update in the same order. Because they
        /// share one type, swapping any two still compiles but changes their meaning.
        /// </summary>
        public int ModelAction_OrderUpdate(int iModelID, int iModelActionOrderRowAddedParent, int iModelActionOrderRowDrag, int iModelActionIDRowAdded, int iRowAdded, int iModelActionOrderLast)
        {
            return objDALModelActions.ModelActionOrder_Update(iModelID, iModelActionOrderRowAddedParent, iModelActionOrderRowDrag, iModelActionIDRowAdded, iRowAdded, iModelActionOrderLast);
        }

        /// <summary>
        /// GetModelActionColumnInfoList offers a typed List result through a different DAL method.
        /// </summary>
        public DataTable GetModelActionColumnInfo(int iModelAction)
        {
            return objDALModelActions.GetModelActionColumnInfo(iModelAction);
        }

        public List<SlnModelActionColumnInfo> GetModelActionColumnInfoList(int modelActionId)
        {
            return objDALModelActions.GetModelActionColumnInfoList(modelActionId);
        }

        /// <summary>
        /// The out value is assigned by the DAL call and handed back through this method's out
        /// parameter.
        /// </summary>
        public int GetParentModelActionID(int modelActionId, out int iParentRgtModelActionID)
        {
            return objDALModelActions.GetParentModelActionID(modelActionId, out iParentRgtModelActionID);
        }

        public int GetChildModelActionID(int modelActionId)
        {
            return objDALModelActions.GetChildModelActionID(modelActionId);
        }

        public int AddParent(int iModelID, int iActionID, int iParentModelActionID)
        {
            return objDALModelActions.AddParent(iModelID, iActionID, iParentModelActionID);
        }

        public DataSet GetModelActionLogicProperties(int iModelActionID)
        {
            return objDALModelActions.GetModelActionLogicProperties(iModelActionID);
        }

        public DataSet GetModelActionSourceAndDestination(int iModelID, int iModelActionID)
        {
            return objDALModelActions.GetModelActionSourceAndDestination(iModelID, iModelActionID);
        }

        public int ResetModelActionOrder(int iModelActionID, int iNewOrder)
        {
            return objDALModelActions.ResetModelActionOrder(iModelActionID, iNewOrder);
        }

        /// <summary>
        /// The copied and pasted ids arrive as strings and are passed on without any parsing here.
        /// </summary>
        public int CopyModelAction(int iModelActionID, int iSourceModelActionID, string strCopiedActionIDs, string strPastedActionsIDs)
        {
            return objDALModelActions.CopyModelAction(iModelActionID, iSourceModelActionID, strCopiedActionIDs, strPastedActionsIDs);
        }

        public int UpdateModelActionChildHierarchy(int iModelActionID, int iParentModelActionID)
        {
            return objDALModelActions.UpdateModelActionChildHierarchy(iModelActionID, iParentModelActionID);
        }

        /// <summary>
        /// modelActionId and modelId are nullable and are forwarded as given.
        /// </summary>
        public List<SlnParam> GetActionParameters(int? modelActionId, int? modelId, int typeId)
        {
            return objDALModelActions.GetActionParameters(modelActionId, modelId, typeId);
        }

        public DataSet GetModelActionHierarchyForPaste(string strCopiedModelActionIDs)
        {
            return objDALModelActions.GetModelActionHierarchyForPaste(strCopiedModelActionIDs);
        }

        /// <summary>
        /// Paste variant of UpdateModelActionChildHierarchy that also passes iLastModelActionID.
        /// </summary>
        public int UpdateModelActionChildHierarchyOnCopyPaste(int iModelActionID, int iParentModelActionID, int iLastModelActionID)
        {
            return objDALModelActions.UpdateModelActionChildHierarchyOnCopyPaste(iModelActionID, iParentModelActionID, iLastModelActionID);
        }

        /// <summary>
        /// Returns the data layer's bool. This class does not call it before the delete methods, so
        /// calling it first is up to the caller.
        /// </summary>
        public bool CanDeleteThisModelAction(int iActionID)
        {
            return objDALModelActions.CanDeleteThisModelAction(iActionID);
        }

        public int DeleteParentModelActionOnly(int iModelActionID)
        {
            return objDALModelActions.DeleteParentModelActionOnly(iModelActionID);
        }

        public int DeleteModelActionWithHierarchy(int iModelActionID)
        {
            return objDALModelActions.DeleteModelActionWithHierarchy(iModelActionID);
        }

        /// <summary>
        /// columnInfo is passed by reference, not copied.
        /// </summary>
        public void UpdateSourceStructure(SlnModelActionColumnInfo columnInfo)
        {
            objDALModelActions.UpdateSourceStructure(columnInfo);
        }

        /// <summary>
        /// The SlnModelAction reference is passed as is, so any change the data layer makes to it
        /// is seen by the caller.
        /// </summary>
        public void BuildPreviewHierarchy(SlnModelAction modelAction,int previewOption)
        {
            objDALModelActions.BuildPreviewHierarchy(modelAction, previewOption);
        }

        public String GetConnectionString(int modelId)
        {
            return objDALModelActions.GetConnectionString(modelId);
        }

        public String GetActionPreviewTable(int modelActionId)
        {
            return objDALModelActions.GetActionPreviewTable(modelActionId);
        }

        public int GetPreviewRowsToDisplay(int modelID)
        {
            return objDALModelActions.GetPreviewRowsToDisplay(modelID);
        }

        /// <summary>
        /// Returns the DAL's list of ModelActionHierarchy entries for the given id unchanged.
        /// </summary>
        public List<ModelActionHierarchy> GetDownStreamActions(int modelactionId)
        {
            return objDALModelActions.GetDownStreamActions(modelactionId);
        }

        /// <summary>
        /// The parent id comes first, then the child id; since both are ints, they are easy to swap
        /// by mistake.
        /// </summary>
        public void UpdateColumnInfo(int parentActionID,int childActionID)
        {
            objDALModelActions.UpdateColumnInfo(parentActionID, childActionID);
        }

        public SlnModelActionColumnInfo GetSelectModelActionColumnInfo(int modelActionId, string columnName)
        {
            return objDALModelActions.GetSelectModelActionColumnInfo(modelActionId, columnName);
        }

        /// <summary>
        /// All five values are forwarded unchanged and in the same order; none is checked here.
        /// </summary>
        public void UpdateLogInfo(int modelActionID, string logTableScript, string logColumnMap, string columnName, string derivedFieldExp)
        {
            objDALModelActions.UpdateLogInfo(modelActionID, logTableScript, logColumnMap, columnName, derivedFieldExp);
        }

        public void DeleteColumnInfo(int modelActionID, string columnName)
        {
            objDALModelActions.DeleteColumnInfo(modelActionID, columnName);
        }

        /// <summary>
        /// mappedColumns is a single string and is passed on without parsing.
        /// </summary>
        public void UpdateMappedColumns(int modelactionID, string mappedColumns)
        {
            objDALModelActions.UpdateMappedColumns(modelactionID, mappedColumns);
        }
    }
}
