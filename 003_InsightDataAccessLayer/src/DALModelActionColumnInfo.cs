/*
 * Stores and reads per-column metadata for a model action through five stored procedures: add,
 * delete, get, a union-or-aggregate check and an alias-name update. Each public method builds
 * SqlParameter objects, stages them on the instance's DataAccessHelper with AddParameter or
 * AddParameters, and only then calls ExecuteNonQuery or ExecuteDataSet, so staging has to come
 * first. The get path maps the first result table into SlnModelActionColumnInfo objects and keeps
 * one entry per column name by way of CheckExists. The check reads its answer from an output
 * parameter rather than from returned rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using Insight.BusinessEntities;

namespace Insight.DataAccessLayer
{
    public class DALModelActionColumnInfo
    {
        #region Constants

        /// <summary>
        /// Procedure names are public constants, so other code can refer to them; each is
        /// schema-qualified and bracketed.
        /// </summary>
        public const string SlnModelActionColumnInfoAdd = "[sln].[p_ModelActionColumnInfo_Add]";
        public const string SlnModelActionColumnInfoDelete = "[sln].[p_ModelActionColumnInfo_Delete]";
        public const string SlnModelActionColumnInfoGet = "[sln].[p_ModelActionColumnInfo_Get]";
        public const string SlnModelActionColumnInfoContainsUnionOrAggregate = "[sln].[p_ModelActionColumnInfo_ContainsUnionOrAggregate]";
        public const string SlnModelActionColumnInfoUpdateAliasName = "[sln].[p_ModelActionColumnInfo_UpdateAliasName]";

        //Parameters

        private const string paramModelActionID = "@ModelActionID";
        /// <summary>
        /// Input parameter names for the procedures; each must match the name the procedure
        /// declares, or the call fails.
        /// </summary>
        private const string paramTableSchema = "@TableSchema";
        private const string paramTableName = "@TableName";
        private const string paramColumnName = "@ColumnName";
        private const string paramDataType = "@DataType";
        private const string paramColumnDefault = "@ColumnDefault";
        private const string paramIsNullable = "@IsNullable";
        private const string paramCharacterMaximumLength = "@CharacterMaximumLength";
        private const string paramNumericPrecision = "@NumericPrecision";
        private const string paramNumericPrecisionRadix = "@NumericPrecisionRadix";
        private const string paramNumericScale = "@NumericScale";
        private const string paramAliasName = "@AliasName";
        private const string paramPrefix = "@Prefix";
        private const string paramSuffix = "@Suffix";

        /// <summary>
        /// Output bit written by the union-or-aggregate procedure and read back in
        /// ContainsUnionOrAggregate.
        /// </summary>
        private const string paramContainsAggregateOrUnion = "@ContainsAggregateOrUnion";

        // return columns from sln..ModelActionColumnInfo table

        public const string ModelActionID = "ModelActionID";
        /// <summary>
        /// Column names looked up in each DataRow of the get result; a name absent from the result
        /// table makes the DataRow indexer throw ArgumentException.
        /// </summary>
        public const string TableSchema = "TABLE_SCHEMA";
        public const string TableName = "TABLE_NAME";
        public const string ColumnName = "COLUMN_NAME";
        public const string DataType = "DATA_TYPE";
        public const string ColumnDefault = "COLUMN_DEFAULT";
        public const string IsNullable = "IS_NULLABLE";
        public const string CharacterMaximumLength = "CHARACTER_MAXIMUM_LENGTH";
        public const string NumericPrecision = "NUMERIC_PRECISION";
        public const string NumericPrecisionRadix = "NUMERIC_PRECISION_RADIX";
        public const string NumericScale = "NUMERIC_SCALE";
        public const string AliasName = "ALIAS_NAME";
        public const string Prefix = "Prefix";
        public const string Suffix = "Suffix";

        #endregion Constants

        /// <summary>
        /// Created once per instance from the connection string; every method stages its parameters
        /// on it and then executes through it.
        /// </summary>
        private DataAccessHelper dataAccessHelper;

        public DALModelActionColumnInfo(string connectionString)
        {
            dataAccessHelper = new DataAccessHelper(connectionString);
        }

        /// <summary>
        /// Inserts one column record: the fourteen arguments fill a positional array in the same
        /// order, one slot per procedure parameter, and nothing is read back.
        /// </summary>
        public void AddModelActionColumnInfo(int iModelActionID, string strTableSchema,
                                        string strTableName, string strColumnName, string strDataType,
                                        string strColumnDefault, string strIsNullable, int? iCharacterMaximumLength,
                                        byte? btNumericPrecision, short? shNumericPrecisionRadix, int? iNumericScale, string strAliasName,
                                        string strPrefix, string strSuffix)
        {

            // Length 14 matches slots 0 to 13 filled below; a new procedure parameter needs both a
            // larger size here and a filled slot.
            SqlParameter[] parameters = new SqlParameter[14];

            parameters[0] = new SqlParameter(paramModelActionID, SqlDbType.Int);
            parameters[0].Direction = ParameterDirection.Input;
            parameters[0].IsNullable = false;
            parameters[0].Value = iModelActionID;

            // Sizes on the string parameters cap the characters sent: 256 for schema and data
            // type, 128 for names, 4000 for the default.
            parameters[1] = new SqlParameter(paramTableSchema, SqlDbType.NVarChar, 256);
            parameters[1].Direction = ParameterDirection.Input;
            parameters[1].IsNullable = false;
            parameters[1].Value = strTableSchema;

            parameters[2] = new SqlParameter(paramTableName, SqlDbType.NVarChar, 128);
            parameters[2].Direction = ParameterDirection.Input;
            parameters[2].IsNullable = false;
            parameters[2].Value = strTableName;

            parameters[3] = new SqlParameter(paramColumnName, SqlDbType.NVarChar, 128);
            parameters[3].Direction = ParameterDirection.Input;
            parameters[3].IsNullable = false;
            parameters[3].Value = strColumnName;

            parameters[4] = new SqlParameter(paramDataType, SqlDbType.NVarChar, 256);
            parameters[4].Direction = ParameterDirection.Input;
            parameters[4].IsNullable = false;
            parameters[4].Value = strDataType;

            parameters[5] = new SqlParameter(paramColumnDefault, SqlDbType.NVarChar, 4000);
            parameters[5].Direction = ParameterDirection.Input;
            parameters[5].IsNullable = false;
            parameters[5].Value = strColumnDefault;

            // VarChar of size 3, so at most three non-Unicode characters of the nullability text
            // are sent.
            parameters[6] = new SqlParameter(paramIsNullable, SqlDbType.VarChar, 3);
            parameters[6].Direction = ParameterDirection.Input;
            parameters[6].IsNullable = false;
            parameters[6].Value = strIsNullable;

            parameters[7] = new SqlParameter(paramCharacterMaximumLength, SqlDbType.Int);
            parameters[7].Direction = ParameterDirection.Input;
            parameters[7].IsNullable = false;
            // This and the next three nullable arguments are assigned as object; one with no value
            // boxes to null rather than to DBNull.Value.
            parameters[7].Value = iCharacterMaximumLength;

            parameters[8] = new SqlParameter(paramNumericPrecision, SqlDbType.TinyInt);
            parameters[8].Direction = ParameterDirection.Input;
            parameters[8].IsNullable = false;
            parameters[8].Value = btNumericPrecision;

            parameters[9] = new SqlParameter(paramNumericPrecisionRadix, SqlDbType.SmallInt);
            parameters[9].Direction = ParameterDirection.Input;
            parameters[9].IsNullable = false;
            parameters[9].Value = shNumericPrecisionRadix;

            parameters[10] = new SqlParameter(paramNumericScale, SqlDbType.Int);
            parameters[10].Direction = ParameterDirection.Input;
            parameters[10].IsNullable = false;
            parameters[10].Value = iNumericScale;

            parameters[11] = new SqlParameter(paramAliasName, SqlDbType.NVarChar, 128);
            parameters[11].Direction = ParameterDirection.Input;
            parameters[11].IsNullable = false;
            parameters[11].Value = strAliasName;

            // Prefix and suffix are VarChar of up to 50 and, unlike the earlier slots, leave
            // IsNullable at its default.
            parameters[12] = new SqlParameter(paramPrefix, SqlDbType.VarChar, 50);
            parameters[12].Direction = ParameterDirection.Input;
            parameters[12].Value = strPrefix;

            parameters[13] = new SqlParameter(paramSuffix, SqlDbType.VarChar, 50);
            parameters[13].Direction = ParameterDirection.Input;
            parameters[13].Value = strSuffix;

            // All fourteen parameters are staged before the execute call below, which runs the add
            // procedure.
            dataAccessHelper.AddParameters(parameters);

            dataAccessHelper.ExecuteNonQuery(SlnModelActionColumnInfoAdd, CommandType.StoredProcedure);
        }

        /// <summary>
        /// Runs the delete procedure with the model action ID as its only parameter; nothing is
        /// returned.
        /// </summary>
        public void DeleteModelActionColumnInfo(int iModelActionID)
        {

            SqlParameter parameter = new SqlParameter(paramModelActionID, SqlDbType.Int);
            parameter.Direction = ParameterDirection.Input;
            parameter.IsNullable = false;
            parameter.Value = iModelActionID;

            dataAccessHelper.AddParameter(parameter);

            dataAccessHelper.ExecuteNonQuery(SlnModelActionColumnInfoDelete, CommandType.StoredProcedure);

        }

        /// <summary>
        /// Reads the column records for one model action and returns a list that is never null: no
        /// data set, no table or no rows all give an empty list.
        /// </summary>
        public List<SlnModelActionColumnInfo> GetModelActionColumnInfo(int iModelActionID)
        {

            SqlParameter parameter = new SqlParameter(paramModelActionID, SqlDbType.Int);
            parameter.Direction = ParameterDirection.Input;
            parameter.IsNullable = false;
            parameter.Value = iModelActionID;

            dataAccessHelper.AddParameter(parameter);

            DataSet ds = dataAccessHelper.ExecuteDataSet(SlnModelActionColumnInfoGet, CommandType.StoredProcedure);

            List<SlnModelActionColumnInfo> lstInfo = new List<SlnModelActionColumnInfo>();

            if (ds != null && ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {

                        // Keeps only the first row for each trimmed column name; for example, if
                        // two rows both carry COLUMN_NAME 'Amount ' from different tables, the
                        // second is skipped, and the linear scan makes this quadratic in row
                        // count.
                        if (!CheckExists(lstInfo, dr[ColumnName].ToString().Trim()))
                        {
                        // Text columns are trimmed, and DBNull in schema, table, column, data
                        // type, default or nullability becomes an empty string through ToString,
                        // while the four numeric columns and alias, prefix and suffix become null.
                        // The numeric casts unbox, so the result must deliver int, tinyint,
                        // smallint and int values exactly, or an InvalidCastException is thrown.
                        lstInfo.Add(new SlnModelActionColumnInfo((int)dr[ModelActionID], dr[TableSchema].ToString().Trim(),
                            dr[TableName].ToString().Trim(), dr[ColumnName].ToString().Trim(), dr[DataType].ToString().Trim(),
                            dr[ColumnDefault].ToString().Trim(),
                            dr[IsNullable].ToString().Trim(),
                            dr[CharacterMaximumLength] != DBNull.Value ? (int?)dr[CharacterMaximumLength] : null,
                            dr[NumericPrecision] != DBNull.Value ? (byte?)dr[NumericPrecision] : null,
                            dr[NumericPrecisionRadix] != DBNull.Value ? (short?)dr[NumericPrecisionRadix] : null,
                            dr[NumericScale] != DBNull.Value ? (int?)dr[NumericScale] : null, 
                            dr[AliasName] == DBNull.Value ? null : dr[AliasName].ToString().Trim(), 
                            dr[Prefix] == DBNull.Value ? null : dr[Prefix].ToString().Trim(), 
                            dr[Suffix] == DBNull.Value ? null : dr[Suffix].ToString().Trim()));
                        }
                    }
                }
            }
            return lstInfo;
        }

        /// <summary>
        /// Returns the bit the union-or-aggregate procedure writes to its output parameter for the
        /// given model action. ExecuteDataSet runs the procedure and its returned data is
        /// discarded; the answer is read from the parameter object after the call.
        /// </summary>
        public bool ContainsUnionOrAggregate(int iModelActionID)
        {

            SqlParameter[] parameters = new SqlParameter[2];

            parameters[0] = new SqlParameter(paramModelActionID, SqlDbType.Int);
            parameters[0].Direction = ParameterDirection.Input;
            parameters[0].Value = iModelActionID;

            parameters[1] = new SqlParameter(paramContainsAggregateOrUnion, SqlDbType.Bit);
            parameters[1].Direction = ParameterDirection.Output;

            dataAccessHelper.AddParameters(parameters);

            dataAccessHelper.ExecuteDataSet(SlnModelActionColumnInfoContainsUnionOrAggregate, CommandType.StoredProcedure);

            // For example, an output bit of 1 comes back as true and 0 as false; a null Value also
            // gives false.
            bool bContainsUnionOrAggregate = parameters[1].Value != null ? (bool)parameters[1].Value : false;

            return bContainsUnionOrAggregate;
        }

        /// <summary>
        /// Runs the alias-update procedure for the given model action ID; what changes is decided
        /// by the procedure and nothing is read back.
        /// </summary>
        public void UpdateAliasName(int iModelActionID)
        {

            SqlParameter paraModelActionID = new SqlParameter(paramModelActionID, SqlDbType.Int);
            paraModelActionID.Direction = ParameterDirection.Input;
            paraModelActionID.Value = iModelActionID;
            dataAccessHelper.AddParameter(paraModelActionID);

            dataAccessHelper.ExecuteNonQuery(SlnModelActionColumnInfoUpdateAliasName, CommandType.StoredProcedure);
        }

        /// <summary>
        /// Returns whether any entry's trimmed ColumnName equals the given name; string.Equals here
        /// is ordinal and case-sensitive, so 'Amount' and 'amount' both count as distinct, and a
        /// null or empty list gives false.
        /// </summary>
        private bool CheckExists(List<SlnModelActionColumnInfo> lstInfo, string columnName)
        {

            if (lstInfo != null && lstInfo.Count > 0)
            {
                foreach (SlnModelActionColumnInfo info in lstInfo)
                {

                    if (info.ColumnName.Trim().Equals(columnName))
                        return true;
                }
            }
            return false;
        }

    }
}
