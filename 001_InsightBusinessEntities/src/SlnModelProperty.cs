/*
 * Stores one property value for a model, keyed by a byte property id and the model id, with an
 * optional modification date and user name.
 */
using System;

namespace Insight.BusinessEntities
{
    public class SlnModelProperty
    {
        byte modelPropertyID;
        int modelID;
        /// <summary>
        /// The value is text of any form; nothing here checks it against the property's type.
        /// </summary>
        string propertyValue;
        DateTime? modifiedDate;
        string modifiedByUser;
        public byte ModelPropertyID
        {
            set { modelPropertyID = value; }
            get { return modelPropertyID; }
        }
        public int ModelID
        {
            set { modelID = value; }
            get { return modelID; }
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
