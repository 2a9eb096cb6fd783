/*
 * Parameterless processing entry point in the free work days area.
 */
namespace Tallarel.Helpdesk.ServiceLevelAgreements.FreeWorkDays
{
    public interface IFreeWorkDaysProcessor
    {
        void Process();
    }
}
