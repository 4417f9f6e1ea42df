namespace Galbenia
{
    /// <summary>
    /// 有序Guid类型
    /// </summary>
    public enum SequentialGuidType
    {
        /// <summary>
        /// As String
        /// </summary>
        SequentialAsString,

        /// <summary>
        /// As Binary
        /// </summary>
        SequentialAsBinary,

        /// <summary>
        /// At the end
        /// </summary>
        SequentialAtEnd
    }
}
