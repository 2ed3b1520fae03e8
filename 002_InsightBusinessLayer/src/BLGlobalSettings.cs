/*
 * Saves a list of global settings rows by passing the caller's list unchanged to a
 * DALGlobalSettings created from the constructor's connection string; nothing is returned.
 */
using System.Collections.Generic;

using Insight.DataAccessLayer;
using Insight.BusinessEntities;

namespace Insight.BusinessLayer
{
    public class BLGlobalSettings
    {
        DALGlobalSettings dALGlobalSettings;
        public BLGlobalSettings(string connectionString)
        {
            dALGlobalSettings = new DALGlobalSettings(connectionString);
        }

        public void SaveGlobalSettings(List<TreeGridBaseData> settingsList)
        {
            dALGlobalSettings.SaveGlobalSettings(settingsList);
        }
    }
}
