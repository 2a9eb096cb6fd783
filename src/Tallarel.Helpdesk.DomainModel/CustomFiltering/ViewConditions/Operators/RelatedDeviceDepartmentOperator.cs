/*
 * Is = 0 and IsNot = 1, numbered by declaration order.
 */
namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators
{
    public enum RelatedDeviceDepartmentOperator
    {
        Is,
        IsNot
    }
}
