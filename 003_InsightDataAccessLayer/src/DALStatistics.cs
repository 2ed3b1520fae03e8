/*
 * Saves one statistics record and its detail rows inside a single transaction on the helper's
 * connection. The header procedure runs first and returns the new statistics id through an output
 * parameter. That id is then sent with each detail row to the detail procedure. Both executions
 * keep the connection open so the transaction survives between them, and commit or rollback closes
 * it. Any exception rolls back everything written so far and is rethrown.
 */
#region Using Directives
using System;
using System.Data.SqlClient;
using System.Data;
using Insight.BusinessEntities;
#endregion

namespace Insight.DataAccessLayer
{
	/// <summary>
	/// This is a DALStatistics object
	/// </summary>
	public class DALStatistics
	{
		#region Private Variables
		
		#region Database Objects Query and Parameter Names

		#region Statistics

		public const string SlnActionStatisticsAdd = "[sln].[p_ActionStatistics_Add]";
		public const string SlnActionStatisticsDetailAdd = "[sln].[p_ActionStatisticsDetail_Add]";

		#endregion
		

		#region Parameter Names

		#region Statitics Parameters

		#region General Parameters

		private const string paramModelID = "@ModelID";
		#endregion

		#region Statistics Parameters
		private const string paramStatisticsID = "@StatisticsID";
		private const string paramExecutionStatus = "@ExecutionStatus";
		private const string paramExecutionException = "@ExecutionException";
		private const string paramExecutionStartDate = "@ExecutionStartDate";
		private const string paramExecutionEndDate = "@ExecutionEndDate";
		private const string paramPackageRunID = "@PackageRunID";
		private const string paramPackageName = "@PackageName";

		#endregion

		#region StatisticsDetail Parameters

		private const string paramStatisticsActionName = "@StatisticsActionName";
		private const string paramValue = "@Value";

		#endregion

		#endregion
		#endregion

		#endregion

		/// <summary>
		/// HandleErrors is never set on this helper here. Its execution failures therefore throw
		/// instead of landing in LastError, which is what lets SaveStatistics reach its rollback.
		/// </summary>
		private DataAccessHelper dataAccessHelper;
		#endregion

		#region Constructors
		public DALStatistics(string connectionString)
		{
			dataAccessHelper = new DataAccessHelper(connectionString);
		}
		#endregion

		#region Private Methods
		#endregion

		#region Public Methods
        public void SaveStatistics(SlnStatisticsInfo slnStatisticsInfo)
        {
            try
            {
                SqlParameter[] arrParams = new SqlParameter[8];

                arrParams[0] = new SqlParameter(paramModelID, SqlDbType.Int);
                arrParams[0].Direction = ParameterDirection.Input;
                arrParams[0].Value = slnStatisticsInfo.ModelId;

                arrParams[1] = new SqlParameter(paramStatisticsID, SqlDbType.Int);
                // After the header procedure runs, this Output parameter carries back the new
                // statistics id that is read after the execute.
                arrParams[1].Direction = ParameterDirection.Output;
                arrParams[1].Value = slnStatisticsInfo.StatisticsId;

                arrParams[2] = new SqlParameter(paramExecutionStatus, SqlDbType.VarChar);
                arrParams[2].Direction = ParameterDirection.Input;
                arrParams[2].Value = slnStatisticsInfo.ExecutionStatus;

                arrParams[3] = new SqlParameter(paramExecutionException, SqlDbType.VarChar);
                arrParams[3].Direction = ParameterDirection.Input;
                arrParams[3].Value = slnStatisticsInfo.ExecutionException;

                arrParams[4] = new SqlParameter(paramExecutionStartDate, SqlDbType.DateTime);
                arrParams[4].Direction = ParameterDirection.Input;
                arrParams[4].Value = slnStatisticsInfo.ExecutionStartDateTime;

                arrParams[5] = new SqlParameter(paramExecutionEndDate, SqlDbType.DateTime);
                arrParams[5].Direction = ParameterDirection.Input;
                arrParams[5].Value = slnStatisticsInfo.ExecutionEndDateTime;

                arrParams[6] = new SqlParameter(paramPackageRunID, SqlDbType.UniqueIdentifier);
                arrParams[6].Direction = ParameterDirection.Input;
                arrParams[6].Value = slnStatisticsInfo.PackegRunId;

                arrParams[7] = new SqlParameter(paramPackageName, SqlDbType.VarChar);
                arrParams[7].Direction = ParameterDirection.Input;
                arrParams[7].Value = slnStatisticsInfo.PackageName;

                dataAccessHelper.BeginTransaction();
                dataAccessHelper.AddParameters(arrParams);
                // The four-argument overload does not clear the command's parameters, so
                // @StatisticsID can still be read from objCommand below. KeepOpen leaves the
                // connection, and with it the transaction, open.
                dataAccessHelper.ExecuteNonQuery(SlnActionStatisticsAdd, CommandType.StoredProcedure, ConnectionState.KeepOpen, false);

                // Convert.ToInt32 throws InvalidCastException if the procedure left the id NULL,
                // and that exception triggers the rollback.
                int statisticsId = Convert.ToInt32(dataAccessHelper.objCommand.Parameters[paramStatisticsID].Value);
                // Without this step, the eight header parameters would also be sent along with the
                // first detail call.
                dataAccessHelper.objCommand.Parameters.Clear();

                SqlParameter[] arrParamsDetail = new SqlParameter[3];

                // A null detail list throws here and rolls back the header insert. An empty list
                // commits the header alone.
                foreach (SlnStatisticsDetailInfo slnStatisticsDetailInfo in slnStatisticsInfo.SlnStatisticsDetailInfoList)
                {
                    // Fresh parameters are built for every row. The three-argument execute below
                    // clears the collection in its finally block, so each row sends only its own
                    // three values.
                    arrParamsDetail[0] = new SqlParameter(paramStatisticsID, SqlDbType.Int);
                    arrParamsDetail[0].Direction = ParameterDirection.Input;
                    arrParamsDetail[0].Value = statisticsId;

                    arrParamsDetail[1] = new SqlParameter(paramStatisticsActionName, SqlDbType.VarChar);
                    arrParamsDetail[1].Direction = ParameterDirection.Input;
                    arrParamsDetail[1].Value = slnStatisticsDetailInfo.ActionName;

                    arrParamsDetail[2] = new SqlParameter(paramValue, SqlDbType.Int);
                    arrParamsDetail[2].Direction = ParameterDirection.Input;
                    arrParamsDetail[2].Value = slnStatisticsDetailInfo.Value;

                    dataAccessHelper.AddParameters(arrParamsDetail);
                    // KeepOpen is needed here too. CloseOnExit would close the connection
                    // mid-transaction, before the next row or the commit.
                    dataAccessHelper.ExecuteNonQuery(SlnActionStatisticsDetailAdd, CommandType.StoredProcedure, ConnectionState.KeepOpen);
                }

                dataAccessHelper.CommitTransaction();
            }
            catch (Exception)
            {
                // Rolls back through the transaction stored on the helper's command and closes the
                // connection. Then "throw;" passes the original exception on to the caller.
                dataAccessHelper.RollbackTransaction();
                throw;
            }
        }
		#endregion
	}
}
