/*
 * ContainsAtLeastOne, DoesNotContainAny and ContainsAll, numbered 0 to 2.
 */
namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators
{
    public enum SubjectOperator
    {
        ContainsAtLeastOne,
        DoesNotContainAny,
        ContainsAll
    }
}
