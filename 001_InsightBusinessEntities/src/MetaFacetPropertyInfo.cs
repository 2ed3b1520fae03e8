/*
 * Holds one facet property entry: the facet it belongs to, its own Int16 id, its name, a
 * common-property flag and created and modified timestamps. ScnScenarioInfo keeps a list of these
 * in MetaFacetPropertyList.
 */
using System;

namespace Insight.BusinessEntities
{
    public class MetaFacetPropertyInfo
    {
        #region Member Variables
        
        /// <summary>
        /// Byte facet id, 0 to 255, the same type as MetaFacetInfo.FacetID.
        /// </summary>
        private Byte facetID;
        /// <summary>
        /// Int16 here, while ScnScenarioPropertyInfo stores its FacetPropertyID as Int32, so
        /// copying a value from that class into this one needs an explicit narrowing cast.
        /// </summary>
        private Int16 facetPropertyID;
        private string propertyName;
        private bool isCommonProperty;
        private DateTime createdDate;
        /// <summary>
        /// Nullable; CreatedDate is not and defaults to DateTime.MinValue.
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

        public Int16 FacetPropertyID
        {
            get
            {
                return facetPropertyID;
            }
            set
            {
                facetPropertyID = value;
            }
        }

        public string PropertyName
        {
            get
            {
                return propertyName;
            }
            set
            {
                propertyName = value;
            }
        }

        public bool IsCommonProperty
        {
            get
            {
                return isCommonProperty;
            }
            set
            {
                isCommonProperty = value;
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
