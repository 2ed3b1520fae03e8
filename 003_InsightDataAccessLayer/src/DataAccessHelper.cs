/*
 * Wraps one SqlConnection and one SqlCommand per instance and runs text or stored-procedure calls
 * as non-query, scalar, reader or DataSet operations. Callers first add parameters to the shared
 * command and then call an Execute method. That method sets the command text and type, opens the
 * connection when needed, and clears the parameters (all overloads except one). A separate
 * ConnectionState enum (CloseOnExit or KeepOpen) decides whether the connection is closed
 * afterwards, which lets several calls share one transaction. Errors are rethrown, or stored in
 * LastError when HandleErrors is true.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using Insight.BusinessEntities;

namespace Insight.DataAccessLayer
{
	public class DataAccessHelper:IDisposable
	{
		#region Variables
		/// <summary>
		/// Holds the configuration name passed to the constructor, not the connection string
		/// itself.
		/// </summary>
		private string strConnectionString;
		private SqlConnection objConnection;
		/// <summary>
		/// Public so that callers such as DALStatistics can read output parameters straight from
		/// the command. The Command property exposes the same object.
		/// </summary>
		public SqlCommand objCommand;
		/// <summary>
		/// Defaults to false, so unless a caller sets HandleErrors, every execution error is
		/// rethrown.
		/// </summary>
		private bool boolHandleErrors;
		/// <summary>
		/// Set only when an error is swallowed and never reset on success, so it always holds the
		/// most recent handled error.
		/// </summary>
		private string strLastError;
		#endregion

		#region ConstructorAndDestructor
		public DataAccessHelper(string connectionstring)
		{
			strConnectionString = connectionstring;
			objCommand = new SqlCommand();
			objConnection = new SqlConnection();
			// The argument is looked up by name in the application's connectionStrings
			// configuration. An unknown name makes the indexer return null, and the
			// .ConnectionString access then throws NullReferenceException.
			objConnection.ConnectionString = ConfigurationManager.ConnectionStrings[connectionstring].ConnectionString;
			objCommand.Connection = objConnection;
		}
		#endregion

		#region Properties
		public bool HandleErrors
		{
			set
			{
				boolHandleErrors = value;
			}
			get
			{
				return boolHandleErrors;
			}
		}

		public string LastError
		{
			get
			{

				return strLastError;
			}
		}

		public SqlCommand Command
		{
			get
			{

				return objCommand;
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// SqlClient infers the database type from the value's runtime type. The parameter stays on
		/// the command until the next Execute call clears it.
		/// </summary>
		public SqlParameter AddParameter(string name, Object value)
		{
			SqlParameter parameter = new SqlParameter();
			parameter.ParameterName = name;
			parameter.Value = value;
			return objCommand.Parameters.Add(parameter);
		}
		public SqlParameter AddParameter(SqlParameter parameter)
		{
			return objCommand.Parameters.Add(parameter);
		}
		public void AddParameters(SqlParameter[] parameters)
		{
			objCommand.Parameters.AddRange(parameters);
		}

		#region Transaction Management Methods

		/// <summary>
		/// Attaches the new transaction to the shared command, so every later execution on this
		/// helper joins it until commit or rollback. Those executions must pass KeepOpen, because
		/// CloseOnExit would close the connection under the transaction.
		/// </summary>
		public void BeginTransaction()
		{
			if(objConnection.State == System.Data.ConnectionState.Closed)
				objConnection.Open();
			objCommand.Transaction = objConnection.BeginTransaction();
		}
		public void CommitTransaction()
		{
			// Commit and rollback both close the connection afterwards. objCommand.Transaction is
			// not reset; the next BeginTransaction replaces it.
			objCommand.Transaction.Commit();
			objConnection.Close();
		}
		public void RollbackTransaction()
		{
			objCommand.Transaction.Rollback();
			objConnection.Close();
		}

		#endregion

		#region Query Execution Methods
		public Int32 ExecuteNonQuery(string query)
		{
			return ExecuteNonQuery(query, CommandType.Text, ConnectionState.CloseOnExit);
		}

		public Int32 ExecuteNonQuery(string query, CommandType commandtype)
		{
			return ExecuteNonQuery(query, commandtype, ConnectionState.CloseOnExit);
		}

		public Int32 ExecuteNonQuery(string query, ConnectionState connectionstate)
		{
			return ExecuteNonQuery(query, CommandType.Text, connectionstate);
		}

		/// <summary>
		/// Returns the affected-row count, or -1 when an error is swallowed under HandleErrors.
		/// Parameters are cleared in finally even on failure, so a retry must add them again.
		/// </summary>
		public Int32 ExecuteNonQuery(string query, CommandType commandtype, ConnectionState connectionstate)
		{
			objCommand.CommandText = query;
			objCommand.CommandType = commandtype;
			Int32 iReturn = -1;
			try
			{
				if(objConnection.State == System.Data.ConnectionState.Closed)
					objConnection.Open();
				iReturn = objCommand.ExecuteNonQuery();
			}
			catch(Exception ex)
			{
				HandleExceptions(ex);
			}
			finally
			{
				objCommand.Parameters.Clear();
				if(connectionstate == ConnectionState.CloseOnExit)
					objConnection.Close();
			}
			return iReturn;
		}

		/// <summary>
		/// Unlike the three-argument form, this returns nothing and leaves the parameters on the
		/// command, so output values can be read afterwards. The caller must clear them before the
		/// next call.
		/// </summary>
		public void ExecuteNonQuery(string query, CommandType commandtype, ConnectionState connectionstate, bool isParamClear)
		{
			objCommand.CommandText = query;
			objCommand.CommandType = commandtype;
			try
			{
				if(objConnection.State == System.Data.ConnectionState.Closed)
					objConnection.Open();
				objCommand.ExecuteNonQuery();
			}
			catch(Exception ex)
			{
				HandleExceptions(ex);
			}
			finally
			{
				if(connectionstate == ConnectionState.CloseOnExit)
					objConnection.Close();
			}
		}
		#endregion
		#region ExecuteScalar
		public Object ExecuteScalar(string query)
		{
			return ExecuteScalar(query, CommandType.Text, ConnectionState.CloseOnExit);
		}

		public Object ExecuteScalar(string query, CommandType commandtype)
		{
			return ExecuteScalar(query, commandtype, ConnectionState.CloseOnExit);
		}

		public Object ExecuteScalar(string query, ConnectionState connectionstate)
		{
			return ExecuteScalar(query, CommandType.Text, connectionstate);
		}

		public Object ExecuteScalar(string query, CommandType commandtype, ConnectionState connectionstate)
		{
			objCommand.CommandText = query;
			objCommand.CommandType = commandtype;
			Object result = null;
			try
			{
				if(objConnection.State == System.Data.ConnectionState.Closed)
					objConnection.Open();
				// ExecuteScalar gives the first column of the first row, or null when there are no
				// rows. The result also stays null if an error is swallowed.
				result = objCommand.ExecuteScalar();
			}
			catch(Exception ex)
			{
				HandleExceptions(ex);
			}
			finally
			{
				objCommand.Parameters.Clear();
				if(connectionstate == ConnectionState.CloseOnExit)
					objConnection.Close();
			}
			return result;
		}
		#endregion
		#region ExecuteReader
		public SqlDataReader ExecuteReader(string query)
		{
			return ExecuteReader(query, CommandType.Text, ConnectionState.CloseOnExit);
		}

		public SqlDataReader ExecuteReader(string query, CommandType commandtype)
		{
			return ExecuteReader(query, commandtype, ConnectionState.CloseOnExit);
		}

		public SqlDataReader ExecuteReader(string query, ConnectionState connectionstate)
		{
			return ExecuteReader(query, CommandType.Text, connectionstate);
		}

		public SqlDataReader ExecuteReader(string query, CommandType commandtype, ConnectionState connectionstate)
		{
			objCommand.CommandText = query;
			objCommand.CommandType = commandtype;
			SqlDataReader reader = null;
			try
			{
				if(objConnection.State == System.Data.ConnectionState.Closed)
					objConnection.Open();
				// With CloseOnExit the connection is not closed here;
				// CommandBehavior.CloseConnection closes it when the caller closes the reader.
				// With KeepOpen it stays open after the reader is done.
				if(connectionstate == ConnectionState.CloseOnExit)
					reader = objCommand.ExecuteReader(CommandBehavior.CloseConnection);
				else
					reader = objCommand.ExecuteReader();
			}
			catch(Exception ex)
			{
				HandleExceptions(ex);
			}
			finally
			{
				objCommand.Parameters.Clear();
			}
			return reader;
		}
		#endregion
		#region ExecuteDataSet
		public DataSet ExecuteDataSet(string query)
		{
			return ExecuteDataSet(query, CommandType.Text, ConnectionState.CloseOnExit);
		}

		public DataSet ExecuteDataSet(string query, CommandType commandtype)
		{
			return ExecuteDataSet(query, commandtype, ConnectionState.CloseOnExit);
		}

		public DataSet ExecuteDataSet(string query, ConnectionState connectionstate)
		{
			return ExecuteDataSet(query, CommandType.Text, connectionstate);
		}

		/// <summary>
		/// There is no explicit Open here. SqlDataAdapter.Fill opens a closed connection itself and
		/// closes it again, and it leaves an already open connection open.
		/// </summary>
		public DataSet ExecuteDataSet(string query, CommandType commandtype, ConnectionState connectionstate)
		{
			objCommand.CommandText = query;
			objCommand.CommandType = commandtype;
			SqlDataAdapter da = new SqlDataAdapter();
			da.SelectCommand = objCommand;
			DataSet ds = new DataSet();
			try
			{
				da.Fill(ds);
			}
			catch(Exception ex)
			{
				HandleExceptions(ex);
			}
			finally
			{
				objCommand.Parameters.Clear();
				// Fill already closes a connection that it opened itself, so this only acts on a
				// connection that was open beforehand, such as one kept open with KeepOpen.
				if(connectionstate == ConnectionState.CloseOnExit && objConnection.State == System.Data.ConnectionState.Open)
					objConnection.Close();
			}
			return ds;
		}//ExecuteDataSet()
		#endregion

		 

		#region Exception Handling, Error Logging
		private void HandleExceptions(Exception ex)
		{
			// With HandleErrors false the caught exception is rethrown. With HandleErrors true
			// only its message is kept, and the Execute method returns its default result.
			if(HandleErrors) 
			{
				strLastError = ex.Message;
			}
			else
				throw(ex);
		}
		//HandleExceptions()

		private void WriteToLog(string msg)
		{
		}
		//WriteToLog()
		#endregion
		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			objConnection.Close();
			objConnection.Dispose();
			objCommand.Dispose();
			
		}
		/// <summary>
		/// Desc: To implement Scenario funcationality
		/// </summary>
		public DataSet GetScenario(int modelId, bool isPreview)
		{
			try
			{
				//SP
				SqlParameter[] arrParam = new SqlParameter[2] ;
				arrParam[0] = new SqlParameter("@ModelID", System.Data.SqlDbType.Int) ;
				arrParam[0].Direction = System.Data.ParameterDirection.Input ;
				arrParam[0].Value = modelId ;

				arrParam[1] = new SqlParameter("@IsPreview", System.Data.SqlDbType.Bit) ;
				arrParam[1].Direction = System.Data.ParameterDirection.Input ;
				arrParam[1].Value = isPreview ;

				AddParameters(arrParam);

				// Sends @ModelID and @IsPreview to scn.p_Scenario_Get and returns the whole
				// DataSet; the helper then clears the parameters and closes the connection.
				DataSet myDataSet=ExecuteDataSet("scn.p_Scenario_Get", System.Data.CommandType.StoredProcedure);

				return myDataSet;
			}
			catch(SqlException e)
			{
				// Only SqlException is caught here, and it is rethrown; other exceptions pass
				// through unchanged.
				throw e;
			}
		}
		/// <summary>
		/// Desc: Implementing the desinger facet hierarchy
		/// </summary>
		public DataTable GetFacetHierarchy(int modelId, bool isPreview) {

			try
			{
				//SP
				SqlParameter[] arrParam = new SqlParameter[2] ;
				arrParam[0] = new SqlParameter("@ModelID", System.Data.SqlDbType.Int) ;
				arrParam[0].Direction = System.Data.ParameterDirection.Input ;
				arrParam[0].Value = modelId ;

				arrParam[1] = new SqlParameter("@IsPreview", System.Data.SqlDbType.Bit) ;
				arrParam[1].Direction = System.Data.ParameterDirection.Input ;
				arrParam[1].Value = isPreview ;

				AddParameters(arrParam);

				DataSet myDataSet=ExecuteDataSet("scn.p_FacetHierarchy_Get", CommandType.StoredProcedure);

				// Tables[0] assumes at least one result set. If there is none, the indexer throws
				// IndexOutOfRangeException, which is not a SqlException and so is not caught
				// below.
				return myDataSet.Tables[0];
			}
			catch(SqlException e)
			{
				throw e;
			}
		}
		#endregion
	}
}
