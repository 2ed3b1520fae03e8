/*
 * Loads the list of parameter data types by running one stored procedure through a
 * DataAccessHelper built from the connection string, then maps each row of the first result table
 * into a MetaDataType. The Id, IsSupported and TypeId columns are unboxed directly, so the
 * procedure must return tinyint and bit values there, or an InvalidCastException is thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Insight.BusinessEntities;

namespace Insight.DataAccessLayer
{
    public class DALDataType
    {
        #region Constants

        //Stored Procedures        
        private const string MetaDataTypeGetParameterDataTypes = "[meta].[p_DataType_GetParameterDataTypes]";
        //Field Names
        private const string ID = "ID";
        private const string DataType = "DataType";
        private const string IsSupported = "IsSupported";
        private const string TypeId = "TypeId";
        private const string NullExp = "NullExp";

        #endregion Constants
        private DataAccessHelper dataAccessHelper;

        public DALDataType(string connectionString)
        {
            dataAccessHelper = new DataAccessHelper(connectionString);
        }

        public List<MetaDataType> GetParameterDataTypes()
        {
            DataSet ds = dataAccessHelper.ExecuteDataSet(
            MetaDataTypeGetParameterDataTypes, CommandType.StoredProcedure);
            if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
            {
                DataTable dataType = ds.Tables[0];
                List<MetaDataType> dataTypeNames = new List<MetaDataType>();
                MetaDataType metaDataType;
                foreach (DataRow row in dataType.Rows)
                {
                    metaDataType = new MetaDataType();
                    metaDataType.Id = (byte)row[ID];
                    metaDataType.DataType = row[DataType].ToString().Trim();
                    metaDataType.IsSupported = (bool)row[IsSupported];
                    // DBNull in TypeId or NullExp becomes null; DataType is trimmed, while NullExp
                    // is kept exactly as returned.
                    metaDataType.TypeId = row[TypeId] == DBNull.Value ? null : (byte?)row[TypeId];
                    metaDataType.NullExp = row[NullExp] != DBNull.Value ? row[NullExp].ToString() : null;
                    dataTypeNames.Add(metaDataType);
                }
                return dataTypeNames;
            }
            // Null means no table came back at all; a table with no rows instead yields an empty
            // list, so callers must handle both.
            return null;
        }
    }
}
