/*
 * Two quantifiers, Any = 0 and All = 1, numbered by declaration order.
 */
namespace Tallarel.Helpdesk.DomainModel.Automations
{
    public enum Quantifier
    {
        Any,
        All
    }
}
