/*
 * Wraps two stored procedures behind a DataAccessHelper that is built from a configuration
 * connection-string name. One procedure lists all meta actions as a DataSet. The other takes four
 * typed input values and hands back only the first result table. Each call adds its parameters to
 * the helper's single command and then executes it. The helper clears the parameters and closes
 * the connection afterwards, so the two calls do not depend on each other's order.
 */
#region Using Directives
using System.Data.SqlClient;
using System.Data;
using Insight.BusinessEntities;
#endregion

namespace Insight.DataAccessLayer
{
	/// <summary>
	/// This is a DALActions object.
	/// </summary>
	public class DALActions
	{
		#region Private Variables
		

		#region Parameter Names


		#endregion

		#region Query Names

		private const string MetaActionGetAll = "[meta].[p_Action_GetAll]";

		#endregion

		#region Solution

		private const string SlnGetParameters = "[sln].[p_Parameters_Get]";

		#endregion

		#region Parameter Names

		#region Statitics Parameters

		#region General Parameters

		private const string paramDataType = "@DataType";
		private const string paramFilterType = "@ParamType";
		private const string paramModelActionID = "@ModelActionID";
		private const string paramModelID = "@ModelID";
		private const string paramTypeID = "@TypeID";

		#endregion

		#endregion

		#endregion

		/// <summary>
		/// One helper, and so one command and one connection, serves every call on this instance.
		/// Parameters added to it stay on the command until the next execute clears them.
		/// </summary>
		private DataAccessHelper dataAccessHelper;
		#endregion

		#region Constructors


		public DALActions(string connectionString)
		{
			dataAccessHelper = new DataAccessHelper(connectionString);
		}

		#endregion

		#region Private Methods
		#endregion


		#region Public Methods

		public System.Data.DataSet GetAllMetaActions()
		{
			return dataAccessHelper.ExecuteDataSet(MetaActionGetAll, CommandType.StoredProcedure);
		}

		public DataTable GetParameters(string strDataType, int modelActionId, int modelId, int typeId)
		{
			SqlParameter[] arrParams = new SqlParameter[4];

			// The declared size of 50 means a longer data-type string is cut to 50 characters when
			// sent.
			arrParams[0] = new SqlParameter(paramDataType, SqlDbType.VarChar, 50);
			arrParams[0].Direction = ParameterDirection.Input;
			arrParams[0].IsNullable = false;
			arrParams[0].Value = strDataType;

			arrParams[1] = new SqlParameter(paramModelActionID, SqlDbType.Int);
			arrParams[1].Direction = ParameterDirection.Input;
			arrParams[1].IsNullable = false;
			arrParams[1].Value = modelActionId;

			arrParams[2] = new SqlParameter(paramModelID, SqlDbType.Int);
			arrParams[2].Direction = ParameterDirection.Input;
			arrParams[2].IsNullable = false;
			arrParams[2].Value = modelId;

			arrParams[3] = new SqlParameter(paramTypeID, SqlDbType.Int);
			arrParams[3].Direction = ParameterDirection.Input;
			arrParams[3].IsNullable = false;
			arrParams[3].Value = typeId;

			dataAccessHelper.AddParameters(arrParams);

			DataTable dTblParameters = null;
			DataSet dsParameters = null;

			dsParameters = dataAccessHelper.ExecuteDataSet(SlnGetParameters, CommandType.StoredProcedure);
			
			// ExecuteDataSet never returns null, but the set has no tables when the procedure
			// returns no result set. In that case the caller gets null rather than an empty table.
			if (dsParameters != null && dsParameters.Tables.Count > 0)
			{
				dTblParameters = dsParameters.Tables[0];
			}
			
			return dTblParameters;
		}
		#endregion
	}
}
