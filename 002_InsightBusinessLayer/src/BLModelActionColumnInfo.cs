/*
 * Stores, reads and deletes the column descriptions of a model action through a
 * DALModelActionColumnInfo built in the constructor. There are two AddModelActionColumnInfo
 * overloads: the shorter one chains to the longer one with a null prefix and suffix, and only the
 * longer one reaches the data layer. The other methods forward their model action id unchanged.
 */
using System.Collections.Generic;

using Insight.DataAccessLayer;
using Insight.BusinessEntities;
namespace Insight.BusinessLayer
{
    public class BLModelActionColumnInfo
    {
        DALModelActionColumnInfo objDALModelActionColumnInfo;

        public BLModelActionColumnInfo(string _connectionString)
        {
            objDALModelActionColumnInfo = new DALModelActionColumnInfo(_connectionString);
        }

        /// <summary>
        /// For example, a call with alias "Amount" becomes the fourteen-argument call with the same
        /// values, plus prefix null and suffix null.
        /// </summary>
        public void AddModelActionColumnInfo(int iModelActionID, string strTableSchema, string strTableName, string strColumnName, string strDataType, string strColumnDefault, string strIsNullable, int? iCharacterMaximumLength, byte? btNumericPrecision, short? shNumericPrecisionRadix, int? iNumericScale, string strAliasName)
        {
            this.AddModelActionColumnInfo(iModelActionID, strTableSchema, strTableName, strColumnName, strDataType, strColumnDefault, strIsNullable, iCharacterMaximumLength, btNumericPrecision, shNumericPrecisionRadix, iNumericScale, strAliasName, null, null);
        }

        /// <summary>
        /// Nullable length, precision, radix and scale arguments pass through as given, so null
        /// values reach the data layer unchanged.
        /// </summary>
        public void AddModelActionColumnInfo(int iModelActionID, string strTableSchema, string strTableName, string strColumnName, string strDataType, string strColumnDefault, string strIsNullable, int? iCharacterMaximumLength, byte? btNumericPrecision, short? shNumericPrecisionRadix, int? iNumericScale, string strAliasName,string prefix, string suffix)
        {
            objDALModelActionColumnInfo.AddModelActionColumnInfo(iModelActionID, strTableSchema, strTableName, strColumnName, strDataType, strColumnDefault, strIsNullable, iCharacterMaximumLength, btNumericPrecision, shNumericPrecisionRadix, iNumericScale, strAliasName, prefix, suffix);
        }

        public void DeleteModelActionColumnInfo(int iModelActionID)
        {
            objDALModelActionColumnInfo.DeleteModelActionColumnInfo(iModelActionID);
        }

        public List<SlnModelActionColumnInfo> GetModelActionColumnInfo(int iModelActionID)
        {
            return objDALModelActionColumnInfo.GetModelActionColumnInfo(iModelActionID);
        }

        public bool ContainsUnionOrAggregate(int iModelactionID)
        {
            return objDALModelActionColumnInfo.ContainsUnionOrAggregate(iModelactionID);
        }

        /// <summary>
        /// Calls DALModelActionColumnInfo.UpdateAliasName with the model action id.
        /// </summary>
        public void UpdatealiasName(int iModelActionID)
        {
            objDALModelActionColumnInfo.UpdateAliasName(iModelActionID);
        }
    }
}
