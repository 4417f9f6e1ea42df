namespace Galbenia.Exceptions;

/// <summary>
/// Base exception of the library, carrying a result code and message.
/// </summary>
public class GalbeniaException : Exception
{
    /// <summary>
    /// 错误码
    /// </summary>
    public string Code { get; protected set; }

    /// <summary>
    /// 错误信息
    /// </summary>
    public string Msg { get; protected set; }

    public GalbeniaException(string code, string message, Exception? innerException) : base(message, innerException)
    {
        Code = code;
        Msg = message;
    }

    /// <summary>
    /// Sets only Msg; Code stays null unless the subclass sets it.
    /// </summary>
    public GalbeniaException(string message) : base(message)
    {
        Msg = message;
    }
}
