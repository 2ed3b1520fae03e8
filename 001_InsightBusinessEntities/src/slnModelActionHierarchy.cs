/*
 * Holds one link between two model actions within a model: the model id, the child action id and
 * the parent action id, as Int32 values behind plain properties.
 */
using System;

namespace Insight.BusinessEntities
{
    public class slnModelActionHierarchy
    {
        #region Member Variables

        private Int32 modelID;
        private Int32 childModelActionID;
        private Int32 parentModelActionID;
        #endregion Member Variables

        #region Properties

        public Int32 ModelID
        {
            get
            {
                return modelID;
            }
            set
            {
                modelID = value;
            }
        }

        /// <summary>
        /// Exposed as ChildModleActionID and ParentModleActionID; code that reads these rows must
        /// use those exact names.
        /// </summary>
        public Int32 ChildModleActionID
        {
            get
            {
                return childModelActionID;
            }
            set
            {
                childModelActionID = value;
            }
        }

        public Int32 ParentModleActionID
        {
            get
            {
                return parentModelActionID;
            }
            set
            {
                parentModelActionID = value;
            }
        }

        #endregion Properties

    }
}
