/*
 * Two operators, Is = 0 and IsNot = 1, by order.
 */
namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators
{
    public enum RelatedDeviceOperator
    {
        Is,
        IsNot
    }
}
