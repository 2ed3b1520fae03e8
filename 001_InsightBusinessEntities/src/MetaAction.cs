/*
 * Describes one action by its byte id, name and description, with a creation date and an optional
 * modification date; every accessor simply stores and returns its field.
 */
using System;

namespace Insight.BusinessEntities
{
    public class MetaAction
    {
        #region Private Members
        /// <summary>
        /// A byte id limits actions to the range 0 to 255.
        /// </summary>
        private byte actionID;
        private string actionName;
        private string actionDescription;
        private DateTime createdDate;
        /// <summary>
        /// Nullable, so null means no modification is recorded; CreatedDate is not nullable and
        /// reads as DateTime.MinValue until set.
        /// </summary>
        private DateTime? modifiedDate;
        #endregion
        #region Public Members
        public byte ActionID
        {
            get { return actionID; }
            set { actionID = value; }
        }
        public String ActionName
        {
            get { return actionName; }
            set { actionName = value; }
        }
        public String ActionDescription
        {
            get { return actionDescription; }
            set { actionDescription = value; }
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
