namespace WelveTec.Envalidate
{
    public interface IValue
    {
        object Evaluate(IContext context);
        MemberProvider GetReturnType(IContext context);
        bool IsEquivalent(object obj);
    }
}
