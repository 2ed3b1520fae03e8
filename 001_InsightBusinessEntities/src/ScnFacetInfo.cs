/*
 * Joins a scenario id with a byte facet id, a long id for the pairing and the facet's name.
 */
namespace Insight.BusinessEntities
{
    public class ScnFacetInfo
    {
        #region Private Members
        /// <summary>
        /// Exposed through the property ScnScenarioID rather than a property named after the field.
        /// </summary>
        private int scenarioID;
        /// <summary>
        /// Byte range caps the facet id at 0 to 255, while scnFacetID is a long.
        /// </summary>
        private byte facetID;
        private long scnFacetID;
        private string facetName;
        #endregion

        #region Public Methods
        public int ScnScenarioID
        {
            get { return scenarioID; }
            set { scenarioID = value; }
        }
        public byte FacetID
        {
            get { return facetID; }
            set { facetID = value; }
        }
        public long ScnFacetID
        {
            get { return scnFacetID; }
            set { scnFacetID = value; }
        }
        public string FacetName
        {
            get { return facetName; }
            set { facetName = value; }
        }
        #endregion
    }
}
