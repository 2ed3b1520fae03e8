/*
 * Holds one dataset property value for a scenario facet dataset: the Int32 ScnFacetDatasetID, the
 * Int16 DatasetPropertyID and the value as a string, all through plain get/set properties.
 */
using System;

namespace Insight.BusinessEntities
{
    public class ScnScenarioFacetDatasetPropertyInfo
    {
        #region Member Variables
        
        private Int32 scnFacetDatasetID;
        /// <summary>
        /// Int16, so property ids are limited to -32768 to 32767; PropertyValue is text whatever
        /// the property's type.
        /// </summary>
        private Int16 datasetPropertyID;
        private string propertyValue;

        #endregion Member Variables

        #region Properties

        public Int32 ScnFacetDatasetID
        {
            get
            {
                return scnFacetDatasetID;
            }
            set
            {
                scnFacetDatasetID = value;
            }
        }

        public Int16 DatasetPropertyID
        {
            get
            {
                return datasetPropertyID;
            }
            set
            {
                datasetPropertyID = value;
            }
        }

        public string PropertyValue
        {
            get
            {
                return propertyValue;
            }
            set
            {
                propertyValue = value;
            }
        }

        #endregion Properties
    }
}
