/*
 * Registers the nVision proxy services in one call: JSON-RPC connectors, notification services,
 * database services and connector facades. Configuration, authentication, user and user group
 * connectors are bound directly to their interfaces. Device and department connectors are
 * registered as concrete classes instead. Facades that also read the database then implement those
 * two connector interfaces.
 */
using Tallarel.nVisionDotNet.Common.Infrastructure.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Configuration;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Authentication;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Authentication;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Configuration;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.UserGroups;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Departments;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Devices;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Users;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.UserGroups;
using Microsoft.Extensions.DependencyInjection;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Extensions.DependencyInjection;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddInteroperabilityNVisionProxyServices(this IServiceCollection services)
    {
        services.AddJsonRpcConnector<IConfigurationConnector, ConfigurationJsonRpcConnector>();
        services.AddJsonRpcConnector<IAuthenticationConnector, AuthenticationJsonRpcConnector>();

        // Scoped, so each resolution scope gets its own instance; the device and department
        // connectors reach theirs through the service provider rather than by constructor
        // injection.
        services.AddScoped<IConfigurationNotificationService, ConfigurationNotificationService>();
        services.AddScoped<IReportRetentionSettingsReader, ReportRetentionSettingsReader>();

        // Devices
        services.AddScoped<IDeviceNotificationService, DeviceNotificationService>()
                .AddJsonRpcConnector<DeviceJsonRpcConnector>()
                .AddScoped<IDeviceConnector, DeviceConnectorFacade>()
                .AddScoped<IDeviceDbService, DeviceDbService>();

        // Departments
        services.AddScoped<IDepartmentNotificationService, DepartmentNotificationService>()
                .AddJsonRpcConnector<DepartmentJsonRpcConnector>()
                .AddScoped<IDepartmentConnector, DepartmentConnectorFacade>()
                .AddScoped<IDepartmentDbService, DepartmentDbService>();

        // Users and user groups follow the configuration pattern: the connector itself is bound to
        // the interface, with no database service alongside.
        services.AddScoped<IUserNotificationService, UserNotificationService>();
        services.AddJsonRpcConnector<IUserConnector, UserJsonRpcConnector>();

        services.AddScoped<IUserGroupNotificationService, UserGroupNotificationService>();
        services.AddJsonRpcConnector<IUserGroupConnector, UserGroupJsonRpcConnector>();

        // Returned so registration can be chained in the host's setup.
        return services;
    }
}
