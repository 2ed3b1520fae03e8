/*
 * Describes one solution property entry: a byte id exposed as SolutionProperyID, name and display
 * name, data type and value list strings, and created and modified timestamps. Unlike
 * MetaModelProperty and MetaProjectProperty it has no default value field. All properties are
 * plain get/set pairs with no validation.
 */
using System;

namespace Insight.BusinessEntities
{
    public class MetaSolutionProperty
    {
        #region Memeber Variables
        
        /// <summary>
        /// The field is solutionPropertyID but its public property is spelled SolutionProperyID, so
        /// callers and any name-based binding must use that spelling.
        /// </summary>
        private Byte solutionPropertyID;
        private string propertyName;
        private string propertyDisplayName;
        private string propertyDataType;
        /// <summary>
        /// The value list is one unparsed string; the class neither splits it nor checks it against
        /// PropertyDataType.
        /// </summary>
        private string propertyValueList;
        private DateTime createdDate;
        /// <summary>
        /// Nullable; CreatedDate is a non-nullable DateTime.
        /// </summary>
        private DateTime? modifiedDate;

        #endregion Member Variables

        #region Properties

        public Byte SolutionProperyID
        {
            get
            {
                return solutionPropertyID;
            }
            set
            {
                solutionPropertyID = value;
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
