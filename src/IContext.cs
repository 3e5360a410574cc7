/*
 * Contract for an evaluation context holding entity, global and entity-type dictionaries. It looks
 * up rules by name and keeps context items that are added, removed from the top and read by depth.
 */
using System.Collections;

namespace WelveTec.Envalidate
{
    public interface IContext
    {
        IDictionary Entities { get; }

        IDictionary Globals { get; }

        IDictionary EntityTypes { get; }

        IValidationRule GetValidationRule(string ruleName);

        int ContextItemCount { get; }
        void AddContextItem(object item);
        void RemoveTopContextItem();
        object ContextItem(int depth);
    }
}
