/*
 * Describes one project within a solution: ids, name and description, plus lock, creation,
 * modification and deletion stamps, each as a date with a user name. Only the name and description
 * setters mark the object dirty; the stamp and id setters leave the flag unchanged. A caller can
 * clear the flag by writing false to IsDirty.
 */
using System;

namespace Insight.BusinessEntities
{
    public class SlnProject
    {
        int solutionID;
        int projectID;
        string projectName;
        string projectDescription;
        /// <summary>
        /// Locked, modified and deleted dates are nullable and null until set; the matching user
        /// fields are separate, and nothing keeps each date and user pair consistent.
        /// </summary>
        DateTime? lockedDate;
        string lockedByUser;
        /// <summary>
        /// Not nullable, so it reads as DateTime.MinValue until assigned.
        /// </summary>
        DateTime createdDate;
        string createdByUser;
        DateTime? modifiedDate;
        string modifiedByUser;
        DateTime? deletedDate;
        string deletedByUser;
        /// <summary>
        /// Starts false for a new instance.
        /// </summary>
        bool isDirty;
        public int SolutionID
        {
            set { solutionID = value; }
            get { return solutionID; }
        }
        public int ProjectID
        {
            set { projectID = value; }
            get { return projectID; }
        }
        public string ProjectName
        {
            set 
            { 
                // Marks the project dirty even when the new name equals the old one.
                projectName = value;
              isDirty=true;
            }
            get { return projectName; }
        }
        public string ProjectDescription
        {
            set 
            {
                // Same as the name setter: any assignment, changed or not, sets the flag.
                projectDescription = value;
              isDirty=true;
            }
            get { return projectDescription; }
        }
        public DateTime? LockedDate
        {
            set { lockedDate = value; }
            get { return lockedDate; }
        }
        public string LockedByUser
        {
            set { lockedByUser = value; }
            get { return lockedByUser; }
        }
        public DateTime CreatedDate
        {
            set { createdDate = value; }
            get { return createdDate; }
        }
        public string CreatedByUser
        {
            set { createdByUser = value; }
            get { return createdByUser; }
        }
        public DateTime? ModifiedDate
        {
            set { modifiedDate = value; }
            get { return modifiedDate; }
        }
        public string ModifiedByUser
        {
            set { modifiedByUser = value; }
            get { return modifiedByUser; }
        }
        public DateTime? DeletedDate
        {
            set { deletedDate = value; }
            get { return deletedDate; }
        }
        public string DeletedByUser
        {
            set { deletedByUser = value; }
            get { return deletedByUser; }
        }
        public bool IsDirty
        {
            set { isDirty = value; }
            get { return isDirty; }
        }           
    }      
}
