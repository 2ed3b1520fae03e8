/*
 * Handles parameters: adding, reading, updating and deleting a single SlnParam; reading and saving
 * global parameters; deriving parameter values; checking use and inheritability; and listing model
 * parameters. All of this goes through one DALParam created from the constructor's connection
 * string.
 */
using System.Collections.Generic;

using Insight.DataAccessLayer;
using Insight.BusinessEntities;

namespace Insight.BusinessLayer
{
    public class BLParam
    {
        DALParam dalParam;
        public BLParam(string connectionString)
        {
            dalParam = new DALParam(connectionString);
        }

        public int AddParameter(SlnParam slnParam)
        {
            return dalParam.AddParameter(slnParam);
        }

        public SlnParam GetSelectedParameter(int paramId)
        {
            return dalParam.GetSelectedParameter(paramId);
        }

        public void UpdateParameter(SlnParam slnParam)
        {
            dalParam.UpdateParameter(slnParam);
        }

        public void DeleteParameter(SlnParam slnParam)
        {
            dalParam.DeleteParameter(slnParam);
        }

        public List<TreeGridBaseData> GetGlobalParameters()
        {
            return dalParam.GetGlobalParameters();
        }

        public void UpdateGlobalParameters(List<TreeGridBaseData> lstGlobalParameters)
        {
            dalParam.UpdateGlobalParameters(lstGlobalParameters);
        }

        /// <summary>
        /// There are two overloads; the second adds parentID and otherwise matches the first.
        /// </summary>
        public string GetDerivedParameterValue(SlnParam slnParam)
        {
            return dalParam.GetDerivedParameterValue(slnParam);
        }

        public string GetDerivedParameterValue(SlnParam slnParam,int parentID)
        {
            return dalParam.GetDerivedParameterValue(slnParam, parentID);
        }

        /// <summary>
        /// Returns the DAL's answer only. DeleteParameter does not call it, so checking before
        /// deleting is up to the caller.
        /// </summary>
        public bool CheckIfParameterInUse(int paramId)
        {
            return dalParam.CheckIfParameterInUse(paramId);
        }

        /// <summary>
        /// level is a string and is passed on without checking.
        /// </summary>
        public bool IsParamInheritable(string level, int parentID, string parameterName)
        {
            return dalParam.IsParamInheritable(level, parentID, parameterName);
        }

        /// <summary>
        /// Forwards to DALParam.GetModelParameters. BLModels.GetModelParameters has the same name
        /// but returns TreeGridBaseData through DALModels.
        /// </summary>
        public List<SlnParam> GetModelParameters(int ModelID)
        {
            return dalParam.GetModelParameters(ModelID);
        }
    }
}
