/*
 * Describes one model property entry: a byte id, the internal name, a display name, the data type
 * name, the allowed value list and a default value, all plain strings, plus created and modified
 * timestamps. MetaProjectProperty has the same shape with a project-level id, and
 * MetaSolutionProperty the same minus the default value.
 */
using System;

namespace Insight.BusinessEntities
{
    public class MetaModelProperty
    {
        #region Member Variables

        /// <summary>
        /// Byte id, so at most 256 distinct values (0 to 255); PropertySet.PropertyID is also a
        /// byte.
        /// </summary>
        private Byte modelPropertyID;
        private string propertyName;
        private string propertyDisplayName;
        /// <summary>
        /// Data type, value list and default value are unparsed strings; no setter checks that the
        /// default appears in the value list or fits the data type.
        /// </summary>
        private string propertyDataType;
        private string propertyValueList;
        private string propertyDefaultValue;
        private DateTime createdDate;
        /// <summary>
        /// Nullable; CreatedDate defaults to DateTime.MinValue until set.
        /// </summary>
        private DateTime? modifiedDate;

        #endregion Member Variables

        #region Properties

        public Byte ModelPropertyID
        {
            get
            {
                return modelPropertyID;
            }
            set
            {
                modelPropertyID = value;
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

        public string PropertyDisplayName
        {
            get
            {
                return propertyDisplayName;
            }
            set
            {
                propertyDisplayName = value;
            }
        }

        public string PropertyDataType
        {
            get
            {
                return propertyDataType;
            }
            set
            {
                propertyDataType = value;
            }
        }

        public string PropertyValueList
        {
            get
            {
                return propertyValueList;
            }
            set
            {
                propertyValueList = value;
            }
        }

        public string PropertyDefaultValue
        {
            get
            {
                return propertyDefaultValue;
            }
            set
            {
                propertyDefaultValue = value;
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
