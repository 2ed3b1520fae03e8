/*
 * Holds one property value set on a scenario facet: the facet id, the facet property id and the
 * value as a string; ScnScenarioInfo keeps these in ScnScenarioPropertyList.
 */
using System;

namespace Insight.BusinessEntities
{
    public class ScnScenarioPropertyInfo
    {
        #region Member Variables

        private Int32 scnFacetID;
        /// <summary>
        /// Int32 here, while MetaFacetPropertyInfo.FacetPropertyID is Int16, so comparing the two
        /// widens the Int16 side without loss.
        /// </summary>
        private Int32 facetPropertyID;
        private string propertyValue;

        #endregion Member Variables

        #region Properties

        public Int32 ScnFacetID
        {
            get
            {
                return scnFacetID;
            }
            set
            {
                scnFacetID = value;
            }
        }

        public Int32 FacetPropertyID
        {
            get
            {
                return facetPropertyID;
            }
            set
            {
                facetPropertyID = value;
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
