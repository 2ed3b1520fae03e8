/*
 * Drives the settings, parameter, scenario, connection and About forms by their control names and
 * checks both the messages they raise and what reaches the database. While and Edit are the two
 * helpers every test leans on: While runs a button click or cell edit and fills the first matching
 * dialog it opens, while Edit reproduces a user's cell edit. Data made for a test comes from
 * NewSolution, NewProject and NewModel. Where a test changes shared global settings, it restores
 * them and saves again.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Insight.BusinessEntities;
using Insight.BusinessLayer;
using Insight.PresentationLayer;
using Insight.PresentationLayer.Common;
using Insight.PresentationLayer.UserControls;
using Insight.PresentationLayer.UserControls.TreeGridView;
using Xunit;
using static Insight.Tests.DialogTests;
using static Insight.Tests.SolutionTests;

namespace Insight.Tests
{
	/// <summary>
	/// Parameters, settings, scenarios, connections and About, driven through their forms as the
	/// program opens them.
	/// </summary>
	public class SettingsJobTests
	{
		// While the action runs, fills and closes the first dialog of type T it opens (a message
		// box it raises is closed too); returns the text of the last message box, or null.
		static string While<T>(Action action, Action<T> fill = null) where T : Form
		{
			return Message(action, f =>
			{
				// Setting fill to null before calling it means only the first visible form of type
				// T is filled; later forms of that type, and every message box, pass through
				// untouched. With the default null fill nothing is filled, so While<Form> just
				// returns the message text.
				if(f is T && f.Visible && fill != null)
				{
					Action<T> once = fill;
					fill = null;
					// Validation runs before the fill so the dialog's validating handlers have
					// already fired on the controls it opened with.
					f.ValidateChildren();
					once((T)f);
					// If the fill's own button click left the dialog open, it is closed here so
					// the action can finish.
					if(f.Visible)
						f.Close();
				}
			});
		}

		// Types into a grid cell and leaves it, as the user does.
		static void Edit(DataGridView grid, string column, int row, string text)
		{
			grid.CurrentCell = grid[column, row];
			// Passing true selects the cell's content, so the text typed next replaces it.
			grid.BeginEdit(true);
			ComboBox combo = grid.EditingControl as ComboBox;
			// For a combo cell the text must match an item exactly; FindStringExact gives -1
			// otherwise, which leaves nothing selected.
			if(combo != null)
				combo.SelectedIndex = combo.FindStringExact(text);
			else
				grid.EditingControl.Text = text;
			// Marking the cell dirty makes EndEdit commit the editing control's value to the cell,
			// as leaving the cell would.
			grid.NotifyCurrentCellDirty(true);
			grid.EndEdit();
		}

		[Fact]
		public void GlobalParameters_AddSavesThroughTheParameterDialog()
		{
			string name = Unique("G");
			frmGlobalParameters form = new frmGlobalParameters();
			form.Show();
			While<frmParameter>(((Button)Get(form, "btnAdd")).PerformClick, p =>
			{
				Get(p, "txtParameterName").Text = name;
				Get(p, "txtValue").Text = "v";
				p.ValidateChildren();
				((Button)Get(p, "btnSave")).PerformClick();
			});
			// A null result from Click means saving raised no message box.
			Assert.Null(Click(form, form, "btnSave"));
			Assert.Equal("v", new BLParam(Db).GetGlobalParameters().Cast<SlnParam>().Single(x => x.Name == name).ModelValue);
		}

		[Fact]
		public void ParameterName_WithSpace_IsRefused()
		{
			frmParameter form = new frmParameter(EditModes.Add, ParamLevel.Global, 0);
			form.Show();
			Get(form, "txtParameterName").Text = "my param";
			Get(form, "txtValue").Text = "v";
			Assert.StartsWith("Parameter name should be alphanumeric.", Click(form, form, "btnSave"));
			form.Close();
		}

		[Fact]
		public void ProjectParameter_InheritTakesSolutionValue_InUseCannotBeDeleted()
		{
			// The solution and the project each define X, with values s and p, so the inherited
			// value can be told apart.
			int sol = NewSolution(Param("X", "s")), prj = NewProject(sol, Param("X", "p"));
			frmProject form = new frmProject(EditModes.Update, sol, prj);
			form.Show();
			Control ctrl = Get(form, "uCtrlSettingsAndParameters1");
			((TabControl)Get(ctrl, "tcSettingsAndParameters")).SelectedIndex = 1;
			InsightGridView grid = (InsightGridView)Get(ctrl, "igvParameters");
			DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => grid.GetNodeForRow(r).NodeData is SlnParam);
			// Ticking column 2 makes the row inherit, and column 3 then shows the solution's s
			// instead of the project's p.
			row.Cells[2].Value = true;
			Assert.Equal("s", row.Cells[3].Value);
			int id = ((SlnParam)grid.GetNodeForRow(row).NodeData).ID, mdl = NewModel(prj);
			// Linking the parameter to a new model is what puts it in use, so deleting it must be
			// refused.
			new BLModelParam(Db).AddModelParam(mdl, id, 2000000 + mdl, id + ",", 1);
			grid.ClearSelection();
			row.Selected = true;
			Assert.Equal("Parameter is in use. It cannot be deleted.", While<Form>(((Button)Get(ctrl, "btnDeleteParameter")).PerformClick));
			form.Close();
		}

		// Two parameters added before a save: a value typed into the second one's row is saved with it.
		[Fact]
		public void ProjectParameters_ValueTypedForTheSecondNewOneIsSavedWithIt()
		{
			int sol = NewSolution(), prj = NewProject(sol);
			frmProject form = new frmProject(EditModes.Update, sol, prj);
			form.Show();
			Control ctrl = Get(form, "uCtrlSettingsAndParameters1");
			((TabControl)Get(ctrl, "tcSettingsAndParameters")).SelectedIndex = 1;
			foreach(string name in new[] { "P1", "P2" })
				While<frmParameter>(((Button)Get(ctrl, "btnAddParameter")).PerformClick, p =>
				{
					Get(p, "txtParameterName").Text = name;
					Get(p, "txtValue").Text = "v";
					p.ValidateChildren();
					((Button)Get(p, "btnSave")).PerformClick();
				});
			InsightGridView grid = (InsightGridView)Get(ctrl, "igvParameters");
			// Only P2's row is changed, so after sorting by name the saved values read v for P1
			// and x for P2.
			grid.Rows.Cast<DataGridViewRow>().Single(r => grid.GetNodeForRow(r).NodeData is SlnParam && ((SlnParam)grid.GetNodeForRow(r).NodeData).Name == "P2").Cells[3].Value = "x";
			Assert.Null(Click(form, form, "btnSaveProject"));
			SlnParam[] saved = new BLProjects(Db).GetProjectParameters(prj).Cast<SlnParam>().OrderBy(x => x.Name).ToArray();
			Assert.Equal(new[] { "v", "x" }, saved.Select(x => x.ModelValue));
		}

		[Fact]
		public void GlobalSettings_SingleModeOnWithoutConnection_IsRefused_ElseSaved()
		{
			frmGlobalSettings form = new frmGlobalSettings();
			form.Show();
			uCtrlSettingsAndParameters ctrl = (uCtrlSettingsAndParameters)Get(form, "uCtrlSettingsAndParameters1");
			// Ordered by name length, s[0] is the shorter-named connection setting and s[1] the
			// mode setting.
			SlnSetting[] s = ctrl.TreeGridBaseDataList.Cast<SlnSetting>().Where(x => x.Name.StartsWith("Single Connection String")).OrderBy(x => x.Name.Length).ToArray();
			// The original values are kept so the second save writes the global settings back as
			// they were.
			string mode = s[1].GlobalValue, con = s[0].GlobalValue;
			s[1].GlobalValue = "On";
			s[0].GlobalValue = "";
			Assert.StartsWith("Please Select Single Connection String", Click(form, form, "btnSave"));
			s[1].GlobalValue = mode;
			s[0].GlobalValue = con;
			Assert.Null(Click(form, form, "btnSave"));
			// A successful save closes and disposes the form, while the refused save left it open.
			Assert.True(form.IsDisposed);
		}

		// Preview Rows offers its seeded values; entering its cell again shows the saved one.
		[Fact]
		public void GlobalSettings_PreviewRowsSavedValueShownOnEntry()
		{
			// Enters the cell, picks the value and saves; returns what the cell showed on entry.
			Func<string, string> choose = value =>
			{
				frmGlobalSettings form = new frmGlobalSettings();
				form.Show();
				InsightGridView grid = (InsightGridView)Get(Get(form, "uCtrlSettingsAndParameters1"), "insightGridView1");
				int row = grid.Rows.Cast<DataGridViewRow>().Single(r => "Preview Rows".Equals(r.Cells[0].Value)).Index;
				// Entering the cell opens its editor, whose text is what the user sees before
				// choosing.
				grid.CurrentCell = grid[10, row];
				string shown = grid.EditingControl.Text;
				Edit(grid, grid.Columns[10].Name, row, value);
				Assert.Null(Click(form, form, "btnSave"));
				return shown;
			};
			// The first call stores 1000, so the second call finds 1000 shown on entry before it
			// saves 100.
			choose("1000");
			Assert.Equal("1000", choose("100"));
		}

		[Fact]
		public void ScenarioDirector_SavesScenarioWithParameter_DuplicateNameRefused()
		{
			// Both models get the parameter, so either can be picked in the scenario grid; other
			// is used later for the cancelled choice.
			int sol = NewSolution(Param("X", "s")), prj = NewProject(sol), mdl = NewModel(prj), other = NewModel(prj);
			int id = ((SlnParam)new BLSolutions(Db).GetSolutionParameters(sol).Single()).ID;
			new BLModelParam(Db).AddModelParam(mdl, id, 3000000 + mdl, id + ",", 1);
			new BLModelParam(Db).AddModelParam(other, id, 3000000 + other, id + ",", 1);
			frmScenarioDirector form = new frmScenarioDirector { SelectedSolution = new BLSolutions(Db).GetSelectedSolution(sol).SolutionName,
				SelectedProject = new BLProjects(Db).GetSelectedProject(prj).ProjectName };
			form.Show();
			DataGridView grid = (DataGridView)Get(form, "dgvScenarios");
			Click(form, form, "btnAdd");
			Edit(grid, "ScenarioName", 0, "S1");
			// Choosing a model in the grid opens frmViewParameters; its first parameter is checked
			// and accepted.
			While<frmViewParameters>(() => Edit(grid, "Model", 0, new BLModels(Db).GetSelectedModel(mdl).ModelName), v =>
			{
				((CheckedListBox)Get(v, "clbParameters")).SetItemChecked(0, true);
				((Button)Get(v, "btnOk")).PerformClick();
			});
			Assert.Equal("Save changes completed.", Click(form, form, "btnSave"));
			DataRow row = new BLScenarioParams(Db).GetScenarioParameters(prj).Rows.Cast<DataRow>().Single();
			Assert.Equal("S1", row["ScenarioName"]);
			// The scenario row carries the solution's value s, as the projects and models set no
			// value of their own for X.
			Assert.Equal("s", row["ParamValue"]);
			// Another model chosen, then its parameters cancelled: the row keeps the first model.
			While<frmViewParameters>(() => Edit(grid, "Model", 0, new BLModels(Db).GetSelectedModel(other).ModelName), v => ((Button)Get(v, "btnCancel")).PerformClick());
			Assert.Equal(new BLModels(Db).GetSelectedModel(mdl).ModelName, grid["Model", 0].Value);
			Click(form, form, "btnAdd");
			// s1 differs from S1 only in case, and it is still refused as a duplicate.
			Assert.Equal("Please enter unique scenario names.", While<Form>(() => Edit(grid, "ScenarioName", 1, "s1")));
			form.Dispose();
		}

		[Fact]
		public void InsightConnections_ListTheProgramsConfig_DefaultCannotBeDeleted()
		{
			frmConnectionList form = new frmConnectionList(ConnectionMode.InsightDB);
			form.Show();
			DataGridView grid = (DataGridView)Get(form, "dgvConnectionList");
			// The first row is the connection named by Db, the one the program's config supplies.
			Assert.Equal(Db, ((SlnConnection)grid.Rows[0].DataBoundItem).ConnectionName);
			Assert.Equal("Please select non-default connection to delete.", Click(form, form, "btnDelete"));
			form.Close();
		}

		[Fact]
		public void About_ShowsClientAndDatabaseVersion()
		{
			frmMDIParent form = new frmMDIParent();
			// The About menu item is a private field of the form, so reflection reads it.
			ToolStripMenuItem about = (ToolStripMenuItem)typeof(frmMDIParent).GetField("aboutToolStripMenuItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
			// With no fill, While returns the text of the message box the menu item raises.
			string text = While<Form>(about.PerformClick);
			Assert.Contains("Client Version : 2.3.0.1", text);
			Assert.Contains("Database Version : " + new BLConfig(Db).GetConfigValue("DBVersion"), text);
			form.Dispose();
		}
	}
}
