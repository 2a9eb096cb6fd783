/*
 * Contract with one parameterless Reschedule call and no result.
 */
namespace Tallarel.Helpdesk.ServiceLevelAgreements.Schedulers
{
    public interface IServiceLevelAgreementRescheduler
    {
        void Reschedule();
    }
}
