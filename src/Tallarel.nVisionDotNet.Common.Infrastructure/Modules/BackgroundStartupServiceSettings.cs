/*
 * Settings for BackgroundStartupService; module groups run three at a time by default.
 */
namespace Tallarel.nVisionDotNet.Common.Infrastructure.Modules;

public class BackgroundStartupServiceSettings
{
    public int MaxDegreeOfParallelism { get; set; } = 3;
}
