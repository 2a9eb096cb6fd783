/*
 * Registers the script application's services: common services found in this assembly, several
 * scoped script services, and the seeders. Seeders are found by scanning, so a new public
 * non-abstract ISeeder class in that assembly is registered without any edit here.
 */
using Tallarel.nVisionDotNet.Common.App.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.Scripts.App.Executions;
using Tallarel.nVisionDotNet.Scripts.App.Services;
using Tallarel.nVisionDotNet.Scripts.App.Services.PredefinedScripts;
using Tallarel.nVisionDotNet.Scripts.App.Services.Seeds.Common;
using Tallarel.nVisionDotNet.Scripts.nVisionProxy.Abstractions;

using Microsoft.Extensions.DependencyInjection;

using Scrutor;

namespace Tallarel.nVisionDotNet.Scripts.App.Extensions.DependencyInjection;

public static class ServiceCollectionExtensions
{
	public static IServiceCollection AddScriptsApplicationServices(this IServiceCollection services)
	{
		services.AddCommonApplicationServicesFromAssemblyContaining(typeof(ServiceCollectionExtensions));

		services.AddScoped<IScriptExecutionNotificationService, ScriptExecutionNotificationService>();
		services.AddScoped<IPredefinedScriptService, PredefinedScriptService>();
		services.AddScoped<IPredefinedScriptSeedService, PredefinedScriptSeedService>();
		services.AddScoped<ISeedService, SeedService>();
		// Each seeder is registered under every interface it implements, so resolving
		// IEnumerable<ISeeder> yields one instance per class. The transient lifetime gives a new
		// instance on each resolution.
		services.Scan(scan => scan
			.FromAssemblyOf<ISeeder>()
			.AddClasses(classes => classes.AssignableTo<ISeeder>())
			.AsImplementedInterfaces()
			.WithTransientLifetime());
		services.AddScoped<IScriptExecutionStatusSynchronizer, ScriptExecutionStatusSynchronizer>();

		return services;
	}
}
