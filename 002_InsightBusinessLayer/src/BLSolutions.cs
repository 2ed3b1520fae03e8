using System.Collections.Generic;
using System.Linq;
using Insight.DataAccessLayer;
using System.Data;
using Insight.BusinessEntities;

namespace Insight.BusinessLayer
{
    /// <summary>
    /// Thin pass-through over DALSolutions: every member forwards its arguments unchanged and adds
    /// no validation, caching or transaction of its own, so any rule on these values lives in the
    /// data access layer.
    /// </summary>
    public class BLSolutions
    {
        /// <summary>
        /// Set once in the constructor and never reassigned, so all calls on one instance share the
        /// same DALSolutions and connection string.
        /// </summary>
        DALSolutions objDALSolutions = null;

        public BLSolutions(string _connectionString)
        {
            // The connection string is handed on as given; an empty or wrong value only shows up
            // when the first call reaches the database.
            objDALSolutions = new DALSolutions(_connectionString);
        }

        public DataSet GetSolutions()
        {
            return objDALSolutions.GetSolutions();
        }

        public DataSet GetSolutionProjects(int iSolutionID)
        {

            return objDALSolutions.GetSolutionProjects(iSolutionID);
        }

        /// <summary>
        /// This method is Used to get the detail of the Solution
        /// </summary>
        public SlnSolution GetSelectedSolution(int iSolutionID)
        {
            return objDALSolutions.GetSelectedSolution(iSolutionID);
        }

        /// The Method is used to Add the solution.
        public int AddSolution(string strSolutionName, string strSolutionDescription, string strSolutionProperties, string strUser, int? iSolutionID)
        {
            return objDALSolutions.AddSolution(strSolutionName, strSolutionDescription, strSolutionProperties, strUser, iSolutionID);
        }

        /// <summary>
        /// Method: AddSolution - This method is used to add new solution.
        /// </summary>
        public int AddSolution(SlnSolution slnSolution)
        {
            return objDALSolutions.AddSolution(slnSolution);
        }

        /// <summary>
        /// Overload that also takes the parameter and setting lists shown in the tree grid, passing
        /// them with the solution in one call.
        /// </summary>
        public int AddSolution(SlnSolution slnSolution, List<TreeGridBaseData> lstParameter, List<TreeGridBaseData> slnSettingList)
        {
            return objDALSolutions.AddSolution(slnSolution, lstParameter, slnSettingList);
        }

        /// The Method is used to Update the solution;
        public int UpdateSolution(int iSolutionID, string strSolutionName, string strSolutionDescription, string strSolutionProperties, string strUser)
        {
            return objDALSolutions.UpdateSolution(iSolutionID, strSolutionName, strSolutionDescription, strSolutionProperties, strUser);
        }

        /// <summary>
        /// Method: UpdateSolution - This method is used to update solution.
        /// </summary>
        public void UpdateSolution(SlnSolution slnSolution, List<TreeGridBaseData> lstParameter, List<TreeGridBaseData> slnSettingList)
        {
            objDALSolutions.UpdateSolution(slnSolution, lstParameter, slnSettingList);
        }

        /// The Method is used to delete Solution;
        public int DeleteSolution(int iSolutionID, bool? bDeletePermanently, string strUser)
        {
            // bDeletePermanently may be null; the nullable flag is forwarded as is, and its
            // meaning is decided by the data access layer.
            return objDALSolutions.DeleteSolution(iSolutionID, bDeletePermanently, strUser);
        }

        /// <summary>
        /// Copy Solution from solution list
        /// </summary>
        /// <param name="iSolutionID"></param>
        /// <param name="strUser"></param>
        /// <returns></returns>
        public int? CopySolution(int? iSolutionID, string strUser)
        {
            // Reading .Value throws InvalidOperationException when iSolutionID is null, so callers
            // must always pass a solution id even though the parameter type allows null.
            return objDALSolutions.CopySolution(iSolutionID.Value, strUser);
        }

        /// <summary>
        /// Retursn Solution Properties name.
        /// </summary>
        /// <param name="iSolutionID"></param>
        /// <param name="iSolutionPropertyID"></param>
        /// <returns>Dataset</returns>
        public DataSet GetSolutionProperties(int? iSolutionID, short? iSolutionPropertyID)
        {
            return objDALSolutions.GetSolutionProperties(iSolutionID, iSolutionPropertyID);
        }

        /// <summary>
        /// Retursn Solution and Project Parameters List.
        /// </summary>
        /// <param name="solutionId"></param>        
        /// <returns>List</returns>
        public List<TreeGridBaseData> GetSolutionParameters(int solutionId)
        {
            return objDALSolutions.GetSolutionParameters(solutionId);
        }


        public SlnParam GetAllLevelParams(string paramName, int id)
        {
           return objDALSolutions.GetAllLevelParams(paramName, id);
        }
    }
}
