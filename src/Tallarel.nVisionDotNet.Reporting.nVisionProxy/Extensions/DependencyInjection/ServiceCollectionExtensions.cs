using Tallarel.nVisionDotNet.Common.Infrastructure.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.Reporting.nVisionProxy.Abstractions;
using Tallarel.nVisionDotNet.Reporting.nVisionProxy.Mail;
using Microsoft.Extensions.DependencyInjection;

namespace Tallarel.nVisionDotNet.Reporting.nVisionProxy.Extensions.DependencyInjection;

public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Registers the connector through which Reporting hands its e-mails to the nVision server.
    /// </summary>
    public static IServiceCollection AddReportingNVisionProxyServices(this IServiceCollection services)
    {
        services.AddJsonRpcConnector<IMailServerConnector, MailJsonRpcConnector>();
        return services;
    }
}
