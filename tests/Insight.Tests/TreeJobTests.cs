/*
 * Starts the main window the way the launcher does and checks its solution tree, toolbar state and
 * the solution and model dialogs. Start reads the connection name from the program's own config
 * file and sets it globally, then shows frmMDIParent while a timer closes any message box raised
 * during load and records its text, so a load error fails the test instead of blocking it. Tree
 * nodes are matched to database rows by Tag, which holds the ID, and private methods and fields of
 * the forms are reached by reflection.
 */
using System;
using System.Configuration;
using System.IO;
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
	/// The main window started as LaunchApp does, its solution tree, and the solution and model dialogs.
	/// </summary>
	public class TreeJobTests
	{
		const string Db = SolutionTests.Db;

		// As LaunchApp: the connection name from the config beside the exe, then the main form.
		static frmMDIParent Start()
		{
			// The config file sits next to the program's assembly, so it is opened by path instead
			// of through the test runner's own config.
			ExeConfigurationFileMap map = new ExeConfigurationFileMap { ExeConfigFilename = Path.Combine(Path.GetDirectoryName(typeof(frmMDIParent).Assembly.Location), "Insight.PresentationLayer.exe.config") };
			// The setting stored under DefaultConnection becomes the connection the forms use.
			GlobalVariables.InsightConnString = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None).AppSettings.Settings[GlobalVariables.DefaultConnection].Value;
			// A load error shows a message box: close it so the run goes on, and fail.
			string error = null;
			// A Windows Forms timer ticks through this thread's message loop, so it can still fire
			// while a message box shown during load is pumping messages.
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += delegate
			{
				// Message boxes are found by type name; ToList copies them first because closing a
				// form changes Application.OpenForms during the loop.
				foreach(Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
				{
					error = f.Text;
					f.Close();
				}
			};
			timer.Start();
			frmMDIParent form = new frmMDIParent();
			form.Show();
			// The timer is needed only during load, so it is disposed before the recorded error is
			// checked.
			timer.Dispose();
			Assert.Null(error);
			return form;
		}

		static SolutionTreeNode Find(TreeNodeCollection nodes, int id)
		{
			// Convert.ToInt32 turns the Tag into the ID for comparison; Single requires exactly
			// one node with that ID.
			return nodes.Cast<SolutionTreeNode>().Single(n => Convert.ToInt32(n.Tag) == id);
		}

		static object Call(Form form, string method)
		{
			// Calls a private parameterless instance method by name.
			return form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
		}

		[Fact]
		public void MainForm_LoadsTreeFromDatabase_AndExpandsProjects()
		{
			int sol = SolutionTests.NewSolution(), prj = SolutionTests.NewProject(sol);
			frmMDIParent form = Start();
			SolutionTreeView tree = (SolutionTreeView)DialogTests.Get(form, "solnTree");
			SolutionTreeNode root = (SolutionTreeNode)tree.Nodes[0];
			Assert.Equal("Root", root.Text);
			// Selected with no click, as New Solution and Refresh read the selection.
			Assert.Same(root, tree.SelectedNode);
			SolutionTreeNode solution = Find(root.Nodes, sol);
			Assert.Equal(new BLSolutions(Db).GetSelectedSolution(sol).SolutionName, solution.Text);
			// The solution's projects appear as child nodes once it is expanded.
			solution.Expand();
			Assert.Equal(new BLProjects(Db).GetSelectedProject(prj).ProjectName, Find(solution.Nodes, prj).Text);
			form.Dispose();
		}

		[Fact]
		public void RefreshSolution_ShowsProjectAddedSince()
		{
			int sol = SolutionTests.NewSolution();
			frmMDIParent form = Start();
			SolutionTreeView tree = (SolutionTreeView)DialogTests.Get(form, "solnTree");
			SolutionTreeNode solution = Find(tree.Nodes[0].Nodes, sol);
			// The project is added after the tree loaded, so only the refresh can show it.
			int prj = SolutionTests.NewProject(sol);
			tree.SelectedNode = solution;
			Call(form, "RefreshSolution");
			// After the refresh the solution has exactly one child, the new project.
			Assert.Equal(prj, Convert.ToInt32(solution.Nodes.Cast<TreeNode>().Single().Tag));
			form.Dispose();
		}

		[Fact]
		public void Toolbar_FollowsSelectedNodeType()
		{
			int prj = SolutionTests.NewProject(SolutionTests.NewSolution()), mdl = SolutionTests.NewModel(prj);
			frmMDIParent form = Start();
			SolutionTreeView tree = (SolutionTreeView)DialogTests.Get(form, "solnTree");
			// Reads a private toolstrip item's Enabled flag by field name.
			Func<string, bool> enabled = name => ((ToolStripItem)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).Enabled;
			SolutionTreeNode solution = Find(tree.Nodes[0].Nodes, new BLProjects(Db).GetSelectedProject(prj).SolutionID);
			tree.SelectedNode = solution;
			// A solution node enables New Project and Refresh but not the model commands.
			Assert.True(enabled("newProjectToolStripButton") && enabled("refreshToolStripButton"));
			Assert.False(enabled("newModelToolStripButton") || enabled("viewModelToolStripButton"));
			solution.Expand();
			SolutionTreeNode project = Find(solution.Nodes, prj);
			project.Expand();
			tree.SelectedNode = Find(project.Nodes, mdl);
			// A model node enables View Model and Build and disables the solution-level commands.
			Assert.True(enabled("viewModelToolStripButton") && enabled("toolStripBtnBuild"));
			Assert.False(enabled("refreshToolStripButton") || enabled("newProjectToolStripButton"));
			form.Dispose();
		}

		[Fact]
		public void Solution_BlankNameIsRefused_ThenSaveCreatesAndRenames()
		{
			frmSolution form = new frmSolution(EditModes.Add, null);
			// Saving with the name still empty raises a message starting with Solution Name and
			// leaves IsValid false.
			Assert.StartsWith("Solution Name ", DialogTests.Click(form, form, "btnSaveSolution"));
			Assert.False(form.IsValid);
			string name = SolutionTests.Unique("Sol");
			DialogTests.Get(form, "txtSolutionName").Text = name;
			Assert.Null(DialogTests.Click(form, form, "btnSaveSolution"));
			// After a valid save the form's SelectedSolution carries the new ID.
			int id = form.SelectedSolution.SolutionID;
			Assert.Equal(name, new BLSolutions(Db).GetSelectedSolution(id).SolutionName);

			// In Update mode the form is given the saved ID, and the changed name must replace the
			// old one.
			form = new frmSolution(EditModes.Update, id);
			form.Show();
			DialogTests.Get(form, "txtSolutionName").Text = name + "b";
			Assert.Null(DialogTests.Click(form, form, "btnSaveSolution"));
			Assert.Equal(name + "b", new BLSolutions(Db).GetSelectedSolution(id).SolutionName);
		}

		[Fact]
		public void Model_BlankNameIsRefused_ThenSaveCreatesAndRenames()
		{
			int prj = SolutionTests.NewProject(SolutionTests.NewSolution());
			frmModel form = new frmModel(EditModes.Add, prj, null);
			// As with solutions, an empty name is refused before anything is saved.
			Assert.StartsWith("Model Name ", DialogTests.Click(form, form, "btnSaveModel"));
			string name = SolutionTests.Unique("Mdl");
			DialogTests.Get(form, "txtModelName").Text = name;
			Assert.Null(DialogTests.Click(form, form, "btnSaveModel"));
			Assert.True(form.IsValid);
			int id = form.SelectedModel.ModelID;
			Assert.Equal(name, new BLModels(Db).GetSelectedModel(id).ModelName);

			form = new frmModel(EditModes.Update, prj, id);
			form.Show();
			DialogTests.Get(form, "txtModelName").Text = name + "b";
			Assert.Null(DialogTests.Click(form, form, "btnSaveModel"));
			Assert.Equal(name + "b", new BLModels(Db).GetSelectedModel(id).ModelName);
		}
	}
}
