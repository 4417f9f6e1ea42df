using System;

namespace Galbenia.ResultInfo
{
    /// <summary>
    /// Represents a result message with additional data.
    /// </summary>
    [Serializable]
    public class ResultMessageData : ResultMessage
    {
        /// <summary>
        /// The data associated with the result message.
        /// </summary>
        public object Data { get; set; }
    }
}
