/*
 * Returns the MetaParamType list produced by DALParamType.GetAllParameterTypes, using a DAL built
 * from the constructor's connection string.
 */
using System.Collections.Generic;

using Insight.DataAccessLayer;
using Insight.BusinessEntities;

namespace Insight.BusinessLayer
{
    public class BLParamType
    {
        DALParamType dalParamType;
        public BLParamType(string connectionString)
        {
            dalParamType = new DALParamType(connectionString);
        }

        public List<MetaParamType> GetAllParameterTypes()
        {
            return dalParamType.GetAllParameterTypes();
        }
    }
}
