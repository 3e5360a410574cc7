/*
 * Contracts for conditions that evaluate to a boolean against an IContext, for binary conditions
 * with left and right sub-conditions, and for named validation rules that can be switched on and
 * off.
 */
namespace WelveTec.Envalidate
{
    public interface ICondition
    {
        bool Evaluate(IContext context);
        bool IsEquivalent(object obj);
    }

    public interface IBinaryCondition : ICondition
    {
        ICondition LeftValue { get; set; }
        ICondition RightValue { get; set; }
    }

    public interface IValidationRule : ICondition
    {
        string Name { get; set; }
        bool Enabled { get; set; }
    }
}
