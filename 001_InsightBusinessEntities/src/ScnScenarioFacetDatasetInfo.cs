/*
 * Links one long facet id to a short dataset id and gives the link its own integer id; all three
 * default to 0 and are stored as given.
 */
namespace Insight.BusinessEntities
{
    public class ScnScenarioFacetDatasetInfo
    {
        #region Private Methods
        private long scnFacetID;
        private short datasetID;
        private int scnFacetDatasetID;
        #endregion

        #region Public Method
        public long ScnFacetID
        {
            get { return scnFacetID; }
            set { scnFacetID = value; }
        }
        public short DatasetID
        {
            get { return datasetID; }
            set { datasetID = value; }
        }
        public int ScnFacetDatasetID
        {
            get { return scnFacetDatasetID; }
            set { scnFacetDatasetID = value; }
        }
        #endregion
    }
}
