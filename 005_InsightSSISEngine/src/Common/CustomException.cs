/*
 * Exception type that carries an error message and an action name in two properties of its own.
 */
using System;

namespace Insight.SSISEngine.Common
{
    public class CustomException : Exception
    {
        string errorMessage;
        string actionName;

        public CustomException()
        {

        }
        /// <summary>
        /// Neither value is passed to the base Exception, so the inherited Message keeps its
        /// default text.
        /// </summary>
        public CustomException(string errorMsg, string actionName)
        {
            this.ErrorMessage = errorMsg;
            this.ActionName = actionName;
        }

        public string ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value; }
        }

        public string ActionName
        {
            get { return actionName; }
            set { actionName = value; }
        }
    }
}
