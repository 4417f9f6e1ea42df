namespace Galbenia.ResultInfo
{
    /// <summary>
    /// Represents an interface for a result message.
    /// </summary>
    public interface IResultMessage
    {
        /// <summary>
        /// Gets or sets the code associated with the result message.
        /// </summary>
        string Code { get; set; }

        /// <summary>
        /// Gets or sets the message associated with the result message.
        /// </summary>
        string Msg { get; set; }
    }
}
