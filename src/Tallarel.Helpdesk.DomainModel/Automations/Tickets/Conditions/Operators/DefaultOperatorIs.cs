/*
 * Is, IsNot, IsDefault and IsNotDefault, numbered 0 to 3.
 */
namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators
{
    public enum DefaultOperatorIs
    {
        Is,
        IsNot,
        IsDefault,
        IsNotDefault
    }
}
