/*
 * Covers scenarios and their parameter values, the scenario lists for build and execute, and
 * saving execution statistics, through the BL calls the scenario forms make. NewScenario builds a
 * solution with parameter X, a project and a model, then a scenario Scn1 with X set to v1. Most
 * tests start from it, and they read back the values and lists with the BL or with the Scalar
 * helper.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Insight.BusinessEntities;
using Insight.BusinessLayer;
using Xunit;
using static Insight.Tests.SolutionTests;

namespace Insight.Tests
{
	/// <summary>
	/// The scenario director, the scenario lists of build and execute, and the statistics of an execution.
	/// </summary>
	public class ScenarioTests
	{
		static object Scalar(string sql, int modelId)
		{
			using (SqlConnection c = new SqlConnection(ConfigurationManager.ConnectionStrings[Db].ConnectionString))
			using (SqlCommand cmd = new SqlCommand(sql, c))
			{
				c.Open();
				cmd.Parameters.AddWithValue("@ModelID", modelId);
				return cmd.ExecuteScalar();
			}
		}

		static void NewScenario(out int prj, out int mdl, out int paramId, out int scenarioId)
		{
			int sol = NewSolution(Param("X", "s"));
			prj = NewProject(sol);
			mdl = NewModel(prj);
			paramId = ((SlnParam)new BLSolutions(Db).GetSolutionParameters(sol).Single()).ID;
			scenarioId = new BLScenario(Db).AddScenario(0, mdl, "Scn1");
			// The scenario's own value of X; updates and deletes below act on this row.
			new BLScenarioParams(Db).AddScenarioParam(scenarioId, paramId, "v1");
		}

		[Fact]
		public void ScenarioDirector_SavesScenarioWithParameterValues()
		{
			int prj, mdl, paramId, scn;
			NewScenario(out prj, out mdl, out paramId, out scn);
			new BLScenarioParams(Db).UpdateScenarioParam(scn, paramId, "v2");
			// Single(): the project has one scenario with one parameter.
			DataRow row = new BLScenarioParams(Db).GetScenarioParameters(prj).Rows.Cast<DataRow>().Single();
			Assert.Equal(scn, (int)row["ScenarioID"]);
			Assert.Equal("X", row["Name"]);
			Assert.Equal("v2", new BLScenarioParams(Db).GetParametersForScenario(scn).Single().ModelValue);
		}

		[Fact]
		public void DeleteScenario_RemovesItsParameters()
		{
			int prj, mdl, paramId, scn;
			NewScenario(out prj, out mdl, out paramId, out scn);
			new BLScenario(Db).DeleteScenario(scn);
			Assert.Empty(new BLScenarioParams(Db).GetScenarioParameters(prj).Rows);
			// Deleting the scenario removes its parameter row, and X is then no longer in use.
			Assert.False(new BLParam(Db).CheckIfParameterInUse(paramId));
		}

		[Fact]
		public void BuildExecute_ListsScenariosAndBuild()
		{
			int prj, mdl, paramId, scn;
			NewScenario(out prj, out mdl, out paramId, out scn);
			SlnScenario listed = new BLScenario(Db).GetScenarious(prj).Single();
			Assert.Equal(mdl, listed.ModelID);
			// A model with no scenario row gives null.
			Assert.Null(new BLScenario(Db).GetScenarioInfo(mdl));
			// A scenario row inserted straight into scn.Scenario is enough for GetScenarioInfo to
			// return the model.
			Scalar("INSERT INTO scn.Scenario (ModelID, IsPreview, BuildStartDate) VALUES (@ModelID, 0, GETDATE())", mdl);
			Assert.Equal(mdl, new BLScenario(Db).GetScenarioInfo(mdl).ModelID);
		}

		[Fact]
		public void SaveStatistics_StoresHeaderAndDetails()
		{
			int mdl = NewModel(NewProject(NewSolution()));
			SlnStatisticsInfo info = new SlnStatisticsInfo { ModelId = mdl, ExecutionStatus = "Success", ExecutionException = "0", ExecutionStartDateTime = DateTime.Now,
				ExecutionEndDateTime = DateTime.Now, PackegRunId = Guid.NewGuid(), PackageName = "p.dtsx",
				SlnStatisticsDetailInfoList = new List<SlnStatisticsDetailInfo> { new SlnStatisticsDetailInfo { ActionName = "Rows", Value = 5 } } };
			new BLStatistics(Db).SaveStatistics(info);
			// Header and detail are joined by StatisticsID; the single detail holds the 5 saved
			// above.
			Assert.Equal(5, Convert.ToInt32(Scalar("SELECT d.Value FROM sln.ActionStatisticsDetail d JOIN sln.ActionStatistics a ON a.StatisticsID = d.StatisticsID WHERE a.ModelID = @ModelID", mdl)));
		}
	}
}
