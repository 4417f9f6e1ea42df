/*
 * Pairs a parsed tree with its evaluator so callers can evaluate it and see any failure as an
 * ExpressionException.
 */
using System;
using Galbenia.Expressions.Internal;

namespace Galbenia.Expressions
{
	public class ExpressionNode
	{
        private Evaluator evaluator;
        private Tree tree;
		internal ExpressionNode (Evaluator evaluator, Tree tree)
		{
			this.evaluator = evaluator;
			this.tree = tree;
		}

        public object Evaluate()
        {
            try
            {
                return evaluator.Eval(tree);
            }
            catch(Exception e)
            {
                // Keeps the original exception as the inner one, with its message.
                throw new ExpressionException(e.Message, e);
            }
        }
	}
}
