/*
 * Holds one solution record: id, name, description, and created, modified and deleted audit
 * fields, plus an IsDirty flag. Only the SolutionName and SolutionDescription setters raise the
 * flag; ids and audit fields change without marking the object dirty, and the flag stays set until
 * a caller clears it through IsDirty. SlnParam keeps a SlnSolution alongside its SolutionId.
 */
using System;

namespace Insight.BusinessEntities
{
    public class SlnSolution
    {
        #region Member Variables

        private Int32 solutionID;
        private string solutionName;
        private string solutionDescription;
        private DateTime createdDate;
        private string createdByUser;
        private DateTime? modifiedDate;
        private string modifiedByUser;
        /// <summary>
        /// Deleted date and user are plain values; setting them does not raise isDirty.
        /// </summary>
        private DateTime? deletedDate;
        private string deletedByUser;
        /// <summary>
        /// False on a new instance.
        /// </summary>
        private bool isDirty;

        #endregion Member Variables

        #region Properties

        public Int32 SolutionID
        {
            get
            {
                return solutionID;
            }
            set
            {
                solutionID = value;
            }
        }

        public string SolutionName
        {
            get
            {
                return solutionName;
            }
            set
            {
                // Unlike SlnModel.ModelName, this setter does not compare old and new values, so
                // assigning the same name again still sets isDirty.
                solutionName = value;
                isDirty = true;
            }
        }

        public string SolutionDescription
        {
            get
            {
                return solutionDescription;
            }
            set
            {
                // Same unconditional rule: any assignment, even of an identical description, marks
                // the solution dirty.
                solutionDescription = value;
                isDirty = true;
            }
        }

        public DateTime CreatedDate
        {
            get
            {
                return createdDate;
            }
            set
            {
                createdDate = value;
            }
        }

        public string CreatedByUser
        {
            get
            {
                return createdByUser;
            }
            set
            {
                createdByUser = value;
            }
        }

        public DateTime? ModifiedDate
        {
            get
            {
                return modifiedDate;
            }
            set
            {
                modifiedDate = value;
            }
        }

        public string ModifiedByUser
        {
            get
            {
                return modifiedByUser;
            }
            set
            {
                modifiedByUser = value;
            }
        }

        public DateTime? DeletedDate
        {
            get
            {
                return deletedDate;
            }
            set
            {
                deletedDate = value;
            }
        }

        public string DeletedByUser
        {
            get
            {
                return deletedByUser;
            }
            set
            {
                deletedByUser = value;
            }
        }

        public bool IsDirty
        {
            get
            {
                return isDirty;
            }
            set
            {
                isDirty = value;
            }
        }
        #endregion Properties
    }
}
