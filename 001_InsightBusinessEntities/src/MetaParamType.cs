/*
 * Pairs a short parameter-type id with its text name; both accessors only store and return the
 * field.
 */
namespace Insight.BusinessEntities
{
    public class MetaParamType
    {
        /// <summary>
        /// Defaults to 0 until set.
        /// </summary>
        private short paramTypeId;
        private string paramType;
        public short ParamTypeId
        {
            set
            {
                paramTypeId = value;
            }
            get
            {
                return paramTypeId;
            }
        }
        public string ParamType
        {
            set
            {
                paramType = value;
            }
            get
            {
                return paramType;
            }
        }
    }
}
