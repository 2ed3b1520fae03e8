/*
 * Describes one configurable property of an action: the owning action's byte id, the property's
 * own byte id, its internal and display names, and its data type, allowed values and default, all
 * held as text. Creation and modification dates follow the same pattern as the action record.
 * Accessors store and return fields without checks.
 */
using System;

namespace Insight.BusinessEntities
{
    public class MetaActionProperty
    {
        #region Private Members
        /// <summary>
        /// Together with actionPropertyID this pair identifies the property; each id is a byte, so
        /// 0 to 255.
        /// </summary>
        private byte actionID;
        private byte actionPropertyID;
        private string propertyName;
        private string propertyDisplayName;
        /// <summary>
        /// The data type, the values list and the default are all plain strings, so nothing here
        /// parses them or checks that the default fits the type or the list.
        /// </summary>
        private string propertyDataType;
        private string propertyValuesList;
        /// <summary>
        /// Read and written through the property named PropertyDefaultValues, which holds this
        /// single string.
        /// </summary>
        private string propertyDefaultValue;
        private DateTime createdDate;
        /// <summary>
        /// Null until a modification is recorded; createdDate defaults to DateTime.MinValue.
        /// </summary>
        private DateTime? modifiedDate;
        #endregion

        #region Public Methods
        public byte ActionID
        {
            get { return actionID; }
            set { actionID = value; }
        }
        public byte ActionPropertyID
        {
            get { return actionPropertyID; }
            set { actionPropertyID = value; }
        }
        public string PropertyName
        {
            get { return propertyName; }
            set { propertyName = value; }
        }
        public string PropertyDisplayName
        {
            get { return propertyDisplayName; }
            set { propertyDisplayName = value; }
        }
        public string PropertyDataType
        {
            get { return propertyDataType; }
            set { propertyDataType = value; }
        }
        public string PropertyValuesList
        {
            get { return propertyValuesList; }
            set { propertyValuesList = value; }
        }
        public string PropertyDefaultValues
        {
            get { return propertyDefaultValue; }
            set { propertyDefaultValue = value; }
        }
        public DateTime CreatedDate
        {
            get { return createdDate; }
            set { createdDate = value; }
        }
        public DateTime? ModifiedDate
        {
            get { return modifiedDate; }
            set { modifiedDate = value; }
        }
        #endregion
    }
}
