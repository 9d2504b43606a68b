/*
 * Fixes the value type of AbsYxValueExpression to bool and passes the expression string to the
 * base constructor.
 */
namespace jalriNor.Cs.Expressions
{
	public abstract class AbsBoolYxExpression:AbsYxValueExpression<bool>
    {
        public AbsBoolYxExpression(string expressionStr) : base(expressionStr)
		{
		}
	}
}
