/*
 * Three values: Operational is 0 and the default, Archived is 1 and All is 2.
 */
namespace Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements
{
    public enum Status
    {
        Operational,
        Archived,
        All
    }
}
