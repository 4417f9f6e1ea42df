/*
 * Wraps an expression string with its own parameter holder and evaluates it through the base
 * class. Both constructors register a Parameter holding the System.Math type under the name
 * "Math". SetVariable writes into the same holder that Evaluate passes to the base evaluation, so
 * variables must be set before calling Evaluate.
 */
using Galbenia.Common;
using System;
using System.Collections.Generic;

namespace Galbenia.Expressions
{
    /// <summary>
    /// 计算表达式。
    /// </summary>
    /// <remarks>
    /// 已经构建了一个Expression类的实例之后，可以通过调用Evaluate方法来求值。
    /// </remarks>
    public sealed class Expression : ExpressionBase
    {
        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="expression">表达式。</param>
        public Expression(string expression)
            : base(expression)
        {
            // The base constructor has already received the string before this length check runs.
            ErrorUtils.VerifyThrowArgumentLength(expression, "Expression");

            Init();
        }

        /// <summary>
        /// 构造函数。
        /// </summary>
        public Expression()
            : base(null)
        {
            Init();
        }

        private void Init()
        {
            // Because both constructors call Init, "Math" is present in every instance.
            pvh.Parameters["Math"] = new Parameter(typeof(System.Math));

        }

        /// <summary>
        /// 设置变量。
        /// </summary>
        /// <param name="name">变量名。</param>
        /// <param name="value">变量值。</param>
        public void SetVariable(string name, object value)
        {
            Parameter param = pvh.Parameters[name];
            // An existing Parameter is updated in place and keeps its identity. A new Parameter is
            // added only when the lookup yields null.
            if (param == null)
            {
                pvh.Parameters[name] = new Parameter(value);
            }
            else
            {
                param.Value = value;
            }
        }

        /// <summary>
        /// 内建的已定义的变量列表。
        /// </summary>
        public System.Collections.Generic.IList<string> VariableNames
        {
            get
            {
                return pvh.VariableNames;
            }
        }

        /// <summary>
        /// 计算该表达式。
        /// </summary>
        /// <returns>表达式的值。</returns>
        public Object Evaluate()
        {
            return Evaluate(pvh);
        }

        /// <summary>
        /// Field initializers run before any constructor body, so pvh already exists when Init uses
        /// it.
        /// </summary>
        private ParameterVariableHolder pvh = new ParameterVariableHolder();
    }
}
