/*
 * Manages expression parameter records for model actions and reads expression and data-type
 * lookups, forwarding every call to one DALExpressions instance built in the constructor. The add,
 * update and delete wrappers share the same five-argument shape and map to AddParamInfo,
 * UpdateParamInfo and DeleteParamInfo.
 */
using System.Data;

using Insight.DataAccessLayer;
using Insight.BusinessEntities;
namespace Insight.BusinessLayer
{
    public class BLExpressions
    {
        DALExpressions objDALExp;

        public BLExpressions(string _connectionString)
        {
            objDALExp = new DALExpressions(_connectionString);
        }

        public int UpdateExpParamInfo(int iModelActionID, int iDisplyOrder, int iFunctionID, string strParamExp, string strColumnName)
        {
            return objDALExp.UpdateParamInfo(iModelActionID, iDisplyOrder, iFunctionID, strParamExp, strColumnName);
        }

        public int AddExpParamInfo(int iModelActionID, int iDisplyOrder, int iFunctionID, string strParamExp, string strColumnName)
        {
            return objDALExp.AddParamInfo(iModelActionID, iDisplyOrder, iFunctionID, strParamExp, strColumnName);
        }

        /// <summary>
        /// Delete takes the full set of values rather than just an id, and passes all five to the
        /// data layer unchanged.
        /// </summary>
        public int DeleteExpParamInfo(int iModelActionID, int iDisplyOrder, int iFunctionID, string strParamExp, string strColumnName)
        {
            return objDALExp.DeleteParamInfo(iModelActionID, iDisplyOrder, iFunctionID, strParamExp, strColumnName);
        }

        public SlnActionExpression GetExpParamInfo(int iModelActionID, string strColumn)
        {
            return objDALExp.GetParamInfo(iModelActionID, strColumn);
        }

        public DataTable GetExpressionInfo(string strDataType)
        {
            return objDALExp.GetExpressionInfo(strDataType);
        }

        /// <summary>
        /// The flag is passed unchanged to DALExpressions.GetDataTypes.
        /// </summary>
        public DataTable GetDataTypes(bool bSupported)
        {
            return objDALExp.GetDataTypes(bSupported);
        }
    }
}
