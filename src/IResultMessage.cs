namespace Galbenia
{
    /// <summary>
    ///     返回消息接口
    /// </summary>
    public interface IResultMessage
    {
        /// <summary>
        ///     业务验证编码
        /// </summary>
        string Code { get; set; }

        /// <summary>
        ///     业务验证信息
        /// </summary>
        string Msg { get; set; }
    }
}
