/*
 * Adds and deletes model parameter records through a DALModelParam built from the constructor's
 * connection string. Both methods return nothing and pass their arguments unchanged.
 */
using Insight.DataAccessLayer;

namespace Insight.BusinessLayer
{
    public class BLModelParam
    {
        DALModelParam dalModelParam;

        public BLModelParam(string _connectionString)
        {
            dalModelParam = new DALModelParam(_connectionString);
        }

        /// <summary>
        /// strParameterList is a single string and is passed on without parsing.
        /// </summary>
        public void AddModelParam(int modelId, int paramId, int modelActionId, string strParameterList,int actionID)
        {
            dalModelParam.AddModelParam(modelId, paramId, modelActionId, strParameterList,actionID);
        }

        public void DeleteModelParam(int modelActionId)
        {
            dalModelParam.DeleteModelParam(modelActionId);
        }
    }
}
