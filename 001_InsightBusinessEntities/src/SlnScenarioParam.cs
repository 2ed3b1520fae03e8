/*
 * Holds one parameter value for a scenario: its own id, the scenario id, the parameter id and the
 * value as text. The class does no lookup or conversion, so ParamValue stays a raw string whatever
 * the parameter's data type.
 */
using System;

namespace Insight.BusinessEntities
{
    public class SlnScenarioParam
    {
        #region Member Variables

        private Int32 scenarioParamID;
        private Int32 scenarioID;
        /// <summary>
        /// Int32, the same width as SlnParam.ID.
        /// </summary>
        private Int32 paramID;
        private string paramValue;

        #endregion Member Variables

        #region Properties

        public Int32 ScenarioParamID
        {
            get
            {
                return scenarioParamID;
            }
            set
            {
                scenarioParamID = value;
            }
        }

        public Int32 ScenarioID
        {
            get
            {
                return scenarioID;
            }
            set
            {
                scenarioID = value;
            }
        }

        public Int32 ParamID
        {
            get
            {
                return paramID;
            }
            set
            {
                paramID = value;
            }
        }

        public string ParamValue
        {
            get
            {
                return paramValue;
            }
            set
            {
                paramValue = value;
            }
        }

        #endregion Properties
    }
}
