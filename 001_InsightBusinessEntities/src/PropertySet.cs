/*
 * Holds one property together with its current value, name, display name, data type and allowed
 * values list, and offers a static helper that flattens a list of these into one string of
 * id=value pairs. Only PropertyID and PropertyValue take part in that string; the other fields are
 * carried but not written out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Insight.BusinessEntities
{
    public class PropertySet
    {
        #region Member Variables

        private Byte propertyID;
        private string propertyName;
        private string propertyDisplayName;
        private string propertyDataType;
        private string propertyValuesList;
        private string propertyValue;
        private DateTime? modifiedDate;

        #endregion Member Variables

        #region Properties

        public Byte PropertyID
        {
            get
            {
                return propertyID;
            }
            set
            {
                propertyID = value;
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

        public string PropertyValuesList
        {
            get
            {
                return propertyValuesList;
            }
            set
            {
                propertyValuesList = value;
            }
        }

        public string PropertyValue
        {
            get
            {
                return propertyValue;
            }
            set
            {
                propertyValue = value;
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

        #region Methods

        /// <summary>
        /// Builds id=value pairs joined by the separator [;;], with none after the last pair.
        /// Example: PropertyID 3 with value a and PropertyID 7 with value b give 3=a[;;]7=b. A null
        /// or empty list returns an empty string, not null.
        /// </summary>
        public static string GetProperties(List<PropertySet> lstProperty)
        {
            StringBuilder sblstProperty = new StringBuilder();            

            try
            {
                if (lstProperty != null && lstProperty.Count > 0)
                {
                    // count tracks the position so the separator is appended only while another
                    // item follows, that is while count < Count - 1.
                    int count = 0;
                    foreach (PropertySet property in lstProperty)
                    {
                        sblstProperty.Append(property.PropertyID.ToString().Trim());
                        sblstProperty.Append("=");
                        // Calling ToString on a null PropertyValue, or reading a null list
                        // element, throws; the catch below then makes the whole call return null,
                        // so callers must handle null as well as an empty string.
                        sblstProperty.Append(property.PropertyValue.ToString());
                        if (count < lstProperty.Count - 1)
                        {
                            sblstProperty.Append("[;;]");
                        }
                        count = count + 1;
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
            
            return sblstProperty.ToString();
        }
        #endregion Methods

    }
}
