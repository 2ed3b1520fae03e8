/*
 * Holds one model record: project and model ids, name and description, production promotion and
 * demotion dates, and created, modified and deleted audit fields. Only ModelName and
 * ModelDescription raise IsDirty, and only when the new value differs; ids, dates and user fields
 * change without marking the object dirty. Nothing here clears the flag, so a caller that saves
 * changes must set IsDirty to false itself.
 */
using System;

namespace Insight.BusinessEntities
{
    public class SlnModel
    {
        #region Member Variables

        private Int32 projectID;
        private Int32 modelID;
        private string modelName;
        private string modelDescription;
        /// <summary>
        /// Both production dates are nullable and unrelated in code; nothing checks that demotion
        /// follows promotion.
        /// </summary>
        private DateTime? prodPromotionDate;
        private DateTime? prodDemotionDate;
        private DateTime createdDate;
        private string createdByUser;
        private DateTime? modifiedDate;
        private string modifiedByUser;
        /// <summary>
        /// Deleted date and user are plain values; setting them does not mark the object dirty or
        /// affect any other member.
        /// </summary>
        private DateTime? deletedDate;
        private string deletedByUser;
        /// <summary>
        /// False on a new instance; set true by the ModelName and ModelDescription setters and
        /// otherwise changed only through the IsDirty property.
        /// </summary>
        private bool isDirty;

        #endregion Member Variables

        #region Properties

        public Int32 ProjectID
        {
            get
            {
                return projectID;
            }
            set
            {
                projectID = value;
            }
        }

        public Int32 ModelID
        {
            get
            {
                return modelID;
            }
            set
            {
                modelID = value;
            }
        }

        public string ModelName
        {
            get
            {
                return modelName;
            }
            set
            {
                // String != compares content, so assigning the same text again leaves isDirty
                // untouched; changing A to B sets it, and going from null to an empty string also
                // counts as a change.
                if (modelName != value)
                {
                    modelName = value;
                    isDirty = true;
                }
            }
        }

        public string ModelDescription
        {
            get
            {
                return modelDescription;
            }
            set
            {
                // Same rule as ModelName: only a real change of text marks the model dirty.
                if (modelDescription != value)
                {
                    modelDescription = value;
                    isDirty = true;
                }
            }
        }

        public DateTime? ProdPromotionDate
        {
            get
            {
                return prodPromotionDate;
            }
            set
            {
                prodPromotionDate = value;
            }
        }

        public DateTime? ProdDemotionDate
        {
            get
            {
                return prodDemotionDate;
            }
            set
            {
                prodDemotionDate = value;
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
