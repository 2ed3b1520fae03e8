/*
 * Covers models: reading one model; adding, updating, deleting and copying models; and reading
 * their properties, actions, groups, parameters and settings. Each method forwards to one
 * DALModels instance built in the constructor and returns its result as given. Add and Update each
 * come in three forms: loose fields, an SlnModel, or an SlnModel with parameter and setting lists.
 */
using System.Collections.Generic;
using System.Data;

using Insight.DataAccessLayer;
using Insight.BusinessEntities;

namespace Insight.BusinessLayer
{
    public class BLModels
    {
        DALModels objDALModels;

        public BLModels(string _connectionString)
        {
            objDALModels = new DALModels(_connectionString);
        }

        public SlnModel GetSelectedModel(int iModelID)
        {
            return objDALModels.GetSelectedModel(iModelID);
        }

        /// <summary>
        /// The nullable iModelID is forwarded as given, including null.
        /// </summary>
        public int AddModel(int iProjectID, string strModelName, string strModelDescription, string strModelProperties, string strUser, int? iModelID)
        {
            return objDALModels.AddModel(iProjectID,strModelName,strModelDescription,strModelProperties,strUser, iModelID);
        }

        public int AddModel(SlnModel slnModel)
        {
            return objDALModels.AddModel(slnModel);           
        }

        /// <summary>
        /// Both lists are passed as the caller's references, not as copies.
        /// </summary>
        public int AddModel(SlnModel slnModel, List<TreeGridBaseData> lstParameter, List<TreeGridBaseData> slnSettingList)
        {
            return objDALModels.AddModel(slnModel, lstParameter, slnSettingList);
        }

        public int UpdateModel(int iProjectID, int iModelID, string strModelName, string strModelDescription, string strModelProperties, string strUser)
        {
            return objDALModels.UpdateModel(iProjectID, iModelID, strModelName, strModelDescription, strModelProperties, strUser);
        }

        public int UpdateModel(SlnModel slnModel)
        {
            return objDALModels.UpdateModel(slnModel);    
        }

        /// <summary>
        /// Unlike the other two UpdateModel overloads, this one returns nothing.
        /// </summary>
        public void UpdateModel(SlnModel slnModel, List<TreeGridBaseData> lstParameter, List<TreeGridBaseData> slnSettingList)
        {
            objDALModels.UpdateModel(slnModel, lstParameter, slnSettingList); 
        }

        /// <summary>
        /// bDeletePermanently is nullable and is forwarded as given, so null reaches the data layer
        /// as null.
        /// </summary>
        public int DeleteModel(int iModelID, bool? bDeletePermanently, string strUser)
        {
            return objDALModels.DeleteModel(iModelID, bDeletePermanently, strUser);
        }

        /// <summary>
        /// Both inputs and the result are nullable; the result comes straight from
        /// DALModels.CopyModel.
        /// </summary>
        public int? CopyModel(int? iProjectId, int? iModelID, string strUser)
        {
            return objDALModels.CopyModel(iProjectId, iModelID, strUser);
        }

        public DataSet GetModelProperties(int? iModelID, short? iModelPropertyID)
        {
            return objDALModels.GetModelProperties(iModelID, iModelPropertyID);
        }

        /// <summary>
        /// The out count is assigned by the DAL call and passed back to the caller; its int? type
        /// allows null.
        /// </summary>
        public DataSet GetModelActions(int iModelID, out int? iActionsCount)
        {
            return objDALModels.GetModelActions(iModelID, out iActionsCount);
        }

        public SlnModelAction GetModelGlobalAction(int iModelID)
        {
            return objDALModels.GetModelGlobalAction(iModelID);
        }

        public List<TreeGridBaseData> GetModelParameters(int paramId)
        {
            return objDALModels.GetModelParameters(paramId);
        }

        /// <summary>
        /// Uses the same out-count shape as GetModelActions.
        /// </summary>
        public DataSet GetModelGroups(int iModelID, out int? iGroupsCount)
        {
            return objDALModels.GetModelGroups(iModelID, out iGroupsCount);
        }

        /// <summary>
        /// Any of the three scope ids can be null, and all are forwarded as given.
        /// </summary>
        public List<SlnModelActionGroup> GetSettingsGroup(int? modelID, int? projectID, int? solutionID)
        {
            return objDALModels.GetSettingsGroup(modelID, projectID,solutionID);
        }

        public List<TreeGridBaseData> GetSettings(int? modelID, int? projectID, int? solutionID)
        {
            return objDALModels.GetSettings(modelID, projectID, solutionID);
        }

        public List<TreeGridBaseData> GetModelActionsList(int iModelID)
        {
            return objDALModels.GetModelActionsList(iModelID);
        }

        public List<SlnModelActionGroup> GetModelGroupsList(int iModelID)
        {
            return objDALModels.GetModelGroupsList(iModelID);
        }

        /// <summary>
        /// Delegates to DALModels.SetModelModifiedDateToCurrrent and returns its int.
        /// </summary>
        public int SetModelModifiedDate(int iModelID)
        {
            return objDALModels.SetModelModifiedDateToCurrrent(iModelID);
        }

        /// <summary>
        /// Takes a parameter name and an id. BLProjects has a method with the same signature,
        /// backed by DALProjects.
        /// </summary>
        public SlnParam GetAllLevelParams(string paramName, int id)
        {
            return objDALModels.GetAllLevelParams(paramName, id);
        }

    }
}
