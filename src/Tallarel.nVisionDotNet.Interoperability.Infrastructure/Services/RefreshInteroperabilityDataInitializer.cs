/*
 * On background module start-up, queues a refresh of departments, devices, user groups and users
 * through the persisting command scheduler. The four commands go to the scheduler registered under
 * the "Interoperability" key, which keeps them in this module's scheduler rather than another
 * registered one.
 */
using System.Threading;
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Infrastructure.JsonRpcConnector;
using Tallarel.nVisionDotNet.Common.Infrastructure.Modules;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Commands;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Commands;
using Tallarel.nVisionDotNet.Interoperability.Contracts.UserGroups.Commands;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Commands;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;

namespace Tallarel.nVisionDotNet.Interoperability.Infrastructure.Services
{
    public class RefreshInteroperabilityDataInitializer : IBackgroundModuleInitializer
    {
        private readonly IPersistingCommandScheduler persistingCommandScheduler;

        /// <summary>
        /// The settings parameter is accepted but not stored; only the keyed scheduler is kept.
        /// </summary>
        public RefreshInteroperabilityDataInitializer(IOptions<JsonRpcSettings> settings, [FromKeyedServices("Interoperability")] IPersistingCommandScheduler persistingCommandScheduler)
        {
            this.persistingCommandScheduler = persistingCommandScheduler;
        }

        public async Task InitializeAsync(CancellationToken cancellationToken)
        {
            // The four parameterless commands are passed together in one collection, in this
            // order, to a single scheduling call, and the method finishes when that call does.
            await persistingCommandScheduler.ScheduleAsync([
                new RefreshDepartmentsCommand(),
                new RefreshDevicesCommand(),
                new RefreshUserGroupsCommand(),
                new RefreshUsersCommand(),
            ]);
        }
    }
}
