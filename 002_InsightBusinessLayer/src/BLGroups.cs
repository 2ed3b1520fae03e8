/*
 * Handles groups of model actions: reading, adding, updating, deleting, moving them within the
 * hierarchy, and copying them. Every call is forwarded to a single DALGroups instance created from
 * the constructor's connection string. Results from the data layer are returned unchanged, and no
 * exceptions are caught here.
 */
using System.Data;

using Insight.DataAccessLayer;
using Insight.BusinessEntities;

namespace Insight.BusinessLayer
{
    public class BLGroups
    {
        DALGroups objDALGroups;

        public BLGroups(string _connectionString)
        {
            objDALGroups = new DALGroups(_connectionString);
        }

        public SlnModelActionGroup GetSelectedGroup(int iGroupID)
        {
            return objDALGroups.GetSelectedGroup(iGroupID);
        }

        /// <summary>
        /// iGroupID is nullable and is forwarded as given, including null.
        /// </summary>
        public int AddGroup(int iModelID, string strGroupName, string strGroupDescription, int? iGroupID)
        {
            return objDALGroups.AddGroup(iModelID, strGroupName, strGroupDescription, iGroupID);
        }

        public int UpdateGroup(int iModelID, int iGroupID, string strGroupName, string strGroupDescription)
        {
            return objDALGroups.UpdateGroup(iModelID, iGroupID, strGroupName, strGroupDescription);
        }

        public int DeleteGroup(int iGroupID)
        {
            return objDALGroups.DeleteGroup(iGroupID);
        }

        public int UpdateGroupHierarchy(int iGroupID, int iParentGroupID)
        {
            return objDALGroups.UpdateGroupHierarchy(iGroupID, iParentGroupID);
        }

        public int UpdateGroupActionHierarchy(int iModelActionID, int iParentGroupID)
        {
            return objDALGroups.UpdateGroupActionHierarchy(iModelActionID, iParentGroupID);
        }

        /// <summary>
        /// GetGroupDeleteHierarchy and DeleteGroupWithActions are separate calls, and this class
        /// does not sequence them, so any check before deleting is up to the caller.
        /// </summary>
        public DataSet GetGroupDeleteHierarchy(int iGroupID)
        {
            return objDALGroups.GetGroupDeleteHierarchy(iGroupID);
        }

        public void DeleteGroupWithActions(int iGroupID)
        {
            objDALGroups.DeleteGroupWithActions(iGroupID);
        }

        public int CopyGroup(int iGroupID, int iParentModelActionID)
        {
            return objDALGroups.CopyGroup(iGroupID, iParentModelActionID);
        }
    }
}
