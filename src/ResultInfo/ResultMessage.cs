using System;

namespace Galbenia.ResultInfo
{
    /// <summary>
    /// Represents a result message containing a code and a message.
    /// </summary>
    [Serializable]
    public class ResultMessage : IResultMessage
    {
        /// <summary>
        /// Gets or sets the result code.
        /// </summary>
        public string Code { get; set; } = "SUCCESS";

        /// <summary>
        /// Gets or sets the result message.
        /// </summary>
        public string Msg { get; set; } = "";

        /// <summary>
        /// Initializes a new instance of the ResultMessage class with default values.
        /// </summary>
        public ResultMessage()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ResultMessage class with the specified code and message.
        /// </summary>
        /// <param name="code">The result code.</param>
        /// <param name="msg">The result message.</param>
        public ResultMessage(string code, string msg)
        {
            // Stores the code as given; a code other than "SUCCESS", including null or a different
            // letter case, makes IsSuccess return false.
            this.Code = code;
            this.Msg = msg;
        }

        /// <summary>
        /// Determines whether the result is a success.
        /// </summary>
        /// <returns>True if the result code is "SUCCESS", false otherwise.</returns>
        public bool IsSuccess()
        {
            // Exact, case-sensitive ordinal comparison, so "Success" or "ERROR" both count as
            // failure; the default instance counts as success.
            return Code == "SUCCESS";
        }
    }
}
