/*
 * Contract for a single start-up call that initializes scheduling.
 */
namespace Tallarel.BusinessView.Application.Scheduler
{
    public interface ISchedulerInitializationService
    {
        void Initialize();
    }
}
