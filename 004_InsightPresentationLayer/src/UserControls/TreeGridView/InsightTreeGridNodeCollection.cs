/*
 * Keeps a node's children in order and keeps the grid in step with them. Insert sets parent and
 * levels, renumbers the siblings' Index and, when the owner is in a grid and expanded, inserts the
 * new subtree's rows right after the previous sibling's last shown row. Remove hides the subtree's
 * rows before detaching it.
 */
using System.Collections;
using System.Collections.Generic;

namespace Insight.PresentationLayer.UserControls.TreeGridView
{
    /// <summary>
    /// The child nodes of a node. Adding or removing a node shows or hides its rows in the grid
    /// when the owner is shown and expanded.
    /// </summary>
    public class InsightTreeGridNodeCollection : IEnumerable<InsightTreeGridNode>
    {
        private readonly InsightTreeGridNode owner;
        private readonly List<InsightTreeGridNode> list = new List<InsightTreeGridNode>();

        internal InsightTreeGridNodeCollection(InsightTreeGridNode owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return list.Count; }
        }

        internal InsightTreeGridNode Last
        {
            // Throws on an empty list; callers check Count first.
            get { return list[list.Count - 1]; }
        }

        public void Add(InsightTreeGridNode node)
        {
            Insert(list.Count, node);
        }

        public void Insert(int index, InsightTreeGridNode node)
        {
            node.Parent = owner;
            // Level is set before rows are shown, so cells paint with the right indent.
            node.SetLevel(owner.Level + 1);
            list.Insert(index, node);
            ReCreateIndex();
            InsightGridView view = owner.Grid;
            if (view != null && owner.IsExpanded)
                node.ShowRows(view, index == 0 ? (owner.IsRoot ? 0 : owner.RowIndex + 1) : list[index - 1].NextRowIndex());
        }

        public void Remove(InsightTreeGridNode node)
        {
            // Rows are hidden while the node still belongs to this list and grid.
            node.HideRows();
            list.Remove(node);
            node.Parent = null;
            ReCreateIndex();
        }

        public void RemoveAt(int index)
        {
            Remove(list[index]);
        }

        public void Clear()
        {
            // Removing from the end means no remaining node shifts position between steps.
            while (list.Count > 0)
                RemoveAt(list.Count - 1);
        }

        /// <summary>
        /// Sets each node's Index to its position.
        /// </summary>
        public void ReCreateIndex()
        {
            for (int i = 0; i < list.Count; i++)
                list[i].Index = i;
        }

        public IEnumerator<InsightTreeGridNode> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }
}
