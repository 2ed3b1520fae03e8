/*
 * Holds one expression entry for a model action: the action id, an order position, a function id
 * and the parameter expression text.
 */
namespace Insight.BusinessEntities
{
    public class SlnActionExpression
    {
        private int iModelActionID;
        public int ModelActionID
        {
            get
            {
                return iModelActionID;
            }
            set
            {
                iModelActionID = value;
            }

        }
        /// <summary>
        /// An int position, exposed as DisplyOrder; nothing here enforces unique or gap-free
        /// values.
        /// </summary>
        private int iDisplyOrder;
        public int DisplyOrder
        {
            get
            {
                return iDisplyOrder;
            }
            set
            {
                iDisplyOrder = value;
            }

        }
        private int iFunctionID;
        public int FunctionID
        {
            get
            {
                return iFunctionID;
            }
            set
            {
                iFunctionID = value;
            }

        }
        /// <summary>
        /// Stored as a raw string and null until set; nothing here parses it.
        /// </summary>
        private string strParamExp;
        public string ParamExp
        {
            get
            {
                return strParamExp;
            }
            set
            {
                strParamExp = value;
            }

        }
    }
}
