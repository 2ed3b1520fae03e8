/*
 * Saves one SlnStatisticsInfo by passing it to a DALStatistics built from the constructor's
 * connection string; nothing is returned.
 */
using Insight.DataAccessLayer;
using Insight.BusinessEntities;

namespace Insight.BusinessLayer
{
    public class BLStatistics
    {
        DALStatistics dALStatistics;
        public BLStatistics(string connectionString)
        {
            dALStatistics = new DALStatistics(connectionString);
        }

        public void SaveStatistics(SlnStatisticsInfo slnStatisticsInfo)
        {
            dALStatistics.SaveStatistics(slnStatisticsInfo);
        }
    }
}
