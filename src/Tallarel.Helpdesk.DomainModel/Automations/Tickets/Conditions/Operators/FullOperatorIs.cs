/*
 * Is, IsNot, IsSet and IsNotSet, numbered 0 to 3.
 */
namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators
{
    public enum FullOperatorIs
    {
        Is,
        IsNot,
        IsSet,
        IsNotSet
    }
}
