using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Insight.BusinessLayer;
using Insight.PresentationLayer;
using Insight.PresentationLayer.Common;
using Insight.PresentationLayer.CustomControls;
using Xunit;

namespace Insight.Tests
{
	/// <summary>
	/// The action editors as the model tab opens them: each control saves through the BL and
	/// what it saved is read back.
	/// </summary>
	public class ActionJobTests
	{
		const string Db = SolutionTests.Db;
		readonly BLModelActions bl = new BLModelActions(Db);

		// A source action "name" with the columns CustId (int) and Name (varchar(20)).
		int Source(int model, string name)
		{
			int id = bl.AddModelAction(model, 1, name, null, "test", "1=" + name, 0, null);
			BLModelActionColumnInfo cols = new BLModelActionColumnInfo(Db);
			cols.AddModelActionColumnInfo(id, "dbo", "T", "CustId", "int", null, "NO", null, null, null, null, "CustId");
			cols.AddModelActionColumnInfo(id, "dbo", "T", "Name", "varchar", null, "YES", 20, null, null, null, "Name");
			return id;
		}

		static frmModelActionEdit Open(int model, ActionType type, string source, EditModes mode = EditModes.Add, int action = 0)
		{
			frmModelActionEdit form = new frmModelActionEdit(mode, action, model, type, source);
			form.Show();
			return form;
		}

		// Sets a property in the control's grid and raises PropertyValueChanged as the grid does.
		static void Change(Control ctrl, string name, object value)
		{
			PropertyGridControl grid = (PropertyGridControl)ctrl.GetType().GetProperty("ActionPropertyGrid").GetValue(ctrl, null);
			GridItem root = grid.SelectedGridItem;
			while(root.Parent != null)
				root = root.Parent;
			GridItem item = root.GridItems.Cast<GridItem>().SelectMany(g => new[] { g }.Concat(g.GridItems.Cast<GridItem>())).First(g => g.PropertyDescriptor != null && g.PropertyDescriptor.Name == name);
			object old = item.Value;
			item.PropertyDescriptor.SetValue(grid.SelectedObject, value);
			ctrl.GetType().GetMethod("objPropertyGrid_PropertyValueChanged", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ctrl, new object[] { grid, new PropertyValueChangedEventArgs(item, old) });
		}

		static string[] Names(DataTable t) { return t.Rows.Cast<DataRow>().Select(r => r["ModelActionName"].ToString()).ToArray(); }

		[Fact]
		public void UnionAll_NeedsSecondSourceThenSavesBothParents()
		{
			int m = SolutionTests.NewModel(SolutionTests.NewProject(SolutionTests.NewSolution()));
			Source(m, "A");
			Source(m, "B");
			frmModelActionEdit form = Open(m, ActionType.UnionAll, "A");
			Control ctrl = DialogTests.Get(form, "objCtrlMergeAll");
			Assert.Equal("Select Source2.", DialogTests.Click(form, ctrl, "btnSaveModel"));
			Change(ctrl, "Source2", "B");
			Assert.Null(DialogTests.Click(form, ctrl, "btnSaveModel"));
			int all = (int)new BLModels(Db).GetModelActions(m, out _).Tables[0].Rows.Cast<DataRow>().Single(r => r["ModelActionName"].ToString() == "Union All_1")["ModelActionID"];
			Assert.Equal(new[] { "A", "B" }, Names(bl.GetModelActionSourceAndDestination(m, all).Tables[0]));
			form.Dispose();
		}
	}
}
