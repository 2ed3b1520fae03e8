/*
 * Exercises the business-layer classes directly, as the forms call them, against the connection
 * named by Db. The builders here, Unique, Param, NewSolution, NewProject and NewModel, are also
 * used by the form tests in the other classes to create fresh data. Each test builds its own
 * solution, project and model tree under unique names, so results never rest on data left by
 * another test; only the global settings test changes shared rows, and it restores them. Checks
 * read rows out of the returned DataSets or entity lists and compare them with what was saved,
 * including refused duplicates and rolled-back adds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Insight.BusinessEntities;
using Insight.BusinessLayer;
using Xunit;

namespace Insight.Tests
{
	/// <summary>
	/// Solutions, projects, models, their settings and the connections, through the BL as the UI calls it.
	/// </summary>
	public class SolutionTests
	{
		/// <summary>
		/// Connection name passed to every BL constructor here and reused by the form tests.
		/// </summary>
		internal const string Db = "InsightDbConnectionString";
		/// <summary>
		/// Setting IDs as these tests use them: the mode switch, preview rows, and a column width
		/// held in ModelTwoPart.
		/// </summary>
		const int ModeSetting = 1, PreviewRowsSetting = 7, NameWidthSetting = 9;

		/// <summary>
		/// Takes the first 8 hex digits of a new GUID, e.g. Sol3f2a9c1b, so names from separate
		/// tests and runs do not collide.
		/// </summary>
		internal static string Unique(string prefix) { return prefix + Guid.NewGuid().ToString("N").Substring(0, 8); }

		/// <summary>
		/// Builds a varchar parameter entity; inherited marks it as taking the level above's value.
		/// </summary>
		internal static SlnParam Param(string name, string value, bool inherited = false)
		{
			return new SlnParam { Name = name, DataType = "varchar", TypeId = 3, ModelValue = value, Inherited = inherited };
		}

		internal static int NewSolution(params TreeGridBaseData[] prms)
		{
			// The settings list is null, and the new ID is returned.
			return new BLSolutions(Db).AddSolution(new SlnSolution { SolutionName = Unique("Sol"), CreatedByUser = "test" }, prms.ToList(), null);
		}

		internal static int NewProject(int solutionId, params TreeGridBaseData[] prms)
		{
			return new BLProjects(Db).AddProject(new SlnProject { SolutionID = solutionId, ProjectName = Unique("Prj"), CreatedByUser = "test" }, prms.ToList(), null);
		}

		internal static int NewModel(int projectId, params TreeGridBaseData[] prms)
		{
			return new BLModels(Db).AddModel(new SlnModel { ProjectID = projectId, ModelName = Unique("Mdl"), CreatedByUser = "test" }, prms.ToList(), null);
		}

		/// <summary>
		/// Returns the row of the first table whose id column equals id, or null if there is none;
		/// SingleOrDefault throws if the id appears twice.
		/// </summary>
		static DataRow Row(DataSet ds, string idColumn, int id) { return ds.Tables[0].Rows.Cast<DataRow>().SingleOrDefault(r => (int)r[idColumn] == id); }

		static SlnSetting Setting(int? m, int? p, int? s, int settingId)
		{
			// Tests pass null for the levels they don't involve, and all three for the global
			// values; Single picks the one setting by ID.
			return new BLModels(Db).GetSettings(m, p, s).Cast<SlnSetting>().Single(x => x.SettingId == settingId);
		}

		[Fact]
		public void AddSolution_WithParameterAndSetting_ShowsInTree()
		{
			BLSolutions bl = new BLSolutions(Db);
			SlnSolution sln = new SlnSolution { SolutionName = Unique("Sol"), CreatedByUser = "test" };
			SlnSetting mode = new SlnSetting { SettingId = ModeSetting, SolutionValue = "On" };
			// A positive ID means the add succeeded.
			int id = bl.AddSolution(sln, new List<TreeGridBaseData> { Param("P1", "v1") }, new List<TreeGridBaseData> { mode });
			Assert.True(id > 0);
			DataRow row = Row(bl.GetSolutions(), "SolutionID", id);
			Assert.Equal(sln.SolutionName, row["SolutionName"]);
			// IsDeleted 0 is a live solution; deleting only sets this flag, as the delete test
			// below checks.
			Assert.Equal(0, (int)row["IsDeleted"]);
			Assert.Equal("v1", ((SlnParam)bl.GetSolutionParameters(id).Single()).ModelValue);
			Assert.Equal("On", Setting(null, null, id, ModeSetting).SolutionValue);
		}

		[Fact]
		public void AddSolution_FailingStep_LeavesNothing()
		{
			BLSolutions bl = new BLSolutions(Db);
			string name = Unique("Sol");
			// Two parameters with the same name make a step of the add fail; the result must be -1
			// and the solution row must not remain, so the add is undone as a whole.
			int id = bl.AddSolution(new SlnSolution { SolutionName = name }, new List<TreeGridBaseData> { Param("Dup", "1"), Param("Dup", "2") }, null);
			Assert.Equal(-1, id);
			Assert.DoesNotContain(bl.GetSolutions().Tables[0].Rows.Cast<DataRow>(), r => (string)r["SolutionName"] == name);
		}

		[Fact]
		public void UpdateSolution_SavesNameParameterAndSetting()
		{
			BLSolutions bl = new BLSolutions(Db);
			int id = NewSolution(Param("P1", "old"));
			SlnSolution sln = bl.GetSelectedSolution(id);
			sln.SolutionName = Unique("Renamed");
			SlnParam p = (SlnParam)bl.GetSolutionParameters(id).Single();
			p.ModelValue = "new";
			bl.UpdateSolution(sln, new List<TreeGridBaseData> { p }, new List<TreeGridBaseData> { new SlnSetting { SettingId = ModeSetting, SolutionValue = "On" } });
			Assert.Equal(sln.SolutionName, bl.GetSelectedSolution(id).SolutionName);
			Assert.Equal("new", ((SlnParam)bl.GetSolutionParameters(id).Single()).ModelValue);
			Assert.Equal("On", Setting(null, null, id, ModeSetting).SolutionValue);
			// A name already in use is refused, and the caller learns it: the save is not reported done.
			sln.SolutionName = bl.GetSelectedSolution(NewSolution()).SolutionName;
			// ThrowsAny accepts any exception type, so only the failure itself is checked.
			Assert.ThrowsAny<Exception>(() => bl.UpdateSolution(sln, null, null));
		}

		[Fact]
		public void DeleteSolution_FlagsItDeleted()
		{
			BLSolutions bl = new BLSolutions(Db);
			int id = NewSolution();
			bl.DeleteSolution(id, null, "test");
			// The deleted solution stays listed, with IsDeleted set to 1.
			Assert.Equal(1, (int)Row(bl.GetSolutions(), "SolutionID", id)["IsDeleted"]);
		}

		[Fact]
		public void CopySolution_CopiesProjectsAndModels()
		{
			BLSolutions bl = new BLSolutions(Db);
			int sol = NewSolution(Param("S", "s")), prj = NewProject(sol), mdl = NewModel(prj);
			// CopySolution returns a nullable ID; Value throws if no copy was made.
			int copy = bl.CopySolution(sol, "test").Value;
			Assert.StartsWith("Copy of ", bl.GetSelectedSolution(copy).SolutionName);
			DataRow project = bl.GetSolutionProjects(copy).Tables[0].Rows.Cast<DataRow>().Single();
			// ModelsCount 1 shows the model came along with the copied project.
			Assert.Equal(1, (int)project["ModelsCount"]);
			DataRow model = new BLProjects(Db).GetProjectModels((int)project["ProjectID"]).Tables[0].Rows[0];
			// The copied model keeps its name, while the copied solution gets the Copy of prefix.
			Assert.Equal(new BLModels(Db).GetSelectedModel(mdl).ModelName, model["ModelName"]);
			Assert.Equal("s", ((SlnParam)bl.GetSolutionParameters(copy).Single()).ModelValue);
		}

		[Fact]
		public void AddProject_ShowsUnderItsSolution()
		{
			int sol = NewSolution(), prj = NewProject(sol, Param("P", "p"));
			Assert.True(prj > 0);
			DataRow row = Row(new BLSolutions(Db).GetSolutionProjects(sol), "ProjectID", prj);
			Assert.Equal(new BLProjects(Db).GetSelectedProject(prj).ProjectName, row["ProjectName"]);
			// A new project starts with no models.
			Assert.Equal(0, (int)row["ModelsCount"]);
			Assert.Equal("p", ((SlnParam)new BLProjects(Db).GetProjectParameters(prj).Single()).ModelValue);
		}

		[Fact]
		public void UpdateProject_SavesName()
		{
			BLProjects bl = new BLProjects(Db);
			int prj = NewProject(NewSolution());
			SlnProject project = bl.GetSelectedProject(prj);
			project.ProjectName = Unique("Renamed");
			project.ModifiedByUser = "test";
			bl.UpdateProject(project, null, null);
			Assert.Equal(project.ProjectName, bl.GetSelectedProject(prj).ProjectName);
			// Renaming to another project's name in the same solution must throw.
			project.ProjectName = bl.GetSelectedProject(NewProject(project.SolutionID)).ProjectName;
			Assert.ThrowsAny<Exception>(() => bl.UpdateProject(project, null, null));
		}

		[Fact]
		public void DeleteProject_FlagsItDeleted()
		{
			int sol = NewSolution(), prj = NewProject(sol);
			new BLProjects(Db).DeleteProject(prj, false, "test");
			Assert.Equal(1, (int)Row(new BLSolutions(Db).GetSolutionProjects(sol), "ProjectID", prj)["IsDeleted"]);
		}

		[Fact]
		public void CopyProject_CopiesItsModels()
		{
			BLProjects bl = new BLProjects(Db);
			int sol = NewSolution(), prj = NewProject(sol), mdl = NewModel(prj, Param("M", "m"));
			// The copy is placed in the same solution as the original.
			int copy = bl.CopyProject(sol, prj, "test");
			Assert.StartsWith("Copy of ", bl.GetSelectedProject(copy).ProjectName);
			int copiedModel = (int)bl.GetProjectModels(copy).Tables[0].Rows.Cast<DataRow>().Single()["ModelID"];
			// A different model ID shows the model was duplicated, not shared, and its parameter
			// value m came with it.
			Assert.NotEqual(mdl, copiedModel);
			Assert.Equal("m", ((SlnParam)new BLModels(Db).GetModelParameters(copiedModel).Single()).ModelValue);
		}

		[Fact]
		public void AddModel_ShowsUnderItsProject()
		{
			int prj = NewProject(NewSolution()), mdl = NewModel(prj);
			DataRow row = Row(new BLProjects(Db).GetProjectModels(prj), "ModelID", mdl);
			Assert.Equal(new BLModels(Db).GetSelectedModel(mdl).ModelName, row["ModelName"]);
			// A new model has no actions.
			Assert.Equal(0, (int)row["ActionsCount"]);
		}

		[Fact]
		public void UpdateModel_SavesNameAndParameter()
		{
			BLModels bl = new BLModels(Db);
			int mdl = NewModel(NewProject(NewSolution()));
			SlnModel model = bl.GetSelectedModel(mdl);
			model.ModelName = Unique("Renamed");
			bl.UpdateModel(model, new List<TreeGridBaseData> { Param("M", "m") }, null);
			Assert.Equal(model.ModelName, bl.GetSelectedModel(mdl).ModelName);
			Assert.Equal("m", ((SlnParam)bl.GetModelParameters(mdl).Single()).ModelValue);
			// Renaming to another model's name in the same project must throw.
			model.ModelName = bl.GetSelectedModel(NewModel(model.ProjectID)).ModelName;
			Assert.ThrowsAny<Exception>(() => bl.UpdateModel(model, null, null));
		}

		[Fact]
		public void DeleteModel_HidesIt()
		{
			int prj = NewProject(NewSolution()), mdl = NewModel(prj);
			new BLModels(Db).DeleteModel(mdl, null, "test");
			// Unlike solutions and projects, a deleted model is left out of GetProjectModels
			// altogether, so Row returns null.
			Assert.Null(Row(new BLProjects(Db).GetProjectModels(prj), "ModelID", mdl));
		}

		[Fact]
		public void CopyModel_GetsCopyName()
		{
			BLModels bl = new BLModels(Db);
			int prj = NewProject(NewSolution()), mdl = NewModel(prj);
			int copy = bl.CopyModel(prj, mdl, "test").Value;
			Assert.Equal("Copy of " + bl.GetSelectedModel(mdl).ModelName, bl.GetSelectedModel(copy).ModelName);
		}

		[Fact]
		public void ModelProperties_ShowDefaults()
		{
			int mdl = NewModel(NewProject(NewSolution()));
			// Properties come back as name/value rows; a new model's Status is Development.
			DataRow status = new BLModels(Db).GetModelProperties(mdl, null).Tables[0].Rows.Cast<DataRow>().Single(r => (string)r["PropertyName"] == "Status");
			Assert.Equal("Development", status["PropertyValue"]);
		}

		[Fact]
		public void CloseModelTab_SavesColumnWidth()
		{
			BLModels bl = new BLModels(Db);
			int sol = NewSolution(), prj = NewProject(sol), mdl = NewModel(prj);
			// The effective width setting is read, tied to this model through ModelId and given
			// 120, then saved through UpdateModel with no parameter list.
			SlnSetting width = Setting(mdl, prj, sol, NameWidthSetting);
			width.ModelId = mdl;
			width.ModelTwoPart = "120";
			bl.UpdateModel(bl.GetSelectedModel(mdl), null, new List<TreeGridBaseData> { width });
			Assert.Equal("120", Setting(mdl, prj, sol, NameWidthSetting).ModelTwoPart);
		}

		[Fact]
		public void Settings_InheritFromLevelAbove()
		{
			int sol = NewSolution();
			// The project sets mode On; the model stores Off but marked inherited, so reading it
			// back must give the project's On, while the project level itself is not inherited.
			int prj = new BLProjects(Db).AddProject(new SlnProject { SolutionID = sol, ProjectName = Unique("Prj") }, null,
				new List<TreeGridBaseData> { new SlnSetting { SettingId = ModeSetting, ProjectValue = "On" } });
			int mdl = new BLModels(Db).AddModel(new SlnModel { ProjectID = prj, ModelName = Unique("Mdl") }, null,
				new List<TreeGridBaseData> { new SlnSetting { SettingId = ModeSetting, ModelValue = "Off", ModelInherited = true } });
			SlnSetting mode = Setting(mdl, prj, sol, ModeSetting);
			Assert.True(mode.ModelInherited);
			Assert.Equal("On", mode.ModelValue);
			Assert.False(mode.ProjectInherited);
		}

		[Fact]
		public void GlobalSettings_Saved()
		{
			// Global settings are shared by every test, so the old value is restored in finally
			// even when an assertion fails.
			SlnSetting rows = Setting(null, null, null, PreviewRowsSetting);
			string old = rows.GlobalValue;
			try
			{
				rows.GlobalValue = "500";
				new BLGlobalSettings(Db).SaveGlobalSettings(new List<TreeGridBaseData> { rows });
				Assert.Equal("500", Setting(null, null, null, PreviewRowsSetting).GlobalValue);
			}
			finally
			{
				rows.GlobalValue = old;
				new BLGlobalSettings(Db).SaveGlobalSettings(new List<TreeGridBaseData> { rows });
			}
		}

		[Fact]
		public void Connections_AddEditDelete()
		{
			BLConnections bl = new BLConnections(Db);
			// ID 0 is replaced by the one AddConnection returns; the catalog src is changed to dst
			// below.
			SlnConnection c = new SlnConnection(0, Unique("Con"), "Source", "SQLNCLI", "127.0.0.1,11433", "src", "insight", "insight");
			c.ConnectionID = bl.AddConnection(c);
			Assert.True(c.ConnectionID > 0);
			// Column 0 of the names table holds the connection name.
			Assert.Contains(bl.GetConnectionNames().Tables[0].Rows.Cast<DataRow>(), r => (string)r[0] == c.ConnectionName);
			c.InitialCatalog = "dst";
			bl.UpdateConnection(c);
			Assert.Equal("dst", bl.GetConnection(c.ConnectionName).InitialCatalog);
			// After the delete the name must no longer be listed.
			bl.DeleteConnection(c);
			Assert.DoesNotContain(bl.GetConnectionNames().Tables[0].Rows.Cast<DataRow>(), r => (string)r[0] == c.ConnectionName);
		}
	}
}
