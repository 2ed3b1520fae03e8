/*
 * Stores one property value for a model action, keyed by the action id and a byte property id,
 * with an optional modification date and user name.
 */
using System;

namespace Insight.BusinessEntities
{
    public class SlnModelActionProperty
    {
        int modelActionID;
        byte actionPropertyID;
        /// <summary>
        /// Kept as text whatever the property's type; no parsing or validation happens here.
        /// </summary>
        string propertyValue;
        DateTime? modifiedDate;
        string modifiedByUser;
        public int ModelActionID
        {
            set { modelActionID = value; }
            get { return modelActionID; }
        }
        public byte ActionPropertyID
        {
            set { actionPropertyID = value; }
            get { return actionPropertyID; }
        }
        public string PropertyValue
        {
            set { propertyValue = value; }
            get { return propertyValue; }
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
    }   
}
