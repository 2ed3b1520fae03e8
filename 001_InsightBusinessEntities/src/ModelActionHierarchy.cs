/*
 * Represents one parent-to-child link between two action ids inside a model, together with an
 * action name, as a mutable record.
 */
namespace Insight.BusinessEntities
{
    public class ModelActionHierarchy
    {
        #region Private Members
        private int modelID;
        /// <summary>
        /// Ids default to 0, and nothing checks that the parent differs from the child or that both
        /// belong to ModelID.
        /// </summary>
        private int parentActionID;
        private int childActionID;
        private string actionName;
        #endregion

        #region Public Members
        public int ModelID
        {
            get { return modelID; }
            set { modelID = value; }
        }
        public int ParentActionID
        {
            get { return parentActionID; }
            set { parentActionID = value; }
        }
        public int ChildActionID
        {
            get { return childActionID; }
            set { childActionID = value; }
        }
        public string ActionName
        {
            get { return actionName; }
            set { actionName = value; }
        }
        #endregion
    }
}
