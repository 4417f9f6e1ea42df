using System;

namespace Galbenia.ResultInfo
{
    /// <summary>
    /// This class provides extension methods for the ResultMessage class.
    /// </summary>
    public static class ResultMessageExtension
    {
        /// <summary>
        /// Sets the status of the result message to success.
        /// </summary>
        /// <param name="result">The result message object.</param>
        /// <returns>The result message object with success status.</returns>
        public static ResultMessage Success(this ResultMessage result)
        {
            // Clears any earlier message so a reused result that held an error carries no stale
            // text once it reports success.
            result.Code = "SUCCESS";
            result.Msg = "";
            return result;
        }

        /// <summary>
        /// Sets the status of the result message to error and sets the error message.
        /// </summary>
        /// <param name="result">The result message object.</param>
        /// <param name="ex">The exception object.</param>
        /// <returns>The result message object with error status and error message.</returns>
        public static ResultMessage Error(this ResultMessage result, Exception ex)
        {
            // The result is changed in place and returned, so callers can chain or return it; a
            // null exception throws on reading Message after Code is already set to "ERROR".
            result.Code = "ERROR";
            result.Msg = ex.Message;
            return result;
        }

        /// <summary>
        /// Sets the status of the result message to error and sets the error message.
        /// </summary>
        /// <param name="result">The result message object.</param>
        /// <param name="msg">The error message.</param>
        /// <returns>The result message object with error status and error message.</returns>
        public static ResultMessage Error(this ResultMessage result, string msg)
        {
            // Unlike the exception overload, a null message is stored as is, leaving Msg null.
            result.Code = "ERROR";
            result.Msg = msg;
            return result;
        }
    }

}
