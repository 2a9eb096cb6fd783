namespace Tallarel.nVision.Web.DomainCore
{
    /// <summary>
    /// A job the schedulers run on a cron expression; they pick their jobs by this interface.
    /// </summary>
    public interface ICronExecutable : IExecutable
    {
    }
}
