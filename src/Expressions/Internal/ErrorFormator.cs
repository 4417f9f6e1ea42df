/*
 * Builds a compiler error message by filling the resource format string with the error's enum
 * name, the position and its numeric value.
 */
#region Using Directives

using System;

using RD = Galbenia.Expressions.Internal.Resources;

#endregion Using Directives

namespace Galbenia.Expressions.Internal
{
    /// <summary>
    /// 格式化错误类
    /// </summary>
    internal static class ErrorFormator
    {
        /// <summary>
        /// 格式化错误消息
        /// </summary>
        /// <param name="code">错误代码</param>
        /// <param name="pos">编译过程中发生错误的位置</param>
        /// <returns>格式化后的错误消息</returns>
        internal static string FormatError(Error code, int pos)
        {
            // The arguments go in as {0} name, {1} position and {2} integer code. For example, a
            // code whose value is 3 at position 10 yields its name, 10 and 3.
            return String.Format(
                RD.ErrorFormat,
                code.ToString(),
                pos,
                (int)code
            );
        }
    }
}
