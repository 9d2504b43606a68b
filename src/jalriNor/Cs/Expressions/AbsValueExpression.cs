namespace jalriNor.Cs.Expressions
{
    /// <summary>
    /// Base of an expression read from its text.
    /// </summary>
    public abstract class AbsValueExpression<T>
    {
        protected string expressionStr;

        public AbsValueExpression(string expressionStr)
        {
            this.expressionStr = expressionStr;
        }
    }

    public abstract class AbsYxValueExpression<T> : AbsValueExpression<T>
    {
        public AbsYxValueExpression(string expressionStr) : base(expressionStr)
        {
        }
    }
}
