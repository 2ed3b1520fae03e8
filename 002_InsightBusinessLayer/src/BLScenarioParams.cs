/*
 * Adds, updates, deletes and reads parameter values attached to scenarios through one
 * DALScenarioParam built in the constructor.
 */
using System.Collections.Generic;
using System.Data;

using Insight.DataAccessLayer;
using Insight.BusinessEntities;

namespace Insight.BusinessLayer
{
    public class BLScenarioParams
    {
        DALScenarioParam objDALScenarioParam;

        public BLScenarioParams(string connectionString)
        {
            objDALScenarioParam = new DALScenarioParam(connectionString);
        }

        /// <summary>
        /// Add and Update take the same three arguments, while DeleteScenarioParam takes only the
        /// two ids.
        /// </summary>
        public int AddScenarioParam(int scenarioId, int paramId, string strParam)
        {
            return objDALScenarioParam.AddScenarioParam(scenarioId, paramId, strParam);
        }

        public int UpdateScenarioParam(int scenarioId, int paramId, string strParam)
        {
            return objDALScenarioParam.UpdateScenarioParam(scenarioId, paramId, strParam);
        }

        public int DeleteScenarioParam(int scenarioId, int paramId)
        {
            return objDALScenarioParam.DeleteScenarioParam(scenarioId, paramId);
        }

        /// <summary>
        /// Keyed by project id and returned as a DataTable, whereas GetParametersForScenario is
        /// keyed by scenario id and returns SlnParam objects.
        /// </summary>
        public DataTable GetScenarioParameters(int iProjectID)
        {
            return objDALScenarioParam.GetScenarioParameters(iProjectID);
        }

        public List<SlnParam> GetParametersForScenario(int iScenarioID)
        {
            return objDALScenarioParam.GetParametersForScenario(iScenarioID);
        }
    }
}
