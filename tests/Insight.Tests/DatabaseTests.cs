/*
 * Checks two database behaviours through the program's own layers. BLConfig reads a configuration
 * value stored in the database, and DataAccessHelper lets the server's error for an unknown
 * procedure surface as SqlException.
 */
using System.Data;
using System.Data.SqlClient;
using Insight.BusinessLayer;
using Insight.DataAccessLayer;
using Xunit;

namespace Insight.Tests
{
	/// <summary>
	/// The database through the SQL Server stand-in, as the program reaches it.
	/// </summary>
	public class DatabaseTests
	{
		[Fact]
		public void AboutReadsDatabaseVersion()
		{
			Assert.Equal("1.0.0", new BLConfig("InsightDbConnectionString").GetConfigValue("DBVersion"));
		}

		[Fact]
		public void SqlErrorArrivesAsSqlException()
		{
			using(DataAccessHelper dal = new DataAccessHelper("InsightDbConnectionString"))
			{
				SqlException ex = Assert.Throws<SqlException>(() => dal.ExecuteDataSet("sln.p_NoSuchProcedure", CommandType.StoredProcedure));
				// The server's message names the missing procedure.
				Assert.Contains("p_NoSuchProcedure does not exist", ex.Message);
			}
		}
	}
}
