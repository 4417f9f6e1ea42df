using System;
using System.Diagnostics.CodeAnalysis;

namespace Galbenia.Expressions {
    /// <summary>
    /// 计算器引擎异常类
    /// </summary>
    public sealed class ExpressionException : Exception {
        /// <summary>
        /// 构造函数，使用错误消息和内部异常
        /// </summary>
        /// <param name="message">错误消息</param>
        /// <param name="innerException">内部异常</param>
        public ExpressionException( string message, Exception innerException )
            : base( message, innerException ) { }
    }
}
