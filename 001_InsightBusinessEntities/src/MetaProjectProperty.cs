/*
 * Describes one project property entry with the same fields as MetaModelProperty: a byte id, name,
 * display name, data type, value list and default value strings, and created and modified
 * timestamps. Every property is a plain get/set over its field, so an instance only carries values
 * between callers and does no checking or conversion itself.
 */
using System;

namespace Insight.BusinessEntities
{
    public class MetaProjectProperty
    {
        #region Member Variables

        /// <summary>
        /// Byte id with a range of 0 to 255, the same type PropertySet uses for PropertyID.
        /// </summary>
        private Byte projectPropertyID;
        /// <summary>
        /// PropertyName and PropertyDisplayName are kept separately; nothing here derives one from
        /// the other, so both must be set.
        /// </summary>
        private string propertyName;
        private string propertyDisplayName;
        private string propertyDataType;
        private string propertyValueList;
        /// <summary>
        /// Stored as text whatever PropertyDataType says; any conversion to a typed value happens
        /// outside this class.
        /// </summary>
        private string propertyDefaultValue;
        private DateTime createdDate;
        /// <summary>
        /// Nullable, unlike CreatedDate.
        /// </summary>
        private DateTime? modifiedDate;

        #endregion Member Variables

        #region Properties

        public Byte ProjectPropertyID
        {
            get
            {
                return projectPropertyID;
            }
            set
            {
                projectPropertyID = value;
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
