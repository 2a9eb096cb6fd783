using System.Reflection;
using Tallarel.nVisionDotNet.Common.Api.Modules;
using Tallarel.nVisionDotNet.Scheduling.Infrastructure.Extensions.DependencyInjection;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Tallarel.nVisionDotNet.Scheduling.Api;

/// <summary>
/// Runs the jobs that the other modules register (cron jobs and job factories) and purges the
/// command outboxes; Interoperability, Reporting and Scripts name it as their dependency.
/// </summary>
public sealed class SchedulingModule : IModule
{
    public string Name => "Scheduling";

    public IReadOnlyCollection<Assembly> ApiAssemblies => [typeof(SchedulingModule).Assembly];

    public void RegisterServices(IServiceCollection services, IConfiguration configuration)
    {
        services.AddJobRunner(configuration)
            .AddCommandOutboxCleanup(configuration);
    }
}
