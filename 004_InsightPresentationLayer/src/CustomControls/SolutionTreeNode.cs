namespace Insight.PresentationLayer.CustomControls
{
    /// <summary>
    /// Tree node that records which level it belongs to and whether that level has children to
    /// load.
    /// </summary>
    public class SolutionTreeNode : System.Windows.Forms.TreeNode
    {
        #region Properties
        /// <summary>
        /// Returns the group layer name of the current tree node
        /// </summary>
        public string GroupName
        {
            // Holds "Solution", "Project" or "Model", matching the level name used when the node
            // is built.
            get { return groupName; }
            set { groupName = value; }
        }

        /// <summary>
        /// Describes whether it contains child nodes or not(Does not have '+' sign)
        /// </summary>
        public bool HasChildren
        {
            // Set from the child count when the tree loads; model nodes may be true without a
            // placeholder child.
            get { return hasChildren; }
            set { hasChildren = value; }
        }
        #endregion

        #region Fields
        private string groupName;
        private bool hasChildren;
        #endregion

    }
}
