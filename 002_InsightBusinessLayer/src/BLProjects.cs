/*
 * Manages projects: listing a project's models; adding, copying, deleting, reading, locking and
 * updating projects; and reading their properties and parameters. Every call is forwarded to one
 * DALProjects instance built in the constructor. Results come back unchanged, and several methods
 * return nothing.
 */
using System.Collections.Generic;
using System.Data;

using Insight.DataAccessLayer;
using Insight.BusinessEntities;

namespace Insight.BusinessLayer
{
    public class BLProjects
    {
        DALProjects objDALProjects;

        public BLProjects(string _connectionString)
        {
            objDALProjects = new DALProjects(_connectionString);
        }

        public DataSet GetProjectModels(int iProjectID)
        {
            return objDALProjects.GetProjectModels(iProjectID);
        }

        /// <summary>
        /// The parameter and setting lists are passed together with the project in one call, so the
        /// DAL receives all three at once.
        /// </summary>
        public int AddProject(SlnProject slnProject, List<TreeGridBaseData> lstParameter, List<TreeGridBaseData> slnSettingList)
        {
            return objDALProjects.AddProject(slnProject, lstParameter, slnSettingList);
        }

        public int CopyProject(int solutionId, int projectId, string user)
        {
            return objDALProjects.CopyProject(solutionId, projectId, user);
        }

        /// <summary>
        /// The flag and the user name are passed as given; no result is returned to the caller.
        /// </summary>
        public void DeleteProject(int projectId, bool deletePermanantly, string user)
        {
            objDALProjects.DeleteProject(projectId, deletePermanantly, user);
        }

        public SlnProject GetSelectedProject(int projectId)
        {
            return objDALProjects.GetSelectedProject(projectId);
        }

        /// <summary>
        /// Both filters are nullable. projectPropertyId is a byte?, unlike the short? model
        /// property id in BLModels.
        /// </summary>
        public List<PropertySet> GetProjectProperties(int? projectId, byte? projectPropertyId)
        {
            return objDALProjects.GetProjectProperties(projectId, projectPropertyId);
        }

        /// <summary>
        /// The lock state is set by a bool, and the user name is forwarded with it.
        /// </summary>
        public void SetProjectLockStatus(int projectId, bool isLocked, string user)
        {
            objDALProjects.SetProjectLockStatus(projectId, isLocked, user);
        }

        /// <summary>
        /// There are three UpdateProject overloads: loose fields, an SlnProject, or an SlnProject
        /// with parameter and setting lists. All three return nothing.
        /// </summary>
        public void UpdateProject(int solutionId, int projectId, string projectName, string projectDescription, string projectProperties, string user)
        {
            objDALProjects.UpdateProject(solutionId, projectId, projectName, projectDescription, projectProperties, user);
        }

        public void UpdateProject(SlnProject slnProject)
        {
            objDALProjects.UpdateProject(slnProject);
        }

        public void UpdateProject(SlnProject slnProject, List<TreeGridBaseData> lstParameter, List<TreeGridBaseData> slnSettingList)
        {
            objDALProjects.UpdateProject(slnProject, lstParameter, slnSettingList);
        }

        public List<TreeGridBaseData> GetProjectParameters(int projectId)
        {
            return objDALProjects.GetProjectParameters(projectId);
        }

        public SlnParam GetAllLevelParams(string paramName, int id)
        {
            return objDALProjects.GetAllLevelParams(paramName, id);
        }
    }
}
