/*
 * Returns the MetaDataType list for parameters by delegating to a DALDataType built from the
 * constructor's connection string.
 */
using System.Collections.Generic;

using Insight.DataAccessLayer;
using Insight.BusinessEntities;

namespace Insight.BusinessLayer
{
    public class BLDataType
    {
        DALDataType dalDataType;
        public BLDataType(string connectionString)
        {
            dalDataType = new DALDataType(connectionString);
        }

        public List<MetaDataType> GetParameterDataTypes()
        {
            return dalDataType.GetParameterDataTypes();
        }
    }
}
