using System;

namespace Insight.PresentationLayer
{
    /// <summary>
    /// One entry of function metadata: the function's identity and return type, plus one parameter
    /// and how its input control is shown. The setters store values as given, with no checks.
    /// </summary>
    public class FunctionInfo
    {
        #region Variable declaration
        //variable used to indicate the return type of the function
        private int iDatatTypeID;
        private String strDataType;
        private String strFuncReturnType;
        private int iFuncID;
        private String strFuncName;
        private String strFuncDescritpion;
        private String strParam;
        private String strParamDataType;
        private String strParamDesc;
        private String strParamDispType;
        private int iParamDispMode;
        private bool bIsSupported;
        private String strOperator;
        private bool bUseColumn;
        private String strUICntrlName;
        private String strInputVal;
        #endregion

        #region properties
        /// <summary>
        /// A new instance has null strings, zero IDs and modes, and false flags until set.
        /// </summary>
        public FunctionInfo()
        {
        }

        //Property to store the data type ID
        public int DatatTypeID
        {
            get
            {
                return iDatatTypeID;
            }
            set
            {
                iDatatTypeID = value;
            }
        }

        //Property to store the data type ie. the type of the output of this function
        public String FuncReturnType
        {
            get
            {
                return strFuncReturnType;
            }
            set
            {
                strFuncReturnType = value;
            }
        }

        //Property to store the Data type of the function parameter
        public String DataType
        {
            get
            {
                return strDataType;
            }
            set
            {
                strDataType = value;
            }
        }

        //Property to store the function ID
        public int FuncID
        {
            get
            {
                return iFuncID;
            }
            set
            {
                iFuncID = value;
            }
        }

        //Property to store the name of the function
        public String FuncName
        {
            // ExpressionHelper finds entries by an exact, case-sensitive match on this name.
            get
            {
                return strFuncName;
            }
            set
            {
                strFuncName = value;
            }
        }

        //Property to store the function description
        public String FuncDescritpion
        {
            get
            {
                return strFuncDescritpion;
            }
            set
            {
                strFuncDescritpion = value;
            }
        }

        //Property to store the parameter form param description control
        public String ParamDesc
        {
            get
            {
                return strParamDesc;
            }
            set
            {
                strParamDesc = value;
            }
        }

        //Property to store the parameter datatype form param description control
        public String ParamDataType
        {
            get
            {
                return strParamDataType;
            }
            set
            {
                strParamDataType = value;
            }
        }

        //Property to store the parameter form param control
        public String Param
        {
            get
            {
                return strParam;
            }
            set
            {
                strParam = value;
            }
        }

        // Property to store the parameter display type, this is used to fill the value in combobox
        public String ParamDispType
        {
            get
            {
                return strParamDispType;
            }
            set
            {
                strParamDispType = value;
            }
        }

        // Property to store the display mode for parameters
        public int ParamDispMode
        {
            get
            {
                return iParamDispMode;
            }
            set
            {
                iParamDispMode = value;
            }
        }

        //Property to store if the function is supported by DataFlow
        public bool IsSupported
        {
            get
            {
                return bIsSupported;
            }
            set
            {
                bIsSupported = value;
            }
        }

        /// <summary>
        /// This is false until set.
        /// </summary>
        public bool UseColumn
        {
            get
            {
                return bUseColumn;
            }
            set
            {
                bUseColumn = value;
            }
        }

        /// <summary>
        /// This holds whatever text is assigned and is null until set.
        /// </summary>
        public String Operator
        {
            get
            {
                return strOperator;
            }
            set
            {
                strOperator = value;
            }
        }

        /// <summary>
        /// This holds whatever text is assigned and is null until set.
        /// </summary>
        public String UICntrlName
        {
            get
            {
                return strUICntrlName;
            }
            set
            {
                strUICntrlName = value;
            }
        }

        /// <summary>
        /// This holds whatever text is assigned and is null until set.
        /// </summary>
        public String InputVal
        {
            get
            {
                return strInputVal;
            }
            set
            {
                strInputVal = value;
            }
        }

        #endregion
    }
}
