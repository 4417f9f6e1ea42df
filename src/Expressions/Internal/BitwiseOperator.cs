using System.Diagnostics.CodeAnalysis;

using RD = Galbenia.Expressions.Internal.Resources;

namespace Galbenia.Expressions.Internal {
    /// <summary>
    /// 对2个操作对象进行按位操作运算的‘按位操作运算符’类的父类
    /// </summary>
    /// <remarks>
    /// ‘按位操作运算符’类包括：‘按位与运算符’、‘按位或运算符’、‘按位异或运算符’类。
    /// </remarks>
    internal abstract class BitwiseOperator : BinaryOperator {
        /// <summary>
        /// 判断操作对象类型是否有效
        /// </summary>
        /// <param name="type">操作对象类型</param>
        /// <returns>true：有效 false：无效</returns>
        protected override bool IsEvalableType( System.Type type ) {
            // Only primitive operand types are accepted, so AND, OR and XOR on other types fail
            // the type check.
            return BinaryHelper.IsPrimitiveType( type );
        }
    }
}
