/*
 * Tests the project, group, parameter, connection and prefix dialogs by showing them and pressing
 * their buttons. It also supplies helpers that other test classes use. Get reads a private control
 * field by reflection. Message runs code while a timer captures and closes message boxes, and
 * Click builds on both to show a form, validate it and press a button. Results are read from the
 * dialog's properties, or from the database through the business layer.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Insight.BusinessEntities;
using Insight.BusinessLayer;
using Insight.PresentationLayer;
using Insight.PresentationLayer.Common;
using Xunit;

namespace Insight.Tests
{
	/// <summary>
	/// The dialogs for projects, connections, groups, scenario parameters and prefixes, driven
	/// through their own buttons as the user does.
	/// </summary>
	public class DialogTests
	{
		const string Db = SolutionTests.Db;

		internal static Control Get(Control owner, string name)
		{
			// GetField returns null when no private instance field has that name, so the call then
			// throws NullReferenceException.
			return (Control)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		// Runs the action and returns the text of the last message box it raised (each closed at
		// once), or null; every other open form is handed to other, when given, as it shows.
		internal static string Message(Action action, Action<Form> other = null)
		{
			string text = null;
			// A Windows Forms timer ticks on the UI thread, so it still fires while a modal box's
			// message loop runs inside action.
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += delegate
			{
				// Copied into an ArrayList first, because closing a form changes
				// Application.OpenForms while the loop runs.
				foreach(Form f in new ArrayList(Application.OpenForms))
					if(f.GetType().Name == "MessageBoxForm")
					{
						// The text comes from MessageBoxForm's private field msgbox_text; when
						// several boxes appear, the last one read wins.
						text = (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
						f.Close();
					}
					else if(other != null)
						other(f);
			};
			timer.Start();
			action();
			// Disposing stops the timer so it cannot close boxes after this call returns.
			timer.Dispose();
			return text;
		}

		// Shows the form, clicks the button (after validating the fields, as the mouse moving focus
		// does) and returns the text of the message box it raised (closed at once), or null.
		internal static string Click(Form form, Control owner, string button)
		{
			return Message(() =>
			{
				form.Show();
				form.ValidateChildren();
				((Button)Get(owner, button)).PerformClick();
			});
		}

		[Fact]
		public void Project_SaveCreatesThenRenamesTheProject()
		{
			string name = SolutionTests.Unique("Prj");
			frmProject form = new frmProject(EditModes.Add, SolutionTests.NewSolution(), 0);
			form.Show();
			Get(form, "txtProjectName").Text = name;
			// Save must raise no box, and afterwards the project is stored under the typed name.
			Assert.Null(Click(form, form, "btnSaveProject"));
			Assert.True(form.IsValid);
			int projectId = form.SelectedProject.ProjectID;
			Assert.Equal(name, new BLProjects(Db).GetSelectedProject(projectId).ProjectName);

			// Reopened in Update mode for the same project; the name field is filled from the
			// database.
			form = new frmProject(EditModes.Update, form.SelectedProject.SolutionID, projectId);
			form.Show();
			Assert.Equal(name, Get(form, "txtProjectName").Text);
			Get(form, "txtProjectName").Text = name + "b";
			Click(form, form, "btnSaveProject");
			Assert.Equal(name + "b", new BLProjects(Db).GetSelectedProject(projectId).ProjectName);
		}

		[Fact]
		public void Project_BlankNameIsRefused()
		{
			frmProject form = new frmProject(EditModes.Add, SolutionTests.NewSolution(), 0);
			Assert.StartsWith("Project Name ", Click(form, form, "btnSaveProject"));
			Assert.False(form.IsValid);
		}

		[Fact]
		public void ViewParameters_OkSplitsTheModelParameters()
		{
			// The model gets parameters P1 and P2, and AddModelParam links both by their IDs
			// joined with commas.
			int modelId = SolutionTests.NewModel(SolutionTests.NewProject(SolutionTests.NewSolution()), SolutionTests.Param("P1", "1"), SolutionTests.Param("P2", "2"));
			new BLModelParam(Db).AddModelParam(modelId, 0, 0, string.Join(",", new BLModels(Db).GetModelParameters(modelId).Cast<SlnParam>().Select(p => p.ID)), 0);
			frmViewParameters form = new frmViewParameters { ModelID = modelId };
			// Only P1 is preselected, so after Ok P2 ends up in the deselected list.
			form.SelectedParamsList.Add(SolutionTests.Param("P1", null));
			Assert.Null(Click(form, form, "btnOk"));
			Assert.False(form.Cancelled);
			Assert.Equal("P1", string.Join(",", form.SelectedParamsList.ConvertAll(p => p.Name)));
			Assert.Equal("P2", string.Join(",", form.DeSelectedParamsList.ConvertAll(p => p.Name)));
		}

		[Fact]
		public void ActionGroup_SaveAddsThenRenamesTheGroup()
		{
			int modelId = SolutionTests.NewModel(SolutionTests.NewProject(SolutionTests.NewSolution()));
			// Adds a group with ID -1 in Add mode; the saved group carries the dialog's default
			// name Group_1.
			frmActionGroup form = new frmActionGroup(0, -1, EditModes.Add, modelId);
			Assert.Null(Click(form, form, "btnSave"));
			Assert.True(form.IsValid);
			Assert.Equal("Group_1", new BLGroups(Db).GetSelectedGroup(form.GroupID).GroupName);

			form = new frmActionGroup(0, form.GroupID, EditModes.Update, modelId);
			Get(form, "txtGroupName").Text = "Loads";
			Click(form, form, "btnSave");
			Assert.Equal("Loads", new BLGroups(Db).GetSelectedGroup(form.GroupID).GroupName);
		}

		[Fact]
		public void ActionGroup_BlankNameIsRefused()
		{
			frmActionGroup form = new frmActionGroup(2, -1, EditModes.Add, 1);
			// A single space counts as a blank name.
			Get(form, "txtGroupName").Text = " ";
			Assert.StartsWith("Group Name ", Click(form, form, "btnSave"));
			Assert.False(form.IsValid);
		}

		[Fact]
		public void ConnectionDetails_BlankNameIsRefused()
		{
			frmConnectionDetails form = new frmConnectionDetails { ConEditMode = EditModes.Add, ConnectionMode = ConnectionMode.OtherDB };
			Assert.StartsWith("Connection Name ", Click(form, form, "btnOk"));
			// A refused Ok leaves IsCancelled true.
			Assert.True(form.IsCancelled);
		}

		[Fact]
		public void ConnectionDetails_OkReportsWhetherAnythingChanged()
		{
			// Runs once with the connection's own database name and once with a different one;
			// only the change sets IsDirty.
			foreach(string db in new[] { "db", "db2" })
			{
				frmConnectionDetails form = new frmConnectionDetails { ConEditMode = EditModes.Update, ConnectionMode = ConnectionMode.OtherDB };
				form.Connection = new SlnConnection(5, "Src", "SQL Server", "SqlServer", "srv", "db", "u", "p");
				// The field is set when the form loads, as if typed after the dialog opened.
				form.Load += delegate { Get(form, "txtDatabase").Text = db; };
				Assert.Null(Click(form, form, "btnOk"));
				Assert.False(form.IsCancelled);
				Assert.Equal(db != "db", form.IsDirty);
				Assert.Equal(db, form.Connection.InitialCatalog);
			}
		}

		[Fact]
		public void PrefixSuffixAll_PrefixButtonFillsTheForm()
		{
			frmPrefixSuffixAll form = new frmPrefixSuffixAll();
			Control ctrl = Get(form, "uCtrlPrefixSuffix1");
			Get(ctrl, "txtPrefixSuffix").Text = "pre_";
			// Prefix All with "pre_" must mark the result as a prefix and leave PrefixCount at 1.
			Click(form, ctrl, "btnPrefixAll");
			Assert.True(form.IsPrefix && form.IsPrefixSuffix);
			Assert.Equal("pre_", form.SPrefixSuffixAll);
			Assert.Equal(1, form.PrefixCount);
		}
	}
}
