using System.Configuration;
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
				Assert.Contains("p_NoSuchProcedure does not exist", ex.Message);
			}
		}

		// The package engine runs each log table script on a connection of its own, which it gives
		// back: with a pool of one, the second script finds it free.
		[Fact]
		public void CreateLogTable_ClosesItsConnection()
		{
			string connection = ConfigurationManager.ConnectionStrings["InsightDbConnectionString"].ConnectionString + ";Pooling=True;Max Pool Size=1;Connect Timeout=3";
			BLModelActions bl = new BLModelActions("InsightDbConnectionString");
			bl.CreateLogTable(connection, "SELECT 1");
			bl.CreateLogTable(connection, "SELECT 1");
		}
	}
}
