using System.Collections.Generic;
using System.Windows.Forms;
using Insight.BusinessEntities;

namespace Insight.PresentationLayer.UserControls.TreeGridView
{
    /// <summary>
    /// DataGridView whose rows are the shown nodes of a tree under RootNode, in tree order.
    /// </summary>
    public class InsightGridView : DataGridView
    {
        private InsightTreeGridNode rootNode;
        private ImageList imageList;

        public InsightGridView()
        {
            rootNode = new InsightTreeGridNode();
            rootNode.grid = this;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        public InsightTreeGridNode RootNode
        {
            get { return rootNode; }
        }

        public InsightTreeGridNodeCollection Nodes
        {
            get { return rootNode.Nodes; }
        }

        public ImageList ImageList
        {
            get { return imageList; }
            set { imageList = value; }
        }

        public new InsightTreeGridNode CurrentRow
        {
            get { return base.CurrentRow as InsightTreeGridNode; }
        }

        public InsightTreeGridNode GetNodeForRow(DataGridViewRow row)
        {
            return row as InsightTreeGridNode;
        }

        public InsightTreeGridNode GetNodeForRow(int rowIndex)
        {
            return Rows[rowIndex] as InsightTreeGridNode;
        }

        /// <summary>
        /// Expands the node and every ancestor, so the node's row and children are shown.
        /// </summary>
        public void ExpandTreeGridNodeHierarchy(InsightTreeGridNode node)
        {
            if (node.Parent != null)
                ExpandTreeGridNodeHierarchy(node.Parent);
            node.Expand();
        }

        /// <summary>
        /// Adds the data under the group node whose GroupID matches its GroupID, else under the root.
        /// </summary>
        public void AddNodeToGrid(TreeGridBaseData data)
        {
            InsightTreeGridNode node = new InsightTreeGridNode();
            node.CreateCells(this);
            node.RefreshNode(data);
            (FindGroupNode(rootNode, data.GroupID) ?? rootNode).Nodes.Add(node);
        }

        /// <summary>
        /// Rebuilds the tree: the groups, expanded, each under its parent group, then the data.
        /// </summary>
        public void InitializeDataGrid(List<SlnModelActionGroup> groups, List<TreeGridBaseData> data)
        {
            Nodes.Clear();
            foreach (SlnModelActionGroup group in groups)
            {
                InsightTreeGridNode node = new InsightTreeGridNode();
                node.Group = group;
                node.Expand();
                node.CreateCells(this, group.GroupName);
                (FindGroupNode(rootNode, group.ParentGroupID) ?? rootNode).Nodes.Add(node);
            }
            foreach (TreeGridBaseData item in data)
                AddNodeToGrid(item);
        }

        private InsightTreeGridNode FindGroupNode(InsightTreeGridNode parent, int groupID)
        {
            foreach (InsightTreeGridNode node in parent.Nodes)
            {
                if (!node.IsGroupNode)
                    continue;
                if (node.Group != null && node.Group.GroupID == groupID)
                    return node;
                InsightTreeGridNode found = FindGroupNode(node, groupID);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
