/*
 * Holds one scenario entry for a model: its scenario id, model id, a separate ID, the scenario
 * name and a Selected flag, all through plain get/set properties.
 */
using System;

namespace Insight.BusinessEntities
{
    public class SlnScenario
    {
        #region Member Variables

        private Int32 scenarioID;
        private Int32 modelID;
        private string scenarioName;
        /// <summary>
        /// ID is an Int32 separate from ScenarioID; nothing here keeps the two equal.
        /// </summary>
        private Int32 id;
        /// <summary>
        /// Exposed as Selected; false on a new instance and changed only through that property.
        /// </summary>
        private bool bSelected;

        #endregion Member Variables

        #region Properties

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

        public Int32 ModelID
        {
            get
            {
                return modelID;
            }
            set
            {
                modelID = value;
            }
        }

        public Int32 ID
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public string ScenarioName
        {
            get
            {
                return scenarioName;
            }
            set
            {
                scenarioName = value;
            }
        }

        public bool Selected
        {
            get
            {
                return bSelected;
            }
            set
            {
                bSelected = value;
            }
        }

        #endregion Properties
    }
}
