/*
 * Exposes action metadata and the parameter lookup for an action. Each call is forwarded to one
 * DALActions instance, created from the connection string given to the constructor, and its result
 * is returned unchanged.
 */
using System.Data;

using Insight.DataAccessLayer;
using Insight.BusinessEntities;

namespace Insight.BusinessLayer
{
    public class BLActions
    {
        DALActions objDALActions;

        public BLActions(string _connectionString)
        {
            objDALActions = new DALActions(_connectionString);
        }

        public DataSet GetAllMetaActions()
        {
            return objDALActions.GetAllMetaActions();
        }

        /// <summary>
        /// The four arguments are passed to the data layer unchanged and in the same order.
        /// </summary>
        public DataTable GetParameters(string strDataType, int modelActionId, int modelId , int typeId)
        {
            return objDALActions.GetParameters(strDataType,modelActionId, modelId, typeId);
        }
    }
}
