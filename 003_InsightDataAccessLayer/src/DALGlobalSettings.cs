using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Insight.BusinessEntities;

namespace Insight.DataAccessLayer
{
    /// <summary>
    /// DALGlobalSettings.
    /// </summary>
    public class DALGlobalSettings
    {
        #region Constants

        /// <summary>
        /// Stored procedure for updating global settings
        /// </summary>
        public const string SlnSettingsUpdate = "[sln].[p_Insight_Setting_Update]";

        /// <summary>
        /// Setting ID
        /// </summary>
        private const string SettingID = "@SettingID";

        /// <summary>
        /// Value
        /// </summary>
        private const string Value = "@Value";

        /// <summary>
        /// TwoPartValue
        /// </summary>
        private const string TwoPartValue = "@TwoPartValue";

        /// <summary>
        /// IsInherited
        /// </summary>
        private const string IsInherited = "@IsInherited";

        /// <summary>
        /// Level
        /// </summary>
        private const string Level = "@Level";

        #endregion

        /// <summary>
        /// Stored but not read anywhere in this class.
        /// </summary>
        private string connString;
        /// <summary>
        /// The DataAccessHelper instance.
        /// </summary>
        private DataAccessHelper dataAccessHelper;

        #region Public Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="DALGlobalSettings"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public DALGlobalSettings(string connectionString)
        {
            connString = connectionString;
            dataAccessHelper = new DataAccessHelper(connectionString);
        }

        /// <summary>
        /// Saves the global settings.
        /// </summary>
        /// <param name="settingsList">The settings list.</param>
        public void SaveGlobalSettings(List<TreeGridBaseData> settingsList)
        {
            if (settingsList != null && settingsList.Count > 0)
            {
                // Each element is cast to SlnSetting, so any other TreeGridBaseData in the list
                // throws InvalidCastException.
                foreach (SlnSetting slnSetting in settingsList)
                {
                    //Clearing parameters after each run, so that when the next time procedure is executed., same parameters are not carrried over.
                    dataAccessHelper.Command.Parameters.Clear();
                    // A new set of five parameters is built for every setting.
                    SqlParameter[] param = new SqlParameter[5];

                    //Creating Parameter Object and Setting Input values
                    param[0] = new SqlParameter(SettingID, SqlDbType.Int);
                    param[0].Direction = ParameterDirection.Input;
                    param[0].Value = slnSetting.SettingId;

                    param[1] = new SqlParameter(Value, SqlDbType.VarChar, 100);
                    param[1].Direction = ParameterDirection.Input;
                    param[1].Value = slnSetting.GlobalValue;

                    param[2] = new SqlParameter(TwoPartValue, SqlDbType.VarChar, 100);
                    param[2].Direction = ParameterDirection.Input;
                    param[2].Value = slnSetting.GlobalTwoPart;

                    param[3] = new SqlParameter(IsInherited, SqlDbType.Bit);
                    param[3].Direction = ParameterDirection.Input;
                    // Saves always go in as non-inherited global values, so IsInherited is false
                    // and Level is 0.
                    param[3].Value = false;

                    param[4] = new SqlParameter(Level, SqlDbType.Int);
                    param[4].Direction = ParameterDirection.Input;
                    param[4].Value = (int)ELevel.Global;

                    //Adding Parameters to DataAccessHelper
                    dataAccessHelper.AddParameters(param);

                    //Executing Update stored procedure
                    dataAccessHelper.ExecuteNonQuery(SlnSettingsUpdate, CommandType.StoredProcedure, ConnectionState.KeepOpen);
                }
            }
        }

        #endregion
    }
}
