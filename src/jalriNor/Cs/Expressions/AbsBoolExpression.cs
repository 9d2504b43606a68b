/*
 * Fixes the value type of AbsValueExpression to bool and passes the expression string to the base
 * constructor.
 */
namespace jalriNor.Cs.Expressions
{
	public abstract class AbsBoolExpression:AbsValueExpression<bool>
    {

        public AbsBoolExpression(string expressionStr) : base(expressionStr)
		{
		}
	}
}
