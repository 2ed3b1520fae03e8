/*
 * Builds the scenarios for a model, and adds, updates, deletes and reads scenario records. Each
 * call is forwarded to a private DALScenario created from the constructor's connection string.
 */
using System.Collections.Generic;

using Insight.DataAccessLayer;
using Insight.BusinessEntities;

namespace Insight.BusinessLayer
{
    public class BLScenario
    {
        private DALScenario objDALScenario;

        public BLScenario(string connectionString)
        {
            objDALScenario = new DALScenario(connectionString);
        }

        public void BuildScenario(int iModelID)
        {
            objDALScenario.BuildScenario(iModelID);
        }

        /// <summary>
        /// Add and Update take the same three values: scenario id, model id and the scenario
        /// string.
        /// </summary>
        public int AddScenario(int scenarioId, int modelId, string scenario)
        {
            return objDALScenario.AddScenario(scenarioId, modelId, scenario);
        }

        public int UpdateScenario(int scenarioId, int modelId, string scenario)
        {
            return objDALScenario.UpdateScenario(scenarioId, modelId, scenario);
        }

        public int DeleteScenario(int scenarioId)
        {
            return objDALScenario.DeleteScenario(scenarioId);
        }

        public List<SlnScenario> GetScenarious(int iProjectID)
        {
            return objDALScenario.GetScenarious(iProjectID);
        }

        /// <summary>
        /// Takes a model id, unlike GetScenarious, which takes a project id.
        /// </summary>
        public ScnScenarioInfo GetScenarioInfo(int iModelID)
        {
            return objDALScenario.GetScenarioInfo(iModelID);
        }
    }
}
