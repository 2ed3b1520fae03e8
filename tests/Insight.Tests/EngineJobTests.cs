/*
 * Drives the model tab and the scenario build/execute form against a live model whose chain is a
 * source, sort, filter, derived column and destination. The constructor writes that chain through
 * the BL on every test, since xUnit makes a new instance per test. Each action's column info is
 * recorded beside it. The filter is linked to the model parameter MinAmount. The UI tests open the
 * tab, run a toolbar or menu step through Run, and check both the message box it raised and the
 * .dtsx/.dtsconfig files written where the Save dialog or the scenario form put them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Insight.BusinessEntities;
using Insight.BusinessLayer;
using Insight.PresentationLayer;
using Insight.PresentationLayer.CustomControls;
using System.Windows.Forms;
using Xunit;
using static Insight.Tests.SolutionTests;

namespace Insight.Tests
{
	/// <summary>
	/// Preview, build, execute and scenario build / execute through the model tab and frmExecuteScenario, and the rules they rest on, for a model of source, sort, filter, derived column and destination over engsrc/engdst.
	/// </summary>
	public class EngineJobTests
	{
		/// <summary>
		/// OLE DB connection string template; string.Format puts the catalog name into {0}, so the
		/// source and destination actions point at engsrc and engdst.
		/// </summary>
		const string Ole = "Data Source=127.0.0.1,11433;Initial Catalog={0};Provider=SQLNCLI.1;User ID=insight;Password=insight;Encrypt=False;Auto Translate=False";
		readonly BLModelActions bl = new BLModelActions(Db);
		/// <summary>
		/// Ids of the solution, project and model made in the constructor, and of the sort action.
		/// </summary>
		int sol, prj, mdl, sort;

		public EngineJobTests()
		{
			// IF NOT EXISTS lets every test instance run this again over tables that earlier tests
			// already made.
			ExecSql("CREATE DATABASE IF NOT EXISTS engsrc; CREATE DATABASE IF NOT EXISTS engdst; CREATE TABLE IF NOT EXISTS engsrc.Orders (Id INT, Customer VARCHAR(50), Amount INT);"
				+ "CREATE TABLE IF NOT EXISTS engdst.BigOrders (OrderId INT, CustName VARCHAR(50), Amount INT, Doubled INT)");
			sol = NewSolution();
			prj = NewProject(sol);
			// The model gets one parameter, MinAmount with value 20, which the filter criterion
			// below refers to as @[User::MinAmount].
			mdl = NewModel(prj, Param("MinAmount", "20"));
			// Properties are key=value pairs joined by "[;;]". The keys are the ids of the action
			// properties, so each action type uses its own key range.
			int src = Add(1, "Orders", 0, "1=Orders[;;]6=Orders[;;]8=0[;;]10=Id;Customer;Amount[;;]11=" + string.Format(Ole, "engsrc") + "[;;]20=Log");
			// Each later action names its parent in the second entry (27, 77, 177, 52 here),
			// matching the parent id passed to Add.
			sort = Add(2, "ByAmount", src, "26=ByAmount[;;]27=" + src + "[;;]28=Amount|1[;;]45=Log");
			// Keeps the rows whose Amount is greater than MinAmount, which is 20 here and 35 in
			// the scheduled scenario.
			int flt = Add(4, "BigOnes", sort, "76=BigOnes[;;]77=" + sort + "[;;]78=(|Amount|Greater Than|@[User::MinAmount]|)[;;]79=False");
			// Doubled is passed as the extra column, so the derived column's column info lists Id,
			// Customer, Amount and Doubled.
			int der = Add(8, "Twice", flt, "176=Twice[;;]177=" + flt + "[;;]178=0|True||Doubled|int|||||Amount * 2", "Doubled");
			// Maps each source column to its destination column as source|target pairs separated
			// by ";".
			Add(3, "Store", der, "51=Store[;;]52=" + der + "[;;]57=BigOrders[;;]58=0[;;]59=Id|OrderId;Customer|CustName;Amount|Amount;Doubled|Doubled[;;]60=" + string.Format(Ole, "engdst"));
			// Links every model parameter to the filter action. The fourth argument is the
			// comma-joined list of parameter ids.
			new BLModelParam(Db).AddModelParam(mdl, 0, flt, string.Join(",", new BLModels(Db).GetModelParameters(mdl).Cast<SlnParam>().Select(p => p.ID)), 4);
		}

		static object ExecSql(string sql, int id = 0)
		{
			using (var c = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings[Db].ConnectionString))
			{
				c.Open();
				var cmd = new System.Data.SqlClient.SqlCommand(sql, c);
				cmd.Parameters.AddWithValue("@ID", id);
				return cmd.ExecuteScalar();
			}
		}

		/// <summary>
		/// Adds an action to the model and records column info rows for it: Id and Amount as int,
		/// Customer as varchar(50), and the extra column as int when one is given. The Where drops
		/// the null extra.
		/// </summary>
		int Add(short type, string name, int parent, string props, string extra = null)
		{
			int id = bl.AddModelAction(mdl, type, name, null, "test", props, parent, null);
			BLModelActionColumnInfo ci = new BLModelActionColumnInfo(Db);
			foreach (string c in new[] { "Id", "Customer", "Amount", extra }.Where(c => c != null))
				ci.AddModelActionColumnInfo(id, "dbo", "Orders", c, c == "Customer" ? "varchar" : "int", null, "YES", c == "Customer" ? (int?)50 : null, null, null, null, c);
			return id;
		}

		[Fact]
		public void ChangedModel_AsksToRebuild()
		{
			// Builds first so that the scenario has a build end date to compare against.
			new BLScenario(Db).BuildScenario(mdl);
			// The pause of over a second keeps the modified date strictly after the build end
			// date, even where they are stored to the second.
			System.Threading.Thread.Sleep(1100);
			new BLModels(Db).SetModelModifiedDate(mdl);
			ScnScenarioInfo info = new BLScenario(Db).GetScenarioInfo(mdl);
			Assert.True(info.BuildEndDate < new BLModels(Db).GetSelectedModel(mdl).ModifiedDate);
		}

		[Fact]
		public void InvalidModel_IsNotBuilt()
		{
			// A sort with parent 0 and no source entry in its properties. The build must fail, and
			// its message must name the action.
			bl.AddModelAction(mdl, 2, "Orphan", null, "test", "26=Orphan[;;]28=Amount|1", 0, null);
			Assert.Contains("Orphan", Assert.ThrowsAny<Exception>(() => new BLScenario(Db).BuildScenario(mdl)).Message);
		}

		// Opens the model's tab as a model node does, in a window of the program's size.
		CustomTabPage ModelTab()
		{
			CustomTabPage page;
			Form host;
			// The host form is not needed here; callers close it through page.FindForm().
			ActionJobTests.ShowTab(mdl, out page, out host);
			return page;
		}

		// Runs a step of the model tab, answers its Save dialog with path and returns the text of the message box it raised (closed at once).
		static string Run(Action step, string path = null)
		{
			// The handler is called with each form the step opens. Only a form holding a combo
			// whose text ends in ".dtsx" is treated as the Save dialog; any other form is left to
			// DialogTests.Message.
			return DialogTests.Message(step, f =>
			{
				ComboBox name = Descendants(f).OfType<ComboBox>().FirstOrDefault(c => c.Text.EndsWith(".dtsx"));
				if (name != null)
				{
					name.Text = path;
					Descendants(f).OfType<Button>().First(b => b.Text == "Save").PerformClick();
				}
			});
		}

		/// <summary>
		/// Yields a control tree depth-first in pre-order, each child before its own descendants,
		/// without the starting control itself.
		/// </summary>
		static IEnumerable<Control> Descendants(Control c)
		{
			return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));
		}

		[Fact]
		public void Preview_OpensATabWithThePreviewOfTheCurrentAction()
		{
			CustomTabPage page = ModelTab();
			DataGridView grid = (DataGridView)DialogTests.Get(page, "treeGridViewActions");
			// Row 2 is the third listed action, the filter BigOnes, whose preview tab is checked
			// below.
			grid.CurrentCell = grid.Rows[2].Cells[1];
			// The menu handler is private, so it is reached through reflection. A null result
			// means no message box was raised.
			Assert.Null(Run(() => typeof(CustomTabPage).GetMethod("HandlePreviewMenuClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(page, new object[] { "Recent Modified Action" })));
			Control preview = ((TabControl)DialogTests.Get(page, "tcActionPreview")).TabPages["BigOnes"].Controls["BigOnes"];
			// The filter passes its input columns through unchanged, so Doubled, which is added
			// later by the derived column, is not in this preview.
			Assert.Equal("Id,Customer,Amount", string.Join(",", ((DataGridView)DialogTests.Get(preview, "dgvPreview")).Columns.Cast<DataGridViewColumn>().Select(c => c.Name)));
			page.FindForm().Close();
		}

		// Build (false) and Execute (true) of the toolbar: the model is validated, then the package is written where the Save dialog says.
		[Theory, InlineData(false, "The package was created successfully."), InlineData(true, "The package ran successfully.")]
		public void BuildAndExecute_WriteThePackageWhereTheUserChose(bool execute, string message)
		{
			CustomTabPage page = ModelTab();
			// The dtsconfig path is derived by replacing "dtsx", so it sits beside the package
			// under the same name.
			string path = "/tmp/" + Unique("pkg") + ".dtsx";
			// Validation must pass before CreatePackage, or the build would stop before any file
			// is written.
			Assert.True(page.ValidateModelActions());
			Assert.Equal(message, Run(() => page.CreatePackage(execute), path));
			Assert.Contains("Doubled", System.IO.File.ReadAllText(path));
			Assert.Contains("MinAmount", System.IO.File.ReadAllText(path.Replace("dtsx", "dtsconfig")));
			// Statistics are saved only when the package runs, so there is one row after Execute
			// and none after Build.
			Assert.Equal(execute ? 1 : 0, Convert.ToInt32(ExecSql("SELECT COUNT(*) FROM sln.ActionStatistics WHERE ModelID = @ID", mdl)));
			page.FindForm().Close();
		}

		// Opens the build / execute form on a scenario of the model (MinAmount = 35) moved to the schedule, as the scenario director opens it.
		frmExecuteScenario Scheduled(out string package)
		{
			// The scenario gives MinAmount the value 35. Single() fails if the model has anything
			// other than exactly one parameter.
			int scn = new BLScenario(Db).AddScenario(0, mdl, "Above35");
			new BLScenarioParams(Db).AddScenarioParam(scn, new BLModels(Db).GetModelParameters(mdl).Cast<SlnParam>().Single().ID, "35");
			frmExecuteScenario form = new frmExecuteScenario { SolutionID = sol, ProjectID = prj, Solution = "S", Project = Unique("P") };
			// Both clicks must raise no message box. Selecting the defined scenarios comes before
			// moving them to the schedule.
			Assert.Null(DialogTests.Click(form, form, "btnSelectDefined"));
			Assert.Null(DialogTests.Click(form, form, "btnToScheduled"));
			package = "/tmp/insight-packages/S_" + form.Project + "_" + new BLModels(Db).GetSelectedModel(mdl).ModelName;
			return form;
		}

		[Fact]
		public void ScenarioBuild_WritesThePackageUnderPackagePath()
		{
			string package;
			frmExecuteScenario form = Scheduled(out package);
			Assert.StartsWith("Build Status : \n\nScenario : Above35", DialogTests.Click(form, form, "btnBuild"));
			Assert.Contains("Amount", System.IO.File.ReadAllText(package + ".dtsx"));
			form.Close();
		}

		[Fact]
		public void ScenarioExecute_WritesItsParameterValuesToTheDtsconfig()
		{
			string package;
			frmExecuteScenario form = Scheduled(out package);
			Assert.Contains("Above35\tStatus : Success", DialogTests.Click(form, form, "btnExecute"));
			// The configured value in the dtsconfig becomes the scenario's 35, not the model's 20.
			Assert.Contains(">35<", System.IO.File.ReadAllText(package + ".dtsconfig"));
			form.Close();
		}
	}
}
