/*
 * Holds one facet definition: a byte facet id, type, name and class id strings, and created and
 * modified timestamps, exposed through plain get/set properties with no validation.
 */
using System;

namespace Insight.BusinessEntities
{
    public class MetaFacetInfo
    {
        #region Member Variables

        /// <summary>
        /// Byte id, 0 to 255; MetaFacetDatasetInfo and MetaFacetPropertyInfo also carry a byte
        /// FacetID.
        /// </summary>
        private Byte facetID;
        private string facetType;
        private string facetName;
        /// <summary>
        /// A string rather than a number despite the ID suffix; it is stored exactly as given.
        /// </summary>
        private string facetClassID;
        private DateTime createdDate;
        /// <summary>
        /// Nullable, unlike CreatedDate, a non-nullable DateTime that defaults to
        /// DateTime.MinValue.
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

        public string FacetType
        {
            get
            {
                return facetType;
            }
            set
            {
                facetType = value;
            }
        }

        public string FacetName
        {
            get
            {
                return facetName;
            }
            set
            {
                facetName = value;
            }
        }

        public string FacetClassID
        {
            get
            {
                return facetClassID;
            }
            set
            {
                facetClassID = value;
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
