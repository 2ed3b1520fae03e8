/*
 * Reads and changes scenario rows for models and projects through stored procedures and one
 * parameterized text query. Add, update and delete all call the same procedure with the same four
 * parameters, and differ only in the @Mode value (1, 2 or 3) and in which inputs carry real data.
 * Each method first adds its parameters to the shared helper command and then executes. The helper
 * clears the parameters and closes the connection in its finally block, so every call stands
 * alone. Readers map rows into SlnScenario or ScnScenarioInfo objects and return null when no row
 * comes back.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using Insight.BusinessEntities;

namespace Insight.DataAccessLayer
{
	/// <summary>
	/// This is a DALScenario object.
	/// </summary>
	public class DALScenario
	{

		
		#region Parameter Names

		#region Statitics Parameters


		#endregion

		#endregion

		#region Database Objects Query and Parameter Names

		private const string paramModelID							    = "@ModelID";
		public const string SlnBuildScenario                            = "[sln].[p_Build_Scenario]";
		#endregion

		private DataAccessHelper dataAccessHelper;
		#region Public Methods
		private const string SlnScenarioAddUpdate = "[sln].[p_Scenario_AddUpdate]";
		private const string scenarioID = "@ScenarioID";
		private const string modelID = "@ModelID";
		private const string scenarioName = "@ScenarioName";
		private const string mode = "@Mode"; 
		#endregion


		#region Constructors
		public DALScenario(string connectionString)
		{
			dataAccessHelper = new DataAccessHelper(connectionString);
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Runs the build procedure for one model and discards the affected-row count. The caller
		/// learns of a failure only through an exception, which the helper rethrows because
		/// HandleErrors is never turned on in this class.
		/// </summary>
		public void BuildScenario(int iModelID)
		{
			SqlParameter Param = new SqlParameter(paramModelID, SqlDbType.Int);
			Param.Direction = ParameterDirection.Input;
			Param.IsNullable = false;
			Param.Value = iModelID;
			dataAccessHelper.AddParameter(Param);
			dataAccessHelper.ExecuteNonQuery(SlnBuildScenario, CommandType.StoredProcedure);
		}
		/// <summary>
		/// This proc would be used for Add, Update and delete scenario
		/// mode =>1-Add, 2-Update, 3-Delete
		/// </summary>
		public int AddScenario(int scenarioId, int modelId, string scenario)
		{ 
			SqlParameter[] arrParams = new SqlParameter[4];
			arrParams[0] = new SqlParameter(scenarioID, SqlDbType.Int);
			// InputOutput lets the procedure send back the scenario id. ExecuteNonQuery clears the
			// command's collection afterwards, but arrParams still holds this SqlParameter, so its
			// Value can still be read on the return line.
			arrParams[0].Direction = ParameterDirection.InputOutput; 
			arrParams[0].Value = scenarioId;

			arrParams[1] = new SqlParameter(modelID, SqlDbType.Int);
			arrParams[1].Direction = ParameterDirection.Input; 
			arrParams[1].Value = modelId;

			arrParams[2] = new SqlParameter(scenarioName, SqlDbType.VarChar);
			arrParams[2].Direction = ParameterDirection.Input; 
			arrParams[2].Value = scenario;

			arrParams[3] = new SqlParameter(mode, SqlDbType.Int);
			arrParams[3].Direction = ParameterDirection.Input; 
			arrParams[3].Value = 1;// add

			dataAccessHelper.AddParameters(arrParams);
			dataAccessHelper.ExecuteNonQuery(SlnScenarioAddUpdate, CommandType.StoredProcedure); 
			// Returns the value the procedure left in @ScenarioID. If it left NULL, the value is
			// DBNull and the int cast throws InvalidCastException.
			return (int)arrParams[0].Value;
		}

		/// <summary>
		/// Sends mode 2 and returns the ExecuteNonQuery count. That count is -1 when the procedure
		/// reports no row counts, for example under SET NOCOUNT ON.
		/// </summary>
		public int UpdateScenario(int scenarioId, int modelId, string scenario)
		{
			SqlParameter[] arrParams = new SqlParameter[4];
			arrParams[0] = new SqlParameter(scenarioID, SqlDbType.Int);
			arrParams[0].Direction = ParameterDirection.Input; 
			arrParams[0].Value = scenarioId;

			arrParams[1] = new SqlParameter(modelID, SqlDbType.Int);
			arrParams[1].Direction = ParameterDirection.Input; 
			arrParams[1].Value = modelId;

			arrParams[2] = new SqlParameter(scenarioName, SqlDbType.VarChar);
			arrParams[2].Direction = ParameterDirection.Input; 
			arrParams[2].Value = scenario;

			arrParams[3] = new SqlParameter(mode, SqlDbType.Int);
			arrParams[3].Direction = ParameterDirection.Input; 
			arrParams[3].Value = 2;// update

			dataAccessHelper.AddParameters(arrParams);
			return dataAccessHelper.ExecuteNonQuery(SlnScenarioAddUpdate, CommandType.StoredProcedure); 
		}


		/// <summary>
		/// Mode 3 sends the same four parameters as add and update, with the model id and the name
		/// both set to 0. It returns the ExecuteNonQuery count, which is -1 when the procedure
		/// reports none.
		/// </summary>
		public int DeleteScenario(int scenarioId)
		{
			SqlParameter[] arrParams = new SqlParameter[4];
			arrParams[0] = new SqlParameter(scenarioID, SqlDbType.Int);
			arrParams[0].Direction = ParameterDirection.Input; 
			arrParams[0].Value = scenarioId;

			arrParams[1] = new SqlParameter(modelID, SqlDbType.Int);
			arrParams[1].Direction = ParameterDirection.Input; 
			arrParams[1].Value = 0;

			arrParams[2] = new SqlParameter(scenarioName, SqlDbType.VarChar);
			arrParams[2].Direction = ParameterDirection.Input; 
			arrParams[2].Value = 0;

			arrParams[3] = new SqlParameter(mode, SqlDbType.Int);
			arrParams[3].Direction = ParameterDirection.Input; 
			arrParams[3].Value = 3;// delete

			dataAccessHelper.AddParameters(arrParams);
			return dataAccessHelper.ExecuteNonQuery(SlnScenarioAddUpdate, CommandType.StoredProcedure); 
		}

        /// <summary>
        /// Desc : To get all scenarios for perticular Project
        /// </summary>
        public List<SlnScenario> GetScenarious(int iProjectID)
        {
            // This stays null unless the procedure returns at least one row, so callers must test
            // for null; an empty list is never returned.
            List<SlnScenario> lstScenario = null;
            SqlParameter[] arrParams = new SqlParameter[1];
            arrParams[0] = new SqlParameter("@ProjectID", SqlDbType.Int);
            arrParams[0].Direction = ParameterDirection.Input;
            arrParams[0].Value = iProjectID;

            dataAccessHelper.AddParameters(arrParams);

            DataTable dtblScenarios = null;
            DataSet dsScenarios = null;

            dsScenarios = dataAccessHelper.ExecuteDataSet("[sln].[p_Scenarios_Get]", CommandType.StoredProcedure);

            if (dsScenarios != null && dsScenarios.Tables.Count > 0)
            {
                dtblScenarios = dsScenarios.Tables[0];

                if (dtblScenarios != null
                    && dtblScenarios.Rows != null
                    && dtblScenarios.Rows.Count > 0)
                {
                    lstScenario = new List<SlnScenario>();
                    foreach (DataRow drScenario in dtblScenarios.Rows)
                    {

                        SlnScenario objScenario = new SlnScenario();
                        // The direct int casts need non-null int columns: a DBNull ScenarioID or
                        // ModelID throws InvalidCastException. A DBNull ScenarioName becomes an
                        // empty string through ToString.
                        objScenario.ScenarioID = (int)drScenario["ScenarioID"];
                        objScenario.ModelID = (int)drScenario["ModelID"];
                        objScenario.ScenarioName = drScenario["ScenarioName"].ToString().Trim();
                        lstScenario.Add(objScenario);
                    }
                }
            }

            return lstScenario;
        }


		/// <summary>
		/// Returns null when no row matches. When several rows match, only the first row returned
		/// is used, and the query has no ORDER BY to fix which row that is.
		/// </summary>
		public ScnScenarioInfo GetScenarioInfo(int iModelID)
        {
            ScnScenarioInfo objScnScenarioInfo = null;
            // Only the parameter name is joined into the text. The SQL sent is "Select * from
            // scn.scenario where ModelId=@ModelID AND IsPreview=0", and the model id travels as
            // the parameter value added below.
            string strQuery = "Select * from scn.scenario where ModelId=" + paramModelID;
            strQuery += " AND IsPreview=0";
            dataAccessHelper.AddParameter(paramModelID, iModelID);

            DataTable dtblScenarios = null;
            DataSet dsScenarios = dataAccessHelper.ExecuteDataSet(strQuery, CommandType.Text);
            if (dsScenarios != null && dsScenarios.Tables.Count > 0)
            {
                dtblScenarios = dsScenarios.Tables[0];
                if (dtblScenarios != null
                    && dtblScenarios.Rows != null
                    && dtblScenarios.Rows.Count > 0)
                {
                    objScnScenarioInfo = new ScnScenarioInfo();

                    DataRow dr = dtblScenarios.Rows[0];
                    if (dr != null)
					{
						objScnScenarioInfo.ScenarioID = (int)dr["ScenarioID"];
						objScnScenarioInfo.ModelID = (int)dr["ModelID"];
						// BuildStartDate is cast directly, so a NULL in that column throws.
						// BuildEndDate uses "as DateTime?", which turns DBNull into null.
						objScnScenarioInfo.BuildStartDate = (DateTime)dr["BuildStartDate"];
                        objScnScenarioInfo.BuildEndDate = dr["BuildEndDate"] as DateTime?;
                    }
				}
			}

			return objScnScenarioInfo;

		}
		#endregion
	}
}
