/*
 * Blocking helpers that check the task for null, then hold the calling thread until the task
 * finishes.
 */
namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Extensions
{
    internal static class TaskExtensions
    {
        public static T GetTaskResult<T>(this Task<T> task)
        {
            ArgumentNullException.ThrowIfNull(task, nameof(task));

            return task.GetAwaiter().GetResult();
        }

        public static void WaitTask(this Task task)
        {
            ArgumentNullException.ThrowIfNull(task, nameof(task));

            // Wait wraps a faulted task's exception in an AggregateException.
            task.Wait();
        }
    }
}
