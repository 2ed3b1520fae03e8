/*
 * Writes a package and its configuration file with the runtime library, with no database involved,
 * and then runs ExecuteScenario on them. The run must succeed and rewrite the exported variable
 * with the scenario's value.
 */
using System.Collections.Generic;
using System.IO;
using Insight.BusinessEntities;
using Insight.SSISEngine;
using Microsoft.SqlServer.Dts.Runtime;
using Xunit;

namespace Insight.Tests
{
	/// <summary>
	/// The package engine's own rules that need no database.
	/// </summary>
	public class SSISEngineTests
	{
		[Fact]
		public void ExecuteScenarioRunsSavedPackageWithScenarioParameters()
		{
			string path = Path.Combine(Path.GetTempPath(), "SSISEngineTests.dtsx");
			Package package = new Package();
			package.Name = "Model";
			// One User variable, not read-only, with value 1.
			Variable var = package.Variables.Add("Region", false, "User", 1);
			// Marks the variable's Value for export, so the configuration file written next holds
			// an entry for it.
			var.Properties["Value"].SetExport(var, true);
			package.ExportConfigurationFile(path.Replace("dtsx", "dtsconfig"));
			// Saved after the configuration is exported, so the package on disk matches that file.
			new Application().SaveToXml(path, package, null);

			List<SlnParam> parameters = new List<SlnParam> { new SlnParam { Name = "Region", ModelValue = "7" } };
			Assert.Equal("Success", new BuildScenario().ExecuteScenario(path, path, parameters));
			Assert.Contains("<ConfiguredValue>7</ConfiguredValue>", File.ReadAllText(path.Replace("dtsx", "dtsconfig")));
		}
	}
}
