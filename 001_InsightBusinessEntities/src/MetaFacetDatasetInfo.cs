/*
 * Carries one facet-to-dataset record: facet and dataset ids, a dataset type string, a mappings
 * flag, a MinAllowed and MaxAllowed pair, and created and modified timestamps. Every property is a
 * plain get/set over its field with no checks between them, so nothing here keeps MinAllowed at or
 * below MaxAllowed; callers must do that.
 */
using System;

namespace Insight.BusinessEntities
{
    public class MetaFacetDatasetInfo
    {
        #region Member Variables

        /// <summary>
        /// Byte limits the facet id to 0 to 255, the same type MetaFacetInfo and
        /// MetaFacetPropertyInfo use for FacetID.
        /// </summary>
        private Byte facetID;
        /// <summary>
        /// Int16 holds dataset ids from -32768 to 32767.
        /// </summary>
        private Int16 datasetID;
        private string datasetType;
        private bool containsMappings;
        /// <summary>
        /// Both limits are Int16 as well, so values outside -32768 to 32767 cannot be stored.
        /// </summary>
        private Int16 minAllowed;
        private Int16 maxAllowed;
        private DateTime createdDate;
        /// <summary>
        /// Nullable, while CreatedDate is a plain DateTime that reads as DateTime.MinValue until
        /// set.
        /// </summary>
        private DateTime? modifiedDate;

        #endregion Member Variables

        #region Properties

        public Byte FacetID
        {
            get
            {
                return facetID;
            }
            set
            {
                facetID = value;
            }
        }

        public Int16 DatasetID
        {
            get
            {
                return datasetID;
            }
            set
            {
                datasetID = value;
            }
        }

        public string DatasetType
        {
            get
            {
                return datasetType;
            }
            set
            {
                datasetType = value;
            }
        }

        public bool ContainsMappings
        {
            get
            {
                return containsMappings;
            }
            set
            {
                containsMappings = value;
            }
        }

        public Int16 MinAllowed
        {
            get
            {
                return minAllowed;
            }
            set
            {
                minAllowed = value;
            }
        }

        public Int16 MaxAllowed
        {
            get
            {
                return maxAllowed;
            }
            set
            {
                maxAllowed = value;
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

        #endregion Properties
    }
}
