/*
 * Builds packages straight from rows written with raw SQL into the sln tables: a source over
 * engine_src.Customer, a sort by Name, and a destination into engine_dst.Customer. The sort is
 * linked to a model parameter MinId. One connection is opened per test instance and closed in
 * Dispose, and Sql and Action run every statement on it, so the LAST_INSERT_ID reads follow their
 * inserts on the same session. Build runs the scenario build and then the package engine. The
 * tests then read the .dtsx and .dtsconfig text, preview tables and statistics rows.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using Insight.BusinessEntities;
using Insight.BusinessLayer;
using Insight.SSISEngine;
using Xunit;

namespace Insight.Tests
{
	/// <summary>
	/// Packages built from a model's actions: source engine_src.Customer, sorted, into engine_dst.Customer.
	/// </summary>
	public class EngineTests : IDisposable
	{
		const string Key = "InsightDbConnectionString";
		const string Ole = "Data Source=127.0.0.1,11433;Initial Catalog={0};Provider=SQLNCLI.1;User ID=insight;Password=insight;Encrypt=False";
		/// <summary>
		/// Shared by every statement of one test; Dispose closes it after the test.
		/// </summary>
		readonly SqlConnection db = new SqlConnection(ConfigurationManager.ConnectionStrings[Key].ConnectionString);
		int modelId, sourceId, sortId;

		public EngineTests()
		{
			db.Open();
			Sql("CREATE DATABASE IF NOT EXISTS engine_src");
			Sql("CREATE DATABASE IF NOT EXISTS engine_dst");
			Sql("CREATE TABLE IF NOT EXISTS engine_src.Customer (Id INT, Name VARCHAR(50), City VARCHAR(50))");
			Sql("CREATE TABLE IF NOT EXISTS engine_dst.Customer (CustId INT, CustName VARCHAR(50))");
			Sql("INSERT INTO sln.Model (ProjectID, ModelName) VALUES (0, 'EngineModel')");
			// Must directly follow the Model insert on the same connection so that it returns that
			// model's id.
			modelId = Sql("SELECT LAST_INSERT_ID()");
			sourceId = Action("GetSource - OLE DB", "Customers", 0, "ConnectionString", string.Format(Ole, "engine_src"),
				"TableViewName", "Customer", "AccessMode", "0", "ColumnName", "Id;Name");
			sortId = Action("Sort", "ByName", sourceId, "SortedColumn", "Name|1", "LogStatistics", "Log");
			Action("Model Destination", "Store", sortId, "ConnectionString", string.Format(Ole, "engine_dst"),
				"DestinationTableName", "Customer", "AccessMode", "0", "MappedColumns", "Id|CustId;Name|CustName");
			Sql("INSERT INTO sln.Param (Name, DataType, TypeID, Value, ModelID) VALUES ('MinId', 'int', 3, '5', @p0)", modelId);
			// LAST_INSERT_ID here is the Param row just inserted, so the two inserts must stay in
			// this order with nothing between them.
			Sql("INSERT INTO sln.ModelParam (ModelID, ModelActionID, ParamID) VALUES (@p0, @p1, LAST_INSERT_ID())", modelId, sortId);
		}

		public void Dispose()
		{
			db.Dispose();
		}

		int Sql(string text, params object[] args)
		{
			SqlCommand cmd = new SqlCommand(text, db);
			for (int i = 0; i < args.Length; i++)
			{
				cmd.Parameters.AddWithValue("@p" + i, args[i]);
			}
			return Convert.ToInt32(cmd.ExecuteScalar() ?? 0);
		}

		/// <summary>
		/// props is a flat list of name/value pairs. An odd count makes props[i + 1] read past the
		/// end and throw.
		/// </summary>
		int Action(string type, string name, int parentId, params string[] props)
		{
			// The action type is looked up by name in meta.Action. Every action gets order 1 here.
			Sql("INSERT INTO sln.ModelAction (ModelID, ActionID, ModelActionName, ModelActionOrder, CreatedByUser, ModifiedDate) "
				+ "SELECT @p0, a.ActionID, @p1, 1, 'test', NOW() FROM meta.Action a WHERE a.ActionName = @p2", modelId, name, type);
			int id = Sql("SELECT LAST_INSERT_ID()");
			for (int i = 0; i < props.Length; i += 2)
			{
				// Each property name is resolved to its ActionPropertyID within the same action
				// type, so a name the type lacks inserts no row.
				Sql("INSERT INTO sln.ModelActionProperty (ModelActionID, ActionPropertyID, PropertyValue) SELECT @p0, ap.ActionPropertyID, @p1 "
					+ "FROM meta.ActionProperty ap JOIN meta.Action a ON a.ActionID = ap.ActionID WHERE a.ActionName = @p2 AND ap.PropertyName = @p3",
					id, props[i + 1], type, props[i]);
			}
			// Parent 0 means a root action; others get one hierarchy row at parent position 1.
			if (parentId > 0)
			{
				Sql("INSERT INTO sln.ModelActionHierarchy (ModelID, ParentModelActionID, ChildModelActionID, ParentPosition) VALUES (@p0, @p1, @p2, 1)",
					modelId, parentId, id);
			}
			return id;
		}

		/// <summary>Builds the scenario and its package as the Build menu does; returns the package path.</summary>
		string Build(bool execute)
		{
			// One package file per model id under the temp folder; the dtsconfig is written beside
			// it.
			string path = Path.Combine(Path.GetTempPath(), "EngineModel" + modelId + ".dtsx");
			new BLScenario(Key).BuildScenario(modelId);
			// The engine returns "Success" when it executes the package. Build-only calls are
			// expected to return "Failure".
			Assert.Equal(execute ? "Success" : "Failure", new BuildScenario().CreatePackage(modelId, "EngineModel", path, execute, Key, false, 0));
			return path;
		}

		[Fact]
		public void BuildWritesPackageAndConfiguration()
		{
			string path = Build(false);
			string package = File.ReadAllText(path);
			foreach (string part in new[] { "Customers", "ByName", "Store", "CustName" })
			{
				Assert.Contains(part, package);
			}
			// The parameter linked to the sort action in the constructor is exported to the
			// configuration file.
			Assert.Contains("MinId", File.ReadAllText(path.Replace("dtsx", "dtsconfig")));
			Assert.NotNull(new BLScenario(Key).GetScenarioInfo(modelId).BuildEndDate);
		}

		[Fact]
		public void ScenarioRunsWithItsParameterValues()
		{
			string path = Build(false);
			SlnParam param = new SlnParam();
			param.Name = "MinId";
			param.ModelValue = "7";
			// The same path is given as both arguments. The scenario's MinId of 7 replaces the
			// stored 5.
			Assert.Equal("Success", new BuildScenario().ExecuteScenario(path, path, new List<SlnParam> { param }));
			Assert.Contains(">7<", File.ReadAllText(path.Replace("dtsx", "dtsconfig")));
		}

		[Fact]
		public void ActionFeedingTwoGoesThroughMulticast()
		{
			// A second destination under the sort gives it two children, which the package joins
			// through a multicast named after the sort.
			Action("Model Destination", "Archive", sortId, "ConnectionString", string.Format(Ole, "engine_dst"),
				"DestinationTableName", "Customer", "AccessMode", "0", "MappedColumns", "Id|CustId");
			string package = File.ReadAllText(Build(false));
			Assert.Contains("ByName Multicast", package);
			Assert.Contains("Archive", package);
		}

		[Fact]
		public void PreviewWritesTheActionToItsPreviewTable()
		{
			BLModelActions actions = new BLModelActions(Key);
			SlnModelAction sort = new SlnModelAction();
			sort.ModelID = modelId;
			sort.ModelActionID = sortId;
			Sql("CREATE DATABASE IF NOT EXISTS ResultSet");
			// INSERT IGNORE skips rather than fails when this connection row is already there from
			// an earlier test.
			Sql("INSERT IGNORE INTO sln.Connection (ConnectionName, DataSource, InitialCatalog, AuthUsername, AuthPassword) "
				+ "VALUES ('RSET', '127.0.0.1,11433', 'ResultSet', 'insight', 'insight')");
			// Two column info rows for the sort; the preview table must get exactly these two
			// columns.
			Sql("INSERT INTO sln.ModelActionColumnInfo (ModelActionID, COLUMN_NAME, DATA_TYPE, CHARACTER_MAXIMUM_LENGTH) VALUES (@p0, 'Id', 'int', NULL), (@p0, 'Name', 'varchar', 50)", sortId);
			// Before any preview the sort reads as updated for the third argument 3.
			Assert.True(actions.IsActionsUpdated(modelId, sortId, 3));
			actions.BuildPreviewHierarchy(sort, 3);
			// Preview mode: no file path, executed, and the last two arguments true and 3.
			Assert.Equal("Success", new BuildScenario().CreatePackage(modelId, "EngineModel", string.Empty, true, Key, true, 3));
			// The preview table is named Model_Action_Preview, here EngineModel_ByName_Preview, in
			// the catalog of the RSET connection.
			Assert.Equal(2, Sql("SELECT COUNT(*) FROM information_schema.COLUMNS WHERE TABLE_NAME = 'EngineModel_ByName_Preview' "
				+ "AND TABLE_SCHEMA = (SELECT c.InitialCatalog FROM sln.Connection c WHERE c.ConnectionName = 'RSET')"));
			// The flag is kept per third argument: after the preview with 3, value 3 reads false
			// while 1 still reads true.
			Assert.False(actions.IsActionsUpdated(modelId, sortId, 3));
			Assert.True(actions.IsActionsUpdated(modelId, sortId, 1));
			Assert.Equal("[EngineModel_ByName_Preview]", actions.GetActionPreviewTable(sortId));
		}

		// Max and group-by outputs keep their source column's type; a derived column's expression may hold
		// the brackets of a column reference.
		[Fact]
		public void AggregateAndDerivedColumnOutputs()
		{
			Action("Aggregate", "Totals", sourceId, "AggregateColumn", "Name|GroupBy;Id|Max");
			// The expression ends with "[##]", and the test expects the package expression to keep
			// the [Id] brackets.
			Action("Derived Column", "Next", sourceId, "SSISExp", "True|True|NextId|NextId|int|||||[Id] + 1[##]");
			string package = File.ReadAllText(Build(false));
			// Max on Id keeps DT_I4 and has AggregationType 7, while GroupBy on Name has 0.
			Assert.Matches("<OutputColumn Name=\"Id\"[^>]*DataType=\"DT_I4\">\\s*<Property Name=\"AggregationType\">7<", package);
			Assert.Matches("<OutputColumn Name=\"Name\"[^>]*DataType=\"DT_WSTR\">\\s*<Property Name=\"AggregationType\">0<", package);
			Assert.Matches("<OutputColumn Name=\"NextId\"[^>]*DataType=\"DT_I4\">\\s*<Property Name=\"Expression\">\\[Id] \\+ 1<", package);
		}

		[Fact]
		public void ActionWithoutSourceFailsWithItsName()
		{
			Action("Sort", "Orphan", 0, "SortedColumn", "Name|0");
			// The error surfaces as a SqlException from the build, carrying the action name.
			SqlException ex = Assert.Throws<SqlException>(() => new BLScenario(Key).BuildScenario(modelId));
			Assert.Contains("Orphan", ex.Message);
		}

		[Fact]
		public void ExecuteSavesRowCountStatistics()
		{
			Build(true);
			// Joining header and detail gives one row, so one execution writes one statistics
			// header with one detail.
			Assert.Equal(1, Sql("SELECT COUNT(*) FROM sln.ActionStatistics s JOIN sln.ActionStatisticsDetail d ON d.StatisticsID = s.StatisticsID WHERE s.ModelID = @p0", modelId));
		}
	}
}
