/*
 * Describes one property of a dataset by its short dataset id and short property id, its name and
 * scope text, and a flag marking it as common. It also carries a required creation date and an
 * optional modification date. Every accessor is a direct field read or write.
 */
using System;

namespace Insight.BusinessEntities
{
    public class MetaFacetDataesetPropertyInfo
    {
        #region Private Members
        /// <summary>
        /// Both ids are short, so each lies between -32768 and 32767.
        /// </summary>
        private short datasetID;
        private short datasetPropertyID;
        private string propertyName;
        private string propertyScope;
        /// <summary>
        /// Defaults to false until a caller sets it.
        /// </summary>
        private Boolean isCommonProperty;
        private DateTime createdDate;
        private DateTime? modifiedDate;
        #endregion
        
        #region Public Methods
        public short DatasetID
        {
            get { return datasetID; }
            set { datasetID = value; }
        }
        public short DatasetPropertyID
        {
            get { return datasetPropertyID; }
            set { datasetPropertyID = value; }
        }
        public string PropertyName
        {
            get { return propertyName; }
            set { propertyName = value; }
        }
        public string PropertyScope
        {
            get { return propertyScope; }
            set { propertyScope = value; }
        }
        public Boolean IsCommonProperty
        {
            get { return isCommonProperty; }
            set { isCommonProperty = value; }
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
