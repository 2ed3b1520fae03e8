/*
 * Covers parameters at global, solution, project and model level through the BL calls the
 * parameter forms make. Solutions, projects and models are made with the SolutionTests helpers and
 * Param entries, so each test builds its own chain. The values are then read back at the level
 * below to check inheritance, whether a parameter is in use, and the lists that feed the dialogs.
 */
using System.Collections.Generic;
using System.Linq;
using Insight.BusinessEntities;
using Insight.BusinessLayer;
using Xunit;
using static Insight.Tests.SolutionTests;

namespace Insight.Tests
{
	/// <summary>
	/// Parameters at Global, Solution, Project and Model level, through the BL as the parameter forms call it.
	/// </summary>
	public class ParameterTests
	{
		[Fact]
		public void GlobalParameters_AddAndDelete()
		{
			BLParam bl = new BLParam(Db);
			// Unique name, so the global list from earlier runs cannot hold a match.
			SlnParam p = Param(Unique("G"), "g");
			bl.UpdateGlobalParameters(new List<TreeGridBaseData> { p });
			SlnParam saved = bl.GetGlobalParameters().Cast<SlnParam>().Single(x => x.Name == p.Name);
			Assert.Equal("g", saved.ModelValue);
			// Marking it deleted and updating again is how a global parameter is removed.
			saved.IsDeleted = true;
			bl.UpdateGlobalParameters(new List<TreeGridBaseData> { saved });
			// The list is null once no global parameter is left.
			Assert.DoesNotContain((bl.GetGlobalParameters() ?? new List<TreeGridBaseData>()).Cast<SlnParam>(), x => x.Name == p.Name);
		}

		[Fact]
		public void ModelParameters_ShowValuesOfLevelsAbove()
		{
			int sol = NewSolution(Param("X", "s")), prj = NewProject(sol), mdl = NewModel(prj, Param("X", "m"));
			// Single(): only X is defined at model level.
			SlnParam x = (SlnParam)new BLModels(Db).GetModelParameters(mdl).Single();
			Assert.Equal("m", x.ModelValue);
			// The project defines no X, so its column shows the solution's value.
			Assert.Equal("s", x.ProjectValue);
			Assert.Equal("s", x.SolutionValue);
			Assert.Equal("s", new BLModels(Db).GetAllLevelParams("X", prj).SolutionValue);
		}

		[Fact]
		public void InheritedParameter_TakesParentValue()
		{
			int sol = NewSolution(Param("X", "s")), prj = NewProject(sol, Param("X", "stale", true));
			// The project's X was added with "stale" and the third argument true; the derived
			// value is still the solution's s.
			Assert.Equal("s", new BLParam(Db).GetDerivedParameterValue(new SlnParam { Name = "X", ProjectId = prj }));
			Assert.Equal("s", ((SlnParam)new BLProjects(Db).GetProjectParameters(prj).Single()).ModelValue);
		}

		[Fact]
		public void Inheritable_OnlyWhenDefinedAbove()
		{
			BLParam bl = new BLParam(Db);
			int prj = NewProject(NewSolution(Param("X", "s")));
			// X is defined on the solution above, so a model under prj may inherit it; Y is
			// defined nowhere.
			Assert.True(bl.IsParamInheritable("Model", prj, "X"));
			Assert.False(bl.IsParamInheritable("Model", prj, "Y"));
		}

		[Fact]
		public void ParameterInUse_UntilActionLinkRemoved()
		{
			BLParam bl = new BLParam(Db);
			int sol = NewSolution(Param("X", "s")), mdl = NewModel(NewProject(sol));
			int id = ((SlnParam)new BLSolutions(Db).GetSolutionParameters(sol).Single()).ID;
			// 1000000 + mdl serves as the action id, both to link the parameter and, below, to
			// remove the link.
			new BLModelParam(Db).AddModelParam(mdl, id, 1000000 + mdl, id + ",", 1);
			Assert.True(bl.CheckIfParameterInUse(id));
			Assert.Equal("X", bl.GetModelParameters(mdl).Single().Name);
			// With the only link gone, the parameter is no longer in use.
			new BLModelParam(Db).DeleteModelParam(1000000 + mdl);
			Assert.False(bl.CheckIfParameterInUse(id));
		}

		[Fact]
		public void ParameterDialog_ListsTypes()
		{
			Assert.Equal("varchar", new BLDataType(Db).GetParameterDataTypes()[1].DataType);
			Assert.Equal(1, new BLParamType(Db).GetAllParameterTypes()[0].ParamTypeId);
		}
	}
}
