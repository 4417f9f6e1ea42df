namespace Galbenia.Exceptions;

/// <summary>
/// 未注册服务异常
/// </summary>
public class NotRegServiceException : GalbeniaException
{
    /// <summary>
    /// 未注册服务异常
    /// </summary>
    /// <param name="message">消息</param>
    /// <param name="innerException">内部异常</param>
    public NotRegServiceException(string message, Exception? innerException) : base("ERROR", message, innerException)
    { }
    /// <summary>
    /// 未注册服务异常
    /// </summary>
    /// <param name="type">服务</param>
    public NotRegServiceException(object type) : this("ERROR", "服务:" + (type as Type ?? type.GetType()).FullName + "未注册")
    { }
    /// <summary>
    /// 未注册服务异常
    /// </summary>
    /// <param name="code">错误码</param>
    /// <param name="message">消息</param>
    public NotRegServiceException(string code, string message) : base(message)
    {
        // This constructor sets Code and Msg itself because the base call receives only the
        // message.
        Code = code;
        Msg = message;
    }
}
