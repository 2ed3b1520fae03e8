using System;

namespace Insight.SSISEngine.Common
{
    /// <summary>
    /// Carries the HRESULT of a failed package call and the name of the action being built.
    /// </summary>
    public class CustomCOMException : Exception
    {
        int errorCode;
        string actionName;

        public CustomCOMException()
        {

        }
        public CustomCOMException(int errorCode, string actionName)
        {
            this.errorCode = errorCode;
            this.ActionName = actionName;
        }

        public int ErrorCode
        {
            get { return errorCode; }
        }

        public string ActionName
        {
            get { return actionName; }
            set { actionName = value; }
        }
    }
}
