/*
 * Checks the tree-grid and model-action validation rules on bare controls built in code, without a
 * database or a form. Grid makes an InsightGridView with one column and no new-row line, so each
 * row's first cell holds its node's name and Rows joins those names to compare order, e.g. A,G,B.
 * Node creates a node with its cells for that grid, as a group when one is given.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Insight.BusinessEntities;
using Insight.PresentationLayer;
using Insight.PresentationLayer.UserControls.TreeGridView;
using Insight.PresentationLayer.Validations;
using Xunit;

namespace Insight.Tests
{
	/// <summary>
	/// Rules of the shared UI classes the model tab's jobs rest on.
	/// </summary>
	public class UiRulesTests
	{
		static InsightGridView Grid()
		{
			InsightGridView grid = new InsightGridView();
			// Without the new-row line, Rows lists only nodes.
			grid.AllowUserToAddRows = false;
			grid.Columns.Add(new InsightGridColumn());
			return grid;
		}

		static InsightTreeGridNode Node(InsightGridView grid, string name, SlnModelActionGroup group = null)
		{
			InsightTreeGridNode node = new InsightTreeGridNode();
			node.Group = group;
			node.CreateCells(grid, name);
			return node;
		}

		static string Rows(InsightGridView grid)
		{
			return string.Join(",", grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
		}

		[Fact]
		public void TreeGrid_RowsFollowTreeOrderAndExpansion()
		{
			InsightGridView grid = Grid();
			InsightTreeGridNode a = Node(grid, "A"), b = Node(grid, "B"), g = Node(grid, "G", new SlnModelActionGroup());
			grid.Nodes.Add(a);
			grid.Nodes.Add(b);
			// Inserting at 1 puts G between A and B and renumbers the indexes to 0, 1, 2; G's
			// child G1 adds no row while G is collapsed.
			grid.Nodes.Insert(1, g);
			g.Nodes.Add(Node(grid, "G1"));
			Assert.Equal("A,G,B", Rows(grid));
			Assert.Equal(new[] { 0, 1, 2 }, grid.Nodes.Select(n => n.Index));
			// Expanding from the child's side opens G, so G0 inserted afterwards shows at once;
			// its Level is 2 under the top-level G.
			grid.ExpandTreeGridNodeHierarchy(g.Nodes.First());
			g.Nodes.Insert(0, Node(grid, "G0"));
			Assert.Equal("A,G,G0,G1,B", Rows(grid));
			Assert.Equal(2, g.Nodes.First().Level);
			Assert.Same(g, grid.GetNodeForRow(3).Parent);
			g.Collapse();
			Assert.Equal("A,G,B", Rows(grid));
			g.Expand();
			// After expanding again, B follows A, G, G0 and G1, so its row index is 4.
			Assert.Equal(4, b.RowIndex);
		}

		[Fact]
		public void TreeGrid_DragMove_ClonesAndRemovesByIndex()
		{
			InsightGridView grid = Grid();
			foreach (string name in new[] { "A", "B", "C", "G" })
				grid.Nodes.Add(Node(grid, name, name == "G" ? new SlnModelActionGroup() : null));
			InsightTreeGridNode c = grid.Nodes.ElementAt(2), g = grid.Nodes.Last();
			// As CustomTabPage moves C above A: the clone goes in first, then the old index + 1 goes.
			grid.Nodes.Insert(0, (InsightTreeGridNode)c.Clone());
			grid.Nodes.RemoveAt(c.Index);
			Assert.Equal("C,A,B,G", Rows(grid));
			// And into a group, as AddGroup does.
			InsightTreeGridNode a = grid.Nodes.ElementAt(1);
			// A moves under G by adding a clone to G and removing the original; G is expanded so
			// A's row shows, and the top level is renumbered to C, B, G.
			g.Nodes.Add((InsightTreeGridNode)a.Clone());
			grid.Nodes.Remove(a);
			g.Expand();
			Assert.Equal("C,B,G,A", Rows(grid));
			Assert.Equal(new[] { 0, 1, 2 }, grid.Nodes.Select(n => n.Index));
		}

		[Fact]
		public void ModelActionsValidation_EmptyModel_IsInvalid()
		{
			// Model 0 with an empty grid has no actions, and that is invalid.
			Assert.False(new ModelActionsValidation().ValidateModelActions(0, Grid()));
		}

		[Fact]
		public void ModelActionsValidation_ActionWithoutSource_ShownRed()
		{
			InsightGridView grid = Grid();
			InsightTreeGridNode source = Node(grid, "Src"), sort = Node(grid, "Sort");
			source.NodeData = new SlnModelAction { ModelActionID = -1, ActionName = "GetSource - OLE DB" };
			sort.NodeData = new SlnModelAction { ModelActionID = -2, ActionName = "Sort" };
			grid.Nodes.Add(source);
			grid.Nodes.Add(sort);
			// The source action passes with no error text while Sort gets a red background, and
			// the check as a whole returns false.
			Assert.False(new ModelActionsValidation().ValidateModelActions(0, grid));
			Assert.Equal("", source.ErrorText);
			Assert.Equal(System.Drawing.Color.Red, sort.DefaultCellStyle.BackColor);
		}

		[Fact]
		public void MainForm_EditMenuCaptions_MatchModelTabCommands()
		{
			// The main form's designer resources are read directly, so the captions are checked
			// without creating the form.
			ComponentResourceManager resources = new ComponentResourceManager(typeof(frmMDIParent));
			string[] items = { "copyToolStripMenuItem1", "pasteToolStripMenuItem1", "deleteToolStripMenuItem", "editToolStripMenuItem1", "createGroupToolStripMenuItem" };
			Assert.Equal(new[] { "Copy", "Paste", "Delete", "Edit", "Create Group" }, items.Select(i => resources.GetString(i + ".Text")));
		}
	}
}
