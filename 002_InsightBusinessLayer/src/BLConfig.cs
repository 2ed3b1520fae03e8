/*
 * Looks up a configuration value by name through a DALConfig built from the constructor's
 * connection string, and returns the string the data layer yields.
 */
using Insight.DataAccessLayer;
using Insight.BusinessEntities;

namespace Insight.BusinessLayer
{
   public class BLConfig
    {
        DALConfig dALConfig;
        public BLConfig(string connectionString)
        {
            dALConfig = new DALConfig(connectionString);
        }

        public string GetConfigValue(string strConfigName)
        {
            return dALConfig.GetConfigValue(strConfigName);
        }

    }
}
