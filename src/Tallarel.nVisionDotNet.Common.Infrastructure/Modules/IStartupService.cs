namespace Tallarel.nVisionDotNet.Common.Infrastructure.Modules;

public interface IStartupService
{
    /// <summary>
    /// Starts any service that is not started automatically by the ASP.NET host.<br/>
    /// While most services are started automatically by the host, JsonRPC is an exception due to the way `Programming Mode` is set during runtime.<br/>
    /// Initialization of services that their startup is dependent on the `Programming Mode` is postponed to the first request.
    /// </summary>
    Task StartAsync(CancellationToken cancellationToken);
}
