/*
 * Lays a tree over a flat DataGridView: each node holds its parent, its child collection and its
 * level. The grid holds rows only for nodes whose ancestors are all expanded. Expand, Collapse and
 * the child collection add or remove rows through ShowRows, ShowChildRows and HideRows, which walk
 * a subtree in order and return the next free row index. The root keeps the grid in a field and
 * always counts as expanded. It is not shown as a row, so its children start at row 0.
 */
using System.Windows.Forms;
using Insight.BusinessEntities;

namespace Insight.PresentationLayer.UserControls.TreeGridView
{
    /// <summary>
    /// A grid row that is also a tree node. Its row is in the grid only while every ancestor is
    /// expanded; Index is the position among its siblings, RowIndex the grid row.
    /// </summary>
    public class InsightTreeGridNode : DataGridViewRow
    {
        /// <summary>
        /// Set only on the root; IsRoot is true exactly when it is non-null.
        /// </summary>
        internal InsightGridView grid;
        private InsightTreeGridNode parent;
        private InsightTreeGridNodeCollection nodes;
        private TreeGridBaseData nodeData;
        private SlnModelActionGroup group;
        private bool isGroupNode;
        private bool isExpanded;
        private int level;
        /// <summary>
        /// Stays -1 until a child collection renumbers its siblings.
        /// </summary>
        private int index = -1;

        public InsightTreeGridNode()
        {
            nodes = new InsightTreeGridNodeCollection(this);
        }

        public InsightTreeGridNode Parent
        {
            get { return parent; }
            internal set { parent = value; }
        }
        public InsightTreeGridNodeCollection Nodes
        {
            get { return nodes; }
        }
        public TreeGridBaseData NodeData
        {
            get { return nodeData; }
            set { nodeData = value; }
        }
        /// <summary>
        /// Setting a group makes the node a group node.
        /// </summary>
        public SlnModelActionGroup Group
        {
            get { return group; }
            // Assigning null clears the group flag as well.
            set { group = value; isGroupNode = value != null; }
        }
        public bool IsGroupNode
        {
            get { return isGroupNode; }
            set { isGroupNode = value; }
        }
        public bool IsRoot
        {
            get { return grid != null; }
        }
        public bool IsExpanded
        {
            // The root always counts as expanded, so its children are always shown.
            get { return isExpanded || IsRoot; }
        }
        public int Level
        {
            get { return level; }
        }
        /// <summary>
        /// Hides DataGridViewRow.Index, whose grid row value is exposed as RowIndex.
        /// </summary>
        public new int Index
        {
            get { return index; }
            internal set { index = value; }
        }
        public int RowIndex
        {
            get { return base.Index; }
        }

        public void SetLevel(int level)
        {
            this.level = level;
            foreach (InsightTreeGridNode child in nodes)
                child.SetLevel(level + 1);
        }

        public void Expand()
        {
            // Rows are inserted only if this node is itself in a grid; otherwise only the flag
            // changes.
            if (IsExpanded)
                return;
            isExpanded = true;
            if (DataGridView != null)
                ShowChildRows(RowIndex + 1);
        }

        public void Collapse()
        {
            // Removes every descendant row; on a collapsed node there are no rows to remove.
            if (IsRoot)
                return;
            foreach (InsightTreeGridNode child in nodes)
                child.HideRows();
            isExpanded = false;
        }

        /// <summary>
        /// Puts the data's column values into the cells.
        /// </summary>
        public void RefreshNode(TreeGridBaseData data)
        {
            nodeData = data;
            // Cell i takes data column i + 1, so cell 0 gets column 1.
            for (int i = 0; i < Cells.Count; i++)
                Cells[i].Value = data.GetValueAtColumn(i + 1);
        }

        /// <summary>
        /// Copies the cells, data, group, expansion and the child nodes; the copy has no parent.
        /// </summary>
        public override object Clone()
        {
            // The tree links are reset so the copy is detached, while children are cloned deeply
            // into a new collection.
            InsightTreeGridNode clone = (InsightTreeGridNode)base.Clone();
            clone.grid = null;
            clone.parent = null;
            clone.index = -1;
            clone.nodeData = nodeData;
            clone.group = group;
            clone.isGroupNode = isGroupNode;
            clone.isExpanded = isExpanded;
            clone.level = level;
            clone.nodes = new InsightTreeGridNodeCollection(clone);
            foreach (InsightTreeGridNode child in nodes)
                clone.nodes.Add((InsightTreeGridNode)child.Clone());
            return clone;
        }

        internal InsightGridView Grid
        {
            // A hidden non-root node has no DataGridView, so this yields null.
            get { return IsRoot ? grid : DataGridView as InsightGridView; }
        }

        /// <summary>
        /// Grid row after this node and its shown descendants.
        /// </summary>
        internal int NextRowIndex()
        {
            // Follows the last child down while expanded: for a node at row 5 whose last child
            // sits at 8 with one shown child at 9, the result is 10. A root with no children gives
            // 0.
            if (IsExpanded && nodes.Count > 0)
                return nodes.Last.NextRowIndex();
            return IsRoot ? 0 : RowIndex + 1;
        }

        internal int ShowRows(InsightGridView view, int rowIndex)
        {
            view.Rows.Insert(rowIndex, this);
            // E.g. inserted at 5 with two collapsed children: they take rows 6 and 7 and 8 is
            // returned.
            return IsExpanded ? ShowChildRows(rowIndex + 1) : rowIndex + 1;
        }

        internal int ShowChildRows(int rowIndex)
        {
            // Each returned index becomes the next child's insertion point, keeping siblings in
            // order.
            foreach (InsightTreeGridNode child in nodes)
                rowIndex = child.ShowRows(Grid, rowIndex);
            return rowIndex;
        }

        internal void HideRows()
        {
            // Descendants are removed first; a node not in a grid is skipped.
            foreach (InsightTreeGridNode child in nodes)
                child.HideRows();
            if (DataGridView != null)
                DataGridView.Rows.Remove(this);
        }
    }
}
