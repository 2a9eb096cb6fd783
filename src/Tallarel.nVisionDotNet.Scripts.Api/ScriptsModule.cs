/*
 * Plugs the Scripts feature into the host's module system. It names the module, offers its
 * assembly for controller discovery, and depends on the Interoperability and Scheduling modules.
 * It registers its services and adds its authorization policies.
 */
using Tallarel.nVisionDotNet.Common.Api.Modules;
using Tallarel.nVisionDotNet.Common.Infrastructure.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.Scripts.App.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.Scripts.Contracts.Common;
using Tallarel.nVisionDotNet.Scripts.Infrastructure.Authorization.Extensions;
using Tallarel.nVisionDotNet.Scripts.Infrastructure.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.Scripts.nVisionProxy.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using System.Reflection;

namespace Tallarel.nVisionDotNet.Scripts.Api;

public sealed class ScriptsModule :
   IDependentModule
{
   public string Name => "Scripts";

   public IReadOnlyCollection<Assembly> ApiAssemblies => [typeof(ScriptsModule).Assembly];

   public IReadOnlyCollection<string>? ModuleDependencies => ["Interoperability",
      "Scheduling"];

   /// <summary>
   /// The exception handlers are typed on this module's ErrorCode, the same type the controller's
   /// ErrorResponse&lt;ErrorCode&gt; responses declare.
   /// </summary>
   public void RegisterServices(IServiceCollection services, IConfiguration configuration)
      => services.AddScriptsApplicationServices()
                 .AddScriptsInfrastructureServices()
                 .AddScriptsNVisionProxyServices()
                 .AddExceptionHandlers<ErrorCode>();

   /// <summary>
   /// Left empty because this module's routes come from attribute-routed controllers such as
   /// ScriptCategoryController.
   /// </summary>
   public void ConfigureEndpoints(IEndpointRouteBuilder builder)
   {

   }

   /// <summary>
   /// The ScriptOperator and ScriptAdmin policies named on the controller must be defined here, or
   /// authorizing those actions fails at runtime.
   /// </summary>
   public void ConfigureAuthorization(AuthorizationOptions options)
      => options.ConfigureAuthorization();
}
