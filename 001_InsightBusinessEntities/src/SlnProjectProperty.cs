/*
 * Stores one property value for a project, keyed by a byte property id and the project id, with an
 * optional modification date and user name.
 */
using System;

namespace Insight.BusinessEntities
{
    public class SlnProjectProperty
    {
        byte projectPropertyID;
        int projectID;
        /// <summary>
        /// Raw text; nothing here interprets it or compares it with the property's type.
        /// </summary>
        string propertyValue;
        DateTime? modifiedDate;
        string modifiedByUser;
        public byte ProjectPropertyID
        {
            set { projectPropertyID = value; }
            get { return projectPropertyID; }
        }
        public int ProjectID
        {
            set { projectID = value; }
            get { return projectID; }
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
