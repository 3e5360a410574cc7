/*
 * Contract for a value computed from an IContext that also reports its return type.
 */
using System;

namespace WelveTec.Envalidate
{
    public interface IValue
    {
        object Evaluate(IContext context);
        Type GetReturnType(IContext context);
        bool IsEquivalent(object obj);
    }
}
