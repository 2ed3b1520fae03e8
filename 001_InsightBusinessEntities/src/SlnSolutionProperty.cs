/*
 * Stores one property value for a solution, keyed by a byte property id and the solution id, with
 * a modification date and user name.
 */
using System;

namespace Insight.BusinessEntities
{
    public class SlnSolutionProperty
    {
        byte solutionPropertyID;
        int solutionID;
        string propertyValue;
        /// <summary>
        /// This date is a plain DateTime, unlike the nullable dates in the sibling property
        /// records, so an unset value reads as DateTime.MinValue rather than null.
        /// </summary>
        DateTime modifiedDate;
        string modifiedByUser;
        public byte SolutionPropertyID
        {
            set { solutionPropertyID = value; }
            get { return solutionPropertyID; }
        }
        public int SolutionID
        {
            set { solutionID = value; }
            get { return solutionID; }
        }
        public string PropertyValue
        {
            set { propertyValue = value; }
            get { return propertyValue; }
        }
        public DateTime ModifiedDate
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
